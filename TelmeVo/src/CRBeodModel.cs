/*
 * One day's prices of a symbol as read from the service's bar data (LoadCRBeodFromAzureData).
 */
using System;

namespace TelmeVo
{
	public class CRBeodModel
	{
		public float Open { get; set; }

		public float High { get; set; }

		public float Low { get; set; }

		public float Close { get; set; }

		public float Volume { get; set; }

		public float OpenInterest { get; set; }

		public DateTime DayDateTime { get; set; }
	}
}
