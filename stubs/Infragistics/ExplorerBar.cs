// Stand-in for Infragistics UltraWinExplorerBar: UltraExplorerBar on a Panel that stacks its groups, each a header
// button (click to expand or collapse) over its UltraExplorerBarContainerControl. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public class GroupEventArgs : EventArgs
	{
		internal GroupEventArgs(UltraExplorerBarGroup group)
		{
			Group = group;
		}

		public UltraExplorerBarGroup Group { get; private set; }
	}

	public delegate void GroupEventHandler(object sender, GroupEventArgs e);

	/// <summary>The panel a group shows when expanded.</summary>
	public class UltraExplorerBarContainerControl : Panel
	{
	}

	public class UltraExplorerBarGroupSettings
	{
		private int containerHeight;

		internal UltraExplorerBarGroup Group { get; set; }

		/// <summary>Height of the group's container when expanded; 0 shares the free space.</summary>
		public int ContainerHeight
		{
			get { return containerHeight; }
			set
			{
				containerHeight = Math.Max(0, value);
				if (Group != null)
				{
					Group.Relayout();
				}
			}
		}
	}

	public class UltraExplorerBarGroup
	{
		private readonly UltraExplorerBarGroupSettings settings = new UltraExplorerBarGroupSettings();
		private readonly Button header = new Button();
		private UltraExplorerBarContainerControl container;
		private bool expanded = true;

		internal UltraExplorerBarGroup(string key, string text)
		{
			Key = key;
			settings.Group = this;
			header.FlatStyle = FlatStyle.Flat;
			header.TextAlign = ContentAlignment.MiddleLeft;
			header.Height = 24;
			header.TabStop = false;
			header.Click += (s, e) => Expanded = !Expanded;
			Text = text;
		}

		public string Key { get; private set; }

		public string Text
		{
			get { return header.Text; }
			set { header.Text = value; }
		}

		public UltraExplorerBarGroupSettings Settings
		{
			get { return settings; }
		}

		public UltraExplorerBarContainerControl Container
		{
			get { return container; }
			set
			{
				if (container != null && Bar != null)
				{
					Bar.Controls.Remove(container);
				}
				container = value;
				if (container != null && Bar != null)
				{
					Bar.Controls.Add(container);
				}
				Relayout();
			}
		}

		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
				{
					return;
				}
				expanded = value;
				Relayout();
				if (Bar != null)
				{
					Bar.OnGroupToggled(this);
				}
			}
		}

		internal UltraExplorerBar Bar { get; set; }

		internal Button Header
		{
			get { return header; }
		}

		internal void Relayout()
		{
			if (Bar != null)
			{
				Bar.PerformLayout();
			}
		}
	}

	public class UltraExplorerBarGroupsCollection : IEnumerable
	{
		internal readonly List<UltraExplorerBarGroup> List = new List<UltraExplorerBarGroup>();
		private readonly UltraExplorerBar bar;

		internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar)
		{
			this.bar = bar;
		}

		public UltraExplorerBarGroup this[int index]
		{
			get { return List[index]; }
		}

		/// <summary>The group with this key, or null.</summary>
		public UltraExplorerBarGroup this[string key]
		{
			get { return List.Find(g => g.Key == key); }
		}

		public UltraExplorerBarGroup Add(string key, string text)
		{
			UltraExplorerBarGroup group = new UltraExplorerBarGroup(key, text);
			group.Bar = bar;
			List.Add(group);
			bar.Controls.Add(group.Header);
			bar.PerformLayout();
			return group;
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class UltraExplorerBar : Panel, ISupportInitialize
	{
		private readonly UltraExplorerBarGroupsCollection groups;
		private int updateDepth;

		public UltraExplorerBar()
		{
			groups = new UltraExplorerBarGroupsCollection(this);
		}

		public event GroupEventHandler GroupCollapsed;

		public event GroupEventHandler GroupExpanded;

		public UltraExplorerBarGroupsCollection Groups
		{
			get { return groups; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void BeginUpdate()
		{
			updateDepth++;
			SuspendLayout();
		}

		public void EndUpdate()
		{
			if (updateDepth > 0)
			{
				updateDepth--;
				ResumeLayout(true);
			}
		}

		internal void OnGroupToggled(UltraExplorerBarGroup group)
		{
			if (group.Expanded)
			{
				GroupExpanded?.Invoke(this, new GroupEventArgs(group));
			}
			else
			{
				GroupCollapsed?.Invoke(this, new GroupEventArgs(group));
			}
		}

		/// <summary>Headers one under the other; an expanded group's container below its header.</summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			int width = ClientSize.Width;
			int fixedHeight = 0;
			int sharing = 0;
			foreach (UltraExplorerBarGroup group in groups.List)
			{
				fixedHeight += group.Header.Height;
				if (group.Expanded && group.Container != null)
				{
					if (group.Settings.ContainerHeight > 0)
					{
						fixedHeight += group.Settings.ContainerHeight;
					}
					else
					{
						sharing++;
					}
				}
			}
			int share = sharing > 0 ? Math.Max(0, (ClientSize.Height - fixedHeight) / sharing) : 0;
			int y = 0;
			foreach (UltraExplorerBarGroup group in groups.List)
			{
				group.Header.SetBounds(0, y, width, group.Header.Height);
				y += group.Header.Height;
				if (group.Container != null)
				{
					group.Container.Visible = group.Expanded;
					if (group.Expanded)
					{
						int height = group.Settings.ContainerHeight > 0 ? group.Settings.ContainerHeight : share;
						group.Container.SetBounds(0, y, width, height);
						y += height;
					}
				}
			}
		}
	}
}
