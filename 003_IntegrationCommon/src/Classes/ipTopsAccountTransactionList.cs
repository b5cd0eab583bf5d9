/*
 * Describes one account transaction row with community and owner keys, charge description,
 * separate credit and debit amounts, record code, sequence and date fields plus creation audit
 * data. Instances are built empty or filled from a SqlDataReader through RecordMapper, and are
 * exposed as a data contract.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipTopsAccountTransactionList
    {
        [DataMember]
        public int TopsAccountTransactionId { get; set; }
        [DataMember]
        public int FirmId { get; set; }
        [DataMember]
        public string ChargeDescription { get; set; }
        [DataMember]
        public string CheckNumber { get; set; }
        [DataMember]
        public int CommunityKey { get; set; }
        /// <summary>
        /// CreditAmount and DebitAmount are separate non-nullable decimals, so a missing value is
        /// stored as 0 rather than null.
        /// </summary>
        [DataMember]
        public decimal CreditAmount { get; set; }
        [DataMember]
        public decimal DebitAmount { get; set; }
        /// <summary>
        /// DepositDate, Sequence and Year are strings, unlike TransactionDate, so any ordering by
        /// Sequence is textual, for example "10" sorts before "9".
        /// </summary>
        [DataMember]
        public string DepositDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FunctionCode { get; set; }
        [DataMember]
        public int OwnerKey { get; set; }
        [DataMember]
        public string PrepaidAccountCode { get; set; }
        [DataMember]
        public string RecordCodeName { get; set; }
        [DataMember]
        public string Sequence { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        /// <summary>
        /// Year is a string kept apart from TransactionDate, and nothing here keeps the two in
        /// agreement.
        /// </summary>
        [DataMember]
        public string Year { get; set; }
        [DataMember]
        public DateTime? ModifiedDate { get; set; }
        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public int CreatedBy { get; set; }

        /// <summary>
        /// The static constructor runs once before first use, so the type is registered with
        /// RecordMapper before the reader constructor calls ReadObject.
        /// </summary>
        static ipTopsAccountTransactionList()
        {
            RecordMapper.Register(typeof(ipTopsAccountTransactionList), typeof(SqlField));
        }
        /// <summary>
        /// Fills this instance from the current row of the reader; the reader must already be
        /// positioned on a row.
        /// </summary>
        public ipTopsAccountTransactionList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
        public ipTopsAccountTransactionList()
        {
        }
    }
}
