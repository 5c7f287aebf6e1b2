/*
 * Carries a user's mobile devices and the licence limits on them, with a shared empty instance to
 * use in place of null.
 */
namespace DataModel
{
    public class MobileDeviceData
    {
        public string ClientDeviceId { get; set; }
        public string DeviceName { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerModel { get; set; }
        public string OsType { get; set; }
        public bool Active { get; set; }
    }

    public class MobileDeviceLicenseData
    {
        public int CurrentPeriodInMin { get; set; } // minuties till the end of current licene period
        public int AllowedDevicesToDelete { get; set; } // number of devices user can delete per license period        
        public int MaxDevices { get; set; } // maximum number of devices user may have
        public MobileDeviceData[] Devices { get; set; }

        /// <summary>
        /// Shared instance with all counts zero and an empty, non-null device array, so callers can
        /// enumerate Devices without a null check. It is one object for all callers.
        /// </summary>
        public static MobileDeviceLicenseData Null
        {
            get { return _null; }
        }

        private static readonly MobileDeviceLicenseData _null =
            new MobileDeviceLicenseData()
                {
                    Devices = new MobileDeviceData[0]
                };
    }
}
