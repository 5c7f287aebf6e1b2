/*
 * Holds small helper types for FormMain: most keep one captured value in a public field and expose
 * a method that is passed on as an event handler, predicate or action. That field must be assigned
 * before the method runs. OutputRecorder gathers process output into a StringBuilder,
 * AccessRuleMatcher tests file access rules against an identity, and OpenTabCollector and
 * TabViewFinder gather or locate tab forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using Singletons;
using VPHelper;
using VPModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabbedMdi;

namespace CyriRa
{
    public partial class FormMain : Form
    {
        private sealed class OutputRecorder
        {
            public StringBuilder Output;

            /// <summary>
            /// Standard output and error both append to the same builder, so their lines end up
            /// interleaved in the order they arrive.
            /// </summary>
            internal void HandleOutput(object sender, DataReceivedEventArgs e)
            {
                StringBuilder result = Output.AppendLine(e.Data);
            }

            internal void HandleError(object sender, DataReceivedEventArgs e)
            {
                StringBuilder result = Output.AppendLine(e.Data);
            }
        }

        [Serializable]
        private sealed class HandlerCache
        {
            public static System.Action OnRefresh;
            public static Action<FormProductUpdate> OnUpdateAvailable;
            public static readonly HandlerCache Instance2 = new HandlerCache();

            internal void ScheduleRestart()
            {
                SetSplashStatus(Durations.GetString(69678));
            }

            internal void ApplyUpdate(FormProductUpdate form)
            {
                form.ShowDialog();
            }
        }

        private sealed class AccessRuleMatcher
        {
            public WindowsIdentity Identity;

            internal bool MatchesIdentity(FileSystemAccessRule rule)
            {
                return string.Equals(rule.IdentityReference.Value, Identity.Name, StringComparison.OrdinalIgnoreCase);
            }
        }

        private sealed class OpenTabCollector
        {
            public List<TabView> Tabs;

            internal void AddTab(Form form)
            {
                // A form that is not a TabView becomes a null entry in Tabs.
                Tabs.Add(form as TabView);
            }
        }

        private sealed class TabViewFinder
        {
            public VPModel.View TargetView;

            internal bool IsViewOf(Form form)
            {
                // Compares references, so only the very same View instance counts as a match.
                return ReferenceEquals((form as TabView).View, TargetView);
            }
        }

        private enum LicenseDisplayState
        {
            Error = -1,
            Idle = 0,
            Active = 1,
            Finished = 2
        }

        private enum ToggleState
        {
            Disabled = 0,
            Enabled = 1
        }

        private delegate void CloseHandler();
    }
}
