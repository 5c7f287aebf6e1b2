using System;
using System.Reflection;
using System.Windows.Forms;
using CyriRa;
using CyriRaMgr;
using Infragistics.Win.UltraWinTree;
using Tests.Data;
using Xunit;

namespace Tests.App
{
	/// <summary>
	/// Behind the licence check: the main window made as StartApplication makes it, past
	/// InitializeLicense, over a made-up data folder, then the steps its load completes with.
	/// </summary>
	[Collection("Work folder")]
	public class MainWindowTests
	{
		static FormMain Open()
		{
			StartDataTests.MakeStartDatabase();
			AppMgr.Instance.Startup();
			FormMain form = (FormMain)Activator.CreateInstance(typeof(FormMain), true);
			form.MarketControl.Startup();
			form.ActiveDocument.Subscribe();
			return form;
		}

		static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		[Fact]
		public void MainWindowShowsTheWorkspaceAndMarketTrees()
		{
			using (new WorkFolder())
			using (FormMain form = Open())
			{
				UltraTree markets = Field<UltraTree>(form.MarketControl, "tvwModelTree");
				Assert.NotEqual(0, markets.Nodes.Count);
				UltraTree workspaces = Field<UltraTree>(form.ActiveDocument, "workspaceTree");
				Assert.Equal(WorkSpaceMgr.Instance.Workspaces.Count, workspaces.Nodes.Count);
			}
		}

		[Fact]
		public void NewWorkspaceFromTheFileMenuShowsInTheTreeAndIsSavedOnClose()
		{
			using (new WorkFolder())
			using (FormMain form = Open())
			{
				UltraTree workspaces = Field<UltraTree>(form.ActiveDocument, "workspaceTree");
				int before = workspaces.Nodes.Count;
				form.ActiveDocument.MainMenuItem.DropDownItems[0].PerformClick();
				Assert.Equal(before + 1, workspaces.Nodes.Count);
				string name = form.ActiveDocument.CurrentWorkspace.Name;
				form.Close();
				WorkSpaceMgr.Instance.Cleanup();
				WorkSpaceMgr.Instance.Startup();
				Assert.True(WorkSpaceMgr.Instance.WorkspaceExists(name));
			}
		}
	}
}
