/*
 * Evaluates market-fact formulas against a contract's daily ContractData rows over a date range,
 * and summarizes the results. ComputeMarketFact splits a formula of one or two function calls
 * joined by a one-character operator. ComputeChartFormula writes each call's series into the
 * contract's Term1 or Term2 column, through computeSingle or a FastMath routine. ComputeMarketFact
 * then combines the two columns per day into mf.ComputedValues and zeroes both columns.
 * double.MinValue marks a missing value, and ComputeStdDev skips it when it derives mean, range
 * and deviation. Every date loop runs one day at a time from begin up to, but not including, end,
 * and skips days that GaldaZa.Utility.IsHoliday flags.
 */
using System;
using System.Text;
using Forecasting.Resources;
using WelleDex;
using GaldaZa;
using VPModel;

namespace WelleDex
{
    /// <summary>
    /// Holds no state of its own beyond the shared instance, so all results are read from and
    /// written to the MarketFact and Contract objects passed in.
    /// </summary>
    public class Staff : StaffBase
    {
        /// <summary>
        /// The private constructor leaves Instance as the only way to reach the class.
        /// </summary>
        private Staff() { }
        private static readonly Staff instance = new Staff();
        public static Staff Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Parses mf.Formula, fills mf.ComputedValues with one value per non-holiday date in
        /// [dataBegin, dataEnd), and uses the contract's Term1 and Term2 columns as scratch space.
        /// requiredPriorPeriods sets how many earlier usable rows a date needs before it gets a
        /// real value; a negative count also limits those rows to dates inside the range.
        /// </summary>
        public void ComputeMarketFact(VPModel.MarketFact mf, VPModel.Market  market, VPModel.Market primaryMarket, DateTime dataBegin, DateTime dataEnd, VPModel.MarketFact mfOut, int requiredPriorPeriods)
        {
            try
            {
                // Trace for "F(a,b)#G(c)": leftParen is 1 and rightParen is 5, so first is "F" and
                // second is "a,b". Then leftParen2 is 8 and rightParen2 is 10, giving op "#",
                // first2 "G" and second2 "c".
                string theFormula = mf.Formula;
                // With no '(' here, the IndexOf call below gets -1 as its start index and throws;
                // with no ')', Substring gets a negative length and throws. The catch at the end
                // reports both failures as VPException.
                int leftParen = theFormula.IndexOf('(');
                int rightParen = theFormula.IndexOf(')', leftParen);
                string first = theFormula.Substring(0, leftParen);
                string second = theFormula.Substring(leftParen + 1, rightParen - (leftParen + 1));

                // The first call always lands in Term1; the combining step below reads it from
                // there.
                ComputeChartFormula(first, second.Split(','), ECDProp.Term1, mf, dataBegin, dataEnd, mfOut, market, primaryMarket);

                // The search for a second '(' starts after the first ')'. Text after that ')' with
                // no further '(' is ignored, and Term1 stays as the result on its own.
                int leftParen2 = theFormula.IndexOf('(', rightParen);
                string op = String.Empty;
                if (-1 != leftParen2)
                {
                    int rightParen2 = theFormula.IndexOf(')', leftParen2);
                    // The operator must be exactly the one character right after the first ')',
                    // and the second name starts right after it. With "F(a) # G(b)" the operator
                    // becomes a space and the name becomes "# G".
                    op = theFormula.Substring(rightParen + 1, 1);
                    string first2 = theFormula.Substring(rightParen + 2, leftParen2 - (rightParen + 2));
                    string second2 = theFormula.Substring(leftParen2 + 1, rightParen2 - (leftParen2 + 1));
                    ComputeChartFormula(first2, second2.Split(','), ECDProp.Term2, mf, dataBegin, dataEnd, mfOut, market, primaryMarket);
                }

                // A count of zero means no warm-up, so every date is computed straight away.
                bool foundContracts = requiredPriorPeriods == 0;
                for (DateTime dt = dataBegin; dt < dataEnd; dt = dt.AddDays(1.0))
                {
                    if (GaldaZa.Utility.IsHoliday(dt))
                    {
                        continue;
                    }
                    // Each non-holiday date in the range must be a key in ContractDatas. A missing
                    // date gives position -1, GetByIndex then fails, and the catch below wraps the
                    // error.
                    int position = mf.Contract.ContractDatas.IndexOfKey(dt);
                    ContractData c = mf.Contract.ContractDatas.GetByIndex(position) as ContractData;
                    // The warm-up check runs only until one date passes. Later dates have at least
                    // as many earlier rows, so the flag then stays true for the rest of the range.
                    if (!foundContracts)
                    {
                        int priorPeriodCount = 0;
                        // Walks backwards from the row before the current date and counts rows
                        // that are neither holidays nor substitutes.
                        for (int j = position - 1; 0 <= j; --j)
                        {
                            ContractData cp = mf.Contract.ContractDatas.GetByIndex(j) as ContractData;
                            // For a negative count, rows dated before dataBegin end the search.
                            // The date test comes before the holiday test, so any such row stops
                            // the walk.
                            if (0 > requiredPriorPeriods)
                            {
                                if (cp.DataDate < dataBegin)
                                {
                                    break;
                                }
                            }
                            if (GaldaZa.Utility.IsHoliday(cp.DataDate))
                            {
                                continue;
                            }
                            if (cp.IsSubstitute)
                            {
                                continue;
                            }
                            if (0 > requiredPriorPeriods)
                            {
                                if (cp.IsSubstitute)
                                {
                                    continue;
                                }
                            }
                            ++priorPeriodCount;
                            // The search stops as soon as enough rows are found, so it never scans
                            // more of the history than it needs.
                            if (priorPeriodCount >= Math.Abs(requiredPriorPeriods))
                            {
                                break;
                            }
                        }

                        // Example with requiredPriorPeriods = 3: a date with only two usable rows
                        // before it gets Term1 = double.MinValue, and that marker is recorded as
                        // its computed value. The combining step is skipped for that date.
                        if (priorPeriodCount >= Math.Abs(requiredPriorPeriods))
                        {
                            foundContracts = true;
                        }
                        else
                        {
                            c.Term1 = Double.MinValue;
                            mf.ComputedValues[dt] = c.Term1;
                            continue;
                        }
                    }

                    // The operator is matched against entries in the localized string table. Term1
                    // then holds the result, so the Term2 column stays unchanged.
                    if (-1 != leftParen2)
                    {
                        if (string.Equals(op, LocalizedStrings.GetString(1318)))
                        {
                            c.Term1 -= c.Term2;
                        }
                        else if (string.Equals(op, LocalizedStrings.GetString(1321)))
                        {
                            // Dividing by zero stores 0.0 rather than letting the division yield
                            // an infinity or NaN.
                            if (0.0 != c.Term2)
                            {
                                c.Term1 /= c.Term2;
                            }
                            else
                            {
                                c.Term1 = 0.0;
                            }
                        }
                        else if (string.Equals(op, LocalizedStrings.GetString(1324)))
                        {
                            c.Term1 += c.Term2;
                        }
                        else if (string.Equals(op, LocalizedStrings.GetString(1327)))
                        {
                            c.Term1 *= c.Term2;
                        }
                        else
                        {
                            // This error is also caught below and wrapped again. The caller
                            // therefore sees it as the inner exception of the general failure
                            // message.
                            throw new VPException(string.Format(ForecastStrings.StaffOperatorNotSupported, op));
                        }
                    }

                    // Non-finite results are turned into double.MinValue, the same marker used for
                    // missing warm-up data. ComputeStdDev then leaves them out.
                    if (double.IsNaN(c.Term1) || double.IsPositiveInfinity(c.Term1) || double.IsNegativeInfinity(c.Term1))
                    {
                        ContractData cr = c;
                        c.Term1 = double.MinValue;
                        cr.Term1 = double.MinValue;
                    }
                    mf.ComputedValues[dt] = c.Term1;
                }

                // Zeroes both scratch columns on every row, not only on rows in the range. The
                // results live on only in mf.ComputedValues.
                foreach (ContractData c in mf.Contract.ContractDatas.Values)
                {
                    mf.Contract.SetValue(c.DataDate, ECDProp.Term1, 0.0);
                    mf.Contract.SetValue(c.DataDate, ECDProp.Term2, 0.0);
                }
            }
            catch (System.Exception e)
            {
                // Every failure above, whether from parsing, lookup, FastMath or the operator
                // check, comes out as one VPException. It names the market, the symbol and the
                // formula, and keeps the original error as its inner exception.
                throw new VPException(string.Format(ForecastStrings.StaffUnableToComputer, market.ToString(), mf.Contract.SymbolName, mf.Formula), e); 
            }
        }

