/*
 * Text pieces TimeEstimateHelper joins into time spans. PLURALS follows a unit word when its count
 * is above one. The EST_TIMEREM_* pieces take counts ({0}, {1}); the TIME_* pieces take one
 * TimeSpan ({0}) and pick its part with a custom format.
 */
namespace VPHelper
{
	internal static class CoreVPCnst
	{
		internal const string PLURALS = "s";

		internal const string EST_TIMEREM_HOURS = "About {0} days, {1} hour";

		internal const string EST_TIMEREM_MINUTES = "About {0} hour";

		internal const string EST_TIMEREM_MINUTES_PART = ", {1} minute";

		internal const string EST_TIMEREM_SECONDS = "About {0} minute";

		internal const string EST_TIMEREM_SECOND = "About {0} second";

		internal const string TIME_DAYS = "{0:%d} day";

		internal const string TIME_HOURS_START = "{0:%h} hour";

		internal const string TIME_HOURS = " {0:%h} hour";

		internal const string TIME_MINUTES_START = "{0:%m} minute";

		internal const string TIME_MINUTES = " {0:%m} minute";

		internal const string TIME_SECONDS = " {0:%s} second";
	}
}
