/*
 * Describes a named feature with a description and an ordinal, built on Entity's ID, tracking and
 * XML. Its own MyData struct holds these fields. Each Entity hook is overridden to call base and
 * then handle this struct, so copy, snapshot, restore and XML cover both layers.
 */
using System;
using System.Xml;
using XElement = System.Xml.Linq.XElement;
using Utility.Helpers;

namespace DataModel
{
    [Serializable]
    public class Feature : Entity
    {
        public Feature()
        {
        }

        protected override void DoReadXml(XElement element)
        {
            // Base reads Updated first; Ordinal is read as an int, matching WriteElementInt.
            base.DoReadXml(element);

            current.Name = element.GetStringValue("Name");
            current.Description = element.GetStringValue("Description");
            current.Ordinal = element.GetIntValue("Ordinal");
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);

            writer.WriteElementString("Name", current.Name);
            writer.WriteElementString("Description", current.Description);
            writer.WriteElementInt("Ordinal", current.Ordinal);
        }

        #region Implementation Of Member Interfaces in Base Class

        #region Overrides Of Entity

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            var sourceCastAsFeature = source as Feature;
            // A source of another Entity type copies only ID and Updated.
            if (sourceCastAsFeature != null)
                current = sourceCastAsFeature.current;
        }

        #region Overrides Of Entity

        protected override void InitializeData()
        {
            // Runs from the Entity constructor, before this class's constructor body.
            base.InitializeData();

            current.Name = String.Empty;
            current.Description = String.Empty;
            current.Ordinal = 0;
        }

        #endregion Overrides Of Entity

        #endregion Overrides Of Entity

        #region DataMembers are serializeable, do not get out of hand.

        /// <summary>
        /// Separate from Entity's MyData of the same name; assigning it to backup copies the
        /// values.
        /// </summary>
        private struct MyData
        {
            public string Name { get; set; }
            public string Description { get; set; }
            public int Ordinal { get; set; }
        }

        private MyData? backup;
        private MyData current;

        #region Overrides of Entity Methods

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
            current = backup.Value;
            backup = null;
        }

        protected override void Validate()
        {
            base.Validate();
        }

        #endregion Overrides of Entity Methods

        // This is for XML representation of object
        public string Name
        {
            get
            {
                // Any null in the field is replaced with empty here, in place and without events.
                if (current.Name == null)
                    current.Name = String.Empty;

                return current.Name;
            }
            set
            {
                // Null clears a non-empty name to empty, with events. Null on an already empty
                // name, or a value equal to the current one, does nothing.
                if (value == null && !Name.Equals(string.Empty))
                {
                    NotifyPropertyChanging("Name");
                    current.Name = String.Empty;
                    NotifyPropertyChanged("Name");
                }
                else
                {
                    if (value != null && !value.Equals(Name))
                    {
                        NotifyPropertyChanging("Name");
                        current.Name = value;
                        NotifyPropertyChanged("Name");
                    }
                }
            }
        }

        public string Description
        {
            get
            {
                if (current.Description == null)
                    current.Description = String.Empty;

                return current.Description;
            }
            set
            {
                // Same rules as Name, with IsNullOrEmpty deciding the null case.
                if (value == null && !string.IsNullOrEmpty(Description))
                {
                    NotifyPropertyChanging("Description");
                    current.Description = String.Empty;
                    NotifyPropertyChanged("Description");
                }
                else
                {
                    if (value != null && !value.Equals(Description))
                    {
                        NotifyPropertyChanging("Description");
                        current.Description = value;
                        NotifyPropertyChanged("Description");
                    }
                }
            }
        }

        public int Ordinal
        {
            get { return current.Ordinal; }
            set
            {
                // Only a different value raises Changing and Changed, and Changing may take the
                // snapshot.
                if (!value.Equals(Ordinal))
                {
                    NotifyPropertyChanging("Ordinal");
                    current.Ordinal = value;
                    NotifyPropertyChanged("Ordinal");
                }
            }
        }

        #endregion DataMembers are serializeable, do not get out of hand.

        #endregion Implementation Of Member Interfaces in Base Class
    }
}
