/*
 * Declares the time window of a view: data begin and end dates, a custom date range whose end can
 * follow the present, and a bar range.
 */
using System;
using Shared;

namespace DataModel
{
    public interface ITimeSeriesView : IView
    {
        DateTime DataBegin { get; set; }
        DateTime DataEnd { get; set; }
        // ReSharper disable InconsistentNaming
        DateTime CustomDateFrom { get; set; }
        DateTime CustomDateTo { get; set; }
        bool IsCustomDateToNow { get; set; }
        // ReSharper restore InconsistentNaming
        BarRange Range { get; set; }
    }
}
