/*
 * Holds plain progress state for a download run: totals, an error count and the current symbol
 * name, plus a task paired with the symbol it handles.
 */
using Utility.ComponentModel.Models;
using System.ServiceModel;
using System.ServiceModel.Channels;
using TelmeVo.PriviRio;

#nullable enable

namespace TelmeVo {
  public class DownloadProgressData : ObservableModel {
    public int totalExchanges;
    public int totalSymbols;
    /// <summary>
    /// Starts as an empty string, so it is never null before the first symbol.
    /// </summary>
    public string currentSymbolName = "";
    public int currentSymbolProcessingCount;
    public int errorCount;
  }

  public class SymbolTask {
      public System.Threading.Tasks.Task? task;
      public string currentSymbolName = "";
  }

}
