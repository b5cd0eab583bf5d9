using System;
using System.IO;
using System.Reflection;

namespace IntegrationApp.Common
{
    public class ipSystem
    {
        public static string AssemblyTitle
        {
            get
            {
                object[] objects = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

                if (objects.Length > 0)
                {
                    AssemblyTitleAttribute attr = (AssemblyTitleAttribute)objects[0];

                    // An empty title counts as missing, so it falls through to the same fallback
                    // used when no title attribute exists.
                    if (attr.Title != "")
                    {
                        return attr.Title;
                    }
                }

                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public static string AssemblyVersion
        {
            get
            {
                return Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
        }


        public static string AssemblyDescription
        {
            get
            {
                object[] objects = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                return objects.Length == 0 ? "" : ((AssemblyDescriptionAttribute)objects[0]).Description;
            }
        }

        public static string AssemblyProduct
        {
            get
            {
                object[] objects = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                return objects.Length == 0 ? "" : ((AssemblyProductAttribute)objects[0]).Product;
            }
        }

        public static string AssemblyCopyright
        {
            get
            {
                object[] objects = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                return objects.Length == 0 ? "" : ((AssemblyCopyrightAttribute)objects[0]).Copyright;
            }
        }

        public static string AssemblyCompany
        {
            get
            {
                object[] objects = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                return objects.Length == 0 ? "" : ((AssemblyCompanyAttribute)objects[0]).Company;
            }
        }

        public static string MachineName
        {
            get
            {
                return Environment.MachineName;
            }
        }

        public static string Platform
        {
            get
            {
                // Joins the platform enum name and the OS version text with " - ", e.g. "Win32NT -
                // Microsoft Windows NT 10.0…".
                return Environment.OSVersion.Platform + " - " + Environment.OSVersion.VersionString;
            }
        }

        public static string UserName
        {
            get
            {
                return Environment.UserName;
            }
        }
    }
}
