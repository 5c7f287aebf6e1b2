/*
 * Holds a workspace of scan grids: a layout string and a list of IntelliScanGrid objects, kept in
 * a MyData struct for backup, restore and copy. Grids added through SetScans or AddScan get an ID
 * one above the highest ID in the list, while grids loaded from XML keep their stored IDs. Every
 * change to the list is wrapped in Scans change-notification events. Saving writes the layout as
 * CDATA and then a Scans element with one IntelliScanGrid element per grid, which is the same
 * shape DoReadXml walks when loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Utility.Helpers;

namespace DataModel
{
    [Serializable]
    public class IntelliScan : Entity
    {
        #region Data Records
        /// <summary>
        /// Scans is a reference, so assigning the struct copies the reference and not the grids.
        /// DoCopy and DoBackupInstanceData therefore give the copy its own list holding the same
        /// grids.
        /// </summary>
        struct MyData
        {
            public string WorkspaceLayout { get; set; }
            public List<IntelliScanGrid> Scans { get; set; }
        }
        #endregion

        #region Members
        private MyData? backup;
        private MyData current;
        #endregion
        #region CTOR
        /// <summary>
        /// Initializes a new instance of the <see cref="IntelliScan"/> class.
        /// </summary>
        public IntelliScan()
        {
        }


        #endregion

        #region Entity Implementation

        /// <summary>
        /// Appends each grid to the existing Scans list, so the list must already exist. IDs come
        /// from the XML; SetId is not called here.
        /// </summary>
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);
            current.WorkspaceLayout = XmlHelper.GetStringValue(element, "WorkspaceLayout");
            XmlHelper.ForEachItem(element, "Scans", "IntelliScanGrid", item =>
            {
                var grid = new IntelliScanGrid();
                grid.ReadXml(item, this);
                current.Scans.Add(grid);
            });
        }

        /// <summary>
        /// Each grid gets its own IntelliScanGrid wrapper element and writes its content inside it.
        /// This matches the element names that DoReadXml passes to ForEachItem.
        /// </summary>
        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            writer.WriteCDataElement("WorkspaceLayout", current.WorkspaceLayout);
            writer.WriteStartElement("Scans");
            foreach (var view in current.Scans)
            {
                writer.WriteStartElement("IntelliScanGrid");
                view.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);
            var sourceEntity = source as IntelliScan;
            if (sourceEntity != null)
            {
                current = sourceEntity.current;
                current.Scans = new List<IntelliScanGrid>(sourceEntity.current.Scans);
            }
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            current.WorkspaceLayout = string.Empty;
            // Creates the list that DoReadXml, AddScan and the other scan methods add to.
            current.Scans = new List<IntelliScanGrid>();
        }

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();
            var data = current;
            data.Scans = new List<IntelliScanGrid>(current.Scans);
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
            // ReSharper disable once PossibleInvalidOperationException
            current = backup.Value;
            backup = null;
        }

        protected override void Validate()
        {
            base.Validate();
            ValidateCollection("IntelliScanGridView", current.Scans);
        }
        #endregion

        #region Shared Properties

        public int ScanCount { get { return current.Scans.Count; } }

        public string WorkspaceLayout
        {
            get
            {
                // Never returns null: the getter writes empty into the field if it finds null.
                if (current.WorkspaceLayout == null)
                    current.WorkspaceLayout = string.Empty;

                return current.WorkspaceLayout;
            }

            set
            {
                // Null is stored as empty and raises events only when the layout is not already
                // empty. Any other value raises events only when it differs.
                if (value == null && !WorkspaceLayout.Equals(string.Empty))
                {
                    NotifyPropertyChanging("WorkspaceLayout");
                    current.WorkspaceLayout = string.Empty;
                    NotifyPropertyChanged("WorkspaceLayout");
                }
                else if (value != null && !value.Equals(WorkspaceLayout))
                {

                    NotifyPropertyChanging("WorkspaceLayout");
                    current.WorkspaceLayout = value;
                    NotifyPropertyChanged("WorkspaceLayout");
                }
            }
        }

        protected override bool IncludeXmlVersion { get { return true; } }

        /// <summary>
        /// will contain scans that do not contain any valid data
        /// used for presenting messages to the user
        /// </summary>
        public List<IntelliScanGrid> InvalidScans { get; set; }

        #endregion

        #region Scans methods

        /// <summary>
        /// Gets the scans.
        /// </summary>
        /// <returns></returns>
        public List<IntelliScanGrid> GetScans()
        {
            // Returns the live list, not a copy. Changes made through it raise no notifications
            // and skip SetId.
            return current.Scans;
        }

        /// <summary>
        /// Returns the scan by id
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public IntelliScanGrid GetScan(long id)
        {
            // Linear search that returns the first grid with a matching ID, or null when none
            // matches.
            foreach (var s in current.Scans)
            {
                if (s.ID == id) return s;
            }

            return null;
        }


        /// <summary>
        /// Sets the Scan collection
        /// </summary>
        /// <param name="scans">The scans.</param>
        public void SetScans(List<IntelliScanGrid> scans)
        {
            // Replaces the list with a new one and gives every incoming grid a fresh ID,
            // overwriting any ID it had. Because each grid is added right after it gets its ID,
            // the IDs run consecutively: the second grid gets the first grid's ID plus 1, and so
            // on. The scans argument must not be null.
            NotifyPropertyChanging("Scans");
            current.Scans = new List<IntelliScanGrid>();
            foreach (var s in scans)
            {
                SetId(s);
                current.Scans.Add(s);
            }
            NotifyPropertyChanged("Scans");
        }

        /// <summary>
        /// Adds the scan.
        /// </summary>
        /// <param name="scan">The scan.</param>
        public void AddScan(IntelliScanGrid scan)
        {
            // The ID is assigned before the changing event, so handlers already see the new ID.
            SetId(scan);
            NotifyPropertyChanging("Scans");
            current.Scans.Add(scan);
            NotifyPropertyChanged("Scans");
        }


        /// <summary>
        /// Removes the scan.
        /// </summary>
        /// <param name="scan">The scan.</param>
        /// <returns></returns>
        public bool RemoveScan(IntelliScanGrid scan)
        {
            // Returns false and raises no events when scan is null or not in the list.
            if (HasScan(scan))
            {
                NotifyPropertyChanging("Scans");
                current.Scans.Remove(scan);
                NotifyPropertyChanged("Scans");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines if the scans collection contains the scan
        /// </summary>
        /// <param name="scan">The scan.</param>
        /// <returns>
        /// 	<c>true</c> if [has scan] [the specified scan]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasScan(IntelliScanGrid scan)
        {
            // List.Contains compares with the grids' Equals.
            return scan != null && current.Scans.Contains(scan);
        }

        /// <summary>
        /// Clears the scans.
        /// </summary>
        /// <returns></returns>
        public bool ClearScans()
        {

            // Events fire only when there is something to clear.
            if (current.Scans.Count > 0)
            {
                NotifyPropertyChanging("Scans");
                current.Scans.Clear();
                NotifyPropertyChanged("Scans");
                return true;
            }

            return false;
        }

        /// <summary>
        /// A static lock object, shared by every IntelliScan instance.
        /// </summary>
        private static readonly object iDsync = new object();

        /// <summary>
        /// Thread safe Id generation
        /// </summary>
        /// <returns></returns>
        private long GetNextScanId()
        {
            lock (iDsync)
            {
                // One above the highest current ID: with grids of ID 3 and 7, the next ID is 8. If
                // the grid with ID 7 is then removed, the highest is 3 and the next new grid gets
                // 4.
                return current.Scans.MaxOrDefault(s => s.ID) + 1;
            }
        }

        /// <summary>
        /// Sets the id.
        /// </summary>
        /// <param name="scan">The scan.</param>
        private void SetId(IntelliScanGrid scan)
        {
            scan.ID = GetNextScanId();
        }

        /// <summary>
        /// Used when delete an indicator, we need to see if it exist in this scan
        /// And if it does then we remove it and its columns
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="indicator"></param>
        public void RemoveIndicatorFromGrid(IntelliScanGrid grid, Indicator indicator)
        {
            // ToList takes a snapshot of the matching columns first, so removing columns does not
            // alter the sequence being enumerated. The columns go first, then the indicator
            // itself.
            foreach (Column c in grid.GetColumns().Where(x => IndicatorAbbreviationsHelper.BelongsTo(x, indicator)).ToList())
                grid.RemoveColumn(c);

            grid.RemoveIndicator(indicator);
        }

        #endregion
    }
}
