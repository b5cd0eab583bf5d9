using IntegrationCommon.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    /// <summary>
    /// Maps one source field name to one zalleDor field name. The type has no parameterless
    /// constructor, so it can only be built from a reader.
    /// </summary>
    [DataContract]
    public class ipIntegrationMappingList
    {
        [DataMember, SqlField]
        public int IntegrationMappingId { get; set; }
        [DataMember, SqlField]
        public string SourceFieldName { get; set; }
        [DataMember, SqlField]
        public string zalleDorFieldName { get; set; }

        /// <summary>
        /// Registration must happen before ReadObject, and the static constructor runs before the
        /// reader constructor body.
        /// </summary>
        static ipIntegrationMappingList()
        {
            RecordMapper.Register(typeof(ipIntegrationMappingList), typeof(SqlField));
        }
        public ipIntegrationMappingList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
