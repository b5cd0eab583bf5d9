/*
 * Holds one association row: firm and association keys, a nullable management-software code, a
 * name and a bank association id, each marked both for data-contract serialization and for
 * RecordMapper with SqlField. The static constructor registers the type with RecordMapper before
 * any instance exists, so the reader constructor can then fill the new object from the reader's
 * current row. The parameterless constructor leaves every property at its default.
 */
using IntegrationCommon.Common;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipAssociation
    {
        [DataMember, SqlField]
        public int FirmId { get; set; }
        [DataMember, SqlField]
        public int AssociationId { get; set; }
        [DataMember, SqlField]        
        public int? MgmtSoftwareId { get; set; }
        [DataMember, SqlField]
        public string Name { get; set; }
        [DataMember, SqlField]
        public string BankAssociationId { get; set; }

        /// <summary>
        /// Turns the numeric MgmtSoftwareId into the enum. Codes 1 to 10 each have a case, and a
        /// null or unlisted code falls to Other, the same result as code 6.
        /// </summary>
        public MgmtSoftwareType MgmtSoftware
        {
            get {
                switch (this.MgmtSoftwareId)
                {
                    case 1:
                        return MgmtSoftwareType.C3;
                    case 2:
                        return MgmtSoftwareType.Jenark;
                    case 3:
                        return MgmtSoftwareType.Avgar;
                    case 4:
                        return MgmtSoftwareType.Tops;
                    case 5:
                        return MgmtSoftwareType.Yardi;
                    case 6:
                        return MgmtSoftwareType.Other;
                    case 7:
                        return MgmtSoftwareType.QuickBooks;
                    case 8:
                        return MgmtSoftwareType.Peachtree;
                    case 9:
                        return MgmtSoftwareType.zalleDor;
                    case 10:
                        return MgmtSoftwareType.Vms;
                    default:
                        return MgmtSoftwareType.Other;
                }
            }            
        }

        public ipAssociation()
        {
        }

        static ipAssociation()
        {
            RecordMapper.Register(typeof(ipAssociation), typeof(SqlField));
        }

        public ipAssociation(System.Data.SqlClient.SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }

    }
}
