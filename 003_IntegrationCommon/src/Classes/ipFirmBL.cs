/*
 * Asks the integration web service to authorize the configured firm and turns the JSON reply into
 * an ipFirm. The request is a GET that sends FirmId and AuthCode from ipGlobal, and only the
 * reply's AuthorizationResult member is deserialized. Start, end and any exception are written to
 * the log.
 */
using IntegrationCommon.Common;
using System;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace IntegrationCommon.Classes
{
    public class ipFirmBL
    {
        public static ipFirm Authorization()
        {
            ipFirm firm = null;
            try
            {
                ipLog.WriteMessageToLogFile("start Authorization", false, false);
                // Values are URL-encoded, so an auth code with reserved characters reaches the service as typed.
                string reqURL = ipGlobal.WCFService + "Authorization?" + String.Format("FirmId={0}&AuthCode={1}", HttpUtility.UrlEncode(ipGlobal.FirmId), HttpUtility.UrlEncode(ipGlobal.AuthCode));
                string retStr = "";
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    client.Encoding = System.Text.Encoding.UTF8;
                    retStr = client.DownloadString(reqURL);
                    JObject o = JObject.Parse(retStr);
                    // The firm object sits inside the AuthorizationResult property, so that node's
                    // text is deserialized on its own.
                    retStr = o["AuthorizationResult"].ToString();
                    firm = Newtonsoft.Json.JsonConvert.DeserializeObject<ipFirm>(retStr);
                    ipLog.WriteMessageToLogFile("DeserializeObject ipFirm", false, false);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so callers get null and must check for it.
                ipLog.WriteExeptionToLogFile(ex, null);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("end Authorization", false, true);
            }
            return firm;
        }
    }
}
