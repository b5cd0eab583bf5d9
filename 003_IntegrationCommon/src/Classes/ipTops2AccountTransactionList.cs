/*
 * A plain data contract for one account transaction row with community and owner keys, a charge
 * code, separate credit and debit amounts, date fields and creation audit data. It has no
 * constructors of its own and no RecordMapper registration, so instances are built with the
 * default constructor and filled by setting properties.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipTops2AccountTransactionList
    {
        [DataMember]
        public int Tops2AccountTransactionId { get; set; }
        [DataMember]
        public int FirmId { get; set; }
        [DataMember]
        public int CommunityKey { get; set; }
        [DataMember]
        public int OwnerKey { get; set; }
        [DataMember]
        public string ChargeCodeKey { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CheckNumber { get; set; }
        /// <summary>
        /// Credit and debit are kept as two non-negative-by-convention decimal fields rather than
        /// one signed amount; nothing here enforces that only one is non-zero.
        /// </summary>
        [DataMember]
        public decimal CreditAmount { get; set; }
        [DataMember]
        public decimal DebitAmount { get; set; }
        /// <summary>
        /// DepositDate and Year are strings while TransactionDate and ModifiedDate are nullable
        /// DateTime values, so no parsing or validation of the string dates happens in this type.
        /// </summary>
        [DataMember]
        public string DepositDate { get; set; }
        [DataMember]
        public string PrepaidAccountCode { get; set; }
        [DataMember]
        public string ProcessDescription { get; set; }
        [DataMember]
        public string ProcessName { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string Year { get; set; }
        [DataMember]
        public DateTime? ModifiedDate { get; set; }
        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public int CreatedBy { get; set; }
        /// <summary>
        /// Error holds a per-row error text, the only such field among the transaction row types in
        /// this group.
        /// </summary>
        [DataMember]
        public string Error { get; set; }
    }
}
