/*
 * Converts prices to and from display text for each DisplayFactor. Format renders a float either
 * as "points^ticks" (the whole part and a count of fractional parts, for factors that split prices
 * into eighths, 32nds and so on) or as fixed decimals. PointsTicks splits a price into points and
 * ticks, and GetPriceString renders such a pair again, both through the private CalcPointsTicks
 * and FormatTicks helpers. Other members map a DisplayFactor to an Excel number format, a Currency
 * to a CultureInfo, and a money amount to a currency string whose decimal count depends on the
 * tick value.
 */
using System;
using System.Globalization;
using Shared;

namespace DataModel
{
	public static class PointTickHelper
	{
		public static string Format(float price, DisplayFactor df)
		{
			// NaN prints as empty text before any factor is checked.
			if (float.IsNaN(price))
				return ""; 
			// Despite its name, this holds "-" for negative prices. The tick cases work on the
			// absolute value and put this sign in front.
			var positive = price < 0 ? "-" : "";
			double absPrice = Math.Abs(price);
			// These two values are used only by the ciHike and h32petrolia cases; the other tick
			// cases recompute them with CalcPointsTicks.
			double points = (Int32)absPrice;
			double ticks = absPrice - points;
			switch (df)
			{
				case DisplayFactor.none:
					// Uses the current culture's default float text.
					return price.ToString();
				case DisplayFactor.Decimal1:
					// Quarters: 10.25 gives ticks 1, so the text is "10^1".
					CalcPointsTicks(absPrice, 4, out points, out ticks);
					return string.Format("{0}{1}^{2:0}", positive, points, ticks); // Decimal1
				case DisplayFactor.Decimal2:
					CalcPointsTicks(absPrice, 2, out points, out ticks);
					return string.Format("{0}{1}^{2:0}", positive, points, ticks); // Decimal2
				case DisplayFactor.ciHike: // Hundredths passh--(ciHike)
					// Adding just over 0.5 and truncating rounds to the nearest 128th. A result of
					// 128 rolls into the next point. Dividing by 4 then shows quarter-128ths:
					// 101.5 gives 64, then 16, so the text is "101^16.00".
					ticks = (128 * ticks) + 0.50001;
					ticks = (Int32)ticks;
					if (ticks == 128)
					{
						ticks = 0;
						points++;
					}
					ticks /= 4;
					return string.Format("{0}{1}^{2:00.00}", positive, points, ticks);
				case DisplayFactor.h32petrolia:
					// Same rounding in 64ths, shown halved with one decimal: 99.75 gives 48, then
					// 24, so the text is "99^24.0".
					ticks = (64 * ticks) + 0.50001;
					ticks = (Int32)ticks;
					if (ticks == 64)
					{
						ticks = 0;
						points++;
					}
					ticks /= 2;
					return string.Format("{0}{1}^{2:00.0}", positive, points, ticks);
				case DisplayFactor.US256:
					CalcPointsTicks(absPrice, 256, out points, out ticks);
					return string.Format("{0}{1}^{2:000}", positive, points, ticks); 
				case DisplayFactor.US128:
					CalcPointsTicks(absPrice, 128, out points, out ticks);
					return string.Format("{0}{1}^{2:000}", positive, points, ticks); 
				case DisplayFactor.US64:
					CalcPointsTicks(absPrice, 64, out points, out ticks);
					return string.Format("{0}{1}^{2:00}", positive, points, ticks); 
				case DisplayFactor.US32:
					CalcPointsTicks(absPrice, 32, out points, out ticks);
					return string.Format("{0}{1}^{2:00}", positive, points, ticks); 
				case DisplayFactor.US16:
					CalcPointsTicks(absPrice, 16, out points, out ticks);
					return string.Format("{0}{1}^{2:00}", positive, points, ticks); 
				case DisplayFactor.US8:
					CalcPointsTicks(absPrice, 8, out points, out ticks);
					return string.Format("{0}{1}^{2:0}", positive, points, ticks); 
				case DisplayFactor.Factor0:
					return string.Format("{0:n0}", price);
				case DisplayFactor.Factor1:
					return string.Format("{0:f1}", price);
				case DisplayFactor.Factor2:
					return string.Format("{0:f2}", price);
				case DisplayFactor.Factor3:
					return string.Format("{0:f3}", price);
				case DisplayFactor.Factor4:
					return string.Format("{0:f4}", price);
				case DisplayFactor.Factor5:
					return string.Format("{0:f5}", price);
				case DisplayFactor.Factor6:
					return string.Format("{0:f6}", price);
				case DisplayFactor.Cents:
					// Shown as whole hundredths: 1.237 prints as "124".
					return string.Format("{0:f0}", price * 100);
                case DisplayFactor.Factor10:
			        // Multiplies by 1000 despite the name.
			        return string.Format("{0:f0}", price * 1000);
				default:
					throw new ArgumentException(df.ToString());  
			}
		}

