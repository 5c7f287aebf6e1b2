/*
 * The arithmetic FastMath calls: the plain System.Math operations.
 */
using System;

namespace VPQuery
{
	public static class Calc
	{
		public static double Abs(double value)
		{
			return Math.Abs(value);
		}

		public static double Max(double a, double b)
		{
			return Math.Max(a, b);
		}

		public static double Min(double a, double b)
		{
			return Math.Min(a, b);
		}

		public static double Sqrt(double value)
		{
			return Math.Sqrt(value);
		}
	}
}
