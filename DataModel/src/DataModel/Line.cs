/*
 * Holds one line entity's four stored values (ChartId, Style, Flags, ItemKey) in a private struct
 * and exposes them as change-notifying properties. The overridden Entity hooks work on that
 * struct: InitializeData sets defaults, DoReadXml and DoWriteXml move the values to and from XML
 * under the same element names, DoCopy takes another Line's values, and the backup hooks snapshot
 * and restore them. Because the struct is a value type, one assignment copies or restores all four
 * fields together. IsVisible reads and writes one bit inside Flags.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Shared;
using Utility.Helpers;

namespace DataModel
{
    /// <summary>
    /// Business entity Line
    /// </summary>
    [System.Serializable]
    public class Line : Entity
    {
        /// <summary>
        /// Every stored value lives in this one struct, so backup, restore and copy are each a
        /// single value assignment rather than per-field code.
        /// </summary>
        private struct MyData
        {
            #region Properties

            public long ChartId
            {
                get; set;
            }

            public string Style
            {
                get; set;
            }

            public int Flags
            {
                get; set;
            }

            public string ItemKey
            {
                get; set;
            }

            #endregion
        }

        /// <summary>
        /// Null means no snapshot is held; DoBackupInstanceData fills it, and DoRestoreInstanceData
        /// and DoClearBackupData empty it again.
        /// </summary>
        private MyData? backup;
        private MyData current;

        public Line() { }

        #region XML serialization and deserialization

        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);

            // Each value is read under the same element name that DoWriteXml writes, so a rename
            // has to be made in both methods.
            current.ChartId = XmlHelper.GetLongValue(element, "ChartId");
            current.Style = XmlHelper.GetStringValue(element, "Style");
            current.Flags = XmlHelper.GetIntValue(element, "Flags");
            current.ItemKey = XmlHelper.GetStringValue(element, "ItemKey");
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);

            XmlHelper.WriteElementLong(writer, "ChartId", current.ChartId);
            // Style is written as a CDATA section, while ItemKey goes through the plain
            // WriteElementString call.
            XmlHelper.WriteCDataElement(writer, "Style", current.Style);
            XmlHelper.WriteElementInt(writer, "Flags", current.Flags);
            writer.WriteElementString("ItemKey", current.ItemKey);
        }

        #endregion

        #region Overrides

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            //Copy all content into this entity
            Line entity = source as Line;
            if (entity != null)
            {
                // Assigning the struct copies all four values at once; if source is not a Line,
                // only the base part has been copied.
                current = entity.current;
            }
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            current.ChartId = 0;
            current.Style = string.Empty; 
            current.Flags = 0; 
            // ItemKey starts as null rather than empty, which is the case Validate reports;
            // reading the ItemKey property replaces that null with an empty string without raising
            // any change event.
            current.ItemKey = null;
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

        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();
            // Requires a snapshot taken by DoBackupInstanceData and not yet cleared; with backup
            // null, Value throws InvalidOperationException. Clearing it afterwards makes each
            // snapshot usable once.
            current = backup.Value;
            backup = null;
        }

        protected override void Validate()
        {
            base.Validate();

            // Checks the raw field: once the ItemKey getter has run, null has already become an
            // empty string and this check no longer fires.
            if (current.ItemKey == null)
                NotifyErrorsChanged("ItemKey", "Cannot be null!"); // Notify subscribed controls that ItemKey property has errors. 
        }

        #endregion
        #region MVVM Notifiable Properties

        public long ChartId
        {
            get { return current.ChartId; }
            set
            {
                // Events are raised only when the value differs, Changing before the write and
                // Changed after it.
                if (value != current.ChartId)
                {
                    NotifyPropertyChanging("ChartId");
                    current.ChartId = value;
                    NotifyPropertyChanged("ChartId");
                }
            }
        }

        public string Style
        {
            // Null is normalized to empty lazily on read, so this getter never returns null.
            get { if (current.Style == null) current.Style = string.Empty; return current.Style; }
            set
            {
                // A null value is stored as empty: if Style is "a", setting null stores "" and
                // raises both events; setting null again finds Style already empty and does
                // nothing.
                if (value == null && !Style.Equals(string.Empty))
                    {
                        NotifyPropertyChanging("Style"); 
                        current.Style = string.Empty; 
                        NotifyPropertyChanged("Style");
                    }
                else
                {
                    // Compared against the normalized current text, so assigning the same string
                    // twice raises events only once.
                    if (value != null && !value.Equals(Style))
                    {
                        NotifyPropertyChanging("Style"); 
                        current.Style = value; 
                        NotifyPropertyChanged("Style");
                    }
                }
            }
        }

        public int Flags
        {
            get { return current.Flags; }
            set
            {
                if (value != current.Flags)
                {
                    NotifyPropertyChanging("Flags");
                    current.Flags = value;
                    NotifyPropertyChanged("Flags");
                }
            }
        }

        public string ItemKey
        {
            // Same lazy null-to-empty normalization as Style.
            get { if (current.ItemKey == null) current.ItemKey = string.Empty; return current.ItemKey; }
            set 
            { 
                // Same rules as the Style setter: null becomes empty, and events fire only when
                // the stored text actually changes.
                if (value == null && !ItemKey.Equals(string.Empty))
                {
                    NotifyPropertyChanging("ItemKey"); 
                    current.ItemKey = string.Empty; 
                    NotifyPropertyChanged("ItemKey");
                }
                else
                {
                    if (value != null && !value.Equals(ItemKey))
                    {
                        NotifyPropertyChanging("ItemKey"); 
                        current.ItemKey = value; 
                        NotifyPropertyChanged("ItemKey");
                    }
                }
            }
        }

        #endregion
        #region Flags

        /// <summary>
        /// Flag to determinate of the Line is shown or not
        /// </summary>
        public bool IsVisible
        {
            get { return Shared.Flags.GetFlag((uint)Flags, (uint)LineFlags.IsVisible); }
            // The write happens only when FlagChanged reports that the bit differs, and it goes
            // through the Flags property so that Flags raises its own change events.
            set { if (Shared.Flags.FlagChanged((uint)Flags, (uint)LineFlags.IsVisible, value)) Flags = (byte)Shared.Flags.SetFlag((uint)Flags, (uint)LineFlags.IsVisible, value); }
        }

        #endregion
    }
}
