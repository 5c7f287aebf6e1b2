/*
 * Declares a view over several symbols, with whole-list replacement, lookup by numeric id or by
 * name, single add and remove, a membership test and clearing; every mutator returns a bool.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Shared;

namespace DataModel
{
    public interface IMultiMarketView : IView
    {
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Symbol[] GetSymbols();
        bool SetSymbols(List<Symbol> symbols);
        Symbol GetSymbol(long id);
        Symbol GetSymbol(string name);
        bool AddSymbol(Symbol symbol);
        bool RemoveSymbol(Symbol symbol);
        bool HasSymbol(Symbol symbol);
        bool ClearSymbols();
    }
}
