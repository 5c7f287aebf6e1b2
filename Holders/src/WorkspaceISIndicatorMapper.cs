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
                throw ValueHolder042.Create(LocalizedStrings.VPADOInvalidEntity);
            }

            ValueHolder058.Invoke(j, "@Guid").Value = ValueHolder082.Invoke(k);
            ValueHolder058.Invoke(j, "@ISIndicatorGuid").Value = Sentinel48.Invoke(k);
            ValueHolder058.Invoke(j, "@WorkspaceGuid").Value = SingletonHolder028.Invoke(k);
            ValueHolder058.Invoke(j, "@RowIndex").Value = InstanceHolder0082.Invoke(k);
            ValueHolder058.Invoke(j, "@Color").Value = InstanceHolder1262.Invoke(k);
            ValueHolder058.Invoke(j, "@Frequency").Value = InstanceHolder0842.Invoke(k);
            ValueHolder058.Invoke(j, "@LagOffset").Value = Holder004.Invoke(k);
            ValueHolder058.Invoke(j, "@IsIntervalBased").Value = InstanceHolder005.Invoke(k);
            ValueHolder058.Invoke(j, "@ChartScale").Value = VioletStore.Invoke(k);
        }

        protected internal override void FillEntity(Entity i)
        {
            WorkspaceISIndicator k = i as WorkspaceISIndicator;

            if (!(i is WorkspaceISIndicator))
            {
                throw ValueHolder042.Create(LocalizedStrings.VPADOInvalidEntity);
            }

            // Cursor over column ordinals: nine post-increment reads take columns 0 through 8 in
            // turn, so this order must match the query's column order.
            int j = 0;

            InstanceHolder1012.Invoke(k, GetGuid(j++));
            BlueBuffer.Invoke(k, GetGuid(j++));
            BlueVault.Invoke(k, GetGuid(j++));
            Marker03.Invoke(k, GetBool(j++));
            InstanceHolder0192.Invoke(k, GetBytes(j++));
            Sentinel84.Invoke(k, GetInt(j++));
            Sentinel03.Invoke(k, GetShort(j++));
            ValueHolder079.Invoke(k, GetInt(j++));
            ValueHolder088.Invoke(k, GetBool(j++));

        }
        /// <summary>
        /// Always throws, so this mapper cannot fill an indicator from a DataRow.
        /// </summary>
        protected override void FillEntityFromRow(DataRow i, Entity j)
        {
            throw ValueHolder002.Create();
        }
        protected override void OnNotImplemented()
        {
            // Builds the columns only while Table is still null, so repeated calls keep the first
            // table and never add its columns twice.
            if(Table == null)
            {
            Table = Marker89.Create("Guid");
            // Each column gets a name and a type taken from a type handle, and these names are the
            // keys ApplyCache writes to.
            ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create("Guid", VioletLedger.Create(typeof(Guid).TypeHandle)));
            ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create("ISIndicatorGuid", VioletLedger.Create(typeof(Guid).TypeHandle)));
            ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create("WorkspaceGuid", VioletLedger.Create(typeof(Guid).TypeHandle)));
            ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create("IsIntervalBased", VioletLedger.Create(typeof(bool).TypeHandle)));
            ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create("ChartScale", VioletLedger.Create(typeof(byte[]).TypeHandle)));
            ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create("Color", VioletLedger.Create(typeof(int).TypeHandle)));
            ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create("LagOffset", VioletLedger.Create(typeof(short).TypeHandle)));
            ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create("Frequency", VioletLedger.Create(typeof(int).TypeHandle)));
            ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Create("RowIndex", VioletLedger.Create(typeof(bool).TypeHandle)));
            }
        }
        protected override void ApplyCache(Hashtable i)
        {
            // Called once per ApplyCache, before the loop, on the same Sentinel18 result that each
            // finished row is later passed with.
            SingletonHolder005.Invoke(Sentinel18.Invoke(Table));

            // foreach casts each item to WorkspaceISIndicator, so an item of any other type ends
            // the copy with an InvalidCastException.
            foreach (WorkspaceISIndicator k in SlateRegistry.Invoke(i))
            {
                // A DataRow is obtained for the table and given one value per named column. Only
                // after all nine are set is it passed to CoralBucket.
                DataRow l = SingletonHolder112.Invoke(Table);
                Sentinel71.Invoke(l, "Guid", ValueHolder082.Invoke(k));
                Sentinel71.Invoke(l, "ISIndicatorGuid", Sentinel48.Invoke(k));
                Sentinel71.Invoke(l, "WorkspaceGuid", SingletonHolder028.Invoke(k));
                Sentinel71.Invoke(l, "IsIntervalBased", InstanceHolder0082.Invoke(k));
                Sentinel71.Invoke(l, "ChartScale", InstanceHolder1262.Invoke(k));
                Sentinel71.Invoke(l, "Color", InstanceHolder0842.Invoke(k));
                Sentinel71.Invoke(l, "LagOffset", Holder004.Invoke(k));
                Sentinel71.Invoke(l, "Frequency", InstanceHolder005.Invoke(k));
                Sentinel71.Invoke(l, "RowIndex", VioletStore.Invoke(k));
                CoralBucket.Invoke(Sentinel18.Invoke(Table), l);
            }
        }
    }
}
