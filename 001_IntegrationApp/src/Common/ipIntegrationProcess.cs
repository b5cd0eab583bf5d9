/*
 * Imports each company's data from QuickBooks or Sage and posts it to the service. A run starts
 * either from the daily company list or from a queued request. Integration walks the companies in
 * order: it opens each one, runs its customer and transaction reports, closes it and posts the
 * results through SaveImportProcess. ReportQB, SaveImportProcess and SaveIntegrationLog each reset
 * the inherited Status and MethodError, append any failure to IntegrationError, and report a start
 * row ("0") and an end row ("1") through the BackgroundWorker. After the last company,
 * SaveIntegrationLog writes the grid's progress rows to a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using System.Xml;
using System.Reflection;
using IntegrationCommon.Common;
using IntegrationCommon.Classes;
using Newtonsoft.Json.Linq;
using Sage.Peachtree.API.Collections.Generic;

namespace IntegrationApp.Common
{
    /// <summary>
    /// The integration jobs; the QuickBooks and Sage steps, the fields and the progress rows are the payment run's.
    /// </summary>
    public class ipIntegrationProcess : ipExternalPaymentProcess
    {
        #region Variables
        /// <summary>
        /// Number of requested companies in the run, counting any that are later skipped because no
        /// stored company matches them.
        /// </summary>
        internal int TotalCompany { get; set; }
        /// <summary>
        /// One-based position of the current company; it is counted up before the lookup, so
        /// skipped companies advance it too.
        /// </summary>
        internal int CurrentCompanyIndex { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// The worker and grid are kept by the base class as bw and grdIntegration, which every
        /// step here reports to and reads from.
        /// </summary>
        public ipIntegrationProcess(System.ComponentModel.BackgroundWorker bw, DataGridView grdIntegration) : base(bw, grdIntegration)
        {
        }

        /// <summary>
        /// Runs the given companies, or with null the daily run: every active, verified company
        /// from its last import dates with both reports.
        /// </summary>
        public void StartIntegration(List<ipImportRequestParams> llRequestParams)
        {
            try
            {
                ipLog.WriteMessageToLogFile("start StartIntegration");

                // The daily run takes its dates from each stored company; for QuickBooks, a
                // company never imported passes null, which removes the date filter from its
                // requests.
                if (llRequestParams == null)
                {
                    ipLog.WriteMessageToLogFile("llRequestParams == null");
                    // Only companies that are both active and access-verified are included, so one
                    // just added in frmCompanyEdit is left out until verified.
                    llRequestParams = ipCompanyBL.GetCompanyList()
                        .Where(i => i.isActive && i.AccessVerified)
                        .Select(i => new ipImportRequestParams
                        {
                            LocalCompanyId = i.LocalCompanyId,
                            AssociationId = i.AssociationId,
                            LastImportDateCustomer = i.LastImportDateCustomer,
                            LastImportDateTransaction = i.LastImportDateTransaction,
                            isDoCustomerReport = true,
                            isDoTransactionReport = true,
                            QBVersion = i.QBVersion
                        }).ToList();
                }

                // Each company's result carries ImportId 0 for this run, in place of a queued
                // request's id.
                Integration(0, llRequestParams);
            }
            catch (Exception ex)
            {
                // Any exception escaping Integration lands here; one thrown inside the loop ends
                // it for the remaining companies and skips SaveIntegrationLog.
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                // Reported even after an early return or an exception, so the run's end always
                // reaches the grid with Status and MethodError.
                bw.ReportProgress(100, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("End StartIntegration", false, true);
            }
        }

        /// <summary>
        /// Runs one import the service queued; its ImportId goes back with each company's result.
        /// </summary>
        public void StartRequestIntegration(ipImportList item, List<ipImportRequestParams> llRequestParams)
        {
            try
            {
                ipLog.WriteMessageToLogFile("start StartRequestIntegration ImportId = " + item.ImportId);

                // The list is used as given; a null list throws once Integration reaches its
                // OrderBy, and the exception is caught below.
                Integration(item.ImportId, llRequestParams);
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
                // Unlike StartIntegration, no 100 percent row is reported here.
                ipLog.WriteMessageToLogFile("End StartRequestIntegration", false, true);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Per company: open, the chosen reports, close, then one ipImportProcess to the service.
        /// Any failed step leaves its text in Errors and keeps the company's last import dates;
        /// otherwise, once the service takes the result, the dates of the reports that ran become
        /// the run's date. QuickBooks keeps one connection while the QBVersion stays the same.
        /// </summary>
        void Integration(int ImportId, List<ipImportRequestParams> llRequestParams)
        {
            // Taken once, so every company gets the same ImportDate and the saved dates are the
            // run's start. For example, a run started at 09:00 that reaches a company at 09:20
            // stores 09:00, so changes made between those times fall into that company's next
            // window too.
            DateTime ImportDate = DateTime.Now;
            // Version of the open QuickBooks connection; null before the first open.
            string QBVersion = null;
            bool Connected = false;

            // With no firm, nothing is imported and no integration log file is written.
            ipFirm = ipFirmBL.Authorization();
            if (ipFirm == null)
            {
                ipLog.WriteMessageToLogFile("ipFirm == null");
                return;
            }

            if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                GetConfigFilesQB();

            // The stored list supplies the file path, the title and the object whose dates are
            // saved; the request's dates only set what is sent and filtered on.
            List<ipCompany> llCompany = ipCompanyBL.GetCompanyList();
            // Sorting groups equal versions so the connection reopens only when the version
            // changes; for example, B, A, B becomes A, B, B and needs two opens instead of three.
            llRequestParams = llRequestParams.OrderBy(i => i.QBVersion).ToList();

            TotalCompany = llRequestParams.Count;
            CurrentCompanyIndex = 0;

            foreach (var item in llRequestParams)
            {
                CurrentCompanyIndex++;
                // With no stored company matching both ids, the request is logged and skipped
                // without sending anything.
                ipCompany ipCompany = llCompany.FirstOrDefault(i => i.LocalCompanyId == item.LocalCompanyId && i.AssociationId == item.AssociationId);
                if (ipCompany == null)
                {
                    ipLog.WriteMessageToLogFile(string.Format("ipCompany == null [{0}], [{1}]", item.LocalCompanyId, item.AssociationId));
                    continue;
                }

                // Cleared per company, so the Errors below hold only this company's failures.
                IntegrationError = "";
                ipImportProcess ipImportProcess = new ipImportProcess
                {
                    FirmId = ipFirm.FirmId,
                    ImportId = ImportId,
                    ImportDate = ImportDate,
                    LocalCompanyId = ipCompany.LocalCompanyId,
                    FilePath = ipCompany.FilePath,
                    AssociationId = ipCompany.AssociationId,
                    CompanyName = ipCompany.Title,
                    MgmtSoftwareId = (int)ipGlobal.MgmtSoftware,
                    ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    LastImportDateCustomer = item.LastImportDateCustomer,
                    LastImportDateTransaction = item.LastImportDateTransaction
                };

                if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                {
                    // A failed OpenConnectionQB leaves Connected false, so the next company tries
                    // again even with the same version.
                    if (!Connected || !string.Equals(item.QBVersion, QBVersion))
                    {
                        if (Connected)
                            CloseConnectionQB();
                        Connected = OpenConnectionQB();
                        QBVersion = item.QBVersion;
                    }

                    // OpenCompanyQB keeps the last company's ticket when BeginSession fails.
                    SessionTicket = null;
                    // If the open fails, both results stay null, but the result is still sent
                    // below.
                    if (OpenCompanyQB(ipCompany))
                    {
                        ipImportProcess.QuickBooksVersion = string.Format("{0}.{1}", Processor.MajorVersion, Processor.MinorVersion);
                        // LastOrDefault gives null when the list for this ticket is empty.
                        ipImportProcess.QBXMLVersion = Processor[SessionTicket].LastOrDefault();
                        if (item.isDoCustomerReport)
                            ipImportProcess.CustomerResult = ReportQB(ipCompany, "CustomerReport", "QBCustomerRequest.xml", "//FromModifiedDate", item.LastImportDateCustomer);
                        // A blank TransactionReportName falls back to the default template; any
                        // other name is read from the same config folder.
                        if (item.isDoTransactionReport)
                            ipImportProcess.TransactionResult = ReportQB(ipCompany, "TransactionReport",
                                string.IsNullOrEmpty(item.TransactionReportName) ? "QBTransactionRequest.xml" : item.TransactionReportName,
                                "//ReportModifiedDateRangeFilter", item.LastImportDateTransaction);
                    }
                    // Runs whether or not the open succeeded; CloseCompanySage below does the
                    // same.
                    CloseCompanyQB(ipCompany);
                }
                else if (ipGlobal.MgmtSoftware == MgmtSoftwareType.Peachtree)
                {
                    if (OpenCompanySage(ipCompany))
                    {
                        if (item.isDoCustomerReport)
                        {
                            CustomerList llCustomer = CustomerReportSage(ipCompany);
                            // A null list is sent as null, not as the JSON text "null".
                            ipImportProcess.CustomerResult = llCustomer == null ? null : JsonConvert.SerializeObject(llCustomer);
                        }
                        // A missing last transaction date is passed as DateTime.MinValue.
                        if (item.isDoTransactionReport)
                            ipImportProcess.TransactionResult = LoadReceiptReportSage(item.LastImportDateTransaction ?? DateTime.MinValue, ipCompany);
                    }
                    CloseCompanySage(ipCompany);
                }

                // An empty IntegrationError is sent as null, which is what the date update below
                // tests.
                ipImportProcess.Errors = string.IsNullOrEmpty(IntegrationError) ? null : IntegrationError;

                // Dates advance only when the service answers true and no step failed; otherwise
                // the same window is requested next run. A send failure is appended to
                // IntegrationError after Errors was set, so it is not part of what was sent.
                if (SaveImportProcess(ipCompany, ipImportProcess) && ipImportProcess.Errors == null)
                {
                    // Only a report that ran moves its date; a customers-only request leaves
                    // LastImportDateTransaction unchanged.
                    if (item.isDoCustomerReport)
                        ipCompany.LastImportDateCustomer = ImportDate;
                    if (item.isDoTransactionReport)
                        ipCompany.LastImportDateTransaction = ImportDate;
                    // Saved even when neither report ran, with the dates unchanged.
                    ipCompanyBL.SaveCompany(ipCompany);
                }
            }

            if (Connected)
                CloseConnectionQB();

            // Runs after all companies, so the file covers the whole run's rows.
            SaveIntegrationLog();
        }

        /// <summary>
        /// Sends one company's result to the service the way SavePayment sends payments.
        /// </summary>
        bool SaveImportProcess(ipCompany ipCompany, ipImportProcess ipImportProcess)
        {
            // Stays false unless the service answers true; any exception, including a reply
            // without SaveImportProcessResult, also returns false.
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile("start SaveImportProcess");

                bw.ReportProgress(5, new string[] { "0", "SaveImportProcess", ipCompany.Title, Status });

                var uri = ipGlobal.WCFService + string.Format("SaveImportProcess?TokenId={0}", ipFirm.TokenId);
                // The real address carries the token in its query string; only this masked copy is
                // logged.
                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "SaveImportProcess?TokenId=***");
                ipLog.WriteMessageToLogFile("SerializeObject ipImportProcess");
                // Serialized, then zipped, then wrapped as the "data" property of the JSON object
                // that is posted.
                var data = JsonConvert.SerializeObject(ipImportProcess);

                ipLog.WriteMessageToLogFile("ipCommon.Zip(ImportProcess)");
                data = ipCommon.Zip(data);

                var body = new JObject();
                body.Add("data", data);

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    // An HTTP error status makes WebClient throw a WebException, which ends in the
                    // catch below.
                    var RetCode = wc.UploadString(uri, body.ToString(Newtonsoft.Json.Formatting.None));
                    ipLog.WriteMessageToLogFile("result = " + RetCode);

                    // bool.Parse accepts "true" in either case and throws on any other text.
                    RetCode = JObject.Parse(RetCode)["SaveImportProcessResult"].ToString();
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
                ipLog.WriteMessageToLogFile("end SaveImportProcess", false, true);
            }

            return result;
        }

        /// <summary>
        /// Writes the grid rows in SavePaymentLog's format to "&lt;time&gt;_IntegrationLog.log". The rows
        /// are read on the grid's thread, after the progress rows posted before, so no row is added
        /// while they are read.
        /// </summary>
        void SaveIntegrationLog()
        {
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile("start SaveIntegrationLog", false, true);

                // This start row is posted before the grid is read, so it is the file's last row;
                // the 95 percent finishing row comes after the file is written and is not in it.
                bw.ReportProgress(5, new string[] { "0", "SaveIntegrationLog", null, Status });

                // The grid must have columns with these names; a null cell becomes an empty field.
                string[] Columns = { "Time", "Method", "Company", "Status" };
                var llRow = new List<string>();
                MethodInvoker ReadRows = () => llRow.AddRange(grdIntegration.Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join(";", Columns.Select(c => r.Cells[c].Value))));
                if (grdIntegration.InvokeRequired)
                    grdIntegration.Invoke(ReadRows);
                else
                    ReadRows();

                // The name comes from the first row's Time, parsed with the current culture; an
                // empty grid uses the current time, and an unparseable Time throws, so no file is
                // written.
                var time = llRow.Count > 0 ? DateTime.Parse(llRow[0].Split(';')[0]) : DateTime.Now;
                // The header is added only when rows exist, so an empty grid gives an empty file.
                if (llRow.Count > 0)
                    llRow.Insert(0, string.Join(";", Columns));

                // Hyphens in the time part keep colons, which Windows file names cannot contain,
                // out of the name.
                string logName = string.Format("{0}_IntegrationLog.log", time.ToString("yyyy-MM-dd HH-mm-ss"));
                File.WriteAllLines(Path.Combine(ipFolder.ClientIntegrationLogFolder, logName), llRow.Select(i => i + "\u001B"));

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
                ipLog.WriteMessageToLogFile("End SaveIntegrationLog", false, true);
            }
        }

        /// <summary>
        /// The template with the date node set to ImportDate (its first child when that is an
        /// element); with no date the node is removed, so the whole list or history comes back.
        /// </summary>
        string ReportQB(ipCompany ipCompany, string Method, string TemplateName, string DateNode, DateTime? ImportDate)
        {
            string result = null;
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start {0} [{1}], [{2}], [{3}],"
                    , Method, ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", Method, ipCompany.Title, Status });

                ipLog.WriteMessageToLogFile("File.ReadAllText " + TemplateName);
                XmlDocument QueryDoc = new XmlDocument();
                // Read on every call, so a change to the template affects the next report.
                QueryDoc.InnerXml = File.ReadAllText(ipFolder.ClientConfigFolder + "\\" + TemplateName);
                // Only the first XPath match is changed; a template without the node is sent as it
                // is.
                XmlNode dtNode = QueryDoc.SelectSingleNode(DateNode);
                if (dtNode != null)
                {
                    if (ImportDate == null)
                        dtNode.ParentNode.RemoveChild(dtNode);
                    else if (dtNode.FirstChild != null && dtNode.FirstChild.NodeType == XmlNodeType.Element)
                        dtNode.FirstChild.InnerText = ImportDate.Value.Date.ToString("yyyy-MM-dd");
                    else
                        dtNode.InnerText = ImportDate.Value.Date.ToString("yyyy-MM-dd");
                }

                ipLog.WriteMessageToLogFile(string.Format("ImportDate = {0}", ImportDate));

                ipLog.WriteMessageToLogFile("Processor.ProcessRequest");
                // Uses the ticket from OpenCompanyQB; after an exception, result stays null and
                // the caller sends a null report.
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
                ipLog.WriteMessageToLogFile(string.Format("end {0} = {1}", Method, ipCompany.Title), false, true);
            }

            return result;
        }
        #endregion
    }
}
