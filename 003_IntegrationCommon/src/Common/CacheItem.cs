/*
 * Holds a cached firm or brand record, or an association, along with its expiry data. The
 * read-only properties take settings from the firm when one is set, and otherwise fall back to the
 * brand or to a fixed default. Each constructor chooses one expiry mode: a sliding window kept in
 * SlidingExpirationTime, or an absolute ExpirationDate counted from the creation time. The mode
 * that is not chosen keeps its initial value.
 */
using System;
using IntegrationCommon.Classes;

namespace IntegrationCommon.Common
{
    public class CacheItem
    {
        /// <summary>
        /// Field initializers run before either constructor body, so the absolute expiry is counted
        /// from the moment of construction.
        /// </summary>
        private DateTime _createdDate = DateTime.Now;
        private DateTime _expirationDate = DateTime.MaxValue;
        private TimeSpan _slidingExpirationTime = new TimeSpan();
        private DateTime _lastAccessTime = DateTime.Now;

        public ipFirm ipFirm;
        public ipBrand ipBrand;
        public ipAssociation ipAssociation;

        /// <summary>
        /// Whether a firm is set decides which source each property below reads from.
        /// </summary>
        public bool isFirm
        {
            get { return ipFirm != null; }
        }
        
        public MgmtSoftwareType MgmtSoftware
        {
            get { return isFirm? ipFirm.MgmtSoftware : ipBrand.MgmtSoftware; }
        }

        public int FirmId
        {
            get { return isFirm ? ipFirm.FirmId : 0; }
        }

        public bool isShowFutureTransactions
        {
            get { return isFirm? ipFirm.ShowFutureTransactions == "Y" : ipBrand.ShowFutureTransactions == "Y"; }
        }

        public int PMLedgerMonthes
        {
            // When there is no firm, or the firm's value is null, the result is 0 months.
            get { return isFirm ? ipFirm.PMLedgerMonthes ?? 0 : 0; }
        }

        public string PMShowLedgerAs
        {
            get { return isFirm ? ipFirm.PMShowLedgerAs ?? "M" : "M"; }
        }

        public string AccountLedgerDisplayOrder
        {
            // The firm's value is returned as it is, including null; "N" is used only when there
            // is no firm.
            get { return isFirm ? ipFirm.AccountLedgerDisplayOrder : "N"; }
        }

        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        public DateTime ExpirationDate
        {
            get { return _expirationDate; }
            set { _expirationDate = value; }
        }

        public TimeSpan SlidingExpirationTime
        {
            get { return _slidingExpirationTime; }
            set { _slidingExpirationTime = value; }
        }

        public DateTime LastAccessTime
        {
            get { return _lastAccessTime; }
            set { _lastAccessTime = value; }
        }

        public CacheItem(ipFirm ipFirm, ipBrand ipBrand, TimeSpan expirationTime, bool slidingExpiration)
        {
            this.ipFirm = ipFirm;
            this.ipBrand = ipBrand;

            if (slidingExpiration)
            {
                this._slidingExpirationTime = expirationTime;
            }
            else
            {
                // For example, a 30-minute span puts ExpirationDate 30 minutes after CreatedDate,
                // while sliding mode leaves ExpirationDate at DateTime.MaxValue.
                this._expirationDate = this._createdDate.Add(expirationTime);
            }
        }

        /// <summary>
        /// Firm and brand stay null here, so isFirm is false.
        /// </summary>
        public CacheItem(ipAssociation ipAssociation, TimeSpan expirationTime, bool slidingExpiration)
        {
            this.ipAssociation = ipAssociation;

            if (slidingExpiration)
            {
                this._slidingExpirationTime = expirationTime;
            }
            else
            {
                this._expirationDate = this._createdDate.Add(expirationTime);
            }
        }
    }
}
