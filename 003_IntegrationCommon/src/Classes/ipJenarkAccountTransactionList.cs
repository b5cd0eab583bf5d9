/*
 * Describes one account transaction row for a firm, with string ids from the management system, a
 * nullable transaction date, a decimal amount, extra fields and creation audit data. It can be
 * built empty or filled from a SqlDataReader through RecordMapper, and it is exposed as a data
 * contract.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    /// <summary>
    /// Unlike several sibling types, these properties carry DataMember only, with no SqlField
    /// attribute.
    /// </summary>
    [DataContract]
    public class ipJenarkAccountTransactionList
    {
        [DataMember]
        public int JenarkAccountTransactionId { get; set; }
        [DataMember]
        public string PMAccountId { get; set; }
        [DataMember]
        public int FirmId { get; set; }
        [DataMember]
        public string PMTransId { get; set; }
        /// <summary>
        /// TransDate is nullable while CreateDate is not; an unset CreateDate stays at
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? TransDate { get; set; }
        [DataMember]
        public string TransType { get; set; }
        [DataMember]
        public string TransDescription { get; set; }
        [DataMember]
        public string TransDescription2 { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string AdditionalField1 { get; set; }
        [DataMember]
        public string AdditionalField2 { get; set; }
        [DataMember]
        public decimal? AdditionalField3 { get; set; }
        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public int CreatedBy { get; set; }

        /// <summary>
        /// The static constructor runs once before first use, so registration precedes any
        /// ReadObject call made by the reader constructor.
        /// </summary>
        static ipJenarkAccountTransactionList()
        {
            RecordMapper.Register(typeof(ipJenarkAccountTransactionList), typeof(SqlField));
        }
        public ipJenarkAccountTransactionList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
        /// <summary>
        /// The parameterless constructor leaves every property at its default, for callers that
        /// fill the fields by hand.
        /// </summary>
        public ipJenarkAccountTransactionList()
        {
        }
    }
}
