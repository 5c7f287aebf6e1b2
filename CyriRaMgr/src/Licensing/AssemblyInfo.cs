using System;
using System.Reflection;
using System.Resources;
using Licensing;

namespace Licensing
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}

namespace CyriRaMgr
{
    /// <summary>
    /// Information about the VP TC app, read from the assembly configuration.
    /// </summary>
    public class Product
    {
        #region Fields (7)

        private const char separator = ',';
        private static readonly string[] assemblyConfigElements = ((AssemblyConfigurationAttribute)Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly(), typeof(AssemblyConfigurationAttribute), false)[0]).Configuration.Split(separator); 
        private static readonly string productName = assemblyConfigElements[0];
        private static readonly string productVersion = assemblyConfigElements[1];
        private static readonly string permutationId = assemblyConfigElements[2];
        private static readonly string allowedVersion = assemblyConfigElements[3];
        private static readonly string[] configElementsText = { LicenseStrings.TargetProductName, LicenseStrings.TargetProductVersion, LicenseStrings.TargetAppPermutation, LicenseStrings.TargetProductVersionRange, LicenseStrings.TargetAppReleaseUpdateStatus, LicenseStrings.ManualUpdateUrl};

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Constructor for Product
        /// </summary>
        public Product()
        {
        }

        #endregion Constructors

        #region Properties (4)

        /// <summary>
        /// Retrieves target product name
        /// </summary>
        public static string TargetProductName
        {
            get { return productName; }
        }

        /// <summary>
        /// Retrieves target product version
        /// </summary>
        public static string TargetProductVersion
        {
            get { return productVersion; }
        }

        /// <summary>
        /// Retrieves target product permutation id
        /// </summary>
        public static string TargetPermutationId
        {
            get { return permutationId; }
        }

        /// <summary>
        /// Retrieves target product version range
        /// </summary>
        public static string TargetAllowedVersion
        {
            get { return allowedVersion; }
        }

        #endregion Properties

        #region Methods (3)

        // Internal Methods (1) 

        internal static string GetFeatureName(ProductKind kind)
        {
            return configElementsText[(int)kind];
        }

        // Protected Methods (2)

        /// <summary>
        /// Get the value of the provided option flag setting
        /// </summary>
        protected bool GetFlag(uint flags, uint flag)
        {
            if ((flags & flag) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set the specified flag setting
        /// </summary>
        protected uint SetFlag(uint flags, uint flag, bool isSet)
        {
            uint retVal = flags;

            if (isSet)
            {
                retVal = flags | flag;
            }
            else
            {
                retVal = flags & ~flag;
            }

            return retVal;
        }

        #endregion Methods

        #region Nested Classes (2)

        internal enum ProductKind
        {
            Basic,
            Standard,
            Plus,
            Pro,
            Enterprise,
            Ultimate
        }

        private enum LicenseTier
        {
            Trial,
            Evaluation,
            Licensed,
            Perpetual
        }
        #endregion Nested Classes
    }
}
