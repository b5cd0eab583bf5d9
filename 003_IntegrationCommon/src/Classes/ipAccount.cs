/*
 * Holds one account row (account, association, law firm and community ids, a search id and an
 * address), filled from a SqlDataReader through RecordMapper and serialized as a data contract.
 */
using IntegrationCommon.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
	[DataContract]
	public class ipAccount
	{
		[DataMember]
		[SqlField]
		public int AccountId { get; set; }
		[DataMember]
		[SqlField]
		public int AssociationId { get; set; }
		[DataMember]
		[SqlField]
		public int LawFirmId { get; set; }
		[DataMember]
		[SqlField]
		public int CommunityId { get; set; }
		[DataMember]
		[SqlField]
		public int AccountIdSearch { get; set; }
		[DataMember]
		[SqlField]
		public string Address { get; set; }

		/// <summary>
		/// Runs once before any constructor, so the type is already registered when the reader
		/// constructor calls ReadObject.
		/// </summary>
		static ipAccount()
		{
			// Definition of SQL fields
			RecordMapper.Register(typeof(ipAccount), typeof(SqlField));
		}

		public ipAccount()
		{
		}
		public ipAccount(SqlDataReader reader)
		{
			RecordMapper.ReadObject(this, reader);
		}
	}
}
