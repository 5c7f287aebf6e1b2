/*
 * Describes an exchange: names, links, GMT offset, trading window, a 24/7 flag and a list of
 * Holiday entities, built on Entity's tracking and XML. Its own MyData struct holds these fields.
 * Each Entity hook is overridden to call base and then handle this struct, so copy, snapshot,
 * restore and XML cover both layers. Holidays are kept in a list whose members are stamped with
 * this exchange's ID when added. The Holidays property exposes their Celebrated dates through a
 * cached, lazily evaluated sequence.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Utility.Helpers;
using XElement = System.Xml.Linq.XElement;

namespace DataModel
{
    [Serializable]
    public class Exchange : Entity, Shared.IExchange
    {
        /// <summary>
        /// Separate from Entity's private MyData of the same name; the base never sees these
        /// fields.
        /// </summary>
        private struct MyData
        {
            public string Name;
            public string Abbreviation;
            public string Description;
            public string Hours;
            public string Url;
            public string CalendarUrl;
            public float GMTOffset;
            public TimeSpan BeginTrading;
            public TimeSpan EndTrading;
            public bool Is24_7;
            /// <summary>
            /// A reference inside the struct, so copies share the same list object; snapshots take
            /// their own copy of the list.
            /// </summary>
            public List<Holiday> Holidays;
        }

        private MyData? backup;
        private MyData current;
        /// <summary>
        /// Cache behind the Holidays property; reset whenever the list is replaced.
        /// </summary>
        private IEnumerable<DateTime> holidays;

        public Exchange()
        {
        }

        protected override void DoReadXml(XElement element)
        {
            // Base reads Updated first; ID was already parsed by Entity.ReadXml.
            base.DoReadXml(element);

            current.Name = element.GetStringValue("Name");
            current.Abbreviation = element.GetStringValue("Abbreviation");
            current.Description = element.GetStringValue("Description");
            current.Hours = element.GetStringValue("Hours");
            current.Url = element.GetStringValue("Url");
            current.CalendarUrl = element.GetStringValue("CalendarUrl");
            current.GMTOffset = element.GetFloatValue("GMTOffset");
            // Both times parse in the invariant culture, for example "08:30:00"; a malformed value
            // throws FormatException.
            current.BeginTrading = TimeSpan.Parse(element.GetStringValue("BeginTrading"), CultureInfo.InvariantCulture);
            current.EndTrading = TimeSpan.Parse(element.GetStringValue("EndTrading"), CultureInfo.InvariantCulture);
            current.Is24_7 = element.GetBoolValue("Is24_7");

            // Holidays are appended to the existing list. Each one gets this exchange as parent,
            // so it inherits XmlVersion.
            element.ForEachItem("Holidays", "Holiday", holidayElement =>
            {
                var holiday = new Holiday();
                holiday.ReadXml(holidayElement, this);
                current.Holidays.Add(holiday);
            });
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);

            writer.WriteElementString("Name", current.Name);
            writer.WriteElementString("Abbreviation", current.Abbreviation);
            writer.WriteElementString("Description", current.Description);
            writer.WriteElementString("Hours", current.Hours);
            writer.WriteElementString("Url", current.Url);
            writer.WriteElementString("CalendarUrl", current.CalendarUrl);
            writer.WriteElementFloat("GMTOffset", current.GMTOffset);
            writer.WriteElementTimeSpan("BeginTrading", current.BeginTrading);
            writer.WriteElementTimeSpan("EndTrading", current.EndTrading);
            writer.WriteElementBool("Is24_7", current.Is24_7);

            // The Holidays wrapper is always written, empty when there are none. Each Holiday
            // element is opened here because WriteXml writes only its content.
            writer.WriteStartElement("Holidays");

            foreach (var holiday in current.Holidays)
            {
                writer.WriteStartElement("Holiday");
                holiday.WriteXml(writer);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            // Exchange fields are copied only from an Exchange source; the Holidays list is then
            // shared with the source, not cloned.
            source.IfIs<Exchange>(src =>
            {
                current = src.current;
                holidays = null;
            });
        }

        #region Overrides of Entiity methods

        protected override void InitializeData()
        {
            // Runs from the Entity constructor, before this class's constructor body.
            base.InitializeData();

            current.Name = String.Empty;
            current.Abbreviation = String.Empty;
            current.Description = String.Empty;
            current.Hours = String.Empty;
            current.Url = String.Empty;
            current.CalendarUrl = String.Empty;
            current.GMTOffset = 0.0f;
            // The default trading window is 08:30 to 15:00.
            current.BeginTrading = new TimeSpan(8, 30, 0);
            current.EndTrading = new TimeSpan(15, 0, 0);
            current.Is24_7 = false;
            // Every instance starts with its own empty list, which DoReadXml and AddHoliday fill.
            current.Holidays = new List<Holiday>();
        }

        #endregion Overrides of Entiity methods

        #region Implementation of IRevertibleChangeTracking, IChangeTracking

        protected override void DoBackupInstanceData()
        {
            // Base snapshots ID and Updated; these lines snapshot the Exchange fields.
            base.DoBackupInstanceData();
            var snapshot = current;
            snapshot.Holidays = new List<Holiday>(current.Holidays);
            backup = snapshot;
        }

        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();
            backup = null;
        }

        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();
            // Restores the Exchange fields after base restores its own; the restored Holidays is
            // the list object the snapshot referenced.
            current = backup.Value;
            holidays = null;
            backup = null;
        }

        #endregion Implementation of IRevertibleChangeTracking, IChangeTracking

        #region Implemenation of IValidatableObject

        protected override void Validate()
        {
            base.Validate();
        }

        #endregion Implemenation of IValidatableObject

        public override string ToString()
        {
            // base.ToString is object's, giving the type name, for example "DataModel.Exchange
            // (XYZ)".
            return "{0} ({1})".FormatWith(base.ToString(), Abbreviation);
        }

        #region Implementation of IExchange

        public string Name
        {
            get { return current.Name.EmptyIfNull(); }
            // Null is stored as empty, so setting null on an empty value raises no events; the
            // other string properties follow the same rule.
            set { SetWithNotification(ref current.Name, value.EmptyIfNull(), "Name"); }
        }

        public string Description
        {
            get { return current.Description.EmptyIfNull(); }
            set { SetWithNotification(ref current.Description, value.EmptyIfNull(), "Description"); }
        }

        public string Abbreviation
        {
            get { return current.Abbreviation.EmptyIfNull(); }
            set { SetWithNotification(ref current.Abbreviation, value.EmptyIfNull(), "Abbreviation"); }
        }

        public string Hours
        {
            get { return current.Hours.EmptyIfNull(); }
            set { SetWithNotification(ref current.Hours, value.EmptyIfNull(), "Hours"); }
        }

        public string Url
        {
            get { return current.Url.EmptyIfNull(); }
            set { SetWithNotification(ref current.Url, value.EmptyIfNull(), "Url"); }
        }

        public string CalendarUrl
        {
            get { return current.CalendarUrl.EmptyIfNull(); }
            set { SetWithNotification(ref current.CalendarUrl, value.EmptyIfNull(), "CalendarUrl"); }
        }

        public float GMTOffset
        {
            get { return current.GMTOffset; }
            set { SetWithNotification(ref current.GMTOffset, value, "GMTOffset"); }
        }

        public List<Holiday> GetHolidays()
        {
            return current.Holidays;
        }

        public void SetHolidays(List<Holiday> holidays)
        {
            // Null, or the list already held, is ignored.
            if (holidays == null || holidays == current.Holidays)
                return;

            // Changing is raised before anything is touched, so a snapshot keeps the old list
            // reference.
            NotifyPropertyChanging("Holidays");
            foreach (var holiday in holidays)
            {
                // Each holiday is restamped with this ID. AcceptChanges then clears the holiday's
                // own tracking, so it is not left marked changed; this also accepts any changes
                // pending on it before.
                if (holiday.ExchangeId != ID)
                {
                    holiday.ExchangeId = ID;
                    if (holiday.IsChanged)
                        holiday.AcceptChanges();
                }
            }
            current.Holidays = holidays;
            // The cached sequence was built over the old list, so it must be dropped.
            this.holidays = null;
            NotifyPropertyChanged("Holidays");
        }

        public bool AddHoliday(Holiday holiday)
        {
            // Duplicates, as judged by Contains through Holiday's Equals, are rejected with false.
            if (holiday == null || HasHoliday(holiday))
                return false;

            NotifyPropertyChanging("Holidays");
            if (holiday.ExchangeId != ID)
            {
                holiday.ExchangeId = ID;
                if (holiday.IsChanged)
                    holiday.AcceptChanges();
            }
            current.Holidays.Add(holiday);
            NotifyPropertyChanged("Holidays");

            return true;
        }

        // remove holiday from list.
        public bool RemoveHoliday(Holiday holiday)
        {
            if (holiday == null || !HasHoliday(holiday))
                return false;

            NotifyPropertyChanging("Holidays");
            // Remove matches with the same Equals as HasHoliday.
            current.Holidays.Remove(holiday);
            NotifyPropertyChanged("Holidays");

            return true;
        }

        public bool HasHoliday(Holiday holiday)
        {
            return current.Holidays.Contains(holiday);
        }

        public bool ClearAllHolidays()
        {
            // Returns false with no events when the list is already empty.
            if (current.Holidays.IsAny())
            {
                NotifyPropertyChanging("Holidays");
                current.Holidays.Clear();
                NotifyPropertyChanged("Holidays");
                return true;
            }
            return false;
        }

        public IEnumerable<DateTime> Holidays
        {
            get
            {
                // Select is deferred, so the cached sequence follows in-place Add, Remove and
                // Clear on the same list and recomputes on each enumeration.
                return holidays ?? (holidays = current.Holidays.Select(h => h.Celebrated));
            }
        }

        [DataMember]
        public TimeSpan BeginTrading
        {
            get { return current.BeginTrading; }
            set { SetWithNotification(ref current.BeginTrading, value, "BeginTrading"); }
        }

        [DataMember]
        public TimeSpan EndTrading
        {
            get { return current.EndTrading; }
            set { SetWithNotification(ref current.EndTrading, value, "EndTrading"); }
        }

        [DataMember]
        public bool Is24_7
        {
            get { return current.Is24_7; }
            set { SetWithNotification(ref current.Is24_7, value, "Is24_7"); }
        }

        #endregion Implementation of IExchange
    }
}
