// Stand-in for QuickBooks Desktop's qbXML request processor (the QBXMLRP2 COM interop), which is not on this
// machine. A company file (.qbw) is the stand-in's own plain XML: a QBCompany root holding Customer,
// PaymentMethod and ReceivePayment elements shaped like their qbXML ...Ret elements. ProcessRequest answers
// the qbXML requests the app sends from that file and writes additions back to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace Interop.QBXMLRP2Lib
{
    public class RequestProcessor3
    {
        static readonly string[] Versions = { "1.0", "1.1", "2.0", "2.1", "3.0", "4.0", "4.1", "5.0", "6.0", "7.0", "8.0", "10.0", "11.0", "12.0", "13.0" };

        // Report columns: IncludeColumn name -> title, qbXML data type, value read from a ReceivePayment.
        static readonly Dictionary<string, Tuple<string, string, Func<XElement, string>>> Columns = new Dictionary<string, Tuple<string, string, Func<XElement, string>>>
        {
            { "TxnID", Column("Txn ID", "IDTYPE", t => (string)t.Element("TxnID")) },
            { "TxnType", Column("Type", "STRTYPE", t => "Payment") },
            { "Date", Column("Date", "DATETYPE", t => (string)t.Element("TxnDate")) },
            { "RefNumber", Column("Num", "STRTYPE", t => (string)t.Element("RefNumber")) },
            { "Name", Column("Name", "STRTYPE", t => (string)t.Element("CustomerRef")?.Element("FullName")) },
            { "Memo", Column("Memo", "STRTYPE", t => (string)t.Element("Memo")) },
            { "Amount", Column("Amount", "AMTTYPE", t => (string)t.Element("TotalAmount")) },
        };
        static Tuple<string, string, Func<XElement, string>> Column(string title, string type, Func<XElement, string> value) => Tuple.Create(title, type, value);
        static readonly string[] DefaultColumns = { "TxnType", "Date", "RefNumber", "Name", "Memo", "Amount" };

        readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        bool connected;

        /// <summary>
        /// Fixed values, not read from any installed QuickBooks.
        /// </summary>
        public short MajorVersion => 33;
        public short MinorVersion => 0;
        public string[] QBXMLVersionsForSubscription => Versions;

        /// <summary>The qbXML versions the session's company file supports.</summary>
        public string[] this[string ticket]
        {
            // Gives the same fixed list for every session, whatever company file it opened.
            get
            {
                SessionFile(ticket);
                return Versions;
            }
        }

        /// <summary>
        /// The three arguments are ignored and no QuickBooks instance is contacted; the real
        /// processor passes appName to QuickBooks to identify the application.
        /// </summary>
        public void OpenConnection2(string appID, string appName, QBXMLRPConnectionType connPref)
        {
            connected = true;
        }

        /// <summary>
        /// openMode is ignored, and an empty qbFile fails the existence check, whereas the real
        /// processor uses the company file already open in QuickBooks when qbFile is empty.
        /// </summary>
        public string BeginSession(string qbFile, QBFileMode openMode)
        {
            if (!connected)
                throw new COMException("OpenConnection has not been called.");
            if (!File.Exists(qbFile))
                throw new COMException("Could not find the QuickBooks company data file " + qbFile + ".");
            if (Load(qbFile).Root.Name != "QBCompany")
                throw new COMException(qbFile + " is not a QuickBooks company data file.");
            string ticket = "{" + Guid.NewGuid() + "}";
            sessions[ticket] = Path.GetFullPath(qbFile);
            return ticket;
        }

        public void EndSession(string ticket)
        {
            SessionFile(ticket);
            sessions.Remove(ticket);
        }

        public void CloseConnection()
        {
            sessions.Clear();
            connected = false;
        }

        public string ProcessRequest(string ticket, string inputRequest)
        {
            string path = SessionFile(ticket);
            XElement request;
            try
            {
                request = XElement.Parse(inputRequest).Element("QBXMLMsgsRq") ?? throw new XmlException("QBXMLMsgsRq is missing.");
            }
            catch (XmlException ex)
            {
                throw new COMException("QuickBooks found an error when parsing the provided XML text stream. " + ex.Message);
            }

            XElement data = Load(path).Root;
            int count = data.Elements().Count();
            var answers = new XElement("QBXMLMsgsRs");
            // Every request is run in order whatever the onError attribute of QBXMLMsgsRq says,
            // where the real processor honours stopOnError and continueOnError.
            foreach (XElement rq in request.Elements())
            {
                switch (rq.Name.LocalName)
                {
                    case "GeneralDetailReportQueryRq": answers.Add(Report(rq, data)); break;
                    case "CustomerQueryRq": answers.Add(ListQuery(rq, data, "Customer")); break;
                    case "PaymentMethodQueryRq": answers.Add(ListQuery(rq, data, "PaymentMethod")); break;
                    case "PaymentMethodAddRq": answers.Add(AddPaymentMethod(rq, data)); break;
                    case "ReceivePaymentAddRq": answers.Add(AddPayment(rq, data)); break;
                    default: throw new COMException(rq.Name.LocalName + " is not supported by the QuickBooks stand-in.");
                }
            }
            if (data.Elements().Count() != count)
                data.Document.Save(path);

            return "<?xml version=\"1.0\" ?>\r\n" + new XElement("QBXML", answers);
        }

        string SessionFile(string ticket)
        {
            string path;
            if (ticket == null || !sessions.TryGetValue(ticket, out path))
                throw new COMException("The ticket parameter is invalid.");
            return path;
        }

        /// <summary>GeneralDetailReportQueryRq: the payments modified since FromReportModifiedDate, one column per IncludeColumn.</summary>
        static XElement Report(XElement rq, XElement data)
        {
            var columns = rq.Elements("IncludeColumn").Select(e => e.Value).ToList();
            if (columns.Count == 0)
                columns = DefaultColumns.ToList();
            string unsupported = columns.FirstOrDefault(c => !Columns.ContainsKey(c));
            // Only the TxnListByDate report type is answered here; every other report type, which
            // QuickBooks itself can produce, gets status 3250.
            if ((string)rq.Element("GeneralDetailReportType") != "TxnListByDate" || unsupported != null)
                return Status(rq, "3250", "Error", "This feature is not enabled or not available in this version of QuickBooks: "
                    + (unsupported ?? (string)rq.Element("GeneralDetailReportType")));

            DateTime? from = Date(rq.Element("ReportModifiedDateRangeFilter")?.Element("FromReportModifiedDate"));
            var rows = data.Elements("ReceivePayment").Where(t => from == null || Date(t.Element("TimeModified")) >= from)
                .OrderBy(t => Date(t.Element("TxnDate"))).ToList();

            return Status(rq, "0", "Info", "Status OK", new XElement("ReportRet",
                new XElement("ReportTitle", "Transaction List by Date"),
                new XElement("ReportBasis", "Accrual"),
                new XElement("NumRows", rows.Count),
                new XElement("NumColumns", columns.Count),
                new XElement("NumColTitleRows", 1),
                columns.Select((c, i) => new XElement("ColDesc", new XAttribute("colID", i + 1), new XAttribute("dataType", Columns[c].Item2),
                    new XElement("ColTitle", new XAttribute("titleRow", 1), new XAttribute("value", Columns[c].Item1)),
                    new XElement("ColType", c))),
                rows.Count == 0 ? null : new XElement("ReportData", rows.Select((t, r) => new XElement("DataRow", new XAttribute("rowNumber", r + 1),
                    columns.Select((c, i) => string.IsNullOrEmpty(Columns[c].Item3(t)) ? null
                        : new XElement("ColData", new XAttribute("colID", i + 1), new XAttribute("value", Columns[c].Item3(t)))))))));
        }

        /// <summary>CustomerQueryRq / PaymentMethodQueryRq: by ListID or FullName, else those modified since FromModifiedDate.</summary>
        static XElement ListQuery(XElement rq, XElement data, string type)
        {
            // Filters other than ListID, FullName and FromModifiedDate, such as MaxReturned or
            // ActiveStatus, are ignored here, though QuickBooks applies them.
            var wanted = rq.Elements("ListID").Concat(rq.Elements("FullName")).ToList();
            DateTime? from = Date(rq.Element("FromModifiedDate"));
            var found = wanted.Count > 0 ? wanted.Select(w => Find(data, type, w)).Where(e => e != null).Distinct().ToList()
                : data.Elements(type).Where(e => from == null || Date(e.Element("TimeModified")) >= from).ToList();
            var rets = found.Select(e => new XElement(type + "Ret", e.Elements()));

            XElement missing = wanted.FirstOrDefault(w => Find(data, type, w) == null);
            if (missing != null)
                return Status(rq, "500", "Warn", "The query request has not been fully completed. There was a required element (\""
                    + missing.Value + "\") that could not be found in QuickBooks.", rets);
            if (found.Count == 0)
                return Status(rq, "1", "Info", "A query request did not find a matching object in QuickBooks");
            return Status(rq, "0", "Info", "Status OK", rets);
        }

        static XElement AddPaymentMethod(XElement rq, XElement data)
        {
            XElement add = rq.Element("PaymentMethodAdd");
            XElement name = add?.Element("Name") ?? throw new COMException("PaymentMethodAdd/Name is missing.");
            if (Find(data, "PaymentMethod", new XElement("FullName", name.Value)) != null)
                return Status(rq, "3100", "Error", "The name \"" + name.Value + "\" of the list element is already in use.");

            string now = Now();
            var method = new XElement("PaymentMethod", new XElement("ListID", NewId(data, 0x80000000)), new XElement("TimeCreated", now),
                new XElement("TimeModified", now), new XElement("EditSequence", DateTime.Now.Ticks / 10000000), name,
                new XElement("IsActive", (string)add.Element("IsActive") ?? "true"), add.Element("PaymentMethodType"));
            data.Add(method);
            return Status(rq, "0", "Info", "Status OK", new XElement("PaymentMethodRet", method.Elements()));
        }

        /// <summary>ReceivePaymentAddRq: appends a ReceivePayment for a customer (and payment method) the file holds.</summary>
        static XElement AddPayment(XElement rq, XElement data)
        {
            XElement add = rq.Element("ReceivePaymentAdd") ?? throw new COMException("ReceivePaymentAdd is missing.");
            // Only CustomerRef, PaymentMethodRef, TxnDate, RefNumber, TotalAmount and Memo are
            // read; other elements of the add, such as the transactions it applies to or the
            // deposit account, are dropped, while QuickBooks records them.
            XElement customerRef = add.Element("CustomerRef"), methodRef = add.Element("PaymentMethodRef");
            XElement customer = Find(data, "Customer", customerRef?.Elements().FirstOrDefault());
            if (customer == null)
                return InvalidReference(rq, "Customer", customerRef);
            XElement method = methodRef == null ? null : Find(data, "PaymentMethod", methodRef.Elements().FirstOrDefault());
            if (methodRef != null && method == null)
                return InvalidReference(rq, "PaymentMethod", methodRef);

            string now = Now();
            var payment = new XElement("ReceivePayment", new XElement("TxnID", NewId(data, 0)), new XElement("TimeCreated", now),
                new XElement("TimeModified", now), new XElement("EditSequence", DateTime.Now.Ticks / 10000000),
                new XElement("TxnNumber", data.Elements("ReceivePayment").Count() + 1),
                new XElement("CustomerRef", customer.Element("ListID"), customer.Element("FullName")),
                new XElement("TxnDate", (Date(add.Element("TxnDate")) ?? DateTime.Today).ToString("yyyy-MM-dd")),
                add.Element("RefNumber"),
                new XElement("TotalAmount", ((decimal?)add.Element("TotalAmount") ?? 0m).ToString("0.00", CultureInfo.InvariantCulture)),
                method == null ? null : new XElement("PaymentMethodRef", method.Element("ListID"), new XElement("FullName", method.Element("Name").Value)),
                add.Element("Memo"));
            data.Add(payment);
            return Status(rq, "0", "Info", "Status OK", new XElement("ReceivePaymentRet", payment.Elements()));
        }

        static XElement InvalidReference(XElement rq, string type, XElement reference)
        {
            return Status(rq, "3140", "Error", string.Format("There is an invalid reference to QuickBooks {0} \"{1}\" in the {2}. "
                + "QuickBooks error message: Invalid argument.  The specified record does not exist in the list.",
                type, reference?.Value, rq.Name.LocalName.Replace("AddRq", "")));
        }

        /// <summary>The list element whose ListID or full name is the reference's value (a ListID or FullName element).</summary>
        static XElement Find(XElement data, string type, XElement reference)
        {
            if (reference == null)
                return null;
            string field = reference.Name == "ListID" ? "ListID" : type == "Customer" ? "FullName" : "Name";
            return data.Elements(type).FirstOrDefault(e => string.Equals((string)e.Element(field), reference.Value, StringComparison.OrdinalIgnoreCase));
        }

        static XElement Status(XElement rq, string code, string severity, string message, params object[] content)
        {
            string name = rq.Name.LocalName;
            return new XElement(name.Substring(0, name.Length - 2) + "Rs", rq.Attribute("requestID"), new XAttribute("statusCode", code),
                new XAttribute("statusSeverity", severity), new XAttribute("statusMessage", message), content);
        }

        // Read through File so that MONO_IOMAP maps a path written with backslashes.
        static XDocument Load(string path) => XDocument.Parse(File.ReadAllText(path));

        static string NewId(XElement data, long prefix) =>
            (prefix + data.Elements().Count() + 1).ToString("X") + "-" + DateTimeOffset.Now.ToUnixTimeSeconds();

        static string Now() => DateTimeOffset.Now.ToString("yyyy-MM-dd'T'HH:mm:sszzz", CultureInfo.InvariantCulture);

        static DateTime? Date(XElement e) => e == null ? (DateTime?)null : DateTime.Parse(e.Value, CultureInfo.InvariantCulture);
    }
}
