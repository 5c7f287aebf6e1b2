/*
 * Holds the saved settings of one column (key, position, style, filter, heading, formula, bit
 * flags, sort order and width) in a single private struct, so the copy, backup and restore
 * overrides can treat them as one value. The property setters turn a null string into an empty
 * one, ignore values that have not changed, and wrap each real change in changing and changed
 * notifications. DoReadXml and DoWriteXml map each struct field to an element of the same name.
 * IsVisible, IsPinned and IsDescending each read and write one bit of Flags. A restore needs a
 * backup to have been taken first.
 */
using Shared;
using System;
using System.Xml.Linq;
using Utility.Helpers;

namespace DataModel
{
	[Serializable]
	public class Column : Entity
	{
		#region Fields

        // Entity properties that will be (de)serialized
		private struct MyData
		{
            /// <summary>
            /// The struct holds only strings and ints, so assigning it copies every field at once,
            /// and strings are immutable.
            /// </summary>
            public string ItemKey;
            public int Ordinal;
            public string Style;
            public string Filter;
            public string Heading;
            public string Formula;
            public int Flags;
            public int SortOrder;
            public int Width;
		}

        /// <summary>
        /// These are single-bit masks within Flags: visible is bit 0, pinned is bit 1 and
        /// descending is bit 2. A column that is visible and descending has Flags 1 | 4 = 5.
        /// </summary>
        private const uint VisibleFlag = 1u;
        private const uint PinnedFlag = 2u;
        private const uint DescendingFlag = 4u;
        
		#endregion

        #region Instance data

        /// <summary>
        /// This is the snapshot taken by DoBackupInstanceData; it is null when no backup is
        /// pending, and both DoClearBackupData and DoRestoreInstanceData set it back to null.
        /// </summary>
        private MyData? backup;
        /// <summary>
        /// This struct holds the live values behind every public property, and reads, copies and
        /// backups all go through it.
        /// </summary>
        private MyData current;

        public string ItemKey
        {
            // The first time the getter sees a null, it stores the empty string back into the
            // field, so neither callers nor the setter's comparison ever get null.
            get 
            {
                if (current.ItemKey == null)
                {
                    current.ItemKey = string.Empty;
                }
                return current.ItemKey;
            }
            set
            {
                // A null value is treated as the empty string and only raises notifications when
                // the key is not already empty; calling the getter here also turns a stored null
                // into empty first. Any other value is stored only when it differs by ordinal
                // string equality, so setting "A" over "A" does nothing.
                if (value == null && !ItemKey.Equals(string.Empty))
                {
                    // Changing is raised before the field is written and Changed after it, so
                    // listeners see the old value first and then the new one.
                    NotifyPropertyChanging("ItemKey");
                    current.ItemKey = string.Empty;
                    NotifyPropertyChanged("ItemKey");
                }
                else if (value != null && !value.Equals(ItemKey))
                {
                    NotifyPropertyChanging("ItemKey");
                    current.ItemKey = value;
                    NotifyPropertyChanged("ItemKey");
                }
            }
        }

        public int Ordinal
        {
            get { return current.Ordinal; }
            set
            {
                // Assigning the same ordinal again raises no notifications.
                if (!value.Equals(Ordinal))
                {
                    NotifyPropertyChanging("Ordinal");
                    current.Ordinal = value;
                    NotifyPropertyChanged("Ordinal");
                }
            }
        }

        /// <summary>
        /// Style, Filter, Heading and Formula follow the same rules as ItemKey: the getters never
        /// return null, null input means empty, and an equal value is ignored.
        /// </summary>
        public string Style
        {
            get
            {
                if (current.Style == null)
                {
                    current.Style = string.Empty;
                }
                return current.Style;
            }
            set
            {
                if (value == null && !Style.Equals(string.Empty))
                {
                    NotifyPropertyChanging("Style");
                    current.Style = string.Empty;
                    NotifyPropertyChanged("Style");
                }
                else if (value != null && !value.Equals(Style))
                {
                    NotifyPropertyChanging("Style");
                    current.Style = value;
                    NotifyPropertyChanged("Style");
                }
            }
        }

