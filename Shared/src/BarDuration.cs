/*
 * Byte-sized bar lengths, each with a display text. Members marked ListBindable(false) are hidden
 * from list binding, which leaves Hour4, Day, Week, Month and the alias OneDay bindable.
 */
using System.ComponentModel;

namespace Shared {
    public enum BarDuration : byte {
        [ListBindable(false), Description("None")]
        None = 0,
        [ListBindable(false), Description("1 Minute")]
        Minute = 1,
        [ListBindable(false), Description("5 Minutes")]
        Minute5 = 2,
        [ListBindable(false), Description("15 Minutes")]
        Minute15 = 3,
        [ListBindable(false), Description("30 Minutes")]
        Minute30 = 4,
        [ListBindable(false), Description("1 Hour")]
        Hour = 5,
        [Description("4 Hours")]
        Hour4 = 6,
        [Description("1 Day")]
        Day = 7,
        [Description("1 Week")]
        Week = 8,
        [Description("1 Month")]
        Month = 9,
		/// <summary>
		/// OneDay shares 7 with Day, and Unknown shares 0 with None, so ToString on those values
		/// may return either name; the matching Description texts keep the label the same.
		/// </summary>
		[Description("1 Day")]
		OneDay = Day,
		[ListBindable(false), Description("None")]
		Unknown = None,
		/// <summary>
		/// Numbering does not follow bar length: Second30 is 13 while Minute is 1.
		/// </summary>
		[ListBindable(false), Description("Raw")]
		RAW = 10,
		[ListBindable(false), Description("Intermediate")]
		INTERMEDIATE = 11,
		[ListBindable(false), Description("Non Period")]
		NonPeriod = 12,
		[ListBindable(false), Description("30 Seconds")]
		Second30 = 13,
		[ListBindable(false), Description("45 Seconds")]
		Second45 = 14,
		[ListBindable(false), Description("10 Minutes")]
		Minute10 = 15
    }
}
