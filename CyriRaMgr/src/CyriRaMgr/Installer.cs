using System.ComponentModel;
using System.Configuration.Install;
using Licensing;

namespace CyriRaMgr
{
    /// <summary>
    /// Installer run during setup.
    /// </summary>
    [RunInstaller(true)]
    public class Installer : LicenseInstallers.InstallerBase
    {
        #region constructor
        /// <summary>
        /// Creates a new installer
        /// </summary>
        public Installer()
        {
        }
        #endregion constructor
    }
}
