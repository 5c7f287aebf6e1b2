// Stand-in for Infragistics UltraWinTabbedMdi: UltraTabbedMdiManager keeps one MdiTab per MDI child of its form,
// in tab groups, shows them as tabs in a TabControl strip above the MDI area (children are shown maximized),
// raises its tab events and saves/loads the tab layout as plain XML. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.IGControls;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	public enum MdiTabState
	{
		Normal,
		Maximized
	}

	public enum MdiTabGroupPosition
	{
		Next,
		Previous
	}

	public enum MdiTabPosition
	{
		First,
		Next
	}

	public enum MdiTabContextMenu
	{
		Default,
		Reposition
	}

	public class MdiTabEventArgs : EventArgs
	{
		internal MdiTabEventArgs(MdiTab tab)
		{
			Tab = tab;
		}

		public MdiTab Tab { get; private set; }
	}

	public class CancelableMdiTabEventArgs : CancelEventArgs
	{
		internal CancelableMdiTabEventArgs(MdiTab tab)
		{
			Tab = tab;
		}

		public MdiTab Tab { get; private set; }
	}

	public class MdiTabDroppedEventArgs : MdiTabEventArgs
	{
		internal MdiTabDroppedEventArgs(MdiTab tab)
			: base(tab)
		{
		}
	}

	public class MdiTabGroupEventArgs : EventArgs
	{
		internal MdiTabGroupEventArgs(MdiTabGroup tabGroup)
		{
			TabGroup = tabGroup;
		}

		public MdiTabGroup TabGroup { get; private set; }
	}

	public class MdiTabGroupScrolledEventArgs : MdiTabGroupEventArgs
	{
		internal MdiTabGroupScrolledEventArgs(MdiTabGroup tabGroup, ScrollType scrollType)
			: base(tabGroup)
		{
			ScrollType = scrollType;
		}

		public ScrollType ScrollType { get; private set; }
	}

	public class StoreTabEventArgs : MdiTabEventArgs
	{
		internal StoreTabEventArgs(MdiTab tab)
			: base(tab)
		{
		}
	}

	public class RestoreTabEventArgs : MdiTabEventArgs
	{
		internal RestoreTabEventArgs(MdiTab tab)
			: base(tab)
		{
		}

		/// <summary>The form the handler gives the restored tab.</summary>
		public Form Form { get; set; }
	}

	public class MdiTabContextMenuEventArgs : EventArgs
	{
		internal MdiTabContextMenuEventArgs(MdiTab tab, MdiTabContextMenu contextMenuType, IGPopupMenu contextMenu)
		{
			Tab = tab;
			ContextMenuType = contextMenuType;
			ContextMenu = contextMenu;
		}

		public MdiTab Tab { get; private set; }

		public MdiTabContextMenu ContextMenuType { get; private set; }

		public IGPopupMenu ContextMenu { get; private set; }
	}

	public delegate void MdiTabEventHandler(object sender, MdiTabEventArgs e);

	public delegate void CancelableMdiTabEventHandler(object sender, CancelableMdiTabEventArgs e);

	public delegate void MdiTabDroppedEventHandler(object sender, MdiTabDroppedEventArgs e);

	public delegate void MdiTabGroupEventHandler(object sender, MdiTabGroupEventArgs e);

	public delegate void MdiTabGroupScrolledEventHandler(object sender, MdiTabGroupScrolledEventArgs e);

	public delegate void StoreTabEventHandler(object sender, StoreTabEventArgs e);

	public delegate void RestoreTabEventHandler(object sender, RestoreTabEventArgs e);

	public delegate void MdiTabContextMenuEventHandler(object sender, MdiTabContextMenuEventArgs e);

	public class MdiTabSettings
	{
		private Appearance tabAppearance;

		public TabStyle TabStyle { get; set; }

		public DefaultableBoolean AllowClose { get; set; }

		public Appearance TabAppearance
		{
			get
			{
				if (tabAppearance == null)
				{
					tabAppearance = new Appearance();
				}
				return tabAppearance;
			}
		}
	}

	public class MdiTabGroupSettings
	{
		public TabOrientation TabOrientation { get; set; }

		public TabStyle TabStyle { get; set; }
	}

	public class MdiTabsCollection : IEnumerable
	{
		internal readonly List<MdiTab> List = new List<MdiTab>();

		public int Count
		{
			get { return List.Count; }
		}

		public MdiTab this[int index]
		{
			get { return List[index]; }
		}

		/// <summary>All tabs as an array.</summary>
		public object[] All
		{
			get { return List.ToArray(); }
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class MdiTabGroupsCollection : IEnumerable
	{
		internal readonly List<MdiTabGroup> List = new List<MdiTabGroup>();

		public int Count
		{
			get { return List.Count; }
		}

		public MdiTabGroup this[int index]
		{
			get { return List[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class MdiTabGroup
	{
		private readonly MdiTabsCollection tabs = new MdiTabsCollection();
		private readonly MdiTabGroupsCollection tabGroups = new MdiTabGroupsCollection();
		private readonly UltraTabbedMdiManager manager;
		private MdiTab selectedTab;

		internal MdiTabGroup(UltraTabbedMdiManager manager)
		{
			this.manager = manager;
		}

		public MdiTabsCollection Tabs
		{
			get { return tabs; }
		}

		/// <summary>Nested groups; this stand-in keeps all groups side by side, so it stays empty.</summary>
		public MdiTabGroupsCollection TabGroups
		{
			get { return tabGroups; }
		}

		public bool HasTabGroups
		{
			get { return tabGroups.Count > 0; }
		}

		public MdiTabGroup Parent
		{
			get { return null; }
		}

		public int Index
		{
			get { return manager.TabGroups.List.IndexOf(this); }
		}

		public MdiTab SelectedTab
		{
			get
			{
				if (selectedTab != null && selectedTab.TabGroup == this)
				{
					return selectedTab;
				}
				return tabs.Count > 0 ? tabs[0] : null;
			}
			internal set { selectedTab = value; }
		}

		/// <summary>The first tab of the strip; the strip shows all tabs.</summary>
		public MdiTab FirstDisplayedTab
		{
			get { return tabs.Count > 0 ? tabs[0] : null; }
		}

		public void SetSelectedTab(MdiTab tab)
		{
			if (tab != null && tab.TabGroup == this)
			{
				selectedTab = tab;
				tab.Activate();
			}
		}
	}

	public class MdiTab
	{
		private readonly UltraTabbedMdiManager manager;
		private readonly MdiTabSettings settings = new MdiTabSettings();

		internal MdiTab(UltraTabbedMdiManager manager, Form form)
		{
			this.manager = manager;
			Form = form;
			Page = new TabPage();
		}

		internal TabPage Page { get; private set; }

		public Form Form { get; internal set; }

		public MdiTabGroup TabGroup { get; internal set; }

		public MdiTabSettings Settings
		{
			get { return settings; }
		}

		public object PersistedInfo { get; set; }

		public string Text
		{
			get { return Form != null ? Form.Text : string.Empty; }
		}

		public int Index
		{
			get { return TabGroup != null ? TabGroup.Tabs.List.IndexOf(this) : -1; }
		}

		public bool IsFormActive
		{
			get { return Form != null && manager.MdiParent != null && manager.MdiParent.ActiveMdiChild == Form; }
		}

		public bool IsFormVisible
		{
			get { return Form != null && Form.Visible; }
		}

		public bool Visible
		{
			get { return Form != null && Form.Visible; }
		}

		public bool IsSelected
		{
			get { return TabGroup != null && TabGroup.SelectedTab == this; }
		}

		public bool Selected
		{
			get { return IsSelected; }
		}

		public bool IsActiveInGroup
		{
			get { return IsSelected; }
		}

		public MdiTabState State
		{
			get
			{
				MdiTab active = manager.ActiveTab;
				return manager.Maximized && active != null && active.TabGroup == TabGroup ? MdiTabState.Maximized : MdiTabState.Normal;
			}
		}

		public void Activate()
		{
			if (Form != null && !Form.IsDisposed)
			{
				if (TabGroup != null)
				{
					TabGroup.SelectedTab = this;
				}
				Form.Activate();
				manager.RefreshStrip();
			}
		}

		public void Close()
		{
			if (Form != null && !Form.IsDisposed)
			{
				Form.Close();
			}
		}

		public void EnsureVisible()
		{
			manager.RefreshStrip();
		}

		/// <summary>Moves the tab into the next or previous group; false when there is none.</summary>
		public bool MoveToGroup(MdiTabGroupPosition position)
		{
			return manager.MoveTab(this, position);
		}

		/// <summary>Puts the tab first in the group of another tab, or right after it.</summary>
		public void Reposition(MdiTab relativeTab, MdiTabPosition position)
		{
			manager.RepositionTab(this, relativeTab, position);
		}
	}

	/// <summary>Keeps the MDI children of its form as tabs in groups.</summary>
	public class UltraTabbedMdiManager : Component, ISupportInitialize
	{
		private readonly MdiTabGroupsCollection tabGroups = new MdiTabGroupsCollection();
		private readonly Dictionary<Form, MdiTab> tabsByForm = new Dictionary<Form, MdiTab>();
		private readonly MdiTabSettings tabSettings = new MdiTabSettings();
		private readonly MdiTabGroupSettings tabGroupSettings = new MdiTabGroupSettings();
		private readonly TabControl strip;
		private Form mdiParent;
		private bool enabled = true;
		private int updateDepth;
		private bool syncing;
		private MdiTab lastActive;

		public UltraTabbedMdiManager(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
			strip = new TabControl();
			strip.Dock = DockStyle.Top;
			strip.Height = 24;
			strip.Visible = false;
			strip.SelectedIndexChanged += OnStripSelectedIndexChanged;
			strip.MouseUp += OnStripMouseUp;
			strip.MouseWheel += OnStripMouseWheel;
		}

		public event MdiTabEventHandler TabActivated;

		public event CancelableMdiTabEventHandler TabClosing;

		public event MdiTabEventHandler TabClosed;

		/// <summary>Raised after Reposition or MoveToGroup changed the order of the tabs.</summary>
		public event MdiTabEventHandler TabMoved;

		/// <summary>Raised after MoveToGroup put a tab into another group.</summary>
		public event MdiTabDroppedEventHandler TabDropped;

		/// <summary>Raised after CreateNewTabGroup made a group.</summary>
		public event MdiTabGroupEventHandler TabGroupCreated;

		/// <summary>Raised when the mouse wheel turns over the tab strip.</summary>
		public event MdiTabGroupScrolledEventHandler TabGroupScrolled;

		public event StoreTabEventHandler StoreTab;

		public event RestoreTabEventHandler RestoreTab;

		/// <summary>Raised before the context menu of a tab is shown (right click on the strip).</summary>
		public event MdiTabContextMenuEventHandler InitializeContextMenu;

		/// <summary>The form whose MDI children become tabs.</summary>
		public Form MdiParent
		{
			get { return mdiParent; }
			set
			{
				if (mdiParent != null)
				{
					mdiParent.MdiChildActivate -= OnMdiChildActivate;
					mdiParent.Load -= OnParentLoad;
					mdiParent.Controls.Remove(strip);
				}
				mdiParent = value;
				if (mdiParent != null)
				{
					mdiParent.MdiChildActivate += OnMdiChildActivate;
					mdiParent.Load += OnParentLoad;
					mdiParent.Controls.Add(strip);
					PlaceStrip();
				}
			}
		}

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				RefreshStrip();
			}
		}

		public bool Maximized { get; set; }

		public bool ShowToolTips
		{
			get { return strip.ShowToolTips; }
			set { strip.ShowToolTips = value; }
		}

		public MdiTabSettings TabSettings
		{
			get { return tabSettings; }
		}

		public MdiTabGroupSettings TabGroupSettings
		{
			get { return tabGroupSettings; }
		}

		public MdiTabGroupsCollection TabGroups
		{
			get { return tabGroups; }
		}

		public bool HasTabGroups
		{
			get { return tabGroups.Count > 0; }
		}

		public MdiTab ActiveTab
		{
			get
			{
				if (mdiParent == null || mdiParent.ActiveMdiChild == null)
				{
					return null;
				}
				return TabFromForm(mdiParent.ActiveMdiChild);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>The tab of an MDI child of the managed form; made now if the child has none yet.</summary>
		public MdiTab TabFromForm(Form form)
		{
			if (form == null)
			{
				return null;
			}
			MdiTab tab;
			if (tabsByForm.TryGetValue(form, out tab))
			{
				return tab;
			}
			if (mdiParent != null && form.MdiParent == mdiParent && !form.IsDisposed)
			{
				return AddTab(form);
			}
			return null;
		}

		public void BeginUpdate()
		{
			updateDepth++;
		}

		public void EndUpdate()
		{
			EndUpdate(true);
		}

		public void EndUpdate(bool invalidate)
		{
			if (updateDepth > 0)
			{
				updateDepth--;
			}
			RefreshStrip();
		}

		public void SuspendLayout()
		{
			strip.SuspendLayout();
		}

		public void ResumeLayout()
		{
			strip.ResumeLayout();
		}

		/// <summary>Makes a group next to the tab's group and moves the tab into it.</summary>
		public MdiTabGroup CreateNewTabGroup(MdiTab tab, MdiTabGroupPosition position, Orientation orientation)
		{
			if (tab == null)
			{
				return null;
			}
			MdiTabGroup group = new MdiTabGroup(this);
			int index = tab.TabGroup != null ? tabGroups.List.IndexOf(tab.TabGroup) : tabGroups.Count - 1;
			tabGroups.List.Insert(position == MdiTabGroupPosition.Next ? index + 1 : Math.Max(index, 0), group);
			PutInGroup(tab, group, group.Tabs.Count);
			RefreshStrip();
			TabGroupCreated?.Invoke(this, new MdiTabGroupEventArgs(group));
			return group;
		}

		/// <summary>Writes the tab layout as XML; StoreTab lets the program fill each tab's PersistedInfo.</summary>
		public void SaveAsXml(Stream stream)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.CloseOutput = false;
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				writer.WriteStartElement("TabbedMdi");
				writer.WriteAttributeString("maximized", Maximized ? "true" : "false");
				foreach (MdiTabGroup group in tabGroups.List)
				{
					writer.WriteStartElement("Group");
					foreach (MdiTab tab in group.Tabs.List)
					{
						StoreTab?.Invoke(this, new StoreTabEventArgs(tab));
						writer.WriteStartElement("Tab");
						writer.WriteAttributeString("info", Convert.ToString(tab.PersistedInfo));
						writer.WriteAttributeString("selected", group.SelectedTab == tab ? "true" : "false");
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>Same format as SaveAsXml.</summary>
		public void SaveAsBinary(Stream stream)
		{
			SaveAsXml(stream);
		}

		/// <summary>Reads a layout written by SaveAsXml/SaveAsBinary; RestoreTab gives each saved tab its form.</summary>
		public void LoadFromBinary(Stream stream)
		{
			XmlDocument document = new XmlDocument();
			try
			{
				document.Load(stream);
			}
			catch (XmlException)
			{
				return;
			}
			if (document.DocumentElement == null || document.DocumentElement.Name != "TabbedMdi")
			{
				return;
			}
			List<MdiTabGroup> groups = new List<MdiTabGroup>();
			HashSet<MdiTab> placed = new HashSet<MdiTab>();
			foreach (XmlElement groupElement in document.DocumentElement.SelectNodes("Group"))
			{
				MdiTabGroup group = new MdiTabGroup(this);
				foreach (XmlElement tabElement in groupElement.SelectNodes("Tab"))
				{
					MdiTab saved = new MdiTab(this, null);
					saved.PersistedInfo = tabElement.GetAttribute("info");
					RestoreTabEventArgs args = new RestoreTabEventArgs(saved);
					RestoreTab?.Invoke(this, args);
					MdiTab tab = args.Form != null ? TabFromForm(args.Form) : null;
					if (tab == null || placed.Contains(tab))
					{
						continue;
					}
					tab.PersistedInfo = saved.PersistedInfo;
					placed.Add(tab);
					group.Tabs.List.Add(tab);
					if (tabElement.GetAttribute("selected") == "true")
					{
						group.SelectedTab = tab;
					}
				}
				if (group.Tabs.Count > 0)
				{
					groups.Add(group);
				}
			}
			foreach (MdiTabGroup old in tabGroups.List)
			{
				foreach (MdiTab tab in old.Tabs.List)
				{
					if (!placed.Contains(tab))
					{
						if (groups.Count == 0)
						{
							groups.Add(new MdiTabGroup(this));
						}
						groups[groups.Count - 1].Tabs.List.Add(tab);
					}
				}
			}
			tabGroups.List.Clear();
			foreach (MdiTabGroup group in groups)
			{
				tabGroups.List.Add(group);
				foreach (MdiTab tab in group.Tabs.List)
				{
					tab.TabGroup = group;
				}
			}
			Maximized = document.DocumentElement.GetAttribute("maximized") == "true";
			RefreshStrip();
		}

		internal bool MoveTab(MdiTab tab, MdiTabGroupPosition position)
		{
			if (tab == null || tab.TabGroup == null)
			{
				return false;
			}
			int index = tabGroups.List.IndexOf(tab.TabGroup) + (position == MdiTabGroupPosition.Next ? 1 : -1);
			if (index < 0 || index >= tabGroups.Count)
			{
				return false;
			}
			PutInGroup(tab, tabGroups[index], tabGroups[index].Tabs.Count);
			RefreshStrip();
			TabDropped?.Invoke(this, new MdiTabDroppedEventArgs(tab));
			TabMoved?.Invoke(this, new MdiTabEventArgs(tab));
			return true;
		}

		internal void RepositionTab(MdiTab tab, MdiTab relativeTab, MdiTabPosition position)
		{
			if (tab == null || relativeTab == null || relativeTab.TabGroup == null)
			{
				return;
			}
			MdiTabGroup group = relativeTab.TabGroup;
			if (tab.TabGroup != null)
			{
				tab.TabGroup.Tabs.List.Remove(tab);
			}
			int index = position == MdiTabPosition.First ? 0 : group.Tabs.List.IndexOf(relativeTab) + 1;
			PutInGroup(tab, group, Math.Min(Math.Max(index, 0), group.Tabs.Count));
			RefreshStrip();
			TabMoved?.Invoke(this, new MdiTabEventArgs(tab));
		}

		/// <summary>Shows the tabs of all groups in the strip, the active one selected.</summary>
		internal void RefreshStrip()
		{
			if (updateDepth > 0 || syncing)
			{
				return;
			}
			syncing = true;
			try
			{
				List<TabPage> pages = new List<TabPage>();
				foreach (MdiTabGroup group in tabGroups.List)
				{
					foreach (MdiTab tab in group.Tabs.List)
					{
						tab.Page.Text = tab.Text;
						tab.Page.ToolTipText = tab.Text;
						pages.Add(tab.Page);
					}
				}
				bool same = pages.Count == strip.TabPages.Count;
				for (int i = 0; same && i < pages.Count; i++)
				{
					same = strip.TabPages[i] == pages[i];
				}
				if (!same)
				{
					strip.TabPages.Clear();
					strip.TabPages.AddRange(pages.ToArray());
				}
				MdiTab active = ActiveTab;
				if (active != null && strip.SelectedTab != active.Page)
				{
					strip.SelectedTab = active.Page;
				}
				strip.Visible = enabled && pages.Count > 0;
			}
			finally
			{
				syncing = false;
			}
		}

		private MdiTab AddTab(Form form)
		{
			MdiTab tab = new MdiTab(this, form);
			tabsByForm[form] = tab;
			if (tabGroups.Count == 0)
			{
				tabGroups.List.Add(new MdiTabGroup(this));
			}
			MdiTab active = lastActive != null && lastActive.TabGroup != null ? lastActive : null;
			PutInGroup(tab, active != null ? active.TabGroup : tabGroups[tabGroups.Count - 1], int.MaxValue);
			form.FormClosing += OnChildClosing;
			form.FormClosed += OnChildClosed;
			form.TextChanged += OnChildTextChanged;
			if (enabled)
			{
				form.WindowState = FormWindowState.Maximized;
			}
			PlaceStrip();
			RefreshStrip();
			return tab;
		}

		private void PutInGroup(MdiTab tab, MdiTabGroup group, int index)
		{
			MdiTabGroup old = tab.TabGroup;
			if (old != null)
			{
				old.Tabs.List.Remove(tab);
			}
			tab.TabGroup = group;
			group.Tabs.List.Insert(Math.Min(index, group.Tabs.Count), tab);
			if (old != null && old != group && old.Tabs.Count == 0)
			{
				tabGroups.List.Remove(old);
			}
		}

		private void RemoveTab(Form form)
		{
			MdiTab tab;
			if (!tabsByForm.TryGetValue(form, out tab))
			{
				return;
			}
			tabsByForm.Remove(form);
			form.FormClosing -= OnChildClosing;
			form.FormClosed -= OnChildClosed;
			form.TextChanged -= OnChildTextChanged;
			MdiTabGroup group = tab.TabGroup;
			if (group != null)
			{
				group.Tabs.List.Remove(tab);
				if (group.Tabs.Count == 0)
				{
					tabGroups.List.Remove(group);
				}
			}
			if (lastActive == tab)
			{
				lastActive = null;
			}
			tab.TabGroup = null;
			RefreshStrip();
			tab.Page.Dispose();
		}

		/// <summary>Puts the strip between the MDI area and the form's other top-docked bars.</summary>
		private void PlaceStrip()
		{
			if (mdiParent == null)
			{
				return;
			}
			foreach (Control control in mdiParent.Controls)
			{
				if (control is MdiClient)
				{
					int clientIndex = mdiParent.Controls.GetChildIndex(control);
					int stripIndex = mdiParent.Controls.GetChildIndex(strip);
					if (stripIndex < clientIndex)
					{
						mdiParent.Controls.SetChildIndex(strip, clientIndex);
					}
					else if (stripIndex > clientIndex + 1)
					{
						mdiParent.Controls.SetChildIndex(strip, clientIndex + 1);
					}
					break;
				}
			}
		}

		private void OnParentLoad(object sender, EventArgs e)
		{
			PlaceStrip();
		}

		private void OnMdiChildActivate(object sender, EventArgs e)
		{
			Form child = mdiParent.ActiveMdiChild;
			if (child == null)
			{
				RefreshStrip();
				return;
			}
			MdiTab tab = TabFromForm(child);
			if (tab == null)
			{
				return;
			}
			if (tab.TabGroup != null)
			{
				tab.TabGroup.SelectedTab = tab;
			}
			RefreshStrip();
			if (tab != lastActive)
			{
				lastActive = tab;
				TabActivated?.Invoke(this, new MdiTabEventArgs(tab));
			}
		}

		private void OnChildClosing(object sender, FormClosingEventArgs e)
		{
			MdiTab tab;
			if (e.Cancel || !tabsByForm.TryGetValue((Form)sender, out tab))
			{
				return;
			}
			CancelableMdiTabEventArgs args = new CancelableMdiTabEventArgs(tab);
			TabClosing?.Invoke(this, args);
			e.Cancel = args.Cancel;
		}

		private void OnChildClosed(object sender, FormClosedEventArgs e)
		{
			Form form = (Form)sender;
			MdiTab tab;
			if (!tabsByForm.TryGetValue(form, out tab))
			{
				return;
			}
			RemoveTab(form);
			TabClosed?.Invoke(this, new MdiTabEventArgs(tab));
		}

		private void OnChildTextChanged(object sender, EventArgs e)
		{
			MdiTab tab;
			if (tabsByForm.TryGetValue((Form)sender, out tab))
			{
				tab.Page.Text = tab.Text;
			}
		}

		private MdiTab TabOfPage(TabPage page)
		{
			foreach (MdiTab tab in tabsByForm.Values)
			{
				if (tab.Page == page)
				{
					return tab;
				}
			}
			return null;
		}

		private void OnStripSelectedIndexChanged(object sender, EventArgs e)
		{
			if (syncing)
			{
				return;
			}
			MdiTab tab = TabOfPage(strip.SelectedTab);
			if (tab != null)
			{
				tab.Activate();
			}
		}

		private void OnStripMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				return;
			}
			for (int i = 0; i < strip.TabCount; i++)
			{
				if (strip.GetTabRect(i).Contains(e.Location))
				{
					MdiTab tab = TabOfPage(strip.TabPages[i]);
					if (tab == null)
					{
						return;
					}
					tab.Activate();
					IGPopupMenu menu = new IGPopupMenu();
					InitializeContextMenu?.Invoke(this, new MdiTabContextMenuEventArgs(tab, MdiTabContextMenu.Default, menu));
					if (menu.MenuItems.Count > 0)
					{
						menu.Show(strip, e.Location);
					}
					return;
				}
			}
		}

		private void OnStripMouseWheel(object sender, MouseEventArgs e)
		{
			MdiTab active = ActiveTab;
			if (active != null && active.TabGroup != null && e.Delta != 0)
			{
				ScrollType type = e.Delta < 0 ? ScrollType.Next : ScrollType.Previous;
				TabGroupScrolled?.Invoke(this, new MdiTabGroupScrolledEventArgs(active.TabGroup, type));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				MdiParent = null;
				strip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
