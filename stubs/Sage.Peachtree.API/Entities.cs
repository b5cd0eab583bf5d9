// Stand-in for Sage 50's SDK (Sage.Peachtree.API): the entities the app reads and writes, kept as elements of
// the company's XML file (Customer, SalesInvoice, Receipt).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sage.Peachtree.API.Collections;

namespace Sage.Peachtree.API
{
    public class EntityKey
    {
        internal EntityKey(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }

    public class EntityReference
    {
        internal EntityReference(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
        public static EntityReference<T> Create<T>(Guid guid) where T : class => new EntityReference<T>(guid);
    }

    public class EntityReference<T> : EntityReference where T : class
    {
        internal EntityReference(Guid guid) : base(guid) { }
    }

    public class Account { }

    public class Address
    {
        public string Address1 { get; set; }
    }

    public class Contact
    {
        public Address Address { get; } = new Address();
    }

    public class NameAndAddress
    {
        public string Name { get; set; }
    }

    public class Customer
    {
        /// <summary>
        /// Only the key, ID, name, first billing address line, sales account and save time are read
        /// from the file; the SDK's Customer carries many more properties.
        /// </summary>
        internal Customer(XElement e)
        {
            Key = new EntityKey((Guid)e.Attribute("Guid"));
            ID = (string)e.Attribute("ID");
            Name = (string)e.Attribute("Name");
            BillToContact.Address.Address1 = (string)e.Attribute("Address1");
            if (e.Attribute("SalesAccount") != null)
                UsualSalesAccountReference = EntityReference.Create<Account>((Guid)e.Attribute("SalesAccount"));
            LastSavedAt = (DateTime?)e.Attribute("LastSavedAt");
        }

        public EntityKey Key { get; }
        public string ID { get; }
        public string Name { get; }
        public Contact BillToContact { get; } = new Contact();
        public EntityReference<Account> UsualSalesAccountReference { get; }
        public DateTime? LastSavedAt { get; }
    }

    /// <summary>
    /// This SalesInvoice has no Save, unlike the SDK's, so an invoice reaches the file only through
    /// Receipt.Save, which writes each invoice it pays that the file lacks.
    /// </summary>
    public class SalesInvoice
    {
        internal readonly List<SalesInvoiceSalesLine> Lines = new List<SalesInvoiceSalesLine>();

        public EntityKey Key { get; } = new EntityKey(Guid.NewGuid());
        public EntityReference<Customer> CustomerReference { get; set; }
        public DateTime? Date { get; set; }

        public SalesInvoiceSalesLine AddSalesLine()
        {
            var line = new SalesInvoiceSalesLine();
            Lines.Add(line);
            return line;
        }
    }

    public class SalesInvoiceSalesLine
    {
        public decimal Amount { get; set; }
    }

    public class ReceiptInvoiceLine
    {
        internal SalesInvoice Invoice;
        public decimal AmountPaid { get; set; }
    }

    public class Receipt
    {
        readonly Company company;
        readonly List<ReceiptInvoiceLine> lines = new List<ReceiptInvoiceLine>();
        decimal amount;

        internal Receipt(Company company)
        {
            this.company = company;
            Key = new EntityKey(Guid.NewGuid());
        }

        internal Receipt(XElement e)
        {
            Key = new EntityKey((Guid)e.Attribute("Guid"));
            CustomerReference = EntityReference.Create<Customer>((Guid)e.Attribute("Customer"));
            AccountReference = EntityReference.Create<Account>((Guid)e.Attribute("Account"));
            Date = (DateTime?)e.Attribute("Date");
            ReferenceNumber = (string)e.Attribute("ReferenceNumber");
            MainAddress.Name = (string)e.Attribute("Name");
            amount = (decimal)e.Attribute("Amount");
            LastSavedAt = (DateTime?)e.Attribute("LastSavedAt");
        }

