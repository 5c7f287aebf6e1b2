// Stand-in for Infragistics UltraWinListBar: UltraListBar on a Panel that paints its groups' headers in equal rows,
// one under the other (the program finds the clicked group from the row height). Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListBar
{
	public class Group
	{
		public Group()
		{
		}

		public Group(bool visible)
		{
		}

		public Appearance Appearance { get; set; }

		public Appearance HeaderAppearance { get; set; }

		public string Text { get; set; }
	}

	public class GroupsCollection : IEnumerable
	{
		private readonly List<Group> groups = new List<Group>();
		private readonly Control owner;

		internal GroupsCollection(Control owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return groups.Count; }
		}

		public Group Add(Group group)
		{
			groups.Add(group);
			owner.Invalidate();
			return group;
		}

		public IEnumerator GetEnumerator()
		{
			return groups.GetEnumerator();
		}
	}

	public class UltraListBar : Panel, ISupportInitialize
	{
		private readonly GroupsCollection groups;

		public UltraListBar()
		{
			groups = new GroupsCollection(this);
			DoubleBuffered = true;
			BorderStyle = BorderStyle.FixedSingle;
		}

		public GroupsCollection Groups
		{
			get { return groups; }
		}

		public bool NewGroupButtonVisible { get; set; }

		public bool UseAppStyling { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (groups.Count == 0)
			{
				return;
			}
			int rowHeight = ClientSize.Height / groups.Count;
			int index = 0;
			foreach (Group group in groups)
			{
				Rectangle row = new Rectangle(0, index * rowHeight, ClientSize.Width, rowHeight);
				Color back = group.HeaderAppearance != null && !group.HeaderAppearance.BackColor.IsEmpty ? group.HeaderAppearance.BackColor : SystemColors.Control;
				Color fore = group.HeaderAppearance != null && !group.HeaderAppearance.ForeColor.IsEmpty ? group.HeaderAppearance.ForeColor : SystemColors.ControlText;
				using (SolidBrush brush = new SolidBrush(back))
				{
					e.Graphics.FillRectangle(brush, row);
				}
				ControlPaint.DrawBorder3D(e.Graphics, row, Border3DStyle.RaisedInner);
				TextRenderer.DrawText(e.Graphics, StripMarkup(group.Text), Font, row, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				index++;
			}
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			Invalidate();
		}

		/// <summary>Drops the formatting tags a group text may carry.</summary>
		private static string StripMarkup(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}
			System.Text.StringBuilder plain = new System.Text.StringBuilder();
			bool inTag = false;
			foreach (char c in text)
			{
				if (c == '<')
				{
					inTag = true;
				}
				else if (c == '>')
				{
					inTag = false;
				}
				else if (!inTag)
				{
					plain.Append(c);
				}
			}
			return plain.ToString();
		}
	}
}
