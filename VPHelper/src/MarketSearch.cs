/*
 * Finds cached markets whose symbol or description matches a text pattern, then lets a caller step
 * through the matches one at a time. Search rebuilds a shared static result list sorted by symbol.
 * GetFirst, GetNext, GetPrevious and GetLast move a shared index over that list, so the position
 * belongs to the last search and every caller sees it. FindRecord turns the index into a market
 * and keeps it as the current one. Only markets holding at least one contract are ever listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VPModel;
using VPAdo;
using System.Windows.Forms;
using VPProv;
using App.Metadata;

namespace VPHelper
{
    public static class MarketSearch
    {
        /// <summary>
        /// Market last picked by FindRecord. It is kept when FindRecord finds nothing at the index,
        /// and Search returns it unchanged for a SearchFor outside its switch.
        /// </summary>
        private static Market _market = null;
        /// <summary>
        /// Zero-based position among the stored matches; the navigation methods change it and
        /// FindRecord reads it.
        /// </summary>
        private static int _index = 0;
        /// <summary>
        /// Matches of the latest search keyed by symbol, so iteration follows symbol order;
        /// SortedDictionary.Add throws if a symbol is added twice.
        /// </summary>
        private static SortedDictionary<string, Market> _markets = new SortedDictionary<string, Market>();

        public static int MarketsFound { get { return _markets.Count(); } }
        public static int CurrentRecord { get { return _index; } }

        /// <summary>
        /// Casts the integer options to SearchFor and SearchBy, trims the text and ignores case
        /// unless matchCase is set. A symbol or market search with no match shows a not-found
        /// message box and returns null; otherwise the first match is returned.
        /// </summary>
        public static Market Search(string searchString, int sFor, int sBy, bool matchCase)
        {
            string _searchString = searchString.Trim();
            SearchBy _searchBy = (SearchBy)sBy;
            SearchFor _searchFor = (SearchFor)sFor;
            StringComparison _searchComparison = matchCase ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            switch (_searchFor)
            {
                case SearchFor.Symbol:
                    _market = _searchSymbol(_searchString, _searchBy, _searchFor, _searchComparison);
                    if (_market == null)
                        MessageBox.Show(string.Format(CoreVPCnstMsg.SYMREC_NOT_FOUND, _searchBy, _searchString), Strings.VPDefault);
                    break;

                case SearchFor.Market:
                    _market = _searchDescription(_searchString, _searchBy, _searchFor, _searchComparison);
                    if (_market == null)
                        MessageBox.Show(string.Format(CoreVPCnstMsg.SYMREC_NOT_FOUND, _searchBy, _searchString), Strings.VPDefault);
                    break;
                default:
                    break;
            }

            return _market;
        }

        /// <summary>
        /// No upper bound check: past the last match FindRecord matches no position and returns the
        /// market it already held.
        /// </summary>
        public static Market GetNext()
        {
            if (_markets != null)
            {
                if (_markets.Count() > 0)
                {
                    _index++;
                    return FindRecord();
                }
            }

            return null;
        }

        /// <summary>
        /// No lower bound check: at index -1 FindRecord likewise returns the market it already
        /// held.
        /// </summary>
        public static Market GetPrevious()
        {
            if (_markets != null)
            {
                if (_markets.Count() > 0)
                {
                    _index--;
                    return FindRecord();
                }
            }

            return null;
        }

        public static Market GetFirst()
        {
            if (_markets != null)
            {
                if (_markets.Count() > 0)
                {
                    _index = 0;
                    return FindRecord();
                }
            }

            return null;
        }

        public static Market GetLast()
        {
            if (_markets != null)
            {
                if (_markets.Count() > 0)
                {
                    _index = _markets.Count() - 1;
                    return FindRecord();
                }
            }

            return null;
        }

        /// <summary>
        /// True only with two or more matches, so a single match gives false.
        /// </summary>
        public static bool ListPresent()
        {
            return (_markets.Count() > 1);
        }

        /// <summary>
        /// True whenever the index is not 0, e.g. _index 2 gives true and _index 0 gives false.
        /// </summary>
        public static bool OnFirstRecord()
        {
            return (_index != 0);
        }

        /// <summary>
        /// True unless the index is on the last match; with three matches, _index 2 gives false.
        /// </summary>
        public static bool OnLastRecord()
        {
            return (_index != _markets.Count() - 1);
        }

        /// <summary>
        /// Clears the previous results and resets the index, adds each cached market with contracts
        /// whose symbol matches, and returns the first match through FindRecord.
        /// </summary>
        private static Market _searchSymbol(string searchString, SearchBy searchBy, SearchFor searchFor, StringComparison sc)
        {
            if (_markets != null)
            {
                _markets.Clear();
                _market = null;
                _index = 0;
            }

            string _search = searchString.ToUpper();                
            switch (searchBy)
            {
                case SearchBy.Contains:
                    foreach (Market tmp in Ado.Instance.Cache.Markets.Values)
                    {
                        if (tmp.Symbol.IndexOf(searchString, sc) >= 0)
                            if (tmp.Contracts.Count > 0)
                                _markets.Add(tmp.Symbol, tmp);
                    } break;

                case SearchBy.StartsWith:
                    // The case-insensitive prefix test upper-cases both sides. The case-sensitive
                    // branch uses StartsWith(string), which compares with the current culture.
                    if (sc == StringComparison.CurrentCultureIgnoreCase)
                    {
                        foreach (Market tmp in Ado.Instance.Cache.Markets.Values)
                        {
                            if (tmp.Symbol.ToUpper().StartsWith(_search))
                                if (tmp.Contracts.Count > 0)
                                    _markets.Add(tmp.Symbol, tmp);
                        }
                    }
                    else
                    {
                        foreach (Market tmp in Ado.Instance.Cache.Markets.Values)
                        {
                            if (tmp.Symbol.StartsWith(searchString))
                                if (tmp.Contracts.Count > 0)
                                    _markets.Add(tmp.Symbol, tmp); 
                        }
                    } break;
                case SearchBy.EndsWith:
                    foreach (Market tmp in Ado.Instance.Cache.Markets.Values)
                    {
                        if (tmp.Symbol.EndsWith(searchString, sc))
                            if (tmp.Contracts.Count > 0)
                                _markets.Add(tmp.Symbol, tmp);
                    } break;
            }

            return FindRecord();
        }

        /// <summary>
        /// Same flow as _searchSymbol but tests Description; results are still keyed and ordered by
        /// symbol.
        /// </summary>
        private static Market _searchDescription(string searchString, SearchBy searchBy, SearchFor searchFor, StringComparison sc)
        {
            if (_markets != null)
            {
                _markets.Clear();
                _market = null;
                _index = 0;
            }
            
            switch (searchBy)
            {
                case SearchBy.Contains:
                    foreach (Market tmp in Ado.Instance.Cache.Markets.Values)
                    {
                        if (tmp.Description.IndexOf(searchString, sc) >= 0)
                            if (tmp.Contracts.Count > 0)
                                _markets.Add(tmp.Symbol, tmp);
                    } break;
                case SearchBy.StartsWith:
                    foreach (Market tmp in Ado.Instance.Cache.Markets.Values)
                    {
                        if (tmp.Description.StartsWith(searchString, sc))
                            if (tmp.Contracts.Count > 0)
                                _markets.Add(tmp.Symbol, tmp);
                    } break;
                case SearchBy.EndsWith:
                    foreach (Market tmp in Ado.Instance.Cache.Markets.Values)
                    {
                        if (tmp.Description.EndsWith(searchString, sc))
                            if (tmp.Contracts.Count > 0)
                                _markets.Add(tmp.Symbol, tmp);
                    } break;
            }

            return FindRecord();
        }

        /// <summary>
        /// Counts the stored markets from 0 in symbol order and keeps the one at _index; with
        /// matches AA, BB, CC and _index 1 it sets and returns BB. An empty list returns null at
        /// once.
        /// </summary>
        private static Market FindRecord()
        {
            if (_markets.Count() == 0) return null;
           
            int i = -1;
            foreach (Market tmp in _markets.Values.Where(mkt => mkt.Contracts.Count > 0))
            {
                i++;
                if (i == _index)
                {
                    _market = tmp;
                    break;
                }
            }

            return _market;
        }    
    }
}