		/// <summary>
		/// Rebuilds text from a points/ticks pair such as the one PointsTicks produces. The sign
		/// comes from either part, so -2 with ticks -16 prints as "-2^16".
		/// </summary>
		public static string GetPriceString(double points, double ticks, DisplayFactor df)
		{
			switch (df)
			{
				case DisplayFactor.Decimal1:
					return FormatTicks(4, points, ticks); //Decimal1
				case DisplayFactor.Decimal2:
					return FormatTicks(2, points, ticks); // Decimal2
				case DisplayFactor.ciHike:
					// Divides ticks by 4, matching the quarter scale Format uses for ciHike.
					return string.Format("{0}{1}^{2:00.00}", points < 0.0 || ticks < 0.0 ? "-" : "", Math.Abs(points), Math.Abs(ticks) / 4); //ciHike--Hundredths
                case DisplayFactor.h32petrolia:
			        // A parts value above 999 makes FormatTicks halve the ticks and print "00.0",
			        // matching Format's h32petrolia output.
			        return FormatTicks(1000, points, ticks); // 32 petrolia
                case DisplayFactor.US256:
					return FormatTicks(256, points, ticks); // 256
				case DisplayFactor.US128:
					return FormatTicks(128, points, ticks); // 128nd
				case DisplayFactor.US64:
					return FormatTicks(64, points, ticks); // 64th
				case DisplayFactor.US32:
					return FormatTicks(32, points, ticks); // 32nd
				case DisplayFactor.US16:
					return FormatTicks(16, points, ticks); // 16th
				case DisplayFactor.US8:
					return FormatTicks(8, points, ticks); // 8th
				case DisplayFactor.Factor0:
				case DisplayFactor.Factor1:
				case DisplayFactor.Factor2:
				case DisplayFactor.Factor3:
				case DisplayFactor.Factor4:
				case DisplayFactor.Factor5:
				case DisplayFactor.Factor6:
					// Uses the enum offset from Factor0 as the decimal count, which holds only
					// while Factor0 to Factor6 are declared consecutively.
					return FormatTicks2((int)df - (int)DisplayFactor.Factor0, points, ticks);
				case DisplayFactor.Cents:
					return FormatTicks(1, points, ticks);
				case DisplayFactor.Factor10:
					return FormatTicks(1, points, ticks);
				default:
					throw new ArgumentException(df.ToString());  
			}
		}

		/// <summary>
		/// True for the factors whose text takes the "points^ticks" form.
		/// </summary>
		public static bool IsPointsAndTicks(DisplayFactor df)
		{
			switch (df)
			{
				case DisplayFactor.Decimal1:
				case DisplayFactor.Decimal2:
				case DisplayFactor.ciHike:
				case DisplayFactor.US256:
				case DisplayFactor.US128:
				case DisplayFactor.US64:
				case DisplayFactor.US32:
				case DisplayFactor.US16:
				case DisplayFactor.US8:
				case DisplayFactor.h32petrolia:
					return true;
				default:
					return false;	
			}
		}

