/*
 * Filter that DataMgr passes to the start-data reader: the rows of one exchange.
 */
namespace VPProv
{
	internal static class DmlConstantsNonVolatileData
	{
		internal const string HolidayByExchangeId = "ExchangeId = {0}";
	}
}
