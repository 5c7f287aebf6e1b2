using System.Collections;
using System.Collections.Generic;

namespace VPModel

{
    public class MarketFact : UserDataEntity, VPModel.ICheckable
    {
    	public MarketFact ()
		{
		}

        public override Entity New()
        {
            return new MarketFact();
        }


		long marketId;
		public long MarketId
		{
			get
			{
				return marketId;
			}
			set
			{
				marketId = value;
			}
		}

        double mean;
        public double Mean
        {
            get
            {
                return mean;
            }
            set
            {
                mean = value;
            }
        }

        double stdDev;
        public double StdDev
        {
            get
            {
                return stdDev;
            }
            set
            {
                stdDev = value;
            }
        }
        
        double minimum;
        public double Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                minimum = value;
            }
        }


        double maximum;
        public double Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                maximum = value;
            }
        }
        

		bool isChecked;
		public bool IsChecked
		{
			get
			{
				return isChecked;
			}
			set
			{
				isChecked = value;
			}
		}

        string formula;
        public string Formula
        {
            get
            {
                return formula;
            }
            set
            {
                formula = value;
            }
        }

        public MarketFact Clone()
        {
            return MemberwiseClone() as MarketFact;
        }

        public static void Copy(MarketFact source, MarketFact dest)
        {
            dest.id = source.id;
            dest.marketId = source.marketId;
            dest.mean = source.mean;
            dest.stdDev = source.stdDev;
            dest.minimum = source.minimum;
            dest.maximum = source.maximum;
            dest.formula = source.formula;
            dest.isChecked = source.isChecked;
            dest.contract = source.contract;
            dest.computedValues = source.computedValues.Clone() as SortedList;
        }

        Contract contract;
        public Contract Contract
        {
            get { return contract; }
            set { contract = value; }
        }

        SortedList computedValues = new SortedList();
        public SortedList ComputedValues
        {
            get { return computedValues; }
            set { computedValues = value; }
        }
    }
}
