/*
 * The download's settings: the client's credentials, how many request threads run and how many
 * symbols each request asks for, the date a full download starts from, the time of the last
 * successful update and the exchanges the download covers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using TelmeVo.PriviRio;

namespace TelmeVo
{
	public class ConfigSettingsModel
	{
		public string ClientID { get; set; }

		public string Password { get; set; }

		public int SymbolThreadLimit { get; set; } = 3;

		public int AmountOfSymbolsToRequest { get; set; } = 15;

		public DateTime DateToPullDataFrom { get; set; }

		public DateTime? LastSuccessfulDataUpdate { get; set; }

		public List<ExchangeItem> Exchanges { get; set; } = new List<ExchangeItem>();

		/// <summary>
		/// The kind of download the wizard runs next: a full one (Initialize) or an update.
		/// </summary>
		public DownloadType CurrentDownloadType { get; set; } = DownloadType.Update;

		/// <summary>
		/// Whether the data transfer starts with the program (the wizard's check box).
		/// </summary>
		public bool AllowDataTransferOnStartUp { get; set; }

		// The regions whose data the user's licence covers (set by the wizard from the licensed categories).
		public bool isUSLicense { get; set; }

		public bool isUKLicense { get; set; }

		public bool isIndiaLicense { get; set; }

		public bool isCanadaLicense { get; set; }

		public delegate void ConfigSettingsSaved(string config);

		/// <summary>
		/// Raised with the settings' JSON text when they are to be stored.
		/// </summary>
		public static event ConfigSettingsSaved ConfigSettingsSave;

		/// <summary>
		/// Adds the exchanges the service offers, licensed as the settings' regions say.
		/// </summary>
		public void AddExchanges()
		{
			var request = new GetExchangesRequest() { clientId = ClientID, password = Password };
			ExchangesHelper.AddMissingExchanges(this, DataServiceClient.Invoke(cl => cl.GetExchanges(request), "AddExchanges").GetExchangesResult);
			Exchanges.UpdateLicensed(this);
		}

		/// <summary>
		/// Sets the kind of download the following runs make.
		/// </summary>
		public void SetBackRunsCount(DownloadType downloadType)
		{
			CurrentDownloadType = downloadType;
		}

		/// <summary>
		/// Hands the settings' JSON text to whoever stores them (ConfigSettingsSave).
		/// </summary>
		public Task SaveConfigAsync()
		{
			ConfigSettingsSave?.Invoke(ToJson());
			return Task.FromResult(0);
		}

		public string ToJson()
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(ConfigSettingsModel));
			using (MemoryStream stream = new MemoryStream())
			{
				serializer.WriteObject(stream, this);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		/// <summary>
		/// The settings kept as JSON text (the program's download settings).
		/// </summary>
		public static ConfigSettingsModel FromJson(string json)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(ConfigSettingsModel));
			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
			{
				return (ConfigSettingsModel)serializer.ReadObject(stream);
			}
		}
	}
}
