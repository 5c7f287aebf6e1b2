using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyriRa;
using CyriRaMgr;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Tests.Data;
using VPAdo;
using VPModel;
using Xunit;
using static Tests.App.BehindLicence;
using View = VPModel.View;

namespace Tests.App
{
	/// <summary>
	/// Behind the licence check: the workspace's Intelliscan pane, the scanner grid of its open markets.
	/// </summary>
	[Collection("Work folder")]
	public class IntelliscanTests
	{
		/// <summary>
		/// Made-up Intelliscan columns in the user data (the start reads them from there), the main window with a new workspace, and a view of CLZ24 open in it with the
		/// bars the view loader reads (Helper.LoadContracts), dated in the last year.
		/// </summary>
		static FormMain OpenWithAView()
		{
			var columns = new List<IntelliscanIndicator>();
			foreach (string calc in new[] { "Market", "Contract", "AverageChange" })
			{
				IntelliscanIndicator column = new IntelliscanIndicator { Id = Guid.NewGuid(), Name = calc, Heading = calc, Calc = calc, DataType = calc == "AverageChange" ? "Double" : "String", Ordinal = columns.Count, IsDefault = true };
				// its checksum matching
				column.Hash = GaldaZa.Crypt.Hash(column.Id.ToString() + column.Ordinal + column.GroupType);
				columns.Add(column);
			}
			FormMain form = BehindLicence.Open(columns.ToArray());
			List<DataModel.PBar> bars = new List<DataModel.PBar>();
			for (DateTime day = DateTime.Today.AddDays(-40); bars.Count < 20; day = day.AddDays(1))
			{
				if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
					bars.Add(new DataModel.PBar { SymbolId = BehindLicence.ContractId, Duration = Shared.BarDuration.Day, StartTime = day, Open = 69 + bars.Count, High = 71 + bars.Count, Low = 68 + bars.Count, Close = 70 + bars.Count, Volume = 1000, OpenInterest = 50 });
			}
			Ado.Instance.BarManager.FastBarSymbolInsert(bars.ToArray());
			Ado.Instance.BarManager.FastBarSymbolInsertClose();
			form.Show();
			BehindLicence.NewPortfolio(form);
			View view = new View { CurrentViewType = EViewType.Grid, Contract = Ado.Instance.Cache.Contracts[BehindLicence.ContractId] };
			DateTime begin = DateTime.MinValue, end;
			VPHelper.Helper.LoadContracts(view.Contract, ref begin, out end);
			foreach (ContractData data in view.Contract.ContractDatas.Values)
				view.ViewableData.Add(data.DataDate, data);
			view.DataFrom = begin;
			form.ActiveDocument.CurrentWorkspace.Views.Add(0, view);
			new TabView { MdiParent = form, View = view };
			return form;
		}

		/// <summary>The workspace tree's Intelliscan item (its context menu) opens the pane.</summary>
		static UltraGrid OpenIntelliscan(FormMain form)
		{
			Field<ToolStripMenuItem>(form.ActiveDocument, "menuSaveItem").PerformClick();
			Application.DoEvents();
			return Field<UltraGrid>(form.ActiveDocument.Intelliscan, "grid");
		}

		static void Close(FormMain form)
		{
			BehindLicence.Close(form);
			Ado.Instance.Cache.IntelliscanIndicators.Clear();
		}

		[Fact]
		public void IntelliscanPaneShowsTheOpenMarketsRow()
		{
			using (new WorkFolder())
			{
				FormMain form = OpenWithAView();
				try
				{
					UltraGrid grid = OpenIntelliscan(form);
					Assert.True(form.IsIntelliscanPaneOpen());
					Assert.Equal(1, grid.Rows.Count);
					Assert.Equal("Crude Oil", grid.Rows[0].Cells["Market"].Value);
					Assert.Equal("Crude Oil Dec 2024", grid.Rows[0].Cells["Contract"].Value);
					// The last close against the mean of the last ten: 89 against 84.5.
					Assert.Equal(5.33, grid.Rows[0].Cells["AverageChange"].Value);
				}
				finally
				{
					Close(form);
				}
			}
		}

		[Fact]
		public void AnIntelliscanFilterIsSavedWithTheWorkspaceAndReadBackWithItsOperator()
		{
			using (new WorkFolder())
			{
				FormMain form = OpenWithAView();
				try
				{
					UltraGrid grid = OpenIntelliscan(form);
					// The Market column's filter, (Custom): "not equal to Crude Oil", given in the stand-in's dialog.
					System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200 };
					answer.Tick += (s, e) =>
					{
						foreach (Form dialog in Application.OpenForms)
						{
							if (dialog.Modal)
							{
								answer.Stop();
								dialog.Controls.OfType<ComboBox>().First().SelectedItem = FilterComparisionOperator.NotEquals;
								dialog.Controls.OfType<TextBox>().First().Text = "Crude Oil";
								dialog.DialogResult = DialogResult.OK;
								return;
							}
						}
					};
					answer.Start();
					grid.GetType().GetMethod("OnFilterItemChosen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { grid.DisplayLayout.Bands[0].Columns["Market"], Activator.CreateInstance(typeof(ValueListItem), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { "(Custom)", "(Custom)" }, null) });
					Assert.Equal(0, grid.Rows.FilteredInRowCount);

					// Saved as the program saves a workspace, then read again by the workspace manager.
					Workspace workspace = form.ActiveDocument.CurrentWorkspace;
					bool saved = false;
					new BackgroundTask().StartSaveWorkspace(null, (s, e) => { Assert.Null(e.Error); saved = true; }, workspace);
					for (DateTime until = DateTime.Now.AddSeconds(30); !saved && DateTime.Now < until; Thread.Sleep(10))
						Application.DoEvents();
					WorkSpaceMgr.Instance.Cleanup();
					WorkSpaceMgr.Instance.Startup();
					Workspace read = WorkSpaceMgr.Instance.LoadWorkspace(WorkSpaceMgr.Instance.GetWorkspace(workspace.Name), true);

					// The pane closed and made again over the workspace's indicators as read back.
					form.ActiveDocument.Intelliscan = null;
					form.CloseIntelliscanPane(true);
					workspace.WorkspaceISIndicators = read.WorkspaceISIndicators;
					grid = OpenIntelliscan(form);
					ColumnFilter filter = grid.DisplayLayout.Bands[0].ColumnFilters["Market"];
					Assert.Equal(1, filter.FilterConditions.Count);
					foreach (FilterCondition condition in filter.FilterConditions)
					{
						Assert.Equal(FilterComparisionOperator.NotEquals, condition.ComparisionOperator);
						Assert.Equal("Crude Oil", condition.CompareValue);
					}
					Assert.Equal(0, grid.Rows.FilteredInRowCount);
				}
				finally
				{
					Close(form);
				}
			}
		}
	}
}
