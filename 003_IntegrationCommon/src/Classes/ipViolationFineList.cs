/*
 * Holds one row of the violation fine export list: the fine transaction's ids, date and amount,
 * the account it belongs to, and the company's RealmId and token pair read alongside it. Instances
 * are built only from a SqlDataReader, and RecordMapper fills the properties from the reader's
 * current row.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Web;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipViolationFineList
    {
        [DataMember]
        [SqlField]
        public int AccountTransId { get; set; }

        [DataMember]
        [SqlField]
        public int AssociationId { get; set; }

        [DataMember]
        [SqlField]
        public int AccountId { get; set; }

        [DataMember]
        [SqlField]
        public DateTime TransDate { get; set; }

        /// <summary>
        /// Decimal keeps money amounts exact, with no binary rounding.
        /// </summary>
        [DataMember]
        [SqlField]
        public decimal TransAmount { get; set; }

        [DataMember]
        [SqlField]
        public string CustomerId { get; set; }

        [DataMember]
        [SqlField]
        public string AccountName { get; set; }

        [DataMember]
        [SqlField]
        public int CompanyId { get; set; }

        [DataMember]
        [SqlField]
        public string CompanyTitle { get; set; }

        [DataMember]
        [SqlField]
        public string RealmId { get; set; }

        [DataMember]
        [SqlField]
        public string AccessToken { get; set; }

        [DataMember]
        [SqlField]
        public string AccessTokenSecret { get; set; }

        [DataMember]
        [SqlField]
        public string ExternalId { get; set; }

        [DataMember]
        [SqlField]
        public string LongDesc { get; set; }

        /// <summary>
        /// Registers the type against the SqlField marker once, before the first constructor call
        /// uses RecordMapper.ReadObject.
        /// </summary>
        static ipViolationFineList()
        {
            RecordMapper.Register(typeof(ipViolationFineList), typeof(IntegrationCommon.Common.SqlField));
        }

        /// <summary>
        /// The reader must already be positioned on a row by Read.
        /// </summary>
        public ipViolationFineList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
