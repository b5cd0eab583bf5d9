/*
 * Describes one account transaction row from a management system, with a string account id, firm
 * id, transaction date, description and memo, separate debit and credit amounts, post code,
 * source, void marker and creation audit data. It can be built empty or filled from a
 * SqlDataReader through RecordMapper.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipVmsAccountTransactionList
    {
        [DataMember]
        public int VmsAccountTransactionId { get; set; }
        [DataMember]
        public string PMAccountId { get; set; }
        [DataMember]
        public int FirmId { get; set; }
        /// <summary>
        /// trx_date is non-nullable, so an unset date stays at DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime trx_date { get; set; }
        [DataMember]
        public string trx_desc { get; set; }
        [DataMember]
        public string trx_memo { get; set; }
        /// <summary>
        /// Debit and credit are separate non-nullable decimals; a side with no value reads as 0.
        /// </summary>
        [DataMember]
        public decimal trx_debit { get; set; }
        [DataMember]
        public decimal trx_credit { get; set; }
        [DataMember]
        public string trx_postcode { get; set; }
        [DataMember]
        public string trx_source { get; set; }
        /// <summary>
        /// trx_void is a string rather than a bool, so any void check must compare text.
        /// </summary>
        [DataMember]
        public string trx_void { get; set; }
        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public int CreatedBy { get; set; }

        /// <summary>
        /// The static constructor runs once before first use, so registration precedes any
        /// ReadObject call from the reader constructor.
        /// </summary>
        static ipVmsAccountTransactionList()
        {
            RecordMapper.Register(typeof(ipVmsAccountTransactionList), typeof(SqlField));
        }
        public ipVmsAccountTransactionList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
        public ipVmsAccountTransactionList()
        {
        }
    }
}
