/*
 * Message-only exception type that callers distinguish by its type alone.
 */
using System;

namespace Shared
{
	public class BarDataNoConnectionException : Exception
	{
		public BarDataNoConnectionException(string msg) : base(msg)
		{			
		}
	}
}
