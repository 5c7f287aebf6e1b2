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
