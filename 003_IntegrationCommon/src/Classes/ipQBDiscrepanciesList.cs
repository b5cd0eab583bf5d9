/*
 * Holds a discrepancy row of association id, a string customer id and a full name, filled from a
 * SqlDataReader through RecordMapper or built empty for serialization.
 */
using IntegrationCommon.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipQBDiscrepanciesList
    {
        [DataMember, SqlField]
        public int AssociationId { get; set; }
        [DataMember, SqlField]
        public string CustomerId { get; set; }
        [DataMember, SqlField]
        public string FullName { get; set; }
        
        public ipQBDiscrepanciesList()
        {
        }
        /// <summary>
        /// Runs once before first use, registering the type ahead of any reader-based construction.
        /// </summary>
        static ipQBDiscrepanciesList()
        {
            RecordMapper.Register(typeof(ipQBDiscrepanciesList), typeof(SqlField));
        }
        public ipQBDiscrepanciesList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
