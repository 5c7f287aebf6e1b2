using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Singletons
{
	internal sealed partial class WorkspaceTreeControl
	{
		/// <summary>
		/// Called when a workspace node's new name has been checked, to bring the tree in step.
		/// </summary>
		internal delegate void RenameWorkspaceCallback(string oldName, string newName);

		/// <summary>
		/// The tree of workspaces, its context menu and the portfolio menu that the main window shows
		/// (the menu names are those the handlers use; the text says what each item does).
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.workspaceTree = new UltraTree();
			this.contextMenu = new ContextMenuStrip(this.components);
			this.contextOpenItem = new ToolStripMenuItem();
			this.contextCloseItem = new ToolStripMenuItem();
			this.contextRemoveItem = new ToolStripMenuItem();
			this.contextSeparatorOne = new ToolStripSeparator();
			this.contextRenameItem = new ToolStripMenuItem();
			this.menuCutItem = new ToolStripMenuItem();
			this.contextViewItem = new ToolStripMenuItem();
			this.contextPropertiesItem = new ToolStripMenuItem();
			this.contextRefreshItem = new ToolStripMenuItem();
			this.menuHelpTopicItem = new ToolStripMenuItem();
			this.contextSeparatorTwo = new ToolStripSeparator();
			this.menuSaveItem = new ToolStripMenuItem();
			this.menuSaveAsItem = new ToolStripMenuItem();
			this.menuAboutItem = new ToolStripMenuItem();
			this.menuRedoItem = new ToolStripMenuItem();
			this.mainMenu = new MenuStrip();
			this.menuFileItem = new ToolStripMenuItem();
			this.menuEditItem = new ToolStripMenuItem();
			this.deleteMenuItem = new ToolStripMenuItem();
			this.menuExportItem = new ToolStripMenuItem();
			this.menuPasteItem = new ToolStripMenuItem();
			this.menuToolsItem = new ToolStripMenuItem();
			this.menuSeparatorOne = new ToolStripSeparator();
			this.cutMenuItem = new ToolStripMenuItem();
			this.copyMenuItem = new ToolStripMenuItem();
			this.menuHelpItem = new ToolStripMenuItem();
			this.menuSeparatorTwo = new ToolStripSeparator();
			this.exportMenuItem = new ToolStripMenuItem();
			this.menuCloseItem = new ToolStripMenuItem();
			this.gridViewMenuItem = new ToolStripMenuItem();
			this.gridSettingsMenuItem = new ToolStripMenuItem();
			this.helpProvider = new HelpProvider();
			this.openFileDialog = new OpenFileDialog();
			this.saveFileDialog = new SaveFileDialog();
			this.contextMenu.SuspendLayout();
			this.mainMenu.SuspendLayout();
			this.SuspendLayout();

			// context menu of the tree
			this.contextOpenItem.Text = "&New Portfolio";
			this.contextOpenItem.Click += new System.EventHandler(this.OnNewWorkspaceClick);
			this.contextCloseItem.Text = "&Open";
			this.contextCloseItem.Click += new System.EventHandler(this.OpenWorkspace);
			this.contextRemoveItem.Text = "&Close";
			this.contextRemoveItem.Click += new System.EventHandler(this.OnClosePortfolioClick);
			this.contextRenameItem.Text = "&Save";
			this.contextRenameItem.Click += new System.EventHandler(this.OnSaveClick);
			this.menuCutItem.Text = "Save &As...";
			this.menuCutItem.Click += new System.EventHandler(this.OnRenameWorkspaceClick);
			this.contextViewItem.Text = "&Rename";
			this.contextViewItem.Click += new System.EventHandler(this.OnOpenWorkspaceClick);
			this.contextPropertiesItem.Text = "&Delete";
			this.contextPropertiesItem.Click += new System.EventHandler(this.OnDeleteWorkspaceClick);
			this.contextRefreshItem.Text = "Open at &Startup";
			this.contextRefreshItem.Click += new System.EventHandler(this.OnSetStartupClick);
			this.menuHelpTopicItem.Text = "E&xport...";
			this.menuHelpTopicItem.Click += new System.EventHandler(this.OnActivateWorkspaceClick);
			this.menuSaveItem.Text = "&Intelliscan";
			this.menuSaveItem.Click += new System.EventHandler(this.ToggleIntelliscanPane_Click);
			this.menuSaveAsItem.Text = "Roll &Over Contracts";
			this.menuSaveAsItem.Click += new System.EventHandler(this.RolloverContracts_Click);
			this.menuAboutItem.Text = "Export Grids to &XML...";
			this.menuAboutItem.Click += new System.EventHandler(this.ExportXml_Click);
			this.menuRedoItem.Text = "Export Grids to &Excel...";
			this.menuRedoItem.Click += new System.EventHandler(this.ExportExcel_Click);
			this.contextMenu.Items.AddRange(new ToolStripItem[] {
				this.contextOpenItem, this.contextCloseItem, this.contextRemoveItem, this.contextSeparatorOne,
				this.contextRenameItem, this.menuCutItem, this.contextViewItem, this.contextPropertiesItem,
				this.contextRefreshItem, this.menuHelpTopicItem, this.contextSeparatorTwo, this.menuSaveItem, this.menuSaveAsItem,
				this.menuAboutItem, this.menuRedoItem });
			this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);

			// portfolio menu, shown in the main window's menu bar
			this.menuEditItem.Text = "&New Portfolio";
			this.menuEditItem.Click += new System.EventHandler(this.OnNewWorkspaceClick);
			this.deleteMenuItem.Text = "&Open";
			this.deleteMenuItem.Click += new System.EventHandler(this.OpenWorkspace);
			this.menuExportItem.Text = "&Save";
			this.menuExportItem.Click += new System.EventHandler(this.OnSaveClick);
			this.menuPasteItem.Text = "Save &As...";
			this.menuPasteItem.Click += new System.EventHandler(this.OnRenameWorkspaceClick);
			this.menuToolsItem.Text = "&Close";
			this.menuToolsItem.Click += new System.EventHandler(this.OnClosePortfolioClick);
			this.cutMenuItem.Text = "&Rename";
			this.cutMenuItem.Click += new System.EventHandler(this.OnOpenWorkspaceClick);
			this.copyMenuItem.Text = "&Delete";
			this.copyMenuItem.Click += new System.EventHandler(this.OnDeleteWorkspaceClick);
			this.menuHelpItem.Text = "Open at &Startup";
			this.menuHelpItem.Click += new System.EventHandler(this.OnSetStartupClick);
			this.exportMenuItem.Text = "&Intelliscan";
			this.exportMenuItem.Click += new System.EventHandler(this.ToggleIntelliscanPane_Click);
			this.menuCloseItem.Text = "Roll &Over Contracts";
			this.menuCloseItem.Click += new System.EventHandler(this.RolloverContracts_Click);
			this.gridViewMenuItem.Text = "Export Grids to &XML...";
			this.gridViewMenuItem.Click += new System.EventHandler(this.ExportXml_Click);
			this.gridSettingsMenuItem.Text = "Export Grids to &Excel...";
			this.gridSettingsMenuItem.Click += new System.EventHandler(this.ExportExcel_Click);
			this.menuFileItem.Text = "&Portfolio";
			this.menuFileItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.menuEditItem, this.deleteMenuItem, this.menuExportItem, this.menuPasteItem, this.menuToolsItem,
				this.menuSeparatorOne, this.cutMenuItem, this.copyMenuItem, this.menuHelpItem, this.menuSeparatorTwo,
				this.exportMenuItem, this.menuCloseItem, this.gridViewMenuItem, this.gridSettingsMenuItem });
			this.menuFileItem.DropDownOpening += new System.EventHandler(this.UpdateMenuState);
			this.mainMenu.Items.Add(this.menuFileItem);

			// the tree
			this.workspaceTree.Dock = DockStyle.Fill;
			this.workspaceTree.HideSelection = false;
			this.workspaceTree.ContextMenuStrip = this.contextMenu;
			this.workspaceTree.Name = "workspaceTree";
			this.workspaceTree.KeyDown += new KeyEventHandler(this.OnTreeKeyDown);
			this.workspaceTree.MouseDown += new MouseEventHandler(this.OnTreeMouseDown);
			this.workspaceTree.MouseUp += new MouseEventHandler(this.OnTreeMouseUp);
			this.workspaceTree.BeforeSelect += new BeforeNodeSelectEventHandler(this.OnBeforeSelectNode);
			this.workspaceTree.BeforeLabelEdit += new BeforeNodeChangedEventHandler(this.OnBeforeLabelEdit);
			this.workspaceTree.AfterLabelEdit += new AfterNodeChangedEventHandler(this.OnAfterLabelEdit);

			this.Controls.Add(this.workspaceTree);
			this.Controls.Add(this.mainMenu);
			this.Name = "WorkspaceTreeControl";
			this.Size = new System.Drawing.Size(250, 300);
			this.contextMenu.ResumeLayout(false);
			this.mainMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
