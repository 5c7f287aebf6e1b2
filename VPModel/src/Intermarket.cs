/*
 * Holds one market related to a parent market, with a delivery date, a correlation value and a
 * checked flag used for ICheckable selection. Clone makes a shallow copy, so the Contract object
 * is shared. Copy moves the id and the scalar fields into an existing instance but leaves
 * dest.Contract untouched.
 */
namespace VPModel
{
	using System;
	using System.Windows.Forms;
	using System.Data.Linq;
	using System.Xml.Serialization;

	public class Intermarket : SystemEntity, ICheckable
	{
		private long marketId;
		private long parentMarketId;
		/// <summary>
		/// MinValue marks a date that has not been set yet.
		/// </summary>
		private DateTime deliveryDate = DateTime.MinValue;
		/// <summary>
		/// New items start out checked.
		/// </summary>
		private bool isChecked = true;
		private double correlation;
		private Contract contract;
	
		public Intermarket()
		{
		}
    	
		public override Entity New()
		{
			return new Intermarket();
		}

        public long MarketId
        {
            get { return this.marketId; }
            set { this.marketId = value; }
        }
        public long ParentMarketId
        {
            get { return this.parentMarketId; }
            set { this.parentMarketId = value; }
        }
        public DateTime DeliveryDate
        {
            get { return this.deliveryDate; }
            set { this.deliveryDate = value; }
        }
        public bool IsChecked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; }
        }
        public double Correlation
        {
            get { return this.correlation; }
            set { this.correlation = value; }
        }
		public Contract Contract
		{
			get { return contract; }
			set { contract = value; }
		}
	
		/// <summary>
		/// The result refers to the same Contract instance as this object.
		/// </summary>
		public Intermarket Clone()
		{
			return MemberwiseClone() as Intermarket;
		}

		/// <summary>
		/// The contract field is not copied, so dest keeps whatever Contract it already had.
		/// </summary>
		public static void Copy(Intermarket source, Intermarket dest)
		{
			dest.id = source.id;
			dest.marketId = source.marketId;
			dest.parentMarketId = source.parentMarketId;
			dest.deliveryDate = source.deliveryDate;
			dest.isChecked = source.isChecked;
			dest.correlation = source.correlation;
		}
	}
}
