// Stand-in for the integration web service (not the real service). It answers the calls of the app and
// the updater from files under its startup folder, in the folders ipFolder names for the server:
// FirmData\<FirmId>\ holds Firm.json (the firm), Payments.json (its payments) and ImportProcess\ (uploaded
// results); Import\<FirmId>\<ImportId>.json (queued imports); Update\ (program files) and Update\Config\
// (XML templates); Config\ (files for GetConfigFiles); Log\QB\ (uploaded logs).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IntegrationService
{
    internal static class Program
    {
        // TokenId -> FirmId of each sign-in since the start.
        private static readonly Dictionary<string, int> Tokens = new Dictionary<string, int>();

        private static readonly Dictionary<string, Func<int, NameValueCollection, string, object>> Calls =
            new Dictionary<string, Func<int, NameValueCollection, string, object>>
            {
                { "CheckUpdate", (firmId, q, data) => FileList(ipFolder.ServerUpdateFolder, SearchOption.AllDirectories, false) },
                { "GetFile", (firmId, q, data) => GetFile(JsonConvert.DeserializeObject<ipFile>(data)) },
                { "SendLog", (firmId, q, data) => SendLog(q["FileName"], data) },
                { "GetConfigFiles", (firmId, q, data) => FileList(ipFolder.ServerConfigFolder, SearchOption.TopDirectoryOnly, true) },
                { "GetImportList", (firmId, q, data) => ImportFiles(firmId).Select(f => Read<ipImportList>(f)).ToList() },
                { "GetExternalPaymentList", (firmId, q, data) => ReadPayments(firmId).Where(p => !IsApplied(p)).ToList() },
                { "SaveExternalPaymentList", (firmId, q, data) => SavePayments(firmId, data) },
                { "SaveImportProcess", (firmId, q, data) => SaveImportProcess(firmId, data) },
            };

        private static void Main(string[] args)
        {
            var prefix = string.Format("http://localhost:{0}/IntegrationService/", args.Length > 0 ? args[0] : "8765");
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("IntegrationService stand-in listening on " + prefix);

            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            var method = context.Request.Url.Segments.Last();
            var q = context.Request.QueryString;
            if (method != "Authorization" && !Calls.ContainsKey(method))
            {
                context.Response.StatusCode = 404;
                return;
            }

            string data = null;
            if (context.Request.HasEntityBody)
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    data = (string)JObject.Parse(reader.ReadToEnd())["data"];

            object result = null;
            int firmId;
            if (method == "Authorization")
                result = Authorization(q["FirmId"], q["AuthCode"]);
            else if (Tokens.TryGetValue(q["TokenId"] ?? "", out firmId))
                result = Calls[method](firmId, q, data);
            Console.WriteLine("{0:s} {1} {2}", DateTime.Now, method, result == null ? "null" : "answered");

            var json = new JObject { { method + "Result", result == null ? JValue.CreateNull() : JToken.FromObject(result) } };
            var bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static ipFirm Authorization(string firmId, string authCode)
        {
            int id;
            if (!int.TryParse(firmId, out id) || !File.Exists(FirmFolder(id) + "\\Firm.json"))
                return null;

            var firm = Read<ipFirm>(FirmFolder(id) + "\\Firm.json");
            if (string.IsNullOrEmpty(authCode) || firm.AuthCode != authCode)
                return null;

            firm.TokenId = Guid.NewGuid().ToString("N");
            Tokens[firm.TokenId] = firm.FirmId;
            return firm;
        }

        /// <summary>
        /// Directory is the file's folder inside root as written ("" or "Config"), FullPath its path inside
        /// root in lower case: the app puts an .xml whose FullPath contains "config" into the client
        /// folder named by Directory, the updater does so for a FullPath with a folder; every other file
        /// goes beside the program.
        /// </summary>
        private static List<ipFile> FileList(string root, SearchOption option, bool withSource)
        {
            if (!Directory.Exists(root))
                return new List<ipFile>();

            var rootPath = Path.GetFullPath(root);
            return Directory.GetFiles(rootPath, "*", option).OrderBy(f => f).Select(f => new ipFile
            {
                FileName = Path.GetFileName(f),
                Directory = Path.GetDirectoryName(f).Substring(rootPath.Length).Trim('/', '\\').Replace('/', '\\'),
                FullPath = f.Substring(rootPath.Length).Trim('/', '\\').Replace('/', '\\').ToLowerInvariant(),
                FileDate = File.GetLastWriteTime(f),
                FileSource = withSource ? File.ReadAllBytes(f) : null
            }).ToList();
        }

        private static ipFile GetFile(ipFile file)
        {
            var path = Path.GetFullPath(ipFolder.ServerUpdateFolder + "\\" + file.Directory + "\\" + file.FileName);
            if (!path.StartsWith(Path.GetFullPath(ipFolder.ServerUpdateFolder) + Path.DirectorySeparatorChar) || !File.Exists(path))
                return null;

            file.FileDate = File.GetLastWriteTime(path);
            file.FileSource = File.ReadAllBytes(path);
            return file;
        }

        private static bool SendLog(string fileName, string data)
        {
            Directory.CreateDirectory(ipFolder.ServerLogFolder);
            File.WriteAllBytes(ipFolder.ServerLogFolder + "\\" + Path.GetFileName(fileName), Convert.FromBase64String(data));
            return true;
        }

        private static bool SavePayments(int firmId, string data)
        {
            var payments = ReadPayments(firmId);
            foreach (var payment in JsonConvert.DeserializeObject<List<ipExternalPaymentList>>(ipCommon.UnZip(Convert.FromBase64String(data))))
            {
                payments.RemoveAll(p => p.TransactionId == payment.TransactionId);
                payments.Add(payment);
            }
            Write(FirmFolder(firmId) + "\\Payments.json", payments.OrderBy(p => p.TransactionId).ToList());
            return true;
        }

        private static bool SaveImportProcess(int firmId, string data)
        {
            var json = ipCommon.UnZip(Convert.FromBase64String(data));
            var process = JsonConvert.DeserializeObject<ipImportProcess>(json);
            var folder = FirmFolder(firmId) + "\\ImportProcess";
            Directory.CreateDirectory(folder);
            File.WriteAllText(string.Format("{0}\\{1:yyyyMMdd-HHmmss-fff}_{2}.json", folder, DateTime.Now, process.ImportId), json);

            var queued = ipFolder.ServerImportFolder + "\\" + firmId + "\\" + process.ImportId + ".json";
            if (process.ImportId > 0 && File.Exists(queued))
                File.Delete(queued);
            return true;
        }

        private static bool IsApplied(ipExternalPaymentList payment)
        {
            return payment.AppliedDate != null && (!string.IsNullOrEmpty(payment.QBTransactionId) || payment.SageTransactionId != null);
        }

        private static IEnumerable<string> ImportFiles(int firmId)
        {
            var folder = ipFolder.ServerImportFolder + "\\" + firmId;
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json").OrderBy(f => f) : Enumerable.Empty<string>();
        }

        private static List<ipExternalPaymentList> ReadPayments(int firmId)
        {
            var file = FirmFolder(firmId) + "\\Payments.json";
            return File.Exists(file) ? Read<List<ipExternalPaymentList>>(file) : new List<ipExternalPaymentList>();
        }

        private static string FirmFolder(int firmId)
        {
            return ipFolder.ServerFirmDataFolder + "\\" + firmId;
        }

        private static T Read<T>(string file)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(file));
        }

        private static void Write(string file, object value)
        {
            File.WriteAllText(file, JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }
}
