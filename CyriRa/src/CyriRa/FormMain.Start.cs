using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using VPModel;

namespace CyriRa
{
	/// <summary>
	/// Members of the main window that its other parts call and none of them holds.
	/// </summary>
	public partial class FormMain
	{
		/// <summary>
		/// The rest of the constructor's work: hooks the manager's messages and the status line,
		/// puts the workspace menu in the menu bar, lays the panes out as last saved, and loads the
		/// program once the window is shown.
		/// </summary>
		private void FinishInitialization()
		{
			currentStatus = new Status(OnStatus);
			CyriRaMgr.AppMgr.Instance.FireError += errorHandler;
			CyriRaMgr.AppMgr.Instance.FireWarning += warningHandler;
			mainMenu.Items.Insert(1, activeDocument.MainMenuItem);
			InitializeDockLayout();
			RestoreWindowLayout();
			UpdateStatusStripVisibility();
			Load += delegate
			{
				FormMainLoad();
			};
			renderTimer.Start();
		}

		/// <summary>
		/// Offers a newer version the data service names; true when its installer was started.
		/// </summary>
		private bool CheckProductUpdate()
		{
			CyriRaMgr.AppMgr.ProductUpdateInfo updateInfo = CyriRaMgr.AppMgr.Instance.CheckForUpdate();
			if (updateInfo == null || new Version(updateInfo.UpgradeVersion) <= new Version(Application.ProductVersion))
			{
				return false;
			}
			bool started = false;
			using (FormProductUpdate form = new FormProductUpdate(updateInfo))
			{
				form.UpgradeStarted += delegate
				{
					started = true;
				};
				HandlerCache.Instance2.ApplyUpdate(form);
			}
			return started;
		}

		private void CheckDatabaseUpdate()
		{
			CyriRaMgr.AppMgr.Instance.CheckForDatabaseUpdate(HandlerCache.Instance2.ScheduleRestart);
		}

		private void UpdateDownloadSettings()
		{
			CyriRaMgr.AppMgr.VPProperties.Save();
		}

		private void ShowNewProviderForm()
		{
			OnGlobalSettingsClick(this, EventArgs.Empty);
		}

		private static void CreateRegistryEntry()
		{
			using (RegistryKey key = GetRegistryKey(true))
			{
				key.SetValue("AppWorkbenchConfigFullPath", AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			}
		}

		private static void GrantDirectoryAccess()
		{
			DirectoryInfo folder = new DirectoryInfo(Shared.PathManager.Instance.TradeSharkCommonDocumentsDirectory);
			DirectorySecurity security = folder.GetAccessControl();
			security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl,
				InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
			folder.SetAccessControl(security);
		}

		private void LaunchNewInstance()
		{
			Application.Restart();
		}

		private void EnableTabScrollButton(Form form, bool enable)
		{
			if (enable)
			{
				EnsureTabVisible();
			}
		}
	}
}
