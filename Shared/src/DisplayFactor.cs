/*
 * Price display formats, numbered from None at 0 through ThirtySecondsAndHalves at 19, then
 * UseMarketSetting at 20. The remaining names are aliases that share those numbers.
 */
using System.ComponentModel;

namespace Shared {
    public enum DisplayFactor {
        None = 0,
        Quarters,
        Halves,
        [Description("Thirty Secondths And Quarters")]
        ThirtySecondthsAndQuarters,
        [Description("Two Fifty Sixths")]
        TwoFiftySixths,
        [Description("One Twenty Eights")]
        OneTwentyEights,
        [Description("Sixty Fourths")]
        SixtyFourths,
        [Description("Thirty Secondths")]
        ThirtySecondths,
        Sixteenths,
        Eights,
        [Description("Whole Number")]
        WholeNumber,
        Tenths,
        Hundredths,
        Thousandths,
        [Description("Ten Thousandths")]
        TenThousandths,
        [Description("Hundred Thousandths")]
        HundredThousandths,
        Millionths,
        Hundreds,
        Thousands,
        [Description("Thirty Seconds And Halves")]
        ThirtySecondsAndHalves,
		/// <summary>
		/// Each alias that repeats a Description keeps the same label as its base member, since
		/// ToString on a shared value may return any of its names.
		/// </summary>
		none = None,
		Decimal1 = Quarters,
		Decimal2 = Halves,
		[Description("Thirty Secondths And Quarters")]
		ciHike = ThirtySecondthsAndQuarters,
		[Description("Two Fifty Sixths")]
		US256 = TwoFiftySixths,
		[Description("One Twenty Eights")]
		US128 = OneTwentyEights,
		[Description("Sixty Fourths")]
		US64 = SixtyFourths,
		[Description("Thirty Secondths")]
		US32 = ThirtySecondths,
		US16 = Sixteenths,
		US8 = Eights,
		[Description("Whole Number")]
		Factor0 = WholeNumber,
		Factor1 = Tenths,
		Factor2 = Hundredths,
		Factor3 = Thousandths,
		[Description("Ten Thousandths")]
		Factor4 = TenThousandths,
		[Description("Hundred Thousandths")]
		Factor5 = HundredThousandths,
		Factor6 = Millionths,
		Cents = Hundreds,
		Factor10 = Thousands,
		[Description("Thirty Seconds And Halves")]
		h32petrolia = ThirtySecondsAndHalves,
		/// <summary>
		/// UseMarketSetting is the only value above 19, and it is not an alias.
		/// </summary>
		UseMarketSetting = 20,
		[Description("Whole Number")]
		Ticks8 = Factor0,
		Ticks32 = Factor1,
		Ticks64 = Factor2,
		Ticks128 = Factor3,
		[Description("Ten Thousandths")]
		Ticks256 = Factor4,
		[Description("Hundred Thousandths")]
		Ticks1024 = Factor5
    }
}
