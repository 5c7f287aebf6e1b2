// Stand-in for the licensing library's licence helper: no licence is ever installed, so there is
// no current licence, nothing is commercial and everything counts as expired.
using System;

namespace Microsoft.Licensing
{
	public static class LicenseHelper
	{
		static readonly SLMRuntime slm = new SLMRuntime();

		public static ILicense CurrentLicense
		{
			get { return null; }
		}

		public static bool IsCommercial
		{
			get { return false; }
		}

		public static bool IsExpired
		{
			get { return true; }
		}

		public static DateTime CachedExpirationDate
		{
			get { return DateTime.MinValue; }
		}

		public static SLMRuntime Slm
		{
			get { return slm; }
		}

		public static void RemoveProductLicenses()
		{
		}

		public static void UpdateLicenseCache()
		{
		}

		public static string GetTopException(Exception ex)
		{
			return ex.Message;
		}
	}
}
