/*
 * Describes a VMS account overview: firm and account ids, balances, online-payment and ledger
 * flags, last payment, creation audit fields, owner details, addresses and account number, each
 * marked for data-contract serialization.
 */
using IntegrationCommon.Common;
using System;
using System.Runtime.Serialization;


namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipVmsAccountOverview
    {
        [DataMember]
        public int VmsAccountOverviewId { get; set; }
        [DataMember]
        public int FirmId { get; set; }
        [DataMember]
        public string PMAccountId { get; set; }
        [DataMember]
        public decimal? Balance { get; set; }
        [DataMember]        
        public decimal? CurrentBalanceToday { get; set; }
        [DataMember]
        public bool AllowOnlinePayment { get; set; }
        [DataMember]
        public DateTime? LastPaymentDate { get; set; }
        [DataMember]
        public decimal? LastPaymentAmount { get; set; }
        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public int CreatedBy { get; set; }
        [DataMember]
        public string MailingAddress { get; set; }
        [DataMember]
        public string OwnerBuilding { get; set; }
        [DataMember]
        public string OwnerUnit { get; set; }
        [DataMember]
        public string OwnerResident { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }

        [DataMember]
        public string UnitAddress { get; set; }
        [DataMember]
        public bool isShowAccountLedger { get; set; }

        /// <summary>
        /// Registers the type with RecordMapper under the SqlField marker, once, before the first
        /// instance is built.
        /// </summary>
        static ipVmsAccountOverview()
        {
            RecordMapper.Register(typeof(ipVmsAccountOverview), typeof(SqlField));
        }

        /// <summary>
        /// The only constructor, so every instance is built from a reader, which must be positioned
        /// on a row when this is called.
        /// </summary>
        public ipVmsAccountOverview(System.Data.SqlClient.SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
