/*
 * Orders intermarket views by category, then sector, then market name; each later key only breaks
 * ties.
 */
using System.Collections.Generic;
using CyriRaMgr;

namespace Licensing {
    internal sealed class ViewIntermarketComparer : IComparer<ViewIntermarket> {
        public ViewIntermarketComparer() {
        }
        public int Compare(ViewIntermarket a, ViewIntermarket b) {
            // string.Compare ranks null below any non-null string.
            var e = string.Compare(a.Category, b.Category);
            if(e == 0) {
                e = string.Compare(a.Sector, b.Sector);
                if(e == 0) {
                    e = string.Compare(a.MarketName, b.MarketName);
                }
            }
            return e;
        }
    }
}