        /// <summary>
        /// Fills the contract column named by "to" over [begin, end) for one call "name(args)". A
        /// plain ContractData property name is copied through computeSingle; any other name is
        /// matched to a FastMath indicator. Argument count and meaning depend on the branch: too
        /// few args or a non-integer where int.Parse runs throws, and ComputeMarketFact wraps that
        /// error.
        /// </summary>
        private void ComputeChartFormula(string name, string[] args, ECDProp to, VPModel.MarketFact mf, DateTime begin, DateTime end, VPModel.MarketFact mfOut, VPModel.Market market, VPModel.Market primaryMarket)
        {
            // offset is added to the first numeric argument of most branches. Changing it shifts
            // all of those branches together, but not the ones that leave it out, such as
            // MovingAverage and DetrendedPriceOscillator.
            int offset = 0;

            // The property check uses the name as given. The trimmed form below is used only when
            // matching indicator names.
            if (ContractData.IsCDProp(name))
            {
                ECDProp cd = ContractData.StringToProp(name);
                computeSingle(int.Parse(args[0]) + offset, cd, to, mf.Contract, begin, end);
                return;
            }

            // Leading and trailing spaces and '%' characters are removed, so "% X %" matches the
            // same entry as "X".
            string s = name.Trim(new char[] { ' ', '%' });
            if (string.Equals(s, LocalizedStrings.GetString(1330)))
            {
                // Variants that take no property argument hard-code which ContractData columns
                // they read. Variants that do take one read its name from args[0] through
                // ContractData.StringToProp.
                FastMath.AverageTrueRange(ECDProp.High, ECDProp.Low, ECDProp.Close, int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1337)))
            {
                FastMath.AverageTrueRange(ECDProp.PHigh, ECDProp.PLow, ECDProp.PClose, int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1348)))
            {
                FastMath.DoubleExponentialMovingAverage(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1357)))
            {
                FastMath.DirectionalMovementSystem(int.Parse(args[0]) + offset, int.Parse(args[1]), int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1364)))
            {
                FastMath.DetrendedPriceOscillator(ContractData.StringToProp(args[0]), int.Parse(args[1]), int.Parse(args[2]), 2, to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1371)))
            {
                FastMath.Ema(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1380)))
            {
                FastMath.EmaUI(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1144)))
            {
                FastMath.Macd(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), int.Parse(args[3]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1391)))
            {
                FastMath.MacdP(ECDProp.Close, ECDProp.PClose, int.Parse(args[0]) + offset, int.Parse(args[1]), int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1402)))
            {
                FastMath.Momentum(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1419)))
            {
                // This call takes its arguments in a different order from the others: args[2] goes
                // first and args[0] names the property. No offset is added.
                FastMath.MovingAverage(int.Parse(args[2]), ContractData.StringToProp(args[0]), 0, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1432)))
            {
                FastMath.OnBalanceVolume(int.Parse(args[0]) + offset, int.Parse(args[1]), 0, to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1449)))
            {
                FastMath.PriceOscillator(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), int.Parse(args[3]), 2, to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1206)))
            {
                FastMath.Rsi(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1466)))
            {
                FastMath.RsiP(ECDProp.Close, ECDProp.PClose, int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1475)) ||
                string.Equals(s, LocalizedStrings.GetString(1490)))
            {
                FastMath.Rwi(int.Parse(args[0]) + offset, int.Parse(args[1]), int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1503)))
            {
                FastMath.Sma(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1512)))
            {
                FastMath.SmaUI(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1523)))
            {
                FastMath.StochasticP(int.Parse(args[0]) + offset, int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]), int.Parse(args[4]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1544)))
            {
                FastMath.TSI(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), int.Parse(args[3]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1551)))
            {
                FastMath.TSIP(ECDProp.Close, ECDProp.PClose, int.Parse(args[0]) + offset, int.Parse(args[1]), int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1560)))
            {
                FastMath.WellesWilderSmoothing(ContractData.StringToProp(args[0]), int.Parse(args[1]) + offset, int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1591)))
            {
                FastMath.WilliamsAccumulationDistributionP(int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1616)))
            {
                // The three input columns come from fixed string-table entries, not from args.
                // Only the two numeric arguments are taken from the formula.
                FastMath.WilliamsAccumulationDistribution(ContractData.StringToProp(LocalizedStrings.GetString(1969)), ContractData.StringToProp(LocalizedStrings.GetString(1978)), ContractData.StringToProp(LocalizedStrings.GetString(1985)), int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1637)))
            {
                FastMath.WilliamsPctR(ContractData.StringToProp(LocalizedStrings.GetString(1969)), ContractData.StringToProp(LocalizedStrings.GetString(1978)), ContractData.StringToProp(LocalizedStrings.GetString(1985)), int.Parse(args[0]) + offset, int.Parse(args[1]), 1, to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1662)))
            {
                FastMath.WilliamsPctRUI(int.Parse(args[0]) + offset, int.Parse(args[1]), 1, to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1691)))
            {
                FastMath.WilliamsElectronicMarketAccumulationIndex(int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1716)))
            {
                FastMath.WilliamsProfessionalSentimentIndex(int.Parse(args[0]) + offset, int.Parse(args[1]), int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1739)))
            {
                FastMath.WilliamsOpportunityIndex(int.Parse(args[0]) + offset, to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1760)))
            {
                FastMath.AccumulationDistribution(int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1775)) ||
                string.Equals(s, LocalizedStrings.GetString(1804)) ||
                string.Equals(s, LocalizedStrings.GetString(1843)))
            {
                // Three separate names share this branch and get identical results.
                FastMath.BollingerBands(int.Parse(args[0]) + offset, int.Parse(args[1]), int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1882)))
            {
                FastMath.AroonOscilator(int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1911)))
            {
                FastMath.Aroon(int.Parse(args[0]) + offset, int.Parse(args[1]), int.Parse(args[2]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1922)))
            {
                FastMath.Volatility(int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1943)))
            {
                FastMath.RelativeVolatilityIndex(int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else if (string.Equals(s, LocalizedStrings.GetString(1950)))
            {
                FastMath.ChaikinAD(int.Parse(args[0]) + offset, int.Parse(args[1]), to, begin, end, mf.Contract);
            }
            else
            {
                // Any name that matches neither a property nor an indicator ends up here. The
                // thrown error is wrapped again by ComputeMarketFact.
                throw new VPException(string.Format(ForecastStrings.StaffUnknownFunction, name), LocalizedStrings.GetString(1996));
            }
            // Temporary columns are cleared only after an indicator runs. The property branch
            // returns before this line and needs no clearing.
            FastMath.ClearTemps(mf.Contract);
        }

        /// <summary>
        /// Copies prop into the "to" column for each non-holiday date. Each value is read through
        /// Contract.GetValue with the given offset, so the shift is whatever GetValue applies for
        /// that offset.
        /// </summary>
        private void computeSingle(int offset, ECDProp prop, ECDProp to, VPModel.Contract c, DateTime begin, DateTime end)
        {
            for (DateTime dt = begin; dt < end; dt = dt.AddDays(1.0))
            {
                if (GaldaZa.Utility.IsHoliday(dt))
                {
                    continue;
                }
                double val = c.GetValue(dt, offset, prop);
                c.SetValue(dt, to, val);
            }

        }

        /// <summary>
        /// Fills Mean, Maximum, Minimum and StdDev of mf from mf.ComputedValues. NaN,
        /// double.MinValue and double.MaxValue are ignored as markers of missing data. The
        /// deviation is the population form, dividing by the count rather than count - 1.
        /// </summary>
        public void ComputeStdDev(VPModel.MarketFact mf)
        {
            // An empty set gives all four statistics as 0.0.
            if (0 == mf.ComputedValues.Count)
            {
                mf.Mean = 0.0;
                mf.Maximum = 0.0;
                mf.Minimum = 0.0;
                mf.StdDev = 0.0;
                return;
            }

            mf.Mean = 0.0;
            mf.Maximum = 0.0;
            mf.Minimum = 0.0;
            // Maximum and Minimum start from the first usable value, not from zero, so an
            // all-negative series keeps its true maximum.
            bool first = true;
            int bad = 0;
            foreach (double d in mf.ComputedValues.Values)
            {
                if ((!Double.IsNaN(d)) && !(double.MinValue == d) && !(double.MaxValue == d))
                {
                    mf.Mean += d;
                    if (first)
                    {
                        first = false;
                        mf.Maximum = d;
                        mf.Minimum = d;
                    }
                    else
                    {
                        mf.Maximum = Math.Max(mf.Maximum, d);
                        mf.Minimum = Math.Min(mf.Minimum, d);
                    }
                }
                else
                {
                    ++bad;
                    continue;
                }
            }
            // Example: for values 2, 4 and double.MinValue, bad is 1 and count is 2, so Mean is 3.
            // The squared deviations sum to 1 + 1 = 2, and StdDev = sqrt(2 / 2) = 1.
            int count = mf.ComputedValues.Count - bad;
            // If every value is a marker, count is 0. Mean, Maximum, Minimum and StdDev then all
            // stay 0.0.
            if (0 < count)
            {
                mf.Mean /= (double)count;
            }

            mf.StdDev = 0.0;
            foreach (double d in mf.ComputedValues.Values)
            {
                if ((!Double.IsNaN(d)) && !(double.MinValue == d) && !(double.MaxValue == d))
                {
                    mf.StdDev += Math.Pow(d - mf.Mean, 2.0);

                }
                else
                {
                    continue;
                }
            }

            if (0 < count)
            {
                mf.StdDev = Math.Sqrt(mf.StdDev / count);
            }

            // An infinite input can make the mean infinite and the deviation NaN, so the deviation
            // falls back to 0.0.
            if (Double.IsNaN(mf.StdDev) || Double.IsPositiveInfinity(mf.StdDev))
            {
                mf.StdDev = 0.0;
            }
            return;
        }

        /// <summary>
        /// Replaces mf.ComputedValues with the propFrom column for each non-holiday date in [begin,
        /// end). Values are read at offset 0 and include any marker values as they are.
        /// </summary>
        public void CDtoMF(VPModel.Contract contract, ECDProp propFrom, VPModel.MarketFact mf, DateTime begin, DateTime end)
        {
            // Clearing first means dates outside the range do not survive from an earlier run.
            mf.ComputedValues.Clear();
            for (DateTime dt = begin; dt < end; dt = dt.AddDays(1.0))
            {
                if (GaldaZa.Utility.IsHoliday(dt))
                {
                    continue;
                }
                double val = contract.GetValue(dt, 0, propFrom);
                mf.ComputedValues[dt] = val;
            }
        }

        /// <summary>
        /// Writes mf.ComputedValues back into the propTo column for each non-holiday date in
        /// [begin, end).
        /// </summary>
        public void MFtoCD(VPModel.MarketFact mf, VPModel.Contract contract, ECDProp propTo, DateTime begin, DateTime end)
        {
            for (DateTime dt = begin; dt < end; dt = dt.AddDays(1.0))
            {
                if (GaldaZa.Utility.IsHoliday(dt))
                {
                    continue;
                }
                // The stored entry is cast to double, so every non-holiday date in the range must
                // hold a double there. A missing or non-double entry makes the lookup or cast
                // fail.
                double val = (double)mf.ComputedValues[dt];
                contract.SetValue(dt, propTo, val);
            }
        }

        /// <summary>
        /// Fills ciDiff with the per-day difference between two indicators' computed values. Both
        /// values are converted to display units first, and each is converted with its own
        /// indicator.
        /// </summary>
        public void ComputeDifference(VPModel.Contract contract, VPModel.ChartIndicator ci1, VPModel.ChartIndicator ci2, VPModel.ChartIndicator ciDiff, DateTime begin, DateTime end)
        {
            for (DateTime dt = begin; dt < end; dt = dt.AddDays(1.0))
            {
                if (GaldaZa.Utility.IsHoliday(dt))
                {
                    continue;
                }
                // Each non-holiday date must have a ContractData row here and a value in both
                // indicators' ComputedValues.
                ContractData c = contract.ContractDatas[dt] as ContractData;
                double val = double.MinValue;
                // Substitute rows get double.MinValue, the marker that ComputeStdDev skips,
                // instead of a difference.
                if (!c.IsSubstitute)
                {
                    double first = (double)ci1.MarketFact.ComputedValues[dt];
                    double second = (double)ci2.MarketFact.ComputedValues[dt];
                    // Conversion comes before subtraction, so the result is in display units.
                    // Example: displayed values of 5.0 and 3.5 store 1.5.
                    double front = contract.Market.GetDisplayValue(ci1.Indicator, first);
                    double back = contract.Market.GetDisplayValue(ci2.Indicator, second);
                    val = (front - back);
                }
                ciDiff.MarketFact.ComputedValues[dt] = val;
            }
        }

    }
}
