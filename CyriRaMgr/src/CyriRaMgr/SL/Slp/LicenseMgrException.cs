using System;

namespace CyriRaMgr.SL.Slp
{
	/// <summary>
	/// Raised by <see cref="LicenseMgr"/> when a licence cannot be verified, activated or renewed.
	/// </summary>
	public class LicenseMgrException : Exception
	{
		public LicenseMgrException()
		{
		}

		public LicenseMgrException(string message)
			: base(message)
		{
		}

		public LicenseMgrException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
