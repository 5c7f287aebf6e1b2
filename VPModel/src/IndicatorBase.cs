/*
 * Base class for a persisted indicator instance. Each instance is given a fresh Guid Id when
 * constructed. Only IndicatorId and the inherited members take part in data-contract
 * serialization, while Indicator, MarketFact and Tag are runtime links that must be set again
 * after loading. The static Copy clones identity and links into another object. CopyToNewBase
 * copies only the links, so the new object keeps its own Id.
 */
namespace VPModel
{
	using System;
	using System.Windows.Forms;
	using System.Data.Linq;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    [DataContract, Serializable]
	public abstract class IndicatorBase : UserDataEntity
	{
		private Guid indicatorId;
		private Indicator indicator;
		private MarketFact marketFact;
		private object tag;

		public IndicatorBase()
		{
			Id = Guid.NewGuid();
		}
		/// <summary>
		/// Reads Indicator.Name, so Indicator must be set before this is called or it fails with a
		/// null reference.
		/// </summary>
		public override string ToString()
		{
			return Indicator.Name;
		}

        [IgnoreDataMember]
        public override string Name
        {
        	get { return Indicator.Name; }
        	set { base.Name = value; }
        }
        [DataMember]
        public Guid IndicatorId
        {
            get { return this.indicatorId; }
            set { this.indicatorId = value; }
        }
		/// <summary>
		/// Copies Id as well, so afterwards dest and source share identity. Indicator, MarketFact
		/// and Tag are copied by reference.
		/// </summary>
		public static void Copy(IndicatorBase source, IndicatorBase dest)
		{
			dest.Id = source.Id;
			dest.IndicatorId = source.IndicatorId;
			dest.indicator = source.indicator;
			dest.MarketFact = source.MarketFact;
			dest.Tag = source.Tag;
		}
		/// <summary>
		/// Leaves this object's own Id alone, so the result is a separate entity that points at the
		/// same indicator data.
		/// </summary>
		protected void CopyToNewBase(IndicatorBase source)
		{
			this.indicatorId = source.indicatorId;
			this.indicator = source.indicator;
			this.MarketFact = source.MarketFact;
			this.Tag = source.Tag;
		}

        [IgnoreDataMember]
        public Indicator Indicator
        {
            get { return this.indicator; }
            set { this.indicator = value; }
        }
        [IgnoreDataMember]
		public MarketFact MarketFact
        {
            get { return this.marketFact; }
            set { this.marketFact = value; }
        }
        [IgnoreDataMember]
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}
	}
}
