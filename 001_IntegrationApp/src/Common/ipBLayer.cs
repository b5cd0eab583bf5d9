/*
 * Checks that the configured accounting company file can be opened, fetches the import list from
 * the web service and registers Sage companies locally. Verification for QuickBooks goes through a
 * qbXML request processor connection and session, and for Sage through a Peachtree session and an
 * access request; both record the outcome in AccessVerified and persist it with
 * ipCompanyBL.SaveCompany. GetImportList authorizes the firm first and passes its TokenId to the
 * service. ImportSageCompany adds each Sage company whose Guid is not already in the supplied
 * list. Shared settings come from ipGlobal: MgmtSoftware, SageAppKeyId, WCFService and FirmId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IntegrationCommon;
using System.IO;
using System.Net;
using System.Text;
using Sage.Peachtree.API;

namespace IntegrationApp.Common
{
    public class ipBLayer
    {
        #region properites
        /// <summary>
        /// Formats the TrayIcon_Text message with the product name; when MgmtSoftware is neither
        /// QuickBooks nor Peachtree, the placeholder gets an empty string.
        /// </summary>
        public static string GetApplicationTitle
        {
            get
            {
                string mgmtSoftware = "";
                if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                    mgmtSoftware = "QuickBooks";
                else if (ipGlobal.MgmtSoftware == MgmtSoftwareType.Peachtree)
                    mgmtSoftware = "Sage";

                return string.Format(ipMessages.GetMessage("TrayIcon_Text"), mgmtSoftware);
            }
        }
        #endregion

        #region ipCompany
        /// <summary>
        /// Returns true only when both OpenConnection2 and BeginSession succeed; the finally block
        /// saves the company either way, so a false AccessVerified is persisted too, and the
        /// session is ended before the connection is closed because the session lives inside the
        /// connection.
        /// </summary>
        public static bool VerifyAccessCompanyFileQB(ipCompany ipCompany)
        {
            bool rlt = false;

            Interop.QBXMLRP2Lib.RequestProcessor3 Processor = null;
            string ticket = null;

            // A value of 0 in the catch means creating RequestProcessor3 itself failed, which
            // shows the OpenQuickBooks message; a failure at 1 (connection) or 2 (session) shows
            // AccessFailed instead.
            int step = 0;

            try
            {
                ipLog.WriteMessageToLogFile("start VerifyAccessCompanyFileQB", false, false);

                Processor = new Interop.QBXMLRP2Lib.RequestProcessor3();
                step = 1;

                ipLog.WriteMessageToLogFile("Processor.OpenConnection", false, false);
                // The title shown to QuickBooks is derived from the configured accounting
                // software, so it reads "QuickBooks" here only when MgmtSoftware is
                // QuickBooks.
                Processor.OpenConnection2(string.Empty, GetApplicationTitle, Interop.QBXMLRP2Lib.QBXMLRPConnectionType.localQBD);
                step = 2;

                ipLog.WriteMessageToLogFile("Processor.BeginSession", false, false);
                // qbFileOpenDoNotCare does not request a specific single- or multi-user mode, and
                // the returned ticket is what EndSession needs later.
                ticket = Processor.BeginSession(ipCompany.FilePath, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

                ipCompany.AccessVerified = true;
                rlt = true;
            }
            catch (Exception ex)
            {
                ipCompany.AccessVerified = false;
                Log.WriteExeptionToLogFile(ex, null);
                string message = step == 0 ? "OpenQuickBooks" : "AccessFailed";
                MessageBox.Show(ipMessages.GetMessage(message) + "\r\n" + ex.Message);
            }
            finally
            {
                ipCompanyBL.SaveCompany(ipCompany);
                ipLog.WriteMessageToLogFile("end VerifyAccessCompanyFileQB", false, true);

                // A ticket exists only if BeginSession returned, so no EndSession is attempted
                // when the session never opened.
                if (Processor != null && !string.IsNullOrEmpty(ticket))
                {
                    ipLog.WriteMessageToLogFile("this.Processor.EndSession()", false, false);
                    Processor.EndSession(ticket);
                    // Lets the UI thread process pending window messages between the COM calls.
                    Application.DoEvents();
                }

                if (Processor != null)
                {
                    ipLog.WriteMessageToLogFile("this.SessionManager.CloseConnection()", false, false);
                    Processor.CloseConnection();
                    Application.DoEvents();
                    Processor = null;
                }

                // Runs after the connection is closed, on success and on failure alike.
                ipCommon.CheckProcess("QBW32", true);
            }

            // The success message is shown only after cleanup has finished, so the dialog does not
            // hold the QuickBooks session open.
            if (rlt)
                MessageBox.Show(ipMessages.GetMessage("AccessVerified"));

            return rlt;
        }

        /// <summary>
        /// Finds the company in the Sage company list by SageGuid and requests access for it; only
        /// Granted sets AccessVerified and saves, while any other result leaves the stored company
        /// unchanged and an exception shows AccessFailed without saving.
        /// </summary>
        public static bool VerifyAccessCompanyFileSage(ipCompany ipCompany)
        {
            bool rlt = false;

            PeachtreeSession PeachtreeSession = null;

            try
            {
                ipLog.WriteMessageToLogFile("start VerifyAccessCompanyFileSage", false, false);

                PeachtreeSession = new Sage.Peachtree.API.PeachtreeSession();
                PeachtreeSession.Begin(ipGlobal.SageAppKeyId);

                var comlist = PeachtreeSession.CompanyList();

                var company = comlist.Find(i => i.Guid == ipCompany.SageGuid);

                var access = PeachtreeSession.RequestAccess(company);

                if (access == AuthorizationResult.Granted)
                {
                    ipCompany.AccessVerified = true;
                    rlt = true;

                    ipCompanyBL.SaveCompany(ipCompany);
                }

                // Shows the AuthorizationResult name for every outcome, Granted included.
                MessageBox.Show(access.ToString());
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex, null);
                MessageBox.Show(ipMessages.GetMessage("AccessFailed"));
            }
            finally
            {
                // Ending the session in finally releases it even when the lookup or access request
                // throws.
                if (PeachtreeSession != null)
                {
                    PeachtreeSession.End();
                    PeachtreeSession = null;
                }

                ipLog.WriteMessageToLogFile("end VerifyAccessCompanyFileSage", false, true);
            }

            return rlt;
        }
        #endregion

        #region method
        /// <summary>
        /// Returns an empty list when authorization yields no firm or when the request or parsing
        /// throws, so callers never have to catch.
        /// </summary>
        public static List<ipImportList> GetImportList()
        {
            List<ipImportList> llImportList = new List<ipImportList>();
            ipFirm firm = null;
            try
            {
                ipLog.WriteMessageToLogFile("start GetImportList", false, false);

                firm = ipFirmBL.Authorization();

                if (firm == null)
                {
                    ipLog.WriteMessageToLogFile("ipFirm == null", false, false);
                    return llImportList;
                }

                // WCFService is concatenated directly, so it must already end where the operation
                // name can follow.
                string url = ipGlobal.WCFService + string.Format("GetImportList?TokenId={0}", firm.TokenId);

                string result = "";

                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "GetImportList", false, false);

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.Encoding = Encoding.UTF8;
                    result = wc.DownloadString(url);

                    // The service wraps the list in an object under GetImportListResult; the inner
                    // token is turned back into text and deserialized, and a missing key makes
                    // ToString throw, which ends in the catch.
                    result = JObject.Parse(result)["GetImportListResult"].ToString();

                    ipLog.WriteMessageToLogFile("result = " + result, false, false);

                    ipLog.WriteMessageToLogFile("DeserializeObject llImportList", false, false);
                    llImportList = JsonConvert.DeserializeObject<List<ipImportList>>(result);
                }
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex, null);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("End GetImportList", false, true);
            }

            return llImportList;
        }

        /// <summary>
        /// Adds local company records only for Sage companies not yet present in llCompany, so the
        /// caller should pass every existing company.
        /// </summary>
        public static void ImportSageCompany(List<ipCompany> llCompany)
        {
            PeachtreeSession PeachtreeSession = null;

            try
            {
                ipLog.WriteMessageToLogFile("start ImportSageCompany", false, false);

                PeachtreeSession = new PeachtreeSession();

                PeachtreeSession.Begin(ipGlobal.SageAppKeyId);

                CompanyIdentifierList comlist = PeachtreeSession.CompanyList();

                foreach (CompanyIdentifier item in comlist)
                {
                    FileInfo fileInfo = new FileInfo(item.Path);

                    // Duplicates are detected by Guid alone, not by path or name.
                    int count = llCompany.Where(i => i.SageGuid == item.Guid).Count();

                    if (count > 0)
                        continue;

                    ipCompany company = new ipCompany();

                    // A non-numeric FirmId makes int.Parse throw, which stops the loop; companies
                    // saved before that point stay saved.
                    company.FirmId = int.Parse(ipGlobal.FirmId);
                    company.LocalCompanyId = ipCompanyBL.GetLocalCompanyId();
                    company.CreateDate = DateTime.Now;
                    // New entries start unverified until VerifyAccessCompanyFileSage is granted
                    // access for them.
                    company.AccessVerified = false;

                    company.FilePath = item.Path;
                    company.SageDatabaseName = item.DatabaseName;
                    company.SageGuid = item.Guid;
                    company.SageSchemaVersion = item.SchemaVersion;

                    company.Title = item.CompanyName;
                    company.Description = null;

                    company.isActive = true;
                    ipCompanyBL.SaveCompany(company);
                }
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex, null);
            }
            finally
            {
                if (PeachtreeSession != null)
                {
                    PeachtreeSession.End();
                    PeachtreeSession = null;
                }

                ipLog.WriteMessageToLogFile("End ImportSageCompany", false, true);
            }
        }
        #endregion
    }
}
