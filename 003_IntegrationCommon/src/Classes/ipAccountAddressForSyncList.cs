/*
 * Carries one account address row for a sync list: account and customer identity, postal address,
 * emails, phones and fax, the update-source strings, a realm id with an access token and secret,
 * and country codes. Instances are filled from a SqlDataReader via RecordMapper after the static
 * constructor registers the type, and every property is a DataMember.
 */
using IntegrationCommon.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
	[DataContract]
	public class ipAccountAddressForSyncList
	{
		[DataMember]
		[SqlField]
		public int AddressId { get; set; }
		[DataMember]
		[SqlField]
		public int AssociationId { get; set; }
		[DataMember]
		[SqlField]
		public string CompanyId { get; set; }
		[DataMember]
		[SqlField]
		public int AccountId { get; set; }
		[DataMember]
		[SqlField]
		public string CustomerId { get; set; }
		[DataMember]
		[SqlField]
		public string AccountName { get; set; }
		[DataMember]
		[SqlField]
		public string AddressName { get; set; }
		[DataMember]
		[SqlField]
		public string Address1 { get; set; }
		[DataMember]
		[SqlField]
		public string Address2 { get; set; }
		[DataMember]
		[SqlField]
		public string AddressCareOf { get; set; }
		[DataMember]
		[SqlField]
		public string City { get; set; }
		[DataMember]
		[SqlField]
		public string State { get; set; }
		[DataMember]
		[SqlField]
		public string CountryName { get; set; }
		[DataMember]
		[SqlField]
		public string PostalCode { get; set; }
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
		[DataMember]
		[SqlField]
		public string UpdateSourceAddress { get; set; }
		[DataMember]
		[SqlField]
		public string UpdateSourceEmail { get; set; }
		[DataMember]
		[SqlField]
		public string UpdateSourceName { get; set; }
		[DataMember]
		[SqlField]
		public string UpdateSourcePhone { get; set; }
		[DataMember]
		[SqlField]
		public string RealmId { get; set; }
		/// <summary>
		/// The token and its secret are DataMembers like every other property here, so they are
		/// part of every serialized instance.
		/// </summary>
		[DataMember]
		[SqlField]
		public string AccessToken { get; set; }
		[DataMember]
		[SqlField]
		public string AccessTokenSecret { get; set; }
		[DataMember]
		[SqlField]
		public string CountryId { get; set; }
		[DataMember]
		[SqlField]
		public string ISOALPHA3 { get; set; }

		/// <summary>
		/// A static constructor runs before the first instance is built, so this registration is in
		/// place when the reader constructor calls ReadObject.
		/// </summary>
		static ipAccountAddressForSyncList()
		{
			// Definition of SQL fields
			RecordMapper.Register(typeof(ipAccountAddressForSyncList), typeof(SqlField));
		}

		public ipAccountAddressForSyncList()
		{
		}
		/// <summary>
		/// Takes its values from the reader through RecordMapper. The constructor itself does not
		/// dispose the reader.
		/// </summary>
		public ipAccountAddressForSyncList(SqlDataReader reader)
		{
			RecordMapper.ReadObject(this, reader);
		}
	}
}
