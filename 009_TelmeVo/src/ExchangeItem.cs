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
	}
}
