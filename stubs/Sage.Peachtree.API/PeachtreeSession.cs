// Stand-in for Sage 50's SDK (Sage.Peachtree.API), which is not on this machine. Each company is one XML
// file in the data folder (appSetting SageDataFolder, else environment variable SAGE_DATA_FOLDER, else the
// folder SageData beside the running program); its root's Access attribute says whether this application
// is granted access.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Sage.Peachtree.API
{
    public enum AuthorizationResult { Pending, Granted, Denied }

    public class PeachtreeSession
    {
        string applicationKey;

        internal static string DataFolder =>
            ConfigurationManager.AppSettings["SageDataFolder"] ?? Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER")
            ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SageData");

        /// <summary>
        /// Any non-empty key is accepted and stored; the real SDK rejects a key that is not a valid
        /// application key.
        /// </summary>
        public void Begin(string applicationKey)
        {
            if (string.IsNullOrEmpty(applicationKey))
                throw new ArgumentException("An application key is required to begin a session.", nameof(applicationKey));
            this.applicationKey = applicationKey;
        }

        public void End()
        {
            applicationKey = null;
        }

        public CompanyIdentifierList CompanyList()
        {
            CheckBegun();
            var list = new CompanyIdentifierList();
            if (Directory.Exists(DataFolder))
                list.AddRange(Directory.GetFiles(DataFolder, "*.xml").OrderBy(f => f).Select(f => new CompanyIdentifier(f)));
            return list;
        }

        /// <summary>
        /// Access comes straight from the file's Access attribute, with no prompt shown in Sage 50
        /// for a user to grant or deny it.
        /// </summary>
        public AuthorizationResult RequestAccess(CompanyIdentifier company)
        {
            CheckBegun();
            if (company == null)
                throw new ArgumentNullException(nameof(company));
            var access = (string)company.Read().Attribute("Access");
            return access == null ? AuthorizationResult.Pending : (AuthorizationResult)Enum.Parse(typeof(AuthorizationResult), access);
        }

        public Company Open(CompanyIdentifier company)
        {
            if (RequestAccess(company) != AuthorizationResult.Granted)
                throw new UnauthorizedAccessException("This application has no access to company " + company.CompanyName + ".");
            return new Company(company);
        }

        void CheckBegun()
        {
            if (applicationKey == null)
                throw new InvalidOperationException("The session has not begun.");
        }
    }

    public class CompanyIdentifierList : List<CompanyIdentifier> { }

    public class CompanyIdentifier
    {
        internal CompanyIdentifier(string path)
        {
            Path = path;
            var root = Read();
            Guid = (Guid)root.Attribute("Guid");
            CompanyName = (string)root.Attribute("Name");
            SchemaVersion = (string)root.Attribute("SchemaVersion");
            DatabaseName = System.IO.Path.GetFileNameWithoutExtension(path);
        }

        public Guid Guid { get; }
        public string Path { get; }
        public string DatabaseName { get; }
        public string SchemaVersion { get; }
        public string CompanyName { get; }

        internal XElement Read() => XDocument.Parse(File.ReadAllText(Path)).Root;
    }

    public class Company
    {
        bool closed;

        internal Company(CompanyIdentifier identifier)
        {
            CompanyIdentifier = identifier;
            Factories = new FactoryRegistry(this);
        }

        public CompanyIdentifier CompanyIdentifier { get; }
        public FactoryRegistry Factories { get; }

        public void Close()
        {
            closed = true;
        }

        internal XElement Read()
        {
            if (closed)
                throw new ObjectDisposedException(CompanyIdentifier.CompanyName, "The company is closed.");
            return CompanyIdentifier.Read();
        }

        internal void Write(XElement root) => root.Document.Save(CompanyIdentifier.Path);
    }

    public class FactoryRegistry
    {
        internal FactoryRegistry(Company company)
        {
            CustomerFactory = new CustomerFactory(company);
            ReceiptFactory = new ReceiptFactory(company);
            SalesInvoiceFactory = new SalesInvoiceFactory();
        }

        public CustomerFactory CustomerFactory { get; }
        public ReceiptFactory ReceiptFactory { get; }
        public SalesInvoiceFactory SalesInvoiceFactory { get; }
    }

    public class CustomerFactory
    {
        readonly Company company;
        internal CustomerFactory(Company company) { this.company = company; }
        public Collections.Generic.CustomerList List() => new Collections.Generic.CustomerList(company);
    }

    public class ReceiptFactory
    {
        readonly Company company;
        internal ReceiptFactory(Company company) { this.company = company; }
        public Collections.Generic.ReceiptList List() => new Collections.Generic.ReceiptList(company);
        public Receipt Create() => new Receipt(company);
    }

    public class SalesInvoiceFactory
    {
        public SalesInvoice Create() => new SalesInvoice();
    }
}
