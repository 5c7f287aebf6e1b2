using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using Holders;
using VPModel;

namespace VPAdo
{
	/// <summary>
	/// The upgrade from the old (VP8) SQL Server database: its legacy markets and exchanges are
	/// copied into the user data, and its properties are kept for the settings upgrade to read.
	/// </summary>
	public sealed partial class Ado
	{
		private string vp8ConnectionString;
		private List<Property> vp8Properties = new List<Property>();

		/// <summary>
		/// The VP8 database's connection string, from the program's configuration.
		/// </summary>
		// The call site passes nothing, so the string is a setting of the program; the entry name "VP8" is picked here.
		public void SetConnectionString()
		{
			ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["VP8"];
			vp8ConnectionString = settings != null ? settings.ConnectionString : null;
		}

		/// <summary>
		/// True when the VP8 database answers.
		/// </summary>
		public bool VP8InstanceFound()
		{
			if (string.IsNullOrEmpty(vp8ConnectionString))
			{
				return false;
			}
			try
			{
				using (SqlConnection connection = new SqlConnection(vp8ConnectionString))
				{
					connection.Open();
					return true;
				}
			}
			catch (Exception ex)
			{
				Utility.Logging.Log.Error(ex, "VP8 database not found");
				return false;
			}
		}

		/// <summary>
		/// Copies the VP8 markets and exchanges into the user data and reads the VP8 properties.
		/// </summary>
		public void UpgradeVP8Data()
		{
			using (SqlConnection connection = new SqlConnection(vp8ConnectionString))
			{
				connection.Open();
				Hashtable markets = MarketVP8Mapper.Instance.SelectById(connection, null, typeof(MarketVP8), Guid.Empty);
				WriteUserData(markets.Values.Cast<MarketVP8>());
				Hashtable exchanges = ExchangeVP8Mapper.Instance.SelectById(connection, null, typeof(ExchangeVP8), Guid.Empty);
				WriteUserData(exchanges.Values.Cast<ExchangeVP8>());
				Hashtable properties = PropertyMapper.Instance.SelectById(connection, null, typeof(Property), Guid.Empty);
				vp8Properties = properties.Values.Cast<Property>().ToList();
			}
		}

		/// <summary>
		/// The text of the VP8 property with that name; null when there is none.
		/// </summary>
		internal string GetVP8PropertyText(string name)
		{
			Property property = vp8Properties.FirstOrDefault(p => p.Name == name);
			return property != null ? property.Text : null;
		}
	}
}
