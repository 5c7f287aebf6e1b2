// Stand-in for the licensing library's licence, activation wizard and activation client types.
// No instance of them is ever made: the stand-in runtime holds no licence and activates nothing.
using System;
using System.Windows.Forms;
using Microsoft.Licensing.ActivationWS;

namespace Microsoft.Licensing
{
	public enum LicenseState
	{
		Invalid,
		Valid
	}

	public interface ILicenseFeature
	{
		DateTime ExpirationDate { get; }
	}

	public interface ILicense
	{
		Guid LicenseId { get; }
		LicenseState State { get; }
		bool IsRetail { get; }
		DateTime ExpirationDate { get; }
		TimeSpan Span { get; }
		bool IsFeatureLicensed(string featureName);
		ILicenseFeature GetFeatureConstant(string featureName);
		void Remove();
	}

	public enum ActivationWizardOperation
	{
		Activation,
		Renewal
	}

	public enum ActivationWizardPage
	{
		ActivateOverInternet
	}

	public interface IActivationResult
	{
		ActivationError ActivationError { get; }
		Guid LicenseId { get; }
	}

	public interface IActivationWizard
	{
		ActivationWizardOperation ActivationMode { get; set; }
		IActivationResult ActivationResult { get; }
		void Activate(Guid licenseId);
		void Next(ActivationWizardPage page, bool run);
		DialogResult ShowDialog(IWin32Window owner);
	}

	public interface IActivationClient
	{
		void Activate(Guid licenseId, object state);
	}
}

namespace Microsoft.Licensing.ActivationWS
{
	public enum ActivationError
	{
		Success,
		LicenseNotAvailable
	}

	public class ActivationServerException : Exception
	{
		public ActivationServerException(ActivationError error)
			: base("No activation server: " + error)
		{
			ActivationError = error;
		}

		public ActivationError ActivationError { get; private set; }
	}
}
