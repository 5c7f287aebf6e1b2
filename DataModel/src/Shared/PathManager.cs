/*
 * Builds, once per process, every folder and file location the application uses and exposes them
 * as read-only properties. The constructor derives all paths in one pass from the public and
 * per-user documents folders, plus the company and product names read from the assembly registered
 * with SetProductAssembly, and falls back to built-in names when none was registered. The
 * constructor reads that static assembly, so SetProductAssembly must run before Instance is first
 * touched, or the fallback names stay for the life of the process. Startup separately records the
 * application folder under the singleton's shared lock.
 */
using System;
using System.IO;
using System.Reflection;

using Utility.Helpers;
using Utility.Logging;

namespace Shared
{
    /// <summary>
    /// Factory class to create paths to the application data directory.
    /// </summary>
    public sealed class PathManager : ThreadsafeSingleton<PathManager> 
    {
        /// <summary>
        /// Stays empty until Startup supplies the running application's folder; CurrentAppPath
        /// returns it as is.
        /// </summary>
        private string appDirectory;

        /// <summary>
        /// Shared root under the public documents folder, combined with the company and product
        /// names (or the fallback) from GetCommonDocumentsDir.
        /// </summary>
        private string commonDocumentsDirectory;
        /// <summary>
        /// Per-user root under My Documents; it holds templates, portfolios, scans, user settings
        /// and the user database.
        /// </summary>
        private string userDocumentsDirectory;

        private string databaseDirectory;
        private string barsDatabaseDirectory;
        private string userDatabaseDirectory;

        private string databasePath;
        private string barsDatabasePath;
        /// <summary>
        /// Always the bars database file directly in the shared Database folder, whichever
        /// subfolder BarsDatabasePath uses; it is the only path callers can overwrite.
        /// </summary>
        public string PreviousBarsDatabasePath { get; set; }
        private string userDataDatabasePath;
        /// <summary>
        /// Same file name as the user data database, but in the shared Database folder instead of
        /// the per-user one.
        /// </summary>
        private string legacyUserDataDatabasePath;

        private string transitionDatesDatabasePath;
        private string publicTemplatesDirectory;
        private string userTemplatesDirectory;

        private string htmlFilesDirectory;
        private string helpFilesDirectory;

        private string portfoliosDirectory;
        private string intelliscansDirectory;

        private string overridesFilePath;
        private string indicatorsFilePath;
        private string indicatorCopiesFilePath;
        private string settingsFilePath;

        private string userSettingsFilePath;

        private string currencyExchangeFilePath;

        private string defaultProviderFilePath;

        PathManager()
        {
            // Empty rather than null, so CurrentAppPath is usable before Startup runs.
            appDirectory = String.Empty;

            commonDocumentsDirectory =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), GetCommonDocumentsDir());

