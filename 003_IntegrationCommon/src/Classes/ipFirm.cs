/*
 * Defines a firm's integration settings record and the enumerations for management software and
 * bank codes. The record can be filled from a SQL data reader through RecordMapper or built by
 * data-contract or JSON deserialization. The static constructor registers the type with
 * RecordMapper under the SqlField marker before any instance exists, so the reader constructor can
 * fill the marked properties. MgmtSoftware derives the software enum from the stored integer id.
 */
using System;
using System.Runtime.Serialization;
using System.Web;
using IntegrationCommon.Common;
using System.Data.SqlClient;

namespace IntegrationCommon.Classes
{
    [System.Runtime.Serialization.DataContractAttribute]
    public enum MgmtSoftwareType
    {
        /// <summary>
        /// The explicit numbers are the ids stored in MgmtSoftwareId, and the MgmtSoftware property
        /// below converts ids 1 through 10 to these members.
        /// </summary>
        C3 = 1,
        Jenark = 2,
        Avgar = 3,
        Tops = 4,
        Yardi = 5,
        Other = 6,
        QuickBooks = 7,
        Peachtree = 8,
        zalleDor = 9,
        Vms = 10,
        TopsV2 = 11,

    }

    /// <summary>
    /// Members carry explicit, non-consecutive codes, so converting from an integer must use these
    /// values rather than positions.
    /// </summary>
    public enum ipBank
    {
        WellsFargo = 4,
        BankOfAmerica = 5,
        AllianceBank = 7,
        UnionBank = 9,
        PayLease = 10,
        MutualOfOmahaBank = 11,
        PacificPremier = 12
    }

    [DataContract]
    public class ipFirm
    {
        [DataMember]
        [SqlField]
        public int FirmId { get; set; }

        [DataMember]
        [SqlField]
        public string Name { get; set; }

        [DataMember]
        [SqlField]
        public int? BrandPKId { get; set; }

        [DataMember]
        [SqlField]
        public int MgmtSoftwareId { get; set; }

        /// <summary>
        /// Derived on every read from MgmtSoftwareId and has no DataMember, so data-contract
        /// serialization does not write it. For example, id 5 gives Yardi, while 0, 11 or any id
        /// outside 1 to 10 falls to the default and reads as Other.
        /// </summary>
        public MgmtSoftwareType MgmtSoftware
        {
            get
            {
                switch (MgmtSoftwareId)
                {
                    case 1:
                        return MgmtSoftwareType.C3;
                    case 2:
                        return MgmtSoftwareType.Jenark;
                    case 3:
                        return MgmtSoftwareType.Avgar;
                    case 4:
                        return MgmtSoftwareType.Tops;
                    case 5:
                        return MgmtSoftwareType.Yardi;
                    case 6:
                        return MgmtSoftwareType.Other;
                    case 7:
                        return MgmtSoftwareType.QuickBooks;
                    case 8:
                        return MgmtSoftwareType.Peachtree;
                    case 9:
                        return MgmtSoftwareType.zalleDor;
                    case 10:
                        return MgmtSoftwareType.Vms;
                    default:
                        return MgmtSoftwareType.Other;
                }

            }
        }

        /// <summary>
        /// Unlike the properties around it, this one carries DataMember but no SqlField marker.
        /// </summary>
        [DataMember]
        public string TokenId { get; set; }

        [DataMember]
        [SqlField]
        public string fAccess { get; set; }

        [DataMember]
        [SqlField]
        public string PayLeaseUserId { get; set; }

        [DataMember]
        [SqlField]
        public string PMWSDL { get; set; }

        [DataMember]
        [SqlField]
        public string AuthCode { get; set; }

        [DataMember]
        [SqlField]
        public string ShowFutureTransactions { get; set; }

        [DataMember]
        [SqlField]
        public bool isUnitShipTo { get; set; }




        [DataMember]
        [SqlField]
        public DateTime? BalanceForwardDate { get; set; }

        [DataMember]
        [SqlField]
        public bool EnableBalanceForward { get; set; }

        [DataMember]
        [SqlField]
        public string BalanceForwardDescription { get; set; }




        [DataMember]
        [SqlField]
        public bool IntegrationSendMailingAddress { get; set; }

        [DataMember]
        [SqlField]
        public bool IntegrationSendPhone { get; set; }

        [DataMember]
        [SqlField]
        public bool IntegrationSendEmail { get; set; }

        [DataMember]
        [SqlField]
        public bool IntegrationSendFine { get; set; }

        [DataMember]
        [SqlField]
        public string IntegrationFineTitle { get; set; }




        [DataMember]
        [SqlField]
        public bool isDoPayment { get; set; }

        [DataMember]
        [SqlField]
        public string PaymentMethod { get; set; }

        [DataMember]
        [SqlField]
        public string PaymentReference { get; set; }



        [DataMember]
        [SqlField]
        public bool isConfirmedMapping { get; set; }

        [DataMember]
        [SqlField]
        public int? PMLedgerMonthes { get; set; }

        [DataMember]
        [SqlField]
        public string PMShowLedgerAs { get; set; }

        [DataMember]
        [SqlField]
        public string AccountLedgerDisplayOrder { get; set; }


        /// <summary>
        /// Runs once, before the first instance is created or a static member is used, so the
        /// SqlField registration is in place before the reader constructor calls
        /// RecordMapper.ReadObject.
        /// </summary>
        static ipFirm()
        {
            RecordMapper.Register(typeof(ipFirm), typeof(SqlField));
        }

        /// <summary>
        /// The parameterless constructor lets deserializers, such as the JSON conversion in
        /// ipFirmBL, create an instance and then set properties one by one.
        /// </summary>
        public ipFirm() { }
        /// <summary>
        /// Fills this instance from the reader's current row, so the caller must already have
        /// advanced the reader with Read.
        /// </summary>
        public ipFirm(SqlDataReader reader)
        {
            RecordMapper.ReadObject(this, reader);
        }

    }
}
