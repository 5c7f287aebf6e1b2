using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyriRa;
using CyriRaMgr;
using Infragistics.Win.UltraWinTree;
using Tests.Data;
using Xunit;
using static Tests.App.BehindLicence;

namespace Tests.App
{
	/// <summary>
	/// Behind the licence check: the main window over the made-up data folder (BehindLicence).
	/// </summary>
	[Collection("Work folder")]
	public class MainWindowTests
	{
		static UltraTree Workspaces(FormMain form)
		{
			return Field<UltraTree>(form.ActiveDocument, "workspaceTree");
		}

		[Fact]
		public void MainWindowShowsTheWorkspaceAndMarketTrees()
		{
			using (new WorkFolder())
			{
				// A user who left the explorer pane shown (the setting is kept between runs).
				CyriRa.Properties.Settings.Default.XbMainVisible = true;
				FormMain form = BehindLicence.Open();
				try
				{
					Assert.Equal(WorkSpaceMgr.Instance.Workspaces.Count, Workspaces(form).Nodes.Count);
					// Shown, the window docks its explorer bar (the workspace and market trees) on the left.
					form.Show();
					Assert.True(Field<Control>(form, "explorerBar").Visible);
					// The start data's market and its two symbols are read; the tree lists no market
					// of a category that no licence registers, and so no category or group either.
					Assert.Equal("Crude Oil", VPAdo.Ado.Instance.Cache.GetMarket(1).Name);
					Assert.Equal(2, VPAdo.Ado.Instance.Cache.GetMarket(1).Contracts.Count);
					Assert.Equal(0, Field<UltraTree>(form.MarketControl, "tvwModelTree").Nodes.Count);
				}
				finally
				{
					BehindLicence.Close(form);
				}
			}
		}

		[Fact]
		public void TheStartReadsTheCatalogueFromTheUserData()
		{
			VPModel.Indicator high = BehindLicence.Indicators("High(0)", VPModel.EIndicatorType.PHigh).Single();
			var column = new VPModel.IntelliscanIndicator { Id = Guid.NewGuid(), Name = "Market", Calc = "Market" };
			BehindLicence.Run(form =>
			{
				Assert.Equal("High(0)", VPAdo.Ado.Instance.Cache.Indicators[high.Id].Formula);
				Assert.Equal("Market", VPAdo.Ado.Instance.Cache.IntelliscanIndicators[column.Id].Calc);
				// A grid view loaded after the start shows the indicator's column, its values the days' highs.
				form.Show();
				BehindLicence.NewPortfolio(form);
				VPModel.GridIndicator shown = BehindLicence.LoadView(form, VPModel.EViewType.Grid).Grid.GridIndicators[VPModel.EIndicatorType.PHigh];
				Assert.Same(VPAdo.Ado.Instance.Cache.Indicators[high.Id], shown.Indicator);
				Assert.Equal(83d, Convert.ToDouble(shown.MarketFact.ComputedValues.GetByIndex(shown.MarketFact.ComputedValues.Count - 1)));
			}, high, column);
		}

		[Fact]
		public void NewWorkspaceFromTheFileMenuShowsInTheTreeAndIsKept()
		{
			using (new WorkFolder())
			{
				FormMain form = BehindLicence.Open();
				int before = Workspaces(form).Nodes.Count;
				BehindLicence.NewPortfolio(form);
				Assert.Equal(before + 1, Workspaces(form).Nodes.Count);
				string name = form.ActiveDocument.CurrentWorkspace.Name;
				WorkSpaceMgr.Instance.Cleanup();
				WorkSpaceMgr.Instance.Startup();
				Assert.True(WorkSpaceMgr.Instance.WorkspaceExists(name));
				BehindLicence.Close(form);
			}
		}

		[Fact]
		public void AWorkspaceIsRenamedAndDeletedFromTheTree()
		{
			BehindLicence.Run(form =>
			{
				form.Show();
				BehindLicence.NewPortfolio(form);
				UltraTree tree = Workspaces(form);
				UltraTreeNode node = tree.Nodes.Cast<UltraTreeNode>().Single();
				MethodInfo afterLabelEdit = typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.Instance | BindingFlags.NonPublic);
				// The user edits the node's label and leaves it as it was: the edit ends.
				node.BeginEdit();
				afterLabelEdit.Invoke(tree, new object[] { new NodeLabelEditEventArgs(node, node.Text) });
				Assert.False(node.IsInEditMode);
				// The user edits the node's label.
				node.BeginEdit();
				afterLabelEdit.Invoke(tree, new object[] { new NodeLabelEditEventArgs(node, "Renamed") });
				for (DateTime end = DateTime.Now.AddSeconds(2); DateTime.Now < end; System.Threading.Thread.Sleep(10))
				{
					Application.DoEvents();
				}
				Assert.True(WorkSpaceMgr.Instance.WorkspaceExists("Renamed"));
				// Delete, answered Yes.
				tree.ActiveNode = tree.Nodes["Renamed"];
				using (BehindLicence.AnswerYes())
				{
					Field<ToolStripMenuItem>(form.ActiveDocument, "copyMenuItem").PerformClick();
				}
				Assert.False(WorkSpaceMgr.Instance.WorkspaceExists("Renamed"));
				Assert.Null(tree.Nodes.Cast<UltraTreeNode>().FirstOrDefault(n => n.Text == "Renamed"));
			});
		}

