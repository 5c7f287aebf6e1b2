/*
 * Pairs a symbol record with an optional end date; both fields stay null until set.
 */
using System;
using TelmeVo.PriviRio;

#nullable enable

namespace TelmeVo {

  public class SymbolDataWithEndDate {
    public SymbolData? sym;
    public DateTime? endDate;

  }

}
