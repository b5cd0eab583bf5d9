/*
 * Housekeeping for the client logs. DeleteLogFile prunes two folders by file age. SendLog zips the
 * *.log files, Base64-encodes them, authorises the firm and posts them to the web service, then
 * returns the boolean reply. Both methods catch and log exceptions instead of rethrowing them, and
 * log their start and end.
 */
using IntegrationCommon.Common;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.IO;
using System.Net;

namespace IntegrationApp.Common
{
    public class ipTasks
    {
        /// <summary>
        /// Retention limits in days: 7 for the client log folder and 60 for the integration log
        /// folder.
        /// </summary>
        private static int Days7 = 7;
        private static int Days60 = 60;

        public static void DeleteLogFile()
        {
            try
            {
                ipLog.WriteMessageToLogFile("AppTask.DeleteLogFile start");

                FileInfo fileInfo = null;

                string[] files = Directory.GetFiles(ipFolder.ClientLogFolder);
                foreach (string fullName in files)
                {
                    fileInfo = new FileInfo(fullName);
                    // Age is measured from today's midnight back to the creation time. A file
                    // created 8 days ago at 15:00 gives 7.375 and is deleted, while one created 7
                    // days ago gives at most 7 and is kept.
                    if (DateTime.Today.Subtract(fileInfo.CreationTime).TotalDays > Days7)
                    {
                        File.Delete(fullName);
                        ipLog.WriteMessageToLogFile($"file has been deleted {fullName}");
                    }
                }

                // Both loops share one try block, so an error on any file stops every remaining
                // deletion, including those in this second folder.
                files = Directory.GetFiles(ipFolder.ClientIntegrationLogFolder);
                foreach (string fullName in files)
                {
                    fileInfo = new FileInfo(fullName);
                    if (DateTime.Today.Subtract(fileInfo.CreationTime).TotalDays > Days60)
                    {
                        File.Delete(fullName);
                        ipLog.WriteMessageToLogFile($"file has been deleted {fullName}");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("AppTask.DeleteLogFile end");
            }
        }

        public static bool SendLog()
        {
            // The same firm-id-plus-timestamp name is used for the local zip and is also passed to
            // the service as FileName.
            string fileName = string.Format("{0}_{1}.zip", ipGlobal.FirmId, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
            bool result = false;

            try
            {
                ipLog.WriteMessageToLogFile("AppTask.SendLog start");

                string zipfileName = Path.Combine(ipFolder.ClientLogFolder, fileName);
                ipZip.ZipFiles(zipfileName, ipFolder.ClientLogFolder, "*.log");

                string data = Convert.ToBase64String(File.ReadAllBytes(zipfileName));
                // The zip is deleted as soon as its bytes are in memory, so a failed authorisation
                // or upload leaves no archive behind.
                File.Delete(zipfileName);

                IntegrationCommon.Classes.ipFirm ipFirm = IntegrationCommon.Classes.ipFirmBL.Authorization();
                if (ipFirm == null)
                {
                    ipLog.WriteMessageToLogFile("ipFirm == null");
                    return result;
                }

                string serviceUrl = ipGlobal.WCFService + string.Format("SendLog?TokenId={0}&FileName={1}", ipFirm.TokenId, fileName);

                JObject jObject = new JObject();
                jObject.Add("data", data);

                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";

                    string jsonResult = client.UploadString(serviceUrl, jObject.ToString(Formatting.None));
                    // The reply must be JSON whose SendLogResult parses as a bool; anything else
                    // throws, and the method returns false.
                    jsonResult = JObject.Parse(jsonResult)["SendLogResult"].ToString();
                    result = bool.Parse(jsonResult);
                }
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("AppTask.SendLog end");
            }

            return result;
        }
    }
}
