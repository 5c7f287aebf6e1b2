/*
 * Exchange schedule contract: holiday dates, daily trading start and end, GMT offset, and a
 * round-the-clock flag.
 */
using System;
using System.Collections.Generic;

namespace Shared {
    public interface IExchange {
        IEnumerable<DateTime> Holidays { get; }
        TimeSpan BeginTrading { get; }
        TimeSpan EndTrading { get; }
        float GMTOffset { get; }
        bool Is24_7 { get; }
    }
}
