/*
 * Models a chart view with a name, UI settings, title flags, layout text and two owned
 * collections, lines and custom lines, all kept in a struct. A nullable snapshot of that struct
 * supports backup and restore. XML reading and writing extend the base TimeSeriesView format with
 * these fields and nested Line and CustomLine elements. Lines added through AddLine or
 * AddCustomLine get an ID one above the current highest and this chart's ID. Crosshair visibility
 * lives in bits of the inherited Flags: the Crosshairs list is built from those bits on first
 * read, and SaveCrosshairs writes the visible crosshairs back into them. CopyTo and
 * CopyCustomLinesTo fill another Chart inside a BeginConstructing/EndConstructing bracket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Utility.Helpers;
using Shared;

namespace DataModel
{
    [Serializable]
    public class Chart : TimeSeriesView, IChartTemplateView, ISerializableView, IPredictiveView
    {
        /// <summary>
        /// Not part of MyData, so it is neither backed up nor written to XML itself; it is rebuilt
        /// from Flags by LoadCrosshairs on the first read of Crosshairs, and SaveCrosshairs turns
        /// it back into flag bits.
        /// </summary>
        private List<Crosshair> crosshairs;

        #region Data

        #region EventsS
        /// <summary>
        /// Raised synchronously by BeforeSave.
        /// </summary>
        public event EventHandler OnBeforeSave;
        #endregion
        #region Types

        /// <summary>
        /// Copying this struct copies only the list references, so DoCopy and DoBackupInstanceData
        /// replace both lists with new ones to stop two instances from sharing a collection.
        /// </summary>
        struct MyData
        {
            // current values
            public string Name;
            public string UISettings;
            public int TitleFlags;
            public List<CustomLine> CustomLines;
            public List<Line> Lines;
            public string Layout;
        }
        #endregion

        #region Fields

        /// <summary>
        /// Bit masks inside the inherited Flags. SaveCrosshairs and LoadCrosshairs pair OpenClose
        /// with the horizontal crosshair, HighLow with the vertical one and MinMax with the Both
        /// orientation.
        /// </summary>
        private const uint ChartIncludeHighLowFlag = 2u;
        private const uint ChartIncludeOpenCloseFlag = 4u;
        private const uint ChartMinMaxCrosshairFlag = 8u;
        private const uint ShowToolTipsFlag = 64u;
        private const uint ShowGridlinesFlag = 128u;

        /// <summary>
        /// Null when no snapshot is held.
        /// </summary>
        private MyData? backup;
        private MyData current;
        #endregion

        #endregion

        public Chart() : base()
        {
        }

        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);
            current.Name = XmlHelper.GetStringValue(element, "Name");
            current.UISettings = XmlHelper.GetStringValue(element, "UISettings");
            current.TitleFlags = XmlHelper.GetIntValue(element, "TitleFlags", 0);

            // Items are appended straight to current.Lines, not passed through AddLine, so IDs and
            // ItemKeys from the XML are kept unchanged and are not checked for duplicates. This
            // relies on InitializeData having created the list.
            XmlHelper.ForEachItem(element, "Lines", "Line",
                    lineElement =>
                    {
                        Line line = new Line();
                        line.ReadXml(lineElement, this);
                        current.Lines.Add(line);
                    }
                    );

            XmlHelper.ForEachItem(element, "CustomLines", "CustomLine",
                customLineElement =>
                {
                    CustomLine customLine = new CustomLine();
                    customLine.ReadXml(customLineElement, this);
                    current.CustomLines.Add(customLine);
                }
            );
            current.Layout = XmlHelper.GetStringValue(element, "Layout");
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            writer.WriteElementString("Name", current.Name);
            // UISettings and Layout are written as CDATA sections, so their text goes out without
            // XML escaping.
            writer.WriteStartElement("UISettings");
            writer.WriteCData(current.UISettings);
            writer.WriteEndElement();
            XmlHelper.WriteElementInt(writer, "TitleFlags", current.TitleFlags);
            // The Lines/Line and CustomLines/CustomLine element names must match the names
            // DoReadXml passes to ForEachItem, or saved items will not load back.
            writer.WriteStartElement("Lines");
            foreach (var line in current.Lines)
            {
                writer.WriteStartElement("Line");
                line.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("CustomLines");
            foreach (var customLine in current.CustomLines)
            {
                writer.WriteStartElement("CustomLine");
                customLine.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("Layout");
            writer.WriteCData(current.Layout);
            writer.WriteEndElement();
        }

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);
            // A source that is not a Chart gets only the base copy. New lists stop the two charts
            // from sharing a collection, but the Line and CustomLine objects inside are the same
            // instances.
            var view = source as Chart;
            if (view != null)
            {
                current = view.current;
                current.Lines = new List<Line>(view.current.Lines);
                current.CustomLines = new List<CustomLine>(view.current.CustomLines);
            }
        }

        /// <summary>
        /// Copies flags, display settings and lines onto another Chart; custom lines are left to
        /// CopyCustomLinesTo. ChartFlags is set first, then the individual flag and crosshair
        /// setters. Each crosshair setter calls SaveCrosshairs on the target, which rewrites the
        /// crosshair bits from the target's own crosshair list. The finally block makes sure
        /// EndConstructing runs even if a setter throws.
        /// </summary>
        public override void CopyTo(IView view)
        {
            base.CopyTo(view);
            var chartView = view as Chart;
            if (chartView == null)
            {
                return;
            }
            chartView.BeginConstructing();
            try
            {
                chartView.ChartFlags = ChartFlags;
                chartView.ShowGridlines = ShowGridlines;
                chartView.ShowHorizontalCrosshair = ShowHorizontalCrosshair;
                chartView.ShowVerticalCrosshair = ShowVerticalCrosshair;
                chartView.ShowToolTips = ShowToolTips;
                chartView.TitleFlags = TitleFlags;
                chartView.UISettings = UISettings;
                chartView.Layout = Layout;
                chartView.SortIndex = SortIndex;
                CloneLines(chartView);
            }
            finally
            {
                chartView.EndConstructing();
            }
        }

        /// <summary>
        /// Replaces the target's lines with fresh Line objects carrying only Flags, ItemKey, Style
        /// and a current timestamp. AddLine gives each one a new ID and the target's ChartId. A
        /// line whose ItemKey is already present is dropped, because AddLine's result is ignored.
        /// </summary>
        private void CloneLines(Chart chart)
        {
            chart.ClearLines();
            foreach (var line in GetLines())
            {
                var newline = new Line();
                newline.BeginConstructing();
                newline.Flags = line.Flags;
                newline.ItemKey = line.ItemKey;
                newline.Style = line.Style;
                newline.Updated = DateTime.Now;
                newline.EndConstructing();
                chart.AddLine(newline);
            }
        }

        /// <summary>
        /// The two lists created here are what DoReadXml, AddLine and AddCustomLine add to.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            current.Name = string.Empty;
            current.UISettings = string.Empty;
            current.TitleFlags = 0;
            current.CustomLines = new List<CustomLine>();
            current.Lines = new List<Line>();
            current.Layout = string.Empty;
        }

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();
            // Copying the struct and then swapping in new lists means later adds and removes on
            // current do not reach the backup. Changes made inside an existing Line object are
            // still shared, because the items themselves are not cloned.
            var copy = current;
            copy.Lines = new List<Line>(current.Lines);
            copy.CustomLines = new List<CustomLine>(current.CustomLines);
            backup = copy;
        }
        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();
            backup = null;
        }

        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();
            // Needs a prior DoBackupInstanceData call; with no snapshot, reading Value throws
            // InvalidOperationException.
            current = backup.Value;
            backup = null;
        }

        protected override void Validate()
        {
            base.Validate();
            ValidateCollection("CustomLine", current.CustomLines);
            ValidateCollection("Line", current.Lines);
        }

        /// <summary>
        /// Returns a new array on each read, so changing the array does not change the chart.
        /// </summary>
        public Line[] Lines
        {
            get
            {
                return GetLines();
            }
        }

        public string UISettings
        {
            get
            {
                if (current.UISettings == null)
                    current.UISettings = string.Empty;
                return current.UISettings;
            }
            set
            {
                // Null is stored as empty, and notifications are raised only when the text really
                // changes.
                if (value == null && !UISettings.Equals(string.Empty))
                {
                    NotifyPropertyChanging("UISettings");
                    current.UISettings = string.Empty;
                    NotifyPropertyChanged("UISettings");
                }
                else if (value != null && !value.Equals(UISettings))
                {
                    NotifyPropertyChanging("UISettings");
                    current.UISettings = value;
                    NotifyPropertyChanged("UISettings");
                }
            }
        }

        /// <summary>
        /// Clears the target's custom lines and adds field-by-field copies. The ChartId copied here
        /// is then replaced by newChart's ID, and the ID by a new one, when AddCustomLine calls
        /// SetId.
        /// </summary>
        public void CopyCustomLinesTo(Chart newChart)
        {
            newChart.BeginConstructing();
            try
            {
                newChart.ClearCustomLines();
                foreach (var customLine in GetCustomLines())
                {
                    CustomLine newcustomLine = new CustomLine();
                    newcustomLine.BeginConstructing();
                    newcustomLine.DataPointDistanceX1 = customLine.DataPointDistanceX1;
                    newcustomLine.DataPointDistanceX2 = customLine.DataPointDistanceX2;
                    newcustomLine.DataPointX1 = customLine.DataPointX1;
                    newcustomLine.DataPointX2 = customLine.DataPointX2;
                    newcustomLine.Duration = customLine.Duration;
                    newcustomLine.IsSelected = customLine.IsSelected;
                    newcustomLine.LinkType = customLine.LinkType;
                    newcustomLine.Name = customLine.Name;
                    newcustomLine.ShowProfitCalc = customLine.ShowProfitCalc;
                    newcustomLine.Style = customLine.Style;
                    newcustomLine.Y1 = customLine.Y1;
                    newcustomLine.Y2 = customLine.Y2;
                    newcustomLine.Region = customLine.Region;
                    newcustomLine.Kind = customLine.Kind;
                    newcustomLine.ProfitCalcLeft = customLine.ProfitCalcLeft;
                    newcustomLine.ProfitCalcTop = customLine.ProfitCalcTop;
                    newcustomLine.ShowTargetShooter = customLine.ShowTargetShooter;
                    newcustomLine.UseDefaultColor = customLine.UseDefaultColor;
                    newcustomLine.ChartId = customLine.ChartId;
                    newcustomLine.EndConstructing();
                    newChart.AddCustomLine(newcustomLine);
                }
            }
            finally
            {
                newChart.EndConstructing();
            }
        }

        public string Layout
        {
            get { return current.Layout; }
            set
            {
                // convert null to empty string
                this.SetWithNotification(ref current.Layout, StringHelper.EmptyIfNull(value), "Layout");
            }
        }

        /// <summary>
        /// Another name for the inherited Flags integer, which also holds the crosshair, tooltip
        /// and gridline bits.
        /// </summary>
        public int ChartFlags
        {
            get { return Flags; }
            set { Flags = value; }
        }

        public bool ShowToolTips
        {
            // For example, with Flags at 192 (64 plus 128), both ShowToolTips and ShowGridlines
            // read true.
            get { return Shared.Flags.GetFlag((uint)Flags, ShowToolTipsFlag); }
            set { Flags = (int)Shared.Flags.SetFlag((uint)Flags, ShowToolTipsFlag, value); }
        }

        public bool ShowGridlines
        {
            get { return Shared.Flags.GetFlag((uint)Flags, ShowGridlinesFlag); }
            set { Flags = (int)Shared.Flags.SetFlag((uint)Flags, ShowGridlinesFlag, value); }
        }

        public bool ShowVerticalCrosshair
        {
            get 
            {
                // Reading Crosshairs loads three crosshairs from Flags the first time, so the null
                // branch is reached only after Crosshairs was assigned a list with no vertical
                // entry.
                Crosshair vCrosshair = Crosshairs.Where(x => x.Orientation == CrosshairOrientation.Vertical).FirstOrDefault();
                if (vCrosshair == null)
                {
                    //  ShowVerticalCrosshair by default
                    return true;
                }
                else
                    return vCrosshair.IsVisible;
            }

            set
            {
                // SingleOrDefault throws if the list holds more than one vertical crosshair. With
                // none, nothing changes, but SaveCrosshairs still rebuilds the crosshair bits from
                // the list.
                Crosshair vCrosshair = Crosshairs.Where(x => x.Orientation == CrosshairOrientation.Vertical).SingleOrDefault();
                if (vCrosshair != null)
                    vCrosshair.IsVisible = value;
                SaveCrosshairs();
            } 
        }

        public bool ShowHorizontalCrosshair
        {
            get 
            {
                Crosshair hCrosshair = Crosshairs.Where(x => x.Orientation == CrosshairOrientation.Horizontal).SingleOrDefault();
                if (hCrosshair == null)
                    return true;
                else
                    return hCrosshair.IsVisible;
            }

            set
            {
                // Same as the vertical setter: more than one horizontal entry throws, and the flag
                // bits are rebuilt either way.
                Crosshair hCrosshair = Crosshairs.Where(x => x.Orientation == CrosshairOrientation.Horizontal).SingleOrDefault();
                if (hCrosshair != null)
                    hCrosshair.IsVisible = value;
                SaveCrosshairs();
            } 
        }

        /// <summary>
        /// Assigning a list rewrites the crosshair bits at once. Assigning null clears all three
        /// bits, and the next read reloads three hidden crosshairs from them.
        /// </summary>
        public List<Crosshair> Crosshairs
        {
            get 
            {
                if (crosshairs == null)
                    LoadCrosshairs();
                return crosshairs;
            }
            set 
            { 
                crosshairs = value;
                SaveCrosshairs();
            }
        }

        public int TitleFlags
        {
            get { return current.TitleFlags; }
            set
            {
                // Notifications are raised only when the value differs.
                if (value != current.TitleFlags)
                {
                    NotifyPropertyChanging("TitleFlags");
                    current.TitleFlags = value;
                    NotifyPropertyChanged("TitleFlags");
                }
            }
        }

        public string Name
        {
            get
            {
                if (current.Name == null)
                    current.Name = string.Empty;
                return current.Name;
            }
            set
            {
                // Here a null value is stored as null rather than empty, and the getter turns it
                // into "" on the next read.
                if (value == null && !Name.Equals(string.Empty))
                {
                    NotifyPropertyChanging("Name");
                    current.Name = value;
                    NotifyPropertyChanged("Name");
                }
                else if (value != null && !value.Equals(Name))
                {
                    NotifyPropertyChanging("Name");
                    current.Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public Line[] GetLines()
        {
            // Returns a copy, so callers cannot change the list through it.
            return current.Lines.ToArray();
        }

        public Line GetLine(string itemKey)
        {
            // Matches on ItemKey and returns the first match, or null if there is none.
            return current.Lines.FirstOrDefault(x => x.ItemKey == itemKey);
        }

        /// <summary>
        /// Passing the list the chart already holds, or null, returns false and changes nothing.
        /// The list is cleared before re-adding, so new IDs are computed only from lines added so
        /// far in this call. If any line is null or repeats an ItemKey, RejectChanges is called and
        /// false is returned without the changed notification.
        /// </summary>
        public bool SetLines(List<Line> lines)
        {
            if (lines != null && current.Lines != lines)
            {
                NotifyPropertyChanging("Lines");
                current.Lines.Clear();
                foreach (var line in lines)
                {
                    if (!AddLine(line))
                    {
                        RejectChanges();
                        return false;
                    }
                }
                NotifyPropertyChanged("Lines");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Duplicates are detected by ItemKey. SetId runs before the add, so the next ID is
        /// computed without the new line in the list.
        /// </summary>
        public bool AddLine(Line line)
        {
            if (line == null)
            {
                return false;
            }
            else if (HasLine(line))
            {
                return false;
            }
            else
            {
                SetId(line);
                current.Lines.Add(line);
                return true;
            }
        }

        public bool RemoveLine(Line line)
        {
            if (line == null)
            {
                return false;
            }
            // List.Remove removes the first element that is Equal to line and reports whether one
            // was found.
            return current.Lines.Remove(line);
        }

        /// <summary>
        /// Removes any line with the same ItemKey as the incoming one, renames it when newItemKey
        /// is not null, then adds it with a fresh ID. It returns true for any non-null line,
        /// because AddLine's result is not passed on.
        /// </summary>
        public bool AddUpdateLine(Line line, string newItemKey)
        {
            if (line == null)
            {
                return false;
            }
            var oldline = GetLine(line.ItemKey);
            if (oldline != null)
                RemoveLine(oldline);
            if (newItemKey != null)
                line.ItemKey = newItemKey;
            AddLine(line);
            return true;
        }

        public bool HasLine(Line line)
        {
            return current.Lines.Exists(l => (l.ItemKey == line.ItemKey));
        }

        /// <summary>
        /// Reports whether anything was removed; no change notifications are raised.
        /// </summary>
        public bool ClearLines()
        {
            if (current.Lines.Count > 0)
            {
                current.Lines.Clear();
                return true;
            }
            return false;
        }

        public CustomLine[] GetCustomLines()
        {
            return current.CustomLines.ToArray();
        }

        public CustomLine GetCustomLine(long id)
        {
            return current.CustomLines.FirstOrDefault(cl => cl.ID == id);
        }

        /// <summary>
        /// Same rules as SetLines, but no Lines changing or changed notifications are raised.
        /// </summary>
        public bool SetCustomLines(List<CustomLine> lines)
        {
            if (lines != null && current.CustomLines != lines)
            {
                current.CustomLines.Clear();
                foreach (var line in lines)
                {
                    if (!AddCustomLine(line))
                    {
                        RejectChanges();
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public bool AddCustomLine(CustomLine line)
        {
            if (!HasCustomLine(line))
            {
                SetId(line);
                current.CustomLines.Add(line);
                return true;
            }
            return false;
        }

        public bool HasCustomLine(CustomLine line)
        {
            // Duplicates are found by list equality (Contains), not by ID as with GetCustomLine.
            return (line != null) && current.CustomLines.Contains(line);
        }

        public bool ClearCustomLines()
        {
            if (current.CustomLines.IsNone())
            {
                return false;
            }
            else
            {
                current.CustomLines.Clear();
                return true;
            }
        }

        #region private
        private long GetNextLineId()
        {
            // The next ID is one above the highest current ID; for IDs 1 and 4 it is 5, and gaps
            // are never reused.
            return current.Lines.MaxOrDefault(l => l.ID) + 1;
        }

        /// <summary>
        /// Stamps the new ID and this chart's ID, then calls AcceptChanges on the line after both
        /// values are set.
        /// </summary>
        private void SetId(Line line)
        {
            line.ID = GetNextLineId();
            line.ChartId = ID;
            line.AcceptChanges();
        }

        private long GetNextCustomLineId()
        {
            return current.CustomLines.MaxOrDefault(cl => cl.ID, 0) + 1;
        }

        private void SetId(CustomLine customLine)
        {
            customLine.ID = GetNextCustomLineId();
            customLine.ChartId = ID;
            customLine.AcceptChanges();
        }
        #endregion

        /// <summary>
        /// Keeps at most one crosshair per orientation by replacing any existing one, and creates
        /// the list if it does not exist yet. It does not call SaveCrosshairs, so Flags stays as it
        /// is, which LoadCrosshairs depends on.
        /// </summary>
        public void CreateCrosshairs(CrosshairOrientation orientation, bool isVisible, double position = 0)
        {
            Crosshair crosshair = new Crosshair();
            crosshair.ChartId = ID;
            crosshair.IsVisible = isVisible;
            crosshair.Orientation = orientation;
            crosshair.Position = position;
            if (crosshairs != null)
            {
                var crosshairToRemove = crosshairs.Where(a => a.Orientation == orientation).Select(c => c).SingleOrDefault();
                if (crosshairToRemove != null)
                    crosshairs.Remove(crosshairToRemove);
            }
            else
                crosshairs = new List<Crosshair>();
            crosshairs.Add(crosshair);
        }

        public void SaveCrosshairs()
        {
            // The three crosshair bits are cleared first, so hidden or missing crosshairs end with
            // their bit off. For example, Flags 78 with only the horizontal crosshair visible
            // becomes 64, then 68.
            Flags = (int)Shared.Flags.SetFlag((uint)Flags, ChartIncludeOpenCloseFlag, false);
            Flags = (int)Shared.Flags.SetFlag((uint)Flags, ChartIncludeHighLowFlag, false);
            Flags = (int)Shared.Flags.SetFlag((uint)Flags, ChartMinMaxCrosshairFlag, false);

            if (crosshairs == null || crosshairs.Count == 0)
                return;

            // Crosshairs whose Orientation is not a defined enum value are skipped.
            var orientations = Enum.GetValues(typeof(CrosshairOrientation)).Cast<int>().ToList();
            foreach (Crosshair c in crosshairs.Where(a => a.IsVisible == true).Where(x => orientations.Contains((int)x.Orientation)).ToList())
            {
                if (c.Orientation == CrosshairOrientation.Horizontal)
                    Flags = (int)Shared.Flags.SetFlag((uint)Flags, ChartIncludeOpenCloseFlag, true);

                if (c.Orientation == CrosshairOrientation.Vertical)
                    Flags = (int)Shared.Flags.SetFlag((uint)Flags, ChartIncludeHighLowFlag, true);

                if (c.Orientation == CrosshairOrientation.Both)
                    Flags = (int)Shared.Flags.SetFlag((uint)Flags, ChartMinMaxCrosshairFlag, true);
            }
        }

        /// <summary>
        /// Always builds exactly three crosshairs (horizontal, vertical, Both), each visible only
        /// if its bit is set. It is called only while the field is null, so CreateCrosshairs starts
        /// a new list.
        /// </summary>
        private void LoadCrosshairs()
        {
            if (Shared.Flags.GetFlag((uint)Flags, ChartIncludeOpenCloseFlag))
                CreateCrosshairs(CrosshairOrientation.Horizontal, true);
            else
                CreateCrosshairs(CrosshairOrientation.Horizontal, false);
            if (Shared.Flags.GetFlag((uint)Flags, ChartIncludeHighLowFlag))
                CreateCrosshairs(CrosshairOrientation.Vertical, true);
            else
                CreateCrosshairs(CrosshairOrientation.Vertical, false);
            if (Shared.Flags.GetFlag((uint)Flags, ChartMinMaxCrosshairFlag))
                CreateCrosshairs(CrosshairOrientation.Both, true);
            else
                CreateCrosshairs(CrosshairOrientation.Both, false);
        }
        
        /// <summary>
        /// Handlers run synchronously on the calling thread, and nothing is raised when none are
        /// attached.
        /// </summary>
        internal void BeforeSave()
        {
            if (OnBeforeSave != null)
            {
                OnBeforeSave(this, EventArgs.Empty);
            }
        }
    }
}
