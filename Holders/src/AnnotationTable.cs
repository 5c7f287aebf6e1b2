/*
 * Maps Annotation objects to and from database storage through one shared instance. Writes copy
 * eight fields into named command parameters. Reads pull the same eight fields back by column
 * position. The in-memory table mirrors that layout with eight typed columns. Table must exist
 * before ApplyCache runs, since ApplyCache clears and refills it directly; OnNotImplemented
 * creates it when absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VPModel;
using GaldaZa;
using System.Data.SqlClient;
using System.Data;

namespace Holders
{
    sealed class AnnotationTable : EntityDataAccess
    {
        /// <summary>
        /// The private constructor and the static readonly field below give every caller the same
        /// single instance, created by the type initializer.
        /// </summary>
        private AnnotationTable() { }
        static readonly AnnotationTable instanceVar = new AnnotationTable();
        public static AnnotationTable Instance { get { return instanceVar; } }
        /// <summary>
        /// Throws DatabaseException for any entity that is not an Annotation. Parameters are looked
        /// up by name, so the command must already contain each named parameter before this runs.
        /// </summary>
        protected override void AddParameters(Entity ntt, SqlParameterCollection commandParameters)
        {
            Annotation thisNtt = ntt as Annotation;
            if (thisNtt == null) { throw new DatabaseException(LocalizedStrings.VPADOInvalidEntity); }
            commandParameters[StringTable.ReadString(1921)].Value = thisNtt.Id;
            commandParameters[StringTable.ReadString(1928)].Value = thisNtt.ChartId;
            commandParameters[StringTable.ReadString(1945)].Value = thisNtt.LinkedTo;
            commandParameters[StringTable.ReadString(1962)].Value = thisNtt.Description;
            commandParameters[StringTable.ReadString(1987)].Value = thisNtt.XAxis;
            commandParameters[StringTable.ReadString(2000)].Value = thisNtt.YAxis;
            commandParameters[StringTable.ReadString(2013)].Value = thisNtt.Created;
            commandParameters[StringTable.ReadString(2030)].Value = thisNtt.Updated;
        }
        protected internal override void FillEntity(Entity ntt)
        {
            Annotation thisNtt = ntt as Annotation;
            if (thisNtt == null) { throw new DatabaseException(LocalizedStrings.VPADOInvalidEntity); }
            // Values are read by position, so the result set must return these eight columns in
            // exactly this order. For example, ordinal 0 fills ID and ordinal 4 fills ToBeSaved.
            int i = 0;
            thisNtt.Id = GetGuid(i++);
            thisNtt.ChartId = GetGuid(i++);
            thisNtt.LinkedTo = GetGuid(i++);
            thisNtt.Description = GetString(i++);
            thisNtt.XAxis = GetDateTime(i++);
            // The value is read as a double and narrowed to float, which matches the float column
            // type of the in-memory table and can drop precision.
            thisNtt.YAxis = (float)GetDouble(i++);
            thisNtt.Created = GetDateTime(i++);
            thisNtt.Updated = GetDateTime(i++);
        }
        protected override void FillEntityFromRow(DataRow row, Entity ntt)
        {
            throw new NotSupportedException();
        }
        protected override void OnNotImplemented()
        {
            // The table is built only once, so later calls keep the existing columns and rows.
            if (Table == null)
            {
                Table = new DataTable(StringTable.ReadString(2047));
                Table.Columns.Add(StringTable.ReadString(2068), typeof(Guid));
                Table.Columns.Add(StringTable.ReadString(2073), typeof(Guid));
                Table.Columns.Add(StringTable.ReadString(1945), typeof(Guid));
                Table.Columns.Add(StringTable.ReadString(2088), typeof(String));
                Table.Columns.Add(StringTable.ReadString(2111), typeof(DateTime));
                Table.Columns.Add(StringTable.ReadString(2122), typeof(float));
                Table.Columns.Add(StringTable.ReadString(2133), typeof(DateTime));
                Table.Columns.Add(StringTable.ReadString(2148), typeof(DateTime));
            }
        }
        protected override void ApplyCache(Hashtable ReferencedVPTable)
        {
            // Old rows are cleared first so the table ends with exactly one row per cached
            // annotation. An empty cache leaves the table empty.
            Table.Rows.Clear();
            IEnumerator iter = ReferencedVPTable.Values.GetEnumerator();
            try
            {
                while (iter.MoveNext())
                {
                    // The cast throws InvalidCastException if the cache holds any value that is
                    // not an Annotation. Rows are added in the Hashtable's enumeration order, not
                    // in insertion order.
                    Annotation thisNtt = (Annotation)iter.Current;
                    DataRow dr = Table.NewRow();
                    dr[StringTable.ReadString(2068)] = thisNtt.Id;
                    dr[StringTable.ReadString(2073)] = thisNtt.ChartId;
                    dr[StringTable.ReadString(1945)] = thisNtt.LinkedTo;
                    dr[StringTable.ReadString(2088)] = thisNtt.Description;
                    dr[StringTable.ReadString(2111)] = thisNtt.XAxis;
                    dr[StringTable.ReadString(2163)] = thisNtt.YAxis;
                    dr[StringTable.ReadString(2133)] = thisNtt.Created;
                    dr[StringTable.ReadString(2148)] = thisNtt.Updated;
                    Table.Rows.Add(dr);
                }
            }
            finally
            {
                // The enumerator is disposed when it supports IDisposable, as a foreach loop would
                // do.
                IDisposable disposable = iter as IDisposable;
                if (disposable != null) { disposable.Dispose(); }
            }
        }
    }
}
