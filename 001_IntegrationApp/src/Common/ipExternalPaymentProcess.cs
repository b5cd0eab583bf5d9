/*
 * Pulls a list of externally received payments from the web service and posts each one as a
 * received payment in the local accounting company, through qbXML requests for QuickBooks or the
 * Sage Peachtree API. StartApplyPayment drives the run: it sorts the payments so each company's
 * payments sit together, then opens that company once and loads a report of its recent
 * transactions. It checks each payment against that report to avoid duplicates and applies the
 * ones that pass or are forced, then closes the company and uploads that company's payments with
 * the ledger ids just recorded. The connection, session ticket, Sage session, report text and
 * ipFirm are instance fields shared between these steps, so the order open, report, check, apply,
 * close must be kept. Each step reports a start entry (flag "0") and an end entry (flag "1")
 * through the BackgroundWorker, and it catches its own exceptions into the shared Status,
 * MethodError and IntegrationError fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using Interop.QBXMLRP2Lib;
using System.Xml;
using System.Reflection;
using IntegrationCommon.Common;
using IntegrationCommon.Classes;
using Newtonsoft.Json.Linq;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections;
using Sage.Peachtree.API.Collections.Generic;

namespace IntegrationApp.Common
{
    public class ipExternalPaymentProcess
    {
        #region Variables
        /// <summary>
        /// Used only for ReportProgress. A payload starting with "0" opens a step with its name, a
        /// company title or message, and the status. A payload starting with "1" closes it with the
        /// status and error text.
        /// </summary>
        protected System.ComponentModel.BackgroundWorker bw;
        /// <summary>
        /// SavePaymentLog reads this grid back to write the run log. It expects Time, Method,
        /// Company and Status columns.
        /// </summary>
        protected DataGridView grdIntegration;

        /// <summary>
        /// Count of payments as received, taken before duplicate TransactionIds are removed.
        /// Together with CurrentPaymentIndex it tracks how far the run has got.
        /// </summary>
        internal int TotaltPayments { get; set; }
        /// <summary>
        /// Incremented before each payment is processed, so it is one-based inside the loop, and
        /// StartApplyPayment also uses it as the index of the next payment.
        /// </summary>
        internal int CurrentPaymentIndex { get; set; }

        /// <summary>
        /// Opened per company by OpenCompanySage and released and set back to null by
        /// CloseCompanySage.
        /// </summary>
        PeachtreeSession SageSession = null;
        Sage.Peachtree.API.Company SageCompany = null;
        /// <summary>
        /// Watchdog that runs only while a single QuickBooks connection or company call is in
        /// progress. Each such call starts it and stops it in its finally block.
        /// </summary>
        Timer PaymentTimer = null;
        /// <summary>
        /// Null means no QuickBooks connection is open; StartApplyPayment tests this before
        /// deciding to open one.
        /// </summary>
        protected RequestProcessor3 Processor = null;
        /// <summary>
        /// Ticket returned by BeginSession for the open company file. Every ProcessRequest call
        /// passes it.
        /// </summary>
        protected string SessionTicket = null;
        /// <summary>
        /// Status and MethodError are overwritten by each step and sent in that step's end report.
        /// IntegrationError accumulates exception messages, but SavePayment and SavePaymentLog
        /// clear it.
        /// </summary>
        protected string Status = "";
        protected string IntegrationError = "";
        protected string MethodError = "";
        /// <summary>
        /// Set by StartApplyPayment. GetConfigFilesQB, SavePayment and the check and apply methods
        /// read its TokenId, PaymentReference and PaymentMethod, so they work only after it has
        /// been set.
        /// </summary>
        protected ipFirm ipFirm = null;
        /// <summary>
        /// Text of the last qbXML request template read from the client config folder.
        /// </summary>
        string Query = null;

        /// <summary>
        /// Messages for a payment skipped as a possible duplicate. The first is formatted with the
        /// payment's TransactionId. The constructor substitutes English defaults when the lookup
        /// gives null or empty.
        /// </summary>
        string PaymentSkiped = IntegrationCommon.Common.ipMessages.GetMessage("PaymentSkipped");
        string PaymentSkiped2 = IntegrationCommon.Common.ipMessages.GetMessage("PaymentSkipped2");
        /// <summary>
        /// Report for the company that is currently open: the qbXML response text for QuickBooks,
        /// or a JSON array of receipts for Sage. It is loaded once per company and read by the
        /// check of each of its payments.
        /// </summary>
        string TransactionReport = null;
        /// <summary>
        /// qbXML version recorded when the last company was closed. It is compared with the next
        /// payment's QBVersion to decide whether the connection is reopened.
        /// </summary>
        string QBVersion = "Integration";

        /// <summary>
        /// All customers of the open Sage company, loaded once per company; ApplyPaymentSage takes
        /// the address and sales account from it.
        /// </summary>
        CustomerList CustomerListReport = null;

        #endregion

        #region Public Methods

        /// <summary>
        /// Keeps the worker and grid, fills the fallback messages and prepares the watchdog timer
        /// in a stopped state. 300000 ms is a five-minute interval.
        /// </summary>
        public ipExternalPaymentProcess(System.ComponentModel.BackgroundWorker bw, DataGridView grdIntegration)
        {
            this.bw = bw;
            this.grdIntegration = grdIntegration;

            if (string.IsNullOrEmpty(PaymentSkiped))
                PaymentSkiped = "Payment skipped {0}";
            if (string.IsNullOrEmpty(PaymentSkiped2))
                PaymentSkiped2 = "This payment may already exist on the ledger. Please confirm and use Force to force the payment onto the ledger.";



            // Timer here is the Windows Forms timer. Its Tick arrives through the message loop,
            // which the QuickBooks methods pump with Application.DoEvents while the timer runs.
            PaymentTimer = new Timer();            
            PaymentTimer.Interval = 300000;
            PaymentTimer.Tick += PaymentTimer_Tick;
            PaymentTimer.Stop();
        }

        /// <summary>
        /// Runs when a bracketed QuickBooks call has kept the timer running for the full five
        /// minutes, and then passes the QBW32 process name to ipCommon.CheckProcess. Exceptions are
        /// logged here so that none reaches the message loop.
        /// </summary>
        void PaymentTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                ipLog.WriteMessageToLogFile("start PaymentTimer_Tick");

                if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                    ipCommon.CheckProcess("QBW32");
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("End PaymentTimer_Tick", false, true);
            }
        }

        /// <summary>
        /// Authorizes the firm, downloads its pending external payments and deserializes them. An
        /// empty list comes back when authorization fails or any step throws, so those cases need
        /// no separate handling by the caller.
        /// </summary>
        public static List<ipExternalPaymentList> GetExternalPaymentList()
        {
            List<ipExternalPaymentList> llExternalPaymentList = new List<ipExternalPaymentList>();
            ipFirm ipFirm = null;

            try
            {
                ipFirm = ipFirmBL.Authorization();
                if (ipFirm == null)
                {
                    ipLog.WriteMessageToLogFile("ipFirm == null");
                    return llExternalPaymentList;
                }

                // The token travels in the query string; the copy written to the log replaces it
                // with asterisks.
                string uri = ipGlobal.WCFService + string.Format("GetExternalPaymentList?TokenId={0}", ipFirm.TokenId);

                string result = "";
                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "GetExternalPaymentList?TokenId=***");

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.Encoding = Encoding.UTF8;
                    result = wc.DownloadString(uri);

                    ipLog.WriteMessageToLogFile("result = " + result);
                    // The service wraps the array in a GetExternalPaymentListResult property. It
                    // is turned back into a string here so that it can be deserialized into the
                    // typed list.
                    result = JObject.Parse(result)["GetExternalPaymentListResult"].ToString();
                    ipLog.WriteMessageToLogFile("DeserializeObject llExternalPaymentList");
                    llExternalPaymentList = JsonConvert.DeserializeObject<List<ipExternalPaymentList>>(result);
                }
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("End GetImportList", false, true);
            }

            return llExternalPaymentList;
        }

        /// <summary>
        /// Passing null makes the method fetch the list itself. An exception anywhere ends the
        /// loop, so the remaining payments are not processed. The final progress report at 100 runs
        /// in every case.
        /// </summary>
        public void StartApplyPayment(List<ipExternalPaymentList> llExternalPaymentList)
        {
            try
            {
                ipLog.WriteMessageToLogFile("start StartApplyPayment");

                // Reset so that the first version comparison of the run starts from the default
                // value.
                QBVersion = "Integration";

                ipFirm = ipFirmBL.Authorization();
                if (ipFirm == null)
                {
                    ipLog.WriteMessageToLogFile("ipFirm == null");
                    return;
                }

                // The qbXML templates in the config folder are refreshed before any request file
                // is read from it.
                if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                {
                    GetConfigFilesQB();
                }
                // Locally known companies; a payment whose AssociationId matches none of them is
                // skipped and never uploaded.
                List<ipCompany> llCompany = ipCompanyBL.GetCompanyList();

                ipCompany ipCompany = null;
                ipExternalPaymentList payment = null;
                int AssociationIdPrev = 0;

                if (llExternalPaymentList == null)
                {
                    ipLog.WriteMessageToLogFile("llExternalPaymentList == null");
                    llExternalPaymentList = GetExternalPaymentList();
                }

                TotaltPayments = llExternalPaymentList.Count;
                CurrentPaymentIndex = 0;

                // Runs once before the first connection is opened, and only when there is at least
                // one payment.
                if (TotaltPayments > 0 && ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                {
                    ipCommon.CheckProcess("QBW32");
                    ipLog.WriteMessageToLogFile("kill QBW32");
                }

                if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                {
                    //QBVersion for all payments
                    foreach (var item in llExternalPaymentList)
                    {
                        ipCompany = llCompany.FirstOrDefault(i => i.AssociationId == item.AssociationId);
                        if (ipCompany == null)
                        {
                            continue;
                        }

                        item.QBVersion = item.QBVersion;
                    }
                }

                // Keeps the first payment of each TransactionId, then sorts by QBVersion and
                // AssociationId. This puts each company's payments next to each other and groups
                // companies of the same version. Example: (T1,A2), (T1,A2), (T2,A1), (T3,A2), all
                // one version, becomes T2(A1), T1(A2), T3(A2), because OrderBy is stable.
                llExternalPaymentList = llExternalPaymentList
                    .GroupBy(i => i.TransactionId)
                    .Select(i => i.FirstOrDefault())
                    .OrderBy(i => i.QBVersion)
                    .ThenBy(i => i.AssociationId)
                    .ToList();

                foreach (var item in llExternalPaymentList)
                {
                    // The increment comes first, so the index used for the lookahead below points
                    // at the following payment.
                    CurrentPaymentIndex++;
                    ipCompany = llCompany.Where(i => i.AssociationId == item.AssociationId)
                        .FirstOrDefault();

                    if (ipCompany == null)
                    {
                        continue;
                    }

                    // Lookahead to the next payment in sorted order, or null on the last one; it
                    // decides whether the company and connection are closed after this payment.
                    // With A1, A1, A2: the first A1 sees A1 and stays open. The second A1 sees A2,
                    // so A1 is closed and saved. A2 sees null, so it is closed, the connection is
                    // closed and A2 is saved.
                    payment = llExternalPaymentList.ElementAtOrDefault<ipExternalPaymentList>(CurrentPaymentIndex);

                    // First payment of a new company: the company is opened and its report loaded
                    // once, for all of its payments.
                    if (item.AssociationId != AssociationIdPrev)
                    {

                        // The report window starts seven days before this company's earliest
                        // payment date; an earliest payment on day 10 gives a window starting on
                        // day 3.
                        var ImportDate = llExternalPaymentList.Where(i => i.AssociationId == item.AssociationId).Min(i => i.Date);
                        ImportDate = ImportDate.AddDays(-7);

                        if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                        {
                            // A new connection is opened when none is open, or when this item's
                            // QBVersion differs from the one recorded when the previous company
                            // closed.
                            if (Processor == null || !string.Equals(item.QBVersion, QBVersion))
                                OpenConnectionQB();
                            // Each of these calls records its own failure and returns, so the loop
                            // goes on to the check. If the check itself fails, it returns false,
                            // and the payment is applied only when forced.
                            OpenCompanyQB(ipCompany);
                            // A payment method missing from the company is added from its template
                            // before any payment of that company is posted.
                            if (!CheckPaymentMethodQB(ipCompany))
                                AddPaymentMethodQB(ipCompany);
                            TransactionReport = TransactionReportQB(ImportDate, ipCompany);
                        }
                        else if (ipGlobal.MgmtSoftware == MgmtSoftwareType.Peachtree)
                        {
                            OpenCompanySage(ipCompany);
                            CustomerListReport = CustomerReportSage(ipCompany);
                            TransactionReport = LoadReceiptReportSage(ImportDate, ipCompany);
                        }
                    }

                    if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                    {
                        // ForcePayment bypasses the duplicate check; otherwise the check must
                        // return true for the payment to be posted.
                        if (item.ForcePayment || CheckPaymentQB(TransactionReport, item))
                            ApplyPaymentQB(item);
                    } 
                    else if (ipGlobal.MgmtSoftware == MgmtSoftwareType.Peachtree)
                    {
                        if (item.ForcePayment || CheckPaymentSage(TransactionReport, item))
                            ApplyPaymentSage(item);
                    }

                    // This is the last payment of the current company, either because there is no
                    // next payment or because the next one belongs to another company.
                    if (payment == null || (payment != null && payment.AssociationId != ipCompany.AssociationId))
                    {
                        if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                        {
                            CloseCompanyQB(ipCompany);

                            // Records the version of the company just closed, with null treated as
                            // "Integration", for the reconnect test made when the next company
                            // opens.
                            QBVersion = item.QBVersion ?? "Integration";

                            // The connection stays open only when the next company needs the same
                            // version; after the last payment it always closes.
                            if (payment == null || (payment != null && !string.Equals(payment.QBVersion, QBVersion)))
                                CloseConnectionQB();
                        }
                        else if (ipGlobal.MgmtSoftware == MgmtSoftwareType.Peachtree)
                            CloseCompanySage(ipCompany);

                        // Uploads this company's payments, including the QBTransactionId,
                        // SageTransactionId and AppliedDate that the check or apply steps filled
                        // in.
                        SavePayment(ipCompany, llExternalPaymentList);
                    }

                    // Skipped payments never reach this line, so the value still refers to the
                    // last company that was processed.
                    AssociationIdPrev = item.AssociationId;
                }

                // Written once after all companies, from whatever rows the grid holds at that
                // point.
                SavePaymentLog();

                ipTasks.SendLog();
            }
            catch (Exception ex)
            {
                // Status and MethodError go out in the final report; the exception is also
                // appended to IntegrationError.
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(100, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("End StartApplyPayment", false, true);
            }
        }

        /// <summary>
        /// Uploads one company's payments and returns the service's boolean answer. It returns
        /// false on any failure. IntegrationError is cleared at the start, so earlier messages are
        /// dropped.
        /// </summary>
        bool SavePayment(ipCompany ipCompany, List<ipExternalPaymentList> llExternalPaymentList)
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            IntegrationError = "";
            try
            {
                ipLog.WriteMessageToLogFile("start SavePayment");

                bw.ReportProgress(5, new string[] { "0", "SavePayment", ipCompany.Title, Status });                

                var uri = ipGlobal.WCFService + string.Format("SaveExternalPaymentList?TokenId={0}", ipFirm.TokenId);
                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "SaveExternalPaymentList?TokenId=***");
                ipLog.WriteMessageToLogFile("SerializeObject llExternalPaymentList");
                // Only payments of this company are sent, with their current field values after
                // the check and apply steps.
                var data = JsonConvert.SerializeObject(llExternalPaymentList.Where(i => i.AssociationId == ipCompany.AssociationId).ToList());
                ipLog.WriteMessageToLogFile(data);

                ipLog.WriteMessageToLogFile("ipCommon.Zip(FirmData)");
                // The JSON is compressed by ipCommon.Zip and then sent as the "data" property of a
                // JSON body.
                data = ipCommon.Zip(data);

                var body = new JObject();
                body.Add("data", data);

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    var RetCode = wc.UploadString(uri, body.ToString(Newtonsoft.Json.Formatting.None));
                    ipLog.WriteMessageToLogFile("result = " + RetCode);

                    // The reply wraps the result, as in {"SaveExternalPaymentListResult": true}.
                    // The value's text "True" is what bool.Parse reads.
                    RetCode = JObject.Parse(RetCode)["SaveExternalPaymentListResult"].ToString();
                    result = bool.Parse(RetCode);
                }

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end SavePayment", false, true);
            }

            return result;
        }

        /// <summary>
        /// Writes every grid row as a semicolon-separated line to a log file in the client
        /// integration log folder.
        /// </summary>
        bool SavePaymentLog()
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            IntegrationError = "";

            try
            {
                ipLog.WriteMessageToLogFile("start SavePaymentLog", false, true);

                bw.ReportProgress(5, new string[] { "0", "SavePaymentLog", null, Status });

                var strBuilder = new StringBuilder();
                var time = DateTime.Now;
                string sep, Time, Method, Company;
                sep = Time = Method = Company = "";
                string header = "";
                string row = "";

                // The header is added only when rows exist. With no rows the file is still
                // written, empty, and named after the current time.
                if (grdIntegration.Rows.Count > 0)
                {
                    // The first row's Time cell must parse as a date; otherwise the exception is
                    // caught and no file is written.
                    time = DateTime.Parse(grdIntegration.Rows[0].Cells["Time"].Value.ToString());

                    Time = sep + "Time" + sep;
                    Method = sep + "Method" + sep;
                    Company = sep + "Company" + sep;
                    Status = sep + "Status" + sep;
                    header = string.Format("{0};{1};{2};{3}", Time, Method, Company, Status);
                    strBuilder.AppendLine(header + "\u001B");
                }

                foreach (DataGridViewRow item in grdIntegration.Rows)
                {
                    // Null cells become empty text. Since sep is empty, a row reads like
                    // 12:00:01;ApplyPayment;Title;Finished.
                    Time = sep + (item.Cells["Time"].Value ?? "").ToString() + sep;
                    Method = sep + (item.Cells["Method"].Value ?? "").ToString() + sep;
                    Company = sep + (item.Cells["Company"].Value ?? "").ToString() + sep;
                    Status = sep + (item.Cells["Status"].Value ?? "").ToString() + sep;
                    row = string.Format("{0};{1};{2};{3}", Time, Method, Company, Status);
                    strBuilder.AppendLine(row + "\u001B");
                }

                // The time uses hyphens instead of colons, as in yyyy-MM-dd
                // HH-mm-ss_PaymentLog.log, because Windows file names cannot contain colons.
                string logName = string.Format("{0}_PaymentLog.log", time.ToString("yyyy-MM-dd HH-mm-ss"));
                File.WriteAllText(Path.Combine(ipFolder.ClientIntegrationLogFolder, logName), strBuilder.ToString());

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(95, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("End SavePaymentLog", false, true);
            }

            return result;
        }

        /// <summary>
        /// Downloads the configuration files, which include the qbXML request templates, and writes
        /// them into the client config folder, replacing existing copies. It needs ipFirm to be set
        /// already, because it reads TokenId.
        /// </summary>
        protected void GetConfigFilesQB()
        {
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";

            try
            {
                ipLog.WriteMessageToLogFile("start GetConfigFilesQB");

                bw.ReportProgress(5, new string[] { "0", "GetConfigFiles", null, Status });

                List<ipFile> llFile = new List<ipFile>();

                string result = "";
                string uri = ipGlobal.WCFService + string.Format("GetConfigFiles?TokenId={0}", ipFirm.TokenId);
                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "GetConfigFiles?TokenId=***");

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.Encoding = Encoding.UTF8;
                    result = wc.DownloadString(uri);
                    result = JObject.Parse(result)["GetConfigFilesResult"].ToString();
                    ipLog.WriteMessageToLogFile("DeserializeObject List<ipFile>");
                    llFile = JsonConvert.DeserializeObject<List<ipFile>>(result);
                }

                foreach (ipFile item in llFile)
                {
                    // A file sent with no content is skipped, so the existing local copy stays as
                    // it is.
                    if (item.FileSource == null)
                    {
                        ipLog.WriteMessageToLogFile("item.FileSource == null");
                        continue;
                    }

                    // FileName may contain subfolders, so the directory is created when it is
                    // missing.
                    string path = ipFolder.ClientConfigFolder + "\\" + item.FileName;
                    // The resolved path must stay within the config folder; a name that climbs out
                    // with ".." is skipped and logged.
                    if (!IsInsideFolder(ipFolder.ClientConfigFolder, path))
                    {
                        ipLog.WriteMessageToLogFile("item.FileName outside config folder = " + item.FileName);
                        continue;
                    }

                    FileInfo fileInfo = new FileInfo(path);
                    if (!Directory.Exists(fileInfo.DirectoryName))
                        Directory.CreateDirectory(fileInfo.DirectoryName);

                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        ipLog.WriteMessageToLogFile("File.Delete(path) = " + path);
                    }

                    ipLog.WriteMessageToLogFile("File.WriteAllBytes = " + path);
                    File.WriteAllBytes(path, item.FileSource);
                }

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("End GetConfigFilesQB", false, true);
            }
        }

        /// <summary>
        /// Resolves both paths to full form and requires the file path to start with the base
        /// folder plus a separator. The added separator keeps a sibling such as Config2 from
        /// passing for Config. For base C:\App\Config, "..\x.xml" resolves to C:\App\x.xml and is
        /// rejected, while "sub\y.xml" passes. The comparison ignores case, as Windows paths do.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder + "\\");
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Creates a new request processor and opens a local desktop connection under the
        /// application title. It returns true only when no exception occurs. The watchdog covers
        /// this call alone.
        /// </summary>
        protected bool OpenConnectionQB()
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile("start OpenConnectionQB");

                PaymentTimer.Start();
                Application.DoEvents();

                bw.ReportProgress(5, new string[] { "0", "OpenConnection", null, Status });

                Processor = new RequestProcessor3();                
                ipLog.WriteMessageToLogFile("Processor.OpenConnection");
                // The first argument is passed empty; the title from ipBLayer identifies the
                // application to QuickBooks.
                Processor.OpenConnection2("", ipBLayer.GetApplicationTitle, QBXMLRPConnectionType.localQBD);
                Application.DoEvents();
                result = true;

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                PaymentTimer.Stop();
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                Application.DoEvents();
                ipLog.WriteMessageToLogFile("end OpenConnectionQB", false, true);
            }

            return result;
        }

        /// <summary>
        /// Closes the connection when one exists and sets Processor back to null, so the next
        /// company opens a fresh one. It then waits and checks for a WerFault process; those two
        /// steps run even when the close failed.
        /// </summary>
        protected bool CloseConnectionQB()
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile("start CloseConnectionQB");

                PaymentTimer.Start();
                Application.DoEvents();
                bw.ReportProgress(5, new string[] { "0", "CloseConnection", null, Status });

                if (Processor != null)
                {
                    ipLog.WriteMessageToLogFile("this.SessionManager.CloseConnection()");
                    Processor.CloseConnection();
                    Application.DoEvents();
                    Processor = null;
                }
                result = true;

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                PaymentTimer.Stop();
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                Application.DoEvents();
                ipLog.WriteMessageToLogFile("end CloseConnectionQB", false, true);
            }

            // Waits ipGlobal.WaitCloseQBFile milliseconds after closing.
            System.Threading.Thread.Sleep(ipGlobal.WaitCloseQBFile);

            ipCommon.CheckProcess("WerFault");

            return result;
        }

        /// <summary>
        /// Begins a session on the company's file and stores the ticket that every later request
        /// uses. It needs an open Processor, or BeginSession throws and the error is recorded.
        /// </summary>
        protected bool OpenCompanyQB(ipCompany ipCompany)
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start OpenCompanyQB [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                PaymentTimer.Start();
                Application.DoEvents();
                bw.ReportProgress(5, new string[] { "0", "OpenCompany", ipCompany.Title, Status });

                ipLog.WriteMessageToLogFile("Processor.BeginSession");
                // A missing file is only logged; BeginSession is still attempted, and its
                // exception is what ends up in Status.
                if (!File.Exists(ipCompany.FilePath))
                    ipLog.WriteMessageToLogFile("!File.Exists(ipCompany.FilePath)" + ipCompany.FilePath);

                // qbFileOpenDoNotCare accepts the file in whatever mode QuickBooks already has it
                // open.
                SessionTicket = Processor.BeginSession(ipCompany.FilePath, QBFileMode.qbFileOpenDoNotCare);

                // The qbXML versions supported for this session are fetched only so that they can
                // be written to the log.
                var SupportedVersions = Processor[SessionTicket];
                ipLog.WriteMessageToLogFile(string.Format("MajorVersion = [{0}], MinorVersion = [{1}], QBXMLVersionsForSession = [{2}], QBXMLVersionsForSubscription = [{3}]"
                    , Processor.MajorVersion, Processor.MinorVersion, string.Join(",", SupportedVersions), string.Join(",", Processor.QBXMLVersionsForSubscription)));

                Application.DoEvents();
                ipLog.WriteMessageToLogFile("this.SessionManager.BeginSession " + ipCompany.FilePath);
                result = true;

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                PaymentTimer.Stop();
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                Application.DoEvents();
                ipLog.WriteMessageToLogFile("end OpenCompanyQB = " + ipCompany.Title);
            }

            return result;
        }

        /// <summary>
        /// Ends the session when a Processor and ticket exist, then waits and checks for WerFault
        /// in the same way as CloseConnectionQB.
        /// </summary>
        protected bool CloseCompanyQB(ipCompany ipCompany)
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start CloseCompanyQB [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                PaymentTimer.Start();
                Application.DoEvents();
                bw.ReportProgress(5, new string[] { "0", "CloseCompany", ipCompany.Title, Status });
                if (Processor != null && !string.IsNullOrEmpty(SessionTicket))
                {
                    ipLog.WriteMessageToLogFile("this.Processor.EndSession()");
                    Processor.EndSession(SessionTicket);
                    Application.DoEvents();
                }

                result = true;
                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                PaymentTimer.Stop();
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                Application.DoEvents();
                ipLog.WriteMessageToLogFile("end CloseCompanyQB = " + ipCompany.Title, false, true);
            }

            System.Threading.Thread.Sleep(ipGlobal.WaitCloseQBFile);

            ipCommon.CheckProcess("WerFault");

            return result;
        }

        /// <summary>
        /// Returns true when the payment should be posted. It maps the report's column titles to
        /// column ids, then scans the report rows for a Payment of the same customer and amount. A
        /// matching reference means the payment is already on the ledger. Near-dated matches
        /// without the reference count as possible duplicates. Any exception returns false.
        /// </summary>
        bool CheckPaymentQB(string TransactionReport, ipExternalPaymentList payment)
        {
            bool result = true;
            Dictionary<string, string> dicColumns = new Dictionary<string, string>();
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile("start CheckPaymentQB");

          
                string msg = string.Format("Company is {0}, Customer is {1}, Date is {2}, Amount is {3}, RefNum is {4}"
                    , payment.CompanyTitle, payment.AccountName, payment.Date.ToString("yyyy-MM-dd"), payment.Amount.ToString("0.00"), payment.ExternalPaymentId);

                bw.ReportProgress(5, new string[] { "0", "CheckPayment", msg, Status });

                XmlDocument xmlTransactionReport = new XmlDocument();
                xmlTransactionReport.InnerXml = TransactionReport;
                // Each ColDesc describes one column; its second child holds the title and its
                // colID attribute holds the id used by the data cells.
                XmlNodeList nodes = xmlTransactionReport.SelectNodes("//ColDesc");
                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");

                // A report without columns means there are no transactions, so the payment is
                // treated as new. The finally block still reports, with Status already set to
                // Finished.
                if (nodes.Count == 0) //no payments
                {
                    ipLog.WriteMessageToLogFile("column nodes.Count == 0");
                    return result;
                }

                foreach (XmlNode item in nodes)
                    dicColumns.Add(item.ChildNodes[1].InnerText, item.Attributes["colID"].Value);

                // Without a TxnID column an existing payment cannot be identified, so the payment
                // is treated as new.
                if (!dicColumns.ContainsKey("TxnID"))
                {
                    ipLog.WriteMessageToLogFile("!dicColumns.ContainsKey(TxnID)");
                    return result;
                }

                nodes =xmlTransactionReport.SelectNodes("//DataRow");
                string PaymentReference = "";
                string RefNumber = "";
                string Name = "";
                string Type = "";
                decimal Amount = 0;
                string TxnID = "";
                DateTime Date = DateTime.Today;
                int CntDublicates = 0;


                // The reference is the TransactionId unless the firm names a property of the
                // payment to use instead. The same rule builds the RefNumber in ApplyPaymentQB, so
                // the two match.
                if (string.IsNullOrEmpty(ipFirm.PaymentReference))
                    PaymentReference = payment.TransactionId.ToString();
                else
                    PaymentReference = payment.GetType().GetProperty(ipFirm.PaymentReference).GetValue(payment)?.ToString();

                foreach (XmlNode item in nodes)
                {
                    Type = "";
                    RefNumber = "";
                    Name = "";
                    Amount = 0;
                    TxnID = "";
                    Date = DateTime.Today;
                    // A cell's value comes from the second attribute of the ColData whose colID
                    // matches; a row without that cell keeps the default. A title absent from
                    // dicColumns makes the indexer throw, so the method returns false.
                    if (item.SelectNodes("ColData[@colID=" + dicColumns["TxnType"] + "]").Count > 0)
                        Type = item.SelectNodes("ColData[@colID=" + dicColumns["TxnType"] + "]")[0].Attributes[1].Value;
                    if (item.SelectNodes("ColData[@colID=" + dicColumns["RefNumber"] + "]").Count > 0)
                        RefNumber = item.SelectNodes("ColData[@colID=" + dicColumns["RefNumber"] + "]")[0].Attributes[1].Value;
                    if (item.SelectNodes("ColData[@colID=" + dicColumns["Name"] + "]").Count > 0)
                        Name = item.SelectNodes("ColData[@colID=" + dicColumns["Name"] + "]")[0].Attributes[1].Value;
                    // The absolute value is used, so the sign of the report amount does not affect
                    // the match.
                    if (item.SelectNodes("ColData[@colID=" + dicColumns["Amount"] + "]").Count > 0)
                        Amount = Math.Abs(decimal.Parse(item.SelectNodes("ColData[@colID=" + dicColumns["Amount"] + "]")[0].Attributes[1].Value));
                    if (item.SelectNodes("ColData[@colID=" + dicColumns["TxnID"] + "]").Count > 0)
                        TxnID = item.SelectNodes("ColData[@colID=" + dicColumns["TxnID"] + "]")[0].Attributes[1].Value;
                    if (item.SelectNodes("ColData[@colID=" + dicColumns["Date"] + "]").Count > 0)
                        Date = DateTime.Parse(item.SelectNodes("ColData[@colID=" + dicColumns["Date"] + "]")[0].Attributes[1].Value).Date;

                    // Only rows of type Payment with the same customer name and the same amount
                    // are considered.
                    if ((payment.AccountName != Name || payment.Amount != Amount) || Type != "Payment")
                        continue;

                    // Same reference: the ledger id and date are recorded on the payment, which
                    // SavePayment later uploads, and the scan stops.
                    if (PaymentReference == RefNumber)
                    {
                        payment.QBTransactionId = TxnID;
                        payment.AppliedDate = Date;
                        Status = string.Format(IntegrationCommon.Common.ipMessages.GetMessage("PaymentAlreadyApplied"), payment.AppliedDate);
                        result = false;
                        break;
                    } 
                    else if (Math.Abs((payment.Date - Date).TotalDays) <= 3)
                    {
                        CntDublicates++;
                    }
                }

                // Reached when no row matched the reference. With no near duplicates the payment
                // is posted; otherwise it is skipped with the messages that suggest Force.
                if (string.IsNullOrEmpty(payment.QBTransactionId))
                {
                    if (CntDublicates == 0)
                    {
                        result = true;
                    }
                    else
                    {
                        ipLog.WriteMessageToLogFile("PaymentSkipped, CntDublicates = " + CntDublicates.ToString());

                        Status = string.Format(PaymentSkiped, payment.TransactionId);
                        MethodError = "\r\n" + PaymentSkiped2;
                        result = false;

                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end CheckPaymentQB", false, true);
            }

            return result;
        }

        /// <summary>
        /// Loads the QBTransactionRequest.xml template, puts the import date into its modified-date
        /// filter and returns QuickBooks' raw XML response. It returns "" on failure.
        /// </summary>
        public string TransactionReportQB(DateTime ImportDate, ipCompany ipCompany)
        {
            string result = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start TransactionReport [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", "TransactionReport", ipCompany.Title, Status });

                ipLog.WriteMessageToLogFile("File.ReadAllText QBTransactionRequest.xml");
                Query = File.ReadAllText(ipFolder.ClientConfigFolder + "\\QBTransactionRequest.xml");

                XmlDocument QueryDoc = new XmlDocument();
                QueryDoc.InnerXml = Query;
                // The date is written only when the template has that filter, into its first child
                // element, as yyyy-MM-dd.
                if (QueryDoc.SelectNodes("//ReportModifiedDateRangeFilter").Count > 0)
                {
                    XmlNode dtNode = QueryDoc.SelectNodes("//ReportModifiedDateRangeFilter")[0].ChildNodes[0];
                    dtNode.InnerText = ImportDate.Date.ToString("yyyy-MM-dd");
                }
                
                ipLog.WriteMessageToLogFile(string.Format("ipCompany.LastImportDateTransaction = {0}", ImportDate));

                ipLog.WriteMessageToLogFile("Processor.ProcessRequest");
                result = Processor.ProcessRequest(SessionTicket, QueryDoc.InnerXml);

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end TransactionReport = " + ipCompany.Title, false, true);
            }

            return result;
        }

        /// <summary>
        /// Sends the QBPaymentMethodRequest.xml template and returns true only when the response's
        /// statusCode is "0". Any other code or a failure returns false, and StartApplyPayment then
        /// tries to add the method.
        /// </summary>
        bool CheckPaymentMethodQB(ipCompany ipCompany)
        {
            bool result = false;
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile("start CheckPaymentMethod");

                bw.ReportProgress(5, new string[] { "0", "CheckPaymentMethod", ipCompany.Title, Status });

                ipLog.WriteMessageToLogFile("File.ReadAllText QBPaymentMethodRequest.xml");
                Query = File.ReadAllText(ipFolder.ClientConfigFolder + "\\QBPaymentMethodRequest.xml");

                XmlDocument QueryDoc = new XmlDocument();
                QueryDoc.InnerXml = Query;

                ipLog.WriteMessageToLogFile("Processor.ProcessRequest");
                ipLog.WriteMessageToLogFile(QueryDoc.InnerXml);
                string QueryResult = Processor.ProcessRequest(SessionTicket, QueryDoc.InnerXml);

                ipLog.WriteMessageToLogFile(QueryResult);

                QueryDoc.InnerXml = QueryResult;
                // The first PaymentMethodQueryRs element carries the statusCode.
                XmlNode response = QueryDoc.SelectNodes("//PaymentMethodQueryRs")[0];
                if (response.Attributes["statusCode"].Value == "0") 
                    result = true;

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end CheckPaymentMethod", false, true);
            }

            return result;
        }

        /// <summary>
        /// Sends the QBPaymentMethodAddRequest.xml template unchanged. A non-zero statusCode puts
        /// QuickBooks' statusMessage into Status but leaves IntegrationError as it is.
        /// </summary>
        void AddPaymentMethodQB(ipCompany ipCompany)
        {
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile("start AddPaymentMethod");

                bw.ReportProgress(5, new string[] { "0", "AddPaymentMethod", ipCompany.Title, Status });

                ipLog.WriteMessageToLogFile("File.ReadAllText QBPaymentMethodAddRequest.xml");
                Query = File.ReadAllText(ipFolder.ClientConfigFolder + "\\QBPaymentMethodAddRequest.xml");

                XmlDocument QueryDoc = new XmlDocument();
                QueryDoc.InnerXml = Query;

                ipLog.WriteMessageToLogFile("Processor.ProcessRequest");
                // The raw template text is sent; the parsed document only checks that it is
                // well-formed and then holds the response.
                var QueryResult = Processor.ProcessRequest(SessionTicket, Query);

                ipLog.WriteMessageToLogFile(QueryResult);

                QueryDoc.InnerXml = QueryResult;
                XmlNode response = QueryDoc.SelectNodes("//PaymentMethodAddRs")[0];
                if (response.Attributes["statusCode"].Value == "0")
                    Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
                else
                    Status = response.Attributes["statusMessage"].Value;
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end AddPaymentMethod", false, true);
            }
        }

        /// <summary>
        /// Fills the QBReceivePaymentAddRequest.xml template from the payment and the firm settings
        /// and sends it. On success it records the new TxnID and the apply time on the payment for
        /// SavePayment.
        /// </summary>
        void ApplyPaymentQB(ipExternalPaymentList payment)
        {
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            string PaymentReference = "";
            try
            {
                ipLog.WriteMessageToLogFile("start ApplyPayment = " + payment.TransactionId.ToString());

                string msg = string.Format("Company is {0}, Customer is {1}, Date is {2}, Amount is {3}, RefNum is {4}"
                    , payment.CompanyTitle, payment.AccountName, payment.Date.ToString("yyyy-MM-dd"), payment.Amount.ToString("0.00"), payment.ExternalPaymentId);

                bw.ReportProgress(5, new string[] { "0", "ApplyPayment", msg, Status });

                ipLog.WriteMessageToLogFile("File.ReadAllText ReceivePaymentAddRequest.xml");
                Query = File.ReadAllText(ipFolder.ClientConfigFolder + "\\QBReceivePaymentAddRequest.xml");

                XmlDocument QueryDoc = new XmlDocument();
                QueryDoc.InnerXml = Query;

                // The template must contain CustomerRef, TxnDate, RefNumber, TotalAmount and
                // PaymentMethodRef; if any is absent, indexing [0] throws and the error is
                // recorded.
                XmlNode node = QueryDoc.SelectNodes("//CustomerRef")[0].ChildNodes[0];
                node.InnerText = payment.CustomerId;

                node = QueryDoc.SelectNodes("//TxnDate")[0];
                node.InnerText = payment.Date.ToString("yyyy-MM-dd");

                if (string.IsNullOrEmpty(ipFirm.PaymentReference))
                    PaymentReference = payment.TransactionId.ToString();
                else
                    PaymentReference = payment.GetType().GetProperty(ipFirm.PaymentReference).GetValue(payment).ToString();
                node = QueryDoc.SelectNodes("//RefNumber")[0];
                node.InnerText = PaymentReference;

                node = QueryDoc.SelectNodes("//TotalAmount")[0];
                // The amount is written with two decimals, so 12.5 becomes 12.50.
                node.InnerText = payment.Amount.ToString("0.00");

                // Without a firm payment method the whole PaymentMethodRef element is removed;
                // otherwise its first child gets the method's name.
                node = QueryDoc.SelectNodes("//PaymentMethodRef")[0];
                if (string.IsNullOrEmpty(ipFirm.PaymentMethod))
                    node.ParentNode.RemoveChild(node);
                else
                {
                    node = node.ChildNodes[0];
                    node.InnerText = ipFirm.PaymentMethod;
                }

                // When the payment has no memo, the Memo element keeps whatever text the template
                // holds.
                if (!string.IsNullOrEmpty(payment.PaymentMemo))
                {
                    node = QueryDoc.SelectNodes("//Memo")[0];
                    node.InnerText = payment.PaymentMemo;
                }

                ipLog.WriteMessageToLogFile("Processor.ProcessRequest");
                ipLog.WriteMessageToLogFile(QueryDoc.InnerXml);
                var QueryResult = Processor.ProcessRequest(SessionTicket, QueryDoc.InnerXml);

                QueryDoc.InnerXml = QueryResult;
                ipLog.WriteMessageToLogFile(QueryDoc.InnerXml);

                node = QueryDoc.SelectNodes("//ReceivePaymentAddRs")[0];
                // statusCode "0" means the payment was added. Other codes become an Error status
                // carrying QuickBooks' message, but they are not added to IntegrationError.
                if (node.Attributes["statusCode"].Value == "0")
                {
                    Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");

                    if(node.HasChildNodes)
                    {
                        // The TxnID is read from the first child of the response element, the
                        // returned payment record.
                        payment.QBTransactionId = node.ChildNodes[0].SelectNodes("TxnID")[0].InnerText;
                        // AppliedDate is the local time of posting, while CheckPaymentQB records
                        // the ledger's transaction date instead.
                        payment.AppliedDate = DateTime.Now;
                    }
                }
                else
                {
                    Status = "Error";
                    MethodError = "\r\n" + node.Attributes["statusMessage"].Value;
                }
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end ApplyPayment = " + payment.TransactionId.ToString(), false, true);
            }
        }

        /// <summary>
        /// Starts a new Sage session with the application key, finds the company whose Guid equals
        /// SageGuid and requests access. The company is opened only when access is granted;
        /// otherwise the session is closed again, yet the method still returns true.
        /// </summary>
        protected bool OpenCompanySage(ipCompany ipCompany)
        {
            bool result = false;
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start OpenCompanySage [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", "OpenCompany", ipCompany.Title, Status });

                SageSession = null;
                SageCompany = null;
                ipLog.WriteMessageToLogFile("new PeachtreeSession(");
                SageSession = new PeachtreeSession();

                ipLog.WriteMessageToLogFile("this.SageSession.Begin");
                SageSession.Begin(ipGlobal.SageAppKeyId);

                CompanyIdentifierList _companyIdentifierList = SageSession.CompanyList();
                // Find returns null when no company has that Guid; the null is then passed to
                // RequestAccess.
                CompanyIdentifier _companyIdentifier = _companyIdentifierList.Find((CompanyIdentifier i) => i.Guid == ipCompany.SageGuid);
                  AuthorizationResult _authorizationResult = SageSession.RequestAccess(_companyIdentifier);

                ipLog.WriteMessageToLogFile(_authorizationResult.ToString());

                if (_authorizationResult == AuthorizationResult.Granted)
                {
                    SageCompany = SageSession.Open(_companyIdentifier);

                    ipLog.WriteMessageToLogFile(string.Format("SchemaVersion = [{0}], Path = [{1}], Guid = [{2}], DatabaseName = [{3}]",
                        SageCompany.CompanyIdentifier.SchemaVersion,
                        SageCompany.CompanyIdentifier.Path,
                        SageCompany.CompanyIdentifier.Guid,
                        SageCompany.CompanyIdentifier.DatabaseName
                        ));
                }
                else
                { 
                    CloseCompanySage(ipCompany);
                }



                Application.DoEvents();
                result = true;

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end OpenCompanySage = " + ipCompany.Title, false, true);
            }

            return result;
        }

        /// <summary>
        /// Closes the company before ending the session and clears both fields. A second call with
        /// both already null only reports progress.
        /// </summary>
        protected bool CloseCompanySage(ipCompany ipCompany)
        {
            bool result = false;
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start CloseCompanySage [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", "CloseCompany", ipCompany.Title, Status });
                if (SageCompany != null)
                {
                    ipLog.WriteMessageToLogFile("this.SageCompany.Close()");                    
                    SageCompany.Close();
                    SageCompany = null;
                }

                if (SageSession != null)
                {
                    ipLog.WriteMessageToLogFile("this.SageSession.End()");
                    SageSession.End();
                    SageSession = null;
                }

                result = true;

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end CloseCompanySage = " + ipCompany.Title, false, true);
            }

            return result;
        }

        /// <summary>
        /// Loads every customer of the open company. It needs SageCompany to be open; otherwise the
        /// exception is recorded and the method returns null.
        /// </summary>
        protected CustomerList CustomerReportSage(ipCompany ipCompany)
        {
            CustomerList result = null;
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start CustomerReportSage [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", "CustomerReport", ipCompany.Title, Status });

                result = SageCompany.Factories.CustomerFactory.List();
                LoadModifiers loadModifiers = LoadModifiers.Create();                
                result.Load(loadModifiers);
                
                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end CustomerReportSage = " + ipCompany.Title, false, true);
            }

            return result;
        }

        /// <summary>
        /// Loads receipts last saved on or after ImportDate and returns them serialized as JSON, so
        /// that CheckPaymentSage can read them by property name. It returns "" on failure.
        /// </summary>
        public string LoadReceiptReportSage(DateTime ImportDate, ipCompany ipCompany)
        {
            string result = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start LoadReceiptReportSage [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", "ReceiptReport", ipCompany.Title, Status });

                ReceiptList list = SageCompany.Factories.ReceiptFactory.List();

                LoadModifiers loadModifiers = LoadModifiers.Create();
                // The filter uses the LastSavedAt time, not the receipt's own date.
                FilterExpression filters =
                    (FilterExpression.GreaterThanOrEqual(FilterExpression.Property("Receipt.LastSavedAt"), FilterExpression.Constant(ImportDate)));
                ipLog.WriteMessageToLogFile(string.Format("ImportDate = {0}", ImportDate));
                loadModifiers.Filters = filters;

                list.Load(loadModifiers);

                result = JsonConvert.SerializeObject(list);

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end LoadReceiptReportSage = " + ipCompany.Title, false, true);
            }

            return result;
        }

        /// <summary>
        /// Returns false when a receipt in the report already has this payment's reference,
        /// customer and amount, after recording its Guid and date on the payment. Unlike
        /// CheckPaymentQB, there is no window of near-dated duplicates, and any exception returns
        /// false.
        /// </summary>
        bool CheckPaymentSage(string TransactionReport, ipExternalPaymentList payment)
        {
            bool result = true;
            Dictionary<string, string> dicColumns = new Dictionary<string, string>();
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile("start CheckPaymentSage");


                string msg = string.Format("Company is {0}, Customer is {1}, Date is {2}, Amount is {3}, RefNum is {4}"
                    , payment.CompanyTitle, payment.AccountName, payment.Date.ToString("yyyy-MM-dd"), payment.Amount.ToString("0.00"), payment.ExternalPaymentId);

                bw.ReportProgress(5, new string[] { "0", "CheckPayment", msg, Status });
                // Reads the receipts from the TransactionReport field, which StartApplyPayment set
                // when the company was opened.
                JArray jReceipts = JsonConvert.DeserializeObject<dynamic>(this.TransactionReport);

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
                string PaymentReference = "";
                string ReferenceNumber = "";
                string CustomerReference = "";
                decimal Amount = 0;
                Guid SageTransactionId;
                DateTime Date = DateTime.Today;

                if (string.IsNullOrEmpty(ipFirm.PaymentReference))
                    PaymentReference = payment.TransactionId.ToString();
                else
                    PaymentReference = payment.GetType().GetProperty(ipFirm.PaymentReference).GetValue(payment).ToString();
                foreach (JObject jReceipt in jReceipts)
                {
                    // Reference and customer Guid are lowercased, so the match ignores case; the
                    // amount is taken as an absolute value.
                    ReferenceNumber = jReceipt["ReferenceNumber"].ToString().ToLower();
                    CustomerReference = jReceipt["CustomerReference"]["Guid"].ToString().ToLower();
                    Amount = Math.Abs(decimal.Parse(jReceipt["Amount"].ToString()));
                    SageTransactionId = Guid.Parse(jReceipt["Key"]["Guid"].ToString());
                    Date = DateTime.Parse(jReceipt["Date"].ToString());

                    // All three values must match; the date is read only to be recorded as
                    // AppliedDate.
                    if (PaymentReference.ToLower() == ReferenceNumber && payment.CustomerId.ToLower() == CustomerReference
                        && payment.Amount == Amount)
                    {
                        
                        payment.SageTransactionId = SageTransactionId;
                        payment.AppliedDate = Date;
                        Status = string.Format(IntegrationCommon.Common.ipMessages.GetMessage("PaymentAlreadyApplied"), payment.AppliedDate);
                        result = false;
                        // Returns from inside the try block; the finally block still sends the end
                        // report.
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end CheckPaymentSage", false, true);
            }

            return result;
        }

        /// <summary>
        /// Creates a sales invoice for the customer with one line for the full amount, then a
        /// receipt that pays that invoice with the same amount. The receipt is validated and saved,
        /// and on success its Guid and the posting time are recorded on the payment.
        /// </summary>
        void ApplyPaymentSage(ipExternalPaymentList payment)
        {
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            string PaymentReference = "";
            try
            {
                ipLog.WriteMessageToLogFile("start ApplyPaymentSage = " + payment.TransactionId.ToString());


                string msg = string.Format("Company is {0}, Customer is {1}, Date is {2}, Amount is {3}, RefNum is {4}"
                    , payment.CompanyTitle, payment.AccountName, payment.Date.ToString("yyyy-MM-dd"), payment.Amount.ToString("0.00"), payment.ExternalPaymentId);

                bw.ReportProgress(5, new string[] { "0", "ApplyPayment", msg, Status });

                SalesInvoice invoice = SageCompany.Factories.SalesInvoiceFactory.Create();
                // CustomerId must be a Guid string; otherwise Guid.Parse throws and the error is
                // recorded.
                invoice.CustomerReference = EntityReference.Create<Customer>(Guid.Parse(payment.CustomerId));
                invoice.Date = payment.Date;
                SalesInvoiceSalesLine line = invoice.AddSalesLine();
                line.Amount = payment.Amount;
                // The customer comes from CustomerListReport. When it is not found, the following
                // lines throw on null and the payment is reported as an error.
                Customer Customer = CustomerListReport.FirstOrDefault(i => i.Key.Guid == Guid.Parse(payment.CustomerId));

                if (string.IsNullOrEmpty(ipFirm.PaymentReference))
                    PaymentReference = payment.TransactionId.ToString();
                else
                    PaymentReference = payment.GetType().GetProperty(ipFirm.PaymentReference).GetValue(payment).ToString();
                Receipt receipt = SageCompany.Factories.ReceiptFactory.Create();
                receipt.Date = invoice.Date;
                receipt.ReferenceNumber = PaymentReference;
                receipt.CustomerReference = invoice.CustomerReference;
                // The receipt's address name is set from the first address line of the customer's
                // bill-to contact.
                receipt.MainAddress.Name = Customer.BillToContact.Address.Address1;
                // The receipt posts to the customer's usual sales account.
                receipt.AccountReference = EntityReference.Create<Account>(Customer.UsualSalesAccountReference.Guid);

                ReceiptInvoiceLine receiptLine = receipt.AddInvoiceLine(invoice);
                receiptLine.AmountPaid = payment.Amount;


                ValidationProblemList validationResults = new ValidationProblemList();
                // Validate fills validationResults; the receipt is saved only when nothing blocks
                // it.
                bool canSave = receipt.Validate(validationResults);
                if (canSave)
                {
                    receipt.Save();
                    // Only a receipt that the save actually added is recorded as applied.
                    if (receipt.IsAdded)
                    {
                        Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
                        payment.SageTransactionId = receipt.Key.Guid;
                        payment.AppliedDate = DateTime.Now;
                    }
                }
                else
                {
                    // Each problem is appended to Status as "message - property", after the
                    // Starting text that Status already holds.
                    foreach (ValidationProblem problem in validationResults)
                        Status += string.Format("{0} - {1}\n", problem.Message, problem.PropertyName);
                }
            }
            catch (Exception ex)
            {
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end ApplyPaymentSage = " + payment.TransactionId.ToString(), false, true);
            }
        }
        #endregion
    }
}
