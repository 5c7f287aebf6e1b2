/*
 * Records a link between a market and a parent market: the link type, a correlation value and a
 * bar duration, held in a MyData struct so that backup, restore and copy are single struct
 * assignments. Each setter compares with Equals and, when the value differs, raises a changing
 * event, stores the value and raises a changed event. XML reading and writing map each field to an
 * element of the same name, with enums stored as their member names.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Utility.Helpers;
namespace DataModel
{
    [Serializable]
    public class Intermarket : Entity
    {
        #region Data Records
        /// <summary>
        /// Holds only values, so struct assignment gives a full, independent copy.
        /// </summary>
        struct MyData
        {
            public Int64 MarketId { get; set; }
            public Int64 ParentMarketId { get; set; }
            public Shared.IntermarketType IntermarketType { get; set; }
            public float Correlation { get; set; }
            public Shared.BarDuration Duration { get; set; }
        }
        #endregion

        #region Members
        private MyData? backup;
        private MyData current;
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Intermarket"/> class.
        /// </summary>
        public Intermarket()
        {
        }


        #endregion

        #region Public Properties
        
        public Int64 MarketId
        {
            get { return current.MarketId; }
            
            set
            {
                // Equal values raise no events. The other setters follow the same pattern.
                if (!value.Equals(MarketId))
                {
                    NotifyPropertyChanging("MarketId");
                    current.MarketId = value;
                    NotifyPropertyChanged("MarketId");
                }
            }
        }
        
        public Int64 ParentMarketId
        {
            get { return current.ParentMarketId; }
            
            set
            {
                if (!value.Equals(ParentMarketId))
                {
                    NotifyPropertyChanging("ParentMarketId");
                    current.ParentMarketId = value;
                    NotifyPropertyChanged("ParentMarketId");
                }
            }
        }
        

        public Shared.IntermarketType IntermarketType
        {
            get { return current.IntermarketType; }
            
            set
            {
                if (!value.Equals(IntermarketType))
                {
                    NotifyPropertyChanging("IntermarketType");
                    current.IntermarketType = value;
                    NotifyPropertyChanged("IntermarketType");
                }
            }
        }
        
        
        public float Correlation
        {
            get { return current.Correlation; }
            
            set
            {
                // float.Equals treats NaN as equal to NaN, so assigning NaN twice raises events
                // only the first time. Assigning 0.5f when the value is already 0.5f raises none.
                if (!value.Equals(Correlation))
                {
                    NotifyPropertyChanging("Correlation");
                    current.Correlation = value;
                    NotifyPropertyChanged("Correlation");
                }
            }
        }
        
        public Shared.BarDuration Duration
        {
            get { return current.Duration; }
            
            set
            {
                if (!value.Equals(Duration))
                {
                    NotifyPropertyChanging("Duration");
                    current.Duration = value;
                    NotifyPropertyChanged("Duration");
                }
            }
        }

        #endregion
        
        #region Entity Implementation

        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);
            // Writes into current directly, so loading raises no change events. Both market IDs
            // are read as long.
            current.MarketId = XmlHelper.GetLongValue(element, "MarketId");
            current.ParentMarketId = XmlHelper.GetLongValue(element, "ParentMarketId");
            // Enum elements hold the member names that ToString writes in DoWriteXml, so renaming
            // an enum member changes what gets written.
            current.IntermarketType = XmlHelper.GetEnumValue<Shared.IntermarketType>(element, "IntermarketType");
            current.Correlation = XmlHelper.GetFloatValue(element, "Correlation");
            current.Duration = XmlHelper.GetEnumValue<Shared.BarDuration>(element, "Duration");
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            // MarketId is written through ToString, while ParentMarketId uses WriteElementLong.
            // Both become element text that DoReadXml reads with GetLongValue.
            writer.WriteElementString("MarketId", current.MarketId.ToString());
            writer.WriteElementLong("ParentMarketId", current.ParentMarketId);
            writer.WriteElementString("IntermarketType", current.IntermarketType.ToString()); 
            writer.WriteElementFloat("Correlation",  current.Correlation);
            writer.WriteElementString("Duration", current.Duration.ToString()); 
        }

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);
            var sourceEntity = source as Intermarket;
            if (sourceEntity != null)
            {
                // A source of another Entity type gets only the base copy.
                current = sourceEntity.current;
            }
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            current.MarketId = 0;
            current.ParentMarketId = 0;
            // default gives the enum value 0, whether or not a member is defined for it.
            current.IntermarketType = default(Shared.IntermarketType);
            current.Correlation = 0;
            current.Duration = default(Shared.BarDuration);           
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
        /// is null. The backup is dropped after use, so a second restore without a new backup
        /// throws.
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
