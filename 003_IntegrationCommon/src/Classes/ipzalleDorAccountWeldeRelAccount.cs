/*
 * Maps one zalleDor firm, association and account to the WeldeRel law firm, association, account
 * and matter ids, as a row read from a SqlDataReader via RecordMapper and serialized as a data
 * contract.
 */
using IntegrationCommon.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
	[DataContract]
	public class ipzalleDorAccountWeldeRelAccount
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
		/// These ids are non-nullable ints here, while ipAccountInfo holds the same WeldeRel ids as
		/// nullable, so an unset id is 0.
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

		static ipzalleDorAccountWeldeRelAccount()
		{
			// Definition of SQL fields
			RecordMapper.Register(typeof(ipzalleDorAccountWeldeRelAccount), typeof(SqlField));
		}

		public ipzalleDorAccountWeldeRelAccount()
		{
		}
		public ipzalleDorAccountWeldeRelAccount(SqlDataReader reader)
		{
			RecordMapper.ReadObject(this, reader);
		}
	}
}
