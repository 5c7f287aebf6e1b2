/*
 * Installs or removes product licenses silently by running the installer classes of this same
 * assembly through AssemblyInstaller. Install runs the install step and then commits it, passing
 * one saved-state table between both calls. Uninstall starts from a new, empty table. Any
 * exception is logged with a resource message and swallowed, so callers get no failure signal. The
 * nested InstallerBase ties the installer base to the product's target permutation id.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using Slps.Licensing.Installation;

namespace Licensing
{
    /// <summary>
    /// Utility class, related to licensing, that aggregates commonly used procedures.
    /// </summary>
    public sealed class LicenseInstallers
    {
        public LicenseInstallers()
        {
        }

        /// <summary>
        /// Performs a silent installation of product licenses.
        /// </summary>
        public static void Install()
        {

            try
            {
                // Silent install
                Hashtable savedstate = new Hashtable();
                Trace.WriteLine("Installing licenses.");
                Console.WriteLine("Installing licenses.");
                AssemblyInstaller installer = new AssemblyInstaller(typeof(LicenseInstallers).Assembly, null);
                installer.UseNewContext = true;
                // Install fills savedstate and Commit then reads it, so both calls must share the
                // same table and run in this order.
                installer.Install(savedstate);
                installer.Commit(savedstate);
            }
            catch (Exception e)
            {
                Utility.Logging.Log.Error(e, LicenseStrings.ErrUnableToActivateLicense, new object[0]);
            }
        }

        /// <summary>
        /// Performs a silent uninstallation of product licenses.
        /// </summary>
        public static void Uninstall()
        {

            try
            {
                // Silent uninstall
                Hashtable savedstate = new Hashtable();
                Trace.WriteLine("Uninstalling licenses.");
                Console.WriteLine("Uninstalling licenses.");
                AssemblyInstaller installer = new AssemblyInstaller(typeof(LicenseInstallers).Assembly, null);
                // Gives the installer a new install context instead of reusing one.
                installer.UseNewContext = true;
                // Uses an empty state table, so nothing saved during Install is available here.
                installer.Uninstall(savedstate);
            }
            catch (Exception e)
            {
                Utility.Logging.Log.Error(e, LicenseStrings.ErrUnableToUninstallLicense, new object[0]);
            }

        }

        public class InstallerBase : PermutationInstallerBase
        {
            public InstallerBase()
            :
                base(CyriRaMgr.Product.TargetPermutationId)
            { }
        }
    }
}
