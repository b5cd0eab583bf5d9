/*
 * Holds one contact row that links an account on the zalleDor side to the matching account and
 * matter on the WeldeRel side. The row also carries the person's name parts, email addresses,
 * phone numbers, birth date, and legal or company names. As with the other reader-built records,
 * the static constructor registers the type with RecordMapper under the SqlField marker. The only
 * constructor fills the properties from a SqlDataReader's current row.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Web;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipzalleDorContactWeldeRelContactList
    {
        [DataMember]
        [SqlField]
        public int zalleDorFirmId { get; set; }

        [DataMember]
        [SqlField]
        public int zalleDorAssociationId { get; set; }

        [DataMember]
        [SqlField]
        public int zalleDorAccountId { get; set; }
        
        /// <summary>
        /// From here on the ids belong to the WeldeRel side, while the three above identify the
        /// same contact on the zalleDor side.
        /// </summary>
        [DataMember]
        [SqlField]
        public int WeldeRelLawFirmId { get; set; }

        [DataMember]
        [SqlField]
        public int WeldeRelAssociationId { get; set; }

        [DataMember]
        [SqlField]
        public int WeldeRelAccountId { get; set; }

        [DataMember]
        [SqlField]
        public int WeldeRelMatterId { get; set; }

        [DataMember]
        [SqlField]
        public int AddressId { get; set; }
        
        [DataMember]
        [SqlField]
        public string FirstName { get; set; }

        [DataMember]
        [SqlField]
        public string MiddleName { get; set; }

        [DataMember]
        [SqlField]
        public string Suffix { get; set; }

        [DataMember]
        [SqlField]
        public string LastName { get; set; }

        [DataMember]
        [SqlField]
        public string email1 { get; set; }

        [DataMember]
        [SqlField]
        public string email2 { get; set; }

        [DataMember]
        [SqlField]
        public string phone1 { get; set; }

        [DataMember]
        [SqlField]
        public string phone2 { get; set; }

        [DataMember]
        [SqlField]
        public string mobile { get; set; }

        [DataMember]
        [SqlField]
        public string fax { get; set; }

        /// <summary>
        /// Nullable, so a contact may have no birth date.
        /// </summary>
        [DataMember]
        [SqlField]
        public DateTime? birthdate { get; set; }

        [DataMember]
        [SqlField]
        public string LegalName { get; set; }

        [DataMember]
        [SqlField]
        public string CompanyName { get; set; }

        [DataMember]
        [SqlField]
        public string AKA { get; set; }

        [DataMember]
        [SqlField]
        public string LegalNameTitle { get; set; }

        static ipzalleDorContactWeldeRelContactList()
        {
            RecordMapper.Register(typeof(ipzalleDorContactWeldeRelContactList), typeof(IntegrationCommon.Common.SqlField));
        }

        /// <summary>
        /// This is the only constructor, so instances come solely from query rows; call it after
        /// Read has moved to a row.
        /// </summary>
        public ipzalleDorContactWeldeRelContactList(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
