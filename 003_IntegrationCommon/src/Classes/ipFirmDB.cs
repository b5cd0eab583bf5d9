/*
 * Loads one firm's settings from the integration database by firm id and auth code, building an
 * ipFirm from the row that the dbo.ip_GetFirm stored procedure returns.
 */
using IntegrationCommon.Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace IntegrationCommon.Classes
{
    public class ipFirmDB
    {
        public static int RowCnt;

        public static ipFirm GetFirm(int FirmId, string AuthCode)
        {
            RowCnt = 0;
            ipFirm result = null;
            using (SqlConnection dbConnection = new SqlConnection(SQL.IntegrationDB))
            {
                try
                {
                    var dbCommand = new SqlCommand("dbo.ip_GetFirm", dbConnection);
                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbCommand.Parameters.AddWithValue("@FirmId", FirmId);
                    // Whitespace around the code is trimmed. A null code throws here, inside the
                    // try, and comes out rewrapped.
                    dbCommand.Parameters.AddWithValue("@AuthCode", AuthCode.Trim());

                    dbConnection.Open();
                    SqlDataReader dataReader = dbCommand.ExecuteReader();
                    if (dataReader != null && (!dataReader.IsClosed))
                    {
                        // When several rows come back, the last one wins. When none come back, the
                        // method returns null.
                        while (dataReader.Read())
                            result = new ipFirm(dataReader);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
            return result;
        }
    }
}
