/*
 * Message-only exception type that callers distinguish by its type alone.
 */
using System;

namespace Shared
{
	public class BarDataMissingException : Exception
	{
		public BarDataMissingException(string msg) : base(msg)
		{			
		}
	}
}
