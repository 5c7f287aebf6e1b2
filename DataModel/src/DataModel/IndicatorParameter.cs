/*
 * Holds one named indicator parameter: its value as text plus an optional minimum and maximum,
 * kept in a MyData struct that backup, restore and copy move as a whole. Each setter raises a
 * changing event, stores the value, then raises a changed event, and does none of this when the
 * value is unchanged. ParameterValue is kept as empty text inside the object but shown as null
 * outside it. Name is never returned as null.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Utility.Helpers;

namespace DataModel
{
    [Serializable]
    public class IndicatorParameter : Entity
    {
        #region Members
        /// <summary>
        /// Holds only values, nullable values and strings, so struct assignment copies the whole
        /// state.
        /// </summary>
        struct MyData
        {
            public Int64 IndicatorId;
            public string Name;
            public string ParameterValue;
            public double? ParameterMin;
            public double? ParameterMax;
        }
        private MyData? backup;
        private MyData current;
        #endregion

        #region ctor
        public IndicatorParameter()
        {
        }

        /// <summary>
        /// Copies through the public getters. An empty ParameterValue in the source therefore
        /// arrives as null in current, because the getter maps empty to null. Name arrives as empty
        /// rather than null.
        /// </summary>
        public IndicatorParameter(IndicatorParameter indicatorParameter)
            : base(indicatorParameter)
        {
            current.IndicatorId = indicatorParameter.IndicatorId;
            current.Name = indicatorParameter.Name;
            current.ParameterValue = indicatorParameter.ParameterValue;
            current.ParameterMin = indicatorParameter.ParameterMin;
            current.ParameterMax = indicatorParameter.ParameterMax;
            IndicatorCopyId = indicatorParameter.IndicatorCopyId;
        }
        #endregion

        #region Public Properties
        
        /// <summary>
        /// Equal values raise no events; otherwise the changing event comes before the store and
        /// the changed event after it.
        /// </summary>
        public Int64 IndicatorId
        {
            get { return current.IndicatorId; }

            set
            {
                if (!value.Equals(IndicatorId))
                {
                    NotifyPropertyChanging("IndicatorId");
                    current.IndicatorId = value;
                    NotifyPropertyChanged("IndicatorId");
                }
            }
        }

        public string Name
        {
            get
            {
                // The getter also repairs the field, writing empty into it when it finds null.
                if (current.Name == null)
                    current.Name = String.Empty;

                return current.Name;
            }

            set
            {
                // Null is stored as empty and raises events only when Name is not already empty.
                // Any other value raises events only when it differs by an ordinal, case-sensitive
                // comparison.
                if (value == null && !Name.Equals(String.Empty))
                {
                    NotifyPropertyChanging("Name");
                    current.Name = String.Empty;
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

        /// <summary>
        /// Stored as empty, read as null. Setting null or "" stores "", and the getter turns ""
        /// back into null, so callers see null when there is no value.
        /// </summary>
        public string ParameterValue
        {
            get { return current.ParameterValue.NullIfEmpty(); }
            set { SetWithNotification(ref current.ParameterValue, value.EmptyIfNull()); }
        }

        public double? ParameterMin
        {
            get { return current.ParameterMin; }
            set { SetWithNotification(ref current.ParameterMin, value); }
        }

        public double? ParameterMax
        {
            get { return current.ParameterMax; }

            set
            {
                // Nullable Equals treats null as equal to null, and a value as equal only to the
                // same value. Going from 5 to null raises events; going from null to null does
                // not.
                if (!value.Equals(ParameterMax))
                {
                    NotifyPropertyChanging("ParameterMax");
                    current.ParameterMax = value;
                    NotifyPropertyChanged("ParameterMax");
                }
            }
        }

        /// <summary>
        /// Kept outside MyData, so it is skipped by backup, restore, DoCopy and XML.
        /// </summary>
        public string IndicatorCopyId { get; set; }
        #endregion

        #region Entity Implementation

        /// <summary>
        /// Writes into current directly, so loading raises no notifications. For ParameterMin and
        /// ParameterMax, the value already held is passed as the last argument.
        /// </summary>
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);
            current.IndicatorId = XmlHelper.GetLongValue(element, "IndicatorId");
            current.Name = XmlHelper.GetStringValue(element, "Name");
            current.ParameterValue = XmlHelper.GetStringValue(element, "ParameterValue");
            current.ParameterMin = XmlHelper.GetDoubleValue(element, "ParameterMin", current.ParameterMin);
            current.ParameterMax = XmlHelper.GetDoubleValue(element, "ParameterMax",current.ParameterMax);            
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            writer.WriteElementLong("IndicatorId", current.IndicatorId);
            writer.WriteElementString("Name", current.Name);
            writer.WriteElementString("ParameterValue", current.ParameterValue);
            writer.WriteElementDouble("ParameterMin", current.ParameterMin);
            writer.WriteElementDouble("ParameterMax", current.ParameterMax);            
        }

        /// <summary>
        /// A source of another Entity type gets only the base copy.
        /// </summary>
        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);
            var sourceEntity = source as IndicatorParameter;
            if (sourceEntity != null)
            {
                current = sourceEntity.current;
            }
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            current.IndicatorId = 0;
            current.Name = String.Empty;
            current.ParameterValue = String.Empty;
            current.ParameterMin = null;
            current.ParameterMax = null;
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
    }
}
