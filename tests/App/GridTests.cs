using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CyriRa;
using Infragistics.Win.UltraWinGrid;
using Tests.Data;
using VPAdo;
using VPModel;
using Xunit;

namespace Tests.App
{
	/// <summary>
	/// Behind the licence check over the made-up data: the grid view of a contract, its exports, the contract's
	/// properties and the Days range dialog.
	/// </summary>
	[Collection("Work folder")]
	public class GridTests
	{
		static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		static object Invoke(object owner, string name, params object[] args)
		{
			try
			{
				return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		// The made-up contract: 20 daily bars from 6 May 2024, closing at 78 + i % 5 (the last at 82).
		static Contract MadeUpContract()
		{
			var market = new Market { Name = "Crude Oil", Dcf = DisplayFactor.Hundredths };
			var contract = new Contract { Id = BehindLicence.ContractId, MarketId = 1, Market = market, DeliveryDate = new DateTime(2024, 11, 20) };
			var day = new DateTime(2024, 5, 6);
			for (int i = 0; i < 20; i++, day = day.AddDays(day.DayOfWeek == DayOfWeek.Friday ? 3 : 1))
			{
				double close = 78 + i % 5;
				contract.ContractDatas.Add(day, new ContractData { DataDate = day, OpenPrice = close - 1, HighPrice = close + 1, LowPrice = close - 2, ClosePrice = close, Volume = 1000 });
			}
			contract.OldestData = new DateTime(2024, 5, 6);
			contract.NewestData = day.AddDays(-3);
			return contract;
		}

		static GridIndicator Column(EIndicatorType type, string name, int ordinal)
		{
			var indicator = new Indicator { IndicatorType = type, Name = name, IsAllowed = true };
			return new GridIndicator { Indicator = indicator, IsVisible = true, Ordinal = ordinal };
		}

		// The made-up contract's grid view as the market tree makes it (createView), loaded as the main window loads
		// views: shown with its default columns, its data read in the background and handed to it.
		static FormGrid OpenGrid(FormMain form)
		{
			Contract contract = Ado.Instance.Cache.Contracts[BehindLicence.ContractId];
			var view = (VPModel.View)Invoke(form.MarketControl, "createView", EViewType.Grid, contract);
			form.Show();
			BehindLicence.NewPortfolio(form);
			form.LoadViews(new List<VPModel.View> { view });
			BehindLicence.WaitForBackgroundTasks();
			return (FormGrid)form.GetTabView(view);
		}

		[Fact]
		public void GridShowsTheContractsBarsAndExportsThem()
		{
			using (var folder = new WorkFolder())
			{
				FormMain form = BehindLicence.Open();
				try
				{
					FormGrid grid = OpenGrid(form);
					UltraGrid ultraGrid = Field<UltraGrid>(grid, "ultraGrid");
					Assert.Equal(grid.View.ViewableDays, ultraGrid.Rows.Count);
					Assert.Equal(20, ultraGrid.Rows.Count);
					UltraGridColumn close = ultraGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().First(c => ((GridIndicator)c.Tag).Indicator.IndicatorType == EIndicatorType.Close);
					// The newest day is the first row; the made-up bars close at 78 + i % 5, the last (i = 19) at 82.
					Assert.Equal(82d, double.Parse(ultraGrid.Rows[0].Cells[close.Index].Value.ToString()));

					string xml = Path.Combine(folder.Path, "grid.xml");
					grid.ExportToXml(xml);
					Assert.Equal(20, XDocument.Load(xml).Root.Elements().Count());

					string excel = Path.Combine(folder.Path, "grid.xlsx");
					grid.ExportToExcel(excel);
					XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
					Assert.Equal(21, XDocument.Load(excel).Descendants(ss + "Row").Count());
				}
				finally
				{
					BehindLicence.Close(form);
				}
			}
		}

		[Fact]
		public void ContractPropertiesShowTheTradingDays()
		{
			using (new WorkFolder())
			{
				FormMain form = BehindLicence.Open();
				try
				{
					Contract contract = MadeUpContract();
					using (var properties = new FormContractProperties(contract))
					{
						properties.Show();
						Application.DoEvents();
						Invoke(properties, "TabPageMarketData_VisibleChanged", properties, EventArgs.Empty);
						MonthCalendar calendar = Field<MonthCalendar>(properties, "monthCalendarDateRanges");
						Assert.Equal(20, calendar.BoldedDates.Length);
						Assert.Equal(new DateTime(2024, 5, 31), calendar.BoldedDates.Max());
					}
				}
				finally
				{
					BehindLicence.Close(form);
				}
			}
		}

		[Fact]
		public void DaysRefusesAValueOutOfItsRange()
		{
			using (new WorkFolder())
			{
				FormMain form = BehindLicence.Open();
				try
				{
					var view = new VPModel.View { CurrentViewType = EViewType.Grid };
					using (var days = new FormDays(view))
					{
						NumericUpDown box = Field<NumericUpDown>(days, "Days");
						Assert.Throws<ArgumentOutOfRangeException>(() => box.Value = view.MaxDays + 1);
						box.Text = (view.MaxDays + 1).ToString();
						Invoke(days, "okButton_Click", days, EventArgs.Empty);
						Assert.Equal(view.MaxDays, view.Days);
					}
				}
				finally
				{
					BehindLicence.Close(form);
				}
			}
		}
	}
}
