/*
 * Holds one import record (import id, firm, management software id and a free-form Params string),
 * either built empty or filled from a SqlDataReader through RecordMapper, and exposed as a data
 * contract.
 */
using IntegrationCommon.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipImportList
    {
        [DataMember, SqlField]
        public int ImportId { get; set; }
        [DataMember, SqlField]
        public int FirmId { get; set; }
        [DataMember, SqlField]
        public int MgmtSoftwareId { get; set; }
        [DataMember, SqlField]
        public string Params { get; set; }

        /// <summary>
        /// A static constructor runs once, before the first instance is created, so the type is
        /// registered with RecordMapper before any reader constructor calls ReadObject.
        /// </summary>
        static ipImportList()
        {
            RecordMapper.Register(typeof(ipImportList), typeof(SqlField));
        }
        public ipImportList()
        {
        }
        public ipImportList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
