/*
 * Maps a workspace's chart indicator records to and from the database and copies cached indicators
 * into an in-memory table. Instance gives the single mapper. AddParameters writes nine indicator
 * values to named SQL parameters, and FillEntity reads them back from the current row by column
 * position. OnNotImplemented builds the table's columns once, and ApplyCache puts every cached
 * indicator into a row of that table, so both share Table and its column names.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using VPModel;
using GaldaZa;

namespace Holders
{
    /// <summary>
    /// Contains all the information necessary to set and retrieve information from the data base
    /// for the WorkspaceISIndicator class.
    /// </summary>
    internal sealed class WorkspaceISIndicatorMapper : EntityDataAccess
    {
        private WorkspaceISIndicatorMapper()
        {}

        /// <summary>
        /// Built once at type initialization, and the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static readonly WorkspaceISIndicatorMapper instance = new WorkspaceISIndicatorMapper();

        public static new WorkspaceISIndicatorMapper Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Rejects null or any entity that is not a WorkspaceISIndicator before the collection is
        /// touched. Each value then goes to the parameter named beside it.
        /// </summary>
        protected override void AddParameters(Entity i, SqlParameterCollection j)
        {
            WorkspaceISIndicator k = i as WorkspaceISIndicator;

            if (k == null)
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }

            j["@Guid"].Value = k.Id;
            j["@ISIndicatorGuid"].Value = k.IntelliscanIndicatorId;
            j["@WorkspaceGuid"].Value = k.WorkspaceId;
            j["@RowIndex"].Value = k.IsVisible;
            j["@Color"].Value = k.Filter;
            j["@Frequency"].Value = k.Ordinal;
            j["@LagOffset"].Value = k.Sorted;
            j["@IsIntervalBased"].Value = k.ColumnWidth;
            j["@ChartScale"].Value = k.Pinned;
        }

        protected internal override void FillEntity(Entity i)
        {
            WorkspaceISIndicator k = i as WorkspaceISIndicator;

            if (!(i is WorkspaceISIndicator))
            {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }

            // Cursor over column ordinals: nine post-increment reads take columns 0 through 8 in
            // turn, so this order must match the query's column order.
            int j = 0;

            k.Id = GetGuid(j++);
            k.IntelliscanIndicatorId = GetGuid(j++);
            k.WorkspaceId = GetGuid(j++);
            k.IsVisible = GetBool(j++);
            k.Filter = GetBytes(j++);
            k.Ordinal = GetInt(j++);
            k.Sorted = GetShort(j++);
            k.ColumnWidth = GetInt(j++);
            k.Pinned = GetBool(j++);

        }
        /// <summary>
        /// Always throws, so this mapper cannot fill an indicator from a DataRow.
        /// </summary>
        protected override void FillEntityFromRow(DataRow i, Entity j)
        {
            throw new NotSupportedException();
        }
        protected override void OnNotImplemented()
        {
            // Builds the columns only while Table is still null, so repeated calls keep the first
            // table and never add its columns twice.
            if(Table == null)
            {
            Table = new DataTable("Guid");
            // Each column gets a name and a type taken from a type handle, and these names are the
            // keys ApplyCache writes to.
            Table.Columns.Add(new DataColumn("Guid", Type.GetTypeFromHandle(typeof(Guid).TypeHandle)));
            Table.Columns.Add(new DataColumn("ISIndicatorGuid", Type.GetTypeFromHandle(typeof(Guid).TypeHandle)));
            Table.Columns.Add(new DataColumn("WorkspaceGuid", Type.GetTypeFromHandle(typeof(Guid).TypeHandle)));
            Table.Columns.Add(new DataColumn("IsIntervalBased", Type.GetTypeFromHandle(typeof(bool).TypeHandle)));
            Table.Columns.Add(new DataColumn("ChartScale", Type.GetTypeFromHandle(typeof(byte[]).TypeHandle)));
            Table.Columns.Add(new DataColumn("Color", Type.GetTypeFromHandle(typeof(int).TypeHandle)));
            Table.Columns.Add(new DataColumn("LagOffset", Type.GetTypeFromHandle(typeof(short).TypeHandle)));
            Table.Columns.Add(new DataColumn("Frequency", Type.GetTypeFromHandle(typeof(int).TypeHandle)));
            Table.Columns.Add(new DataColumn("RowIndex", Type.GetTypeFromHandle(typeof(bool).TypeHandle)));
            }
        }
        protected override void ApplyCache(Hashtable i)
        {
            // Called once per ApplyCache, before the loop, on the same rows that each finished row is
            // later added to.
            Table.Rows.Clear();

            // foreach casts each item to WorkspaceISIndicator, so an item of any other type ends
            // the copy with an InvalidCastException.
            foreach (WorkspaceISIndicator k in i.Values)
            {
                // A DataRow is obtained for the table and given one value per named column. Only
                // after all nine are set is it added to the table's rows.
                DataRow l = Table.NewRow();
                l["Guid"] = k.Id;
                l["ISIndicatorGuid"] = k.IntelliscanIndicatorId;
                l["WorkspaceGuid"] = k.WorkspaceId;
                l["IsIntervalBased"] = k.IsVisible;
                l["ChartScale"] = k.Filter;
                l["Color"] = k.Ordinal;
                l["LagOffset"] = k.Sorted;
                l["Frequency"] = k.ColumnWidth;
                l["RowIndex"] = k.Pinned;
                Table.Rows.Add(l);
            }
        }
    }
}
