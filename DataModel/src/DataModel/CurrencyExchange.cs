/*
 * Keeps one process-wide cache of currency conversion records, together with the time they were
 * last refreshed. The list and timestamp are public fields, so XmlSerializer includes them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DataModel
{
    public class CurrencyExchangeCache
    {
        [XmlIgnore]
        public static CurrencyExchangeCache Instance = new CurrencyExchangeCache();

        public DateTime LastUpdate;

        public List<CurrencyExchange> items = new List<CurrencyExchange>();
    }

    public class CurrencyExchange
    {
        public int Id { get; set; }

        public int MarketId { get; set; }

        public string Name { get; set; }

        public float ConversionValue { get; set; }
    }
}
