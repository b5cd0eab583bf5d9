using System.Collections.Generic;
using System.IO;
using IntegrationCommon.Common;

namespace IntegrationCommon.Classes
{
    /// <summary>
    /// Keeps the firm's company list in its firm config file in the client config folder.
    /// </summary>
    public class ipCompanyBL
    {
        private static object FileLock = new object();

        public static string FirmConfigFile
        {
            get
            {
                return Path.Combine(ipFolder.ClientConfigFolder, string.Format("Firm{0}.config", ipGlobal.FirmId));
            }
        }

        /// <summary>
        /// Every stored company; an empty list when the file is missing.
        /// </summary>
        public static List<ipCompany> GetCompanyList()
        {
            lock (FileLock)
            {
                if (!File.Exists(FirmConfigFile))
                    return new List<ipCompany>();
                return (List<ipCompany>)ipCommon.clDeSerialize(File.ReadAllText(FirmConfigFile), typeof(List<ipCompany>));
            }
        }

        public static void SaveCompanyList(List<ipCompany> llCompany)
        {
            lock (FileLock)
            {
                Directory.CreateDirectory(ipFolder.ClientConfigFolder);
                File.WriteAllText(FirmConfigFile, ipCommon.clSerialize(typeof(List<ipCompany>), llCompany));
            }
        }

        /// <summary>
        /// Replaces the stored entry with the same LocalCompanyId and AssociationId, else adds it.
        /// </summary>
        public static void SaveCompany(ipCompany company)
        {
            lock (FileLock)
            {
                var llCompany = GetCompanyList();
                int index = llCompany.FindIndex(i => i.LocalCompanyId == company.LocalCompanyId && i.AssociationId == company.AssociationId);
                if (index >= 0)
                    llCompany[index] = company;
                else
                    llCompany.Add(company);
                SaveCompanyList(llCompany);
            }
        }

        public static int GetLocalCompanyId()
        {
            return ipGlobal.LocalCompanyId;
        }
    }
}
