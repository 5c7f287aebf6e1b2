/*
 * Records a rollover for one market: the contract name and its transition date. Copy carries the
 * id, market id, contract and date across but leaves dest's Market reference as it was. Clone
 * shares the source's Market object.
 */
using System;

namespace VPModel
{
    public class Rollover : SystemEntity
    {
        private long marketId;
        private string contract;
        private DateTime transitionDate;
        private Market market;

        public override Entity New()
        {
            return (new Rollover());
        }

        public Rollover()
        {
        }

        public long MarketId
        {
            get { return marketId; }
            set { marketId = value; }
        }

        public string Contract
        {
            get { return contract; }
            set { contract = value; }
        }

        public DateTime TransitionDate
        {
            get { return transitionDate; }
            set { transitionDate = value; }
        }

        public Market Market
        {
            get { return market; }
            set { market = value; }
        }

        #region Clone & Copy
        public Rollover Clone()
        {
            return this.MemberwiseClone() as Rollover;
        }

        /// <summary>
        /// Only value fields are written, so a dest bound to another Market object keeps that
        /// reference even after its MarketId changes.
        /// </summary>
        public static void Copy(Rollover source, Rollover dest)
        {
            dest.id = source.id;
            dest.marketId = source.marketId;
            dest.contract = source.contract;
            dest.transitionDate = source.transitionDate;
        }
        #endregion
    }
}
