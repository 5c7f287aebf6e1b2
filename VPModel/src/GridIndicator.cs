/*
 * Column settings for one indicator in a grid: width, sort state, ordinal, visibility and
 * activity. The indicator is linked to its Grid both by object and by GridId, but only the id is
 * in the data contract, so the Grid object is not serialized. The copy constructor makes a new
 * identity under another grid. Copy duplicates the indicator together with its grid link, while
 * Apply transfers only the display settings.
 */
using System;
using System.Runtime.Serialization;

namespace VPModel
{
  [DataContract]
  public class GridIndicator : IndicatorBase
  {
    private int columnWidth;
    private int sorted;
    private int ordinal;
    private bool isVisible;
    private bool isActive;
    private Grid grid;
    private Guid gridId = Guid.Empty;

    public GridIndicator()
    { }

    public override Entity New()
    {
      return new GridIndicator();
    }

    /// <summary>
    /// Gets a fresh Guid so the copy never shares the source's identity. The grid must be non-null
    /// because its Id is read.
    /// </summary>
    public GridIndicator(GridIndicator gridIndicator, Grid grid)
    {
      Id = Guid.NewGuid();
      CopyToNew(gridIndicator, grid);
    }

    [DataMember]
    public Guid GridId
    {
      get { return gridId; }
      set { gridId = value; }
    }

    [DataMember]
    public int ColumnWidth
    {
      get { return columnWidth; }
      set { columnWidth = value; }
    }

    [DataMember]
    public int Sorted
    {
      get { return sorted; }
      set { sorted = value; }
    }

    [DataMember]
    public int Ordinal
    {
      get { return ordinal; }
      set { ordinal = value; }
    }

    [DataMember]
    public bool IsVisible
    {
      get { return isVisible; }
      set { isVisible = value; }
    }

    // The attribute the column shows (TabGridIndicator lists attribute columns); none in the model's indicators
    [IgnoreDataMember]
    public object AttributeDefinition { get; set; }

    [DataMember]
    public bool IsActive
    {
      get { return isActive; }
      set { isActive = value; }
    }

    [IgnoreDataMember]
    public Grid Grid
    {
      get { return grid; }
      set { grid = value; }
    }

    new public GridIndicator Clone()
    {
      return MemberwiseClone() as GridIndicator;
    }

    public static void Copy(GridIndicator source, GridIndicator dest)
    {
      IndicatorBase.Copy(source, dest);
      dest.gridId = source.gridId;
      dest.grid = source.grid;
      Apply(source, dest);
    }

    /// <summary>
    /// Leaves ids, the grid link and the indicator data untouched, so display settings can move
    /// between indicators in different grids.
    /// </summary>
    public static void Apply(GridIndicator source, GridIndicator dest)
    {
      dest.columnWidth = source.columnWidth;
      dest.ordinal = source.ordinal;
      dest.isVisible = source.isVisible;
      dest.isActive = source.isActive;
      dest.sorted = source.sorted;
    }

    private void CopyToNew(GridIndicator source, Grid parent)
    {
      gridId = parent.Id;
      grid = parent;
      CopyToNewBase(source);
      sorted = source.sorted;

      Apply(source, this);
    }

    /// <summary>
    /// True only when the indicator needs volume and the contract has none.
    /// </summary>
    public static bool MissingVolume(GridIndicator gi, Contract contract)
    {
      return gi.Indicator.UsesVolume && !contract.HasVolume;
    }
  }
}
