/*
 * Stores a named template holding at most one Chart, HistoryGrid and IntelliScanGrid view, keyed
 * by ViewType. It applies those views to live views or clones them into new ones. Templates
 * compare by RefID, and both the RefID setter and AddTemplateView stamp that id onto the held
 * views. ApplyFrom captures a copy of an existing view. ApplyTo, ApplyCopyTo and the New methods
 * copy a stored view out. XML reading rebuilds the views from a TemplateViews element, and writing
 * always emits all three wrapper elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Shared;
using Utility.Helpers;

namespace DataModel
{
    using TemplateViews = Dictionary<ViewType, ISerializableView>;

    [Serializable]
    public class Template : Entity
    {
        private ViewType GetViewType<T>()
        {
            return GetViewType(typeof(T));
        }
        /// <summary>
        /// Matches only the exact types Chart, HistoryGrid and IntelliScanGrid. Subclasses and all
        /// other types throw, so every path that adds or looks up a view by type fails for them.
        /// </summary>
        private ViewType GetViewType(Type type)
        {
            if (type == typeof(Chart))
                return ViewType.Chart;
            if (type == typeof(HistoryGrid))
                return ViewType.HistoryGrid;
            if (type == typeof(IntelliScanGrid))
                return ViewType.IntelliScanGrid;
            throw new Exception("Invalid view type {0}".FormatWith(type));
        }
        private ViewType GetViewType(ISerializableView templateView)
        {
            return GetViewType(templateView.GetType());
        }
        private ISerializableView GetTemplateViewFor(View view)
        {
            var viewType = GetViewType(view.GetType());
            return GetTemplateViewFor(viewType);
        }

        /// <summary>
        /// Assigning this struct copies the TemplateViews reference, not the dictionary, so
        /// DoBackupInstanceData and DoCopy build a new dictionary themselves.
        /// </summary>
        private struct MyData
        {
            public TemplateViews TemplateViews;
            public string Name;
            public string Description;
            public int Flags;
            public Guid RefID;
            public bool Hidden;
            public bool IncludeRangeAndDuration;
            public string HotKey;
        }
        private MyData? backup;
        private MyData current;
        #region Constructor
        ///<summary>
        /// Constructor for Template
        ///</summary>
        public Template()
        {

        }
        #endregion
        #region Read and Write Xml
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);
            current.Name = XmlHelper.GetStringValue(element, "Name");
            current.Description = XmlHelper.GetStringValue(element, "Description");
            current.Flags = XmlHelper.GetIntValue(element, "Flags", 0);
            // Guid.Parse throws when the RefID text is not a valid GUID.
            current.RefID = Guid.Parse(XmlHelper.GetStringValue(element, "RefID"));
            // Name is read first because CanHideTemplate depends on it, together with
            // IsSystemTemplate. A system template named Standard therefore stays visible even when
            // the XML marks it hidden, provided IsSystemTemplate was set before reading.
            IsHidden = XmlHelper.GetBoolValue(element, "Hidden", false) && CanHideTemplate;
            // Read before the views, so each new Chart and HistoryGrid gets the flag before its
            // own ReadXml runs.
            IncludeRangeAndDuration = XmlHelper.GetBoolValue(element, "IncludeRangeAndDuration", false);
            // A missing HotKey falls back to the name-based default, which also depends on
            // IsSystemTemplate being set beforehand.
            current.HotKey = XmlHelper.GetStringValue(element, "HotKey") ?? GetDefaultHotKey();
            element.ForEachItem("TemplateViews", "Chart",
                chartElement =>
                    {
                        var chart = new Chart
                        {
                            IncludeRangeAndDuration = IncludeRangeAndDuration
                        };
                        chart.ReadXml(chartElement, this);
                        // Dictionary.Add throws ArgumentException if a second view of the same
                        // type appears. It relies on the dictionary created in InitializeData.
                        current.TemplateViews.Add(ViewType.Chart, chart);
                    });

            element.ForEachItem("TemplateViews", "HistoryGrid",
                gridElement =>
                {
                    var grid = new HistoryGrid
                    {
                        IncludeRangeAndDuration = IncludeRangeAndDuration
                    };
                    grid.ReadXml(gridElement, this);
                    current.TemplateViews.Add(ViewType.HistoryGrid, grid);
                });

            element.ForEachItem("TemplateViews", "IntelliScanGrid",
                intelliScanElement =>
                {
                    var grid = new IntelliScanGrid();
                    grid.ReadXml(intelliScanElement, this);
                    current.TemplateViews.Add(ViewType.IntelliScanGrid, grid);
                });

        }
        public string GetDefaultHotKey()
        {
            // User templates never get a default hot key. System templates get one only for the
            // names below, matched exactly and case-sensitively.
            if (IsUserTemplate) return null;
            switch (Name)
            {
                case "Short Trend":
                    return "F6";
                case "Standard":
                    return "F7";
                case "Long Trend":
                    return "F8";
                case "PHighLow":
                    return "F5";
                case "Bars":
                    return "F12";
                case "Triple":
                    return "F9";
                case "Medium Trend":
                    return "F11";
                default:
                    return null;
            }

        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            writer.WriteElementString("Name", current.Name);
            writer.WriteElementString("Description", current.Description);
            XmlHelper.WriteElementInt(writer, "Flags", current.Flags);
            XmlHelper.WriteElementGuid(writer, "RefID", current.RefID);
            // The raw Hidden field is written, not IsHidden, so the stored flag is kept even while
            // CanHideTemplate overrides it.
            XmlHelper.WriteElementBool(writer, "Hidden", current.Hidden);
            XmlHelper.WriteElementBool(writer, "IncludeRangeAndDuration", current.IncludeRangeAndDuration);
            var hotKey = current.HotKey ?? GetDefaultHotKey();
            // HotKey is left out when there is neither a stored key nor a default one.
            if (hotKey != null)
                writer.WriteElementString("HotKey", hotKey);
            writer.WriteStartElement("TemplateViews");
            // writing the chart
            writer.WriteStartElement("Chart");
            if (current.TemplateViews.ContainsKey(ViewType.Chart))
            {
                var chart = current.TemplateViews[ViewType.Chart] as Chart;
                if (chart != null)
                {
                    // BeforeSave runs on the stored chart right before it is written.
                    chart.BeforeSave();
                    chart.WriteXml(writer);
                }
            }
            writer.WriteEndElement();
            writer.WriteStartElement("HistoryGrid");
            if (current.TemplateViews.ContainsKey(ViewType.HistoryGrid))
                (current.TemplateViews[ViewType.HistoryGrid] as HistoryGrid)?.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement("IntelliScanGrid");
            if (current.TemplateViews.ContainsKey(ViewType.IntelliScanGrid))
                (current.TemplateViews[ViewType.IntelliScanGrid] as IntelliScanGrid)?.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();

        }
        #endregion
        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);
            // The copy starts with ID 0 but keeps the source's RefID, so Equals treats it as equal
            // to the source until RefID is changed.
            ID = 0;
            var uSource = source as Template;
            if (uSource != null)
                current = uSource.current;

            // The copied struct shares the source's dictionary. Replacing it and re-adding views
            // through ApplyFrom gives the copy its own cloned views, each stamped with its RefID
            // by AddTemplateView.
            current.TemplateViews = new TemplateViews();

            uSource.GetTemplateViews().ForEach(
                view => ApplyFrom(view));
        }

        public override bool Equals(object obj)
        {
            // Equality depends only on RefID, with name and views ignored; GetHashCode uses the
            // same key, so the two stay consistent for dictionaries and sets.
            var template = obj as Template;
            if (template == null) return false;
            if (template.RefID == RefID) return true;
            return false;
        }

        public override int GetHashCode()
        {
            return RefID.GetHashCode();
        }
        protected override void InitializeData()
        {
            base.InitializeData();
            current.TemplateViews = new TemplateViews();
            current.Name = string.Empty;
            current.Description = string.Empty;
            current.Flags = 0;
            current.RefID = Guid.Empty;
        }

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();
            var data = current;
            // Copies the dictionary so that views added or replaced later can be undone. The view
            // objects themselves are shared with the backup, so edits made inside a view are not
            // undone.
            data.TemplateViews = new TemplateViews(current.TemplateViews);
            backup = data;
        }

        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();
            backup = null;
        }

        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();
            // The cast throws InvalidOperationException when no backup exists.
            current = (MyData)backup;
            backup = null;
        }

        protected override void Validate()
        {
            base.Validate();
        }
        #region Property accessors
        /// <summary>
        /// gets/sets the value for Name
        /// </summary>
        public string Name
        {
            get { return current.Name.EmptyIfNull(); }
            set
            {
                SetAndNotifyAfter(ref current.Name, value.EmptyIfNull(), "Name");
            }
        }
        /// <summary>
        /// gets/sets the value for Description
        /// </summary>
        public string Description
        {
            get { return current.Description.EmptyIfNull(); }
            set
            {
                SetWithNotification(ref current.Description, value.EmptyIfNull(), "Description");
            }
        }
        public bool IncludeRangeAndDuration
        {
            get { return current.IncludeRangeAndDuration; }
            set
            {
                SetWithNotification(ref current.IncludeRangeAndDuration, value, "IncludeRangeAndDuration");
            }
        }

        public string HotKey
        {
            get { return current.HotKey; }
            set
            {
                SetWithNotification(ref current.HotKey, value, "HotKey");
            }
        }

        public int Flags
        {
            get { return current.Flags; }
            set
            {
                SetWithNotification(ref current.Flags, value, "Flags");
            }
        }
        public Guid RefID
        {
            get { return current.RefID; }
            set
            {
                // Each held view's TemplateRefID is updated between the Changing and Changed
                // notifications, so Changed listeners see the views already restamped.
                if (!value.Equals(RefID))
                {
                    NotifyPropertyChanging("RefID");
                    current.RefID = value;

                    foreach (var templateView in GetTemplateViews())
                        templateView.TemplateRefID = value;
                    NotifyPropertyChanged("RefID");
                }
            }
        }
        #endregion

        public override string ToString()
        {
            return current.Name;
        }

        public bool IsStandardTemplate
        {
            // Only a system template can be the Standard template, and the name is compared with
            // IsSame.
            get { return IsSystemTemplate && Name.IsSame("Standard"); }
        }
        public bool CanHideTemplate
        {
            get { return !IsStandardTemplate; }
        }

        public bool IsSystemTemplate
        {
            get;
            set;
        }

        public bool IsUserTemplate
        {
            get { return !IsSystemTemplate; }
        }

        public string SourcePath { get; set; }

        public bool IsVisible => !IsHidden;

        public bool IsHidden
        {
            // The Standard template always reads as not hidden, because CanHideTemplate is checked
            // on every read.
            get { return current.Hidden && CanHideTemplate; }
            set
            {
                SetWithNotification(ref current.Hidden, value, "IsHidden");
            }
        }

        protected override bool IncludeXmlVersion
        {
            get { return true; }
        }

        public bool AddTemplateView(ISerializableView templateView)
        {
            // Null returns false. An unsupported view type throws from GetViewType before any
            // notification is raised. Otherwise the view replaces any held view of the same type
            // and is stamped with this RefID.
            if (templateView == null) return false;
            var viewType = GetViewType(templateView);
            NotifyPropertyChanging("TemplateViews");
            templateView.TemplateRefID = RefID;
            current.TemplateViews[viewType] = templateView;
            NotifyPropertyChanged("TemplateViews");
            return true;
        }

        public ISerializableView GetTemplateViewFor(ViewType? viewType)
        {
            // Both a null type and a type with no stored view yield null.
            if (!viewType.HasValue) return null;
            ISerializableView templateView;
            current.TemplateViews.TryGetValue(viewType.Value, out templateView);
            return templateView;
        }

        public T GetTemplateView<T>() where T : ISerializableView
        {
            return (T)GetTemplateViewFor(GetViewType<T>());
        }

        public List<ISerializableView> GetTemplateViews()
        {
            // Returns a new list, so callers may change it without touching the dictionary, but
            // the views in it are the stored objects.
            return current.TemplateViews.Values.ToList();
        }

        /// <summary>
        /// Add a clone of the passed in view to this template
        /// </summary>
        /// <param name="view"></param>
        public void ApplyFrom(IView view)
        {
            var iCloneableView = view as ICloneableView;
            // Views that cannot clone themselves are ignored without error.
            if (iCloneableView == null) return;
            // The view's runtime type needs a public parameterless constructor. The new instance
            // is filled between BeginConstructing and EndConstructing.
            var templateView = (ISerializableView)Activator.CreateInstance(view.GetType());
            templateView.BeginConstructing();
            (iCloneableView as Chart).IfAssigned(chart => chart.BeforeSave());
            (iCloneableView as TimeSeriesView).IfAssigned(tsv => { tsv.IncludeRangeAndDuration = IncludeRangeAndDuration; });
            // Before this copy the source itself is changed: a Chart gets BeforeSave, and a
            // TimeSeriesView has its IncludeRangeAndDuration set to this template's value.
            iCloneableView.CopyTo(templateView);
            // With the flag off, the stored copy's Range and Duration are reset to None.
            if (!IncludeRangeAndDuration)
                ClearRangeAndDuration(templateView as TimeSeriesView);
            templateView.EndConstructing();
            AddTemplateView(templateView);
        }

        void ClearRangeAndDuration(TimeSeriesView templateView)
        {
            // Null arrives here for views that are not a TimeSeriesView, and nothing is changed.
            if (templateView == null) return;
            templateView.Range = BarRange.None;
            templateView.Duration = BarDuration.None;
        }

        /// <summary>
        /// apply this template to the passed in view - replacing everything
        /// </summary>
        /// <param name="view"></param>
        public void ApplyTo(View view)
        {
            // TemplateRefID is set first and stays set even when ApplyCopyTo then returns early,
            // for example for a dirty view.
            view.TemplateRefID = RefID;
            ApplyCopyTo(view);
        }

        /// <summary>
        /// Copy this template to the passed in View unless the view's dirty flag is set, meaning the user has made changes
        /// </summary>
        /// <param name="view"></param>
        public void ApplyCopyTo(View view)
        {
            // Dirty views keep the user's changes. A template still holding the RefID set by
            // InitializeData is not applied either.
            if (view.IsDirty) return;
            if (RefID == Guid.Empty) return;
            // Throws from GetViewType when the view is not a Chart, HistoryGrid or
            // IntelliScanGrid.
            var templateView = GetTemplateViewFor(view);
            // With no stored view of this type the target is left unchanged. Otherwise the stored
            // view's IncludeRangeAndDuration is synced to the template before CopyTo writes into
            // the target.
            if (templateView == null) return;
            (templateView as TimeSeriesView).IfAssigned(tsv => { tsv.IncludeRangeAndDuration = IncludeRangeAndDuration; });
            (templateView as ICloneableView).IfAssigned(iTv => iTv.CopyTo(view));
        }

        /// <summary>
        /// returns a clone of the 'new chart' portion of this template or null if no 'new chart'
        /// </summary>
        public Chart NewChart()
        {
            // Builds a fresh Chart, so callers never get the stored chart itself. The name is set
            // before CopyTo runs.
            var chart = this.GetTemplateView<Chart>();
            if (chart == null) return null;
            var newChart = new Chart();
            newChart.BeginConstructing();
            newChart.Name = "New Chart";
            chart.CopyTo(newChart);
            newChart.EndConstructing();
            return newChart;
        }

        /// <summary>
        /// returns a clone of the 'new history grid' portion of this template or null if no 'new history grid'
        /// </summary>
        public HistoryGrid NewHistoryGrid()
        {
            // Same steps as NewChart, for the stored history grid.
            var grid = this.GetTemplateView<HistoryGrid>();
            if (grid == null) return null;
            var newGrid = new HistoryGrid();
            newGrid.BeginConstructing();
            newGrid.Name = "New History Grid";
            grid.CopyTo(newGrid);
            newGrid.EndConstructing();
            return newGrid;
        }

        /// <summary>
        /// returns a clone of the 'new intelliscan grid' portion of this template or null if no 'new intelliscan grid'
        /// </summary>
        public IntelliScanGrid NewIntelliScanGrid()
        {
            // Same steps as NewChart, for the stored IntelliScan grid.
            var grid = this.GetTemplateView<IntelliScanGrid>();
            if (grid == null) return null;
            var newGrid = new IntelliScanGrid();
            newGrid.BeginConstructing();
            newGrid.Name = "New IntelliScan Grid";
            grid.CopyTo(newGrid);
            newGrid.EndConstructing();
            return newGrid;
        }
    }
}
