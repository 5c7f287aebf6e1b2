/*
 * Holds one named setting: a name, a value and a UI settings string, kept in a MyData struct so
 * the Entity base can snapshot and restore them. Reading XML fills the struct directly. Writing
 * emits Name, Value and a CDATA UISettings element. The three properties turn null into empty and
 * raise change notifications only on real changes. The backup, clear and restore overrides each
 * call the base implementation first, then move the whole struct in one assignment.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Utility.Helpers;

namespace DataModel
{
    [Serializable]
    public class Setting : Entity
    {
        /// <summary>
        /// All editable state lives in this struct. It is a value type and its members are
        /// immutable strings, so assigning it copies the full state.
        /// </summary>
        private struct MyData
        {
            public string Name { get; set; }
            public string Setting { get; set; }
            public string UISettings { get; set; }
        }
        /// <summary>
        /// Snapshot taken by DoBackupInstanceData; null means no backup is held.
        /// </summary>
        private MyData? backup;
        private MyData current;
        #region Constructor
        ///<summary>
        /// Constructor for Setting
        ///</summary>
        public Setting()
        {

        }
        #endregion
        #region Read and Write Xml
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);
            current.Name = XmlHelper.GetStringValue(element, "Name");
            // The XML element is named Value while the field is named Setting; both hold the same
            // data, which the Value property exposes.
            current.Setting = XmlHelper.GetStringValue(element, "Value");
            current.UISettings= XmlHelper.GetStringValue(element, "UISettings");
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            writer.WriteElementString("Name", current.Name);
            writer.WriteElementString("Value", current.Setting);
            
            writer.WriteStartElement("UISettings");
            // Written through the property rather than the field, so a null UISettings is written
            // as an empty CDATA section.
            writer.WriteCData(UISettings);
            writer.WriteEndElement();
        }
        #endregion
        protected override void DoCopy( Entity source )
        {
            base.DoCopy( source );
            // A source of any other Entity type copies only base data, and this type's fields keep
            // their current contents.
            var uSource = source as Setting;
            if( uSource != null )
                current = uSource.current;
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Every field starts as empty rather than null, matching what the getters return.
            current.Name=string.Empty;
            current.Setting=string.Empty;
            current.UISettings=string.Empty;
        }

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();
            // Struct assignment copies all three strings, so later edits to current leave the
            // snapshot unchanged.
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
            // Needs a prior DoBackupInstanceData call, because .Value throws
            // InvalidOperationException when backup is null. The backup is used up, so a second
            // restore without a new backup throws as well.
            current = backup.Value;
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
	        get 
	        {
                // Replaces null with empty on read without raising notifications, so callers never
                // see null.
                if (current.Name==null)
                    current.Name=string.Empty;
	            return current.Name;
	        }
	        set 
            {
                // Null and empty are treated alike: both store empty, and notifications fire only
                // when the current name is non-empty. For example, setting null when Name is "A"
                // raises Changing, stores empty and raises Changed; setting null again does
                // nothing.
                if (value == null || value.Equals(string.Empty))
                {
                    if (!Name.Equals(string.Empty))
                    {
                        NotifyPropertyChanging("Name");
                        current.Name = string.Empty;
                        NotifyPropertyChanged("Name");
                    }
                    return;
                }
	            // string.Equals is ordinal and case-sensitive, so changing "a" to "A" counts as a
	            // change and raises both notifications.
	            if (!value.Equals(Name))
	            {
                    NotifyPropertyChanging("Name");
	                current.Name = value;
	                NotifyPropertyChanged("Name");
	            }
            }
	    }
		/// <summary>
		/// gets/sets the value for Value
		/// </summary>
        public string Value
	    {
	        get 
            {
                if (current.Setting == null)
                    current.Setting = string.Empty;
                return current.Setting; 
            }
	        set 
            {
                // Same rules as Name: null or empty stores empty, and notifications fire only when
                // the stored text actually changes.
                if (value == null || value.Equals(string.Empty))
                {
                    if (!Value.Equals(string.Empty))
                    {
                        NotifyPropertyChanging("Value");
                        current.Setting = string.Empty;
                        NotifyPropertyChanged("Value");
                    }
                    return;
                }
                if (!value.Equals(Value))
                {
                    NotifyPropertyChanging("Value");
                    current.Setting = value;
                    NotifyPropertyChanged("Value");
                }
                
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
                // Follows the same null-to-empty and change-only notification rules as Name and
                // Value.
                if (value == null || value.Equals(string.Empty))
                {
                    if (!UISettings.Equals(string.Empty))
                    {

                        NotifyPropertyChanging("UISettings");
                        current.UISettings = string.Empty;
                        NotifyPropertyChanged("UISettings");
                    }
                    return;
                }
                if (!value.Equals(UISettings))
                {
                    NotifyPropertyChanging("UISettings");
                    current.UISettings = value;
                    NotifyPropertyChanged("UISettings");
                }
            }
        }
        #endregion
    }
}
