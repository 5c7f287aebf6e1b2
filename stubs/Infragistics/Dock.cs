// Stand-in for Infragistics UltraWinDock: UltraDockManager docks each DockAreaPane as a Panel (with a Splitter)
// on a side of its host form; each DockableControlPane shows its control under a caption with pin and close
// buttons (clickable labels). Unpinned panes stay shown (no auto-hide). Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public enum DockedLocation
	{
		DockedLeft,
		DockedBottom
	}

	public enum DockedSide
	{
		Left,
		Bottom
	}

	public enum PaneButton
	{
		Close,
		Pin
	}

	public enum PaneDoubleClickAction
	{
		Default,
		None
	}

	public class PaneEventArgs : EventArgs
	{
		internal PaneEventArgs(DockablePaneBase pane)
		{
			Pane = pane;
		}

		public DockablePaneBase Pane { get; private set; }
	}

	public class PaneHiddenEventArgs : EventArgs
	{
		internal PaneHiddenEventArgs(DockableControlPane pane)
		{
			Pane = pane;
		}

		public DockableControlPane Pane { get; private set; }
	}

	public class PaneDisplayedEventArgs : EventArgs
	{
		internal PaneDisplayedEventArgs(DockableControlPane pane)
		{
			Pane = pane;
		}

		public DockableControlPane Pane { get; private set; }
	}

	public class PaneButtonEventArgs : EventArgs
	{
		internal PaneButtonEventArgs(DockablePaneBase pane, PaneButton button)
		{
			Pane = pane;
			Button = button;
		}

		public DockablePaneBase Pane { get; private set; }

		public PaneButton Button { get; private set; }
	}

	public delegate void PaneEventHandler(object sender, PaneEventArgs e);

	public delegate void PaneHiddenEventHandler(object sender, PaneHiddenEventArgs e);

	public delegate void PaneDisplayedEventHandler(object sender, PaneDisplayedEventArgs e);

	public delegate void PaneButtonEventHandler(object sender, PaneButtonEventArgs e);

	public class DockablePaneSettings
	{
		private Appearance appearance;

		public DefaultableBoolean AllowPin { get; set; }

		public DefaultableBoolean AllowDockAsTab { get; set; }

		public DefaultableBoolean AllowFloating { get; set; }

		public DefaultableBoolean AllowDragging { get; set; }

		public DefaultableBoolean AllowMaximize { get; set; }

		public DefaultableBoolean AllowClose { get; set; }

		public PaneDoubleClickAction DoubleClickAction { get; set; }

		public Appearance Appearance
		{
			get
			{
				if (appearance == null)
				{
					appearance = new Appearance();
				}
				return appearance;
			}
		}
	}

	public abstract class DockablePaneBase
	{
		private readonly DockablePaneSettings settings = new DockablePaneSettings();
		private string text = string.Empty;
		private bool closed;

		protected DockablePaneBase(string key)
		{
			Key = key;
		}

		public string Key { get; private set; }

		public DockablePaneSettings Settings
		{
			get { return settings; }
		}

		public string Text
		{
			get { return text; }
			set
			{
				text = value ?? string.Empty;
				OnTextChanged();
			}
		}

		public bool Closed
		{
			get { return closed; }
		}

		public bool IsVisible
		{
			get { return !closed && DockAreaPane != null && DockAreaPane.Manager != null; }
		}

		public DockAreaPane DockAreaPane { get; internal set; }

		internal UltraDockManager Manager
		{
			get { return DockAreaPane != null ? DockAreaPane.Manager : null; }
		}

		public void Show()
		{
			if (!closed)
			{
				return;
			}
			closed = false;
			OnClosedChanged();
			if (Manager != null)
			{
				Manager.OnPaneShown(this);
			}
		}

		public void Close()
		{
			if (closed)
			{
				return;
			}
			closed = true;
			OnClosedChanged();
			if (Manager != null)
			{
				Manager.OnPaneClosed(this);
			}
		}

		internal abstract void OnTextChanged();

		internal abstract void OnClosedChanged();
	}

	public class DockableControlPane : DockablePaneBase
	{
		private readonly Panel container = new Panel();
		private readonly Panel caption = new Panel();
		private readonly Label captionText = new Label();
		private readonly Label pinButton = new Label();
		private readonly Label closeButton = new Label();
		private Control control;
		private bool pinned = true;

		public DockableControlPane(string key)
			: base(key)
		{
			caption.Dock = DockStyle.Top;
			caption.Height = 20;
			caption.BackColor = SystemColors.ActiveCaption;
			captionText.Dock = DockStyle.Fill;
			captionText.ForeColor = SystemColors.ActiveCaptionText;
			captionText.TextAlign = ContentAlignment.MiddleLeft;
			PrepareButton(closeButton, "x");
			PrepareButton(pinButton, "-");
			closeButton.Click += (s, e) => OnButton(PaneButton.Close);
			pinButton.Click += (s, e) => OnButton(PaneButton.Pin);
			caption.Controls.Add(captionText);
			caption.Controls.Add(pinButton);
			caption.Controls.Add(closeButton);
			container.Controls.Add(caption);
			container.Dock = DockStyle.Fill;
		}

		internal Panel Container
		{
			get { return container; }
		}

		public Control Control
		{
			get { return control; }
			set
			{
				if (control != null && control.Parent == container)
				{
					container.Controls.Remove(control);
				}
				control = value;
				if (control != null)
				{
					control.Dock = DockStyle.Fill;
					// The control joins the pane when the pane is made on screen, so until the window
					// shows, the control's Visible reads its own setting, as the caller expects.
					if (container.IsHandleCreated)
					{
						AddControl(container, EventArgs.Empty);
					}
					else
					{
						container.HandleCreated -= AddControl;
						container.HandleCreated += AddControl;
					}
				}
			}
		}

		private void AddControl(object sender, EventArgs e)
		{
			if (control != null && control.Parent != container)
			{
				container.Controls.Add(control);
				control.BringToFront();
			}
		}

		public string TextTab { get; set; }

		/// <summary>Kept and toggled by the pin button; the pane stays shown either way.</summary>
		public bool Pinned
		{
			get { return pinned; }
			set
			{
				pinned = value;
				pinButton.Text = pinned ? "-" : "|";
			}
		}

		public void Dock(DockedSide side)
		{
			Reposition(side);
		}

		/// <summary>Docks the pane's area on the given side of the host.</summary>
		public DockAreaPane Reposition(DockedSide side)
		{
			if (DockAreaPane != null)
			{
				DockAreaPane.Location = side == DockedSide.Left ? DockedLocation.DockedLeft : DockedLocation.DockedBottom;
				if (Manager != null)
				{
					Manager.OnPaneShown(this);
				}
			}
			return DockAreaPane;
		}

		internal override void OnTextChanged()
		{
			captionText.Text = Text;
		}

		internal override void OnClosedChanged()
		{
			container.Visible = !Closed;
			if (DockAreaPane != null)
			{
				DockAreaPane.UpdateVisibility();
			}
		}

		private void OnButton(PaneButton button)
		{
			if (button == PaneButton.Close)
			{
				if (Settings.AllowClose == DefaultableBoolean.False)
				{
					return;
				}
				Close();
			}
			else
			{
				if (Settings.AllowPin == DefaultableBoolean.False)
				{
					return;
				}
				Pinned = !Pinned;
			}
			if (Manager != null)
			{
				Manager.OnPaneButton(this, button);
			}
		}

		private static void PrepareButton(Label button, string text)
		{
			button.Text = text;
			button.Dock = DockStyle.Right;
			button.Width = 18;
			button.TextAlign = ContentAlignment.MiddleCenter;
			button.ForeColor = SystemColors.ActiveCaptionText;
			button.Cursor = Cursors.Hand;
		}
	}

	public class DockablePanesCollection : IEnumerable
	{
		private readonly List<DockablePaneBase> panes = new List<DockablePaneBase>();
		private readonly DockAreaPane area;

		internal DockablePanesCollection(DockAreaPane area)
		{
			this.area = area;
		}

		internal int Count
		{
			get { return panes.Count; }
		}

		public void Add(DockablePaneBase pane)
		{
			panes.Add(pane);
			pane.DockAreaPane = area;
			area.Host(pane);
		}

		public IEnumerator GetEnumerator()
		{
			return panes.GetEnumerator();
		}
	}

	/// <summary>A docked area on one side of the host form.</summary>
	public class DockAreaPane
	{
		private readonly DockablePanesCollection panes;
		private readonly DockablePaneSettings settings = new DockablePaneSettings();
		private readonly Panel host = new Panel();
		private readonly Splitter splitter = new Splitter();
		private DockedLocation location;

		public DockAreaPane(DockedLocation location)
		{
			panes = new DockablePanesCollection(this);
			host.Size = new Size(200, 200);
			this.location = location;
			ApplyLocation();
		}

		public DockablePanesCollection Panes
		{
			get { return panes; }
		}

		public DockablePaneSettings Settings
		{
			get { return settings; }
		}

		public Size Size
		{
			get { return host.Size; }
			set { host.Size = value; }
		}

		internal UltraDockManager Manager { get; set; }

		internal DockedLocation Location
		{
			get { return location; }
			set
			{
				location = value;
				ApplyLocation();
			}
		}

		internal Panel HostPanel
		{
			get { return host; }
		}

		internal Splitter Splitter
		{
			get { return splitter; }
		}

		internal void Host(DockablePaneBase pane)
		{
			DockableControlPane controlPane = pane as DockableControlPane;
			if (controlPane != null)
			{
				host.Controls.Add(controlPane.Container);
				controlPane.Container.BringToFront();
			}
			UpdateVisibility();
		}

		internal void UpdateVisibility()
		{
			bool any = false;
			foreach (DockablePaneBase pane in panes)
			{
				any = any || !pane.Closed;
			}
			host.Visible = any;
			splitter.Visible = any;
		}

		private void ApplyLocation()
		{
			host.Dock = location == DockedLocation.DockedLeft ? DockStyle.Left : DockStyle.Bottom;
			splitter.Dock = host.Dock;
			if (Manager != null)
			{
				Manager.PlaceArea(this);
			}
		}
	}

	public class DockAreasCollection : IEnumerable
	{
		private readonly List<DockAreaPane> areas = new List<DockAreaPane>();
		private readonly UltraDockManager manager;

		internal DockAreasCollection(UltraDockManager manager)
		{
			this.manager = manager;
		}

		public void AddRange(DockAreaPane[] range)
		{
			foreach (DockAreaPane area in range)
			{
				areas.Add(area);
				area.Manager = manager;
				manager.PlaceArea(area);
				foreach (DockablePaneBase pane in area.Panes)
				{
					manager.Register(pane);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return areas.GetEnumerator();
		}
	}

	public class ControlPanesCollection : IEnumerable
	{
		internal readonly List<DockableControlPane> List = new List<DockableControlPane>();

		/// <summary>The pane with this key, or null.</summary>
		public DockableControlPane this[string key]
		{
			get { return List.Find(p => p.Key == key); }
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	/// <summary>Hosts the auto-hidden panes in the vendor's control; here only a placeholder control.</summary>
	public class AutoHideControl : Control
	{
	}

	/// <summary>The strip of unpinned pane tabs in the vendor's control; here only a placeholder control.</summary>
	public class UnpinnedTabArea : Control
	{
	}

	public class UltraDockManager : Component, ISupportInitialize
	{
		private readonly DockAreasCollection dockAreas;
		private readonly ControlPanesCollection controlPanes = new ControlPanesCollection();
		private Control hostControl;
		private readonly List<DockAreaPane> placed = new List<DockAreaPane>();

		public UltraDockManager(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
			dockAreas = new DockAreasCollection(this);
			SplitterBarWidth = 4;
		}

		public event PaneEventHandler AfterDockChange;

		public event PaneHiddenEventHandler PaneHidden;

		public event PaneDisplayedEventHandler PaneDisplayed;

		public event PaneButtonEventHandler AfterPaneButtonClick;

		/// <summary>The form the areas dock on.</summary>
		public Control HostControl
		{
			get { return hostControl; }
			set
			{
				hostControl = value;
				foreach (DockAreaPane area in placed.ToArray())
				{
					PlaceArea(area);
				}
			}
		}

		public DockAreasCollection DockAreas
		{
			get { return dockAreas; }
		}

		public ControlPanesCollection ControlPanes
		{
			get { return controlPanes; }
		}

		public bool AnimationEnabled { get; set; }

		public int SplitterBarWidth { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public DockablePaneBase PaneFromKey(string key)
		{
			return controlPanes[key];
		}

		public DockableControlPane PaneFromControl(Control control)
		{
			return controlPanes.List.Find(p => p.Control == control);
		}

		internal void Register(DockablePaneBase pane)
		{
			DockableControlPane controlPane = pane as DockableControlPane;
			if (controlPane != null && !controlPanes.List.Contains(controlPane))
			{
				controlPanes.List.Add(controlPane);
			}
		}

		/// <summary>Puts the area's panel and splitter on the host, outside the MDI area.</summary>
		internal void PlaceArea(DockAreaPane area)
		{
			if (!placed.Contains(area))
			{
				placed.Add(area);
			}
			if (hostControl == null)
			{
				return;
			}
			area.Splitter.Width = SplitterBarWidth;
			area.Splitter.Height = SplitterBarWidth;
			if (area.HostPanel.Parent != hostControl)
			{
				hostControl.Controls.Add(area.HostPanel);
				hostControl.Controls.Add(area.Splitter);
			}
			int inner = 0;
			foreach (Control control in hostControl.Controls)
			{
				if (control is MdiClient || control.Dock == DockStyle.Fill)
				{
					inner = hostControl.Controls.GetChildIndex(control) + 1;
					break;
				}
			}
			hostControl.Controls.SetChildIndex(area.HostPanel, Math.Min(inner, hostControl.Controls.Count - 1));
			hostControl.Controls.SetChildIndex(area.Splitter, Math.Min(inner, hostControl.Controls.Count - 1));
		}

		internal void OnPaneShown(DockablePaneBase pane)
		{
			DockableControlPane controlPane = pane as DockableControlPane;
			if (controlPane != null)
			{
				PaneDisplayed?.Invoke(this, new PaneDisplayedEventArgs(controlPane));
			}
			AfterDockChange?.Invoke(this, new PaneEventArgs(pane));
		}

		internal void OnPaneClosed(DockablePaneBase pane)
		{
			DockableControlPane controlPane = pane as DockableControlPane;
			if (controlPane != null)
			{
				PaneHidden?.Invoke(this, new PaneHiddenEventArgs(controlPane));
			}
		}

		internal void OnPaneButton(DockablePaneBase pane, PaneButton button)
		{
			AfterPaneButtonClick?.Invoke(this, new PaneButtonEventArgs(pane, button));
		}
	}
}
