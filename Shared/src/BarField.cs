/*
 * Selects which value of a bar a series reads, including the P-prefixed predicted fields.
 */
namespace Shared {
    public enum BarField {
        None = 0,
        Open,
        High,
        Low,
        Close,
        Volume,
        OpenInterest,
        PHigh,
        PLow,
        PTypical,
        PStrength,
        PTypical2,
        PTypical3,
        MidPoint,
        CenterPoint,
        Typical,
        Range,
        Change,
        PClose,
        PRelativeStrength,
		/// <summary>
		/// Aliases share numbers: Typical2 is 13 like MidPoint, and Height is 16 like Range.
		/// </summary>
		Typical2 = MidPoint,
		Typical3 = CenterPoint,
		Height = Range,
		BarAction = Change
    }
}
