/*
 * Carries the options for one import request: which company and association, the last customer and
 * transaction import dates, two flags choosing which reports to run, the transaction report name
 * and a version string.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipImportRequestParams
    {
        [DataMember]
        [XmlElement]
        public int LocalCompanyId { get; set; }
        [DataMember]
        [XmlElement]
        public int AssociationId { get; set; }
        /// <summary>
        /// Nullable dates let a request say that no earlier import exists; XmlSerializer writes
        /// them as nil elements when null.
        /// </summary>
        [DataMember]
        [XmlElement(IsNullable = true)]
        public DateTime? LastImportDateCustomer { get; set; }
        [DataMember]
        [XmlElement(IsNullable = true)]
        public DateTime? LastImportDateTransaction { get; set; }
        /// <summary>
        /// The two bool flags default to false, so a request built without setting them asks for
        /// neither report.
        /// </summary>
        [DataMember]
        [XmlElement]
        public bool isDoCustomerReport { get; set; }
        [DataMember]
        [XmlElement]
        public bool isDoTransactionReport { get; set; }
        [DataMember]
        [XmlElement]
        public string TransactionReportName { get; set; }
        [DataMember]
        [XmlElement]
        public string QBVersion { get; set; }
    }

}
