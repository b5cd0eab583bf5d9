/*
 * Holds an account overview row for a firm, keyed by a string PMAccountId, with balances, last
 * payment, owner building, unit and resident, addresses and display switches. It can only be built
 * from a SqlDataReader, whose values RecordMapper copies in.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
	[DataContract]
	public class ipJenarkAccountOverview
	{
		[DataMember]
		public int JenarkAccountOverviewId { get; set; }
		[DataMember]
		public int FirmId { get; set; }
		[DataMember]
		public string PMAccountId { get; set; }
		[DataMember]
		public decimal? Balance { get; set; }
		[DataMember]
		public decimal? CurrentBalanceToday { get; set; }
		[DataMember]
		public bool AllowOnlinePayment { get; set; }
		[DataMember]
		public DateTime? LastPaymentDate { get; set; }
		[DataMember]
		public decimal? LastPaymentAmount { get; set; }
		[DataMember]
		public DateTime CreateDate { get; set; }
		[DataMember]
		public int CreatedBy { get; set; }
		[DataMember]
		public string MailingAddress { get; set; }
		[DataMember]
		public string OwnerBuilding { get; set; }
		[DataMember]
		public string OwnerUnit { get; set; }
		[DataMember]
		public string OwnerResident { get; set; }
		[DataMember]
		public string AccountNumber { get; set; }
		[DataMember]
		public string UnitAddress { get; set; }
		[DataMember]
		public bool isShowAccountLedger { get; set; }
		 
		/// <summary>
		/// Runs before the reader constructor, registering the type for RecordMapper.
		/// </summary>
		static ipJenarkAccountOverview()
		{
			// Definition of SQL fields
			RecordMapper.Register(typeof(ipJenarkAccountOverview), typeof(SqlField));
		}

		/// <summary>
		/// This is the only constructor, so every instance comes from a reader row, and
		/// RecordMapper.ReadObject decides which properties get values.
		/// </summary>
		public ipJenarkAccountOverview(SqlDataReader reader)
		{
			RecordMapper.ReadObject(this, reader);
		}
	}
}
