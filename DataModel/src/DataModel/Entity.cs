/*
 * Provides the base for every domain entity: an ID and an Updated stamp kept in a private MyData
 * struct, plus change tracking, editing, validation and XML reading and writing. Derived classes
 * extend it through protected virtual Do... hooks. Each derived class keeps its own MyData struct
 * and overrides the backup, restore, clear, copy, initialize, read and write hooks, calling base
 * first so both layers move together. State drives tracking: New suppresses notifications and
 * snapshots, the first change in Synchronized copies current into backup and moves to Modified,
 * and accepting or rejecting returns to Synchronized. Validation fills the errors list through
 * NotifyErrorsChanged, and IsValid clears and rebuilds that list on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Utility.Helpers;
using XName = System.Xml.Linq.XName;
using XElement = System.Xml.Linq.XElement;

namespace DataModel
{
    [Serializable]
    public class Entity : IDomainEntity, IXmlSerializable, IDeserializationCallback, INotifyPropertyChanging, INotifyPropertyChanged, IRevertibleChangeTracking, IChangeTracking, IEditableObject, IExtensibleDataObject
    {
        /// <summary>
        /// Lifecycle stage. It is New while constructing or reading, Synchronized once loaded or
        /// after accept or reject, and Modified after the first tracked change or BeginEdit.
        /// </summary>
        protected SavedState state;
        /// <summary>
        /// Null means there is nothing to revert; CanRejectChanges and IsChanged both read only
        /// this.
        /// </summary>
        private MyData? backup;                   // backs up current when a change or an editing operation is started
        private MyData current;                   // the current data
        /// <summary>
        /// Lets BeginEdit, CancelEdit and EndEdit return without effect when called out of order.
        /// </summary>
        protected bool editing;                   // Is an edit in progress?

        protected ExtensionDataObject extenstionDataObjectValue;

        /// <summary>
        /// Rebuilt on every IsValid read; each entry is added by NotifyErrorsChanged.
        /// </summary>
        protected List<Error> errors = new List<Error>(); // Pending Error List

        /// <summary>
        /// Immutable record of one validation failure. For example, class Feature, property Name
        /// and description "is empty" format as "Feature.Name: is empty."
        /// </summary>
        public class Error
        {
            private string property = String.Empty;
            private string errorDescription = String.Empty;
            private string klazz = String.Empty;

            public Error(string klazz, string property, string errorDescription)
            {
                this.klazz = klazz;
                this.property = property;
                this.errorDescription = errorDescription;
            }

            public override string ToString()
            {
                return string.Format("{0}.{1}: {2}.", klazz, property, errorDescription);
            }

            /// <summary>
            /// Index 1 holds the property name, which GetErrors filters on.
            /// </summary>
            public List<string> ToStringArray()
            {
                return new List<string> { klazz, property, errorDescription };
            }

            public string Property
            {
                get { return property; }
            }

            public string ErrorDescription
            {
                get { return errorDescription; }
            }

            public string Class
            {
                get { return klazz; }
            }
        }

        /// <summary>
        /// Epoch for the minute keys used in XML; key 1440 is 1970-01-02 00:00.
        /// </summary>
        public static readonly DateTime BaseStartDate = new DateTime(1970, 1, 1, 0, 0, 0);

        /// <summary>
        /// Represents a blank new entity.
        /// </summary>
        public Entity()
        {
            // This virtual call runs the most derived InitializeData before the derived
            // constructor body, so each override must set every field it owns.
            InitializeData();

            // Set after initialization so a fresh entity raises no change events and takes no
            // snapshot until EndConstructing.
            state = SavedState.New;
        }

        /// <summary>
        /// Represents a copy of... an entity.
        /// </summary>
        public Entity(Entity entity)
            : this()
        {
            // Writes current directly, without notifications; only ID and Updated are taken, and
            // derived data needs Copy.
            current.ID = entity.ID;
            current.Updated = entity.Updated;
        }

        public long ID
        {
            get { return current.ID; }
            // Goes through SetWithNotification, so a change on a synchronized entity is
            // snapshotted first and can be rejected.
            set { SetWithNotification(ref current.ID, value, "ID"); }
        }

        //Warning! This Duplicate is only here for compatibility with LINQ to SQL Classes
        public long Id
        {
            get { return ID; }
            set { ID = value; }
        }

        public SavedState SavedState
        {
            get { return state; }
            set
            {
                if (!value.Equals(state))
                    state = value;
            }
        }

        /// <summary>
        /// Equality is by ID alone and ignores the runtime type. Two entities whose ID is still 0,
        /// or entities of different classes sharing an ID, compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var lpE = obj as Entity;
            if (lpE == null)
                return false;

            if (lpE.ID != ID)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Derived from ID to agree with Equals, so it changes whenever ID changes.
            return ID.GetHashCode();
        }

        public static int ConvertDateToKey(DateTime startDate)
        {
            // Counts minutes since BaseStartDate, rounded to a whole minute by Convert.ToInt32.
            // For example, 1970-01-01 02:00 gives 120, and earlier dates give negative keys.
            // Results outside the int range throw OverflowException.
            return Convert.ToInt32(startDate.Subtract(BaseStartDate).TotalMinutes);
        }

        public static int ConvertDateToKey(DateTime? startDate)
        {
            // Null maps to 0, the same key ConvertKeyToDate reads as no date.
            if (startDate == null)
                return 0;

            return ConvertDateToKey(startDate.Value);
        }

        public static string ConvertDateToKeyString(DateTime? startDate)
        {
            // Null gives an empty string rather than "0".
            if (startDate == null)
                return string.Empty;

            return ConvertDateToKey(startDate.Value).ToString();
        }

        public static DateTime ConvertKeyToDate(long key)
        {
            // Key 0 means no date and yields DateTime.MinValue, so the base date itself does not
            // round-trip. Any other key adds that many minutes; for example, 120 gives 1970-01-01
            // 02:00.
            return key != 0 ? BaseStartDate.AddMinutes(key) : DateTime.MinValue;
        }

        /// <summary>
        /// Cause the target instance to have identical data to the source.
        /// </summary>
        /// <param name="source">Instance from which to copy.</param>
        public void Copy(Entity source)
        {
            // Null sources and self-copies return without change.
            if (source == null) return;

            if (this == source) return;

            // Dispatches to the most derived DoCopy, which chains to base so every layer's data is
            // copied.
            DoCopy(source);
        }

        protected virtual void InitializeData()
        {
            // Overrides call base first and then fill their own MyData.
            current.ID = 0;
            current.Updated = DateTime.MinValue;
        }

        /// <summary>
        /// Overridden by inheriting classes,
        /// enables the object to be copied.
        /// </summary>
        protected virtual void DoCopy(Entity source)
        {
            // Struct assignment copies ID and Updated by value.
            current = source.current;
        }

        // XML IO
        protected string XmlVersion { get; private set; }

        public XmlSchema GetSchema()
        {
            // Returning null follows the IXmlSerializable contract.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Puts the entity in New so nothing read here counts as a change; EndConstructing then
            // marks it Synchronized.
            BeginConstructing();

            // Steps back from an attribute to its element if the reader sits on one, so the
            // subtree starts at the element.
            reader.MoveToElement();

            // Loading the subtree into an XElement lets each DoReadXml look values up by name.
            // Disposing the subtree reader leaves the outer reader on the element's end tag.
            using (var subTreeReader = reader.ReadSubtree())
            {
                var element = XElement.Load(subTreeReader);

                // The ID attribute is required; without it Int64.Parse receives null and throws.
                current.ID = Int64.Parse((string)element.Attribute(XName.Get("ID")));

                // Keeps a version already set by the XElement overload, which may have taken it
                // from the parent entity.
                if (XmlVersion == null)
                    XmlVersion = GetXmlVersion(element);

                DoReadXml(element);
            }

            // Moves past the element so the caller can continue with the next sibling.
            reader.Read();

            EndConstructing();
        }

        /// <summary>
        /// Entry point for nested entities: a child takes its parent's XmlVersion instead of
        /// searching, while a root searches the element and its ancestors.
        /// </summary>
        public void ReadXml(XElement element, Entity parent)
        {
            var reader = element.CreateReader();
            XmlVersion = parent == null ? GetXmlVersion(element) : parent.XmlVersion;

            // Moves past leading non-content nodes onto the element before reading.
            reader.MoveToContent();

            ReadXml(reader);
        }

        private static string GetXmlVersion(XElement element)
        {
            // Recurses up Parent until an element carries a Version attribute, returning null past
            // the root if none does.
            if (element == null)
                return null;

            var versionNumber = element.Attribute(XName.Get("Version")).ValueOf(attr => attr.Value);

            if (versionNumber != null)
                return versionNumber;

            return GetXmlVersion(element.Parent);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes only attributes and child elements; the caller writes the enclosing tags, as
            // Exchange does for each Holiday.
            DoWriteXml(writer);
        }

        protected virtual void DoReadXml(XElement element)
        {
            // Updated is read as a minute key; an empty value leaves Updated at its initialized
            // value.
            var tmpUpdated = XmlHelper.GetStringValue(element, "Updated");

            if (!tmpUpdated.Equals(String.Empty))
                current.Updated = ConvertKeyToDate(Int32.Parse(tmpUpdated));
        }

        protected virtual void DoWriteXml(XmlWriter writer)
        {
            // ID is written as an attribute in the invariant culture, matching the Int64.Parse in
            // ReadXml.
            writer.WriteAttributeString("ID", current.ID.ToString(CultureInfo.InvariantCulture));

            // Only classes overriding IncludeXmlVersion emit Version, which GetXmlVersion later
            // finds for nested children.
            if (IncludeXmlVersion)
                writer.WriteAttributeString("Version", VersionInfo.FormatApplicationVersion());

            // Written as a minute key; a null Updated writes an empty element, which DoReadXml
            // skips.
            var updated = current.Updated != null ? ConvertDateToKey(current.Updated.Value).ToString(CultureInfo.InvariantCulture) : string.Empty;

            writer.WriteElementString("Updated", updated);
        }

        protected virtual bool IncludeXmlVersion
        {
            get { return false; }
        }

        public virtual void OnDeserialization(object sender)
        {
            // Marks a freshly deserialized entity Synchronized so later changes are tracked.
            EndConstructing();
        }

        public void BeginConstructing()
        {
            state = SavedState.New;
        }

        public void EndConstructing()
        {
            state = SavedState.Synchronized;
        }

        // Implemention of IDomainObject

        #region IDomainObject

        public virtual bool IsValid
        {
            get
            {
                // Cleared first so the result reflects only the current data. Every read also
                // raises ErrorsChanged again for each failure found.
                errors.Clear();

                Validate();

                return errors.Count == 0;
            }
        }

        /// <summary>
        /// Validates each child and records one error on this entity for every invalid child. The
        /// error sits under the plural name, for example "Holidays" for name "Holiday", and holds
        /// the child's ID and its error texts.
        /// </summary>
        protected virtual void ValidateCollection<T>(string name, List<T> items) where T : IDomainEntity
        {
            foreach (T lpE in items)
            {
                if (!lpE.IsValid)
                {
                    var details = new StringBuilder();

                    details.AppendFormat("{0} ID: {1}", name, lpE.ID);
                    details.Append("---------------------");
                    details.Append(Environment.NewLine);

                    foreach (object err in lpE.GetErrors(""))
                    {
                        details.AppendLine(err.ToString());
                    }

                    var errorText = string.Format("Problem with one of my {0}s: {1}", name, details);

                    NotifyErrorsChanged(string.Format("{0}s", name), errorText);
                }
            }
        }

        protected virtual void Validate()
        {
            // Overrides add their checks after calling base, and report each failure through
            // NotifyErrorsChanged.
            if (current.Updated > DateTime.Now)
                NotifyErrorsChanged("Updated", "Somehow, this entity has been saved in the future.");
        }

        #endregion IDomainObject

        #region IUpdatedBy

        public DateTime? Updated
        {
            get { return current.Updated; }
            // Null is stored as DateTime.MinValue, so after clearing, Updated reads back MinValue
            // rather than null.
            set { SetWithNotification(ref current.Updated, value ?? DateTime.MinValue, "Updated"); }
        }

        #endregion IUpdatedBy

        #region INotifyPropertyChanged/INotifyPropertyChanging

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        protected void NotifyPropertyChanging([CallerMemberName] string propertyName = "")
        {
            // While New, changes are neither tracked nor announced.
            if (state == SavedState.New)
                return;

            // Only the first change after synchronizing takes a snapshot, so later edits still
            // revert to the values before that first change.
            if (state == SavedState.Synchronized && backup == null)
                BackupInstanceData();

            if (PropertyChanging != null)
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (state == SavedState.New)
                return;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // After notification set
        [DebuggerStepThrough]
        protected bool SetAndNotifyAfter<T>(ref T propertyValue, T newValue, [CallerMemberName] string propertyName = "")
        {
            // Skips NotifyPropertyChanging, so no snapshot is taken and the change cannot be
            // rejected; equal values return false without events.
            if (EqualityComparer<T>.Default.Equals(propertyValue, newValue))
                return false; // No change needed

            propertyValue = newValue;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        // Before notification set
        [DebuggerStepThrough]
        protected bool SetWithNotification<T>(ref T propertyValue, T newValue, [CallerMemberName] string propertyName = "")
        {
            // Equal values under the default comparer return false with no events. Otherwise the
            // order is Changing (which may snapshot), then the write, then Changed.
            if (EqualityComparer<T>.Default.Equals(propertyValue, newValue))
                return false; // No change needed

            NotifyPropertyChanging(propertyName);
            propertyValue = newValue;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        #endregion INotifyPropertyChanged/INotifyPropertyChanging

        #region IRevertibleChangeTracking, IChangeTracking

        /// <summary>
        /// Gets a value indicating whether this instance can reject changes.
        /// </summary>
        public bool CanRejectChanges
        {
            get { return backup != null; }
        }

        /// <summary>
        /// Rejects the changes.
        /// </summary>
        public void RejectChanges()
        {
            // Without a snapshot there is nothing to restore, and state stays as it is.
            if (backup != null)
                RestoreInstanceData();
        }

        public void AcceptChanges()
        {
            // Drops the snapshot and marks Synchronized even if nothing changed.
            ClearBackupData();
        }

        public bool IsChanged
        {
            get { return backup != null; }
        }

        protected void BackupInstanceData()
        {
            // Derived overrides snapshot their own MyData after base.
            DoBackupInstanceData();
            state = SavedState.Modified;
        }

        protected virtual void DoBackupInstanceData()
        {
            backup = current;
        }

        protected void RestoreInstanceData()
        {
            DoRestoreInstanceData();
            state = SavedState.Synchronized;
            // An empty property name tells listeners that every property may have changed.
            NotifyPropertyChanged(string.Empty);
        }

        protected virtual void DoRestoreInstanceData()
        {
            // Copies the snapshot back and clears it, so the entity no longer reports changes.
            current = backup.Value;
            backup = null;
        }

        protected void ClearBackupData()
        {
            DoClearBackupData();
            state = SavedState.Synchronized;
        }

        protected virtual void DoClearBackupData()
        {
            backup = null;
        }

        #endregion IRevertibleChangeTracking, IChangeTracking

        #region Implementation of IEditableObject

        /// <summary>
        /// Always takes a fresh snapshot, replacing one left by earlier tracked changes, and marks
        /// Modified; a second call while editing does nothing.
        /// </summary>
        public void BeginEdit()
        {
            if (editing)
                return;

            BackupInstanceData();
            editing = true;
        }

        /// <summary>
        /// Restores the BeginEdit snapshot and returns to Synchronized.
        /// </summary>
        public void CancelEdit()
        {
            if (!editing)
                return;

            RestoreInstanceData();
            editing = false;
        }

        /// <summary>
        /// Keeps the edited values and drops the snapshot.
        /// </summary>
        public void EndEdit()
        {
            if (!editing)
                return;

            ClearBackupData();
            editing = false;
        }

        #endregion IEditableObject Members

        #region Implementaion of INotifyDataErrorInfo

        public event EventHandler<PropertyChangedEventArgs> ErrorsChanged;

        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name returns the Error objects themselves; a property name returns
            // formatted strings for that property only.
            if (propertyName == null || propertyName.Equals(String.Empty))
                return errors.AsEnumerable();

            var errorsResult = new List<string>();
            foreach (var error in errors.AsEnumerable())
            {
                if (error.ToStringArray()[1] == propertyName)
                    errorsResult.Add(error.ToString());
            }
            return errorsResult.AsEnumerable();
        }

        public bool HasErrors
        {
            // Re-runs validation on every read, rebuilding errors.
            get { return !IsValid; }
        }

        protected void NotifyErrorsChanged(string propertyName, string whatsWrong)
        {
            // Records the error under the runtime class name, then raises ErrorsChanged with the
            // property name.
            var errorValue = new Error(GetType().Name, propertyName, whatsWrong);
            errors.Add(errorValue);

            EventHandler<PropertyChangedEventArgs> handler = ErrorsChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #endregion Implementaion INotifyDataErrorInfo

        #region implementation of IExtensibleDataObject

        public ExtensionDataObject ExtensionData
        {
            get
            {
                if (extenstionDataObjectValue != null) return extenstionDataObjectValue;
                return null;
            }
            set { extenstionDataObjectValue = value; }
        }

        #endregion implementation of IExtensibleDataObject

        #region Nested type: MyData

        /// <summary>
        /// Because this is a struct, assigning it to backup copies the values, which keeps the
        /// snapshot independent of current.
        /// </summary>
        private struct MyData
        {
            public long ID;
            public DateTime? Updated;
        }

        #endregion Nested type: MyData
    }
}
