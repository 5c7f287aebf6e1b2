/*
 * Three singleton mappers move report indicators, rollovers and scans between entity objects and
 * SQL commands. AddParameters copies an entity's values into a command's parameter collection
 * under names read from StringTable. FillEntity sets an entity's properties from the current
 * result record by column position. Each method throws the exception built from VPADOInvalidEntity
 * when handed an entity of another type, and none of the mappers loads from a DataRow. The report
 * indicator mapper also builds an in-memory table of three Guid columns in OnNotImplemented and
 * fills it from a Hashtable in ApplyCache, which uses Table without creating it.
 */
using System;
using System.Data.Linq;

namespace Holders {
    internal sealed class ReportIndicatorMapper : EntityDataAccess {
        private ReportIndicatorMapper() {
        }
        /// <summary>
        /// Built once by the static initializer; the private constructor means Instance is the only
        /// way to reach a mapper.
        /// </summary>
        private static readonly ReportIndicatorMapper instance = new ReportIndicatorMapper();

        public static ReportIndicatorMapper Instance {
            get {
                return instance;
            }
        }

        /// <summary>
        /// For each of the three values, ValueHolder058 looks up a parameter in j by a name from
        /// StringTable, and Holder025 receives that parameter with the value read from the
        /// indicator.
        /// </summary>
        protected override void AddParameters(VPModel.Entity i, System.Data.SqlClient.SqlParameterCollection j) {
            VPModel.ReportIndicator k = i as VPModel.ReportIndicator;
            if (k == null)
                throw ValueHolder042.Create(
    LocalizedStrings.VPADOInvalidEntity);
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(1921)), (object)ValueHolder082.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(8412)), (object)SingletonHolder048.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(4507)), (object)InstanceHolder1322.Invoke(k));
        }
        protected internal override void FillEntity(VPModel.Entity i) {
            VPModel.ReportIndicator k = i as VPModel.ReportIndicator;
            // The type test is made on i, so k is never null past this point.
            if (!(i is VPModel.ReportIndicator)) {
                throw ValueHolder042.Create(LocalizedStrings.VPADOInvalidEntity);
            }
            // Columns are read by position, 0 to 2, so the query's select list must keep this
            // order and supply all three Guid values.
            int j = 0;
            InstanceHolder1012.Invoke(k, GetGuid(j++));
            ValueHolder008.Invoke(k, GetGuid(j++));
            InstanceHolder0242.Invoke(k, GetGuid(j++));
        }

        /// <summary>
        /// Always throws, so report indicators can only be loaded through FillEntity.
        /// </summary>
        protected override void FillEntityFromRow(System.Data.DataRow i, VPModel.Entity j) {
            throw ValueHolder002.Create();
        }

        protected override void OnNotImplemented() {
            // Table is built only while it is null, so repeated calls keep the columns already
            // added instead of adding them again.
            if (null == Table) {
                Table = Marker89.Create(StringTable.ReadString(921));
                // These three column names come from the same StringTable entries that ApplyCache
                // uses to fill each row, so the two methods must change together.
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create(StringTable.ReadString(2068), VioletLedger.Create(typeof(System.Guid).TypeHandle)));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create(StringTable.ReadString(8431), VioletLedger.Create(typeof(System.Guid).TypeHandle)));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create(StringTable.ReadString(4627), VioletLedger.Create(typeof(System.Guid).TypeHandle)));
            }
        }

        protected override void ApplyCache(System.Collections.Hashtable i) {
            // Runs on the same object that the loop later adds rows to, before any row is added.
            SingletonHolder005.Invoke(Sentinel18.Invoke(Table));

            System.Collections.IEnumerator j = ValueHolder017.Invoke(SlateRegistry.Invoke(i));
            try {
                while (RedCache.Invoke(j)) {
                    // Every element must be a ReportIndicator; any other object makes the cast
                    // throw and ends the loop.
                    VPModel.ReportIndicator k = (VPModel.ReportIndicator)ValueHolder085.Invoke(j);
                    System.Data.DataRow l = SingletonHolder112.Invoke(Table);

                    // A row carries the same three values, from the same getters, that
                    // AddParameters sends as command parameters.
                    Sentinel71.Invoke(l, StringTable.ReadString(2068), (object)ValueHolder082.Invoke(k));
                    Sentinel71.Invoke(l, StringTable.ReadString(8431), (object)(SingletonHolder048.Invoke(k)));
                    Sentinel71.Invoke(l, StringTable.ReadString(4627), (object)(InstanceHolder1322.Invoke(k)));
                    CoralBucket.Invoke(Sentinel18.Invoke(Table), l);
                }
            }
            finally {
                // The enumerator is disposed even if a cast or row operation throws, as a foreach
                // loop would do.
                System.IDisposable k = j as System.IDisposable;
                if (k != null) Sentinel11.Invoke(k);
            }
        }
    }
    internal sealed class RolloverMapper : EntityDataAccess {
        private RolloverMapper() {
        }
        private static readonly RolloverMapper instance = new RolloverMapper();

        public static RolloverMapper Instance {
            get {
                return instance;
            }
        }

        /// <summary>
        /// The four parameter names and values follow the same lookup pattern as in
        /// ReportIndicatorMapper; the name read from entry 1921 is shared by all three mappers.
        /// </summary>
        protected override void AddParameters(VPModel.Entity i, System.Data.SqlClient.SqlParameterCollection j) {
            VPModel.Rollover k = i as VPModel.Rollover;
            if (k == null) {
                throw ValueHolder042.Create(LocalizedStrings.VPADOInvalidEntity);
            }
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(1921)), (object)Sentinel29.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(4758)), (object)CopperShelf.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(8448)), SingletonHolder125.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(8467)), (object)SingletonHolder064.Invoke(k));
        }

        protected internal override void FillEntity(VPModel.Entity i) {
            VPModel.Rollover k = i as VPModel.Rollover;
            if (!(i is VPModel.Rollover)) {
                throw ValueHolder042.Create(LocalizedStrings.VPADOInvalidEntity);
            }
            // Positions 0 to 3 must hold two longs, a string and a DateTime, in that order.
            int j = 0;
            InstanceHolder0162.Invoke(k, GetLong(j++));
            InstanceHolder065.Invoke(k, GetLong(j++));
            Sentinel68.Invoke(k, GetString(j++));
            Marker41.Invoke(k, GetDateTime(j++));
        }

        /// <summary>
        /// Always throws the exception built from VPADONotImplemented, like ScanMapper.
        /// </summary>
        protected override void FillEntityFromRow(System.Data.DataRow i, VPModel.Entity j) {
            throw ValueHolder042.Create(LocalizedStrings.VPADONotImplemented);
        }
    }
    internal sealed class ScanMapper : EntityDataAccess {
        private ScanMapper() {
        }
        private static readonly ScanMapper instance = new ScanMapper();
        /// <summary>
        /// Sends six values, one more than the number of result columns it reads in FillEntity, so
        /// parameter order and column order are separate contracts.
        /// </summary>
        protected override void AddParameters(VPModel.Entity i, System.Data.SqlClient.SqlParameterCollection j) {
            VPModel.Scan k = i as VPModel.Scan;
            if (k == null)
                throw ValueHolder042.Create(
    LocalizedStrings.VPADOInvalidEntity);
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(1921)), (object)ValueHolder082.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(8490)), (object)CoralLocker.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(8515)), ValueHolder032.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(4587)), (object)InstanceHolder0032.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(8530)), (object)InstanceHolder0692.Invoke(k));
            Holder025.Invoke(ValueHolder058.Invoke(j, StringTable.ReadString(8545)), (object)InstanceHolder0952.Invoke(k));
        }
        protected internal override void FillEntity(VPModel.Entity i) {
            VPModel.Scan k = i as VPModel.Scan;
            if (!(i is VPModel.Scan)) {
                throw ValueHolder042.Create(LocalizedStrings.VPADOInvalidEntity);
            }
            // Positions 0 to 5 must be Guid, Guid, byte array, bool, int and bool.
            // InstanceHolder1012 receives the column 0 value here just as it does for report
            // indicators.
            int j = 0;
            InstanceHolder1012.Invoke(k, GetGuid(j++));
            Holder084.Invoke(k, GetGuid(j++));
            ValueHolder026.Invoke(k, GetBytes(j++));
            Sentinel67.Invoke(k, GetBool(j++));
            Holder110.Invoke(k, GetInt(j++));
            Holder066.Invoke(k, GetBool(j++));
        }

        protected override void FillEntityFromRow(System.Data.DataRow i, VPModel.Entity j) {
            throw ValueHolder042.Create(LocalizedStrings.VPADONotImplemented);
        }

        public static ScanMapper Instance {
            get {
                return instance;
            }
        }
    }
}
