/*
 * Holds an account overview row for a firm, keyed by an integer OwnerKey, with mailing and unit
 * addresses, balances, last payment, owner building, unit and resident, and display switches. Its
 * shape matches ipJenarkAccountOverview except for the id and key properties.
 */
using IntegrationCommon.Common;
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
	[DataContract]
	public class ipTopsAccountOverview
	{
		[DataMember]
		public int TopsAccountOverviewId { get; set; }
		[DataMember]
		public int FirmId { get; set; }
		[DataMember]
		public int OwnerKey { get; set; }
		[DataMember]
		public string MailingAddress { get; set; }
		[DataMember]
		public decimal? Balance { get; set; }
		[DataMember]
		public decimal? CurrentBalanceToday { get; set; }
		[DataMember]
		public bool AllowOnlinePayment { get; set; }
		[DataMember]
		public bool isShowAccountLedger { get; set; }
		[DataMember]
		public DateTime? LastPaymentDate { get; set; }
		[DataMember]
		public decimal? LastPaymentAmount { get; set; }
		[DataMember]
		public string OwnerBuilding { get; set; }
		[DataMember]
		public string OwnerUnit { get; set; }
		[DataMember]
		public string OwnerResident { get; set; }
		/// <summary>
		/// CreateDate is a non-nullable DateTime, so it holds DateTime.MinValue unless a value is
		/// set.
		/// </summary>
		[DataMember]
		public DateTime CreateDate { get; set; }
		[DataMember]
		public int CreatedBy { get; set; }
		[DataMember]
		public string AccountNumber { get; set; }
		[DataMember]
		public string UnitAddress { get; set; }

		/// <summary>
		/// Registers the type before the reader constructor, which is the only constructor, calls
		/// ReadObject.
		/// </summary>
		static ipTopsAccountOverview()
		{
			// Definition of SQL fields
			RecordMapper.Register(typeof(ipTopsAccountOverview), typeof(SqlField));
		}

		public ipTopsAccountOverview(SqlDataReader reader)
		{
			RecordMapper.ReadObject(this, reader);
		}
	}
}
