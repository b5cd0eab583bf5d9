/*
 * Holds one firm-bank record with its identifiers, credential and key fields, last download date,
 * title and URL, filled from a SqlDataReader through RecordMapper.
 */
using System;
using System.Data.SqlClient;

using IntegrationCommon.Common;


namespace IntegrationCommon.Classes
{
  public class ipFirmBank
  {
    [SqlField]
    public int FirmBankId { get; set; }

    [SqlField]
    public int BankId { get; set; }

    [SqlField]
    public int FirmId { get; set; }

    #region User Creds
    [SqlField]
    public string UserId { get; set; }

    [SqlField]
    public string UserId2 { get; set; }

    [SqlField]
    public string UserName { get; set; }

    [SqlField]
    public string Password { get; set; }

    [SqlField]
    public string Password2 { get; set; }

    [SqlField]
    public string AppKey { get; set; }

    [SqlField]
    public string AuthKey { get; set; }

    [SqlField]
    public string Id { get; set; }

    [SqlField]
    public DateTime? LastDownloadDate { get; set; }

    #endregion

    [SqlField]
    public string Title { get; set; }

    [SqlField]
    public string Url { get; set; }

    static ipFirmBank()
    {
      RecordMapper.Register(typeof(ipFirmBank), typeof(SqlField));
    }

    /// <summary>
    /// This is the only constructor, so every instance comes from a reader row. The static
    /// constructor has already registered the type with RecordMapper by the time ReadObject runs.
    /// </summary>
    public ipFirmBank(SqlDataReader reader)
    {
      RecordMapper.ReadObject(this, reader);
    }

  }
}
