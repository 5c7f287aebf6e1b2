namespace CyriRa.Properties
{
	/// <summary>
	/// The program's user settings (Settings.settings).
	/// </summary>
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool UpgradeRequired
		{
			get
			{
				return ((bool)(this["UpgradeRequired"]));
			}
			set
			{
				this["UpgradeRequired"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("14")]
		public int ActivationReminderDays
		{
			get
			{
				return ((int)(this["ActivationReminderDays"]));
			}
			set
			{
				this["ActivationReminderDays"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool ActivationReminderDisabled
		{
			get
			{
				return ((bool)(this["ActivationReminderDisabled"]));
			}
			set
			{
				this["ActivationReminderDisabled"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string BarsDatabasePath
		{
			get
			{
				return ((string)(this["BarsDatabasePath"]));
			}
			set
			{
				this["BarsDatabasePath"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public int ChartPropertiesTab
		{
			get
			{
				return ((int)(this["ChartPropertiesTab"]));
			}
			set
			{
				this["ChartPropertiesTab"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public int HRPropertiesTab
		{
			get
			{
				return ((int)(this["HRPropertiesTab"]));
			}
			set
			{
				this["HRPropertiesTab"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public int IntelliscanPropertiesTab
		{
			get
			{
				return ((int)(this["IntelliscanPropertiesTab"]));
			}
			set
			{
				this["IntelliscanPropertiesTab"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool DisableTrendLineDrawing
		{
			get
			{
				return ((bool)(this["DisableTrendLineDrawing"]));
			}
			set
			{
				this["DisableTrendLineDrawing"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("50")]
		public int MaxViews
		{
			get
			{
				return ((int)(this["MaxViews"]));
			}
			set
			{
				this["MaxViews"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string NewVersionUpgrade
		{
			get
			{
				return ((string)(this["NewVersionUpgrade"]));
			}
			set
			{
				this["NewVersionUpgrade"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool StatusStripMainVisible
		{
			get
			{
				return ((bool)(this["StatusStripMainVisible"]));
			}
			set
			{
				this["StatusStripMainVisible"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool ToolStripMainVisible
		{
			get
			{
				return ((bool)(this["ToolStripMainVisible"]));
			}
			set
			{
				this["ToolStripMainVisible"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("24, 24")]
		public global::System.Drawing.Size ToolStripMainImageSize
		{
			get
			{
				return ((global::System.Drawing.Size)(this["ToolStripMainImageSize"]));
			}
			set
			{
				this["ToolStripMainImageSize"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("-1")]
		public int WindowPosX
		{
			get
			{
				return ((int)(this["WindowPosX"]));
			}
			set
			{
				this["WindowPosX"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("-1")]
		public int WindowPosY
		{
			get
			{
				return ((int)(this["WindowPosY"]));
			}
			set
			{
				this["WindowPosY"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("-1")]
		public int WindowWidth
		{
			get
			{
				return ((int)(this["WindowWidth"]));
			}
			set
			{
				this["WindowWidth"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("-1")]
		public int WindowHeight
		{
			get
			{
				return ((int)(this["WindowHeight"]));
			}
			set
			{
				this["WindowHeight"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Normal")]
		public global::System.Windows.Forms.FormWindowState WindowState
		{
			get
			{
				return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
			}
			set
			{
				this["WindowState"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool XbMainVisible
		{
			get
			{
				return ((bool)(this["XbMainVisible"]));
			}
			set
			{
				this["XbMainVisible"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("250")]
		public int XbMainWidth
		{
			get
			{
				return ((int)(this["XbMainWidth"]));
			}
			set
			{
				this["XbMainWidth"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool XbMainPortfoliosExpanded
		{
			get
			{
				return ((bool)(this["XbMainPortfoliosExpanded"]));
			}
			set
			{
				this["XbMainPortfoliosExpanded"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool XbMainMarketsExpanded
		{
			get
			{
				return ((bool)(this["XbMainMarketsExpanded"]));
			}
			set
			{
				this["XbMainMarketsExpanded"] = value;
			}
		}
	}
}
