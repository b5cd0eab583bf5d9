/*
 * Downloads a newer copy of the updater executable from the web service into the application
 * folder. AppUpdate first authorizes the firm, then calls CheckUpdate with the firm's token to get
 * a list of ipFile descriptors and keeps those named IntegrationAppUpdater.exe. For each one it
 * builds a local path, uses IsInsideFolder to skip any path that resolves outside the base folder,
 * and compares the local file's creation time with the server's FileDate. When the local file is
 * missing or older, it posts the descriptor to GetFile and writes the returned bytes.
 */
using IntegrationCommon.Classes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace IntegrationApp.Common
{
    public class ipAppUpdate
    {
        public static void AppUpdate()
        {
            string LocalFullName = "";
            string LocalFullName1 = "";
            string rez = "";
            ipFirm firm = null;
            List<ipFile> appFiles = new List<ipFile>();

            try
            {
                IntegrationCommon.Common.ipLog.WriteMessageToLogFile("=============== start update cicle =================\r\n");
                    
                // A null firm ends the method here, but the finally block still writes the closing
                // log line.
                firm = ipFirmBL.Authorization();
                if (firm == null)
                {
                    IntegrationCommon.Common.ipLog.WriteMessageToLogFile("Authorization failed\r\n");
                    return;
                }

                string Url = IntegrationCommon.Common.ipGlobal.WCFService + String.Format("CheckUpdate?TokenId={0}", firm.TokenId);
                // The logged URL masks the token so it never reaches the log file.
                IntegrationCommon.Common.ipLog.WriteMessageToLogFile(IntegrationCommon.Common.ipGlobal.WCFService + "CheckUpdate?TokenId=***");

                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    client.Encoding = Encoding.UTF8;
                    rez = client.DownloadString(Url);
                    // The list is wrapped in a CheckUpdateResult property; if that property is
                    // missing, the indexer yields null and ToString throws, which the outer catch
                    // logs.
                    rez = Newtonsoft.Json.Linq.JObject.Parse(rez)["CheckUpdateResult"].ToString();
                    appFiles = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ipFile>>(rez);
                }

                foreach (ipFile appFile in appFiles.Where(i => i.FileName == "IntegrationAppUpdater.exe"))
                {
                    if (appFile.FileName.Contains(".xml"))
                        LocalFullName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "alleVio", "alleVio Integration");
                    else
                        LocalFullName = Application.StartupPath;


                    string baseFolder = LocalFullName;
                    // Every occurrence of "update" is removed from the server directory, so a
                    // Directory of "update" gives StartupPath + "\\\\" + file name; the doubled
                    // separator is normalized by GetFullPath in the check below.
                    LocalFullName = LocalFullName + "\\" + appFile.Directory.Replace("update", "") + "\\" + appFile.FileName;

                    // A Directory holding ".." segments could resolve above the base folder, so
                    // such entries are logged and skipped rather than written.
                    if (!IsInsideFolder(baseFolder, LocalFullName))
                    {
                        IntegrationCommon.Common.ipLog.WriteMessageToLogFile("Skipped " + LocalFullName + ": path is outside " + baseFolder);
                        continue;
                    }

                    FileInfo fi = new FileInfo(LocalFullName);
                    LocalFullName1 = fi.Name;
                    if (File.Exists(LocalFullName))
                        LocalFullName1 = LocalFullName1 + " (" + File.GetCreationTime(LocalFullName).ToString() + ")" + "(" + appFile.FileDate.ToString() + ")\r\n";
                    else
                        LocalFullName1 = LocalFullName1 + " (" + appFile.FileDate.ToString() + ")\r\n";

                    // Check for file exists
                    // Check for file changed
                    if ((File.Exists(LocalFullName) && (File.GetCreationTime(LocalFullName) >= appFile.FileDate)))
                    {
                        // An existing local file whose creation time is at or after the server's
                        // FileDate is treated as current, so nothing is downloaded.
                        ;//If the file does not need to be overwritten
                    }
                    else
                    {
                        IntegrationCommon.Common.ipLog.WriteMessageToLogFile("Updated " + LocalFullName);

                        // WriteAllBytes fails when the folder is absent, so the target directory
                        // is created first.
                        if (!Directory.Exists(fi.DirectoryName)) 
                            Directory.CreateDirectory(fi.DirectoryName);

                        Url = IntegrationCommon.Common.ipGlobal.WCFService + String.Format("GetFile?TokenId={0}", firm.TokenId);
                        IntegrationCommon.Common.ipLog.WriteMessageToLogFile(IntegrationCommon.Common.ipGlobal.WCFService + "GetFile?TokenId=***");

                        Newtonsoft.Json.Linq.JObject parameter = new Newtonsoft.Json.Linq.JObject();
                        // The descriptor is serialized to a JSON string and nested as the string
                        // value of "data", so the request body is JSON inside JSON.
                        parameter.Add("data", Newtonsoft.Json.JsonConvert.SerializeObject(appFile));
                        using (var client = new WebClient())
                        {
                            client.Headers[HttpRequestHeader.ContentType] = "application/json";
                            client.Encoding = Encoding.UTF8;
                            rez = client.UploadString(Url, parameter.ToString(Newtonsoft.Json.Formatting.None));
                            rez = Newtonsoft.Json.Linq.JObject.Parse(rez)["GetFileResult"].ToString();
                            ipFile appFile1 = Newtonsoft.Json.JsonConvert.DeserializeObject<ipFile>(rez);

                            // When no bytes come back, the existing local file is left untouched.
                            if (appFile1.FileSource == null)
                                IntegrationCommon.Common.ipLog.WriteMessageToLogFile("ipFile.FileSource is empty");
                            else
                            {
                                if (File.Exists(LocalFullName))
                                    File.Delete(LocalFullName);
                                File.WriteAllBytes(LocalFullName, appFile1.FileSource);
                                fi = new FileInfo(LocalFullName);
                                // Stamping the creation time with the current time makes the next
                                // cycle's comparison see the file as current and skip
                                // re-downloading it.
                                fi.CreationTime = DateTime.Now;
                                IntegrationCommon.Common.ipLog.WriteMessageToLogFile("ipFile save to " + LocalFullName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether network, parsing or file IO, is logged and ends the loop,
                // so the remaining files are not processed in this cycle.
                IntegrationCommon.Common.ipLog.WriteExeptionToLogFile(ex);
            }
            finally
            {
                IntegrationCommon.Common.ipLog.WriteMessageToLogFile("=============== end update cicle  =================\r\n", false, true);
            }
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // The trailing separator stops a sibling such as C:\AppOld\x from matching root
            // C:\App, because C:\AppOld\x does not start with C:\App\; the comparison ignores
            // case.
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
