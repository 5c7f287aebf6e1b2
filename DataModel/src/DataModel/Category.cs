/*
 * Holds a category's group id, name and description in a private value-type struct, and keeps an
 * optional snapshot of it for the base class's backup, restore and clear hooks. Reading, writing
 * and copying each call the base Entity version first, then handle these three fields. The
 * property setters raise changing and changed notifications only when the stored value really
 * changes. The string properties never hand back null.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Linq;
using Utility.Helpers;

namespace DataModel
{
    [Serializable]
    public class Category : Entity
    {
        public Category() { }

        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);
            current.GroupId = XmlHelper.GetLongValue(element, "GroupId", 0);
            current.Name = XmlHelper.GetStringValue(element, "Name");
            current.Description = XmlHelper.GetStringValue(element, "Description");
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            XmlHelper.WriteElementLong(writer, "GroupId", current.GroupId);
            writer.WriteElementString("Name", current.Name);
            writer.WriteElementString("Description", current.Description);
        }

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);
            // A source that is not a Category gets only the base copy. The struct holds only a
            // long and two strings, so assigning it copies all three values and leaves nothing
            // shared that could change later.
            var view = source as Category;
            if (view != null)
            {
                current = view.current;
            }
        }

        #region Data

        /// <summary>
        /// Being a struct, assigning it to backup or from another instance copies the fields rather
        /// than sharing them, which is what lets the backup work without explicit cloning.
        /// </summary>
        private struct MyData
        {
            public long GroupId { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// Null means no snapshot is held; DoBackupInstanceData fills it and DoClearBackupData and
        /// DoRestoreInstanceData empty it.
        /// </summary>
        private MyData? backup;
        private MyData current;

        protected override void InitializeData()
        {
            base.InitializeData();
            current.GroupId = 0;
            current.Name = string.Empty;
            current.Description = string.Empty;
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
            // Needs a prior DoBackupInstanceData call; with no snapshot held, reading Value on a
            // null Nullable throws InvalidOperationException.
            current = backup.Value;
            backup = null;
        }
        #endregion

        protected override void Validate()
        {
            base.Validate();
        }

        /// <summary>
        /// Returns the id of a group the item belong to.
        /// </summary>
        public long GroupId
        {
            get { return current.GroupId; }
            set
            {
                // Assigning the same id raises no notifications.
                if (!value.Equals(GroupId))
                {
                    NotifyPropertyChanging("GroupId");
                    current.GroupId = value;
                    NotifyPropertyChanged("GroupId");
                }
            }
        }

        public string Name
        {
            get
            {
                // A null stored value is turned into an empty string on read, so callers and the
                // setter's comparisons never see null.
                if (current.Name == null)
                    current.Name = string.Empty;
                return current.Name;
            }
            set
            {
                // Null is stored as empty. Setting null while Name is "A" stores "" and notifies;
                // setting null again while it is already "" does nothing.
                if (value == null && !Name.Equals(string.Empty))
                {
                    NotifyPropertyChanging("Name");
                    current.Name = string.Empty;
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

        public string Description
        {
            get
            {
                if (current.Description == null)
                    current.Description = string.Empty;
                return current.Description;
            }
            set
            {
                // Same null-to-empty rule as Name: null becomes "" and notifies only if the
                // description was not already empty.
                if (value == null && !Description.Equals(string.Empty))
                {
                    NotifyPropertyChanging("Description");
                    current.Description = string.Empty;
                    NotifyPropertyChanged("Description");
                }
                else if (value != null && !value.Equals(Description))
                {
                    NotifyPropertyChanging("Description");
                    current.Description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }
    }
}
