using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess;
using DataModel;
using Shared;
using VPAdo;
using Utility.Logging;
// ReSharper disable InconsistentNaming

namespace VPProv
{
  /// <summary>
  /// Defines the <see cref="DataMgr"/> class.
  /// </summary>
  public sealed class DataMgr : ThreadsafeSingleton<DataMgr>
  {

    #region   event Error code ...............................................

    /// <summary>
    /// Occurs when [error].
    /// </summary>
    public event VPModel.Error Error;

    /// <summary>
    /// Errors the specified .
    /// </summary>
    /// <param name="ex">The .</param>
    private void Error_(Exception ex)
    {
      this.OnError(ex);
    }

    /// <summary>
    /// Raises the <see cref="Error"/> event.
    /// </summary>
    /// <param name="ex">The exception.</param>
    private void OnError(Exception ex)
    {
      if (this.Error != null)
        this.Error(ex);
    }

    #endregion       //  Error

    #region    public methods .....................................

    /// <summary>
    /// Gets the bar manager.
    /// </summary>
    /// <value>The bar manager.</value>
    public BarsSchemaManager BarManager
    {
      get { return Ado.Instance.BarManager; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DataMgr"/> class.
    /// </summary>
    private DataMgr()
    {
      Log.Info("DataMgr()");
    }

    /// <summary>
    /// Startups this instance.
    /// </summary>
    public void Startup()
    {
      Log.Info("DataMgr.Startup() ", System.Threading.Thread.CurrentThread);
    }

    /// <summary>
    /// Resets this instance.
    /// </summary>
    public void Reset()
    {
      Log.Info("DataMgr.Reset() ", System.Threading.Thread.CurrentThread);

      lock (syncRoot)
      {
        if (Ado.Instance.BarManager != null)
        {
          Ado.Instance.BarManager.Reset();
        }
      }
    }

    /// <summary>
    /// Determines whether the bar manager is ready.
    /// </summary>
    /// <returns><c>true</c> if the bar manager is ready; otherwise, <c>false</c>.</returns>
    internal bool IsBarManagerReady()
    {
      lock (syncRoot)
      {
        return this.BarManager != null;
      }
    }

    /// <summary>
    /// Loads the stocks by market identifier.
    /// </summary>
    /// <param name="marketId">The market identifier.</param>
    /// <param name="providerId">The provider identifier.</param>
    /// <returns>List&lt;Symbol&gt;.</returns>
    public List<Symbol> LoadSymbolsByMarketId(long marketId, long providerId)
    {
      lock (syncRoot)
      {
        var markets = new List<long>();
        markets.Add(marketId);
        return Ado.Instance.NonVolatileData.LoadSymbolsByMarket(markets);
      } // lock
    }

    /// <summary>
    /// Loads all stocks.
    /// </summary>
    /// <returns>List&lt;Symbol&gt;.</returns>
    public List<Symbol> LoadAllSymbols()
    {
      lock (syncRoot)
      {
        return Ado.Instance.NonVolatileData.LoadSymbols();
      } // lock
    }

    /// <summary>
    /// Gets the bars.
    /// </summary>
    /// <param name="symbolId">The stock identifier.</param>
    /// <param name="start">The start.</param>
    /// <param name="end">The end.</param>
    /// <param name="duration"></param>
    /// <returns>List&lt;IBar&gt;.</returns>
    public List<IBar> GetBars(long symbolId, DateTime start, DateTime end, BarDuration duration)
    {
      lock (syncRoot)
      {
        var query = String.Format(DmlConstantsVolatileData.BarsBySymbolId, symbolId, (int)duration, start.Ticks, end.Ticks);
        return this.BarManager.LoadPBars(query);
      } // lock
    }

    /// <summary>
    /// Determines whether any bars exist.
    /// </summary>
    /// <returns><c>true</c> if any bars exist; otherwise, <c>false</c>.</returns>
    public bool AnyPBars()
    {
      return this.BarManager.AnyPBars();
    }

    /// <summary>
    /// Deletes all bars.
    /// </summary>
    public void DeleteAllBars()
    {
      lock (syncRoot)
      {
        int rows = Ado.Instance.NonVolatileData.ExecuteNonQuery(DmlConstantsVolatileData.DeleteBars);
      } // lock
    }

    /// <summary>
    /// Deletes all bars for the specified symbol id.
    /// </summary>
    /// <param name="symbolId"></param>
    public void DeleteBars(long symbolId)
    {
      if (Ado.Instance.NonVolatileData == null)
        return;

      lock (syncRoot)
      {
        var sql = String.Format(DmlConstantsVolatileData.DeleteBarsSymbolId, symbolId);
        int rows = Ado.Instance.NonVolatileData.ExecuteNonQuery(sql);
      } // lock
    }


    /// <summary>
    /// Deletes the database.
    /// </summary>
    public void DeleteDatabase()
    {
    }
    #endregion   ............................
    #region    exchange, holidays section .....................................

    /// <summary>
    /// Gets the holidays.
    /// </summary>
    /// <param name="exchangeId">The exchange identifier.</param>
    /// <returns>List&lt;Holiday&gt;.</returns>
    public List<Holiday> GetHolidays(long exchangeId)
    {
      lock (syncRoot)
      {
        var query = String.Format(DmlConstantsNonVolatileData.HolidayByExchangeId, exchangeId);
        return Ado.Instance.NonVolatileData.LoadHolidays(query);
      } // lock

    } // function

    /// <summary>
    /// Gets the exchange.
    /// </summary>
    /// <param name="exchangeId">The exchange identifier.</param>
    /// <returns></returns>
    public Exchange GetExchange(long exchangeId)
    {
      lock (syncRoot)
      {
        var query = String.Format(DmlConstantsNonVolatileData.ExchangeById, exchangeId);
        return Ado.Instance.NonVolatileData.LoadExchanges(query).First();
      }
    }

    #endregion   ............................

  }
}