		public static CultureInfo GetCultureInfo(Currency currency)
		{
			switch (currency)
			{
				case Currency.ARS:
					return new CultureInfo("es-AR");
				case Currency.AUD:
					return new CultureInfo("en-AU");
				case Currency.BRL:
					return new CultureInfo("pt-BR");
				case Currency.CAD:
					return new CultureInfo("en-CA");
				case Currency.CHF:
					return new CultureInfo("de-CH");
				case Currency.CLP:
					return new CultureInfo("es-CL");
				case Currency.CZK:
					return new CultureInfo("cs-CZ");
				case Currency.DKK:
					return new CultureInfo("da-DK");
				case Currency.EUR:
					return new CultureInfo("nl-BE");
				case Currency.GBP:
					return new CultureInfo("en-GB");
				case Currency.HKD:
					return new CultureInfo("zh-HK");
				case Currency.HUF:
					return new CultureInfo("hu-HU");
				case Currency.IDR:
					return new CultureInfo("id-ID");
				case Currency.ILS:
					return new CultureInfo("he-IL");
				case Currency.INR:
					return new CultureInfo("hi-IN");
				case Currency.ISK:
					return new CultureInfo("is-IS");
				case Currency.JPY:
					return new CultureInfo("ja-JP");
				case Currency.KRW:
					return new CultureInfo("ko-KR");
				case Currency.MXN:
					return new CultureInfo("es-MX");
				case Currency.MYR:
					return new CultureInfo("ms-MY");
				case Currency.NOK:
					return new CultureInfo("nb-NO");
				case Currency.NZD:
					return new CultureInfo("en-NZ");
				case Currency.PHP:
					return new CultureInfo("en-PH");
				case Currency.PLN:
					return new CultureInfo("pl-PL");
				case Currency.RMB:
					return new CultureInfo("zh-CN");
				case Currency.RUB:
					return new CultureInfo("ru-RU");
				case Currency.SEK:
					return new CultureInfo("sv-SE");
				case Currency.SGD:
					return new CultureInfo("zh-SG");
				case Currency.THB:
					return new CultureInfo("th-TH");
				case Currency.TRY:
					return new CultureInfo("tr-TR");
				case Currency.TWD:
					return new CultureInfo("zh-TW");
				case Currency.USD:
					return new CultureInfo("en-US");
				case Currency.ZAR:
					return new CultureInfo("en-ZA");
				case Currency.None:
					return new CultureInfo("en-GB");
			}
			// Currencies not listed fall back to en-US, while Currency.None maps to en-GB.
			return new CultureInfo("en-US");
		}

		/// <summary>
		/// Receives the signed price, so for negatives both outputs can be negative: -2.5 in 32nds
		/// gives points -2, ticks -16.
		/// </summary>
		public static void PointsTicks(double price, DisplayFactor df, out double points, out double ticks)
		{
			switch (df)
			{
				case DisplayFactor.Decimal1:
					CalcPointsTicks(price, 4, out points, out ticks); 
					break;
				case DisplayFactor.Decimal2:
					CalcPointsTicks(price, 2, out points, out ticks);
					break;
				case DisplayFactor.ciHike:
					CalcPointsTicks(price, 128, out points, out ticks); 
					break;
                case DisplayFactor.h32petrolia:
			        CalcPointsTicks(price, 64, out points, out ticks);
			        break;
				case DisplayFactor.US256:
					CalcPointsTicks(price, 256, out points, out ticks);
					break;
				case DisplayFactor.US128:
					CalcPointsTicks(price, 128, out points, out ticks);
					break;
				case DisplayFactor.US64:
					CalcPointsTicks(price, 64, out points, out ticks);
					break;
				case DisplayFactor.US32:
					CalcPointsTicks(price, 32, out points, out ticks);
					break;
				case DisplayFactor.US16:
					CalcPointsTicks(price, 16, out points, out ticks);
					break;
				case DisplayFactor.US8:
					CalcPointsTicks(price, 8, out points, out ticks);
					break;
				case DisplayFactor.Factor0:
				case DisplayFactor.Factor1:
				case DisplayFactor.Factor2:
				case DisplayFactor.Factor3:
				case DisplayFactor.Factor4:
				case DisplayFactor.Factor5:
				case DisplayFactor.Factor6:
					// Plain truncated split with no rounding; ticks keeps the decimal fraction.
					points = (Int32)price;
					ticks = price - points;
					break;
				case DisplayFactor.Cents:
				case DisplayFactor.Factor10:
					CalcPointsTicks(price, 1, out points, out ticks);
					break;
				default:
					throw new ArgumentException(df.ToString());  
			}
		}

		public static string GetExcelFormat(DisplayFactor df)
		{
			switch (df)
			{
				case DisplayFactor.none:
					return "0.0000";
				case DisplayFactor.Decimal1:
					return "0.00";
				case DisplayFactor.Decimal2:
					return "0.0";
				case DisplayFactor.ciHike:
					return "0.0000";
				case DisplayFactor.h32petrolia:
					return "0.0000";
				case DisplayFactor.US256:
					return "0.0000";
				case DisplayFactor.US128:
					return "0.0000";
				case DisplayFactor.US64:
					return "0.0000";
				case DisplayFactor.US32:
					return "0.0000";
				case DisplayFactor.US16:
					return "0.0000";
				case DisplayFactor.US8:
					return "0.000";
				case DisplayFactor.Factor0:
					return "0";
				case DisplayFactor.Factor1:
					return "0.0";
				case DisplayFactor.Factor2:
					return "0.00";
				case DisplayFactor.Factor3:
					return "0.000";
				case DisplayFactor.Factor4:
					return "0.0000";
				case DisplayFactor.Factor5:
					return "0.00000";
				case DisplayFactor.Factor6:
					return "0.000000";
				case DisplayFactor.Cents:
					return "0";
                case DisplayFactor.Factor10:
			        return "0";
				default:
					// Factors not listed get four decimals.
					return "0.0000";
			}
		}

