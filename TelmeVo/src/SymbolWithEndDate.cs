/*
 * Pairs a symbol record with the time its bars were last downloaded, or null when they never were.
 */
using System;
using TelmeVo.PriviRio;

#nullable enable

namespace TelmeVo {

  public class SymbolWithEndDate {
    public SymbolData? SymbolData;
    public DateTime? LastBarDateTime;

		public SymbolWithEndDate(SymbolData symbolData, DateTime? lastBarDateTime)
		{
			SymbolData = symbolData;
			LastBarDateTime = lastBarDateTime;
		}
  }

}
