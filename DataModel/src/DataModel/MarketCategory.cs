/*
 * Stores one link between a category and a market: the two ids plus a MarketFlags value whose bits
 * carry per-market options. The values sit in a private struct, so copy, backup and restore are
 * whole-struct assignments, and the overridden Entity hooks read and write them as XML, set
 * defaults and snapshot them. The boolean properties at the end each map one MarketCategoryFlags
 * bit onto CategoryMarketFlags; setting one goes through the CategoryMarketFlags setter, so
 * listeners see a change of CategoryMarketFlags, not of the boolean's own name. Validate adds no
 * rules beyond the base class.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Shared;
using Utility.Helpers;

namespace DataModel
{
    /// <summary>
    /// Business entity MarketCategory
    /// <para />A MarketCategory object represents which (duplicate product) markets will be contracted (displayed). <br />
    ///  There is one record per market
    /// </summary>
    [Serializable]
    public class MarketCategory : Entity
    {
        /// <summary>
        /// One value-type container, so a single assignment copies or restores all three fields.
        /// </summary>
        private struct MyData
        {
            #region Properties

            public long CategoryId
            {
                get; set;
            }

            public long MarketId
            {
                get; set;
            }

            public MarketFlags CategoryMarketFlags
            {
                get; set;
            }


            #endregion
        }

        /// <summary>
        /// Null when no snapshot is held; the backup hooks fill and empty it.
        /// </summary>
        private MyData? backup;
        private MyData current;
        #region XML Serialization and Deserialization

        /// <summary>
        /// Reads the XML element using the new XElement methods.
        /// </summary>
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);

            current.CategoryId = XmlHelper.GetLongValue(element, "CategoryId");
            current.MarketId = XmlHelper.GetLongValue(element, "MarketId");
            // The enum is read back from the text that DoWriteXml produces with ToString, so the
            // reader and writer forms must stay compatible.
            current.CategoryMarketFlags = XmlHelper.GetEnumValue<MarketFlags>(element, "CategoryMarketFlags");
        }

        /// <summary>
        /// Writes the XML element to the XmlWriter passed in.
        /// </summary>
        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);

            XmlHelper.WriteElementLong(writer, "CategoryId", current.CategoryId);
            XmlHelper.WriteElementLong(writer, "MarketId", current.MarketId);
            // The enum is written as its ToString text, not as a number.
            writer.WriteElementString("CategoryMarketFlags", current.CategoryMarketFlags.ToString());
        }

        #endregion

        #region Overrides

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            //Copy all content into this entity
            MarketCategory entity = source as MarketCategory;
            if (entity != null)
            {
                // Struct assignment copies ids and flags together; a source of another type only
                // gets the base copy.
                current = entity.current;
            }
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            current.CategoryId = 0;
            current.MarketId = 0;
            // New records start with CategoryContracted set rather than with an empty flag value.
            current.CategoryMarketFlags = MarketFlags.CategoryContracted;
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
            // Requires an uncleared snapshot; with none, backup.Value throws
            // InvalidOperationException. Setting backup to null afterwards makes the snapshot
            // single-use.
            current = backup.Value;
            backup = null;
        }

        protected override void Validate()
        {

            base.Validate();
        }
        #endregion
        #region MVVM Notifiable Properties

        public long CategoryId
        {
            get { return current.CategoryId; }
            set
            {
                // Comparing with the current value suppresses events for no-op writes, e.g.
                // setting 5 when CategoryId is already 5 does nothing.
                if (!value.Equals(CategoryId))
                {
                    NotifyPropertyChanging("CategoryId");
                    current.CategoryId = value;
                    NotifyPropertyChanged("CategoryId");
                }
            }
        }

        public long MarketId
        {
            get { return current.MarketId; }
            set
            {
                // Same no-op suppression as CategoryId.
                if (!value.Equals(MarketId))
                {
                    NotifyPropertyChanging("MarketId");
                    current.MarketId = value;
                    NotifyPropertyChanged("MarketId");
                }
            }
        }

        public MarketFlags CategoryMarketFlags
        {
            get { return current.CategoryMarketFlags; }
            set
            {
                // Events fire only on a real change; every flag property below writes its bits
                // through this setter.
                if (!value.Equals(CategoryMarketFlags))
                {
                    NotifyPropertyChanging("CategoryMarketFlags");
                    current.CategoryMarketFlags = value;
                    NotifyPropertyChanged("CategoryMarketFlags");
                }
            }
        }

        #endregion
        #region Flags


        /// <summary>
        /// If true: generic commodity is cancelled. This is not part of ContractMonths because we want the generics
        /// to send cancels if nothing else is going on.
        /// </summary>
        public bool IsCancelled
        {
            // Flags here is the Shared.Flags helper, not a property of this class; both enums are
            // cast to uint so a MarketCategoryFlags bit can be tested inside a MarketFlags value.
            get { return Flags.GetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.Cancelled); }
            // Writes only when FlagChanged reports a difference, then casts the new bits back to
            // MarketFlags and stores them through the CategoryMarketFlags setter so its change
            // events fire.
            set { if (Flags.FlagChanged((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.Cancelled, value)) CategoryMarketFlags = (MarketFlags)Flags.SetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.Cancelled, value); }
        }

        /// <summary>
        /// Markets that are future combinations and the like.
        /// </summary>
        public bool IsIntermarketOnly
        {
            get { return Flags.GetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.IsIntermarketOnly); }
            // Same guarded read-modify-write as IsCancelled, applied to the IsIntermarketOnly bit.
            set { if (Flags.FlagChanged((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.IsIntermarketOnly, value)) CategoryMarketFlags = (MarketFlags)Flags.SetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.IsIntermarketOnly, value); }
        }

        public bool IsOptional
        {
            get { return Flags.GetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.IsOptional); }
            // Same pattern for the IsOptional bit; the other bits in CategoryMarketFlags are
            // passed through SetFlag together with it.
            set { if (Flags.FlagChanged((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.IsOptional, value)) CategoryMarketFlags = (MarketFlags)Flags.SetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.IsOptional, value); }
        }

        /// <summary>
        /// Only allowed when time is not set to intraday
        /// </summary>
        public bool IsEODOnly
        {
            get { return Flags.GetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.IsEODOnly); }
            // Same pattern for the IsEODOnly bit.
            set { if (Flags.FlagChanged((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.IsEODOnly, value)) CategoryMarketFlags = (MarketFlags)Flags.SetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.IsEODOnly, value); }

        }

        public bool HasPredictions
        {
            get { return Flags.GetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.HasPredictions); }
            // Same pattern for the HasPredictions bit.
            set { if (Flags.FlagChanged((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.HasPredictions, value)) CategoryMarketFlags = (MarketFlags)Flags.SetFlag((uint)CategoryMarketFlags, (uint)MarketCategoryFlags.HasPredictions, value); }
        }

        #endregion
    }
}
