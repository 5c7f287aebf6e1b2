/*
 * Computes technical indicators over the dated entries of a Contract. Each public method walks
 * calendar days from dataBegin up to but excluding dataEnd and skips any day
 * GaldaZa.Utility.IsHoliday reports. It reads inputs through Contract.GetValue at positions
 * relative to that day and writes one result per day into propTo with Contract.SetValue. Composite
 * indicators chain the smoothers Sma, Ema and WellesWilderSmoothing, chosen by MovingAverage,
 * through the scratch properties Temp and Temp2 to Temp6, so a caller must not pass a scratch slot
 * that the called method also uses internally. double.MinValue marks a missing value in Ema_Aux
 * and AverageTrueRangeInternal.
 */
using System;
using System.Collections;

using Forecasting.Resources;
using VPModel;
using GaldaZa;
using Utility.Helpers;
using VPData;
using VPProperty;
using VPQuery;

namespace WelleDex
{
    /// <summary>
    /// Every member is static, so all state lives in the Contract passed to each call, including
    /// the Temp scratch properties that one method fills and the next one reads.
    /// </summary>
    public class FastMath
    {
        #region Private

        /// <summary>
        /// Averages the true range over the periods positions that end at offset. For each position
        /// i it takes the largest of |high − low|, |high − previous close| and |previous close −
        /// low|, with the previous close read at i − 1. For example, periods 3 and offset 0 read
        /// positions −2, −1 and 0 and divide the sum by 3. Rwi calls this with the predicted PHigh,
        /// PLow and PClose properties as well as the actual ones.
        /// </summary>
        private static double AverageTrueRangeInternal(ECDProp high, ECDProp low, ECDProp close,
                   int offset, int periods,
                   DateTime date, Contract contract)
        {
            double t = 0;
            for (int i = offset - periods + 1; i <= offset; i++)
            {
                double h = contract.GetValue(date, i, high);
                double l = contract.GetValue(date, i, low);
                double c_yesterday = contract.GetValue(date, i - 1, close);
                // A position with any input equal to double.MinValue adds nothing to t, but it
                // still counts in the divisor, so missing data pulls the average toward zero.
                if (!(double.MinValue == h || double.MinValue == l || double.MinValue == c_yesterday))
                {
                    // Worked case: high 12, low 10, previous close 13 gives max(2, 1) = 2, and
                    // then max(2, |13 − 10|) = 3 as the true range.
                    double tr = Calc.Max(Calc.Abs(h - l), Calc.Abs(h - c_yesterday));
                    if (double.MinValue != tr)
                    {
                        tr = Calc.Max(tr, Calc.Abs(c_yesterday - l));
                        if (double.MinValue != tr)
                            t += tr;

                    }
                }
            }

            // The divisor is always periods, not the number of positions that were summed; the
            // public callers keep periods at 1 or more.
            return t / periods;
        }

        /// <summary>
        /// Retorna o offSet de mercado com o desconto necessario par atraz em <paramref name="dataInicial"/> em <paramref name="period"/>.
        /// Os parametros out <paramref name="pInicial"/> e <paramref name="pFinal"/> indicam as os offSets que devem ser utilizados para percorrer <paramref name="contract" />
        /// </summary>
        private static void StartOrFinalDate(DateTime dataInicial, int offset, int period, Contract contract, out int pInicial,
            out int pFinal)
        {
            // The warm-up span is 2.5 × (period + 1), truncated to an int, so period 10 gives 27
            // entries. For an EMA with alpha 2/11 the seed then weighs about (9/11)^27 ≈ 0.004 in
            // the result.
            int div = (int)(2.5 * (period + 1));
            // pInicial is the series index of dataInicial shifted by offset. Callers use it as the
            // last index to fold, and it is not clamped.
            pInicial =  contract.ContractDatas.IndexOfKey(dataInicial) + offset;
            pFinal = pInicial - div;

            // Near the start of the series the window is cut at index 0, so the first dates get
            // fewer warm-up entries than div.
            if (pFinal < 0) pFinal = 0;
        }
        #endregion

        /// <summary>
        /// ((Sum[1/n * ((Current high - current close) OR (current high - yesterday close) OR (current low - yesterday close))] from a to a+n-1)
        /// </summary>
        public static void AverageTrueRange(ECDProp high, ECDProp low, ECDProp close, int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // AverageTrueRangeInternal divides by periods, so zero or negative periods are
            // rejected before any day is processed.
            if (periods <= 0)
                throw new InvalidArgumentException(ForecastStrings.FastMathATRPeriods, TradingResources.GreaterThanZero);

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                // Each day recomputes its whole window from scratch, so the cost is days × periods
                // and no value carries from one day to the next.
                double val_mean = AverageTrueRangeInternal(high, low, close, offset, periods, date, contract);

                contract.SetValue(date, propTo, double.MinValue == val_mean ? double.MinValue : val_mean);
            }
        }

