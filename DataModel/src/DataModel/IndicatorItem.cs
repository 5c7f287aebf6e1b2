/*
 * Holds one output item of an indicator, with all its saved fields kept together in a MyData
 * struct, so that backup, restore and copy are each a single struct assignment. Property setters
 * go through SetWithNotification. String properties turn null into empty on both get and set. The
 * Flags bit field decides the views the item is valid for, which the Is* properties test.
 * DoReadXml and DoWriteXml map each field to an element of the same name, after the base class has
 * handled its own part.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using Utility.Helpers;
namespace DataModel
{
    [Serializable]
    public class IndicatorItem : Entity
    {
        #region Data Records
        /// <summary>
        /// Holds only value types and strings, so assigning the struct copies a complete snapshot.
        /// Backup, restore and DoCopy rely on that.
        /// </summary>
        struct MyData
        {
            public Int64 IndicatorID;
            public float ConstantValue;
            public Shared.DisplayFactor Format;
            public string Name;
            public string EditAsType;
            public string Abbreviation;
            public string Heading;
            public Int64 Flags;
            public Int32 SeriesIndex;
            public string Label;
            public Int64 Ordinal;
        }
        #endregion

        #region Members
        /// <summary>
        /// Null until DoBackupInstanceData runs. It is set back to null by DoClearBackupData and by
        /// DoRestoreInstanceData.
        /// </summary>
        private MyData? backup;
        private MyData current;
        #endregion

        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="IndicatorItem"/> class.
        /// </summary>
        public IndicatorItem()
        {
        }
        
        /// <summary>
        /// Copies every field through the source's public getters, so null strings in the source
        /// arrive here as empty strings. IndicatorCopyId lives outside MyData, so it is copied here
        /// but never by DoCopy, backup or XML.
        /// </summary>
        public IndicatorItem(IndicatorItem indicatorItem)
            : base(indicatorItem)
        {
            current.IndicatorID = indicatorItem.IndicatorId;
            current.ConstantValue = indicatorItem.ConstantValue;
            current.Format = indicatorItem.Format;
            current.Name = indicatorItem.Name;
            current.EditAsType = indicatorItem.EditAsType;
            current.Abbreviation = indicatorItem.Abbreviation;
            current.Heading = indicatorItem.Heading;
            current.Flags = indicatorItem.Flags;
            current.SeriesIndex = indicatorItem.SeriesIndex;
            current.Label = indicatorItem.Label;
            current.Ordinal = indicatorItem.Ordinal;

            IndicatorCopyId = indicatorItem.IndicatorCopyId;
        }
        #endregion

        #region Public Properties
        
        public Int64 IndicatorId
        {
            get { return current.IndicatorID; }            
            set { SetWithNotification(ref current.IndicatorID, value); }
        }
        
        /// <summary>
        /// Kept outside MyData, so it raises no change notification and is skipped by backup,
        /// restore, DoCopy and XML.
        /// </summary>
        public string IndicatorCopyId { get; set; }
        
        public float ConstantValue
        {
            get { return current.ConstantValue; }            
            set { SetWithNotification(ref current.ConstantValue, value); }
        }
        
        public Shared.DisplayFactor Format
        {
            get { return current.Format; }            
            set { SetWithNotification(ref current.Format, value); }
        }
        
        /// <summary>
        /// Both getter and setter map null to empty, so reading never returns null and a null
        /// assignment is stored as empty. The same holds for the other string properties below.
        /// </summary>
        public string Name
        {
            get { return current.Name.EmptyIfNull(); }            
            set { SetWithNotification(ref current.Name, value.EmptyIfNull()); }
        }
        
        public string EditAsType
        {
            get { return current.EditAsType.EmptyIfNull(); }            
            set { SetWithNotification(ref current.EditAsType, value.EmptyIfNull()); }
        }
        
        public string Abbreviation
        {
            get { return current.Abbreviation.EmptyIfNull(); }            
            set { SetWithNotification(ref current.Abbreviation, value.EmptyIfNull()); }
        }
        
        public string Heading
        {
            get { return current.Heading.EmptyIfNull(); }            
            set { SetWithNotification(ref current.Heading, value.EmptyIfNull()); }
        }
        
        public Int64 Flags
        {
            get { return current.Flags; }            
            set { SetWithNotification(ref current.Flags, value); }
        }
        
        public int SeriesIndex
        {
            get { return current.SeriesIndex; }            
            set { SetWithNotification(ref current.SeriesIndex, value); }
        }
        
        public string Label
        {
            get { return current.Label.EmptyIfNull(); }            
            set { SetWithNotification(ref current.Label, value.EmptyIfNull()); }
        }
        
        public Int64 Ordinal
        {
            get { return current.Ordinal; }            
            set { SetWithNotification(ref current.Ordinal, value); }
        }

        #region FlagPropertys

        public bool IsChart { get { return IsValidFor(Shared.ItemView.Chart); } }

        public bool IsHistoryGrid { get { return IsValidFor(Shared.ItemView.HistoryGrid); } }

        public bool IsIntelliscan { get { return IsValidFor(Shared.ItemView.IntelliScanCriteriaGrid); } }        

        /// <summary>
        /// Tests the bit for view in Flags. Only the low 32 bits take part, because HasFlag casts
        /// Flags to uint before the test.
        /// </summary>
        public bool IsValidFor(Shared.ItemView view)
        {
            return HasFlag(view);
        }


        public bool IsFixedColumn { get { return HasFlag(Shared.ItemView.Column); } }

        private bool HasFlag(Shared.ItemView view)
        {
            return Shared.Flags.GetFlag((uint)Flags, (uint)view);
        }
        #endregion                

        /// <summary>
        /// Kept outside MyData, so it is not saved, copied or backed up.
        /// </summary>
        public object Tag { get; set; }

        #endregion

        #region Entity Implementation

        /// <summary>
        /// Reads straight into current and bypasses the setters, so loading raises no change
        /// notifications. A missing ConstantValue reads as 0. Flags is read with GetIntValue and
        /// widened to Int64.
        /// </summary>
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);
            current.IndicatorID = XmlHelper.GetLongValue(element, "IndicatorId");
            current.ConstantValue = XmlHelper.GetFloatValue(element, "ConstantValue", 0);
            current.Format = XmlHelper.GetEnumValue<Shared.DisplayFactor>(element, "Format");
            current.Name = XmlHelper.GetStringValue(element, "Name");
            current.EditAsType = XmlHelper.GetStringValue(element, "EditAsType");
            current.Abbreviation = XmlHelper.GetStringValue(element, "Abbreviation");
            current.Heading = XmlHelper.GetStringValue(element, "Heading");
            current.Flags = XmlHelper.GetIntValue(element, "Flags");
            current.SeriesIndex = XmlHelper.GetIntValue(element, "SeriesIndex");
            current.Label = XmlHelper.GetStringValue(element, "Label");
            current.Ordinal = XmlHelper.GetLongValue(element, "Ordinal");            
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            writer.WriteElementLong("IndicatorId", current.IndicatorID);
            writer.WriteElementFloat("ConstantValue", current.ConstantValue);
            writer.WriteElementString("Format", current.Format.ToString());
            writer.WriteElementString("Name", current.Name);
            writer.WriteElementString("EditAsType", current.EditAsType);
            writer.WriteElementString("Abbreviation", current.Abbreviation);
            // Only the text before the first tab is saved. A Heading of "Close\tMA" is written as
            // "Close", so after a reload the part after the tab is gone.
            writer.WriteElementString("Heading", current.Heading.Split('\t')[0]);
            writer.WriteElementLong("Flags", current.Flags);
            writer.WriteElementInt("SeriesIndex", current.SeriesIndex);
            writer.WriteElementString("Label", current.Label);
            writer.WriteElementLong("Ordinal", current.Ordinal);
        }

        /// <summary>
        /// When source is also an IndicatorItem, every field is replaced by one struct assignment.
        /// Any other Entity gets only the base copy.
        /// </summary>
        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);
            var sourceEntity = source as IndicatorItem;
            if (sourceEntity != null)
            {
                current = sourceEntity.current;
            }
        }

        /// <summary>
        /// Strings are reset to empty rather than null, so the direct field reads in DoWriteXml,
        /// such as current.Heading.Split, have a string to work on.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            current.IndicatorID = 0;
            current.ConstantValue = 0;
            current.Format = (Shared.DisplayFactor)0;
            current.Name = string.Empty;
            current.EditAsType = string.Empty;
            current.Abbreviation = string.Empty;
            current.Heading = string.Empty;
            current.Flags = 0;
            current.SeriesIndex = 0;
            current.Label = string.Empty;
            current.Ordinal = 0;            
        }

        /// <summary>
        /// Stores a snapshot of current. A later DoRestoreInstanceData returns the item to it.
        /// </summary>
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
        /// is null. The backup is dropped after use, so a second restore without a new backup
        /// throws.
        /// </summary>
        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();
            current = backup.Value;
            backup = null;
        }

        protected override void Validate() { base.Validate(); }
        #endregion        
    }
}
