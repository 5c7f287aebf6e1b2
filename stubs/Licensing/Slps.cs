// Stand-in for the Slps code-protection attribute and licence installer base: the attribute marks
// nothing, and the installer installs no licence.
using System;

namespace Slps.ProtectionAttributes
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class ProtectAttribute : Attribute
	{
	}
}

namespace Slps.Licensing.Installation
{
	public class PermutationInstallerBase : System.Configuration.Install.Installer
	{
		public PermutationInstallerBase(string permutationId)
		{
		}
	}
}
