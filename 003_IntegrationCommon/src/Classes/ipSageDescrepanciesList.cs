/*
 * Holds a discrepancy row made of an association id and a customer id, filled from a SqlDataReader
 * through RecordMapper or built empty.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipSageDescrepanciesList
    {
        [DataMember, SqlField]
        public int AssociationId { get; set; }
        /// <summary>
        /// CustomerId is a Guid here, unlike the string CustomerId on the QuickBooks discrepancy
        /// type, so the two rows cannot share a key type.
        /// </summary>
        [DataMember, SqlField]
        public Guid CustomerId { get; set; }
        
        public ipSageDescrepanciesList()
        {
        }
        static ipSageDescrepanciesList()
        {
            RecordMapper.Register(typeof(ipSageDescrepanciesList), typeof(SqlField));
        }
        public ipSageDescrepanciesList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
