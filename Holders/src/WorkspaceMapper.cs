/*
 * Maps a saved workspace record to and from the database through the shared EntityDataAccess base.
 * Instance exposes the single mapper. AddParameters copies nineteen workspace values into named
 * SQL parameters for writing, and FillEntity reads the current result row back into a Workspace by
 * column position. Both methods throw the localized invalid-entity exception unless they are given
 * a Workspace.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using VPModel;
using GaldaZa;

namespace Holders
{
    /// <summary>
    /// Contains all the information necessary to set and retrieve information from the data base
    /// for the Workspace class.
    /// </summary>
    internal sealed class WorkspaceMapper : EntityDataAccess
    {
        private WorkspaceMapper()
        {}

        /// <summary>
        /// Created once when the type initializes, and the private constructor above keeps it the
        /// only instance.
        /// </summary>
        private static readonly WorkspaceMapper instance = new WorkspaceMapper();

        /// <summary>
        /// Uses new to hide the base Instance member, so only calls made through
        /// WorkspaceMapper.Instance return this mapper.
        /// </summary>
        public static new WorkspaceMapper Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Each value is attached to the parameter named beside it, so a name here must match the
        /// one in the command text for the value to reach its column.
        /// </summary>
        protected override void AddParameters(Entity i, SqlParameterCollection j)
        {
            Workspace k = i as Workspace;

            if (k == null)
            {
                throw ValueHolder042.Create(LocalizedStrings.VPADOInvalidEntity);
            }

            ValueHolder058.Invoke(j, "@Guid").Value = ValueHolder082.Invoke(k);
            ValueHolder058.Invoke(j, "@ProgramId").Value = Sentinel65.Invoke(k);
            ValueHolder058.Invoke(j, "@MasterModelGuid").Value = SingletonHolder091.Invoke(k);
            ValueHolder058.Invoke(j, "@UserGuid").Value = InstanceHolder1272.Invoke(k);
            ValueHolder058.Invoke(j, "@UserName").Value = Holder112.Invoke(k);
            ValueHolder058.Invoke(j, "@ApplicationGuid").Value = InstanceHolder1352.Invoke(k);
            ValueHolder058.Invoke(j, "@ApplicationName").Value = ValueHolder053.Invoke(k);
            ValueHolder058.Invoke(j, "@ComputerName").Value = InstanceHolder1382.Invoke(k);
            ValueHolder058.Invoke(j, "@ModelCategoryGuid").Value = InstanceHolder1432.Invoke(k);
            ValueHolder058.Invoke(j, "@ModelDate").Value = InstanceHolder041.Invoke(k);
            ValueHolder058.Invoke(j, "@ModelUser").Value = Holder138.Invoke(k);
            ValueHolder058.Invoke(j, "@ModelComment").Value = Holder123.Invoke(k);
            ValueHolder058.Invoke(j, "@IsStartup").Value = InstanceHolder037.Invoke(k);
            ValueHolder058.Invoke(j, "@RuntimeGuid").Value = SlatePool.Invoke(k);
            ValueHolder058.Invoke(j, "@Key").Value = InstanceHolder0252.Invoke(k);
            ValueHolder058.Invoke(j, "@NotKeyWatch").Value = InstanceHolder0212.Invoke(k);
            ValueHolder058.Invoke(j, "@NotKeyUsed").Value = Holder040.Invoke(k);
            ValueHolder058.Invoke(j, "@NotKeyCount").Value = ValueHolder098.Invoke(k);
            ValueHolder058.Invoke(j, "@NotKeyLimit").Value = SingletonHolder018.Invoke(k);
        }

        /// <summary>
        /// Reads values by ordinal rather than by name, so the order of these setters must match
        /// the order in which the query returns its columns.
        /// </summary>
        protected internal override void FillEntity(Entity i)
        {
            Workspace k = i as Workspace;

            if (!(i is Workspace))
            {
                throw ValueHolder042.Create(LocalizedStrings.VPADOInvalidEntity);
            }

            // Column cursor: each read uses j and then advances it. The first read takes column 0,
            // the second column 1, and the last of the nineteen takes column 18, so inserting or
            // removing one read shifts every later column by one.
            int j = 0;

            InstanceHolder1012.Invoke(k, GetGuid(j++));
            Marker14.Invoke(k, GetString(j++));
            Sentinel06.Invoke(k, GetBytes(j++));
            SingletonHolder054.Invoke(k, GetBool(j++));
            Sentinel34.Invoke(k, GetInt(j++));
            InstanceHolder1252.Invoke(k, GetInt(j++));
            SingletonHolder006.Invoke(k, GetInt(j++));
            InstanceHolder118.Invoke(k, GetInt(j++));
            Holder140.Invoke(k, GetBool(j++));
            InstanceHolder112.Invoke(k, GetInt(j++));
            InstanceHolder071.Invoke(k, GetInt(j++));
            Sentinel04.Invoke(k, GetInt(j++));
            GoldenRegistry.Invoke(k, GetInt(j++));
            Marker78.Invoke(k, GetBool(j++));
            Holder094.Invoke(k, GetInt(j++));
            AmberLedger.Invoke(k, GetInt(j++));
            Marker05.Invoke(k, GetInt(j++));
            InstanceHolder0492.Invoke(k, GetInt(j++));
            AmberBuffer.Invoke(k, GetBool(j++));

        }
        protected override void FillEntityFromRow(DataRow i, Entity j)
        {
            throw ValueHolder002.Create();
        }
    }
}