        /// <summary>
        /// Double EMA, computed as 2 × EMA(x) − EMA(EMA(x)). For example, an EMA of 10 and an
        /// EMA-of-EMA of 9 give 11, which pulls the result toward recent values.
        /// </summary>
        internal static void DoubleExponentialMovingAverage(ECDProp propFrom, int offset, int periods, ECDProp propTo, DateTime dataBegin,
                                  DateTime dataEnd, Contract contract)
        {
            int initial, final;
            // Only the warm-up start index (final) is used here. It marks how far back the second
            // pass will read.
            StartOrFinalDate(dataBegin, offset, periods, contract, out initial, out final);

            // The first pass starts at the date of that warm-up entry and not at dataBegin, so
            // Temp already holds EMA values over the entries the second Ema folds for each target
            // date.
            ContractData start = contract.ContractDatas.GetByIndex(final) as ContractData;

            Ema(propFrom, offset, periods, ECDProp.Temp, start.DataDate, dataEnd, contract);
            // The second pass reads Temp, which the first pass wrote, so the two calls must run in
            // this order. Temp6 receives the EMA of the EMA.
            Ema(ECDProp.Temp, offset, periods, ECDProp.Temp6, dataBegin, dataEnd, contract);

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double first = contract.GetValue(date, 0, ECDProp.Temp);
                double second = contract.GetValue(date, 0, ECDProp.Temp6);

                // first and second were written for this same date by the two Ema passes, so
                // offset 0 reads them back.
                contract.SetValue(date, propTo, 2 * first - second);
            }
        }

        public static void DetrendedPriceOscillator(ECDProp propFrom, int offset, int periods, int maType, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // MovingAverage below writes its result into Temp on every day, so a Temp input or
            // output would be overwritten mid-loop.
            if (propFrom == ECDProp.Temp || propTo == ECDProp.Temp)
                throw new InvalidArgumentException(ForecastStrings.FastMathDPO, "propFrom");

            // Integer division: periods 20 gives shift 11, and periods 5 gives 5 / 2 + 1 = 3.
            int shift = periods / 2 + 1;

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                // Runs the chosen average for this single day (date to date + 1) on the source
                // shifted shift positions back. Each of Sma, Ema and WellesWilderSmoothing
                // restarts its state on a call, so the one-day call stands alone. An unsupported
                // maType throws inside MovingAverage.
                MovingAverage(maType, propFrom, offset - shift, periods, ECDProp.Temp, date, date.AddDays(1), contract);

                double value = double.MinValue;
                double average = contract.GetValue(date, offset, ECDProp.Temp);
                double price = contract.GetValue(date, offset, propFrom);

                // A day where the average or the price is double.MinValue writes nothing, so
                // propTo keeps whatever that day held before.
                if (double.MinValue != average && double.MinValue != price)
                {
                    value = price - average;
                    contract.SetValue(date, propTo, value);
                }
            }
        }

        /// <summary>
        /// Wilder's directional movement system. output 2 returns +DI and output 3 returns −DI,
        /// both as percents of the smoothed true range. output 4 returns DX, output 1 returns an
        /// Ema of DX, and output 5 returns the average of that Ema now and half the periods
        /// earlier. The method uses Temp for true range and later DX, Temp6 for plus and later the
        /// smoothed DX, and Temp2 for minus and later the output 5 result.
        /// </summary>
        public static void DirectionalMovementSystem(int offset, int periods, int output, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            if (periods <= 0)
                throw new InvalidArgumentException(ForecastStrings.FastMathGenericPeriodsGT.FormatWith("DMS", 1), "periods");

            // Only the five outputs handled below are accepted. Any other value would fall through
            // every branch and leave propTo unwritten.
            if (output != 1 && output != 2 && output != 3 && output != 4 && output != 5)
                throw new InvalidArgumentException(ForecastStrings.FastMathDMSOutput, "output");

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                // The values at offset − 1 serve as the previous bar and those at offset as the
                // current bar.
                double h_n_1 = contract.GetValue(date, offset - 1, ECDProp.High);
                double l_n_1 = contract.GetValue(date, offset - 1, ECDProp.Low);
                double c_n_1 = contract.GetValue(date, offset - 1, ECDProp.Close);
                double h_d = contract.GetValue(date, offset, ECDProp.High);
                double l_d = contract.GetValue(date, offset, ECDProp.Low);

                double n0 = h_d - l_d;
                double n1 = Calc.Abs(h_d - c_n_1);
                double n2 = Calc.Abs(c_n_1 - l_d);
                // Example: high 12, low 10, previous close 13 gives n0 2, n1 1, n2 3, so the true
                // range is 3.
                double trueRange = Calc.Max(n0, Calc.Max(n1, n2));

                contract.SetValue(date, ECDProp.Temp, trueRange);

                double upMove = h_d - h_n_1;
                double downMove = l_n_1 - l_d;

                // A move counts only when it is positive and larger than the opposite move. A high
                // up 1 and a low down 1 is a tie, so plus and minus are both stored as 0.
                if (upMove > 0 && upMove > downMove)
                    contract.SetValue(date, ECDProp.Temp6, upMove);
                else
                    contract.SetValue(date, ECDProp.Temp6, 0);

                if (downMove > 0 && downMove > upMove)
                    contract.SetValue(date, ECDProp.Temp2, downMove);
                else
                    contract.SetValue(date, ECDProp.Temp2, 0);
            }

            // The smoothing reads each day's value before it writes the smoothed value to the same
            // day, so smoothing in place is safe. Its running value starts at 0 at dataBegin, so
            // the first days lean toward zero.
            WellesWilderSmoothing(ECDProp.Temp, 0, periods, ECDProp.Temp, dataBegin, dataEnd, contract);
            WellesWilderSmoothing(ECDProp.Temp6, 0, periods, ECDProp.Temp6, dataBegin, dataEnd, contract);
            WellesWilderSmoothing(ECDProp.Temp2, 0, periods, ECDProp.Temp2, dataBegin, dataEnd, contract);

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double trueRange = contract.GetValue(date, 0, ECDProp.Temp);
                // A zero smoothed true range would divide by zero, so both directional values
                // become 0 for that day.
                if (trueRange == 0)
                {
                    contract.SetValue(date, ECDProp.Temp6, 0);
                    contract.SetValue(date, ECDProp.Temp2, 0);
                }
                else
                {
                    double plus = contract.GetValue(date, 0, ECDProp.Temp6);
                    // plus and minus are rewritten in place as percentages of the true range: plus
                    // 1.5 over true range 3 gives 50.
                    contract.SetValue(date, ECDProp.Temp6, 100 * plus / trueRange);
                    double minus = contract.GetValue(date, 0, ECDProp.Temp2);
                    contract.SetValue(date, ECDProp.Temp2, 100 * minus / trueRange);
                }
            }

            // Outputs 2 and 3 return before DX is computed, so Temp still holds the smoothed true
            // range when they finish.
            if (output == 2)
            {
                CopyValues(ECDProp.Temp6, propTo, dataBegin, dataEnd, contract);
                return;
            }

            if (output == 3)
            {
                CopyValues(ECDProp.Temp2, propTo, dataBegin, dataEnd, contract);
                return;
            }

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double plus = contract.GetValue(date, 0, ECDProp.Temp6);
                double minus = contract.GetValue(date, 0, ECDProp.Temp2);

                double dx = 0;
                // DX = 100 × |plus − minus| / (plus + minus). Plus 30 and minus 10 give 100 × 20 /
                // 40 = 50, and 0 when both are zero.
                if (plus + minus != 0)
                    dx = 100 * Calc.Abs(plus - minus) / (plus + minus);

                contract.SetValue(date, ECDProp.Temp, dx);
            }

            if (output == 4)
            {
                CopyValues(ECDProp.Temp, propTo, dataBegin, dataEnd, contract);
                return;
            }

            // maType 2 selects Ema. It overwrites Temp6, which no longer needs the +DI values for
            // outputs 1 and 5.
            MovingAverage(2, ECDProp.Temp, 0, periods, ECDProp.Temp6, dataBegin, dataEnd, contract);

            if (output == 1)
            {
                CopyValues(ECDProp.Temp6, propTo, dataBegin, dataEnd, contract);
                return;
            }

            if (output == 5)
            {
                // Rounded away from zero: periods 14 gives half 7, and periods 5 gives 2.5, which
                // rounds to 3.
                int half = (int)Math.Round(periods / 2d, MidpointRounding.AwayFromZero);

                for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
                {
                    if (GaldaZa.Utility.IsHoliday(date))
                        continue;

                    double adx = contract.GetValue(date, 0, ECDProp.Temp6);
                    // Reads the smoothed DX half positions before this day. Days before dataBegin
                    // hold whatever Temp6 already had, because Ema wrote only from dataBegin
                    // onward.
                    double adxBefore = contract.GetValue(date, -half, ECDProp.Temp6);
                    // Rounded to two decimals: 25.456 and 30.0 average to 27.728, which becomes
                    // 27.73.
                    double adxr = Math.Round((adx + adxBefore) / 2, 2);

                    contract.SetValue(date, ECDProp.Temp2, adxr);
                }

                CopyValues(ECDProp.Temp2, propTo, dataBegin, dataEnd, contract);
            }
        }

        /// <summary>
        /// For every date the EMA is rebuilt from scratch over series entries (not calendar days).
        /// It seeds with propFrom at the warm-up start index from StartOrFinalDate, then folds each
        /// later entry up to index(date) + offset through Ema_Aux. With periods 3 (alpha 0.5), the
        /// values 10, 12, 14 give 11 and then 12.5. Because no state carries between dates, a
        /// one-day call is valid, but propFrom and propTo must differ: an in-place run would feed
        /// already-smoothed entries into later dates.
        /// </summary>
        public static void Ema(ECDProp propFrom, int offset, int periods, ECDProp propTo, DateTime dataBegin,
            DateTime dataEnd, Contract contract)
        {
            // Ema_Aux divides by 1 + periods, and StartOrFinalDate sizes the window from periods,
            // so periods must be at least 1.
            if (periods < 1)
                throw new InvalidArgumentException("periods", TradingResources.GreaterThanZero);

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                int initial, final;
                StartOrFinalDate(date, offset, periods, contract, out initial, out final);

                // If the seed is double.MinValue, Ema_Aux adopts the first non-missing value that
                // follows as the new starting point.
                double prev = ((ContractData)contract.ContractDatas.GetByIndex(final)).GetProp(propFrom);
                for (int i = final + 1; i <= initial; i++)
                {
                    int offSetDataBase = i;
                    double val = ((ContractData)contract.ContractDatas.GetByIndex(offSetDataBase)).GetProp(propFrom);
                    prev = Ema_Aux(periods, val, prev);
                }

                contract.SetValue(date, propTo, prev);
            }
        }

        /// <summary>
        /// Same algorithm as Ema, except that an index whose entry is not a ContractData is skipped
        /// instead of read. The fold then moves on with the previous value unchanged.
        /// </summary>
        public static void EmaUI(ECDProp propFrom, int offset, int periods, ECDProp propTo, DateTime dataBegin,
            DateTime dataEnd, Contract contract)
        {
            if (periods < 1)
                throw new InvalidArgumentException("periods", TradingResources.GreaterThanZero);

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                int initial, final;
                StartOrFinalDate(date, offset, periods, contract, out initial, out final);

                double prev = ((ContractData) contract.ContractDatas.GetByIndex(final)).GetProp(propFrom);
                for (int i = final + 1; i <= initial; i++)
                {
                    int offSetDataBase = i;
                    var dica = contract.ContractDatas.GetByIndex(offSetDataBase) as ContractData;
                    // A skipped index adds no step, so the EMA over a gap weights the remaining
                    // entries as if they were adjacent.
                    if (dica == null) continue;
                    double val = dica.GetProp(propFrom);

                    prev = Ema_Aux(periods, val, prev);
                }

                contract.SetValue(date, propTo, prev);
            }
        }

        /// <summary>
        /// Exponential Moving Average aplicado na ECDProp passado na variavel <paramref name="propFromActual" />
        /// </summary>
        public static void EmaP(ECDProp propFromActual, ECDProp propFromPredicted, int offset, int periods, 
                                ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // Computes the plain EMA into propTo first. The loop below reads it back as the
            // starting point for one extra step.
            Ema(propFromActual, offset, periods, propTo, dataBegin, dataEnd, contract);

            // Agora aplica EMA novamente no valor utilizando para isso o valor futuro previsto

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                // The extra step runs only when a ContractData exists at index(date) + offset.
                // Other days keep the plain EMA.
                int currentOffset = contract.ContractDatas.IndexOfKey(date) + offset;
                if ((contract.ContractDatas.GetByIndex(currentOffset) as ContractData) != null)
                {
                    double prev = contract.GetValue(date, 0, propTo);
                    double val = contract.GetValue(date, offset, propFromPredicted);

                    // One more Ema_Aux step with the predicted value. With periods 3, an EMA of
                    // 12.5 and a prediction of 14.5 give 13.5. A prediction of double.MinValue
                    // leaves the EMA unchanged.
                    prev = Ema_Aux(periods, val, prev);

                    contract.SetValue(date, propTo, prev);
                }
            }
        }

        /// <summary>
        /// MACD line: short EMA minus long EMA of propFrom, using Temp and Temp6 as scratch.
        /// Nothing checks that periodsShort is below periodsLong; equal periods give 0 every day.
        /// </summary>
        public static void Macd(ECDProp propFrom, int offset, int periodsShort, int periodsLong,
                            ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // Both periods must be above 2. The exception names only periodsLong, even when
            // periodsShort is the one that fails.
            if (periodsLong <= 2 || periodsShort <= 2)
                throw new InvalidArgumentException(ForecastStrings.FastMathGenericPeriodsGT.FormatWith(TradingResources.FastMathMacd, 2), "periodsLong");

            Ema(propFrom, offset, periodsShort, ECDProp.Temp, dataBegin, dataEnd, contract);
            Ema(propFrom, offset, periodsLong, ECDProp.Temp6, dataBegin, dataEnd, contract);

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double val_short = contract.GetValue(date, 0, ECDProp.Temp);
                double val_long = contract.GetValue(date, 0, ECDProp.Temp6);

                // Example: a short EMA of 12.5 and a long EMA of 11.8 give 0.7.
                contract.SetValue(date, propTo, val_short - val_long);
            }
        }

        /// <summary>
        /// Same as Macd, but each EMA comes from EmaP, so the last step of both averages uses the
        /// predicted value.
        /// </summary>
        public static void MacdP(ECDProp propFromActual, ECDProp propFromPredicted, int offset, int periodsShort, int periodsLong, 
                            ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            if (periodsLong <= 2 || periodsShort <= 2)
                throw new InvalidArgumentException(ForecastStrings.FastMathGenericPeriodsGT.FormatWith(TradingResources.FastMathMacd, 2), "periodsLong");

            // Temp and Temp6 must be filled before the loop reads them. EmaP writes its own
            // propTo, so these two calls do not disturb each other.
            EmaP(propFromActual, propFromPredicted, offset, periodsShort, ECDProp.Temp, dataBegin, dataEnd, contract);
            EmaP(propFromActual, propFromPredicted, offset, periodsLong, ECDProp.Temp6, dataBegin, dataEnd, contract);

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double val_short = contract.GetValue(date, 0, ECDProp.Temp);
                double val_long = contract.GetValue(date, 0, ECDProp.Temp6);

                contract.SetValue(date, propTo, val_short - val_long);
            }
        }


        /// <summary>
        /// Indicador técnico que calcula a diferença em percentual entre o valor de um dado período e
        /// n períodos antes, portanto um veículo que teve uma alta, terá este indicador apontando um valor
        /// positivo e um que sofreu uma baixa apontará para uma valor negativo.
        /// Calculo (valor em d1/valor em d0) – 100
        /// </summary>
        /// <param name="propFrom">ECDProp que será utilizada</param>
        /// <param name="offset">offset para ajuste de leitura (zero se não é necessário ajuste)</param>
        /// <param name="periods">Valor principal de n períodos antes</param>
        /// <param name="propTo">ECDProp que será armazenado o cálculo</param>
        /// <param name="dataBegin">Data inicial</param>
        /// <param name="dataEnd">Data final</param>
        /// <param name="contract">Contrato atrelado ao cálculo</param>
        public static void Momentum(ECDProp propFrom, int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // Each day compares the value at offset with the value periods positions earlier. No
            // period check is made; periods 0 compares a value with itself and gives 0.
            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;
                double dataAtualIndicador = contract.GetValue(dataAtual, offset, propFrom);
                double dataAnteriorIndicador = contract.GetValue(dataAtual, offset - periods, propFrom);
                double indicador = 0;
                // Example: 110 against 100 gives 100 × 110 / 100 − 100 = 10. An earlier value of 0
                // makes this a double division by zero, which yields an infinity or NaN.
                indicador = (100*dataAtualIndicador/dataAnteriorIndicador) - 100;
                contract.SetValue(dataAtual, propTo, indicador);
            }
        }

        /// <summary>
        /// se <see cref="ECDProp.Close" /> for maior do que <see cref="ECDProp.Close"/>, <see cref="ECDProp.Volume"/> para períodos passados é positivo
        /// se <see cref="ECDProp.Close" /> for menor do que <see cref="ECDProp.Close"/>, <see cref="ECDProp.Volume"/> para períodos passados é negativo
        /// </summary>
        public static void OnBalanceVolume(int offset, int periods, int output, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // A windowed on-balance volume, not a running total. Over the periods positions ending
            // at offset, it adds the volume when the close rose from the previous position and
            // subtracts it when the close fell. Unchanged closes add nothing.
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                // Reset for every day, so each result depends only on its own window. Closes 10,
                // 11, 11, 9 with volume 100 each give +100 + 0 − 100 = 0.
                double On_balance_volume = 0;

                for (int i = offset - periods + 1; i <= offset; i++)
                {
                    double close = contract.GetValue(date, i, ECDProp.Close);
                    double close_yesterday = contract.GetValue(date, i - 1, ECDProp.Close);
                    double volume = contract.GetValue(date, i, ECDProp.Volume);

                    if (close > close_yesterday)
                    {
                        On_balance_volume += volume;
                    }
                    else if (close < close_yesterday)
                    {
                        On_balance_volume -= volume;
                    }
                }


                contract.SetValue(date, propTo, On_balance_volume);
            }
        }

        /// <summary>
        /// Price oscillator = (PX day 1 - PX day2) / PX day 2
        /// </summary>
        public static void PriceOscillator(ECDProp propFrom, int offset, int longCycle, int shortCycle, int maType, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            if (maType != 1 && maType != 2 && maType != 3)
                throw new InvalidArgumentException(ForecastStrings.FastMathPOmaType, "maType");

            // A long cycle shorter than the short cycle is rejected. Equal cycles are allowed and
            // give 0 every day.
            if (longCycle < shortCycle)
                throw new InvalidArgumentException(ForecastStrings.FastMathPOLongShortCycle, "longCycle");

            // The short average goes to Temp and the long one to Temp6. The loop below reads both
            // at offset 0 because each was written for its own date.
            MovingAverage(maType, propFrom, offset, shortCycle, ECDProp.Temp, dataBegin, dataEnd, contract);
            MovingAverage(maType, propFrom, offset, longCycle, ECDProp.Temp6, dataBegin, dataEnd, contract);

            //PX day 1
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double px_day1 = contract.GetValue(date, 0, ECDProp.Temp);
                double px_day2 = contract.GetValue(date, 0, ECDProp.Temp6);

                // The result is a fraction of the long average, not a percent: 10.5 against 10
                // gives 0.05. If the long average is zero the short one is the divisor (2 against
                // 0 gives 1), and if both are zero the divisor is 1 and the result 0.
                double result = (px_day1 - px_day2) / (px_day2 != 0 ? px_day2 : px_day1 != 0 ? px_day1 : 1);
                contract.SetValue(date, propTo, result);
            }
        }

        /// <summary>
        /// An RSI that smooths gains and losses with the EMA factor 2/(1 + periods) instead of
        /// Wilder's 1/periods. It reads periods + 1 one-step changes, ending with the change from
        /// offset − 1 to offset.
        /// </summary>
        public static void Rsi(ECDProp propFrom, int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // periods below 2 would leave no steps for the inner loop, so the lower bound is 2.
            if (periods < 2)
                throw new InvalidArgumentException(ForecastStrings.FastMathGenericPeriodsGT.FormatWith(TradingResources.FastMathRSI, 2), "periods");

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                // The oldest change in the window, from offset − periods − 1 to offset − periods,
                // seeds the average gain a0 and loss b0.
                double d_n = contract.GetValue(date, offset - periods, propFrom);
                double d_n_menos_1 = contract.GetValue(date, offset - periods - 1, propFrom);

                double a0 = d_n > d_n_menos_1 ? d_n - d_n_menos_1 : 0;
                double b0 = d_n < d_n_menos_1 ? d_n_menos_1 - d_n : 0;

                // Folds the next periods − 1 changes, each comparing position offset − periods + i
                // with the position before it.
                for (int i = 1; i < periods; i++)
                {
                    d_n = contract.GetValue(date, offset - periods + i, propFrom);
                    d_n_menos_1 = contract.GetValue(date, offset - periods + i - 1, propFrom);

                    double an = d_n > d_n_menos_1 ? d_n - d_n_menos_1 : 0;
                    double bn = d_n < d_n_menos_1 ? d_n_menos_1 - d_n : 0;

                    a0 = Ema_Aux(periods, an, a0);
                    b0 = Ema_Aux(periods, bn, b0);
                }

                // The change into the current position is folded last, so today's move has the
                // full alpha weight.
                d_n = contract.GetValue(date, offset, propFrom);
                d_n_menos_1 = contract.GetValue(date, offset - 1, propFrom);

                double ad = d_n > d_n_menos_1 ? d_n - d_n_menos_1 : 0;
                double bd = d_n < d_n_menos_1 ? d_n_menos_1 - d_n : 0;

                a0 = Ema_Aux(periods, ad, a0);
                b0 = Ema_Aux(periods, bd, b0);

                // When b0 is 0 and a0 is positive, rs is positive infinity and rsi works out to
                // 100. When both are 0, the division gives NaN. Example: a0 2 and b0 1 give rs 2
                // and rsi 100 − 100/3 ≈ 66.67.
                double rs = a0 / b0;

                double rsi = 100 - 100 / (1 + rs);

                contract.SetValue(date, propTo, rsi);
            }
        }


        /// <summary>
        /// RSI over the long warm-up window from StartOrFinalDate, read by series index. One final
        /// step compares the predicted value at the target entry with its actual value.
        /// </summary>
        public static void RsiP(ECDProp propFromActual,
                                    ECDProp propFromPredicted,
                                    int offset,
                                    int periods,
                                    ECDProp propTo,
                                    DateTime dataBegin,
                                    DateTime dataEnd,
                                    Contract contract)
        {
            if (periods < 2)
                throw new InvalidArgumentException(ForecastStrings.FastMathGenericPeriodsGT.FormatWith(TradingResources.FastMathRSI, 2), "periods");

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                int start, final;
                // start is index(date) + offset and final is the warm-up start, which gives about
                // 2.5 × (periods + 1) entries of history.
                StartOrFinalDate(date, offset, periods, contract, out start, out final);

                var main_data_sample = contract.ContractDatas.GetByIndex(final) as ContractData;
                // The entry before the seed, or the seed itself at index 0, which gives a first
                // change of zero.
                var before_first_data_sample = contract.ContractDatas.GetByIndex(final > 0 ? final - 1 : 0) as ContractData;
                double a_n = 0;
                double b_n = 0;


                double d_n = main_data_sample.GetProp(propFromActual);
                double d_n_menos_1 = before_first_data_sample.GetProp(propFromActual);
                a_n = d_n > d_n_menos_1 ? d_n - d_n_menos_1 : 0;
                b_n = d_n < d_n_menos_1 ? d_n_menos_1 - d_n : 0;
                // d_n_menos_1 always holds the previous actual value, so each step compares
                // neighbouring series entries.
                d_n_menos_1 = d_n;

                // The loop includes the target entry itself, using its actual value.
                for (int i = final + 1; i <= start; i++)
                {
                    int offSetDataBase = i;

                    var data = contract.ContractDatas.GetByIndex(offSetDataBase) as ContractData;
                    d_n = data.GetProp(propFromActual);

                    double an = d_n > d_n_menos_1 ? d_n - d_n_menos_1 : 0;
                    double bn = d_n < d_n_menos_1 ? d_n_menos_1 - d_n : 0;

                    a_n = Ema_Aux(periods, an, a_n);
                    b_n = Ema_Aux(periods, bn, b_n);

                    d_n_menos_1 = d_n;
                }

                var predicted = contract.ContractDatas.GetByIndex(start) as ContractData;
                if (predicted != null)
                {
                    // The predicted step measures propFromPredicted at the target against
                    // propFromActual at the same target, because d_n_menos_1 now holds that actual
                    // value.
                    d_n = predicted.GetProp(propFromPredicted);

                    double an = d_n > d_n_menos_1 ? d_n - d_n_menos_1 : 0;
                    double bn = d_n < d_n_menos_1 ? d_n_menos_1 - d_n : 0;

                    a_n = Ema_Aux(periods, an, a_n);
                    b_n = Ema_Aux(periods, bn, b_n);
                }

                // Same division rules as Rsi: no losses with some gains gives 100, and no movement
                // at all gives NaN.
                double rs = a_n / b_n;

                double rsi = 100 - 100 / (1 + rs);

                contract.SetValue(date, propTo, rsi);
            }
        }

        #region RelativeWill

        /// <summary>
        /// For each day, takes the largest ratio over look-back lengths 2 to periods + 1. The ratio
        /// is a range divided by the average true range times the square root of the length. output
        /// 1 pairs the current high with an earlier low; any other output pairs an earlier high
        /// with the current low. The last length uses the predicted PLow, PHigh and PClose
        /// properties.
        /// </summary>
        public static void Rwi(int offset, int periods, int output, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;
                // Both endpoints start at the current bar. Each pass then replaces only one of
                // them, depending on output.
                double lowAtual = contract.GetValue(dataAtual, offset, ECDProp.Low);
                double highAtual = contract.GetValue(dataAtual, offset, ECDProp.High);
                double rwi = double.MinValue;

                // O laço percorre de 2ª até n+1ª data anterior ao dia atual
                for (int periodo = 2; periodo <= periods + 1; periodo++)
                {
                    // Lengths 2 to periods read actual data. Length periods + 1 takes the
                    // predicted branch. When periods is 1, only the predicted branch runs.
                    if (periodo != (periods + 1))
                    {
                        if (output == 1)
                            lowAtual = contract.GetValue(dataAtual, offset - periodo, ECDProp.Low);
                        else
                            highAtual = contract.GetValue(dataAtual, offset - periodo, ECDProp.High);

                        // Average true range over periodo positions ending at offset − 1, so it
                        // leaves out the current bar.
                        double medioAtual = AverageTrueRangeInternal(ECDProp.High, ECDProp.Low, ECDProp.Close, offset - 1,
                                                                     periodo, dataAtual, contract);

                        // Example: a high of 15, a low of 5 four bars back and an ATR of 2.5 give
                        // 10 / (2.5 × √4) = 2. A zero ATR skips that length.
                        if (medioAtual != 0)
                            rwi = Calc.Max(rwi, (highAtual - lowAtual) / (medioAtual * Calc.Sqrt(periodo)));
                    }
                    else
                    {
                        // The predicted branch reads its endpoint at offset − periodo − 1, and its
                        // ATR spans periodo − 1 positions of predicted data.
                        if (output == 1)
                            lowAtual = contract.GetValue(dataAtual, offset - periodo - 1, ECDProp.PLow);
                        else
                            highAtual = contract.GetValue(dataAtual, offset - periodo - 1, ECDProp.PHigh);

                        double medioAtual = AverageTrueRangeInternal(ECDProp.PHigh, ECDProp.PLow, ECDProp.PClose,
                                                                     offset - 1, periodo - 1, dataAtual, contract);

                        if (medioAtual != 0)
                            rwi = Calc.Max(rwi, (highAtual - lowAtual) / (medioAtual * Calc.Sqrt(periodo - 1)));
                    }
                }

                // If no length produced a ratio, the day stores 0 instead of the double.MinValue
                // starting value.
                if (rwi == double.MinValue)
                    rwi = 0;
                contract.SetValue(dataAtual, propTo, rwi);
            }
        }

        #endregion
        /// <summary>
        /// Executa a SMA
        /// </summary>
        public static void Sma(ECDProp propFrom, int offset, int periods, ECDProp propTo, DateTime dataBegin,
            DateTime dataEnd, Contract contract)
        {
            if (periods < 1)
                throw new InvalidArgumentException(ForecastStrings.FastMathGenericPeriodsGT.FormatWith(TradingResources.FastMathSMA, 1), "periods");


            int start = contract.ContractDatas.IndexOfKey(dataBegin) + offset;
            Queue queue = new Queue(periods);
            double sum = 0;
            // The seed is taken by series index, while the updates below happen once per
            // non-holiday calendar day read through GetValue.
            for (int i = start - periods; i < start; i++)
            {
                // An index before the start of the series adds 0, so the first averages near the
                // series start lean toward zero.
                double val = i < 0 ? 0 : ((ContractData)contract.ContractDatas.GetByIndex(i)).GetProp(propFrom);
                sum += val;
                queue.Enqueue(val);
            }

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double newValue = contract.GetValue(date, offset, propFrom);
                // Each day removes exactly one value and adds one, so the queue never runs empty
                // and always holds periods values.
                double removedValue = (double)queue.Dequeue();

                queue.Enqueue(newValue);

                sum = sum - removedValue + newValue;
                contract.SetValue(date, propTo, sum / periods);
            }
        }

        /// <summary>
        /// The same rolling average as Sma, but each day's value is read by series index. A day
        /// without a ContractData at index(date) + offset is skipped.
        /// </summary>
        public static void SmaUI(ECDProp propFrom, int offset, int periods, ECDProp propTo, DateTime dataBegin,
                                DateTime dataEnd, Contract contract)
        {
            if (periods < 1)
                throw new InvalidArgumentException(ForecastStrings.FastMathGenericPeriodsGT.FormatWith(TradingResources.FastMathSMA, 1), "periods");


            int start = contract.ContractDatas.IndexOfKey(dataBegin) + offset;
            Queue queue = new Queue(periods);
            double sum = 0;
            for (int i = start - periods; i < start; i++)
            {
                // Unlike Sma, negative indices get no guard here, so the seed needs periods
                // entries of history before the start index.
                double val = ((ContractData) contract.ContractDatas.GetByIndex(i)).GetProp(propFrom);
                sum += val;
                queue.Enqueue(val);
            }

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                int currentOffset = contract.ContractDatas.IndexOfKey(date) + offset;
                var currentData = contract.ContractDatas.GetByIndex(currentOffset) as ContractData;

                // A skipped day leaves the queue and the sum unchanged and does not write propTo.
                if (currentData == null)
                    continue;

                double newValue = currentData.GetProp(propFrom);
                double removedValue = (double) queue.Dequeue();

                queue.Enqueue(newValue);

                sum = sum - removedValue + newValue;
                contract.SetValue(date, propTo, sum / periods);
            }   
        }

        /// <summary>
        /// Stochastic %K: where the predicted close sits within the range of predicted lows and
        /// highs over the last periods positions, as 0 to 100. The raw value is written into propTo
        /// and then smoothed in place with kSlowingPeriods. output 2 then smooths a second time
        /// with dSlowingPeriods.
        /// </summary>
        public static void Stochastic(int offset, int periods, int kSlowingPeriods, int dSlowingPeriods, int maType, int output, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            if (kSlowingPeriods < 0 || dSlowingPeriods < 0)
                throw new InvalidArgumentException(ForecastStrings.FastMathStochastic);

            // Starts max(kSlowingPeriods, dSlowingPeriods) calendar days early, stepping back past
            // holidays, so raw values exist before dataBegin for the smoothing to use.
            DateTime dataInicial = dataBegin.AddDays(-Math.Max(kSlowingPeriods, dSlowingPeriods));
            while (GaldaZa.Utility.IsHoliday(dataInicial))
                dataInicial = dataInicial.AddDays(-1);

            for (DateTime dataAtual = dataInicial; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                double currentClose = contract.GetValue(dataAtual, offset, ECDProp.PClose);
                double minValue = double.MaxValue;
                double maxValue = double.MinValue;

                // The window covers positions offset, offset − 1, down to offset − periods + 1.
                for (int i = 0; i < periods; i++)
                {
                    minValue = Calc.Min(minValue, contract.GetValue(dataAtual, offset - i, ECDProp.PLow));
                    maxValue = Calc.Max(maxValue, contract.GetValue(dataAtual, offset - i, ECDProp.PHigh));
                }

                double val = 0;
                // A flat range stores 0. Example: close 12, low 10, high 15 gives (12 − 10) / 5 ×
                // 100 = 40.
                if (maxValue != minValue)
                {
                    val = (currentClose - minValue) / (maxValue - minValue) * 100;
                }

                contract.SetValue(dataAtual, propTo, val);
            }

            //Faz a media móvel da mensagem
            MovingAverage(maType, propTo, 0, kSlowingPeriods, propTo, dataBegin, dataEnd, contract);
            // The second pass smooths the already smoothed series again, in place. Sma reads each
            // day's value before it overwrites it.
            if (output == 2)
                MovingAverage(maType, propTo, 0, dSlowingPeriods, propTo, dataBegin, dataEnd, contract);
        }

        /// <summary>
        /// A %K variant whose window holds periods − 1 actual bars plus the predicted bar. The raw
        /// value goes to Temp. output 1 returns its simple average over kSlowingPeriods. output 2
        /// averages that again over dSlowingPeriods, with Temp6 as scratch. Any other output leaves
        /// propTo unwritten.
        /// </summary>
        public static void StochasticP(int offset, int periods,
                                            int kSlowingPeriods, int dSlowingPeriods, int output,
                                            ECDProp propTo,
                                            DateTime dataBegin, 
                                            DateTime dataEnd, 
                                            Contract contract) 
        {
            if (kSlowingPeriods < 0 || dSlowingPeriods < 0)
                throw new InvalidArgumentException(ForecastStrings.FastMathStochastic);

            // Starts kSlowingPeriods + dSlowingPeriods back, counted with
            // GaldaZa.Utility.DecreaseDate, so both averaging passes find raw values before
            // dataBegin.
            for (DateTime dataAtual = GaldaZa.Utility.DecreaseDate(dataBegin, kSlowingPeriods + dSlowingPeriods); dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                double currentClose = contract.GetValue(dataAtual, offset, ECDProp.Close);

                double minValue = double.MaxValue;
                double maxValue = double.MinValue;

                // With periods 5 and offset 0, positions −3 to 0 use actual Low and High. The last
                // step (i = 1) reads PLow and PHigh at position 0.
                for (int i = offset - periods + 2; i <= offset + 1; i++)
                {
                    if (i != offset + 1)
                    {
                        minValue = Calc.Min(minValue, contract.GetValue(dataAtual, i, ECDProp.Low));
                        maxValue = Calc.Max(maxValue, contract.GetValue(dataAtual, i, ECDProp.High));
                    }
                    else
                    {
                        minValue = Calc.Min(minValue, contract.GetValue(dataAtual, i - 1, ECDProp.PLow));
                        maxValue = Calc.Max(maxValue, contract.GetValue(dataAtual, i - 1, ECDProp.PHigh));
                    }
                }

                double val = 0;
                // A flat range stores 0. Otherwise the value is the percent position of the actual
                // close within the range.
                if (maxValue != minValue)
                {
                    val = (currentClose - minValue) / (maxValue - minValue) * 100;
                }

                contract.SetValue(dataAtual, ECDProp.Temp, val);
            }

            //Faz a media móvel da mensagem
            if (output == 1)
            {
                // maType 1 is fixed here, so both outputs use Sma no matter how the caller smooths
                // elsewhere.
                MovingAverage(1, ECDProp.Temp, 0, kSlowingPeriods, propTo, dataBegin, dataEnd, contract);
                return;
            }

            if (output == 2)
            {
                // The first average starts dSlowingPeriods earlier so that the second average's
                // queue seed finds smoothed values in Temp6.
                DateTime dataSlow = GaldaZa.Utility.DecreaseDate(dataBegin, dSlowingPeriods);
                MovingAverage(1, ECDProp.Temp, 0, kSlowingPeriods, ECDProp.Temp6, dataSlow, dataEnd, contract);
                MovingAverage(1, ECDProp.Temp6, 0, dSlowingPeriods, propTo, dataBegin, dataEnd, contract);
            }
        }

        /// <summary>
        /// True strength index: 100 × EMA(EMA(change)) / EMA(EMA(|change|)), where change is the
        /// one-step difference of propFrom. The long period is applied first and the short one
        /// second. Temp holds the change and Temp6 its absolute value; Temp2 is the intermediate of
        /// each double smoothing.
        /// </summary>
        public static void TSI(ECDProp propFrom, int offset, int longPeriod, int shortPeriod, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            if (shortPeriod < 2)
                throw new InvalidArgumentException(ForecastStrings.FastMathTSIPeriodGT.FormatWith("shortPeriod", 2), "shortPeriod");

            if (longPeriod < 2)
                throw new InvalidArgumentException(ForecastStrings.FastMathTSIPeriodGT.FormatWith("longPeriod", 2), "longPeriod");

            // The change pass starts before dataBegin, at a date derived from the longer period
            // through GaldaZa.Utility.DecreaseDate and IncreaseDate, so the EMAs find changes
            // there.
            DateTime new_dataBegin = GaldaZa.Utility.IncreaseDate(GaldaZa.Utility.DecreaseDate(dataBegin, Math.Max(longPeriod, shortPeriod) - 1), 1);

            for (DateTime dataAtual = new_dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                // Offsets 0 and −1 are fixed, so the change is always between this day and the
                // previous position, whatever offset is.
                double value_0 = contract.GetValue(dataAtual, 0, propFrom);
                double value_1 = contract.GetValue(dataAtual, -1, propFrom);
                double temp0 = value_0 - value_1;
                double temp1 = Math.Abs(temp0);

                contract.SetValue(dataAtual, ECDProp.Temp, temp0);
                contract.SetValue(dataAtual, ECDProp.Temp6, temp1);
            }

            // temp0 e temp1 com primeira e segunda media exponencial
            Ema(ECDProp.Temp, offset, longPeriod, ECDProp.Temp2, dataBegin, dataEnd, contract);
            // The long EMA of Temp must finish before Temp is overwritten by the short EMA. Temp2
            // is then free to reuse for the absolute series.
            Ema(ECDProp.Temp2, offset, shortPeriod, ECDProp.Temp, dataBegin, dataEnd, contract);

            Ema(ECDProp.Temp6, offset, longPeriod, ECDProp.Temp2, dataBegin, dataEnd, contract);
            Ema(ECDProp.Temp2, offset, shortPeriod, ECDProp.Temp6, dataBegin, dataEnd, contract);

            //temp0 -> primeira, temp1 -> segunda

            double firstTsi = 0;
            DateTime firstTsiDate = DateTime.MinValue;
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double first = contract.GetValue(date, 0, ECDProp.Temp);
                double second = contract.GetValue(date, 0, ECDProp.Temp6);

                // Example: a smoothed change of 3 over a smoothed absolute change of 6 gives 50. A
                // zero denominator stores 0.
                double val = second != 0 ? 100*first/second : 0;
                contract.SetValue(date, propTo, val);

                // Records the first nonzero value that is not ±100 within 0.00001. Values of
                // exactly ±100 come from a change series with a single sign.
                if ((firstTsi == 0) && val != 0)
                {
                    if (Calc.Abs(100 - Calc.Abs(val)) > 0.00001) // não calcula com 100
                    {
                        firstTsi = val;
                        firstTsiDate = date;
                    }
                }
            }

            // Every day from the early start up to the recorded date is overwritten with that
            // first value, including days in dataBegin's range that held 0 or ±100.
            if (firstTsi != 0 && firstTsiDate != DateTime.MinValue)
            {
                for (DateTime date = new_dataBegin;
                       date < firstTsiDate;
                       date = date.AddDays(1))
                {
                    if (GaldaZa.Utility.IsHoliday(date))
                        continue;

                    contract.SetValue(date, propTo, firstTsi);
                }
            }
        }

        /// <summary>
        /// The same TSI as above, but the long smoothing pass uses EmaP. There the last step uses
        /// the change from the actual value to the predicted value of the same day, held in Temp2
        /// and Temp3.
        /// </summary>
        public static void TSIP(ECDProp propFromActual,
                                ECDProp propFromPredicted,
                                int offset, int longPeriod, int shortPeriod, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            if (shortPeriod < 2)
                throw new InvalidArgumentException(ForecastStrings.FastMathTSIPeriodGT.FormatWith("shortPeriod", 2), "shortPeriod");

            if (longPeriod < 2)
                throw new InvalidArgumentException(ForecastStrings.FastMathTSIPeriodGT.FormatWith("longPeriod", 2), "longPeriod");

            DateTime new_dataBegin = GaldaZa.Utility.IncreaseDate(GaldaZa.Utility.DecreaseDate(dataBegin, Math.Max(longPeriod, shortPeriod) - 1), 1);

            for (DateTime dataAtual = new_dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                double actual_0 = contract.GetValue(dataAtual, 0, propFromActual);
                double actual_1 = contract.GetValue(dataAtual, -1, propFromActual);
                double temp0 = actual_0 - actual_1;
                double temp1 = Math.Abs(temp0);

                contract.SetValue(dataAtual, ECDProp.Temp, temp0);
                contract.SetValue(dataAtual, ECDProp.Temp6, temp1);

                // The predicted change compares the predicted value with today's actual value. If
                // the prediction is double.MinValue, Temp2 and Temp3 repeat the actual change.
                actual_1 = actual_0;
                actual_0 = contract.GetValue(dataAtual, 0, propFromPredicted);
                if (actual_0 != double.MinValue)
                {
                    temp0 = actual_0 - actual_1;
                    temp1 = Math.Abs(temp0);
                }

                contract.SetValue(dataAtual, ECDProp.Temp2, temp0);
                contract.SetValue(dataAtual, ECDProp.Temp3, temp1);
            }

            //Sempre usa o preditivo para fazer o calculo do último dia.

            // temp0 e temp1 com primeira e segunda media exponencial
            EmaP(ECDProp.Temp, ECDProp.Temp2, offset, longPeriod, ECDProp.Temp4, dataBegin, dataEnd, contract);
            // EmaP reads Temp and Temp2 into Temp4, and only then is Temp overwritten with the
            // short EMA of Temp4.
            Ema(ECDProp.Temp4, offset, shortPeriod, ECDProp.Temp, dataBegin, dataEnd, contract);

            // Temp4 is reused for the absolute series once the first chain has consumed it.
            EmaP(ECDProp.Temp6, ECDProp.Temp3, offset, longPeriod, ECDProp.Temp4, dataBegin, dataEnd, contract);
            Ema(ECDProp.Temp4, offset, shortPeriod, ECDProp.Temp6, dataBegin, dataEnd, contract);

            //temp0 -> primeira, temp1 -> segunda

            double firstTsi = 0;
            DateTime firstTsiDate = DateTime.MinValue;
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double first = contract.GetValue(date, 0, ECDProp.Temp);
                double second = contract.GetValue(date, 0, ECDProp.Temp6);

                double val = second != 0 ? 100 * first / second : 0;
                contract.SetValue(date, propTo, val);

                if ((firstTsi == 0) && val != 0)
                {
                    // As in TSI, results of ±100 are not taken as the back-fill value.
                    if (Calc.Abs(100 - Calc.Abs(val)) > 0.00001) // não calcula com 100
                    {
                        firstTsi = val;
                        firstTsiDate = date;
                    }
                }
            }

            if (firstTsi != 0 && firstTsiDate != DateTime.MinValue)
            {
                for (DateTime date = new_dataBegin;
                       date < firstTsiDate;
                       date = date.AddDays(1))
                {
                    if (GaldaZa.Utility.IsHoliday(date))
                        continue;

                    contract.SetValue(date, propTo, firstTsi);
                }
            }
        }

        #region WellesWilder

        /// <summary>
        /// Wilder's recursive smoothing: new = prev + (val − prev) / periods, with prev starting at
        /// 0 at dataBegin and carried across non-holiday days. With periods 4, a value of 8 gives 2
        /// and then 3.5. Values are read before they are written, so propFrom may equal propTo, as
        /// DirectionalMovementSystem uses it. double.MinValue values are not skipped.
        /// </summary>
        public static void WellesWilderSmoothing(ECDProp propFrom, int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            if (periods < 1)
                throw new InvalidArgumentException(ForecastStrings.FastMathGenericPeriodsGT.FormatWith(TradingResources.FastMathWWS, 1), "periods");


            double prev = 0;
            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                double val = contract.GetValue(dataAtual, offset, propFrom);
                double newVal = prev + ((val - prev) / periods);

                contract.SetValue(dataAtual, propTo, newVal);
                prev = newVal;
            }
        }
        #endregion


        #region Williams

        /// <summary>
        /// Acummulation Distribuiton Volume é calculado a partir do calculo:
        /// If Close.lag x Close > 0 THEN ((High x Close.lag x) / (Low x Volume))
        /// If Close.lag x Close < 0 THEN ((Low x Close.lag x) / (High x Volume))
        /// ELSE 0
        /// </summary>
        public static void WilliamsAccumulationDistribution(ECDProp high, ECDProp low, ECDProp close, int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // For each day, sums over the periods positions ending at offset. A rising close adds
            // close − min(low, previous close) and a falling close adds close − max(high, previous
            // close). Each term is multiplied by the volume when that volume is positive;
            // otherwise it is added unweighted.
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double adv = 0;
                for (int i = offset - periods + 1; i <= offset; i++)
                {
                    double c = contract.GetValue(date, i, close);
                    double c_y = contract.GetValue(date, i - 1, close);
                    double val = 0;
                    if (c > c_y)
                    {
                        double l = contract.GetValue(date, i, low);
                        // Example: close 12, previous close 10, low 11 gives 12 − 10 = 2, which
                        // becomes 200 with volume 100.
                        val = c - Calc.Min(l, c_y);
                    }
                    else if (c < c_y)
                    {
                        double h = contract.GetValue(date, i, high);
                        val = c - Calc.Max(h, c_y);
                    }

                    double volume = contract.GetValue(date, i, ECDProp.Volume);

                    if (volume > 0)
                    {
                        val *= volume;
                    }

                    adv += val;
                }
                contract.SetValue(date, propTo, adv);
            }
        }

        /// <summary>
        /// Acummulation Distribuiton Predicted é calculado a partir do calculo:
        /// If Close.lag x Close > 0 THEN Close - Min(Low, Close.lag x)
        /// If Close.lag x Close < 0 THEN Close - Max(High, Close.lag x)
        /// ELSE 0
        /// </summary>
        public static void WilliamsAccumulationDistributionP(int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // Same accumulation without volume. The window holds periods − 1 actual bars plus a
            // final step built from the predicted close, low and high at offset against the actual
            // close at offset.
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double adv = 0;
                for (int i = offset - periods + 2; i <= offset + 1; i++)
                {
                    double c, c_y, h, l;

                    // The last step (i = offset + 1) reads at i − 1 = offset, so the predicted bar
                    // is compared with the actual close of the same position.
                    if (i != offset + 1)
                    {
                        c = contract.GetValue(date, i, ECDProp.Close);
                        c_y = contract.GetValue(date, i - 1, ECDProp.Close);
                        l = contract.GetValue(date, i, ECDProp.Low);
                        h = contract.GetValue(date, i, ECDProp.High);
                    }
                    else
                    {
                        c = contract.GetValue(date, i - 1, ECDProp.PClose);
                        c_y = contract.GetValue(date, i - 1, ECDProp.Close);
                        l = contract.GetValue(date, i - 1, ECDProp.PLow);
                        h = contract.GetValue(date, i - 1, ECDProp.PHigh);
                    }

                    double val = 0;
                    if (c > c_y)
                    {
                        val = c - Calc.Min(l, c_y);
                    }
                    else if (c < c_y)
                    {
                        val = c - Calc.Max(h, c_y);
                    }

                    adv += val;
                }
                contract.SetValue(date, propTo, adv);
            }
        }

        /// <summary>
        /// Calcula o %R para “n” períodos
        /// (Maior m de “n” Highs) - Fechamento Corrente   / (Maior m de “n” Highs) – (Menor i de “n” Lows) x -100
        /// 
        /// O Nível máximo para este indicador é zero %.
        /// </summary>
        public static void WilliamsPctR(ECDProp high, ECDProp low, ECDProp close, int offset, int periods, int output, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // Highest high and lowest low over the periods positions ending at offset. The value
            // is 100 × (max − close) / (max − min), clamped to 0–100 and stored positive. For
            // example, max 20, min 10 and close 12 give 80.
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double maximum = double.MinValue;
                double minimum = double.MaxValue;
                for (int i = offset - periods + 1; i <= offset; i++)
                {
                    double h = contract.GetValue(date, i, high);
                    double l = contract.GetValue(date, i, low);

                    maximum = Calc.Max(h, maximum);
                    minimum = Calc.Min(l, minimum);
                }

                double c = contract.GetValue(date, offset, close);

                double value = 50;
                // A range of 0.000001 or less stores the midpoint 50 instead of dividing.
                if (Calc.Abs(maximum - minimum) > 0.000001)
                {
                    value = 100 * (maximum - c) / (maximum - minimum);
                }

                value = Calc.Max(0, value);
                value = Calc.Min(100, value);

                contract.SetValue(date, propTo, value);
            }
        }


        public static void WilliamsPctRUI(int offset, int periods, int output, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // The %R variant whose window has periods − 1 actual bars plus the predicted high and
            // low at offset. The close is still the actual one, the flat-range test is exact, and
            // the stored value is negated: 80 is stored as −80.
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double maximum = double.MinValue;
                double minimum = double.MaxValue;
                for (int i = offset - periods + 2; i <= offset + 1; i++)
                {
                    double h;
                    double l;

                    if (i != offset + 1)
                    {
                        h = contract.GetValue(date, i, ECDProp.High);
                        l = contract.GetValue(date, i, ECDProp.Low);
                    }
                    else
                    {
                        h = contract.GetValue(date, i - 1, ECDProp.PHigh);
                        l = contract.GetValue(date, i - 1, ECDProp.PLow);
                    }

                    maximum = Calc.Max(h, maximum);
                    minimum = Calc.Min(l, minimum);
                }

                double c = contract.GetValue(date, offset, ECDProp.Close);

                double value = 50;
                if (maximum - minimum != 0)
                {
                    value = 100 * (maximum - c) / (maximum - minimum);
                }

                value = Calc.Max(0, value);
                value = Calc.Min(100, value);

                contract.SetValue(date, propTo, -1 * value);
            }
        }

        public static void WilliamsProfessionalSentimentIndex(int offset, int shortPeriods, int longPeriods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // Starts shortPeriods entries before dataBegin (at least index 0), so Temp and Temp6
            // are filled for the entries the Sma seeds read.
            int start = contract.ContractDatas.IndexOfKey(dataBegin) + offset - shortPeriods;
            if (start < 0)
                start = 0;

            // Keys of ContractDatas are the dates, so GetKey turns the start index back into the
            // first date to process.
            DateTime firstDate = (DateTime) contract.ContractDatas.GetKey(start);

            for (DateTime date = firstDate; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double c_d = contract.GetValue(date, offset, ECDProp.Close);
                double o_d = contract.GetValue(date, offset, ECDProp.Open);

                // Temp holds open − close for each day.
                contract.SetValue(date, ECDProp.Temp, o_d - c_d);

                double h_n_1 = contract.GetValue(date, offset - 1, ECDProp.High);
                double l_n_1 = contract.GetValue(date, offset - 1, ECDProp.Low);
                double c_n_1 = contract.GetValue(date, offset - 1, ECDProp.Close);

                double h_d = contract.GetValue(date, offset, ECDProp.High);
                double l_d = contract.GetValue(date, offset, ECDProp.Low);

                double n0 = h_d - l_d;
                double n1 = Calc.Abs(h_d - c_n_1);
                double n2 = Calc.Abs(c_n_1 - l_d);

                // True range with a floor of 0, stored in Temp6 as the divisor series.
                double max = 0;
                if (n0 > max) max = n0;
                if (n1 > max) max = n1;
                if (n2 > max) max = n2;

                contract.SetValue(date, ECDProp.Temp6, max);
            }

            // Both averages use Sma (maType 1) over shortPeriods: the mean of open − close in
            // Temp2 and the mean true range in Temp3.
            MovingAverage(1, ECDProp.Temp, offset, shortPeriods, ECDProp.Temp2, dataBegin, dataEnd, contract);
            MovingAverage(1, ECDProp.Temp6, offset, shortPeriods, ECDProp.Temp3, dataBegin, dataEnd, contract);

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double newMA = contract.GetValue(date, 0, ECDProp.Temp2);
                double newRS = contract.GetValue(date, 0, ECDProp.Temp3);

                // A zero average true range leaves Temp4 as it was for that day, so later windows
                // may read an older value there.
                if (0 == newRS)
                    continue;

                double Avg = newMA / newRS;

                contract.SetValue(date, ECDProp.Temp4, Avg);
            }

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                // The normalising window is taken by series index, covering from longPeriods
                // entries back (or from index 0) up to this entry, so it holds up to longPeriods +
                // 1 values.
                int offSetDataBase = contract.ContractDatas.IndexOfKey(date);

                int before = 0;
                if (offSetDataBase >= longPeriods)
                {
                    before = offSetDataBase - longPeriods;
                }

                double max = double.MinValue;
                double min = double.MaxValue;
                for (int i = before; i <= offSetDataBase; i++)
                {
                    ContractData data = ((ContractData)contract.ContractDatas.GetByIndex(i));

                    if (data.GetProp(ECDProp.Temp4) > max)
                        max = data.GetProp(ECDProp.Temp4);

                    if (data.GetProp(ECDProp.Temp4) < min)
                        min = data.GetProp(ECDProp.Temp4);
                }

                double value = contract.GetValue(date, 0, ECDProp.Temp4);

                // Scales the ratio to 0–100 within the window: value 0.3 with min 0.1 and max 0.5
                // gives 50. A flat window writes nothing.
                if (max - min != 0)
                {
                    double val = 100 * (value - min) / (max - min);

                    contract.SetValue(date, propTo, val);
                }
            }

            // Inserindo campos vazios com Min Value no começo para gerar gráficos e stops bonitinhos.
            for (int i = 0; i < contract.ContractDatas.Count; i++)
            {
                // Walks from the first entry and replaces leading zeros in propTo with
                // double.MinValue, stopping at the first nonzero value. A real computed 0 at the
                // start is replaced as well.
                ContractData data = ((ContractData)contract.ContractDatas.GetByIndex(i));
                if (data.GetProp(propTo) != 0)
                    break;
                data.SetProp(propTo, double.MinValue);
            }
        }

        /// <summary>
        /// Compara os valores do primeiro pregão com o fechamento atual.
        /// ACCUMULATION = (BUYING POWER - SELLING POWER)
        /// If close.ct > close.ct-1 then BUYING POWER = close.ct – MIN [low, close.ct-1]
        ///If close.ct < close.ct-1 then SELLING POWER = close.ct- MAX [high, close.ct-1]
        ///if close.ct = close.ct-1 then BUYING Power = SELLING POWER = 0
        /// </summary>
        public static void WilliamsElectronicMarketAccumulationIndex(int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // Rolling average of close − open over periods, using the same queue scheme as SmaUI:
            // seeded from the periods entries before index(dataBegin) + offset, then one drop and
            // one add per day that has an entry.
            if (periods < 1)
                throw new InvalidArgumentException(ForecastStrings.FastMathGenericPeriodsGT.FormatWith(TradingResources.FastMathSMA, 1), "periods");

            int start = contract.ContractDatas.IndexOfKey(dataBegin) + offset;
            Queue queue = new Queue(periods);
            double sum = 0;
            for (int i = start - periods; i < start; i++)
            {
                var cd = contract.ContractDatas.GetByIndex(i) as ContractData;
                double val = cd.ClosePrice - cd.OpenPrice;
                sum += val;
                queue.Enqueue(val);
            }

            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                int currentOffset = contract.ContractDatas.IndexOfKey(date) + offset;
                var currentData = contract.ContractDatas.GetByIndex(currentOffset) as ContractData;

                // A day without an entry leaves the queue and the sum unchanged and writes
                // nothing.
                if (currentData == null)
                    continue;

                double newValue = currentData.ClosePrice - currentData.OpenPrice;
                double removedValue = (double)queue.Dequeue();

                queue.Enqueue(newValue);

                sum = sum - removedValue + newValue;
                contract.SetValue(date, propTo, sum / periods);
            }   

            // As in WilliamsProfessionalSentimentIndex, leading zero results are turned into
            // double.MinValue up to the first nonzero value.
            for (int i = 0; i < contract.ContractDatas.Count; i++)
            {
                ContractData data = ((ContractData)contract.ContractDatas.GetByIndex(i));
                if (data.GetProp(propTo) != 0)
                    break;
                data.SetProp(propTo, double.MinValue);
            }
        }


        public static void WilliamsOpportunityIndex(int offset, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // |close − open| as a percent of the bar's true range. Example: open 10, close 12 and
            // a true range of 4 give 50. A zero true range leaves the day unwritten.
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double h_n_1 = contract.GetValue(date, offset - 1, ECDProp.High);
                double l_n_1 = contract.GetValue(date, offset - 1, ECDProp.Low);
                double c_n_1 = contract.GetValue(date, offset - 1, ECDProp.Close);
                double h_d = contract.GetValue(date, offset, ECDProp.High);
                double l_d = contract.GetValue(date, offset, ECDProp.Low);

                double n0 = h_d - l_d;
                double n1 = Calc.Abs(h_d - c_n_1);
                double n2 = Calc.Abs(c_n_1 - l_d);

                double val = 0;
                if (n0 > val) val = n0;
                if (n1 > val) val = n1;
                if (n2 > val) val = n2;

                double o_d = contract.GetValue(date, offset, ECDProp.Open);
                double c_d = contract.GetValue(date, offset, ECDProp.Close);

                if (val != 0)
                {
                    double bullIndex = Calc.Abs(c_d - o_d) / val * 100;

                    contract.SetValue(date, propTo, bullIndex);
                }
            }
        }

        #endregion

        #region Aux
        /// <summary>
        /// One EMA step from previous value a toward new value b with alpha 2/(1 + sp); sp is a
        /// double, so the division is not integer. Example: sp 9 gives alpha 0.2, so a 10 and b 15
        /// give 11. A missing b keeps a, and a missing a restarts from b.
        /// </summary>
        private static double Ema_Aux(double sp, double b, double a)
        {
            if (b == double.MinValue)
                return a;
            if (a == double.MinValue)
                return b;

            double diff = b - a;
            double alpha = 2 / (1 + sp);
            return diff * alpha + a;
        }

        /// <summary>
        /// Define que tipo de media movel vai ser usado
        /// </summary>
        public static void MovingAverage(int maType, ECDProp propFrom, int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            switch (maType)
            {
                case 1: Sma(propFrom, offset, periods, propTo, dataBegin, dataEnd, contract); break;
                case 2: Ema(propFrom, offset, periods, propTo, dataBegin, dataEnd, contract); break;
                case 8: WellesWilderSmoothing(propFrom, offset, periods, propTo, dataBegin, dataEnd, contract); break;
                default: throw new InvalidArgumentException(ForecastStrings.FastMathMA, "maType");
            }
        }

        /// <summary>
        /// Copies prop_from to prop_to for each non-holiday day in the range. The smoothing chains
        /// use it to move a result out of a scratch slot that is needed again.
        /// </summary>
        private static void CopyValues(ECDProp prop_from, ECDProp prop_to, DateTime dataInicial, DateTime final, Contract contract)
        {
            for (DateTime date = dataInicial; date < final; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double result = contract.GetValue(date, 0, prop_from);
                contract.SetValue(date, prop_to, result);
            }
        }

        /// <summary>
        /// Zeroes the six scratch properties on every entry of the contract. The leading-zero
        /// passes later treat such zeros as empty.
        /// </summary>
        public static void ClearTemps(Contract contract)
        {
            foreach (ContractData data in contract.ContractDatas.Values)
            {
                data.SetProp(ECDProp.Temp, 0);
                data.SetProp(ECDProp.Temp6, 0);
                data.SetProp(ECDProp.Temp2, 0);
                data.SetProp(ECDProp.Temp3, 0);
                data.SetProp(ECDProp.Temp4, 0);
                data.SetProp(ECDProp.Temp5, 0);
            }
        }

        #endregion



        /// <summary>
        /// Acumulation Distribution é calculado a partir do calculo:
        /// If Close.lag x Close > 0 THEN Close - Min[Low, Close.lag x]
        /// If Close.lag x Close < 0 THEN Close - Max[High, Close.lag x]
        /// ELSE 0
        /// </summary>
        public static void AccumulationDistribution(int offset, int range, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // Sums the close location value times volume over the range positions ending at
            // offset: ((close − low) − (high − close)) / (high − low) × volume. Example: high 12,
            // low 10, close 11.5 and volume 100 give (1.5 − 0.5) / 2 × 100 = 50. A bar with high
            // equal to low adds 0.
            for (DateTime date = dataBegin; date < dataEnd; date = date.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(date))
                    continue;

                double adv = 0;
                for (int i = offset - range + 1; i <= offset; i++)
                {
                    double high = contract.GetValue(date, i, ECDProp.High);
                    double low = contract.GetValue(date, i, ECDProp.Low);
                    double close = contract.GetValue(date, i, ECDProp.Close);
                    double volume = contract.GetValue(date, i, ECDProp.Volume);

                    double advl = 0;

                    double tmp = high - low;
                    if (tmp != 0)
                    {
                        advl = (close - low - (high - close)) / tmp * volume;
                    }

                    adv += advl;
                }

                contract.SetValue(date, propTo, adv);
            }
        }

        public static void BollingerBands(int offset, int periods, int output, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // The bands are always built on Close, and the centre line is an EMA, not a simple
            // average.
            ECDProp propTemp = ECDProp.Close;

            Ema(propTemp, offset, periods, ECDProp.Temp, dataBegin, dataEnd, contract);

            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                // The EMA was written per date, so this reads it at offset relative to the current
                // day.
                double exponentialAverage = contract.GetValue(dataAtual, offset, ECDProp.Temp);

                // output 1 is the centre line, output 2 the centre plus twice the standard
                // deviation, and every other value the centre minus twice it.
                if (1 == output) //média dos preços
                {
                    contract.SetValue(dataAtual, propTo, exponentialAverage);
                }
                else //as outras duas opções dependem do desvio padrão.
                {
                    MarketFact range = new MarketFact();
                    for (int i = offset - periods + 1; i <= offset; i++)
                    {
                        // Each Close in the window is keyed by its relative position i, and
                        // Staff.Instance.ComputeStdDev then fills range.StdDev from those values.
                        range.ComputedValues.Add(i, contract.GetValue(dataAtual, i, ECDProp.Close));
                    }
                    Staff.Instance.ComputeStdDev(range);
                    double std = range.StdDev;

                    const int multiple = 2;
                    if (2 == output) //upper band
                    {
                        contract.SetValue(dataAtual, propTo, exponentialAverage + multiple * std);
                    }
                    else //3 == output, lower band
                    {
                        contract.SetValue(dataAtual, propTo, exponentialAverage - multiple * std);
                    }
                }
            }
        }

        /// <summary>
        /// Aroon Up minus Aroon Down, from −100 to 100, computed through Temp and Temp6.
        /// </summary>
        public static void AroonOscilator(int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            Aroon(offset, periods, 1, ECDProp.Temp, dataBegin, dataEnd, contract);
            Aroon(offset, periods, 2, ECDProp.Temp6, dataBegin, dataEnd, contract);

            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                double aroonUp = contract.GetValue(dataAtual, offset, ECDProp.Temp);
                double aroonDown = contract.GetValue(dataAtual, offset, ECDProp.Temp6);

                contract.SetValue(dataAtual, propTo, aroonUp - aroonDown);
            }
        }

        /// <summary>
        /// Aroon over a window of periods − 1 actual bars plus the predicted high and low at
        /// offset. n counts the window slots from 0, and maxIndex and minIndex record the slot of
        /// the extreme value.
        /// </summary>
        public static void Aroon(int offset, int periods, int output, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                double max = double.MinValue;
                double min = double.MaxValue;
                int maxIndex = -1;
                int minIndex = -1;

                int n = -1;
                for (int i = offset - periods + 2; i <= offset + 1; i++)
                {
                    n++;
                    double h, l;
                    if (i != offset + 1)
                    {
                        h = contract.GetValue(dataAtual, i, ECDProp.High);
                        l = contract.GetValue(dataAtual, i, ECDProp.Low);
                    }
                    else
                    {
                        h = contract.GetValue(dataAtual, i - 1, ECDProp.PHigh);
                        l = contract.GetValue(dataAtual, i - 1, ECDProp.PLow);
                    }

                    // With >= and <=, a repeated extreme moves the index to the most recent slot.
                    bool regra1 = h >= max;
                    bool regra2 = l <= min;
                    if (regra1)
                    {
                        max = h;
                        maxIndex = n;
                    }

                    if (regra2) //o menor quando repete, o mais recente
                    {
                        min = l;
                        minIndex = n;
                    }
                }

                if (1 == output) // Aroon up
                {
                    // Integer arithmetic: with periods 3, a maximum in the newest slot gives 100 ×
                    // 3 / 3 = 100, and one in the oldest slot gives 100 × 1 / 3 = 33, truncated.
                    contract.SetValue(dataAtual, propTo, (100 * (periods - (n - maxIndex))) / periods);
                }
                else // Aroon Down
                {
                    contract.SetValue(dataAtual, propTo, (100 * (periods - (n - minIndex))) / periods);
                }
            }
        }

        /// <summary>
        /// Coefficient of variation: the standard deviation over mean of periods − 1 actual closes
        /// plus the predicted close at offset. A zero mean stores 0.
        /// </summary>
        public static void Volatility(int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                MarketFact range = new MarketFact();
                for (int i = offset - periods + 2; i <= offset + 1; i++)
                {
                    double val = 0;
                    if (i != offset + 1)
                    {
                        val = contract.GetValue(dataAtual, i, ECDProp.Close);
                    }
                    else
                    {
                        val = contract.GetValue(dataAtual, i - 1, ECDProp.PClose);
                    }

                    range.ComputedValues.Add(i, val);
                }
                Staff.Instance.ComputeStdDev(range);

                double answer = range.Mean != 0 ? range.StdDev / range.Mean : 0;
                contract.SetValue(dataAtual, propTo, answer);
            }
        }

        /// <summary>
        /// Computes one half of the relative volatility index for high_low and writes it into
        /// result. Each day's standard deviation over the window goes to the up side (Temp) when
        /// the value rose from the previous position, otherwise to the down side (Temp6). Ties
        /// count as down. Both sides are EMA-smoothed, and 100 × up / (up + down) is stored. The
        /// method uses Temp, Temp6 and Temp2, so result must be another slot.
        /// </summary>
        private static void computeRVIStylePart(int offset, ECDProp high_low, int periods, ECDProp result, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                MarketFact range = new MarketFact();
                for (int i = offset - periods + 1; i <= offset; i++)
                {
                    double val = contract.GetValue(dataAtual, i, high_low);
                    range.ComputedValues.Add(i, val);
                }
                Staff.Instance.ComputeStdDev(range);
                double previos = contract.GetValue(dataAtual, offset - 1, high_low);

                // The other side gets none of this day's deviation.
                if (contract.GetValue(dataAtual, offset, high_low) > previos)
                {
                    contract.SetValue(dataAtual, ECDProp.Temp, range.StdDev);
                    contract.SetValue(dataAtual, ECDProp.Temp6, 0);
                }
                else
                {
                    contract.SetValue(dataAtual, ECDProp.Temp6, range.StdDev);
                    contract.SetValue(dataAtual, ECDProp.Temp, 0);
                }
            }

            // Ema re-reads earlier entries of its source, so each side is smoothed into Temp2 and
            // then copied back instead of being smoothed in place.
            Ema(ECDProp.Temp, offset, periods, ECDProp.Temp2, dataBegin, dataEnd, contract);
            CopyValues(ECDProp.Temp2, ECDProp.Temp, dataBegin, dataEnd, contract);
            Ema(ECDProp.Temp6, offset, periods, ECDProp.Temp2, dataBegin, dataEnd, contract);
            CopyValues(ECDProp.Temp2, ECDProp.Temp6, dataBegin, dataEnd, contract);

            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                double up = contract.GetValue(dataAtual, offset, ECDProp.Temp);
                double down = contract.GetValue(dataAtual, offset, ECDProp.Temp6);
                double total = up + down;
                // Example: smoothed up 3 and down 1 give 75. When both are 0 the value is 0.
                double rvi_result = total != 0 ? (100 * up) / total : 0;

                contract.SetValue(dataAtual, result, rvi_result);
            }
        }

        public static void RelativeVolatilityIndex(int offset, int periods, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // The halves go to Temp3 and Temp4 because the helper overwrites Temp, Temp6 and
            // Temp2.
            computeRVIStylePart(offset, ECDProp.High, periods, ECDProp.Temp3, dataBegin, dataEnd, contract);
            computeRVIStylePart(offset, ECDProp.Low, periods, ECDProp.Temp4, dataBegin, dataEnd, contract);

            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                double up = contract.GetValue(dataAtual, offset, ECDProp.Temp3);
                double down = contract.GetValue(dataAtual, offset, ECDProp.Temp4);

                // The index is the plain mean of the high-based and low-based halves: 75 and 55
                // give 65.
                contract.SetValue(dataAtual, propTo, (up + down) / 2);
            }
        }

        public static void ChaikinAD(int offset, int range, ECDProp propTo, DateTime dataBegin, DateTime dataEnd, Contract contract)
        {
            // Accumulation/distribution starts 10 dates earlier, counted with
            // GaldaZa.Utility.DecreaseDate, so the 10-period EMA has recent input before
            // dataBegin.
            DateTime dataTempInicial = GaldaZa.Utility.DecreaseDate(dataBegin, 10);

            AccumulationDistribution(offset, range, ECDProp.Temp, dataTempInicial, dataEnd, contract);

            // A 10-period EMA goes to Temp6 and a 3-period EMA to Temp2. Both read Temp, which
            // holds the accumulation values.
            Ema(ECDProp.Temp, offset, 10, ECDProp.Temp6, dataBegin, dataEnd, contract);
            Ema(ECDProp.Temp, offset, 3, ECDProp.Temp2, dataBegin, dataEnd, contract);

            for (DateTime dataAtual = dataBegin; dataAtual < dataEnd; dataAtual = dataAtual.AddDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(dataAtual))
                    continue;

                double t0 = contract.GetValue(dataAtual, offset, ECDProp.Temp2);
                double t1 = contract.GetValue(dataAtual, offset, ECDProp.Temp6);

                // Fast minus slow: a 3-period value of 520 and a 10-period value of 480 give 40.
                contract.SetValue(dataAtual, propTo, t0 - t1);
            }
        }
    }
}
