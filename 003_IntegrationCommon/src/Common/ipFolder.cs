/*
 * Builds folder paths for two layouts. Client folders sit under the machine-wide
 * CommonApplicationData folder in alleVio\alleVio Integration, and server folders sit under the
 * executable's startup folder. Each path is rebuilt on every read and nothing is cached. Only
 * CreateClientFolder touches the disk: it makes each folder named in ClientFolders under the
 * client root, if it is missing, so the Client*Folder paths exist afterwards.
 */
using System.IO;
using System.Windows.Forms;

namespace IntegrationCommon.Common
{
    public class ipFolder
    {
        /// <summary>
        /// These names must stay in step with the subfolder names used by the Client*Folder
        /// getters, or CreateClientFolder would create different folders.
        /// </summary>
        private static string[] ClientFolders = new string[] {"Log", "Config", "Import", "Integration Log" };
        private static string[] ServerFolders = new string[] {"Log", "Config", "FirmData", "Update" };


        public static string CommonApplicationDataFolder
        {
            get
            {
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            }
        }

        public static string alleVioFolder
        {
            get
            {
                return "alleVio";
            }
        }

        public static string alleVioIntegrationFolder
        {
            get
            {
                // ipCommon.CheckUpdate builds the same root for configuration XML files, so the
                // two must stay alike.
                return System.IO.Path.Combine(CommonApplicationDataFolder, alleVioFolder, "alleVio Integration");
            }
        }

        public static string ClientLogFolder
        {
            get
            {
                return System.IO.Path.Combine(alleVioIntegrationFolder, "Log");
            }
        }

        public static string ClientConfigFolder
        {
            get
            {
                return System.IO.Path.Combine(alleVioIntegrationFolder, "Config");
            }
        }

        public static string ClientImportFolder
        {
            get
            {
                return System.IO.Path.Combine(alleVioIntegrationFolder, "Import");
            }
        }

        public static string ClientIntegrationLogFolder
        {
            get
            {
                return System.IO.Path.Combine(alleVioIntegrationFolder, "Integration Log");
            }
        }


        public static string ServerLogFolder
        {
            get
            {
                // The server log path goes down to a QB subfolder under Log, unlike the client log
                // path.
                return Application.StartupPath + "\\Log\\QB";
            }
        }

        public static string ServerConfigFolder
        {
            get
            {
                return Application.StartupPath + "\\Config";
            }
        }

        public static string ServerImportFolder
        {
            get
            {
                return Application.StartupPath + "\\Import";
            }
        }
            
            public static string ServerFirmDataFolder
            {
                get
                {
                    return Application.StartupPath + "\\FirmData";
                }
            }
            
            public static string ServerUpdateFolder
            {
                get
                {
                    return Application.StartupPath + "\\Update";
                }
            }

            public static void CreateClientFolder()
            {
                var folderPath = "";

                try
                {
                    ipLog.WriteMessageToLogFile("start CreateClientFolder");

                    foreach (var folder in ClientFolders)
                    {
                        folderPath = System.IO.Path.Combine(alleVioIntegrationFolder, folder);
                        // Directory.CreateDirectory also creates any missing parent folders, so
                        // the alleVio root needs no separate step. An error stops the loop, so
                        // later folders are not created, and the error is logged.
                        if (!Directory.Exists(folderPath))
                            Directory.CreateDirectory(folderPath);
                    }
                }
                catch (System.Exception ex)
                {
                    ipLog.WriteExeptionToLogFile(ex);
                }
                finally
                {
                    ipLog.WriteMessageToLogFile("end CreateClientFolder", false, true);
                }

            }

    }
}
