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
        ThirtySecondsAndHalves
    }
}
