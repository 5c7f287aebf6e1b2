/*
 * Three download kinds; Initialize is zero, the default for unset fields.
 */
namespace TelmeVo
{
    public enum DownloadType
    {
        Initialize,
        Update,
        ThisMonthOnly
    }
}
