/*
 * Links an exchange to a provider with a float time offset, built on Entity's ID, tracking and
 * XML. Its own MyData struct carries ExchangeId, ProviderId and Offset. Each Entity hook is
 * overridden to call base and then handle this struct. Equality and hashing use the ExchangeId and
 * ProviderId pair, not the entity ID.
 */
using System;
using System.Xml;
using XElement = System.Xml.Linq.XElement;
using Utility.Helpers;

namespace DataModel
{
    [Serializable]
    public class ExchangeProvider : Entity
    {
        public ExchangeProvider()
        {
        }

        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);

            current.ExchangeId = element.GetLongValue("ExchangeId");
            current.ProviderId = element.GetLongValue("ProviderId");
            current.Offset = element.GetFloatValue("Offset");
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);

            writer.WriteElementLong("ExchangeId", current.ExchangeId);
            writer.WriteElementLong("ProviderId", current.ProviderId);
            writer.WriteElementFloat("Offset", current.Offset);
        }

        /// <summary>
        /// Two links with the same exchange and provider are equal whatever their IDs or offsets,
        /// unlike Entity's ID-only rule.
        /// </summary>
        public override bool Equals(object obj)
        {
            var lpE = obj as ExchangeProvider;
            if (lpE == null)
                return false;

            if (ExchangeId == lpE.ExchangeId && ProviderId == lpE.ProviderId)
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            // XOR of the two IDs, so (1, 2) and (2, 1) share a hash but are not equal.
            return ExchangeId.GetHashCode() ^ ProviderId.GetHashCode();
        }

        #region Implementation Of Member Interfaces in Base Class

        #region Overrides Of Entity

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            // A source of another Entity type copies only ID and Updated and leaves these fields
            // unchanged.
            var sourceCastAsExchangeProvider = source as ExchangeProvider;
            if (sourceCastAsExchangeProvider != null)
                current = sourceCastAsExchangeProvider.current;
        }

        #region Overrides Of Entity

        protected override void InitializeData()
        {
            base.InitializeData();

            current.ExchangeId = 0;
            current.ProviderId = 0;
            current.Offset = 0;
        }

        #endregion Overrides Of Entity

        /// <summary>
        /// Auto-properties inside the struct still copy by value on assignment, so backup is an
        /// independent snapshot.
        /// </summary>
        private struct MyData
        {
            public long ExchangeId { get; set; }
            public long ProviderId { get; set; }
            public float Offset { get; set; }
        }

        private MyData? backup;
        private MyData current;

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

        #endregion Overrides Of Entity

        public long ExchangeId
        {
            get { return current.ExchangeId; }
            set
            {
                // Equal values raise nothing. A change goes Changing, then write, then Changed, so
                // the first edit on a synchronized instance is snapshotted.
                if (!value.Equals(ExchangeId))
                {
                    NotifyPropertyChanging("ExchangeId");
                    current.ExchangeId = value;
                    NotifyPropertyChanged("ExchangeId");
                }
            }
        }

        public long ProviderId
        {
            get { return current.ProviderId; }
            set
            {
                if (!value.Equals(ProviderId))
                {
                    NotifyPropertyChanging("ProviderId");
                    current.ProviderId = value;
                    NotifyPropertyChanged("ProviderId");
                }
            }
        }

        // Represents the number (+/- float) to add to the time reported
        // by the provider to adjust to UTC+0
        public float Offset
        {
            get { return current.Offset; }
            set
            {
                // float.Equals treats NaN as equal to NaN, so setting NaN a second time raises no
                // events.
                if (!value.Equals(Offset))
                {
                    NotifyPropertyChanging("Offset");
                    current.Offset = value;
                    NotifyPropertyChanged("Offset");
                }
            }
        }

        #endregion Implementation Of Member Interfaces in Base Class
    }
}
