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

		/// <summary>
		/// Mono writes a setting that was not read since the start as empty, which the next start then
		/// reads in place of its default: each is read before the save.
		/// </summary>
		public override void Save()
		{
			foreach (global::System.Configuration.SettingsProperty property in Properties)
			{
				object value = this[property.Name];
			}
			base.Save();
		}
	}
}
