/*
 * Runs two stored procedures against the SQL.IntegrationDB connection: one returns a single
 * association looked up by optional ids, the other the KPI rows of an association up to an end
 * date. Each call opens its own connection inside a using block, so it is closed when the method
 * leaves, and each row is turned into an object through that type's reader constructor. Any
 * failure is rethrown as a new Exception with the same message, with the original kept as
 * InnerException.
 */
using IntegrationCommon.Common;
using System;
using System.Collections.Generic;

namespace IntegrationCommon.Classes
{
    public class ipAssociationDB
    {
        /// <summary>
        /// Shared by all callers; GetAssociation resets it to 0 at the start of each call.
        /// </summary>
        public static int RowCnt;

        /// <summary>
        /// Return single Association record based on the given ids
        /// </summary>
        /// <returns>Instance of ipAssociation or Null</returns>
        public static ipAssociation GetAssociation(int? FirmId = null, int? AssociationId = null, int? CommunityId = null, int? BrandId = null)
        {
            RowCnt = 0;
            ipAssociation currentAssociation = null;
            using (System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection(SQL.IntegrationDB))
            {
                try
                {
                    System.Data.SqlClient.SqlCommand sqlComm = new System.Data.SqlClient.SqlCommand("dbo.ip_GetAssociation", sqlConn);
                    sqlComm.CommandType = System.Data.CommandType.StoredProcedure;
                    // Only ids that have a value become parameters, so a call with FirmId 5 and
                    // nothing else sends just @FirmId and leaves the other three off the command.
                    if (FirmId.HasValue) sqlComm.Parameters.AddWithValue("@FirmId", FirmId);
                    if (AssociationId.HasValue) sqlComm.Parameters.AddWithValue("@AssociationId", AssociationId);
                    if (CommunityId.HasValue) sqlComm.Parameters.AddWithValue("@CommunityId", CommunityId);
                    if (BrandId.HasValue) sqlComm.Parameters.AddWithValue("@BrandId", BrandId);
                    
                    sqlConn.Open();
                    System.Data.SqlClient.SqlDataReader reader = sqlComm.ExecuteReader();
                    if (reader != null && !reader.IsClosed)
                    {
                        // Each row overwrites the previous object, so with several rows the last
                        // one is returned, and with no rows the result stays null.
                        while (reader.Read())
                        {
                            currentAssociation = new ipAssociation(reader);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
            return currentAssociation;
        }

        public static List<ipAssociationKPIList> GetAssociationKPIList(int FirmId, int AssociationId, DateTime EndDate)
        {
            // Starting with an empty list means a call that reads no rows returns an empty list
            // rather than null.
            List<ipAssociationKPIList> List = new List<ipAssociationKPIList>();
            using (System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection(SQL.IntegrationDB))
            {
                try
                {
                    System.Data.SqlClient.SqlCommand sqlComm = new System.Data.SqlClient.SqlCommand("dbo.ip_GetAssociationKPIList", sqlConn);
                    sqlComm.CommandType = System.Data.CommandType.StoredProcedure;
                    sqlComm.Parameters.AddWithValue("@FirmId", FirmId);
                    sqlComm.Parameters.AddWithValue("@AssociationId", AssociationId);
                    sqlComm.Parameters.AddWithValue("@EndDate", EndDate);

                    sqlConn.Open();
                    System.Data.SqlClient.SqlDataReader reader = sqlComm.ExecuteReader();
                    if (reader != null && !reader.IsClosed)
                    {
                        List = new List<ipAssociationKPIList>();
                        while (reader.Read())
                        {
                            ipAssociationKPIList kpi = new ipAssociationKPIList(reader);
                            List.Add(kpi);
                        }
                        reader.Close();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
            return List;
        }
    }
}
