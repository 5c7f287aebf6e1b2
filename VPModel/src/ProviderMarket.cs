/*
 * Links one provider to one market, both by id and by object reference, with a conversion factor
 * for that pair. MarketId and ProviderId are set separately from the Market and Provider objects,
 * and nothing here keeps them in step.
 */
namespace VPModel
{
    public class ProviderMarket : SystemEntity
    {
        private long marketId;
        private long providerId;
        private Provider provider;
        private Market market;
        private double providerConversionFactor;

        public ProviderMarket()
        {

        }

        public override  Entity New()
        {
            return (new ProviderMarket());
        }

        public long MarketId
        {
            get { return marketId; }
            set { marketId = value; }
        }

        public long ProviderId
        {
            get { return providerId; }
            set { providerId = value; }
        }

        public Provider Provider
        {
            get { return provider; }
            set { provider = value; }
        }

        public Market Market
        {
            get { return market; }
            set { market = value; }
        }

        public double ProviderConversionFactor
        {
            get { return providerConversionFactor; }
            set { providerConversionFactor = value; }
        }

        #region Clone & Copy
        public ProviderMarket Clone()
        {
            // Shallow copy: the clone shares the Provider and Market objects with the original.
            return this.MemberwiseClone() as ProviderMarket;
        }

        public static void Copy(ProviderMarket source, ProviderMarket dest)
        {
            // Every field is written, ids and references alike, so dest matches source and shares
            // its Provider and Market objects.
            dest.id = source.id;
            dest.marketId = source.marketId;
            dest.providerId = source.providerId;
            dest.provider = source.provider;
            dest.market = source.market;
            dest.providerConversionFactor = source.providerConversionFactor;
        }
        #endregion
    }
}
