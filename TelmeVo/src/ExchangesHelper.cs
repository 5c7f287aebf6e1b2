/*
 * Keeps the settings' exchange list up to date with the exchanges the service offers.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeVo.PriviRio;

namespace TelmeVo
{
	public static class ExchangesHelper
	{
		/// <summary>
		/// Adds to the settings each exchange the service offers that they do not list yet.
		/// </summary>
		public static void AddMissingExchanges(ConfigSettingsModel config, IEnumerable<ExchangeDTO> exchanges)
		{
			foreach (var exchange in exchanges)
			{
				if (!config.Exchanges.Any(item => item.ExchangeID == exchange.Id))
				{
					config.Exchanges.Add(new ExchangeItem { ExchangeID = exchange.Id });
				}
			}
		}

		/// <summary>
		/// Marks the exchanges licensed when the settings' licence covers a region (the items name none).
		/// </summary>
		public static void UpdateLicensed(this List<ExchangeItem> exchanges, ConfigSettingsModel config)
		{
			bool licensed = config.isUSLicense || config.isUKLicense || config.isIndiaLicense || config.isCanadaLicense;
			foreach (var exchange in exchanges)
			{
				exchange.Licensed = licensed;
			}
		}
	}
}
