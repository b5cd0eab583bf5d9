/*
 * A flat carrier for one import run, holding ids, a local file path, company and version strings,
 * nullable last-import dates and a set of nullable result strings plus Errors. It has no behavior
 * of its own. Both DataContract/DataMember and XmlElement attributes are applied, so the same
 * object can travel through DataContractSerializer and XmlSerializer. Numbered result slots hold
 * separate strings; nothing here joins or checks them.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace IntegrationCommon.Classes
{
    /// <summary>
    /// Only members marked DataMember are written by DataContractSerializer; every property here
    /// carries it, so adding a property without the attribute silently drops it from the contract.
    /// </summary>
    [DataContract]
    public class ipImportProcess
    {
        /// <summary>
        /// Non-nullable ints fall back to 0 when the element is missing on XML deserialization, so
        /// a 0 id cannot be told apart from an absent one.
        /// </summary>
        [DataMember]
        [XmlElement]
        public int FirmId { get; set; }
        [DataMember]
        [XmlElement]
        public int ImportId { get; set; }
        /// <summary>
        /// IsNullable = true makes XmlSerializer write a null value as an empty element marked
        /// xsi:nil rather than leaving the element out.
        /// </summary>
        [DataMember]
        [XmlElement(IsNullable = true)]
        public DateTime? ImportDate { get; set; }
        [DataMember]
        [XmlElement]
        public int LocalCompanyId { get; set; }
        [DataMember]
        [XmlElement]
        public string FilePath { get; set; }
        [DataMember]
        [XmlElement]
        public int AssociationId { get; set; }
        [DataMember]
        [XmlElement]
        public string CompanyName { get; set; }
        [DataMember]
        [XmlElement]
        public int MgmtSoftwareId { get; set; }
        [DataMember]
        [XmlElement]
        public string ApplicationVersion { get; set; }
        [DataMember]
        [XmlElement]
        public string QuickBooksVersion { get; set; }
        [DataMember]
        [XmlElement]
        public string QBXMLVersion { get; set; }
        /// <summary>
        /// The two last-import dates are nullable, so a company that has never been imported can be
        /// represented as null instead of DateTime.MinValue.
        /// </summary>
        [DataMember]
        [XmlElement(IsNullable = true)]
        public DateTime? LastImportDateCustomer { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public DateTime? LastImportDateTransaction { get; set; }
        /// <summary>
        /// Result strings are nullable in the XML contract too, so an unfilled slot round-trips as
        /// nil rather than as an empty string.
        /// </summary>
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string CustomerResult { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string CustomerResult2 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string CustomerResult3 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string TransactionResult { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string TransactionResult2 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string TransactionResult3 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string TransactionResult4 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string TransactionResult5 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string TransactionResult6 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string TransactionResult7 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string TransactionResult8 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string TransactionResult9 { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string VendorResult { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string BalanceSheetResult { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string ProfitAndLossResult { get; set; }
        /// <summary>
        /// Errors is a single string; any formatting or joining of several messages must be done by
        /// the caller.
        /// </summary>
        [DataMember]
        [XmlElement(IsNullable = true)]
        public string Errors { get; set; }
    }
}
