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
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }

            j["@Guid"].Value = k.Id;
            j["@ProgramId"].Value = k.Name;
            j["@MasterModelGuid"].Value = k.Layout;
            j["@UserGuid"].Value = k.Startup;
            j["@UserName"].Value = k.ChartBottom;
            j["@ApplicationGuid"].Value = k.ChartLeft;
            j["@ApplicationName"].Value = k.ChartRight;
            j["@ComputerName"].Value = k.ChartTop;
            j["@ModelCategoryGuid"].Value = k.ChartLandscape;
            j["@ModelDate"].Value = k.DailyRptBottom;
            j["@ModelUser"].Value = k.DailyRptLeft;
            j["@ModelComment"].Value = k.DailyRptRight;
            j["@IsStartup"].Value = k.DailyRptTop;
            j["@RuntimeGuid"].Value = k.DailyRptLandscape;
            j["@Key"].Value = k.HistoryRptBottom;
            j["@NotKeyWatch"].Value = k.HistoryRptLeft;
            j["@NotKeyUsed"].Value = k.HistoryRptRight;
            j["@NotKeyCount"].Value = k.HistoryRptTop;
            j["@NotKeyLimit"].Value = k.HistoryRptLandscape;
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
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }

            // Column cursor: each read uses j and then advances it. The first read takes column 0,
            // the second column 1, and the last of the nineteen takes column 18, so inserting or
            // removing one read shifts every later column by one.
            int j = 0;

            k.Id = GetGuid(j++);
            k.Name = GetString(j++);
            k.Layout = GetBytes(j++);
            k.Startup = GetBool(j++);
            k.ChartBottom = GetInt(j++);
            k.ChartLeft = GetInt(j++);
            k.ChartRight = GetInt(j++);
            k.ChartTop = GetInt(j++);
            k.ChartLandscape = GetBool(j++);
            k.DailyRptBottom = GetInt(j++);
            k.DailyRptLeft = GetInt(j++);
            k.DailyRptRight = GetInt(j++);
            k.DailyRptTop = GetInt(j++);
            k.DailyRptLandscape = GetBool(j++);
            k.HistoryRptBottom = GetInt(j++);
            k.HistoryRptLeft = GetInt(j++);
            k.HistoryRptRight = GetInt(j++);
            k.HistoryRptTop = GetInt(j++);
            k.HistoryRptLandscape = GetBool(j++);

        }
        protected override void FillEntityFromRow(DataRow i, Entity j)
        {
            throw new NotSupportedException();
        }
    }
}
