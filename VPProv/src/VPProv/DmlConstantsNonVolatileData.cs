/*
 * Filters that DataMgr passes to the start-data reader: one exchange's holidays, and the exchange.
 */
namespace VPProv
{
	internal static class DmlConstantsNonVolatileData
	{
		internal const string HolidayByExchangeId = "ExchangeId = {0}";
		internal const string ExchangeById = "Id = {0}";
	}
}
