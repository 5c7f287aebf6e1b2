/*
 * Holds a view's symbols and indicators as two lists inside a private struct and reads, writes,
 * copies, snapshots and validates them through the overridden Entity hooks. DoReadXml appends to
 * the lists, so it relies on InitializeData having created them. Copy and backup build new lists
 * holding the same Symbol and Indicator objects, so list edits after a snapshot are undone by
 * restore but changes made inside those objects are not. Symbol changes raise "Symbols" change
 * events; the indicator methods change their list without any notification. Lookups return the
 * first match, or null when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Utility.Helpers;
using Shared;

namespace DataModel
{
    [System.Serializable]
    public class MultiMarketView : View, IMultiMarketView
    {
        /// <summary>
        /// Copying this struct only copies the two list references, which is why copy and backup
        /// build fresh lists explicitly.
        /// </summary>
        private struct MyData
        {
            public List<Symbol> Symbols { get; set; }
            public List<Indicator> Indicators { get; set; }
        }

        #region Data Members

        /// <summary>
        /// Null when no snapshot is held; otherwise it owns lists separate from those in current.
        /// </summary>
        private MyData? backup;
        private MyData current;

        #endregion
        #region Constructor

        public MultiMarketView() { }

        #endregion
        #region XML serialization and deserialization

        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);

            element.ForEachItem("Symbols", "Symbol", symbolElement =>
            {
                Symbol symbol = new Symbol();
                // The view is passed as owner to each child, and each item is appended after
                // whatever the list already holds.
                symbol.ReadXml(symbolElement, this);
                current.Symbols.Add(symbol);
            });

            element.ForEachItem("Indicators", "Indicator", indicatorElement =>
            {
                Indicator indicator = new Indicator();
                indicator.ReadXml(indicatorElement, this);
                current.Indicators.Add(indicator);
            });
        }

        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);

            // Each list becomes a wrapper element with one child element per item, using the names
            // DoReadXml reads; an empty list still writes an empty wrapper.
            writer.WriteStartElement("Symbols");
            foreach (Symbol symbol in current.Symbols)
            {
                writer.WriteStartElement("Symbol");
                symbol.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Indicators");
            foreach (Indicator indicator in current.Indicators)
            {
                writer.WriteStartElement("Indicator");
                indicator.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion

        #region Overrides

        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            //Copy all content into this entity
            MultiMarketView entity = source as MultiMarketView;
            if (entity != null)
            {
                // New lists keep later adds and removes on either view apart, but the Symbol and
                // Indicator objects themselves stay shared with the source.
                current = new MyData
                {
                    Symbols = new List<Symbol>(entity.current.Symbols),
                    Indicators = new List<Indicator>(entity.current.Indicators)
                };
            }

        }

        protected override void InitializeData()
        {
            base.InitializeData();

            // Both lists have to exist before DoReadXml or any add method runs, since those call
            // Add on them.
            current.Symbols = new List<Symbol>();
            current.Indicators = new List<Indicator>();
        }

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();
            // The lists are copied, not just referenced, so adds and removes made after the
            // snapshot do not reach it.
            backup = new MyData
            {
                Symbols = new List<Symbol>(current.Symbols),
                Indicators = new List<Indicator>(current.Indicators)
            };
        }

        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();
            backup = null;
        }

        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();
            // Puts the snapshot lists back; requires an uncleared backup, otherwise Value throws
            // InvalidOperationException.
            current = backup.Value;
            backup = null;
        }

        protected override void Validate()
        {
            base.Validate();

            // Each collection is validated under its own name, indicators first, then symbols.
            this.ValidateCollection("Indicator", current.Indicators);
            this.ValidateCollection("Symbol", current.Symbols);
        }

        #endregion
        #region Indicator Summary

        public bool AddIndicator(Indicator indicator)
        {
            // Duplicates are refused through List.Contains, so equality is whatever Indicator's
            // Equals defines; unlike the symbol methods, no change events are raised.
            if (!HasIndicator(indicator))
            {
                current.Indicators.Add(indicator);
                return true;
            }
            return false;
        }

        public bool RemoveIndicator(Indicator indicator)
        {
            // Returns whether the item was found and removed.
            return current.Indicators.Remove(indicator);
        }

        public Indicator[] GetIndicators()
        {
            // Returns a copy, so changing the array does not change the view.
            return current.Indicators.ToArray();
        }

        public Indicator GetIndicator(long id)
        {
            // First indicator whose ID matches, or null.
            return current.Indicators.FirstOrDefault(ind => ind.ID == id);
        }

        public bool HasIndicator(Indicator indicator)
        {
            return indicator != null && current.Indicators.Contains(indicator);
        }

        public Indicator GetIndicatorByAbbreviation(string abbreviation)
        {
            foreach (Indicator indicator in current.Indicators)
            {
                // Exact, case-sensitive match; the first hit wins.
                if (indicator.Abbreviation == abbreviation)
                    return indicator;
            }
            return null;
        }

        public Indicator GetIndicatorByAbbreviation(string abbreviation, string copyId)
        {
            foreach (Indicator indicator in current.Indicators)
            {
                // Both the abbreviation and CopyId must match exactly.
                if (indicator.Abbreviation == abbreviation && indicator.CopyId == copyId)
                    return indicator;
            }
            return null;
        }

        public Indicator GetIndicatorFromItemKey(string itemKey)
        {
            // The indicator name is the text before the first dot, e.g. "ABC.X" gives "ABC"; a key
            // without a dot is used whole. itemKey must not be null.
            string indName = itemKey.Split('.').First();
            return GetIndicatorByAbbreviation(indName);
        }

        public IndicatorItem GetIndicatorItemFromItemKey(string itemKey)
        {
            // Needs at least one dot: "ABC.X" looks up indicator ABC and then its item X, any
            // further pieces are ignored, and a key without a dot throws IndexOutOfRangeException
            // here at pieces[1].
            string[] pieces = itemKey.Split('.');
            string indName = pieces[0];
            string itemName = pieces[1];

            Indicator indicator = GetIndicatorByAbbreviation(indName);
            if (indicator != null)
            {
                foreach (IndicatorItem ind in indicator.GetIndicatorItems())
                {
                    if (ind.Abbreviation == itemName)
                        return ind;
                }
            }

            return null;
        }

        public bool ClearIndicators()
        {
            // Returns true only if there was something to clear; no change events are raised.
            if ( current.Indicators.Count > 0 )
            {
                current.Indicators.Clear();
                return true;
            }

            return false;
        }
        #endregion
        #region Symbol Summary

        public Symbol[] GetSymbols()
        {
            // Array copy, detached from the internal list.
            return current.Symbols.ToArray();
        }

        public Symbol GetSymbol(long id)
        {
            foreach (Symbol tmpSym in current.Symbols)
            {
                // First symbol whose ID matches, or null.
                if (tmpSym.ID == id)
                {
                    return tmpSym;
                }
            }
            return null;
        }

        public Symbol GetSymbol(string name)
        {
            foreach (Symbol tmpSym in current.Symbols)
            {
                if (tmpSym.Name == name)
                {
                    return tmpSym;
                }
            }
            return null;
        }

        public bool SetSymbols(List<Symbol> symbols)
        {
            // The passed list itself becomes the view's list, so later edits to it by the caller
            // show up here; null or the same reference is refused and returns false.
            if (symbols != null && current.Symbols != symbols)
            {
                NotifyPropertyChanging("Symbols");
                current.Symbols = symbols;
                NotifyPropertyChanged("Symbols");
                return true;
            }

            return false;
        }

        public bool AddSymbol(Symbol symbol)
        {
            // Duplicates, as judged by Symbol's Equals, are refused and return false without
            // raising events.
            if (!HasSymbol(symbol))
            {
                NotifyPropertyChanging("Symbols");
                current.Symbols.Add(symbol);
                NotifyPropertyChanged("Symbols");
                return true;
            }

            return false;
        }

        public bool RemoveSymbol(Symbol symbol)
        {
            // Checking first keeps events from firing when the symbol is not in the list.
            if (HasSymbol(symbol))
            {
                NotifyPropertyChanging("Symbols");
                current.Symbols.Remove(symbol);
                NotifyPropertyChanged("Symbols");
                return true;
            }

            return false;
        }

        public bool HasSymbol(Symbol symbol)
        {
            return symbol == null ? false : current.Symbols.Contains(symbol);
        }

        public bool ClearSymbols()
        {
            // Events fire and true is returned only when the list had items.
            if (current.Symbols.Count > 0)
            {
                NotifyPropertyChanging("Symbols");
                current.Symbols.Clear();
                NotifyPropertyChanged("Symbols");
                return true;
            }
            return false;
        }
        #endregion
    }
}
