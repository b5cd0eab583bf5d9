/*
 * Describes one KPI line for an association as read from ip_GetAssociationKPIList: an id, two
 * titles, two decimal values and their difference, a value type string and an integer indicator.
 * The static constructor registers the type with RecordMapper once, before the reader constructor
 * fills an instance from the current row.
 */
using IntegrationCommon.Common;
using System;
using System.Runtime.Serialization;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipAssociationKPIList
    {        
        [DataMember, SqlField]
        public int KPIId { get; set; }
        [DataMember, SqlField]
        public string Title { get; set; }        
        [DataMember, SqlField]
        public string Title2 { get; set; }
        [DataMember, SqlField]
        public decimal Value1 { get; set; }
        [DataMember, SqlField]
        public decimal Value2 { get; set; }        
        [DataMember, SqlField]
        public decimal Diff { get; set; }
        [DataMember, SqlField]
        public string ValueType { get; set; }
        [DataMember, SqlField]
        public int Indicator { get; set; }

        public ipAssociationKPIList()
        {
        }
                
        static ipAssociationKPIList()
        {
            RecordMapper.Register(typeof(ipAssociationKPIList), typeof(SqlField));
        }

        public ipAssociationKPIList(System.Data.SqlClient.SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }
    }
}
