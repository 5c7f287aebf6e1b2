/*
 * Download outcome codes; Unknown is zero, so unset values read Unknown.
 */
namespace TelmeVo
{
    public enum DownloadCompletedType
    {
        Unknown,
        Success,
        GeneralError,
        UserAbort,
        InvalidClientLicense,
        StartupValidationFailure
    }
}
