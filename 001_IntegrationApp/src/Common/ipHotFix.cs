/*
 * Applies one-time upgrade corrections to settings and stored data. It fills in missing app
 * settings, moves files from the install folder's Config directory into
 * ipFolder.ClientConfigFolder before deleting the old folders, and for one firm marks unverified
 * companies as verified. Each step checks its own condition first, so calling it again does little
 * once it has run. Only CheckAppSettings lets exceptions escape; the others log them.
 */
using IntegrationCommon.Classes;
using IntegrationCommon.Common;
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace IntegrationApp.Common
{
    public class ipHotFix
    {
        /// <summary>
        /// Missing timer keys default to "5"; isDoPayment takes the value of isPayLease, which is
        /// then removed, and this rename runs only while isDoPayment is absent.
        /// </summary>
        public static void CheckAppSettings()
        {
            if (ConfigurationManager.AppSettings["MainTimerInterval"] == null)
                ipAppConfig.ConfigSave("MainTimerInterval", "5");

            if (ConfigurationManager.AppSettings["WaitCloseQBFile"] == null)
                ipAppConfig.ConfigSave("WaitCloseQBFile", "5");

            if (ConfigurationManager.AppSettings["isDoPayment"] == null)
            {
                ipAppConfig.ConfigSave("isDoPayment", ConfigurationManager.AppSettings["isPayLease"]);
                ipAppConfig.ConfigRemove("isPayLease");
            }
        }

        public static void MoveDataFolder()
        {
            try
            {
                ipLog.WriteMessageToLogFile("start ipHotFix.MoveDataFolder", false, false);

                string configPath = Path.Combine(Application.StartupPath, "Config");

                if (!Directory.Exists(configPath))
                {
                    ipLog.WriteMessageToLogFile("ConfigPath does not exists = " + configPath, false, false);
                    return;
                }

                string[] files = Directory.GetFiles(configPath);

                string copyPath = "";
                FileInfo fileInfo = null;

                ipLog.WriteMessageToLogFile("found " + files.Length, false, false);

                foreach (var sFile in files)
                {
                    ipLog.WriteMessageToLogFile("moving " + sFile, false, false);

                    fileInfo = new FileInfo(sFile);
                    copyPath = Path.Combine(ipFolder.ClientConfigFolder, fileInfo.Name);

                    // A file already at the destination wins, yet the source is deleted in both
                    // cases, so the install-folder copy is discarded.
                    if (!File.Exists(copyPath))
                        File.Copy(sFile, copyPath);

                    File.Delete(sFile);
                }

                // Each Delete throws if its folder is missing; the exception is logged and any
                // later folders are left in place, so a missing Log folder also keeps Import.
                Directory.Delete(Path.Combine(Application.StartupPath, "Config"), true);
                Directory.Delete(Path.Combine(Application.StartupPath, "Log"), true);
                Directory.Delete(Path.Combine(Application.StartupPath, "Import"), true);
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex, null);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("End ipHotFix.MoveDataFolder", false, true);
            }
        }

        public static void FirmConfigFileFixForLF211()
        {
            try
            {
                // Other firms return here, but the finally block still writes the End log entry.
                if (ipGlobal.FirmId != "211")
                    return;

                ipLog.WriteMessageToLogFile("start ipHotFix.FirmConfigFileFixForLF211", false, false);

                var llCompany = ipCompanyBL.GetCompanyList();

                foreach (var company in llCompany)
                {
                    if (company.AccessVerified)
                        continue;

                    // Sets both last-import dates to midnight five days before today; already
                    // verified companies keep theirs.
                    company.LastImportDateCustomer = DateTime.Today.AddDays(-5);
                    company.LastImportDateTransaction = DateTime.Today.AddDays(-5);
                    company.AccessVerified = true;
                }

                // Saves the whole list once, unchanged entries included.
                ipCompanyBL.SaveCompanyList(llCompany);
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex, null);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("End ipHotFix.FirmConfigFileFixForLF211", false, true);
            }
        }
    }
}
