/*
 * Describes a Tops2 account overview record: firm and owner keys, mailing and unit addresses,
 * balances, payment and ledger flags, last payment, owner building, unit and resident, creation
 * audit fields, account number and an error text. Every property carries DataMember alone, and the
 * class declares no constructor, so instances start from the implicit parameterless one and are
 * filled by setting properties.
 */
using IntegrationCommon.Common;
using System;
using System.Runtime.Serialization;


namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipTops2AccountOverview
    {
        [DataMember]
        public int Tops2AccountOverviewId { get; set; }
        [DataMember]
        public int FirmId { get; set; }
        [DataMember]
        public int OwnerKey { get; set; }
        [DataMember]
        public string MailingAddress { get; set; }
        [DataMember]
        public string UnitAddress { get; set; }
        [DataMember]
        public decimal? Balance { get; set; }
        [DataMember]
        public decimal? CurrentBalanceToday { get; set; }
        [DataMember]
        public bool AllowOnlinePayment { get; set; }
        [DataMember]
        public bool isShowAccountLedger { get; set; }

        [DataMember]
        public DateTime? LastPaymentDate { get; set; }
        [DataMember]
        public decimal? LastPaymentAmount { get; set; }
        [DataMember]
        public string OwnerBuilding { get; set; }
        [DataMember]
        public string OwnerUnit { get; set; }
        [DataMember]
        public string OwnerResident { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public int CreatedBy { get; set; }

        [DataMember]
        public string AccountNumber { get; set; }

        [DataMember]
        public string Error { get; set; }    
        
        
    }
}
