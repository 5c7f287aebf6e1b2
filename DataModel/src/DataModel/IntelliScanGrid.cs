/*
 * Defines one scan grid, a TimePointGridView with a name, plus an empty row view type for it. The
 * name sits in a MyData struct that takes part in XML, backup, restore and copy after the base
 * grid has done its share. CopyTo pushes this grid's settings onto another IntelliScanGrid and
 * rebuilds that grid's columns and indicators from new objects, including each indicator's items
 * and parameters. The market, symbol and filter lists are plain fields or auto-properties outside
 * MyData, so backup, copy and XML leave them alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Utility;
using Utility.Helpers;

namespace DataModel
{
    /// <summary>
    /// Adds nothing to TimePointGridRowView beyond a distinct type.
    /// </summary>
    [Serializable]
    public class IntelliScanGridRowView : TimePointGridRowView
    {
        #region CTOR

        /// <summary>
        ///   Initializes a new instance of the <see cref = "IntelliScanGridRowView" /> class.
        /// </summary>
        public IntelliScanGridRowView()
        {
        }

        #endregion

    }


    [Serializable]
    public class IntelliScanGrid : TimePointGridView, IIntelliScanGridTemplateView
    {
        #region Data Records
        /// <summary>
        /// Holds only the grid name. Everything else is kept by the base grid.
        /// </summary>
        struct MyData
        {
            public string Name { get; set; }
        }
        #endregion

        #region Private Members
        private MyData? backup;
        private MyData current;
        #endregion

        #region CTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="IntelliScanGrid"/> class.
        /// </summary>
        public IntelliScanGrid()
        {
        }
        #endregion

        #region Entity Implementation

        protected override void DoReadXml(XElement element)
        {
            // The base grid reads its own elements first, then the name is read into current
            // without notifications.
            base.DoReadXml(element);   
            current.Name = XmlHelper.GetStringValue(element, "Name");
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            writer.WriteElementString("Name", current.Name);
        }

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);
            // A source of another Entity type gets only the base copy.
            var sourceEntity = source as IntelliScanGrid;
            if (sourceEntity != null)
            {
                current = sourceEntity.current;
            }
        }

        /// <summary>
        /// Copies the settings to the given view. THis id done as a shallow copy
        /// </summary>
        /// <param name="view">The view.</param>
        public void CopyTo(IView view)
        {
            // Does nothing unless view is an IntelliScanGrid. ID and Name are not set here.
            // Updated takes the current local time instead of the source's value. The target's
            // existing columns and indicators are cleared and rebuilt from this grid.
            if (view is IntelliScanGrid)
            {
                //Copy the properties (We can not set the id or workspace because this bastard is readonly)
                view.Duration = Duration;
                view.Flags = Flags;                
                view.Periods = Periods;
                view.TemplateUpdated = TemplateUpdated;
                ((IDomainEntity)view).Updated = DateTime.Now;
                (view as IntelliScanGrid).ShowFilter = ShowFilter;

                CloneColumns(view as IntelliScanGrid);
                CloneIndicators(view as IntelliScanGrid);
            }
        }

        protected override void InitializeData()
        {
            base.InitializeData();            
            current.Name = string.Empty;
        }

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();
            backup = current;
        }

        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();
            backup = null;
        }

        /// <summary>
        /// Needs a prior backup, because backup.Value throws InvalidOperationException when backup
        /// is null. The backup is cleared afterwards.
        /// </summary>
        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();
            // ReSharper disable once PossibleInvalidOperationException
            current = backup.Value;
            backup = null;
        }
        protected override void Validate() { base.Validate(); }
        #endregion

        #region Properties

        public string Name
        {
            get
            {
                if (current.Name == null)
                    current.Name = String.Empty;

                return current.Name;
            }

            set
            {
                // The comparison runs against the raw field, so the event pair fires whenever
                // value differs from the stored string. Null is stored as empty.
                if (value != current.Name)
                {
                    NotifyPropertyChanging("Name");
                    current.Name = value ?? String.Empty;
                    NotifyPropertyChanged("Name");
                }

            }
        }

      
        /// <summary>
        /// Created once with the grid and never replaced, since only a getter exposes it. Callers
        /// change its contents in place.
        /// </summary>
        private List<ComplexMarket> complexMarkets = new List<ComplexMarket>();
        public List<ComplexMarket> ComplexMarkets { get { return complexMarkets; } }

        #endregion

        #region Clone helpers

        /// <summary>
        /// Clones the columns. THis is a shallow copy
        /// </summary>
        /// <param name="to">To.</param>
        private void CloneColumns(IGridView to)
        {
            // The target's columns are cleared first. Each copy is built between BeginConstructing
            // and EndConstructing and is stamped with the current time in Updated, rather than the
            // source's time.
            to.ClearColumns();
            foreach (var column in GetColumns())
            {
                var newCol = new Column();
                newCol.BeginConstructing();
                newCol.Filter = column.Filter;
                newCol.Flags = column.Flags;
                newCol.Formula = column.Formula;
                newCol.Heading = column.Heading;
                newCol.ItemKey = column.ItemKey;
                newCol.Ordinal = column.Ordinal;
                newCol.SortOrder = column.SortOrder;
                newCol.Style = column.Style;
                newCol.Updated = DateTime.Now;
                newCol.Width = column.Width;
                newCol.EndConstructing();
                to.AddColumn(newCol);
            }

        }

        /// <summary>
        /// Clones the indicators. THis is a deep copy
        /// </summary>
        /// <param name="view">The view.</param>
        private void CloneIndicators(IntelliScanGrid view)
        {
            // Each indicator is rebuilt as a new object that keeps the source's ID, CopyId and
            // Updated. Its items and parameters are cloned before EndConstructing, so they are in
            // place when construction ends.
            view.ClearIndicators();
            foreach (var i in GetIndicators())
            {
                var newInd = new Indicator();
                newInd.BeginConstructing();
                newInd.ID = i.ID;
                newInd.Abbreviation = i.Abbreviation;
                newInd.CopyId = i.CopyId;
                newInd.Axis = i.Axis;
                newInd.Description = i.Description;
                newInd.Duration = i.Duration;
                newInd.Flags = i.Flags;
                newInd.Formula = i.Formula;
                newInd.GroupOrdinal = i.GroupOrdinal;
                newInd.GroupType = i.GroupType;
                newInd.LookbackPeriods = i.LookbackPeriods;
                newInd.Name = i.Name;
                newInd.Region = i.Region;
                newInd.Updated = i.Updated;
                CloneIndicatorItems(i, newInd);
                CloneIndicatorParameters(i, newInd);
                newInd.EndConstructing();
                view.AddIndicator(newInd);
            }
        }

        /// <summary>
        /// Clones the indicator items.
        /// </summary>
        /// <param name="from">The indicator.</param>
        /// <param name="to">To.</param>
        private void CloneIndicatorItems(Indicator from, Indicator to)
        {
            // Every MyData field of each item, plus ID and Updated, is set through its public
            // setter. IndicatorCopyId and Tag are not set.
            to.ClearIndicatorItems();
            foreach (var item in from.GetIndicatorItems())
            {
                var newItem = new IndicatorItem();
                newItem.BeginConstructing();
                newItem.Abbreviation = item.Abbreviation;
                newItem.ConstantValue = item.ConstantValue;
                newItem.EditAsType = item.EditAsType;
                newItem.Flags = item.Flags;
                newItem.Format = item.Format;
                newItem.Heading = item.Heading;
                newItem.ID = item.ID;
                newItem.IndicatorId = item.IndicatorId;
                newItem.Label = item.Label;
                newItem.Name = item.Name;
                newItem.Ordinal = item.Ordinal;
                newItem.SeriesIndex = item.SeriesIndex;
                newItem.Updated = item.Updated;
                newItem.EndConstructing();
                to.AddIndicatorItem(newItem);
            }
        }

        /// <summary>
        /// Clones the indicator parameters.
        /// </summary>
        /// <param name="from">The indicator.</param>
        /// <param name="to">To.</param>
        private void CloneIndicatorParameters(Indicator from, Indicator to)
        {
            // The target's parameters are cleared first. Each source parameter is rebuilt as a new
            // object between BeginConstructing and EndConstructing.
            to.ClearIndicatorParameters();
            foreach (var ip in from.GetIndicatorParameters())
            {
                var newIP = new IndicatorParameter();
                newIP.BeginConstructing();
                newIP.ID = ip.ID;
                newIP.IndicatorId = ip.IndicatorId;
                newIP.Name = ip.Name;
                newIP.ParameterValue = ip.ParameterValue;
                newIP.Updated = ip.Updated;
                newIP.EndConstructing();
                to.AddIndicatorParameter(newIP);
            }
        }
        #endregion

        /// <summary>
        /// UnlicensedMarkets, InvalidSymbols and RecordFilter start as null; nothing in this class
        /// assigns them.
        /// </summary>
        public List<ComplexMarket> UnlicensedMarkets { get;  set; }

        public List<Symbol> InvalidSymbols { get; set; }

        public GridFilterData RecordFilter { get; set; }
    }
}
