/*
 * Carries one account's portal view: association, addresses, balances, last payment, display
 * flags, download and import dates, account and file numbers, and community and member ids. Stored
 * fields carry SqlField and are filled from the reader's current row once the static constructor
 * has registered the type. Three string properties, marked DataMember only, give the nullable
 * dates as text for the data contract.
 */
using IntegrationCommon.Common;
using System;
using System.Runtime.Serialization;


namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipRelatedAccountInfo
    {
        [DataMember, SqlField]
        public int AccountId { get; set; }
        [DataMember, SqlField]
        public int AssociationId { get; set; }
        [DataMember, SqlField]
        public string AssociationName { get; set; }
        [DataMember, SqlField]
        public string Address { get; set; }
        [DataMember, SqlField]
        public string MailingAddress { get; set; }
        [DataMember, SqlField]
        public decimal? Balance { get; set; }
        [DataMember, SqlField]
        public decimal? CurrentBalanceToday { get; set; }
        [DataMember, SqlField]
        public DateTime? LastPaymentDate { get; set; }
        [DataMember, SqlField]
        public decimal LastPaymentAmount { get; set; }
        [DataMember, SqlField]
        public string DelinquencyStatus { get; set; }
        [DataMember, SqlField]
        public bool isShowDelinquencyStatus { get; set; }
        [DataMember, SqlField]
        public bool isShowAccountLedger { get; set; }        
        [DataMember, SqlField]
        public bool isShowOnlinePayment { get; set; }
        [DataMember]
        public string LastPaymentDateString 
        {
            get
            {
                // Gives two-digit month, two-digit day and four-digit year, with the current
                // culture's date separator in place of each slash, or null when no date is set.
                return LastPaymentDate.HasValue ? LastPaymentDate.Value.ToString("MM/dd/yyyy") : null;
            }
            // The empty setter gives the serializer something to call; any value it passes is
            // dropped, so the text always follows LastPaymentDate.
            private set { }
        }

        [DataMember, SqlField]        
        public bool isShowPMDownloadDate { get; set; }
        
        [DataMember, SqlField]        
        public DateTime? PMDownloadDate { get; set; }
        [DataMember]
        public string PMDownloadDateString 
        {
            get
            {
                // Same format and null rule as LastPaymentDateString, applied to PMDownloadDate.
                return PMDownloadDate.HasValue ? PMDownloadDate.Value.ToString("MM/dd/yyyy") : null;
            }
            private set { }
        }

        [DataMember, SqlField]
        public string AccountNumber { get; set; }

        [DataMember, SqlField]
        public DateTime? LastImportDate { get; set; }

        [DataMember]
        public string LastImportDateString
        {
            get
            {
                // Same format and null rule again, applied to LastImportDate.
                return LastImportDate.HasValue ? LastImportDate.Value.ToString("MM/dd/yyyy") : null;
            }
            private set { }
        }
                
        [DataMember, SqlField]
        public string FirmFileNo { get; set; }

        [DataMember, SqlField]
        public string PortalLedgerList { get; set; }

        [DataMember, SqlField]
        public int CommunityId { get; set; }

        [DataMember, SqlField]
        public int MemberId { get; set; }

        public ipRelatedAccountInfo()
        {
        }

        static ipRelatedAccountInfo()
        {
            RecordMapper.Register(typeof(ipRelatedAccountInfo), typeof(SqlField));
        }

        public ipRelatedAccountInfo(System.Data.SqlClient.SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }


    }
}
