/*
 * Reads the violation fines waiting for export for one firm and writes their results back. Each
 * call opens its own connection to the integration database and runs one stored procedure.
 * GetViolationFineList turns each row of dbo.ip_GetViolationFineExportList into an
 * ipViolationFineList, and UpdateViolationFine sends a whole DataTable to
 * dbo.ip_UpdateViolationFine in one call. Database errors are rethrown wrapped, keeping the
 * original message and the inner exception.
 */
using IntegrationCommon.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace IntegrationCommon.Classes
{
    public class ipViolationFineExportListDB
    {
        public static int RowCnt;

        public static LinkedList<ipViolationFineList> GetViolationFineList(int FirmId)
        {
            // The list starts out empty, so a firm with no rows gets an empty list, never null.
            LinkedList<ipViolationFineList> result = new LinkedList<ipViolationFineList>();
            using (SqlConnection dbConnection = new SqlConnection(SQL.IntegrationDB))
            {
                try
                {
                    var dbCommand = new SqlCommand("dbo.ip_GetViolationFineExportList", dbConnection);
                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbCommand.Parameters.AddWithValue("@FirmId", FirmId);
                    
                    dbConnection.Open();
                    SqlDataReader dataReader = dbCommand.ExecuteReader();
                    if (dataReader != null && (!dataReader.IsClosed))
                    {
                        result = new LinkedList<ipViolationFineList>();

                        while (dataReader.Read())
                        {
                            ipViolationFineList item = new ipViolationFineList(dataReader);
                            // Items keep the order in which the procedure returns rows.
                            result.AddLast(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
                return result;
            }
        }
        public static void UpdateViolationFine(int FirmId, DataTable ipUDTT_UpdateViolationFine)
        {
            using (SqlConnection dbConnection = new SqlConnection(SQL.IntegrationDB))
            {
                try
                {
                    var dbCommand = new SqlCommand("dbo.ip_UpdateViolationFine", dbConnection);
                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbCommand.Parameters.AddWithValue("@FirmId", FirmId);
                    // AddWithValue with a DataTable sends it as a structured table-valued
                    // parameter, so its columns must match the table type declared by the
                    // procedure, in order and in type.
                    dbCommand.Parameters.AddWithValue("@ipUDTT_UpdateViolationFine", ipUDTT_UpdateViolationFine);
                    dbConnection.Open();
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }
    }
}
