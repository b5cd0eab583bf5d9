/*
 * Gathers what an account view shows for one account: addresses, balances, last payment,
 * delinquency status, display switches, download and import dates, and ids of a linked WeldeRel
 * law firm, association, account and matter. A second block repeats most of these for a related
 * account, with combined totals. Stored values come from a SqlDataReader through RecordMapper. The
 * ...DateString properties are computed from the nullable dates and serialized beside them.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
	[DataContract]
	public class ipAccountInfo
	{
		[DataMember]
		[SqlField]
		public int AccountId { get; set; }
		[DataMember]
		[SqlField]
		public string Address { get; set; }
		[DataMember]
		[SqlField]
		public string MailingAddress { get; set; }
		[DataMember]
		[SqlField]
		public decimal? Balance { get; set; }
		[DataMember]
		[SqlField]
		public decimal? CurrentBalanceToday { get; set; }
		[DataMember]
		[SqlField]
		public DateTime? LastPaymentDate { get; set; }
		[DataMember]
		[SqlField]
		public decimal LastPaymentAmount { get; set; }
		[DataMember]
		[SqlField]
		public string DelinquencyStatus { get; set; }
		[DataMember]
		[SqlField]
		public bool isShowDelinquencyStatus { get; set; }
		[DataMember]
		[SqlField]
		public bool isShowAccountLedger { get; set; }
		[DataMember]
		[SqlField]
		public bool isShowOnlinePayment { get; set; }
		/// <summary>
		/// Computed from LastPaymentDate and carries no SqlField, unlike the stored fields. A null
		/// date gives null, and a date of 5 March gives 03/05/ followed by the year. The / in the
		/// format is the current culture's date separator, so output can differ between cultures.
		/// </summary>
		[DataMember]
		public string LastPaymentDateString
		{
			get { return LastPaymentDate == null ? null : ((DateTime)LastPaymentDate).ToString("MM/dd/yyyy"); }
			// An empty private setter lets the serializer treat this DataMember as writable. Any
			// value it receives on deserialization is discarded, and the getter still derives from
			// the date.
			private set { }
		}
		[DataMember]
		[SqlField]
		public bool isShowPMDownloadDate { get; set; }
		[DataMember]
		[SqlField]
		public DateTime? PMDownloadDate { get; set; }
		[DataMember]
		public string PMDownloadDateString
		{
			// Same null handling and MM/dd/yyyy format as LastPaymentDateString, taken from
			// PMDownloadDate.
			get { return PMDownloadDate == null ? null : ((DateTime)PMDownloadDate).ToString("MM/dd/yyyy"); }
			private set { }
		}
		[DataMember]
		[SqlField]
		public string AccountNumber { get; set; }
		[DataMember]
		[SqlField]
		public int? WeldeRelLawFirmId { get; set; }
		[DataMember]
		[SqlField]
		public int? WeldeRelAssociationId { get; set; }
		[DataMember]
		[SqlField]
		public int? WeldeRelAccountId { get; set; }
		[DataMember]
		[SqlField]
		public int? WeldeRelMatterId { get; set; }
		[DataMember]
		[SqlField]
		public DateTime? LastImportDate { get; set; }
		[DataMember]
		public string LastImportDateString
		{
			get { return LastImportDate == null ? null : ((DateTime)LastImportDate).ToString("MM/dd/yyyy"); }
			private set { }
		}
		[DataMember]
		[SqlField]
		public string FirmFileNo { get; set; }
		[DataMember]
		[SqlField]
		public string PortalLedgerList { get; set; }

		/// <summary>
		/// From here the Related fields mirror the account fields above for a second account.
		/// RelatedLastPaymentAmount, like LastPaymentAmount, is a non-nullable decimal while the
		/// balances are nullable.
		/// </summary>
		[DataMember]
		[SqlField]
		public int RelatedAssociationId { get; set; }
		[DataMember]
		[SqlField]
		public int RelatedAccountId { get; set; }
		[DataMember]
		[SqlField]
		public string RelatedAddress { get; set; }
		[DataMember]
		[SqlField]
		public string RelatedMailingAddress { get; set; }
		[DataMember]
		[SqlField]
		public decimal? RelatedBalance { get; set; }
		[DataMember]
		[SqlField]
		public decimal? RelatedCurrentBalanceToday { get; set; }
		[DataMember]
		[SqlField]
		public DateTime? RelatedLastPaymentDate { get; set; }
		[DataMember]
		[SqlField]
		public decimal RelatedLastPaymentAmount { get; set; }
		/// <summary>
		/// Combined totals are read as stored values; nothing in this class adds the two balances.
		/// </summary>
		[DataMember]
		[SqlField]
		public decimal? CombinedTotalBalance { get; set; }
		[DataMember]
		[SqlField]
		public decimal? CombinedTotalBalanceToday { get; set; }
		[DataMember]
		[SqlField]
		public string RelatedDelinquencyStatus { get; set; }
		[DataMember]
		[SqlField]
		public bool RelatedisShowDelinquencyStatus { get; set; }
		[DataMember]
		[SqlField]
		public bool RelatedisShowAccountLedger { get; set; }
		[DataMember]
		[SqlField]
		public bool RelatedisShowOnlinePayment { get; set; }
		[DataMember]
		public string RelatedLastPaymentDateString
		{
			get { return RelatedLastPaymentDate == null ? null : ((DateTime)RelatedLastPaymentDate).ToString("MM/dd/yyyy"); }
			private set { }
		}
		[DataMember]
		[SqlField]
		public bool RelatedisShowPMDownloadDate { get; set; }
		[DataMember]
		[SqlField]
		public DateTime? RelatedPMDownloadDate { get; set; }
		[DataMember]
		public string RelatedPMDownloadDateString
		{
			get { return RelatedPMDownloadDate == null ? null : ((DateTime)RelatedPMDownloadDate).ToString("MM/dd/yyyy"); }
			private set { }
		}
		[DataMember]
		[SqlField]
		public string RelatedAccountNumber { get; set; }
		[DataMember]
		[SqlField]
		public bool isShowFutureTransactions { get; set; }

		/// <summary>
		/// Registers the type before any instance exists, which ReadObject in the reader
		/// constructor relies on.
		/// </summary>
		static ipAccountInfo()
		{
			// Definition of SQL fields
			RecordMapper.Register(typeof(ipAccountInfo), typeof(SqlField));
		}

		public ipAccountInfo()
		{
		}
		public ipAccountInfo(SqlDataReader reader)
		{
			RecordMapper.ReadObject(this, reader);
		}
	}
}
