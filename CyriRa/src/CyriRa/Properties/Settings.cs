using System;
using System.IO;

namespace CyriRa.Properties
{
	internal sealed partial class Settings
	{
		/// <summary>
		/// The bars database's path defaults to the program's folder under the user's data folder,
		/// which a settings file cannot name.
		/// </summary>
		public Settings()
		{
			SettingsLoaded += (sender, e) =>
			{
				if (string.IsNullOrEmpty(BarsDatabasePath))
				{
					BarsDatabasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CyriRa", "Bars.s3db");
				}
			};
		}

		/// <summary>Mono saves a setting never read as an empty value (CyriRaMgr's Settings.Save).</summary>
		public override void Save()
		{
			CyriRaMgr.Properties.Settings.SetToTheirValues(this);
			base.Save();
		}
	}
}
