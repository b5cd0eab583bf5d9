/*
 * Describes one ledger transaction line: amount, date, type and status, payment flag, check
 * details, customer id, firm and association ledger numbers and nullable WeldeRel link ids.
 * Instances are built empty or filled from a SqlDataReader through RecordMapper. Two members,
 * RunningBalance and TranDateString, carry no SqlField attribute and are not assigned anywhere in
 * this type, unlike the rest.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using IntegrationCommon.Common;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipTransactionList
    {
        /// <summary>
        /// RowNum is a plain int field of the row, kept apart from Id and TransactionId.
        /// </summary>
        [DataMember, SqlField]
        public int RowNum { get; set; }
        [DataMember, SqlField]
        public int Id { get; set; }
        [DataMember, SqlField]
        public string TransactionId { get; set; }
        [DataMember, SqlField]
        public decimal TranAmount { get; set; }
        [DataMember, SqlField]
        public DateTime TranDate { get; set; }
        [DataMember, SqlField]
        public string Reference { get; set; }
        [DataMember, SqlField]
        public string TranType { get; set; }
        [DataMember, SqlField]
        public string Description { get; set; }
        /// <summary>
        /// RunningBalance is not marked SqlField and nothing here computes it, so it stays 0 unless
        /// a caller sets it.
        /// </summary>
        [DataMember]
        public decimal RunningBalance { get; set; }
        /// <summary>
        /// The getter formats TranDate with a two-digit month, two-digit day and four-digit year;
        /// "/" in a custom format is the current culture's date separator, so output depends on
        /// culture. The empty private setter lets DataContractSerializer deserialize the member
        /// while any incoming value is discarded.
        /// </summary>
        [DataMember]
        public string TranDateString { get { return TranDate.ToString("MM/dd/yyyy"); } private set { } }
        /// <summary>
        /// isPayment is a non-nullable bool, so a row that never sets it counts as not a payment.
        /// </summary>
        [DataMember, SqlField]
        public bool isPayment { get; set; }
        /// <summary>
        /// The nullable WeldeRel ids stay null until the line is linked to a matter.
        /// </summary>
        [DataMember, SqlField]
        public int? WeldeRelLawFirmId { get; set; }
        [DataMember, SqlField]
        public int? WeldeRelAssociationId { get; set; }
        [DataMember, SqlField]
        public int? WeldeRelAccountId { get; set; }
        [DataMember, SqlField]
        public int? WeldeRelMatterId { get; set; }
        [DataMember, SqlField]
        public string TranStatus { get; set; }
        [DataMember, SqlField]
        public string CustomerId { get; set; }
        /// <summary>
        /// ExternalPaymentId is nullable, so rows without an external payment keep null rather than
        /// 0.
        /// </summary>
        [DataMember, SqlField]
        public int? ExternalPaymentId { get; set; }
        [DataMember, SqlField]
        public string CheckNumber { get; set; }
        [DataMember, SqlField]
        public DateTime? CheckDate { get; set; }
        /// <summary>
        /// Firm and association ledgers each carry a nullable id plus name and number strings, so a
        /// row can hold ledger text with no id.
        /// </summary>
        [DataMember, SqlField]
        public int? FirmLedgerNumId { get; set; }
        [DataMember, SqlField]
        public string FirmLedgerName { get; set; }
        [DataMember, SqlField]
        public string FirmLedgerNum { get; set; }
        [DataMember, SqlField]
        public int? AssociationLedgerNumId { get; set; }
        [DataMember, SqlField]
        public string AssociationLedgerName { get; set; }
        [DataMember, SqlField]
        public string AssociationLedgerNum { get; set; }

        static ipTransactionList()
        {
            RecordMapper.Register(typeof(ipTransactionList), typeof(SqlField));
        }
        public ipTransactionList()
        {
        }
        public ipTransactionList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
