/*
 * Holds one external transaction row, filled from a SqlDataReader through RecordMapper and exposed
 * to data-contract serialization. The static constructor registers the type with RecordMapper
 * before any instance reads a row.
 */
using System;
using System.Data.SqlClient;

using IntegrationCommon.Common;

using System.Runtime.Serialization;
using Newtonsoft.Json;


namespace IntegrationCommon.Classes
{
  [DataContract]
  public class ipExternalTransaction
  {
    [DataMember]
    [SqlField]
    public int ExternalTransactionId { get; set; }
    [DataMember]
    [SqlField]
    public int AssociationId { get; set; }
    [DataMember]
    [SqlField]
    public string AccountNumber { get; set; }
    [DataMember]
    [SqlField]
    public string TransactionId { get; set; }
    [DataMember]
    [SqlField]
    public int BankId { get; set; }
    [DataMember]
    [SqlField]
    public string CheckNumber { get; set; }
    [DataMember]
    [SqlField]
    public DateTime? PostedDate { get; set; }
    [DataMember]
    [SqlField]
    public decimal Amount { get; set; }
    [DataMember]
    [SqlField]
    public string AdditionalInfo1 { get; set; }

    /// <summary>
    /// Computed from BankId on every read and not marked DataMember, so data-contract serialization
    /// leaves it out.
    /// </summary>
    public ipBank Bank
    {
      get
      {
        return (ipBank)this.BankId;
      }
    }

    [DataMember]
    [SqlField]
    public string CheckFileName { get; set; }

    [DataMember]
    [SqlField]
    public DateTime TransDate { get; set; }

    /// <summary>
    /// The runtime runs this before the first instance is built, so the registration is in place
    /// before the reader constructor calls ReadObject.
    /// </summary>
    static ipExternalTransaction()
    {
      RecordMapper.Register(typeof(ipExternalTransaction), typeof(SqlField));
    }

    public ipExternalTransaction()
    {
    }

    public ipExternalTransaction(SqlDataReader reader)
    {
      RecordMapper.ReadObject(this, reader);
    }

  }
}
