/*
 * Carries one company's record as a property bag marked for both DataContract and XmlSerializer,
 * so either serializer can write it; it holds no logic of its own.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace IntegrationCommon.Classes
{
    /// <summary>
    /// One accounting company file on this PC (a QuickBooks .qbw or a Sage 50 company) that the
    /// app integrates, as kept in the firm config file.
    /// </summary>
    [DataContract]
    public class ipCompany
    {
        /// <summary>
        /// LocalCompanyId together with AssociationId is the key that ipCompanyBL.SaveCompany
        /// matches to replace a stored entry, so two companies sharing both values overwrite each
        /// other.
        /// </summary>
        [DataMember]
        [XmlElement]
        public int LocalCompanyId { get; set; }
        [DataMember]
        [XmlElement]
        public int AssociationId { get; set; }
        [DataMember]
        [XmlElement]
        public int FirmId { get; set; }
        [DataMember]
        [XmlElement]
        public string Title { get; set; }
        [DataMember]
        [XmlElement]
        public string Description { get; set; }
        [DataMember]
        [XmlElement]
        public string FilePath { get; set; }
        /// <summary>
        /// CreateDate is not nullable, so an entry where it was never set serializes
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        [XmlElement]
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// XmlSerializer writes a null date as an empty element marked xsi:nil rather than leaving
        /// the element out, and reads that element back as null.
        /// </summary>
        [DataMember]
        [XmlElement(IsNullable = true)]
        public DateTime? LastImportDateCustomer { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public DateTime? LastImportDateTransaction { get; set; }
        [DataMember]
        [XmlElement]
        public bool isActive { get; set; }
        [DataMember]
        [XmlElement]
        public bool AccessVerified { get; set; }
        [DataMember]
        [XmlElement]
        public string QBVersion { get; set; }
        [DataMember]
        [XmlElement]
        public Guid SageGuid { get; set; }
        [DataMember]
        [XmlElement]
        public string SageDatabaseName { get; set; }
        [DataMember]
        [XmlElement]
        public string SageSchemaVersion { get; set; }
    }
}
