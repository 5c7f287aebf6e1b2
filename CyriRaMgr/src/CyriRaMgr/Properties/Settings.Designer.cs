namespace CyriRaMgr.Properties
{
	/// <summary>
	/// The manager's user settings (Settings.settings); ContractEndDate has no default, so it reads
	/// null until set.
	/// </summary>
	public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		/// <summary>
		/// Mono saves a setting that was never read as an empty value, which the next start reads in
		/// place of its default: every setting is set to its value before the save.
		/// </summary>
		public override void Save()
		{
			SetToTheirValues(this);
			base.Save();
		}

		/// <summary>Sets each of the settings to its value (Save).</summary>
		public static void SetToTheirValues(global::System.Configuration.ApplicationSettingsBase settings)
		{
			foreach (global::System.Configuration.SettingsProperty property in settings.Properties)
			{
				settings[property.Name] = settings[property.Name];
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
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool VP8UpgradeRequired
		{
			get
			{
				return ((bool)(this["VP8UpgradeRequired"]));
			}
			set
			{
				this["VP8UpgradeRequired"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string DataBeginDate
		{
			get
			{
				return ((string)(this["DataBeginDate"]));
			}
			set
			{
				this["DataBeginDate"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Months12")]
		public string DataDisplayRange
		{
			get
			{
				return ((string)(this["DataDisplayRange"]));
			}
			set
			{
				this["DataDisplayRange"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string LinkContractToDataDate
		{
			get
			{
				return ((string)(this["LinkContractToDataDate"]));
			}
			set
			{
				this["LinkContractToDataDate"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string ContractBeginDate
		{
			get
			{
				return ((string)(this["ContractBeginDate"]));
			}
			set
			{
				this["ContractBeginDate"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		public string ContractEndDate
		{
			get
			{
				return ((string)(this["ContractEndDate"]));
			}
			set
			{
				this["ContractEndDate"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string ContractFileName
		{
			get
			{
				return ((string)(this["ContractFileName"]));
			}
			set
			{
				this["ContractFileName"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string DataPath
		{
			get
			{
				return ((string)(this["DataPath"]));
			}
			set
			{
				this["DataPath"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string DefaultContract
		{
			get
			{
				return ((string)(this["DefaultContract"]));
			}
			set
			{
				this["DefaultContract"] = value;
			}
		}

		/// <summary>
		/// The download's transition dates file, beside the bars database (AppMgr.GetBarsFile).
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("TransitionDates.xml")]
		public string TODSDownloadFolderName
		{
			get
			{
				return ((string)(this["TODSDownloadFolderName"]));
			}
			set
			{
				this["TODSDownloadFolderName"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string TODownloadUtilitySettings
		{
			get
			{
				return ((string)(this["TODownloadUtilitySettings"]));
			}
			set
			{
				this["TODownloadUtilitySettings"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string UnregisteredExpirationDate
		{
			get
			{
				return ((string)(this["UnregisteredExpirationDate"]));
			}
			set
			{
				this["UnregisteredExpirationDate"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string LastActivationDate
		{
			get
			{
				return ((string)(this["LastActivationDate"]));
			}
			set
			{
				this["LastActivationDate"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Print")]
		public string PrintIdStr
		{
			get
			{
				return ((string)(this["PrintIdStr"]));
			}
			set
			{
				this["PrintIdStr"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("PrintEntire")]
		public string PrintIdStrEntire
		{
			get
			{
				return ((string)(this["PrintIdStrEntire"]));
			}
			set
			{
				this["PrintIdStrEntire"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("PrintAlt")]
		public string PrintIdStrEntireAlt
		{
			get
			{
				return ((string)(this["PrintIdStrEntireAlt"]));
			}
			set
			{
				this["PrintIdStrEntireAlt"] = value;
			}
		}
	}
}
