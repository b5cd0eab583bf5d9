/*
 * Shared helpers: reading values from "name:value;..." command strings, XML round-tripping,
 * counting or killing processes by name, and gzip packing to Base64. It also holds two calls to
 * the web service whose base address comes from ipGlobal. CheckUpdate first calls Authorization to
 * get a firm and its TokenId. It then asks the service for a file list and compares each entry's
 * date with the matching local file. Failures in these calls are logged and mailed through ipLog,
 * and the calls return their default results instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IntegrationCommon.Classes;

namespace IntegrationCommon.Common
{
    public static class ipCommon
    {
        /// <summary>
        /// Segments are split on ';' and then on ':'. The name is trimmed and compared with case,
        /// and the value is trimmed. For example, "A: 1; B :2" with Param "B" gives "2". A name
        /// that is not found gives "". A matching segment with no ':' throws.
        /// </summary>
        public static string GetCommandValue(string Command, string Param)
        {
            var value = "";
            var arrCommand = Command.Split(';');
            string[] arrParamDesc = null;

            foreach (string paramdesc in arrCommand)
            {
                arrParamDesc = paramdesc.Split(':');
                if (arrParamDesc[0].Trim() != Param)
                    continue;

                value = arrParamDesc[1].Trim();
                break;
            }//foreach
            return value;
        }

        public static string clSerialize(Type tp, object obj)
        {
            XmlSerializer xsTypes = new XmlSerializer(tp);
            StringWriter sw = new StringWriter();
            xsTypes.Serialize(sw, obj);
            return sw.ToString();
        }

        /// <summary>
        /// The type given must match the type used by clSerialize for the XML to be read back.
        /// </summary>
        public static object clDeSerialize(string str, Type tp)
        {
            XmlSerializer xsTypes = new XmlSerializer(tp);
            StringReader sr = new StringReader(str);
            return xsTypes.Deserialize(sr);
        }

        /// <summary>
        /// Compares ProcessName exactly with each running process name, which has no ".exe". The
        /// method returns true when at most one match exists and false when two or more exist. With
        /// isKill set, every match is killed and followed by a 3-second wait, and it is still
        /// counted, so killing two processes returns false. An exception ends the scan, and the
        /// count reached so far decides the result.
        /// </summary>
        public static bool CheckProcess(string ProcessName, bool isKill = false)
        {

            int sc = 0;
            try
            {
                ipLog.WriteMessageToLogFile("start CheckProcess");

                Process[] processes = Process.GetProcesses();

                for (int i = 0; i < processes.Length; i++)
                {
                    if (processes[i].ProcessName == ProcessName)
                    {
                        if (isKill)
                        {
                            ipLog.WriteMessageToLogFile("killing process " + ProcessName + " \r\n");
                            processes[i].Kill();
                            Thread.Sleep(3000);
                        }
                        sc = sc + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex);
            }

            ipLog.WriteMessageToLogFile("end CheckProcess");
            if (sc > 1) return false;
            else return true;
        }

        public static string Zip(string str)
        {

            var bytes = Encoding.UTF8.GetBytes(str);

            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The GZipStream must be disposed before mso.ToArray(), because disposal writes
                // the last compressed block and the gzip footer.
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    CopyStreamTo(msi, gs);
                }
                var b = mso.ToArray();
                return Convert.ToBase64String(b, 0, b.Length);
            }

        }

        /// <summary>
        /// Takes the raw gzip bytes, not the Base64 text from Zip, so callers must run
        /// Convert.FromBase64String on a Zip result first.
        /// </summary>
        public static string UnZip(byte[] bytes)
        {

            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    CopyStreamTo(gs, mso);
                }

                return Encoding.UTF8.GetString(mso.ToArray());
            }
        }

        private static void CopyStreamTo(Stream src, Stream dest)
        {
            var buffer = new byte[4096];
            int length;
            // Copies in chunks of 4096 bytes until Read returns 0 at the end of the stream.
            while ((length = src.Read(buffer, 0, buffer.Length)) != 0)
                dest.Write(buffer, 0, length);
        }

        /// <summary>
        /// Sends a GET with the URL-encoded FirmId and AuthCode. The reply is a JSON object whose
        /// "AuthorizationResult" member holds the firm. Any failure returns null after logging.
        /// </summary>
        public static Classes.ipFirm Authorization()
        {
            ipFirm fm = null;
            try
            {
                ipLog.WriteMessageToLogFile("start Authorization");
                var host = ipGlobal.WCFService + string.Format("Authorization?FirmId={0}&AuthCode={1}", System.Web.HttpUtility.UrlEncode(ipGlobal.FirmId), System.Web.HttpUtility.UrlEncode(ipGlobal.AuthCode));
                var jsonResult = "";

                // The logged address leaves out the AuthCode.
                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + string.Format("Authorization?FirmId={0}", ipGlobal.FirmId));

                using (var webClient = new WebClient())
                {
                    webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                    webClient.Encoding = Encoding.UTF8;

                    jsonResult = webClient.DownloadString(host);
                    jsonResult = JObject.Parse(jsonResult)["AuthorizationResult"].ToString();
                    fm = JsonConvert.DeserializeObject<ipFirm>(jsonResult);
                }
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("end Authorization", false, true);
            }
            return fm;
        }

        /// <summary>
        /// Returns true as soon as one listed file is missing locally or has an older last write
        /// time than the FileDate sent by the server. It returns false when every file is current,
        /// when authorization fails, or when any step throws.
        /// </summary>
        public static bool CheckUpdate()
        {
            var bUpdate = false;
            var jsonResult = "";
            var localname = "";
            ipFirm ipfm = null;
            List<ipFile> ipfiles = new List<ipFile>();

            try
            {
                ipLog.WriteMessageToLogFile("start CheckUpdate");

                ipfm = ipCommon.Authorization();
                if (ipfm == null)
                {
                    ipLog.WriteMessageToLogFile("Authorization failed\r\n");
                    return bUpdate;
                }

                var host = ipGlobal.WCFService + string.Format("CheckUpdate?TokenId={0}", ipfm.TokenId);
                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "CheckUpdate");

                using (var webClient = new WebClient())
                {
                    webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                    webClient.Encoding = Encoding.UTF8;
                    jsonResult = webClient.DownloadString(host);
                    jsonResult = JObject.Parse(jsonResult)["CheckUpdateResult"].ToString();
                    ipfiles = JsonConvert.DeserializeObject<List<ipFile>>(jsonResult);
                }

                foreach (var ipfile in ipfiles)
                {
                    // Lets the Windows Forms message loop run so the UI keeps responding while the
                    // list is checked.
                    Application.DoEvents();
                    // XML files on a config path are compared in the shared data folder, which
                    // must match ipFolder.alleVioIntegrationFolder. All other files are compared
                    // under the startup folder, with the text "update" removed from their
                    // Directory.
                    if (ipfile.FileName.Contains(".xml") && ipfile.FullPath.Contains("config"))
                        localname = Path.Combine(
                                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                    "alleVio",
                                    "alleVio Integration",
                                    ipfile.Directory
                                    );
                    else
                        localname = Application.StartupPath + "\\" + ipfile.Directory.Replace("update", "");
                    localname = localname + "\\" + ipfile.FileName;

                    var fileInfo = new FileInfo(localname);
                    // Equal timestamps count as up to date, so only a strictly newer server date
                    // starts an update.
                    if (File.Exists(localname) && File.GetLastWriteTime(localname) >= ipfile.FileDate) continue;

                    ipLog.WriteMessageToLogFile("file for update " + localname);

                    bUpdate = true;
                    break;
                }
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("end CheckUpdate", false, true);
            }

            return bUpdate;
        }

    }
}
