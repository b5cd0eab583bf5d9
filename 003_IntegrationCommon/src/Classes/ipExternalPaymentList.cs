using System;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    /// <summary>
    /// One payment taken by the service that is to be applied in the accounting software. The
    /// transaction ids and AppliedDate are set once it is found or applied there.
    /// </summary>
    [DataContract]
    public class ipExternalPaymentList
    {
        [DataMember]
        public int AssociationId { get; set; }
        [DataMember]
        public int TransactionId { get; set; }
        [DataMember]
        public string ExternalPaymentId { get; set; }
        [DataMember]
        public string CompanyTitle { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string PaymentMemo { get; set; }
        [DataMember]
        public string QBVersion { get; set; }
        [DataMember]
        public bool EnablePayment { get; set; }
        [DataMember]
        public bool ForcePayment { get; set; }
        [DataMember]
        public string QBTransactionId { get; set; }
        [DataMember]
        public Guid? SageTransactionId { get; set; }
        [DataMember]
        public DateTime? AppliedDate { get; set; }
    }
}
