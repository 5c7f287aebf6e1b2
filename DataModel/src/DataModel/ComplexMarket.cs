/*
 * Models a market entity with identity, naming, group, exchange and type fields plus a list of
 * Symbol entities, all held in one private struct. Scalar properties go through
 * SetWithNotification, and the read-only flag properties test bits of Flags against MarketFlags.
 * DoReadXml and DoWriteXml save the fields and nest each symbol under a Symbols element, and each
 * Symbol reads or writes its own content. Because the struct holds a list reference, copy and
 * backup build a new list so that changes to membership stay separate, while the Symbol objects
 * themselves are shared. The API methods add, remove and replace symbols and provide a description
 * lookup keyed by symbol Id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Utility.Helpers;
using Shared;
using Utility;
using System;

namespace DataModel
{
    [Serializable]
    public class ComplexMarket : Entity
    {
        #region Instance data

        private struct MyData
        {
            public long MarketId;
            public string MarketName;
            public long CategoryId;
            public string CategoryName;
            public long MarketCategoryId;
            public long GroupId;
            public string GroupName;
            public GroupType GroupType;
            public string ExchangeSymbol;
            public long ExchangeId;
            public int Flags;
            public MarketType MarketType;
            public string LicenseCode;
            public string Signature;
            /// <summary>
            /// The struct holds only a reference to this list, so assigning the struct shares the
            /// list instead of copying it; this is why DoCopy and DoBackupInstanceData allocate new
            /// lists.
            /// </summary>
            public List<Symbol> Symbols;
        }

        private MyData? backup;
        private MyData current;
        /// <summary>
        /// This cache maps symbol Id to Description and is rebuilt only by MarketSymbolDescriptions
        /// and SetSymbols.
        /// </summary>
        private Dictionary<long, string> symbolDescriptions;

        public long MarketId
        {
            get { return current.MarketId; }
            set { SetWithNotification(ref current.MarketId, value, "MarketId"); }
        }

        /// <summary>
        /// Both the getter and the setter pass the text through EmptyIfNull, and CategoryName,
        /// GroupName and ExchangeSymbol do the same.
        /// </summary>
        public string MarketName
        {
            get { return current.MarketName.EmptyIfNull(); }
            set { SetWithNotification(ref current.MarketName, value.EmptyIfNull(), "MarketName"); }
        }

        public long CategoryId
        {
            get { return current.CategoryId; }
            set { SetWithNotification(ref current.CategoryId, value, "CategoryId"); }
        }

        public string CategoryName
        {
            get { return current.CategoryName.EmptyIfNull(); }
            set { SetWithNotification(ref current.CategoryName, value.EmptyIfNull(), "CategoryName"); }
        }

        public long MarketCategoryId
        {
            get { return current.MarketCategoryId; }
            set { SetWithNotification(ref current.MarketCategoryId, value, "MarketCategoryId"); }
        }

        public long GroupId
        {
            get { return current.GroupId; }
            set { SetWithNotification(ref current.GroupId, value, "GroupId"); }
        }

        public string GroupName
        {
            get { return current.GroupName.EmptyIfNull(); }
            set { SetWithNotification(ref current.GroupName, value.EmptyIfNull(), "GroupName"); }
        }

        public GroupType GroupType
        {
            get { return current.GroupType; }
            set { SetWithNotification(ref current.GroupType, value, "GroupType"); }
        }

        public string ExchangeSymbol
        {
            get { return current.ExchangeSymbol.EmptyIfNull(); }
            set { SetWithNotification(ref current.ExchangeSymbol, value.EmptyIfNull(), "ExchangeSymbol"); }
        }

        public long ExchangeId
        {
            get { return current.ExchangeId; }
            set { SetWithNotification(ref current.ExchangeId, value, "ExchangeId"); }
        }

        /// <summary>
        /// Unlike the name fields, LicenseCode and Signature are stored and returned as given,
        /// without EmptyIfNull.
        /// </summary>
        public string LicenseCode
        {
            get { return current.LicenseCode; }
            set { SetWithNotification(ref current.LicenseCode, value, "LicenseCode"); }
        }

        public string Signature
        {
            get { return current.Signature; } 
            set { SetWithNotification(ref current.Signature, value, "Signature"); }
        }
       
        /// <summary>
        /// This is the raw bit field; the flag properties below only read it and have no setters,
        /// so changing a market flag means assigning Flags.
        /// </summary>
        public int Flags
        {
            get { return current.Flags;  }
            set { SetWithNotification(ref current.Flags, value, "Flags");  }
        }
        
        public MarketType MarketType
        {
            get { return current.MarketType; }
            set { SetWithNotification(ref current.MarketType, value, "MarketType");  }
        }

        public bool IsCancelled { get { return HasFlag(MarketFlags.Cancelled); } }
        public bool IsEODOnly { get { return HasFlag(MarketFlags.EODOnly); } }
        public bool IsIntermarket { get { return HasFlag(MarketFlags.Intermarket); } }
        public bool IsOptional { get { return HasFlag(MarketFlags.Optional); } }
        public bool HasPredictions { get { return HasFlag(MarketFlags.HasPredictions); } }
        /// <summary>
        /// Casts both the field and the enum member to uint and asks Shared.Flags whether that bit
        /// is set. It reads current directly, so it always sees the live value.
        /// </summary>
        private bool HasFlag(MarketFlags flag) { return Shared.Flags.GetFlag((uint)current.Flags, (uint)flag); }
        
        #endregion

        #region Constructors

        public ComplexMarket()
        {
        }
        #endregion

        #region Persist

        /// <summary>
        /// Fields are written straight into current, without notifications, and GroupType and
        /// MarketType are parsed from the enum names that DoWriteXml writes. Each Symbol element
        /// becomes a new Symbol that reads itself with this market passed in, and it is appended to
        /// current.Symbols. The list must therefore already exist, and any symbols already in it
        /// are kept.
        /// </summary>
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);

            current.MarketId = XmlHelper.GetLongValue(element, "MarketId", 0);
            current.MarketName = XmlHelper.GetStringValue(element, "MarketName");
            current.CategoryId = XmlHelper.GetLongValue(element, "CategoryId", 0);
            current.CategoryName = XmlHelper.GetStringValue(element, "CategoryName");
            current.MarketCategoryId = XmlHelper.GetLongValue(element, "MarketCategoryId", 0);
            current.GroupId = XmlHelper.GetLongValue(element, "GroupId", 0);
            current.GroupName = XmlHelper.GetStringValue(element, "GroupName");
            current.GroupType = XmlHelper.GetEnumValue<GroupType>(element, "GroupType");
            current.ExchangeSymbol = XmlHelper.GetStringValue(element, "ExchangeSymbol");
            current.ExchangeId = XmlHelper.GetLongValue(element, "ExchangeId", 0);
            current.Flags = XmlHelper.GetIntValue(element, "Flags", 0);
            current.MarketType = XmlHelper.GetEnumValue<MarketType>(element, "MarketType");
            XmlHelper.ForEachItem(element, "Symbols", "Symbol", symbolElement =>
            {
                var symbol = new Symbol();
                symbol.ReadXml(symbolElement, this);
                current.Symbols.Add(symbol);
            });
        }

        /// <summary>
        /// Uses the same element names as DoReadXml. The output of each symbol's WriteXml is
        /// wrapped in a Symbol element inside one Symbols element, and that Symbols element is
        /// written even when the list is empty.
        /// </summary>
        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            
            XmlHelper.WriteElementLong(writer, "MarketId", current.MarketId);
            writer.WriteElementString("MarketName", current.MarketName);
            XmlHelper.WriteElementLong(writer, "CategoryId", current.CategoryId);
            writer.WriteElementString("CategoryName", current.CategoryName);
            XmlHelper.WriteElementLong(writer, "MarketCategoryId", current.MarketCategoryId);
            XmlHelper.WriteElementLong(writer, "GroupId", current.GroupId);
            writer.WriteElementString("GroupName", current.GroupName);
            writer.WriteElementString("GroupType", current.GroupType.ToString());
            writer.WriteElementString("ExchangeSymbol", current.ExchangeSymbol);
            XmlHelper.WriteElementLong(writer, "ExchangeId", current.ExchangeId);
            XmlHelper.WriteElementInt(writer, "Flags", current.Flags);
            writer.WriteElementString("MarketType", current.MarketType.ToString());

            writer.WriteStartElement("Symbols");
            foreach (Symbol symbol in current.Symbols)
            {
                writer.WriteStartElement("Symbol");
                symbol.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion

        #region Entity overrides

        /// <summary>
        /// After the struct copy, both markets would share one list; the next line replaces it with
        /// a new list holding the same Symbol objects. Adding or removing symbols on one market
        /// then does not affect the other, but edits to a shared Symbol show in both.
        /// </summary>
        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            ComplexMarket complex = source as ComplexMarket;
            if (complex != null)
            {
                current = complex.current;
                current.Symbols = new List<Symbol>(complex.current.Symbols);
            }
        }
        #endregion

        #region Init

        /// <summary>
        /// Starts with zero ids, empty names, the Security group, the Cash type and an empty symbol
        /// list, which is the list DoReadXml later appends to.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            current.MarketId = 0;
            current.MarketName = string.Empty;
            current.CategoryId = 0;
            current.CategoryName = string.Empty;
            current.MarketCategoryId = 0;
            current.GroupId = 0;
            current.GroupName = string.Empty;
            current.GroupType = GroupType.Security;
            current.ExchangeSymbol = string.Empty;
            current.ExchangeId = 0;
            current.Flags = 0;
            current.MarketType = MarketType.Cash;
            current.Symbols = new List<Symbol>();
        }

        #endregion

        #region Transaction support

        /// <summary>
        /// Gives the copied struct its own list, so symbols added or removed after the backup are
        /// undone by a restore; changes made inside a Symbol object are not captured.
        /// </summary>
        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();

            var data = current;
            data.Symbols = new List<Symbol>(current.Symbols);
            backup = data;
        }

        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();

            backup = null;
        }

        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();

            // Needs a backup, because backup.Value throws InvalidOperationException when none
            // exists. The backup's list becomes the live list, and the snapshot is then cleared.
            current = backup.Value;
            backup = null;
        }
        #endregion

        #region Validation

        protected override void Validate()
        {
            base.Validate();
        }
        #endregion

        #region API

        /// <summary>
        /// Returns the live list and not a copy, so changes made through it skip notifications and
        /// the description cache.
        /// </summary>
        public List<Symbol> GetSymbols()
        {
            return current.Symbols;
        }

        /// <summary>
        /// Rebuilds and returns the cache on every call; ToDictionary throws ArgumentException if
        /// two symbols share an Id.
        /// </summary>
        public Dictionary<long, string> MarketSymbolDescriptions()
        {
            symbolDescriptions = current.Symbols.ToDictionary(x => x.Id, x => x.Description);
            return symbolDescriptions;
        }

        /// <summary>
        /// A null list, or the list already held, returns false and changes nothing. Otherwise,
        /// symbols whose MarketId equals this entity's ID have their pending changes accepted and
        /// the others are left alone. The caller's list object then becomes the live list and the
        /// cache is rebuilt, with no property-change notification.
        /// </summary>
        public bool SetSymbols(List<Symbol> symbols)
        {
            if (symbols != null && current.Symbols != symbols)
            {
                foreach (var symbol in symbols
                    .Where(s => s.MarketId == ID))
                {
                    if (symbol.IsChanged)
                        symbol.AcceptChanges();
                }
                current.Symbols = symbols;
                symbolDescriptions = symbols.ToDictionary(x => x.Id, x => x.Description);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects null and any symbol already in the list, as found by List.Contains with Symbol's
        /// equality. A symbol from another market is re-pointed to this ID and then has
        /// AcceptChanges called if it shows changes, so a symbol with MarketId 7 added to market 12
        /// ends up with MarketId 12.
        /// </summary>
        public bool AddSymbol(Symbol symbol)
        {
            if (symbol != null && !HasSymbol(symbol))
            {
                if (symbol.MarketId != ID)
                {
                    symbol.MarketId = ID;
                    if (symbol.IsChanged)
                        symbol.AcceptChanges();
                }
                current.Symbols.Add(symbol);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for a null or absent symbol; List.Remove removes only the first equal
        /// entry.
        /// </summary>
        public bool RemoveSymbol(Symbol symbol)
        {
            if (symbol != null && HasSymbol(symbol))
            {
                current.Symbols.Remove(symbol);
                return true;
            }
            return false;
        }
        
        public bool HasSymbol(Symbol symbol)
        {
            return current.Symbols.Contains(symbol);
        }

        /// <summary>
        /// Matches by Id instead of by object equality, so a different instance with the same Id
        /// counts as present.
        /// </summary>
        public bool HasSymbolId(long symbolId)
        {
            return current.Symbols.Any(s => s.Id == symbolId);
        }

        /// <summary>
        /// An empty list returns false and raises nothing; otherwise the list is cleared in place
        /// between the changing and changed notifications.
        /// </summary>
        public bool ClearAllSymbols()
        {
            if (current.Symbols.Any())
            {
                NotifyPropertyChanging("Symbols");
                current.Symbols.Clear();
                NotifyPropertyChanged("Symbols");
                return true;
            }
            return false;
        }

        #endregion

        #region String overrides

        /// <summary>
        /// Shows the base text followed by the market name in parentheses.
        /// </summary>
        public override string ToString()
        {
            return StringHelper.FormatWith("{0} ({1})", base.ToString(), MarketName);
        }
        #endregion
    }
}