		public static string GetCurrencyString(decimal dollars, float tickValue, CultureInfo cultureInfo)
		{
			//
			// the tickvaluedealtraded will be very small so have to go small.
			// -----------
			// given $1000.785678 
			string pattern = "c"; // 2 decimal places
			// A smaller tick value needs more decimals: 0.005 selects "c3". Values of 1 or more
			// keep "c", which uses the culture's default currency digits.
			if (tickValue < .00001)
				pattern = "c6"; // 6 decimal places
			else if (tickValue < .0001)
				pattern = "c5"; // 5 decimal places
			else if (tickValue < .001)
				pattern = "c4"; // 4 decimal places
			else if (tickValue < .01)
				pattern = "c3"; // 3 decimal places
			else if (tickValue < .1)
				pattern = "c2"; // 2 decimal places
            else if (tickValue < 1)
                pattern = "c1"; // 1 decimal place
			
			return dollars.ToString(pattern, cultureInfo);
		}

		private static void CalcPointsTicks(double price, double parts, out double points, out double ticks)
		{
			// The cast truncates toward zero, so diff has the same sign as price.
			points = (Int32)price;
			var diff = price - points;
			// Midpoints round away from zero. If this reaches a full point it rolls over: 5.99 in
			// 32nds gives 31.68, rounded to 32, so the result is points 6, ticks 0.
			ticks = Math.Round(parts * diff, 0, MidpointRounding.AwayFromZero);
			if (Math.Abs(ticks) == parts)
			{
				if (ticks > 0)
					points += 1;
				else
					points -= 1;
				ticks = 0;
			}
		}

		/// <summary>
		/// Creates a string representing the given values
		/// </summary>
		private static string FormatTicks(Int32 parts, double pointsparm, double ticksparam)
		{
			var ticks = Math.Abs(ticksparam);
			var points = Math.Abs(pointsparm);
			var positive = "";
			if (pointsparm < 0.0 || ticksparam < 0.0)
				positive = "-";
			
			// The digit count follows the size of parts: 100 to 999 gives three digits, 10 to 99
			// two, and below that one. Values above 999 are used as the halved-64ths form.
			if (parts > 999)
				return string.Format("{0}{1}^{2}", positive, points, (ticks / 2.0).ToString("00.0"));
			
			if (parts > 99)
				return string.Format("{0}{1}^{2:000}", positive, points, ticks);
			
			if (parts > 9)
				return string.Format("{0}{1}^{2:00}", positive, points, ticks);
			
			return string.Format("{0}{1}^{2:0}", positive, points, ticks);
		}

		/// <summary>
		/// Creates a string representing the given values - no ticks
		/// </summary>
		private static string FormatTicks2(Int32 precision, double points, double ticks)
		{
		    // Ticks above 1 are treated as a whole-number fraction and printed as "points.ticks".
		    // Otherwise the fraction is added back and printed with precision decimals: precision
		    // 2, points 3, ticks 0.25 gives "3.25".
		    return ticks > 1 ? string.Format("{0}.{1}", (Int32)points, (Int32)ticks) : string.Format(string.Format("{{0:f{0}}}", precision), points + ticks);
		}

		private static double ConvertTicksToWholeNumber(double ticks, DisplayFactor df)
		{
//			f1 (+10), f2 (+100), f3 (+1000), f4 (+10000), f5 (+100000), f6 (+1000000))
			switch (df)
			{
				case DisplayFactor.Factor1:
					// Scales a decimal fraction to a whole count for each Factor level, for
					// example Factor2 with 0.25 gives 25. Other factors return ticks unchanged.
					return ticks * 10;
				case DisplayFactor.Factor2:
					return ticks * 100;
				case DisplayFactor.Factor3:
					return ticks * 1000;
				case DisplayFactor.Factor4:
					return ticks * 10000;
				case DisplayFactor.Factor5:
					return ticks * 100000;
				case DisplayFactor.Factor6:
					return ticks * 1000000;
			}
			return ticks;
		}
	}
}
