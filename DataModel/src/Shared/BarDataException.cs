/*
 * Message-only exception type that callers distinguish by its type alone.
 */
using System;

namespace Shared
{
	public class BarDataException : Exception
	{
		public BarDataException(string msg) : base(msg)
		{			
		}
	}
}
