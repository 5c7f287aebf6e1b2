/*
 * Serialisable record tying a symbol id and name to one date; TransitionDates stores a list of
 * them.
 */
using System;
using System.Xml.Serialization;

namespace DataModel
{
    public class ContinuousContractTransitionDateData
    {
        public int SymbolId { get; set; }
        public string SymbolName { get; set; }
        public DateTime Date { get; set; }

        public ContinuousContractTransitionDateData() { }
    }
}
