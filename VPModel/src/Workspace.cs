/*
 * Holds one saved workspace: its name, a layout byte array, a startup flag, print margins and
 * orientation for the chart, daily report and history report, its views keyed by ordinal, its
 * indicator settings keyed by indicator id, and an optional scan. There are three ways to copy it,
 * and they share different amounts with the source. Clone shares the View objects but not the list
 * or the layout bytes. The static Copy shares every reference, including the Id. The copy
 * constructor gives the copy a new Id and name and rebuilds the views, the scan and the indicators
 * under the new workspace.
 */
namespace VPModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Summary description for Workspace.
    /// </summary>
    [DataContract]
    public class Workspace : UserDataEntity
    {
        #region Private members

        // Serialized
        private string name = null;

        /// <summary>
        /// Clone and CopyToNew copy this array, but Copy hands the same array to the destination.
        /// </summary>
        private byte[] layout = null;

        private bool startup = false;

        /// <summary>
        /// Chart margins start at 50 and the chart prints landscape. Both report groups below start
        /// at 100 and print portrait.
        /// </summary>
        private int chartBottom = 50;
        private int chartLeft = 50;
        private int chartRight = 50;
        private int chartTop = 50;
        private bool chartLandscape = true;

        private int dailyRptBottom = 100;
        private int dailyRptLeft = 100;
        private int dailyRptRight = 100;
        private int dailyRptTop = 100;
        private bool dailyRptLandscape = false;

        private int historyRptBottom = 100;
        private int historyRptLeft = 100;
        private int historyRptRight = 100;
        private int historyRptTop = 100;
        private bool historyRptLandscape = false;

        /// <summary>
        /// Views are keyed by their Ordinal. CopyToNew adds them with SortedList.Add, so two views
        /// with the same ordinal make it throw ArgumentException.
        /// </summary>
        private SortedList<int, View> views = new SortedList<int, View>();

        // Calculated and Not Serialized
        private bool loadedSuccessfully = true;

        /// <summary>
        /// Keyed by IntelliscanIndicatorId, so CopyToNew throws on two indicators with the same id.
        /// </summary>
        private Dictionary<Guid, WorkspaceISIndicator> workspaceISIndicators = new Dictionary<Guid, WorkspaceISIndicator>();
        private Scan scan;
        #endregion
        #region Construction

        /// <summary>
        /// Every new workspace gets a fresh Guid as its Id.
        /// </summary>
        public Workspace()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// Factory override that returns an empty workspace with its own new Id.
        /// </summary>
        public override Entity New()
        {
            return new Workspace();
        }

        /// <summary>
        /// The copy gets the given name instead of the source's. It keeps the default false for
        /// startup, because CopyToNew does not copy that field.
        /// </summary>
        public Workspace(Workspace workspace, string newName)
        {
            // The Id must be set before CopyToNew runs, because each copied indicator stores
            // parent.Id as its WorkspaceId at the moment it is built.
            this.Id = Guid.NewGuid();

            this.Name = newName;

            // The field initializers have already created the empty views list and indicator
            // dictionary that CopyToNew adds into.
            this.CopyToNew(workspace);
        }

        #endregion
        #region Members
        [DataMember]
        public override string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        
        [DataMember]
        public byte[] Layout
        {
            get { return this.layout; }
            set { this.layout = value; }
        }

        [DataMember]
        public bool Startup
        {
            get { return this.startup; }
            set { this.startup = value; }
        }


        #region Print Members

        [DataMember]
        public int ChartBottom
        {
            get { return this.chartBottom; }
            set { this.chartBottom = value; }
        }

        [DataMember]
        public int ChartLeft
        {
            get { return this.chartLeft; }
            set { this.chartLeft = value; }
        }

        [DataMember]
        public int ChartRight
        {
            get { return this.chartRight; }
            set { this.chartRight = value; }
        }

        [DataMember]
        public int ChartTop
        {
            get { return this.chartTop; }
            set { this.chartTop = value; }
        }

        [DataMember]
        public bool ChartLandscape
        {
            get { return this.chartLandscape; }
            set { this.chartLandscape = value; }
        }

        [DataMember]
        public int DailyRptBottom
        {
            get { return this.dailyRptBottom; }
            set { this.dailyRptBottom = value; }
        }

        [DataMember]
        public int DailyRptLeft
        {
            get { return this.dailyRptLeft; }
            set { this.dailyRptLeft = value; }
        }

        [DataMember]
        public int DailyRptRight
        {
            get { return this.dailyRptRight; }
            set { this.dailyRptRight = value; }
        }

        [DataMember]
        public int DailyRptTop
        {
            get { return this.dailyRptTop; }
            set { this.dailyRptTop = value; }
        }

        [DataMember]
        public bool DailyRptLandscape
        {
            get { return this.dailyRptLandscape; }
            set { this.dailyRptLandscape = value; }
        }

        [DataMember]
        public int HistoryRptBottom
        {
            get { return this.historyRptBottom; }
            set { this.historyRptBottom = value; }
        }

        [DataMember]
        public int HistoryRptLeft
        {
            get { return this.historyRptLeft; }
            set { this.historyRptLeft = value; }
        }

        [DataMember]
        public int HistoryRptRight
        {
            get { return this.historyRptRight; }
            set { this.historyRptRight = value; }
        }

        [DataMember]
        public int HistoryRptTop
        {
            get { return this.historyRptTop; }
            set { this.historyRptTop = value; }
        }

        [DataMember]
        public bool HistoryRptLandscape
        {
            get { return this.historyRptLandscape; }
            set { this.historyRptLandscape = value; }
        }

        #endregion

        #endregion
        #region Collections

        /// <summary>
        /// The setter replaces the whole list, and later copies use whatever list is set here.
        /// </summary>
        [DataMember]
        public SortedList<int, View> Views
        {
			get { return this.views; }
			set { this.views = value; }
        }

        #endregion
        #region Not Serialized

        /// <summary>
        /// Not serialized, so after loading it holds the initializer's true until something sets
        /// it.
        /// </summary>
        [IgnoreDataMember]
        public bool LoadedSuccessfully
        {
            get { return this.loadedSuccessfully; }
            set { this.loadedSuccessfully = value; }
        }


        #endregion
        #region Other Collections

        [DataMember]
        public Dictionary<Guid, WorkspaceISIndicator> WorkspaceISIndicators
        {
            get { return this.workspaceISIndicators; }
            set { this.workspaceISIndicators = value; }
        }
        /// <summary>
        /// May be null. CopyToNew only rebuilds a scan when the source has one.
        /// </summary>
        [DataMember]
        public Scan Scan
        {
            get { return this.scan; }
            set { this.scan = value; }
        }

        /// <summary>
        /// The workspace's tab list, made when the Intelliscan pane is saved (IntelliscanControl.Save); not stored.
        /// </summary>
        [IgnoreDataMember]
        public WSTabCollection WSTabs { get; set; }
        #endregion

        #region Clone
        /// <summary>
        /// Creates a shallow copy of the object.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public Workspace Clone()
        {
            // MemberwiseClone copies every field by reference, including the scan and the
            // indicator dictionary, so those stay shared with the original.
            Workspace clone = this.MemberwiseClone() as Workspace;
            // A new list with the same View objects. Adding or removing views in the clone leaves
            // the original alone, but edits to a View show up in both.
            clone.views = new SortedList<int, View>(this.views);
            // The bytes are copied so that changing the clone's layout does not alter the
            // original.
            clone.layout = this.layout != null ? this.layout.Clone() as byte[] : null;
            return clone;
        }
        #endregion
        #region Copy

        /// <summary>
        /// Copies all members of an instance
        /// </summary>
        /// <param name="source">The object to make a copy of.</param>
        /// <param name="dest"></param>
        public static void Copy(Workspace source, Workspace dest)
        {
            // Copy assigns references only. Afterwards dest has the same Id and uses the very same
            // views list, layout array, scan and indicator dictionary as source.
            dest.id = source.id;
            // Uses the Name property, not the field, so an override of Name in a subclass is
            // applied.
            dest.Name = source.Name;
            dest.views = source.views;
            dest.layout = source.layout;
            dest.startup = source.startup;

            dest.chartBottom = source.chartBottom;
            dest.chartLeft = source.chartLeft;
            dest.chartRight = source.chartRight;
            dest.chartTop = source.chartTop;
            dest.chartLandscape = source.chartLandscape;

            dest.dailyRptBottom = source.dailyRptBottom;
            dest.dailyRptLeft = source.dailyRptLeft;
            dest.dailyRptRight = source.dailyRptRight;
            dest.dailyRptTop = source.dailyRptTop;
            dest.dailyRptLandscape = source.dailyRptLandscape;

            dest.historyRptBottom = source.historyRptBottom;
            dest.historyRptLeft = source.historyRptLeft;
            dest.historyRptRight = source.historyRptRight;
            dest.historyRptTop = source.historyRptTop;
            dest.historyRptLandscape = source.historyRptLandscape;

            dest.scan = source.scan;

            dest.workspaceISIndicators = source.workspaceISIndicators;

            dest.loadedSuccessfully = source.loadedSuccessfully;
        }

        /// <summary>
        /// Copies all simple members of an instance, as well as the value (not reference) data members.
        /// </summary>
        /// <param name="source">The object to make a copy of.</param>
        private void CopyToNew(Workspace source)
        {
            // With no source layout, the copy's layout is left null.
            if (source.layout != null)
            {
                this.layout = source.layout.Clone() as byte[];
            }
            else
            {
                this.layout = null;
            }

            this.chartBottom = source.chartBottom;
            this.chartLeft = source.chartLeft;
            this.chartRight = source.chartRight;
            this.chartTop = source.chartTop;
            this.chartLandscape = source.chartLandscape;

            this.dailyRptBottom = source.dailyRptBottom;
            this.dailyRptLeft = source.dailyRptLeft;
            this.dailyRptRight = source.dailyRptRight;
            this.dailyRptTop = source.dailyRptTop;
            this.dailyRptLandscape = source.dailyRptLandscape;

            this.historyRptBottom = source.historyRptBottom;
            this.historyRptLeft = source.historyRptLeft;
            this.historyRptRight = source.historyRptRight;
            this.historyRptTop = source.historyRptTop;
            this.historyRptLandscape = source.historyRptLandscape;

            this.loadedSuccessfully = source.loadedSuccessfully;

            // Each View is rebuilt with this workspace passed as its parent. It is stored under
            // the new view's Ordinal, not the source key.
            foreach (View view in source.Views.Values)
            {
                View newview = new View(view, this);
                this.views.Add(newview.Ordinal, newview);
            }

            if (null != source.Scan)
            {
                // The scan is rebuilt with this workspace passed as its parent, so the copy does
                // not share the source's scan.
                this.scan = new Scan(source.Scan, this);
            }

            // The WorkspaceISIndicator copy constructor gives each indicator a new Id and this
            // workspace's Id. It copies ordinal, visibility, filter bytes, sort, pin and column
            // width. ListIndex and SendToScan are not copied, so they keep their defaults of -1
            // and false.
            foreach (WorkspaceISIndicator ws in source.WorkspaceISIndicators.Values)
            {
                WorkspaceISIndicator w = new WorkspaceISIndicator(ws, this);
                // The copy keeps the source's IntelliscanIndicatorId, so the new dictionary uses
                // the same keys as the source's.
                this.workspaceISIndicators.Add(w.IntelliscanIndicatorId, w);
            }
        }
        #endregion
    }

    /// <summary>
    /// A workspace's tab list (Workspace.WSTabs); nothing is read from it yet.
    /// </summary>
    public class WSTabCollection
    {
    }
}
