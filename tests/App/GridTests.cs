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
using static Tests.App.BehindLicence;

namespace Tests.App
{
	/// <summary>
	/// Behind the licence check over the made-up data: the grid view of a contract, its exports, a contract dropped on
	/// its tab, the contract's properties and the Days range dialog.
	/// </summary>
	[Collection("Work folder")]
	public class GridTests
	{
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

		// The catalogue of the date, the predicted high (shown by default; here the day's high) and the other columns the
		// grid's properties' page ticks (here the close; Close, Volume and others hidden by default).
		static VPModel.Indicator[] Catalogue()
		{
			return BehindLicence.Indicators("", EIndicatorType.Date).Concat(BehindLicence.Indicators("High(0)", EIndicatorType.PHigh)).Concat(BehindLicence.Indicators("Close(0)", EIndicatorType.TrendS, EIndicatorType.TrendM, EIndicatorType.TrendL, EIndicatorType.Open, EIndicatorType.High, EIndicatorType.Low, EIndicatorType.Close, EIndicatorType.Volume, EIndicatorType.OpenInterest, EIndicatorType.PLow, EIndicatorType.PTrendS, EIndicatorType.PTrendM, EIndicatorType.PTrendL, EIndicatorType.PIndex, EIndicatorType.PStrength, EIndicatorType.DifPHigh, EIndicatorType.DifPLow, EIndicatorType.DifTrendS, EIndicatorType.DifTrendM, EIndicatorType.DifTrendL, EIndicatorType.DifPTrendS, EIndicatorType.DifPTrendM, EIndicatorType.DifPTrendL, EIndicatorType.MACD, EIndicatorType.RSI, EIndicatorType.TSI, EIndicatorType.Volatility)).ToArray();
		}

		// The made-up contract's grid view as the market tree opens it, over the catalogue.
		static FormGrid OpenGrid(FormMain form)
		{
			form.Show();
			BehindLicence.NewPortfolio(form);
			VPModel.View view = BehindLicence.LoadView(form, EViewType.Grid);
			return (FormGrid)form.GetTabView(view);
		}

		static UltraGridColumn Column(UltraGrid ultraGrid, EIndicatorType type)
		{
			return ultraGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().First(c => ((GridIndicator)c.Tag).Indicator.IndicatorType == type);
		}

		[Fact]
		public void GridShowsTheContractsBarsAndExportsThem()
		{
			using (var folder = new WorkFolder())
			{
				FormMain form = BehindLicence.Open(Catalogue());
				try
				{
					FormGrid grid = OpenGrid(form);
					UltraGrid ultraGrid = Field<UltraGrid>(grid, "ultraGrid");
					// A new grid's range (two months) holds the 18 days the view loaded, the newest first.
					Assert.Equal(18, ultraGrid.Rows.Count);
					UltraGridColumn high = Column(ultraGrid, EIndicatorType.PHigh);
					// It loaded with the hidden columns too.
					Assert.True(Column(ultraGrid, EIndicatorType.Close).Hidden);
					// The made-up bars close at 78 + i % 5, a day's high one above: the last (i = 19) at 83.
					Assert.Equal(83d, double.Parse(ultraGrid.Rows[0].Cells[high.Index].Value.ToString()));

					string xml = Path.Combine(folder.Path, "grid.xml");
					grid.ExportToXml(xml);
					// a row a day: the export keeps the rows whose date column, shown by default, reads as a date
					Assert.Equal(18, XDocument.Load(xml).Root.Elements().Count());

					string excel = Path.Combine(folder.Path, "grid.xlsx");
					grid.ExportToExcel(excel);
					XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
					Assert.Equal(19, XDocument.Load(excel).Descendants(ss + "Row").Count());
				}
				finally
				{
					BehindLicence.Close(form);
				}
			}
		}

		[Fact]
		public void PropertiesOkWithoutAColourShowsTheTickedColumns()
		{
			BehindLicence.Run(form =>
			{
				FormGrid grid = OpenGrid(form);
				UltraGrid ultraGrid = Field<UltraGrid>(grid, "ultraGrid");
				// Properties on the tool bar, for a view with no colour of its own; on the grid's page the user ticks
				// Close and Volume, then OK: no error box, still no colour, the two columns shown and painted.
				using (var boxes = new Tests.Service.WizardDownloadTests.MessageBoxCloser())
				{
					using (BehindLicence.Answer("FormGridProps", dialog =>
					{
						Field<TabControl>(dialog, "tabControl").SelectedTab = Field<TabPage>(dialog, "gridTabPage");
						Field<CheckBox>(dialog, "gridAutoScaleCheck").Checked = true;
						Field<CheckBox>(dialog, "indicatorOption16").Checked = true;
						Field<Button>(dialog, "okButton").PerformClick();
					}))
					{
						Field<ToolStripButton>(form, "openButton").PerformClick();
					}
					using (var bitmap = new System.Drawing.Bitmap(ultraGrid.Width, ultraGrid.Height))
					{
						ultraGrid.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
					}
					Assert.Empty(boxes.Texts);
				}
				Assert.Equal(0, grid.View.BackColor);
				Assert.False(Column(ultraGrid, EIndicatorType.Close).Hidden);
				Assert.False(Column(ultraGrid, EIndicatorType.Volume).Hidden);
			}, Catalogue());
		}

