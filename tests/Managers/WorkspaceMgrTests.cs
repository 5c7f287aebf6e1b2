using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using CyriRaMgr;
using Shared;
using Tests.Data;
using VPAdo;
using VPModel;
using Xunit;

namespace Tests.Managers
{
	/// <summary>
	/// The workspace manager as the program starts it once the licence check is past: the user data
	/// in a work folder, the workspaces read at start-up, saved in the background as the workspace
	/// tree saves them.
	/// </summary>
	[Collection("Work folder")]
	public class WorkspaceMgrTests
	{
		/// <summary>
		/// The user data made in a work folder and the workspaces read from it; closed again at the end.
		/// </summary>
		internal sealed class Started : IDisposable
		{
			readonly WorkFolder folder = new WorkFolder();

			public Started()
			{
				Tests.Holders.UserDataTests.StartUserData(folder.Path);
				Restart();
			}

			public void Dispose()
			{
				WorkSpaceMgr.Instance.Cleanup();
				Ado.Instance.Cleanup();
				folder.Dispose();
			}
		}

		static Started Start()
		{
			return new Started();
		}

		static void Restart()
		{
			WorkSpaceMgr.Instance.Cleanup();
			WorkSpaceMgr.Instance.Startup();
		}

		static void Save(Workspace workspace)
		{
			using (var done = new ManualResetEventSlim())
			{
				Exception error = null;
				new BackgroundTask().StartSaveWorkspace(null, (s, e) => { error = e.Error; done.Set(); }, workspace);
				Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
				Assert.Null(error);
			}
		}

		[Fact]
		public void AWorkspaceIsCreatedRenamedReopenedAndDeleted()
		{
			using (Start())
			{
				WorkSpaceMgr workspaces = WorkSpaceMgr.Instance;
				Workspace created = workspaces.CreateWorkspace();
				Workspace second = workspaces.CreateWorkspace();
				Assert.NotEqual(created.Name, second.Name);

				workspaces.RenameWorkspace(created.Name, "Grains");
				workspaces.SetStartup(created);
				Restart();

				Assert.True(workspaces.WorkspaceExists("Grains"));
				Assert.True(workspaces.WorkspaceExists(second.Name));
				Assert.True(workspaces.IsWorkspaceStartup("Grains"));
				Assert.Equal(created.Id, workspaces.StartupWorkspace.Id);

				workspaces.RemoveWorkspace("Grains");
				Restart();
				Assert.False(workspaces.WorkspaceExists("Grains"));
				Assert.Null(workspaces.StartupWorkspace);
			}
		}

		[Fact]
		public void AChartViewAndAGridViewAreSavedWithTheWorkspaceAndReadBack()
		{
			using (Start())
			{
				Workspace workspace = WorkSpaceMgr.Instance.CreateWorkspace();
				var chart = new View { CurrentViewType = EViewType.Chart, Ordinal = 0, MarketId = 3 };
				var grid = new View { CurrentViewType = EViewType.Grid, Ordinal = 1, MarketId = 4 };
				workspace.Views.Add(chart.Ordinal, chart);
				workspace.Views.Add(grid.Ordinal, grid);
				Save(workspace);
				Restart();

				Workspace read = WorkSpaceMgr.Instance.LoadWorkspace(WorkSpaceMgr.Instance.GetWorkspace(workspace.Name), true);

				Assert.Equal(new[] { EViewType.Chart, EViewType.Grid }, read.Views.Values.Select(v => v.CurrentViewType).ToArray());
				Assert.Equal(new long[] { 3, 4 }, read.Views.Values.Select(v => v.MarketId).ToArray());
				Assert.All(read.Views.Values, v => Assert.Equal(v.Id, v.Chart.ViewId));
			}
		}

		[Fact]
		public void ACopyUnderANewNameKeepsItsViewsReportColumns()
		{
			using (Start())
			{
				Workspace workspace = WorkSpaceMgr.Instance.CreateWorkspace();
				var view = new View { CurrentViewType = EViewType.Report, Ordinal = 0, MarketId = 3 };
				view.Report.ReportIndicators.Add(EIndicatorType.Close, new ReportIndicator { Indicator = new Indicator { IndicatorType = EIndicatorType.Close }, Report = view.Report });
				workspace.Views.Add(view.Ordinal, view);

				View copied = WorkSpaceMgr.Instance.AddNewWorkspace(workspace, "Grains 2").Views[0];

				Assert.Same(copied, copied.Report.View);
				Assert.Same(copied, copied.Chart.View);
				ReportIndicator column = Assert.Single(copied.Report.ReportIndicators.Values);
				Assert.Equal(EIndicatorType.Close, column.Indicator.IndicatorType);
				Assert.Same(copied.Report, column.Report);
				Assert.Same(view.Report, view.Report.ReportIndicators[EIndicatorType.Close].Report);
			}
		}

		[Fact]
		public void ARepeatedOrUnknownNameIsRefused()
		{
			using (Start())
			{
				WorkSpaceMgr workspaces = WorkSpaceMgr.Instance;
				Workspace workspace = workspaces.CreateWorkspace();
				Assert.Throws<Exception>(() => workspaces.AddWorkspace(new Workspace { Name = workspace.Name }));
				Assert.Throws<Exception>(() => workspaces.AddNewWorkspace(workspace, workspace.Name));
				Assert.Throws<Exception>(() => workspaces.RenameWorkspace("Nowhere", "Somewhere"));
				// A workspace whose row is gone does not load: the error is reported, nothing is returned.
				Assert.Null(workspaces.LoadWorkspace(new Workspace { Name = "Gone" }, false));
			}
		}
	}
}
