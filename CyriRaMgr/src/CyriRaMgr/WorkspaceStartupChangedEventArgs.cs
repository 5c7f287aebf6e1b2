/*
 * Event data that hands handlers the Workspace passed to the constructor, stored unchanged.
 */
using System;
using System.Data.SqlClient;
using VPModel;

namespace CyriRaMgr
{
    public class WorkspaceStartupChangedEventArgs : EventArgs
    {
        /// <summary>
        /// A public field, so any handler can read or replace it after the event is raised.
        /// </summary>
        public Workspace Workspace;
        public WorkspaceStartupChangedEventArgs(Workspace workspace)
        {
            this.Workspace = workspace;
        }
    }
}
