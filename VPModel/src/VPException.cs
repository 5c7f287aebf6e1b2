/*
 * The program's own exception: a message, optionally the exception behind it or a code that
 * says more (a string id, a file name). Holders (010), WelleDex (013), VPHelper (008) and the
 * program throw it, so it lives here, below all of them, in the namespace they all import (VPModel;
 * some also import VPExceptions, which holds the mappers' exceptions).
 */
using System;

namespace VPModel
{
	[Serializable]
	public class VPException : Exception
	{
		public VPException(string message)
			: base(message)
		{
		}

		public VPException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public VPException(string message, string code)
			: base(message)
		{
			Code = code;
		}

		public string Code { get; }

		/// <summary>
		/// A code that names where the exception was raised: the calling member.
		/// </summary>
		public static string CODE([System.Runtime.CompilerServices.CallerMemberName] string caller = "")
		{
			return caller;
		}
	}
}
