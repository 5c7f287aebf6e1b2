using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess;
using DataModel;
using Shared;
using Tests.Data;
using VPAdo;
using VPModel;
using Xunit;

namespace Tests.Calc
{
	[Collection("Work folder")]
	public class ProviderTests
	{
		[Fact]
		public void LoadContractReadsTheContractsBarsFromTheBarsDatabase()
		{
			using (var folder = new WorkFolder())
			{
				// The program's bars cache, made anew in the work folder as its reset does.
				BarsSchemaManager bars = Ado.Instance.BarManager;
				bars.Reset();
				var monday = new DateTime(2024, 5, 6);
				Func<DateTime, float, PBar> bar = (day, close) => new PBar { SymbolId = 42, Duration = BarDuration.Day, StartTime = day, Open = close - 1, High = close + 2, Low = close - 2, Close = close, Volume = 100, OpenInterest = 7 };
				// Friday 10th and Monday 13th; the week-end between them is no gap.
				bars.FastBarSymbolInsert(new[] { bar(monday, 10), bar(monday.AddDays(1), 11), bar(monday.AddDays(4), 14), bar(monday.AddDays(7), 17) });
				bars.FastBarSymbolInsertClose();

				var market = new VPModel.Market { Id = 3, Symbol = "ZC", QuotationFactor = 0.5, IsValid = true };
				var contract = new Contract { Id = 42, MarketId = 3, DeliveryDate = new DateTime(2024, 12, 14), Market = market };
				VPProv.Provider.Instance.Startup(new VPModel.Provider(), new Dictionary<long, VPModel.Market> { { 3, market } }, new Dictionary<long, Contract> { { 42, contract } });

				VPProv.Provider.Instance.LoadContract(contract, monday);

				var days = contract.ContractDatas.Values.Cast<ContractData>().ToList();
				// Wednesday and Thursday are filled from Tuesday's bar.
				Assert.Equal(new double[] { 5, 5.5, 5.5, 5.5, 7, 8.5 }, days.Select(d => d.ClosePrice));
				Assert.Equal(new[] { false, false, true, true, false, false }, days.Select(d => d.IsSubstitute));
				Assert.Equal(monday, contract.OldestData);
				Assert.Equal(monday.AddDays(7), contract.NewestData);
				Assert.Equal(2, contract.TotalMissing);
			}
		}
	}
}
