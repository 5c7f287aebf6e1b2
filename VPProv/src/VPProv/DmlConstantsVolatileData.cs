/*
 * SQL that DataMgr runs against the bars database (table PBar). StartTime holds minutes from
 * 1970-01-01; BarsBySymbolId is given DateTime ticks ({2} start, {3} end) and turns them into
 * minutes: 621355968000000000 is the tick count of 1970-01-01, 600000000 ticks make a minute.
 */
namespace VPProv
{
	internal static class DmlConstantsVolatileData
	{
		internal const string BarsBySymbolId = "SymbolId = {0} AND Duration = {1} AND StartTime BETWEEN ({2} - 621355968000000000) / 600000000 AND ({3} - 621355968000000000) / 600000000";

		internal const string DeleteBars = "DELETE FROM PBar";

		internal const string DeleteBarsSymbolId = "DELETE FROM PBar WHERE SymbolId = {0}";
	}
}