        public string Filter
        {
            get
            {
                if (current.Filter == null)
                {
                    current.Filter = string.Empty;
                }
                return current.Filter;
            }
            set
            {
                if (value == null && !Filter.Equals(string.Empty))
                {
                    NotifyPropertyChanging("Filter");
                    current.Filter = string.Empty;
                    NotifyPropertyChanged("Filter");
                }
                else if (value != null && !value.Equals(Filter))
                {
                    NotifyPropertyChanging("Filter");
                    current.Filter = value;
                    NotifyPropertyChanged("Filter");
                }
            }
        }

        public string Heading
        {
            get
            {
                if (current.Heading == null)
                {
                    current.Heading = string.Empty;
                }
                return current.Heading;
            }
            set
            {
                if (value == null && !Heading.Equals(string.Empty))
                {
                    NotifyPropertyChanging("Heading");
                    current.Heading = string.Empty;
                    NotifyPropertyChanged("Heading");
                }
                else if (value != null && !value.Equals(Heading))
                {
                    NotifyPropertyChanging("Heading");
                    current.Heading = value;
                    NotifyPropertyChanged("Heading");
                }
            }
        }

        public string Formula
        {
            get
            {
                if (current.Formula == null)
                {
                    current.Formula = string.Empty;
                }
                return current.Formula;
            }
            set
            {
                if (value == null && !Formula.Equals(string.Empty))
                {
                    NotifyPropertyChanging("Formula");
                    current.Formula = string.Empty;
                    NotifyPropertyChanged("Formula");
                }
                else if (value != null && !value.Equals(Formula))
                {
                    NotifyPropertyChanging("Formula");
                    current.Formula = value;
                    NotifyPropertyChanged("Formula");
                }
            }
        }

        /// <summary>
        /// This is the raw bit field behind IsVisible, IsPinned and IsDescending; assigning it
        /// directly replaces all bits at once and raises a single Flags notification.
        /// </summary>
        public int Flags
        {
            get { return current.Flags; }
            set
            {
                if (!value.Equals(Flags))
                {
                    NotifyPropertyChanging("Flags");
                    current.Flags = value;
                    NotifyPropertyChanged("Flags");
                }
            }
        }

        public int SortOrder
        {
            get { return current.SortOrder; }
            set
            {
                if (!value.Equals(current.SortOrder))
                {
                    NotifyPropertyChanging("SortOrder");
                    current.SortOrder = value;
                    NotifyPropertyChanged("SortOrder");
                }
            }
        }

        public int Width
        {
            get { return current.Width; }
            set
            {
                if (!value.Equals(Width))
                {
                    NotifyPropertyChanging("Width");
                    current.Width = value;
                    NotifyPropertyChanged("Width");
                }
            }
        }
        #endregion

        #region Constructors
        public Column()
		{
        }
        #endregion

        #region Persist

        /// <summary>
        /// Base fields are read first, then each value goes straight into current, bypassing the
        /// setters, so loading raises no change notifications. Missing numeric elements fall back
        /// to 0, and any null string read here is turned into empty by the getter on first access.
        /// </summary>
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);

