/*
 * Declares the base contract that the grid, multi-market, time-series and predictive views extend:
 * bar duration, template reference and update time, period count, serialization and composite
 * layout ids, flags, ordinal and dirty state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Shared;

namespace DataModel
{
    public interface IView : IDomainEntity
    {
        BarDuration Duration { get; set; }
        Guid TemplateRefID { get; set; }
        DateTime TemplateUpdated { get; set; }

        int Periods { get; set; }
        string SerializationId { get; set; }

        string CompositeViewId { get; set; }
        bool CompositeRowsFirst { get; set; }

        int Flags { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        bool IsNoneTemplate { get; }

        int Ordinal { get; set; }

        bool IsDirty { get; set; }
    }
}