		/// <summary>Answers the file dialog the window shows while the returned timer lives with the given file.</summary>
		static IDisposable AnswerFile(string path)
		{
			return BehindLicence.Answer("DialogForm", dialog =>
			{
				if (!dialog.Visible)
				{
					return;
				}
				Control[] controls = dialog.Controls.Cast<Control>().ToArray();
				controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick();
			});
		}

		[Fact]
		public void AWorkspaceExportedFromTheTreeIsImportedBack()
		{
			BehindLicence.Run(form =>
			{
				form.Show();
				BehindLicence.NewPortfolio(form);
				string name = form.ActiveDocument.CurrentWorkspace.Name;
				string file = Path.Combine(Environment.CurrentDirectory, "page.pg");
				// Export... of the tree's context menu, saved as page.pg.
				using (AnswerFile(file))
				{
					Field<ToolStripMenuItem>(form.ActiveDocument, "menuHelpTopicItem").PerformClick();
				}
				Assert.True(File.Exists(file));
				// File, Import Portfolio.
				using (AnswerFile(file))
				{
					Field<ToolStripMenuItem>(form, "openMenuItem").PerformClick();
				}
				WaitForBackgroundTasks();
				// The page is added under its name with a number, since that name is taken, and saved.
				Assert.NotNull(Workspaces(form).Nodes.Cast<UltraTreeNode>().FirstOrDefault(n => n.Text == name + " [1]"));
				Assert.True(WorkSpaceMgr.Instance.WorkspaceExists(name + " [1]"));
			});
		}

		[Fact]
		public void ClosingTheWindowSavesTheChangedWorkspace()
		{
			using (new WorkFolder())
			{
				FormMain form = BehindLicence.Open();
				form.Show();
				BehindLicence.NewPortfolio(form);
				string name = form.ActiveDocument.CurrentWorkspace.Name;
				BehindLicence.LoadView(form, VPModel.EViewType.Grid);
				// Closed, the window asks whether to save the changed portfolio: Yes.
				using (BehindLicence.AnswerYes())
				{
					form.Close();
				}
				Assert.True(form.IsDisposed);
				// The save goes on in the background; its completion, after the window has gone, raises no error: no error
				// box and nothing in the log.
				using (var boxes = new Tests.Service.WizardDownloadTests.MessageBoxCloser())
				{
					Utility.Logging.Log.InitLog(Utility.Logging.Log.Level.Detailed, "Log", 7);
					BehindLicence.WaitForBackgroundTasks();
					Utility.Logging.Log.CloseLog();
					Assert.Empty(boxes.Texts);
					Assert.DoesNotContain("Exception", string.Concat(Directory.GetFiles("Log").Select(File.ReadAllText)));
				}
				// The next start reads the portfolio with the grid view and its tab in the layout.
				Tests.Holders.UserDataTests.StartUserData(Environment.CurrentDirectory);
				WorkSpaceMgr.Instance.Cleanup();
				WorkSpaceMgr.Instance.Startup();
				VPModel.Workspace saved = WorkSpaceMgr.Instance.LoadWorkspace(WorkSpaceMgr.Instance.GetWorkspace(name), true);
				VPModel.View view = saved.Views.Values.Single();
				Assert.Equal(VPModel.EViewType.Grid, view.CurrentViewType);
				// The reopen (the workspace tree's LoadWorkspace) finds the view's contract by its market and delivery date.
				Assert.Same(VPAdo.Ado.Instance.Cache.Contracts[BehindLicence.ContractId], AppMgr.Instance.GetMarket(view.MarketId).GetContract(view.DeliveryDate));
				Assert.Single(System.Xml.Linq.XDocument.Load(new MemoryStream(saved.Layout)).Descendants("Tab"));
				BehindLicence.Close(form);
			}
		}
	}
}
