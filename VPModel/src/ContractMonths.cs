/*
 * Months combine as bit flags with OR. January is bit 1, so bit 0 holds no month, and None is
 * zero.
 */
namespace VPModel
{
    [System.Flags]
    public enum ContractMonths
    {
        None = 0,
        January = 1 << 1,
        February = 1 << 2,
        March = 1 << 3,
        April = 1 << 4,
        May = 1 << 5,
        June = 1 << 6,
        July = 1 << 7,
        August = 1 << 8,
        September = 1 << 9,
        October = 1 << 10,
        November = 1 << 11,
        December = 1 << 12
    }
}