        public EntityKey Key { get; }
        public DateTime? Date { get; set; }
        public string ReferenceNumber { get; set; }
        public EntityReference<Customer> CustomerReference { get; set; }
        public EntityReference<Account> AccountReference { get; set; }
        public NameAndAddress MainAddress { get; } = new NameAndAddress();
        public decimal Amount => company == null ? amount : lines.Sum(l => l.AmountPaid);
        public DateTime? LastSavedAt { get; private set; }
        public bool IsAdded { get; private set; }

        public ReceiptInvoiceLine AddInvoiceLine(SalesInvoice invoice)
        {
            var line = new ReceiptInvoiceLine { Invoice = invoice };
            lines.Add(line);
            return line;
        }

        public bool Validate(ValidationProblemList problems)
        {
            int count = problems.Count;
            var data = company.Read();
            if (Date == null)
                problems.Add(new ValidationProblem("A date is required.", nameof(Date)));
            if (string.IsNullOrEmpty(ReferenceNumber))
                problems.Add(new ValidationProblem("A reference is required.", nameof(ReferenceNumber)));
            if (CustomerReference == null || !data.Elements("Customer").Any(c => (Guid)c.Attribute("Guid") == CustomerReference.Guid))
                problems.Add(new ValidationProblem("The customer does not exist in this company.", nameof(CustomerReference)));
            if (AccountReference == null)
                problems.Add(new ValidationProblem("A cash account is required.", nameof(AccountReference)));
            if (lines.Count == 0)
                problems.Add(new ValidationProblem("At least one invoice line is required.", "InvoiceLines"));
            foreach (var line in lines.Where(l => l.AmountPaid <= 0))
                problems.Add(new ValidationProblem("The amount paid must be greater than zero.", nameof(ReceiptInvoiceLine.AmountPaid)));
            foreach (var line in lines.Where(l => l.Invoice.CustomerReference?.Guid != CustomerReference?.Guid))
                problems.Add(new ValidationProblem("The invoice belongs to another customer.", nameof(ReceiptInvoiceLine)));
            return problems.Count == count;
        }

        /// <summary>Appends the receipt, and the invoices it pays that the company lacks, to the company's file.</summary>
        public void Save()
        {
            var problems = new ValidationProblemList();
            if (!Validate(problems))
                throw new InvalidOperationException(string.Join(" ", problems.Select(p => p.Message)));
            var data = company.Read();
            LastSavedAt = DateTime.Now;
            foreach (var invoice in lines.Select(l => l.Invoice).Distinct()
                .Where(i => !data.Elements("SalesInvoice").Any(s => (Guid)s.Attribute("Guid") == i.Key.Guid)))
                data.Add(new XElement("SalesInvoice", new XAttribute("Guid", invoice.Key.Guid),
                    new XAttribute("Customer", invoice.CustomerReference.Guid), new XAttribute("Date", invoice.Date ?? Date.Value),
                    new XAttribute("Amount", invoice.Lines.Sum(l => l.Amount)), new XAttribute("LastSavedAt", LastSavedAt)));
            data.Add(new XElement("Receipt", new XAttribute("Guid", Key.Guid), new XAttribute("Customer", CustomerReference.Guid),
                new XAttribute("Account", AccountReference.Guid), new XAttribute("Date", Date), new XAttribute("ReferenceNumber", ReferenceNumber),
                new XAttribute("Name", MainAddress.Name ?? ""), new XAttribute("Amount", Amount), new XAttribute("LastSavedAt", LastSavedAt),
                lines.Select(l => new XElement("InvoiceLine", new XAttribute("Invoice", l.Invoice.Key.Guid), new XAttribute("AmountPaid", l.AmountPaid)))));
            company.Write(data);
            IsAdded = true;
        }
    }

    public class ValidationProblem
    {
        internal ValidationProblem(string message, string propertyName)
        {
            Message = message;
            PropertyName = propertyName;
        }

        public string Message { get; }
        public string PropertyName { get; }
    }
}
