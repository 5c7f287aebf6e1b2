// Stand-in for the licensing runtime: it holds no licence and reaches no activation server, so
// every activation (wizard or client) fails.
using System;

namespace Microsoft.Licensing
{
	public sealed class SLMRuntime : IDisposable
	{
		public void Initialize(string productName, string productVersion)
		{
		}

		public IActivationWizard CreateActivationWizard(string productName, string productVersion)
		{
			throw new ActivationWS.ActivationServerException(ActivationWS.ActivationError.LicenseNotAvailable);
		}

		public IActivationClient CreateActivationClient(string productName, string productVersion)
		{
			throw new ActivationWS.ActivationServerException(ActivationWS.ActivationError.LicenseNotAvailable);
		}

		public void SetLicenseState(Guid licenseId, LicenseState state)
		{
			throw new ActivationWS.ActivationServerException(ActivationWS.ActivationError.LicenseNotAvailable);
		}

		public void Dispose()
		{
		}
	}
}