            userDocumentsDirectory =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), GetUserDocumentsDir());

            publicTemplatesDirectory = Path.Combine(commonDocumentsDirectory, "Templates");
            userTemplatesDirectory = Path.Combine(userDocumentsDirectory, "Templates");

            portfoliosDirectory = Path.Combine(userDocumentsDirectory, "Portfolios");

            intelliscansDirectory = Path.Combine(userDocumentsDirectory, "Intelliscans");

            databaseDirectory = Path.Combine(commonDocumentsDirectory, "Database");

            // Starts at the shared Database folder and may gain a version subfolder below.
            barsDatabaseDirectory = Path.Combine(commonDocumentsDirectory, "Database");
            // Product name from the registered assembly, or the default product name when the
            // lookup yields null.
            var assemblyProduct = Utility.Logging.Reflection.GetAssemblyProduct(productAssembly) ?? "TradeShark";
            string applicationVersion = Utility.Logging.Reflection.GetApplicationVersion();
            string appVersion = (applicationVersion == null ? null : StringHelper.ToVersion(applicationVersion).ToString(2)) ?? "0.0";
            // For either recognised product at or above its threshold version, the bars database
            // goes into a subfolder named after that version. A 3.2 build therefore uses
            // Database\3.2\Bars.s3db, while every other database stays directly in Database.
            if ((StringHelper.IsSame(assemblyProduct, "VantagePoint") && new Version(appVersion).CompareTo(new Version("9.1")) >= 0) ||
                (StringHelper.IsSame(assemblyProduct, "TradeShark") && new Version(appVersion).CompareTo(new Version("3.0")) >= 0))
            {
                barsDatabaseDirectory = Path.Combine(barsDatabaseDirectory, appVersion);
            }
            userDatabaseDirectory = Path.Combine(userDocumentsDirectory, "Database");

            // File named after the product, e.g. product name X gives X.s3db in the shared
            // Database folder.
            databasePath =
                Path.Combine(databaseDirectory, GetDatabaseFileName());

            PreviousBarsDatabasePath = Path.Combine(databaseDirectory, "Bars.s3db");
            barsDatabasePath = Path.Combine(barsDatabaseDirectory, "Bars.s3db");
            userDataDatabasePath = Path.Combine(userDatabaseDirectory, "UserData.s3db");
            legacyUserDataDatabasePath = Path.Combine(databaseDirectory, "UserData.s3db");

            transitionDatesDatabasePath = Path.Combine(databaseDirectory, "TransitionDates.xml");

            // Both help paths end in a separator because Path.Combine keeps the trailing backslash
            // of its second argument.
            htmlFilesDirectory =
                Path.Combine(commonDocumentsDirectory, "Help\\Html\\");

            helpFilesDirectory =
                Path.Combine(commonDocumentsDirectory, "Help\\");

            // The extension properties are read here, so these file names take the .xml extension
            // those properties return.
            currencyExchangeFilePath =
                Path.Combine(databaseDirectory, StringHelper.FormatWith("currencyexchange{0}", TradeSharkIndicatorsExtension));

            indicatorsFilePath =
                Path.Combine(databaseDirectory, StringHelper.FormatWith("indicators{0}", TradeSharkIndicatorsExtension));

            indicatorCopiesFilePath =
                Path.Combine(databaseDirectory, StringHelper.FormatWith("indicator_copies{0}", TradeSharkIndicatorsExtension));
                
            overridesFilePath =
                Path.Combine(databaseDirectory, StringHelper.FormatWith("overrides{0}", TradeSharkOverridesExtension));

            settingsFilePath =
                Path.Combine(databaseDirectory, StringHelper.FormatWith("settings{0}", TradeSharkSettingsExtension));

            // Same file name as the shared settings file, but under the per-user folder.
            userSettingsFilePath =
                Path.Combine(userDocumentsDirectory, StringHelper.FormatWith("settings{0}", TradeSharkSettingsExtension));

            // A fixed folder directly under public documents, independent of the registered
            // product.
            defaultProviderFilePath =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "BralaVel");
        }

        private string GetDatabaseFileName()
        {
            // An unregistered assembly gives the default database file name.
            if (productAssembly == null) return "TradeShark.s3db";

            return StringHelper.FormatWith("{0}.s3db", Utility.Logging.Reflection.GetAssemblyProduct(productAssembly));
        }

        private string GetUserDocumentsDir()
        {
            // The fallback ends in a separator while the registered case does not; Path.Combine
            // treats both the same.
            if (productAssembly == null) return @"TradeShark\";

            return Utility.Logging.Reflection.GetAssemblyProduct(productAssembly);
        }

        private string GetCommonDocumentsDir()
        {
            if (productAssembly == null) return @"BralaVel\TradeShark\";

            // Company first, then product, e.g. company A and product B give A\B under public
            // documents.
            return Path.Combine(Utility.Logging.Reflection.GetAssemblyCompany(productAssembly), Utility.Logging.Reflection.GetAssemblyProduct(productAssembly));
        }

        #region Singleton
        /// <summary>
        /// Only sets the application folder; every other path was fixed when the instance was
        /// built. It locks the same syncRoot used for instance creation.
        /// </summary>
        public void Startup(string appDirectory)
        {
            lock (syncRoot)
            {
                this.appDirectory = appDirectory;
            }
        }

        public void Cleanup()
        {
        }

        #endregion

        public string CurrentAppPath { get { return appDirectory; } }

        public string UserDocumentsDirectory { get { return userDocumentsDirectory; } }

        public string TradeSharkCommonDocumentsDirectory { get { return commonDocumentsDirectory; } }
        public string TradeSharkDatabaseDirectory { get { return databaseDirectory; } }
        public string TradeSharkPublicTemplatesDirectory { get { return publicTemplatesDirectory; } }
        public string TradeSharkUserTemplatesDirectory { get { return userTemplatesDirectory; } }

        public string TradeSharkOverridesFilePath { get { return overridesFilePath; } }
        public string TradeSharkCurrencyExchangeFilePath { get { return currencyExchangeFilePath; } }
        public string TradeSharkIndicatorsFilePath { get { return indicatorsFilePath; } }
        public string TradeSharkIndicatorCopiesFilePath { get { return indicatorCopiesFilePath; } }
        public string TradeSharkSettingsFilePath { get { return settingsFilePath; } }

        public string TradeSharkOverridesExtension { get { return ".xml"; } }
        public string TradeSharkIndicatorsExtension { get { return ".xml"; } }
        public string TradeSharkPortfolioExtension { get { return ".tsptf"; } }
        public string TradeSharkTemplateExtension { get { return ".tstpl"; } }
        public string TradeSharkProvidersExtension { get { return ".xml"; } }
        public string TradeSharkSettingsExtension { get { return ".xml"; } }

        public string TradeSharkUserSettingsFilePath { get { return userSettingsFilePath; } }

        public string TradeSharkIntelliScanExtension { get { return ".tsisc"; } }

        public string TradeSharkPortfoliosDefaultDirectory { get { return portfoliosDirectory; } }
        public string TradeSharkIntelliscansDefaultDirectory { get { return intelliscansDirectory; } }

        public string TradeSharkDatabasePath { get { return databasePath; } }
        public string BarsDatabasePath { get { return barsDatabasePath; } }
        public string LegacyUserDataDatabasePath { get { return legacyUserDataDatabasePath; } }
        public string UserDataDatabasePath { get { return userDataDatabasePath; } }
        public string TransitionDatesDatabasePath { get { return transitionDatesDatabasePath; } }

        public string TradeSharkHtmlFilesDirectory { get { return htmlFilesDirectory; } }
        public string TradeSharkHelpFilesDirectory { get { return helpFilesDirectory; } }

        public string DefaultProviderFilePath { get { return defaultProviderFilePath; } }

        private static Assembly productAssembly;
        /// <summary>
        /// Records the assembly that calls this method, not this library, so the product is taken
        /// from the caller. Call it before the first Instance access.
        /// </summary>
        public static void SetProductAssembly()
        {
            productAssembly = Assembly.GetCallingAssembly();
        }
    }
}