		[Fact]
		public void AContractDroppedOnTheGridTabIsShownInIt()
		{
			BehindLicence.Run(form =>
			{
				form.Show();
				BehindLicence.NewPortfolio(form);
				FormGrid grid = (FormGrid)form.GetTabView(BehindLicence.LoadView(form, EViewType.Grid));
				// The data the market tree's drag start puts for the market's other contract (made here: the tree lists
				// no market when no licence registers one), given to the tab's drag-enter and drop as a drop gives them.
				Contract other = Ado.Instance.Cache.Contracts[10];
				var data = new DataObject();
				data.SetData(DataFormats.Text, QTP.MSG_TYPE);
				data.SetData(DataFormats.Serializable, other);
				var drop = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Link, DragDropEffects.None);
				Invoke(grid, "OnDragEnter", drop);
				Assert.Equal(DragDropEffects.Link, drop.Effect);
				// The made-up data hold no bars for it: its load ends in a message (closed here), and the tab is titled with it.
				using (new Tests.Service.WizardDownloadTests.MessageBoxCloser())
				{
					Invoke(grid, "OnDragDrop", drop);
					BehindLicence.WaitForBackgroundTasks();
				}
				Assert.Same(other, grid.View.Contract);
				Assert.Equal("Crude Oil - " + other.Name, grid.Text);
			});
		}

		[Fact]
		public void DaysRefusesAValueOutOfItsRange()
		{
			BehindLicence.Run(form =>
			{
				var view = new VPModel.View { CurrentViewType = EViewType.Grid };
				using (var days = new FormDays(view))
				{
					NumericUpDown box = Field<NumericUpDown>(days, "Days");
					Assert.Throws<ArgumentOutOfRangeException>(() => box.Value = view.MaxDays + 1);
					box.Text = (view.MaxDays + 1).ToString();
					// Typed in and confirmed, it is refused with a message and not kept.
					using (var boxes = new Tests.Service.WizardDownloadTests.MessageBoxCloser())
					{
						Invoke(days, "okButton_Click", days, EventArgs.Empty);
						Assert.Single(boxes.Texts);
					}
					Assert.NotEqual(view.MaxDays + 1, view.Days);
				}
			});
		}

		[Fact]
		public void FromToDatesCommitsTheDatesOnce()
		{
			BehindLicence.Run(form =>
			{
				form.Show();
				BehindLicence.NewPortfolio(form);
				VPModel.View view = BehindLicence.LoadView(form, EViewType.Grid);
				using (var dates = new FormFromToDates(view.Clone()))
				{
					VPUI.FromToDates editors = Field<VPUI.FromToDates>(dates, "fromToDates");
					DateTime from = dates.View.DataTo.AddDays(-14);
					var dtFrom = Field<Infragistics.Win.UltraWinEditors.UltraDateTimeEditor>(editors, "dtFrom");
					dtFrom.Value = from;
					// Leaving the field commits the date to the view; the editors then hold what the view holds.
					Invoke(editors, "dtFrom_Validating", dtFrom, new System.ComponentModel.CancelEventArgs());
					Assert.False(editors.IsDirty);
					((Button)dates.AcceptButton).PerformClick();
					Assert.Equal(from, dates.View.DataFrom);
				}
			});
		}

		[Fact]
		public void ContractPropertiesShowTheTradingDays()
		{
			BehindLicence.Run(form =>
			{
				// The market's contract with its bars, as the market tree's Properties loads it.
				Contract contract = Ado.Instance.Cache.Contracts[BehindLicence.ContractId];
				CyriRaMgr.AppMgr.Instance.LoadMarketContracts(contract);
				using (var properties = new FormContractProperties(contract))
				{
					properties.Show();
					Application.DoEvents();
					Invoke(properties, "TabPageMarketData_VisibleChanged", properties, EventArgs.Empty);
					MonthCalendar calendar = Field<MonthCalendar>(properties, "monthCalendarDateRanges");
					Assert.Equal(20, calendar.BoldedDates.Length);
					Assert.Equal(new DateTime(2024, 5, 31), calendar.BoldedDates.Max());
				}
			});
		}
	}
}
