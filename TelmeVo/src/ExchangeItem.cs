/*
 * An exchange the download covers, and when its symbols' bars were last downloaded.
 */
using System;

namespace TelmeVo
{
	public class ExchangeItem
	{
		public int ExchangeID { get; set; }

		public DateTime? LastDownloadDateTime { get; set; }

		/// <summary>
		/// Whether the exchange's last download went through (none has failed at first).
		/// </summary>
		public bool Success { get; set; } = true;

		/// <summary>
		/// Whether the exchange waits for a download.
		/// </summary>
		public bool Queued { get; set; }

		/// <summary>
		/// Whether the exchange's whole data is downloaded in a this-month-only run.
		/// </summary>
		public bool IsFullReport { get; set; }

		/// <summary>
		/// Whether the user's licence covers the exchange (ExchangesHelper.UpdateLicensed).
		/// </summary>
		public bool Licensed { get; set; }

		public bool isLicensed()
		{
			return Licensed;
		}
	}
}
