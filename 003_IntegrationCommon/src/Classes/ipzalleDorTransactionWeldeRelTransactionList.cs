using System;
using System.Data.SqlClient;
using IntegrationCommon.Common;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    /// <summary>
    /// Links a zalleDor transaction to an WeldeRel law firm, association, account and matter. The
    /// zalleDor side ids are nullable because an WeldeRel row may not yet be matched.
    /// </summary>
    [DataContract]
    public class ipzalleDorTransactionWeldeRelTransactionList
    {
        [DataMember, SqlField]
        public int? zalleDorFirmId { get; set; }
        [DataMember, SqlField]
        public int? zalleDorAssociationId { get; set; }
        [DataMember, SqlField]
        public int? zalleDorAccountId { get; set; }
        [DataMember, SqlField]
        public int WeldeRelLawFirmId { get; set; }
        [DataMember, SqlField]
        public int WeldeRelAssociationId { get; set; }
        [DataMember, SqlField]
        public int WeldeRelAccountId { get; set; }
        [DataMember, SqlField]
        public int WeldeRelMatterId { get; set; }
        [DataMember, SqlField]
        public int zalleDorTransactionId { get; set; }
        /// <summary>
        /// Both WeldeRel import ids stay null until the transaction has been sent across.
        /// </summary>
        [DataMember, SqlField]
        public int? WeldeRelImportTransDetailId { get; set; }
        [DataMember, SqlField]
        public int? WeldeRelTransactionId { get; set; }
        [DataMember, SqlField]
        public DateTime TransDate { get; set; }
        [DataMember, SqlField]
        public string CheckNumber { get; set; }
        [DataMember, SqlField]
        public string LongDesc { get; set; }
        [DataMember, SqlField]
        public DateTime? CheckDate { get; set; }
        /// <summary>
        /// Original amounts are kept beside each other, so the part already paid equals
        /// TransAmountOriginal minus OpenAmountOriginal. For example 500.00 minus 120.00 gives
        /// 380.00.
        /// </summary>
        [DataMember, SqlField]
        public decimal TransAmountOriginal { get; set; }
        [DataMember, SqlField]
        public decimal OpenAmountOriginal { get; set; }
        [DataMember, SqlField]
        public string TransType { get; set; }

        /// <summary>
        /// The type has no parameterless constructor, so it is only built from a reader after this
        /// registration.
        /// </summary>
        static ipzalleDorTransactionWeldeRelTransactionList()
        {
            RecordMapper.Register(typeof(ipzalleDorTransactionWeldeRelTransactionList), typeof(SqlField));
        }
        public ipzalleDorTransactionWeldeRelTransactionList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
