/*
 * Holds an intermarket's category, sector, market name and symbol, and fetches the time window of
 * data available for it from a remote data service. GetEdgeTimeAsync loads the market's symbols
 * and picks one. On a background task it asks the service for that symbol's edge time on 15-minute
 * bars, then writes the earliest and latest fetch times into From and To. It returns null without
 * starting work when the ID is not positive or no symbol list is loaded.
 */
using DataModel;
using Shared;
using System;
using System.Linq;
using System.Threading.Tasks;
using Utility;
using Utility.Helpers;
using VPAdo;

namespace CyriRaMgr
{
    public class ViewIntermarket
    {
        public long intermarketID { get; set; }
        public string Category { get; set; }
        public string Sector { get; set; }
        public string MarketName { get; set; }
        public string MarketSymbol { get; set; }
        public DateTime From { get; set; } = DateTime.MinValue;
        public DateTime To { get; set; } = DateTime.MinValue;

        internal Task GetEdgeTimeAsync( string username, string password )
        {
            if ( intermarketID > 0 )
            {
                var symbols = Ado.Instance.NonVolatileData.LoadSymbolsByMarket( intermarketID );

                if ( symbols == null )
                    return null;

                return Task.Factory.StartNew( () =>
                {
                    // With several symbols, a Spot contract is preferred and Cash is the fallback;
                    // a lone symbol is taken as is.
                    var es = symbols.Count > 1 ? symbols.Where( s => s.ContractType == ContractType.Spot ).FirstOrDefault() ?? symbols.Where( s => s.ContractType == ContractType.Cash ).FirstOrDefault() : symbols.Single();

                    var request = new TelmeVo.PriviRio.GetEdgeTimeRequest()
                    {
                        clientId = username,
                        password = password,
                        symbolId = (int)es.ID,
                        duration = Shared.BarDuration.Minute15
                    };

                    var response = TelmeVo.PriviRio.DataServiceClient.Invoke( proxy => proxy.GetEdgeTime( request ), TelmeVo.PriviRio.ApiMethod.GetEdgeTime.ToString() );

                    if ( response == null )
                        return;

                    var et = response.GetEdgeTimeResult;

                    // Falls back to DateTime.MinValue, matching the property default, when no time
                    // is produced.
                    From = ValueHelper.ValueOf( et, t => t.EarliestTimeToFetchData ) ?? DateTime.MinValue;
                    To = ValueHelper.ValueOf( et, t => t.LatestTimeToFetchData ) ?? DateTime.MinValue;
                } );
            }

            return null;
        }
    }
}
