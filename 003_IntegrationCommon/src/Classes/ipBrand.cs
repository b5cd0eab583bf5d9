/*
 * Holds one brand row as read by ipBrandDB.GetBrand: id, title, software code, auth code and
 * further settings, filled from the reader's current row through RecordMapper once the static
 * constructor has registered the type. TokenId is the only property without the SqlField mark.
 */
using IntegrationCommon.Common;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    public class ipBrand
    {
        [DataMember, SqlField]        
        public int BrandId { get; set; }
        [DataMember, SqlField]        
        public string Title { get; set; }
        [DataMember, SqlField]        
        public int PMSoftwareId { get; set; }
        [DataMember]        
        public string TokenId { get; set; }
        [DataMember, SqlField]        
        public string AuthCode { get; set; }
        [DataMember, SqlField]        
        public string PMWSDL { get; set; }
        
        /// <summary>
        /// Uses its own numbering, not the one in ipAssociation.MgmtSoftware: here 3 gives Tops, 4
        /// and 5 give Other, and 8 has no case, so it falls to Other like any other unlisted value.
        /// </summary>
        public MgmtSoftwareType MgmtSoftware
        {
            get
            {
                switch (this.PMSoftwareId)
                {
                    case 1:
                        return MgmtSoftwareType.C3;
                    case 2:
                        return MgmtSoftwareType.Jenark;
                    case 3:
                        return MgmtSoftwareType.Tops;
                    case 4:
                        return MgmtSoftwareType.Other;
                    case 5:
                        return MgmtSoftwareType.Other;
                    case 6:
                        return MgmtSoftwareType.QuickBooks;
                    case 7:
                        return MgmtSoftwareType.Peachtree;
                    case 9:
                        return MgmtSoftwareType.zalleDor;
                    default:
                        return MgmtSoftwareType.Other;
                }
            }
        }
        
        [DataMember, SqlField]
        public string ShowFutureTransactions { get; set; }

        static ipBrand()
        {
            RecordMapper.Register(typeof(ipBrand), typeof(SqlField));
        }

        public ipBrand()
        {
            
        }

        public ipBrand(System.Data.SqlClient.SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
        
    }
}
