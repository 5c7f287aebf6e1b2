// Stand-in for Infragistics UltraWinTabControl and UltraWinTabs: UltraTabControl on a Windows Forms TabControl,
// each UltraTab showing its UltraTabPageControl in a TabPage. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
	public enum TabStyle
	{
		Default,
		VisualStudio
	}

	public enum TabOrientation
	{
		Default = 0,
		LeftBottom = 6
	}

	public enum ScrollType
	{
		First,
		Previous,
		Next,
		Last,
		NextPage,
		PreviousPage
	}
}

namespace Infragistics.Win.UltraWinTabControl
{
	public enum UltraTabControlStyle
	{
		Default,
		Wizard
	}

	/// <summary>The panel of one tab; it fills the TabPage of its tab.</summary>
	public class UltraTabPageControl : Panel
	{
		public UltraTab Tab { get; internal set; }
	}

	/// <summary>Controls shown on every tab; kept out of sight as the designer places it.</summary>
	public class UltraTabSharedControlsPage : Panel
	{
	}

	public class UltraTab
	{
		private string text = string.Empty;
		private UltraTabPageControl tabPage;

		internal TabPage Page { get; private set; }

		internal UltraTabControl Owner { get; set; }

		public UltraTab()
		{
			Page = new TabPage();
		}

		public string Text
		{
			get { return text; }
			set
			{
				text = value ?? string.Empty;
				Page.Text = text;
			}
		}

		public UltraTabPageControl TabPage
		{
			get { return tabPage; }
			set
			{
				if (tabPage != null)
				{
					tabPage.Tab = null;
					Page.Controls.Remove(tabPage);
				}
				tabPage = value;
				if (tabPage != null)
				{
					tabPage.Tab = this;
					tabPage.Dock = DockStyle.Fill;
					Page.Controls.Add(tabPage);
				}
			}
		}

		public bool Selected
		{
			get { return Owner != null && Owner.SelectedTab == Page; }
			set
			{
				if (value && Owner != null)
				{
					Owner.SelectedTab = Page;
				}
			}
		}
	}

	public class UltraTabsCollection : IEnumerable
	{
		private readonly List<UltraTab> tabs = new List<UltraTab>();
		private readonly UltraTabControl owner;

		internal UltraTabsCollection(UltraTabControl owner)
		{
			this.owner = owner;
		}

		public UltraTab this[int index]
		{
			get { return tabs[index]; }
		}

		public int IndexOf(UltraTab tab)
		{
			return tabs.IndexOf(tab);
		}

		public void AddRange(UltraTab[] range)
		{
			foreach (UltraTab tab in range)
			{
				tab.Owner = owner;
				tabs.Add(tab);
				owner.TabPages.Add(tab.Page);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return tabs.GetEnumerator();
		}
	}

	public class UltraTabControl : TabControl, ISupportInitialize
	{
		private readonly UltraTabsCollection tabs;
		private UltraTabControlStyle style;

		public UltraTabControl()
		{
			tabs = new UltraTabsCollection(this);
		}

		public UltraTabsCollection Tabs
		{
			get { return tabs; }
		}

		public Appearance ActiveTabAppearance { get; set; }

		public Appearance ClientAreaAppearance { get; set; }

		public Appearance HotTrackAppearance { get; set; }

		public UltraTabSharedControlsPage SharedControlsPage { get; set; }

		public DefaultableBoolean UseOsThemes { get; set; }

		/// <summary>Wizard hides the tab headers; the program moves between pages itself.</summary>
		public UltraTabControlStyle Style
		{
			get { return style; }
			set
			{
				style = value;
				if (style == UltraTabControlStyle.Wizard)
				{
					Appearance = TabAppearance.FlatButtons;
					ItemSize = new Size(0, 1);
					SizeMode = TabSizeMode.Fixed;
				}
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override Control.ControlCollection CreateControlsInstance()
		{
			return new PageControls(this);
		}

		/// <summary>Takes the designer's page panels without making TabPages of them; the tabs place them.</summary>
		private sealed class PageControls : TabControl.ControlCollection
		{
			public PageControls(TabControl owner)
				: base(owner)
			{
			}

			public override void Add(Control value)
			{
				if (value is UltraTabPageControl || value is UltraTabSharedControlsPage)
				{
					return;
				}
				base.Add(value);
			}
		}
	}
}
