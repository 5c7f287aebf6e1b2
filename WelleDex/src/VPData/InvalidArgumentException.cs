/*
 * Thrown by FastMath when an argument (periods, output, moving average type) is out of range.
 */
using System;

namespace VPData
{
	public class InvalidArgumentException : ArgumentException
	{
		public InvalidArgumentException(string message)
			: base(message)
		{
		}

		public InvalidArgumentException(string message, string paramName)
			: base(message, paramName)
		{
		}
	}
}
