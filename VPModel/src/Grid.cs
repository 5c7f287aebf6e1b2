/*
 * Holds a chart grid's display settings plus one GridIndicator per indicator type, keyed by that
 * type. Construction either resets to factory settings or copies another grid, with a new Id and
 * new indicators bound to this grid. Clone deep-copies indicators, while Copy and Apply push a
 * source grid's state into an existing one, reusing its indicator objects where the types match.
 * SetGrid and SetToFactory set range, font and zoom, then call ApplyDisplayRange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace VPModel
{
  [Serializable]
  [DataContract]
  public class Grid : ViewBase
  {
    private Dictionary<EIndicatorType, GridIndicator> gridIndicators = new Dictionary<EIndicatorType, GridIndicator>();

    public Grid()
    {
      Id = Guid.NewGuid();
      SetToFactory();
    }

    public override Entity New()
    {
      return new Grid();
    }

    public Grid(Grid grid)
      : base(grid)
    {
      // Gives the copy its own Id, then rebuilds the indicators so each points at this grid rather
      // than the source.
      Id = Guid.NewGuid();
      CopyToNew(grid);
    }

    new public Grid Clone()
    {
      var clone = MemberwiseClone() as Grid;
      // MemberwiseClone leaves the dictionary shared, so a new one is filled with cloned
      // indicators, each repointed at the clone.
      clone.gridIndicators = new Dictionary<EIndicatorType, GridIndicator>(gridIndicators.Count);

      foreach (GridIndicator gi in gridIndicators.Values)
      {
        var gic = gi.Clone();
        clone.gridIndicators.Add(gi.Indicator.IndicatorType, gic);
        gic.Grid = clone;
      }

      return clone;
    }

    public static void Copy(Grid source, Grid dest)
    {
      ViewBase.Copy(source, dest);

      // The existing indicators are copied aside before Clear so they can be looked up by type and
      // reused. Any type that is absent from the source is dropped from dest.
      var destIndicators = new Dictionary<EIndicatorType, GridIndicator>(dest.GridIndicators);

      dest.GridIndicators.Clear();
      
      foreach (var sourceIndicator in source.GridIndicators.Values)
      {
        GridIndicator destIndicator;
        destIndicators.TryGetValue(sourceIndicator.Indicator.IndicatorType, out destIndicator);

        // must be some type of spacer
        if (destIndicator == null)
        {
          dest.GridIndicators.Add(sourceIndicator.Indicator.IndicatorType, new GridIndicator(sourceIndicator, dest));
        }
        else
        {
          GridIndicator.Copy(sourceIndicator, destIndicator);
          dest.GridIndicators.Add(destIndicator.Indicator.IndicatorType, destIndicator);
        }
      }
    }

    public override void Apply(View viewParam)
    {
      base.Apply(viewParam);

      foreach (GridIndicator viewGridIndicator in viewParam.Grid.GridIndicators.Values) // source
      {
        // The dictionary indexer throws KeyNotFoundException if this grid has no indicator of the
        // source's type.
        GridIndicator gridIndicator = GridIndicators[viewGridIndicator.Indicator.IndicatorType];
        bool oldVisibility = gridIndicator.IsVisible;
        bool hasNoVolume = false;

        // For volume or open interest, the flag is set when either contract lacks that data.
        if (viewGridIndicator.Indicator.IndicatorType == EIndicatorType.Volume)
          hasNoVolume = !viewGridIndicator.MarketFact.Contract.HasVolume || !gridIndicator.MarketFact.Contract.HasVolume;
        else if (viewGridIndicator.Indicator.IndicatorType == EIndicatorType.OpenInterest)
          hasNoVolume = !viewGridIndicator.MarketFact.Contract.HasOpenInterest || !gridIndicator.MarketFact.Contract.HasOpenInterest;

        GridIndicator.Apply(viewGridIndicator, gridIndicator);

        // This undoes the visibility copied by Apply, so an indicator without data keeps its
        // previous visibility.
        if (hasNoVolume)
          gridIndicator.IsVisible = oldVisibility;
      }
    }

    private void CopyToNew(Grid source)
    {
      foreach (GridIndicator sourceIndicator in source.GridIndicators.Values)
      {
        var destIndicator = new GridIndicator(sourceIndicator, this);
        gridIndicators.Add(destIndicator.Indicator.IndicatorType, destIndicator);
      }
    }

    [DataMember]
    public Dictionary<EIndicatorType, GridIndicator> GridIndicators
    {
      get { return gridIndicators; }
      set { gridIndicators = value; }
    }

    public void SetGrid(Grid source)
    {
      // The dates and day count are taken only for custom and day-based ranges; for other ranges
      // this grid keeps its own.
      if (EDisplayRange.Custom == source.DisplayRange || EDisplayRange.Days == source.DisplayRange)
      {
        dataFrom = source.dataFrom;
        dataTo = source.dataTo;
        days = source.days;
      }

      Font = source.Font;
      fontColor = source.fontColor;
      backColor = source.backColor;
      DisplayRange = source.DisplayRange;
      Zoom = source.Zoom;
      ApplyDisplayRange();
    }

    public void SetToFactory()
    {
      days = 0;
      Font = new Font("Arial Narrow", 10);
      fontColor = 0;
      backColor = 0;
      DisplayRange = EDisplayRange.Months2;
      Zoom = 5;
      dataTo = DateTime.Today;
      // The default window spans the two months that end today.
      dataFrom = dataTo.AddMonths(-2);
      ApplyDisplayRange();
    }
  }
}
