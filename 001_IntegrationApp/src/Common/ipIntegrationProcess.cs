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
    public class ipIntegrationProcess
    {
        #region Variables
        System.ComponentModel.BackgroundWorker bw;
        DataGridView grdIntegration;

        internal int TotalCompany { get; set; }
        internal int CurrentCompanyIndex { get; set; }

        PeachtreeSession SageSession = null;
        Sage.Peachtree.API.Company SageCompany = null;
        RequestProcessor3 Processor = null;
        string SessionTicket = null;
        string Status = "";
        string IntegrationError = "";
        string MethodError = "";
        ipFirm ipFirm = null;
        string Query = null;
        string QBVersion = null;
        #endregion

        #region Public Methods

        public ipIntegrationProcess(System.ComponentModel.BackgroundWorker bw, DataGridView grdIntegration)
        {
            this.bw = bw;
            this.grdIntegration = grdIntegration;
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

                if (llRequestParams == null)
                {
                    ipLog.WriteMessageToLogFile("llRequestParams == null");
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

                Integration(0, llRequestParams);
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
            DateTime ImportDate = DateTime.Now;
            QBVersion = null;

            ipFirm = ipFirmBL.Authorization();
            if (ipFirm == null)
            {
                ipLog.WriteMessageToLogFile("ipFirm == null");
                return;
            }

            if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                GetConfigFilesQB();

            List<ipCompany> llCompany = ipCompanyBL.GetCompanyList();
            llRequestParams = llRequestParams.OrderBy(i => i.QBVersion).ToList();

            TotalCompany = llRequestParams.Count;
            CurrentCompanyIndex = 0;

            foreach (var item in llRequestParams)
            {
                CurrentCompanyIndex++;
                ipCompany ipCompany = llCompany.FirstOrDefault(i => i.LocalCompanyId == item.LocalCompanyId && i.AssociationId == item.AssociationId);
                if (ipCompany == null)
                {
                    ipLog.WriteMessageToLogFile(string.Format("ipCompany == null [{0}], [{1}]", item.LocalCompanyId, item.AssociationId));
                    continue;
                }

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
                    if (Processor == null || !string.Equals(item.QBVersion, QBVersion))
                    {
                        if (Processor != null)
                            CloseConnectionQB();
                        OpenConnectionQB();
                        QBVersion = item.QBVersion;
                    }

                    if (OpenCompanyQB(ipCompany, ipImportProcess))
                    {
                        if (item.isDoCustomerReport)
                            ipImportProcess.CustomerResult = CustomerReportQB(ipCompany, item.LastImportDateCustomer);
                        if (item.isDoTransactionReport)
                            ipImportProcess.TransactionResult = TransactionReportQB(ipCompany, item.LastImportDateTransaction, item.TransactionReportName);
                    }
                    CloseCompanyQB(ipCompany);
                }
                else if (ipGlobal.MgmtSoftware == MgmtSoftwareType.Peachtree)
                {
                    if (OpenCompanySage(ipCompany))
                    {
                        if (item.isDoCustomerReport)
                            ipImportProcess.CustomerResult = CustomerReportSage(ipCompany);
                        if (item.isDoTransactionReport)
                            ipImportProcess.TransactionResult = LoadReceiptReportSage(item.LastImportDateTransaction, ipCompany);
                    }
                    CloseCompanySage(ipCompany);
                }

                ipImportProcess.Errors = string.IsNullOrEmpty(IntegrationError) ? null : IntegrationError;

                if (SaveImportProcess(ipCompany, ipImportProcess) && ipImportProcess.Errors == null)
                {
                    if (item.isDoCustomerReport)
                        ipCompany.LastImportDateCustomer = ImportDate;
                    if (item.isDoTransactionReport)
                        ipCompany.LastImportDateTransaction = ImportDate;
                    ipCompanyBL.SaveCompany(ipCompany);
                }
            }

            if (Processor != null)
                CloseConnectionQB();

            SaveIntegrationLog();
        }

        /// <summary>
        /// Sends one company's result to the service the way SavePayment sends payments.
        /// </summary>
        bool SaveImportProcess(ipCompany ipCompany, ipImportProcess ipImportProcess)
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile("start SaveImportProcess");

                bw.ReportProgress(5, new string[] { "0", "SaveImportProcess", ipCompany.Title, Status });

                var uri = ipGlobal.WCFService + string.Format("SaveImportProcess?TokenId={0}", ipFirm.TokenId);
                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "SaveImportProcess?TokenId=***");
                ipLog.WriteMessageToLogFile("SerializeObject ipImportProcess");
                var data = JsonConvert.SerializeObject(ipImportProcess);

                ipLog.WriteMessageToLogFile("ipCommon.Zip(ImportProcess)");
                data = ipCommon.Zip(data);

                var body = new JObject();
                body.Add("data", data);

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    var RetCode = wc.UploadString(uri, body.ToString(Newtonsoft.Json.Formatting.None));
                    ipLog.WriteMessageToLogFile("result = " + RetCode);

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
        /// Writes the grid rows in SavePaymentLog's format to "&lt;time&gt;_IntegrationLog.log".
        /// </summary>
        void SaveIntegrationLog()
        {
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile("start SaveIntegrationLog", false, true);

                bw.ReportProgress(5, new string[] { "0", "SaveIntegrationLog", null, Status });

                var strBuilder = new StringBuilder();
                var time = DateTime.Now;

                // The rows are read on the grid's thread, after the progress rows posted before,
                // so no row is added while they are read.
                MethodInvoker ReadRows = delegate
                {
                    if (grdIntegration.Rows.Count > 0)
                    {
                        time = DateTime.Parse(grdIntegration.Rows[0].Cells["Time"].Value.ToString());
                        strBuilder.AppendLine("Time;Method;Company;Status\u001B");
                    }

                    foreach (DataGridViewRow item in grdIntegration.Rows)
                        strBuilder.AppendLine(string.Format("{0};{1};{2};{3}\u001B", item.Cells["Time"].Value, item.Cells["Method"].Value,
                            item.Cells["Company"].Value, item.Cells["Status"].Value));
                };
                if (grdIntegration.InvokeRequired)
                    grdIntegration.Invoke(ReadRows);
                else
                    ReadRows();

                string logName = string.Format("{0}_IntegrationLog.log", time.ToString("yyyy-MM-dd HH-mm-ss"));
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
                ipLog.WriteMessageToLogFile("End SaveIntegrationLog", false, true);
            }
        }

        /// <summary>
        /// Fetches the request templates into the client config folder as the payment run does.
        /// </summary>
        void GetConfigFilesQB()
        {
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile("start GetConfigFilesQB");

                bw.ReportProgress(5, new string[] { "0", "GetConfigFiles", null, Status });

                List<ipFile> llFile = new List<ipFile>();
                string uri = ipGlobal.WCFService + string.Format("GetConfigFiles?TokenId={0}", ipFirm.TokenId);
                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "GetConfigFiles?TokenId=***");

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.Encoding = Encoding.UTF8;
                    string result = wc.DownloadString(uri);
                    result = JObject.Parse(result)["GetConfigFilesResult"].ToString();
                    ipLog.WriteMessageToLogFile("DeserializeObject List<ipFile>");
                    llFile = JsonConvert.DeserializeObject<List<ipFile>>(result);
                }

                string root = Path.GetFullPath(ipFolder.ClientConfigFolder + "\\");
                foreach (ipFile item in llFile)
                {
                    if (item.FileSource == null)
                    {
                        ipLog.WriteMessageToLogFile("item.FileSource == null");
                        continue;
                    }

                    string path = ipFolder.ClientConfigFolder + "\\" + item.FileName;
                    if (!Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    {
                        ipLog.WriteMessageToLogFile("item.FileName outside config folder = " + item.FileName);
                        continue;
                    }

                    Directory.CreateDirectory(new FileInfo(path).DirectoryName);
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

        bool OpenConnectionQB()
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile("start OpenConnectionQB");

                bw.ReportProgress(5, new string[] { "0", "OpenConnection", null, Status });

                Processor = new RequestProcessor3();
                ipLog.WriteMessageToLogFile("Processor.OpenConnection");
                Processor.OpenConnection2("", ipBLayer.GetApplicationTitle, QBXMLRPConnectionType.localQBD);
                result = true;

                Status = IntegrationCommon.Common.ipMessages.GetMessage("Finished");
            }
            catch (Exception ex)
            {
                Processor = null;
                Status = "Error";
                MethodError = "\r\n" + ex.Message;
                IntegrationError += MethodError;
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end OpenConnectionQB", false, true);
            }

            return result;
        }

        bool CloseConnectionQB()
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile("start CloseConnectionQB");

                bw.ReportProgress(5, new string[] { "0", "CloseConnection", null, Status });

                if (Processor != null)
                {
                    ipLog.WriteMessageToLogFile("this.SessionManager.CloseConnection()");
                    Processor.CloseConnection();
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
                Processor = null;
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end CloseConnectionQB", false, true);
            }

            System.Threading.Thread.Sleep(ipGlobal.WaitCloseQBFile);

            ipCommon.CheckProcess("WerFault");

            return result;
        }

        /// <summary>
        /// Begins the session and records the processor's QuickBooks version and its highest
        /// qbXML version for this session on the result.
        /// </summary>
        bool OpenCompanyQB(ipCompany ipCompany, ipImportProcess ipImportProcess)
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            SessionTicket = null;
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start OpenCompanyQB [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", "OpenCompany", ipCompany.Title, Status });

                ipLog.WriteMessageToLogFile("Processor.BeginSession");
                if (!File.Exists(ipCompany.FilePath))
                    ipLog.WriteMessageToLogFile("!File.Exists(ipCompany.FilePath)" + ipCompany.FilePath);

                SessionTicket = Processor.BeginSession(ipCompany.FilePath, QBFileMode.qbFileOpenDoNotCare);

                var SupportedVersions = Processor[SessionTicket];
                ipLog.WriteMessageToLogFile(string.Format("MajorVersion = [{0}], MinorVersion = [{1}], QBXMLVersionsForSession = [{2}], QBXMLVersionsForSubscription = [{3}]"
                    , Processor.MajorVersion, Processor.MinorVersion, string.Join(",", SupportedVersions), string.Join(",", Processor.QBXMLVersionsForSubscription)));

                ipImportProcess.QuickBooksVersion = string.Format("{0}.{1}", Processor.MajorVersion, Processor.MinorVersion);
                ipImportProcess.QBXMLVersion = SupportedVersions.LastOrDefault();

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
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end OpenCompanyQB = " + ipCompany.Title);
            }

            return result;
        }

        bool CloseCompanyQB(ipCompany ipCompany)
        {
            bool result = false;
            MethodError = "";
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start CloseCompanyQB [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", "CloseCompany", ipCompany.Title, Status });
                if (Processor != null && !string.IsNullOrEmpty(SessionTicket))
                {
                    ipLog.WriteMessageToLogFile("this.Processor.EndSession()");
                    Processor.EndSession(SessionTicket);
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
                SessionTicket = null;
                bw.ReportProgress(5, new string[] { "1", Status, MethodError });
                ipLog.WriteMessageToLogFile("end CloseCompanyQB = " + ipCompany.Title, false, true);
            }

            System.Threading.Thread.Sleep(ipGlobal.WaitCloseQBFile);

            ipCommon.CheckProcess("WerFault");

            return result;
        }

        /// <summary>
        /// The QBCustomerRequest.xml template with FromModifiedDate set to ImportDate; with no
        /// date the element is removed, so the whole customer list comes back.
        /// </summary>
        string CustomerReportQB(ipCompany ipCompany, DateTime? ImportDate)
        {
            return ReportQB(ipCompany, "CustomerReport", "QBCustomerRequest.xml", "//FromModifiedDate", ImportDate);
        }

        /// <summary>
        /// The template TransactionReportName names (else QBTransactionRequest.xml) with its
        /// ReportModifiedDateRangeFilter starting at ImportDate; with no date the filter is
        /// removed, so the report covers the whole history.
        /// </summary>
        string TransactionReportQB(ipCompany ipCompany, DateTime? ImportDate, string TransactionReportName)
        {
            return ReportQB(ipCompany, "TransactionReport",
                string.IsNullOrEmpty(TransactionReportName) ? "QBTransactionRequest.xml" : TransactionReportName,
                "//ReportModifiedDateRangeFilter", ImportDate);
        }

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
                Query = File.ReadAllText(ipFolder.ClientConfigFolder + "\\" + TemplateName);

                XmlDocument QueryDoc = new XmlDocument();
                QueryDoc.InnerXml = Query;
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

        /// <summary>
        /// Session, access and company; access not granted is an error of this step.
        /// </summary>
        bool OpenCompanySage(ipCompany ipCompany)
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
                CompanyIdentifier _companyIdentifier = _companyIdentifierList.Find((CompanyIdentifier i) => i.Guid == ipCompany.SageGuid);
                AuthorizationResult _authorizationResult = SageSession.RequestAccess(_companyIdentifier);

                ipLog.WriteMessageToLogFile(_authorizationResult.ToString());

                if (_authorizationResult != AuthorizationResult.Granted)
                    throw new Exception("RequestAccess = " + _authorizationResult.ToString());

                SageCompany = SageSession.Open(_companyIdentifier);

                ipLog.WriteMessageToLogFile(string.Format("SchemaVersion = [{0}], Path = [{1}], Guid = [{2}], DatabaseName = [{3}]",
                    SageCompany.CompanyIdentifier.SchemaVersion,
                    SageCompany.CompanyIdentifier.Path,
                    SageCompany.CompanyIdentifier.Guid,
                    SageCompany.CompanyIdentifier.DatabaseName
                    ));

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

        bool CloseCompanySage(ipCompany ipCompany)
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
        /// The whole customer list as JSON text.
        /// </summary>
        string CustomerReportSage(ipCompany ipCompany)
        {
            string result = null;
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start CustomerReportSage [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", "CustomerReport", ipCompany.Title, Status });

                CustomerList list = SageCompany.Factories.CustomerFactory.List();
                list.Load(LoadModifiers.Create());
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
                ipLog.WriteMessageToLogFile("end CustomerReportSage = " + ipCompany.Title, false, true);
            }

            return result;
        }

        /// <summary>
        /// Receipts saved since ImportDate as JSON text; with no date every receipt.
        /// </summary>
        string LoadReceiptReportSage(DateTime? ImportDate, ipCompany ipCompany)
        {
            string result = null;
            Status = IntegrationCommon.Common.ipMessages.GetMessage("Starting");
            MethodError = "";
            try
            {
                ipLog.WriteMessageToLogFile(string.Format("start LoadReceiptReportSage [{0}], [{1}], [{2}],"
                    , ipCompany.LocalCompanyId, ipCompany.AssociationId, ipCompany.Title));

                bw.ReportProgress(5, new string[] { "0", "ReceiptReport", ipCompany.Title, Status });

                ReceiptList list = SageCompany.Factories.ReceiptFactory.List();

                LoadModifiers loadModifiers = LoadModifiers.Create();
                if (ImportDate != null)
                    loadModifiers.Filters = FilterExpression.GreaterThanOrEqual(FilterExpression.Property("Receipt.LastSavedAt"), FilterExpression.Constant(ImportDate.Value));
                ipLog.WriteMessageToLogFile(string.Format("ImportDate = {0}", ImportDate));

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
        #endregion
    }
}
