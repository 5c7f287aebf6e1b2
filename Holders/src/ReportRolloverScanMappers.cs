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
using System.Data;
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
        /// Each of the three values read from the indicator goes to the parameter of j named by
        /// StringTable.
        /// </summary>
        protected override void AddParameters(VPModel.Entity i, System.Data.SqlClient.SqlParameterCollection j) {
            VPModel.ReportIndicator k = i as VPModel.ReportIndicator;
            if (k == null)
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            j[StringTable.ReadString(1921)].Value = (object)k.Id;
            j[StringTable.ReadString(8412)].Value = (object)k.ReportId;
            j[StringTable.ReadString(4507)].Value = (object)k.IndicatorId;
        }
        protected internal override void FillEntity(VPModel.Entity i) {
            VPModel.ReportIndicator k = i as VPModel.ReportIndicator;
            // The type test is made on i, so k is never null past this point.
            if (!(i is VPModel.ReportIndicator)) {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            // Columns are read by position, 0 to 2, so the query's select list must keep this
            // order and supply all three Guid values.
            int j = 0;
            k.Id = GetGuid(j++);
            k.ReportId = GetGuid(j++);
            k.IndicatorId = GetGuid(j++);
        }

        /// <summary>
        /// Always throws, so report indicators can only be loaded through FillEntity.
        /// </summary>
        protected override void FillEntityFromRow(System.Data.DataRow i, VPModel.Entity j) {
            throw new NotSupportedException();
        }

        protected override void OnNotImplemented() {
            // Table is built only while it is null, so repeated calls keep the columns already
            // added instead of adding them again.
            if (null == Table) {
                Table = new DataTable(StringTable.ReadString(921));
                // These three column names come from the same StringTable entries that ApplyCache
                // uses to fill each row, so the two methods must change together.
                Table.Columns.Add(new DataColumn(StringTable.ReadString(2068), Type.GetTypeFromHandle(typeof(System.Guid).TypeHandle)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(8431), Type.GetTypeFromHandle(typeof(System.Guid).TypeHandle)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(4627), Type.GetTypeFromHandle(typeof(System.Guid).TypeHandle)));
            }
        }

        protected override void ApplyCache(System.Collections.Hashtable i) {
            // Runs on the same object that the loop later adds rows to, before any row is added.
            Table.Rows.Clear();

            System.Collections.IEnumerator j = i.Values.GetEnumerator();
            try {
                while (j.MoveNext()) {
                    // Every element must be a ReportIndicator; any other object makes the cast
                    // throw and ends the loop.
                    VPModel.ReportIndicator k = (VPModel.ReportIndicator)j.Current;
                    System.Data.DataRow l = Table.NewRow();

                    // A row carries the same three values, from the same getters, that
                    // AddParameters sends as command parameters.
                    l[StringTable.ReadString(2068)] = (object)k.Id;
                    l[StringTable.ReadString(8431)] = (object)(k.ReportId);
                    l[StringTable.ReadString(4627)] = (object)(k.IndicatorId);
                    Table.Rows.Add(l);
                }
            }
            finally {
                // The enumerator is disposed even if a cast or row operation throws, as a foreach
                // loop would do.
                System.IDisposable k = j as System.IDisposable;
                if (k != null) k.Dispose();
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
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            j[StringTable.ReadString(1921)].Value = (object)k.Id;
            j[StringTable.ReadString(4758)].Value = (object)k.MarketId;
            j[StringTable.ReadString(8448)].Value = k.Contract;
            j[StringTable.ReadString(8467)].Value = (object)k.TransitionDate;
        }

        protected internal override void FillEntity(VPModel.Entity i) {
            VPModel.Rollover k = i as VPModel.Rollover;
            if (!(i is VPModel.Rollover)) {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            // Positions 0 to 3 must hold two longs, a string and a DateTime, in that order.
            int j = 0;
            k.Id = GetLong(j++);
            k.MarketId = GetLong(j++);
            k.Contract = GetString(j++);
            k.TransitionDate = GetDateTime(j++);
        }

        /// <summary>
        /// Always throws the exception built from VPADONotImplemented, like ScanMapper.
        /// </summary>
        protected override void FillEntityFromRow(System.Data.DataRow i, VPModel.Entity j) {
            throw new InvalidOperationException(LocalizedStrings.VPADONotImplemented);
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
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            j[StringTable.ReadString(1921)].Value = (object)k.Id;
            j[StringTable.ReadString(8490)].Value = (object)k.WorkspaceId;
            j[StringTable.ReadString(8515)].Value = k.Layout;
            j[StringTable.ReadString(4587)].Value = (object)k.IsVisible;
            j[StringTable.ReadString(8530)].Value = (object)k.Height;
            j[StringTable.ReadString(8545)].Value = (object)k.IsPinned;
        }
        protected internal override void FillEntity(VPModel.Entity i) {
            VPModel.Scan k = i as VPModel.Scan;
            if (!(i is VPModel.Scan)) {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            // Positions 0 to 5 must be Guid, Guid, byte array, bool, int and bool.
            // The Id receives the column 0 value here just as it does for report
            // indicators.
            int j = 0;
            k.Id = GetGuid(j++);
            k.WorkspaceId = GetGuid(j++);
            k.Layout = GetBytes(j++);
            k.IsVisible = GetBool(j++);
            k.Height = GetInt(j++);
            k.IsPinned = GetBool(j++);
        }

        protected override void FillEntityFromRow(System.Data.DataRow i, VPModel.Entity j) {
            throw new InvalidOperationException(LocalizedStrings.VPADONotImplemented);
        }

        public static ScanMapper Instance {
            get {
                return instance;
            }
        }
    }
}
