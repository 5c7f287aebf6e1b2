/*
 * Message-only exception type that callers distinguish by its type alone.
 */
using System;

namespace Shared
{
	public class BarDataOfflineException : Exception
	{
		public BarDataOfflineException(string msg) : base(msg)
		{			
		}
	}
}
