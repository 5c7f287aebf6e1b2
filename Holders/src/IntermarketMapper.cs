/*
 * Stores and loads links between two markets: a key, source and target IDs, a date, an enabled
 * flag and a value. AddParameters writes these six fields to named command parameters. FillEntity
 * reads them by position from the current record. FillEntityFromRow reads them from a DataRow by
 * column names taken from StringTable. Both load paths set the same six properties.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using VPModel;

namespace Holders
{
    internal sealed class IntermarketMapper : EntityDataAccess
    {
        #region Singleton

        private IntermarketMapper() { }
        /// <summary>
        /// Single shared instance, reached only through Instance.
        /// </summary>
        private readonly static IntermarketMapper _Instance = new IntermarketMapper();
        public static IntermarketMapper Instance { get { return _Instance; } }

        #endregion 

        #region Factory Members

        protected override void AddParameters(Entity entry, SqlParameterCollection comm)
        {
            var iObj = entry as Intermarket;
            // Null or any non-Intermarket entity is rejected before parameters are touched.
            if (null == iObj) throw new VPException(LocalizedStrings.VPADOInvalidEntity);

            comm[Params.VP003_UniqueKey].Value = iObj.Id;
            comm[Params.VP003_Source_CO_ID].Value = iObj.MarketId;
            comm[Params.VP003_Target_CO_ID].Value = iObj.ParentMarketId;
            comm[Params.VP003_Date].Value = iObj.DeliveryDate;
            comm[Params.VP003_Enabled].Value = iObj.IsChecked;
            comm[Params.VP003_Value].Value = iObj.Correlation;
        }

        protected internal override void FillEntity(Entity entry)
        {
            var iObj = entry as Intermarket;
            if (null == iObj) throw new VPException(LocalizedStrings.VPADOInvalidEntity);

            // Column order must be key, source, target, date, enabled, value; i advances once per
            // read.
            int i = 0;
            iObj.Id = GetLong(i++);
            iObj.MarketId = GetLong(i++);
            iObj.ParentMarketId = GetLong(i++);
            iObj.DeliveryDate = GetDateTime(i++);
            iObj.IsChecked = GetBool(i++);
            iObj.Correlation = GetDouble(i++);
        }

        protected override void FillEntityFromRow(DataRow row, Entity entry)
        {
            var iObj = entry as Intermarket;
            if (null == iObj) throw new VPException(LocalizedStrings.VPADOInvalidEntity);

            // Each cell is converted to text first, so a DBNull becomes an empty string, which
            // Convert.ToInt64 rejects with a FormatException.
            var uk = Convert.ToInt64(row[StringTable.ReadString(2068)].ToString());
            var sCO = Convert.ToInt64(row[StringTable.ReadString(6731)].ToString());
            var tCO = Convert.ToInt64(row[StringTable.ReadString(6748)].ToString());
            var date = row[StringTable.ReadString(6777)].ToString();
            var enabled = row[StringTable.ReadString(6364)].ToString();
            var value = row[StringTable.ReadString(6802)].ToString();

            iObj.Id = uk;
            iObj.MarketId = sCO;
            iObj.ParentMarketId = tCO;
            // The date and the value are parsed with the current thread culture they were written
            // in above, since no provider is passed. The flag must read "True" or "False" in any
            // case.
            iObj.DeliveryDate = Convert.ToDateTime(date);
            iObj.IsChecked = Convert.ToBoolean(enabled);
            iObj.Correlation = Convert.ToDouble(value);
        }
        
        #endregion
    }
}
