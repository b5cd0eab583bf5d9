/*
 * The static constructor registers the type with RecordMapper once per application domain, before
 * the reader constructor fills a new instance from the current row. The parameterless constructor
 * leaves ids at 0 and strings null, for callers that set the properties themselves.
 */
using IntegrationCommon.Common;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    /// <summary>
    /// Pairs a zalleDor firm and association with an WeldeRel law firm and association, filled from a
    /// reader by SqlField properties.
    /// </summary>
    [DataContract]
    public class ipzalleDorAssociationWeldeRelAssociation
    {
        [DataMember, SqlField]
        public int zalleDorFirmId { get; set; }
        [DataMember, SqlField]
        public int zalleDorAssociationId { get; set; }
        [DataMember, SqlField]
        public int WeldeRelLawFirmId { get; set; }
        [DataMember, SqlField]
        public int WeldeRelAssociationId { get; set; }
        [DataMember, SqlField]
        public string WeldeRelAssociationTitle { get; set; }
        [DataMember, SqlField]
        public string WeldeRelAssociationAuthCode { get; set; }

        public ipzalleDorAssociationWeldeRelAssociation()
        {
        }

        static ipzalleDorAssociationWeldeRelAssociation()
        {
            RecordMapper.Register(typeof(ipzalleDorAssociationWeldeRelAssociation), typeof(SqlField));
        }

        /// <summary>
        /// Like the other reader constructors, it is meant to be called while the reader is
        /// positioned on a row.
        /// </summary>
        public ipzalleDorAssociationWeldeRelAssociation(System.Data.SqlClient.SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }

    }
}
