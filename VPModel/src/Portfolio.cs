using System;
using System.Collections;

namespace VPModel
{
    public class Portfolio : UserDataEntity
	{
		public Portfolio ()
		{
		}

        public override Entity New()
        {
            return new Portfolio();
        }

        private string name;
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		private Hashtable portfolioContracts;
		public Hashtable PortfolioContracts
		{
			get
			{
				return portfolioContracts;
			}
			set
			{
				portfolioContracts = value;
			}
		}

        public Portfolio Clone()
        {
            Portfolio newPortfolio = MemberwiseClone() as Portfolio;
            newPortfolio.portfolioContracts = portfolioContracts.Clone() as Hashtable;
            return newPortfolio;
        }

        public static void Copy(Portfolio source, Portfolio dest)
        {
            dest.id = source.id;
            dest.name = source.name;
            dest.portfolioContracts = source.portfolioContracts.Clone() as Hashtable;
        }
	}

    public class PortfolioContract : UserDataEntity
    {
        public PortfolioContract()
		{
		}

        public override Entity New()
        {
            return new PortfolioContract();
        }

        private long contractId;

		private Guid portfolioId = Guid.Empty;
        public Guid PortfolioId
		{
			get
			{
				return portfolioId;
			}
			set
			{
				portfolioId = value;
			}
		}

		public long ContractId
		{
			get
			{
				return contractId;
			}
			set
			{
				contractId = value;
			}
		}

        public PortfolioContract Clone()
        {
            return MemberwiseClone() as PortfolioContract;
        }

        public static void Copy(PortfolioContract source, PortfolioContract dest)
        {
            dest.id = source.id;
            dest.portfolioId = source.portfolioId;
            dest.contractId = source.contractId;
        }
    }

	public class Property : UserDataEntity
	{
		public Property ()
		{
		}

        public override Entity New()
        {
            return new Property();
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

		private string text;
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

        public Property Clone()
        {
            return MemberwiseClone() as Property;
        }

        public static void Copy(Property source, Property dest)
        {
            dest.id = source.id;
            dest.name = source.name;
            dest.text = source.text;
        }
    }
}