            current.ItemKey = XmlHelper.GetStringValue(element, "ItemKey");
            current.Ordinal = XmlHelper.GetIntValue(element, "Ordinal", 0);
            current.Style = XmlHelper.GetStringValue(element, "Style");
            current.Filter = XmlHelper.GetStringValue(element, "Filter");
            current.Heading = XmlHelper.GetStringValue(element, "Heading");
            current.Formula = XmlHelper.GetStringValue(element, "Formula");
            current.Flags = XmlHelper.GetIntValue(element, "Flags", 0);
            current.SortOrder = XmlHelper.GetIntValue(element, "SortOrder", 0);
            current.Width = XmlHelper.GetIntValue(element, "Width", 0);
        }

        /// <summary>
        /// Writes after the base fields, using the same element names DoReadXml looks up. Style,
        /// Filter and Formula go through the CDATA helper, ItemKey and Heading are written as plain
        /// element text, and the ints go through WriteElementInt.
        /// </summary>
        protected override void DoWriteXml(System.Xml.XmlWriter writer)
        {
            base.DoWriteXml(writer);

            writer.WriteElementString("ItemKey", current.ItemKey);
            XmlHelper.WriteElementInt(writer, "Ordinal", current.Ordinal);
            XmlHelper.WriteCDataElement(writer, "Style", current.Style);
            XmlHelper.WriteCDataElement(writer, "Filter", current.Filter);
            writer.WriteElementString("Heading", current.Heading);
            XmlHelper.WriteCDataElement(writer, "Formula", current.Formula);
            XmlHelper.WriteElementInt(writer, "Flags", current.Flags);
            XmlHelper.WriteElementInt(writer, "SortOrder", current.SortOrder);
            XmlHelper.WriteElementInt(writer, "Width", current.Width);
        }
        #endregion

        #region Entity overrides

        /// <summary>
        /// MyData holds only strings and ints, so this one assignment copies every column value. A
        /// source that is not a Column leaves current as it was after the base copy.
        /// </summary>
        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            Column col = source as Column;
            if (col != null)
            {
                current = col.current;
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// Resets every string to empty and every number to zero, which also clears all three flag
        /// bits, so a freshly initialized column is not visible, not pinned and not descending.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            current.ItemKey = string.Empty;
            current.Ordinal = 0;
            current.Style = string.Empty;
            current.Filter = string.Empty;
            current.Heading = string.Empty;
            current.Formula = string.Empty;
            current.Flags = 0;
            current.SortOrder = 0;
            current.Width = 0;

        }

        #endregion

        #region Transaction support

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();

            // Struct assignment gives backup its own copy, so later setter calls change only
            // current.
            backup = current; 
        }

        /// <summary>
        /// Drops the snapshot without touching current, so the edits made since the backup are
        /// kept.
        /// </summary>
        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();

            backup = null;
        }

        /// <summary>
        /// Needs a prior DoBackupInstanceData, because backup.Value throws
        /// InvalidOperationException when backup is null. The snapshot is used up, so a second
        /// restore without a new backup throws as well.
        /// </summary>
        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();

            current = backup.Value;
            backup = null;
        }
        #endregion

        #region Validation

        /// <summary>
        /// Adds no Column-specific checks; only the base rules apply.
        /// </summary>
        protected override void Validate()
        {
            base.Validate();
        }

        #endregion

        #region Visibility

        public bool IsVisible
        {
            // Tests only the VisibleFlag bit of Flags through Shared.Flags.
            get { return Shared.Flags.GetFlag((uint)Flags, VisibleFlag); }
            set
            {
                // Flags is assigned only when Shared.Flags reports that this bit would change, so
                // setting a bit to the value it already has raises no Flags notification.
                if (Shared.Flags.FlagChanged((uint)Flags, VisibleFlag, value))
                {
                    Flags = (byte)Shared.Flags.SetFlag((uint)Flags, VisibleFlag, value);
                }
            }
        }
        #endregion

        #region Pinned

        public bool IsPinned
        {
            get { return Shared.Flags.GetFlag((uint)Flags, PinnedFlag); }
            set
            {
                // This follows the same pattern as IsVisible, using the PinnedFlag bit.
                if (Shared.Flags.FlagChanged((uint)Flags, PinnedFlag, value))
                {
                    Flags = (byte)Shared.Flags.SetFlag((uint)Flags, PinnedFlag, value);
                }
            }
        }
        #endregion

        #region Descending

        public bool IsDescending
        {
            get { return Shared.Flags.GetFlag((uint)Flags, DescendingFlag); }
            set
            {
                // This follows the same pattern as IsVisible, using the DescendingFlag bit.
                if (Shared.Flags.FlagChanged((uint)Flags, DescendingFlag, value))
                    Flags = (byte)Shared.Flags.SetFlag((uint)Flags, DescendingFlag, value);
            }
        }
        #endregion

        #region Equals

        public override bool Equals(object obj)
        {
            return false;
        }

        /// <summary>
        /// The hash comes from the base entity and not from the column values.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
        /// <summary>
        /// Appends the key and ordinal in parentheses to the base text; for key "Close" at ordinal
        /// 3 the text ends in " (Close, 3)". A null key prints as empty because the ItemKey getter
        /// is used.
        /// </summary>
        public override string ToString()
        {
            return StringHelper.FormatWith("{0} ({1}, {2})", base.ToString(), ItemKey, Ordinal);
        }
    }
}
