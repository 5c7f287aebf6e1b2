/*
 * Lists price display factors, from binary fractions such as sixty-fourths through decimal places
 * to whole multiples; each Description text repeats its member name, except for None.
 */
using System.ComponentModel;

namespace DataModel
{
    public enum MobileDisplayFactor
    {
        [Description("")]
        None,
        [Description("Quarters")]
        Quarters,
        [Description("Halves")]
        Halves,
        [Description("ThirtySecondthsAndQuarters")]
        ThirtySecondthsAndQuarters,
        [Description("TwoFiftySixths")]
        TwoFiftySixths,
        [Description("OneTwentyEights")]
        OneTwentyEights,
        [Description("SixtyFourths")]
        SixtyFourths,
        [Description("ThirtySecondths")]
        ThirtySecondths,
        [Description("Sixteenths")]
        Sixteenths,
        [Description("Eights")]
        Eights,
        [Description("WholeNumber")]
        WholeNumber,
        [Description("Tenths")]
        Tenths,
        [Description("Hundredths")]
        Hundredths,
        [Description("Thousandths")]
        Thousandths,
        [Description("TenThousandths")]
        TenThousandths,
        [Description("HundredThousandths")]
        HundredThousandths,
        [Description("Millionths")]
        Millionths,
        [Description("Hundreds")]
        Hundreds,
        [Description("Thousands")]
        Thousands,
        /// <summary>
        /// Values are implicit by position, running from None at 0 to this member at 19, so
        /// inserting or reordering members renumbers every member after the change.
        /// </summary>
        [Description("ThirtySecondsAndHalves")]
        ThirtySecondsAndHalves,
    }
}
