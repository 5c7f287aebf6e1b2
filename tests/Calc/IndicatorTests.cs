using System;
using System.Linq;
using VPData;
using VPModel;
using WelleDex;
using Xunit;

namespace Tests.Calc
{
	public class IndicatorTests
	{
		// Monday 2024-01-01; the series runs on weekdays only, as FastMath skips weekends.
		static readonly DateTime Monday = new DateTime(2024, 1, 1);

		internal static Contract Series(params double[] closes)
		{
			var contract = new Contract();
			DateTime day = Monday;
			foreach (double close in closes)
			{
				contract.ContractDatas.Add(day, new ContractData { DataDate = day, OpenPrice = close, HighPrice = close + 1, LowPrice = close - 1, ClosePrice = close });
				day = GaldaZa.Utility.IncreaseDate(day, 1);
			}
			return contract;
		}

		static double At(Contract contract, int index, ECDProp prop)
		{
			return ((ContractData)contract.ContractDatas.GetByIndex(index)).GetProp(prop);
		}

		[Fact]
		public void EmaFollowsItsRecurrence()
		{
			Contract contract = Series(10, 11, 12, 13);

			FastMath.Ema(ECDProp.Close, 0, 3, ECDProp.Temp, Monday.AddDays(3), Monday.AddDays(4), contract);

			// alpha = 2 / (3 + 1): 10 -> 10.5 -> 11.25 -> 12.125
			Assert.Equal(12.125, At(contract, 3, ECDProp.Temp), 9);
		}

		[Fact]
		public void RsiSmoothsGainsAndLosses()
		{
			Contract contract = Series(10, 12, 11, 13, 12);

			FastMath.Rsi(ECDProp.Close, 0, 2, ECDProp.Temp, Monday.AddDays(4), Monday.AddDays(5), contract);

			// alpha = 2/3; gains 0, 2, 0 and losses 1, 0, 1 smooth to 4/9 and 7/9; RS = 4/7
			Assert.Equal(100 - 100 / (1 + 4.0 / 7.0), At(contract, 4, ECDProp.Temp), 9);
		}

		[Fact]
		public void RelativeVolatilityIndexComputedAgainIsTheSame()
		{
			Contract contract = Series(10, 12, 11, 13, 16, 15, 18);

			// as a view's reload computes it again over the same bars
			FastMath.RelativeVolatilityIndex(0, 2, ECDProp.Temp5, Monday.AddDays(1), Monday.AddDays(9), contract);
			double first = At(contract, 6, ECDProp.Temp5);
			FastMath.RelativeVolatilityIndex(0, 2, ECDProp.Temp5, Monday.AddDays(1), Monday.AddDays(9), contract);

			Assert.Equal(first, At(contract, 6, ECDProp.Temp5), 9);
		}

		[Fact]
		public void AnOffsetMovesEveryInputOfAnIndicatorAlike()
		{
			Contract contract = Series(10, 11, 13, 16, 20, 25, 31, 38);

			// Williams %R a day back (Tuesday 9) is the one of the day before (Monday 8): its window and its close.
			FastMath.WilliamsPctR(ECDProp.High, ECDProp.Low, ECDProp.Close, 0, 3, 1, ECDProp.Temp5, Monday.AddDays(7), Monday.AddDays(8), contract);
			FastMath.WilliamsPctR(ECDProp.High, ECDProp.Low, ECDProp.Close, -1, 3, 1, ECDProp.Temp5, Monday.AddDays(8), Monday.AddDays(9), contract);
			Assert.Equal(100.0 / 11.0, At(contract, 5, ECDProp.Temp5), 9);
			Assert.Equal(At(contract, 5, ECDProp.Temp5), At(contract, 6, ECDProp.Temp5), 9);

			// On closes that only rise, each day's momentum is its own size: a day back, the index is 100 once its averages have days to read.
			FastMath.TSI(ECDProp.Close, -1, 2, 2, ECDProp.Temp3, Monday.AddDays(3), Monday.AddDays(10), contract);
			Assert.All(Enumerable.Range(5, 3), day => Assert.Equal(100.0, At(contract, day, ECDProp.Temp3), 9));
		}

		[Fact]
		public void StaffComputesAFieldFormulaAndItsStatistics()
		{
			Contract contract = Series(10, 11, 13, 16, 20, 21);
			var fact = new MarketFact { Formula = "Close(-1)", Contract = contract };

			// Tuesday 2 to Monday 8: the week-end is skipped, each day reads the close before it.
			Staff.Instance.ComputeMarketFact(fact, new Market(), null, Monday.AddDays(1), Monday.AddDays(8), null, 0);

			Assert.Equal(new double[] { 10, 11, 13, 16, 20 }, fact.ComputedValues.Values.Cast<double>());
			Assert.Equal(Monday.AddDays(7), fact.ComputedValues.GetKey(4));
			Assert.All(contract.ContractDatas.Values.Cast<ContractData>(), d => Assert.Equal(0.0, d.Term1));

			Staff.Instance.ComputeStdDev(fact);
			// mean 14; squared deviations 16, 9, 1, 4, 36 -> sqrt(66 / 5)
			Assert.Equal(14.0, fact.Mean, 9);
			Assert.Equal(10.0, fact.Minimum);
			Assert.Equal(20.0, fact.Maximum);
			Assert.Equal(Math.Sqrt(66.0 / 5.0), fact.StdDev, 9);
		}

		[Fact]
		public void EmptySeriesAndBadArgumentsAreRefused()
		{
			var empty = new MarketFact { Formula = "Close(0)", Contract = new Contract() };
			Assert.Throws<VPException>(() => Staff.Instance.ComputeMarketFact(empty, new Market(), null, Monday, Monday.AddDays(1), null, 0));

			Staff.Instance.ComputeStdDev(empty);
			Assert.Equal(0.0, empty.Mean);
			Assert.Equal(0.0, empty.StdDev);

			var tooShort = Assert.Throws<InvalidArgumentException>(() => FastMath.Rsi(ECDProp.Close, 0, 1, ECDProp.Temp, Monday, Monday.AddDays(1), Series(10)));
			Assert.StartsWith("Relative strength index: periods must be greater than 2", tooShort.Message);
		}
	}
}
