/*
 * Looks up one brand by id and auth code through the ip_GetBrand stored procedure, on a connection
 * that the using block closes on return, and rethrows any failure as a new Exception with the
 * original as its inner exception.
 */
using IntegrationCommon.Common;
using System;

namespace IntegrationCommon.Classes
{
    public class ipBrandDB
    {
        public static int RowCnt;

        /// <summary>
        /// Return single Brand record based on BrandId and AuthCode
        /// </summary>
        /// <returns>Instance of ipBrand or Null</returns>
        public static ipBrand GetBrand(int BrandId, string AuthCode)
        {
            RowCnt = 0;
            ipBrand currentBrand = null;
            using (System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection(SQL.IntegrationDB))
            {
                try
                {
                    System.Data.SqlClient.SqlCommand sqlComm = new System.Data.SqlClient.SqlCommand("dbo.ip_GetBrand", sqlConn);
                    sqlComm.CommandType = System.Data.CommandType.StoredProcedure;
                    sqlComm.Parameters.AddWithValue("@BrandId", BrandId);
                    // The auth code is trimmed before it is sent, so surrounding spaces do not
                    // change the match; a null AuthCode throws here and is rewrapped by the catch.
                    sqlComm.Parameters.AddWithValue("@AuthCode", AuthCode.Trim());
                    
                    sqlConn.Open();
                    System.Data.SqlClient.SqlDataReader reader = sqlComm.ExecuteReader();
                    if (reader != null && !reader.IsClosed)
                    {
                        // With several rows the last one wins; with none the method returns null.
                        while (reader.Read())
                        {
                            currentBrand = new ipBrand(reader);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
            return currentBrand;
        }
        
    }
}
