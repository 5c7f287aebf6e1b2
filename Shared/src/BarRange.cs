/*
 * Lengths of history to show, from Custom through ten years, each with a Description label. Values
 * grow with the span, from Hour1 at 2 up to Year10 at 21.
 */
using System.ComponentModel;

namespace Shared {
    public enum BarRange {
        /// <summary>
        /// None carries ListBindable(false), which leaves Custom as the first bindable member.
        /// </summary>
        [ListBindable(false), Description("None")]        None = 0,
        [Description("Custom")]                           Custom,
        [Description("1 Hour")]                           Hour1,
        [Description("4 Hours")]                          Hour4,
        [Description("8 Hours")]                          Hour8,
        [Description("1 Day")]                            Day1,
        [Description("2 Days")]                           Day2,
        [Description("3 Days")]                           Day3,
        [Description("1 Week")]                           Week1,
        [Description("2 Weeks")]                          Week2,
        [Description("3 Weeks")]                          Week3,
        [Description("1 Month")]                          Month1,
        [Description("2 Months")]                         Month2,
        [Description("3 Months")]                         Month3,
        [Description("6 Months")]                         Month6,
        [Description("9 Months")]                         Month9,
        [Description("1 Year")]                           Year1,
        [Description("2 Years")]                          Year2,
        [Description("3 Years")]                          Year3,
        [Description("4 Years")]                          Year4,
        [Description("5 Years")]                          Year5,
        [Description("10 Years")]                         Year10,
		/// <summary>
		/// Preset is an alias of None with value 0, so a Preset value cannot be told apart from
		/// None at run time, and ToString may return either name.
		/// </summary>
		[ListBindable(false), Description("None")]
		Preset = None
    }
}
