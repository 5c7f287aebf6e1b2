using System;
using CyriRaMgr.SL.Slp;
using Xunit;

namespace Tests.Managers
{
	/// <summary>
	/// The licence manager over the licensing stand-in: there is no licence to find, so the program
	/// is never licensed, and activating or renewing one fails.
	/// </summary>
	public class LicenseMgrTests
	{
		[Fact]
		public void NoLicenceIsValid()
		{
			LicenseMgr licenseMgr = LicenseMgr.Current;

			Assert.True(licenseMgr.IsLicenseInvalid);
			Assert.False(licenseMgr.IsInTrialPeriod);
			Assert.False(licenseMgr.IsActivated);
			Assert.False(licenseMgr.IsInRegistrationPeriod(30));
			Assert.False(licenseMgr.IsFeatureLicensed("ProductVersionAllowed:1.0"));
			Assert.False(licenseMgr.MatchesProductVersion());
			Assert.Throws<LicenseMgrException>(() => licenseMgr.VerifyLicense());
		}

		[Fact]
		public void ActivationAndRenewalFail()
		{
			LicenseMgr licenseMgr = LicenseMgr.Current;

			LicenseMgrException activation = Assert.Throws<LicenseMgrException>(() => licenseMgr.ShowActivationDialog(false, null));
			Assert.IsType<Microsoft.Licensing.ActivationWS.ActivationServerException>(activation.InnerException);
			Assert.Throws<LicenseMgrException>(() => licenseMgr.ShowActivationDialog(true, null));
			// The renewal's error is shown as it stands: no placeholder left unfilled.
			Assert.DoesNotContain("{0}", Assert.Throws<LicenseMgrException>(() => licenseMgr.RenewCurrentLicense(null)).Message);
			Assert.False(licenseMgr.IsInTrialPeriod);
		}
	}
}
