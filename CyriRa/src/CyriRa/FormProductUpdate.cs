/*
 * Shows a dialog that offers an available upgrade, downloads its installer in the background with
 * a WebClient and then runs it. The Upgrade button does both jobs. The first click starts
 * DownloadUpgrade. Once the completion handler sets mUpgradeDownloadComplete and relabels the
 * button, the next click calls InstallUpgrade. Listeners can veto the install through
 * UpgradeStarting and are told of the launch through UpgradeStarted, while a forced update keeps
 * Cancel from closing the dialog.
 */
using System;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using VPHelper;
using GaldaZa;
using CyriRaMgr;
using VPProv;
using System.Net;

namespace CyriRa
{
	public class FormProductUpdate : System.Windows.Forms.Form
	{
		/// <summary>
		/// Supplies the version shown and used in the file name, the release notes, the installer
		/// URI and the force flag.
		/// </summary>
		private CyriRaMgr.AppMgr.ProductUpdateInfo mUpdateInfo;
		private System.Net.WebClient mUpgradeDownloadClient;
		/// <summary>
		/// Chooses install over download on the next Upgrade click; it is reset when a download
		/// starts and set true only after a download finishes without error or cancellation.
		/// </summary>
		private bool mUpgradeDownloadComplete;
		/// <summary>
		/// Filled in by DownloadUpgrade before the transfer starts and read by InstallUpgrade, so
		/// it stays null until the first download attempt.
		/// </summary>
		private string mTempUpgradePath;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Button btnUpgrade;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtUpdateInfo;
		private System.Windows.Forms.Panel panelDownloadStatus;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar progressDownload;
		private System.Windows.Forms.Label lblFeatures;
		private System.Windows.Forms.GroupBox grpUpdate;
		
		public FormProductUpdate(CyriRaMgr.AppMgr.ProductUpdateInfo updateInfo)
		{
			InitializeComponent();
			// One client is reused for every retry; its handlers are detached again in Dispose.
			mUpgradeDownloadClient = new System.Net.WebClient();
			mUpgradeDownloadClient.DownloadProgressChanged += mDownloadFileProgress;
			mUpgradeDownloadClient.DownloadFileCompleted += UpgradeDownloadFile;
			mUpdateInfo = updateInfo;
			// Set message par 
			lblVersion.Text = string.Format(lblVersion.Text, updateInfo.UpgradeVersion);
			// Set update text
			txtUpdateInfo.Text = updateInfo.UpgradeMessage;
			// Resize if no update test
			if (string.IsNullOrWhiteSpace(updateInfo.UpgradeMessage))
			{
				lblFeatures.Visible = false;
				txtUpdateInfo.Visible = false;
				// Shrinks the form by the heights of the two hidden controls so no blank gap is
				// left where the release notes would be.
				Height = Height - lblFeatures.Height - txtUpdateInfo.Height;
			}
		}
		
		public event System.EventHandler UpgradeStarted;
		public event System.ComponentModel.CancelEventHandler UpgradeStarting;
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// A button with a DialogResult sets the form's result before Click runs, so resetting
			// it to None here is what keeps a forced-update dialog open, including when Escape
			// triggers the button through CancelButton.
			if (mUpdateInfo.ForceUpdate)
			{
				// You cannot cancel the update
				DialogResult = DialogResult.None;
				// Warn user that they they would not be able to do some tasks until they upgrade
				if (MessageBox.Show((StringsClass.Get(StringsClass.DotNum.E_NOTIFYCANCEL)), (StringsClass.Get(StringsClass.DotNum.E_NOTIFYCANCELCAP)), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// Close the app
					AppMgr.CloseApp();
				}
			}
			else
			{
				// Upgrade is optional and the user pressed cancel
				DialogResult = DialogResult.Cancel;
			}
		}
		
		private void btnUpgrade_Click(object sender, System.EventArgs e)
		{
			if (mUpgradeDownloadComplete)
			{
				// Install the downloaded upgrade
				InstallUpgrade();
			}
			else
			{
				// Download the upgrade
				DownloadUpgrade();
			}
		}
		
		private void InstallUpgrade()
		{
			CyriRa.LandaViaLogging.LogInformation(CyriRaMgr.StringsClass.Get(CyriRaMgr.StringsClass.DotNum.E_LANDAVIA_UPDATE_INSTALL));
			// The downloaded file is checked again because it may have been removed between the
			// download and this click.
			if (!System.IO.File.Exists(mTempUpgradePath))
			{
				VPUI.UI.ShowError(this, (StringsClass.Get(StringsClass.DotNum.E_INSTALLFILENOTFOUND, mTempUpgradePath)));
				return;
			}
			// Let application know the upgrade is starting
			System.ComponentModel.CancelEventArgs canEventArgs = new System.ComponentModel.CancelEventArgs();
			// Any handler can set Cancel to stop the install before anything is launched.
			if (UpgradeStarting != null)
			{
				UpgradeStarting(this, canEventArgs);
			}
			// If cancel is requested, then cancel the event
			if (canEventArgs.Cancel)
			{
				return;
			}
			// Disabled to prevent a second launch; it is enabled again only if the launch throws.
			btnUpgrade.Enabled = false;
			try
			{
				// Runs the downloaded installer with its switches, and UpgradeStarted is raised
				// only after this call returns without throwing.
				bool isStarted = VPProv.ProvAccess.ShellOpenFile(mTempUpgradePath, "/INSTALL /PASSIVE /NORESTART");
				UpgradeStarted?.Invoke(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				btnUpgrade.Enabled = true;
				VPUI.UI.ShowError(this, (StringsClass.Get(StringsClass.DotNum.E_FAILEDVERSIONINSTALL, ex)));
			}
		}
		
		private void DownloadUpgrade()
		{
			CyriRa.LandaViaLogging.LogInformation(CyriRaMgr.StringsClass.Get(CyriRaMgr.StringsClass.DotNum.E_LANDAVIA_UPDATE_DOWNLOAD));
			// Set upgrade not complete
			mUpgradeDownloadComplete = false;
			// Reset the progress
			progressDownload.Value = 0;
			// Reset the label
			lblStatus.Text = (StringsClass.Get(StringsClass.DotNum.E_CONNECTINGTOLANDAVIA));
			// Show the progress panel
			panelDownloadStatus.Visible = true;
			// The catch handles only failures that occur while starting the transfer, such as an
			// InstallerName that is not an absolute URI. Errors during the transfer arrive in
			// UpgradeDownloadFile instead.
			try
			{
				// Stop the user clicking the upgrade button while we're downloading stuff
				btnUpgrade.Enabled = false;
				// calculate the source and destination paths for the file
				mTempUpgradePath = GetUpgradeDownloadPath();
				// Start the asynchronous downloading of the file
				mUpgradeDownloadClient.DownloadFileAsync(new System.Uri(mUpdateInfo.InstallerName), mTempUpgradePath);
			}
			catch (Exception ex)
			{
				CyriRa.LandaViaLogging.LogError(ex, "while starting download", new object[]{});
				// Allow the user to try again
				btnUpgrade.Enabled = true;
				// an error has occurred, inform the user
				VPUI.UI.ShowError(this, (StringsClass.Get(StringsClass.DotNum.E_FAILEDVERSIONDOWNLOADSTOP, ex)));
				// Hide the progress panel
				panelDownloadStatus.Visible = false;
			}
		}
		
		/// <summary>
		/// WebClient raises this on the context it was started from, so the controls can be touched
		/// directly. The button is enabled again on every outcome, so after an error or cancel the
		/// flag stays false and the next click downloads again.
		/// </summary>
		private void UpgradeDownloadFile(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			// Reenable the upgrade button
			btnUpgrade.Enabled = true;
			// Hide the progress panel
			panelDownloadStatus.Visible = false;
			if (e.Cancelled)
			{
				// the download was cancelled
				return;
			}
			if ((e.Error != null))
			{
				VPUI.UI.ShowError(this, (StringsClass.Get(StringsClass.DotNum.E_FAILEDVERSIONDOWNLOAD, e.Error)));
			}
			else
			{
				// update the UI
				btnUpgrade.Text = StringsClass.Get(StringsClass.DotNum.E_INSTALL);
				// Set flag that upgrades has completed
				mUpgradeDownloadComplete = true;
			}
		}
		
		/// <summary>
		/// For version 2.1 this yields the app data folder plus "LandaVia-Upgrade-2.1.exe". An
		/// existing copy is deleted first. If creating the folder or deleting the file throws, the
		/// same name under the temp folder is returned without those checks.
		/// </summary>
		private string GetUpgradeDownloadPath()
		{
			// Combine the application data folder with a file name showing the version being upgraded to.
			string upgradeSourcePath = System.IO.Path.Combine(AppMgr.GetAppDataPath(), string.Format("LandaVia-Upgrade-{0}.exe", mUpdateInfo.UpgradeVersion));
			try
			{
				// Check if the directory already exists
				if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(upgradeSourcePath)))
				{
					// Create the directory
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(upgradeSourcePath));
				}
				// Check if the file already exists
				if (System.IO.File.Exists(upgradeSourcePath))
				{
					// Delete it so we can resave it
					System.IO.File.Delete(upgradeSourcePath);
				}
			}
			catch (Exception ex)
			{
				CyriRa.LandaViaLogging.LogError(ex, "", new object[]{upgradeSourcePath});
				// Use the local temp folder if we didn't have sufficient permissions
				upgradeSourcePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("LandaVia-Upgrade-{0}.exe", mUpdateInfo.UpgradeVersion));
			}
			return upgradeSourcePath;
		}
		
		private void mDownloadFileProgress(object sender, System.Net.DownloadProgressChangedEventArgs e)
		{
			// ProgressPercentage runs from 0 to 100, which matches the bar's default range.
			progressDownload.Value = e.ProgressPercentage;
			lblStatus.Text = StringsClass.Get(StringsClass.DotNum.E_DOWNLOADED, progressDownload.Value);
		}
		
		private void FormProductUpdate_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing mid-download asks first, with No as the default button. Yes cancels the
			// transfer, and the completion handler then sees Cancelled and returns quietly.
			if (mUpgradeDownloadClient.IsBusy)
			{
				if (MessageBox.Show(this, StringsClass.Get(StringsClass.DotNum.E_ABORTDOWNLOADING), StringsClass.Get(StringsClass.DotNum.E_ABORTDOWNLOADINGCAP), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				{
					e.Cancel = true;
				}
				else
				{
					mUpgradeDownloadClient.CancelAsync();
				}
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (mUpgradeDownloadClient != null)
				{
					// The handlers are detached before the client is disposed, so no late progress
					// or completion event reaches a disposed form.
					mUpgradeDownloadClient.DownloadProgressChanged -= mDownloadFileProgress;
					mUpgradeDownloadClient.DownloadFileCompleted -= UpgradeDownloadFile;
					mUpgradeDownloadClient.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the layout. The "{0}" in lblVersion's text is the placeholder the constructor
		/// fills with the version, and CancelButton maps Escape to btnCancel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProductUpdate));
			lblVersion = new System.Windows.Forms.Label();
			btnUpgrade = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			txtUpdateInfo = new System.Windows.Forms.TextBox();
			panelDownloadStatus = new System.Windows.Forms.Panel();
			lblStatus = new System.Windows.Forms.Label();
			progressDownload = new System.Windows.Forms.ProgressBar();
			lblFeatures = new System.Windows.Forms.Label();
			grpUpdate = new System.Windows.Forms.GroupBox();
			panelDownloadStatus.SuspendLayout();
			grpUpdate.SuspendLayout();
			SuspendLayout();
			// 
			// lblVersion
			// 
			lblVersion.AutoSize = true;
			lblVersion.Location = new System.Drawing.Point(12, 14);
			lblVersion.Name = "lblVersion";
			lblVersion.Size = new System.Drawing.Size(397, 13);
			lblVersion.TabIndex = 0;
			lblVersion.Text = "Version {0} is available.";
			// 
			// btnUpgrade
			// 
			btnUpgrade.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			btnUpgrade.Location = new System.Drawing.Point(13, 148);
			btnUpgrade.Name = "btnUpgrade";
			btnUpgrade.Size = new System.Drawing.Size(135, 40);
			btnUpgrade.TabIndex = 1;
			btnUpgrade.Text = "Upgrade";
			btnUpgrade.UseVisualStyleBackColor = true;
			btnUpgrade.Click += new System.EventHandler(btnUpgrade_Click);
			// 
			// btnCancel
			// 
			btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(521, 225);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			// 
			// txtUpdateInfo
			// 
			txtUpdateInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			txtUpdateInfo.Location = new System.Drawing.Point(14, 64);
			txtUpdateInfo.Multiline = true;
			txtUpdateInfo.Name = "txtUpdateInfo";
			txtUpdateInfo.ReadOnly = true;
			txtUpdateInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			txtUpdateInfo.Size = new System.Drawing.Size(555, 78);
			txtUpdateInfo.TabIndex = 3;
			// 
			// panelDownloadStatus
			// 
			panelDownloadStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			panelDownloadStatus.Controls.Add(lblStatus);
			panelDownloadStatus.Controls.Add(progressDownload);
			panelDownloadStatus.Location = new System.Drawing.Point(155, 148);
			panelDownloadStatus.Name = "panelDownloadStatus";
			panelDownloadStatus.Size = new System.Drawing.Size(414, 40);
			panelDownloadStatus.TabIndex = 4;
			panelDownloadStatus.Visible = false;
			// 
			// lblStatus
			// 
			lblStatus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			lblStatus.AutoSize = true;
			lblStatus.Location = new System.Drawing.Point(313, 14);
			lblStatus.Name = "lblStatus";
			lblStatus.Size = new System.Drawing.Size(98, 13);
			lblStatus.TabIndex = 1;
			lblStatus.Text = "";
			// 
			// progressDownload
			// 
			progressDownload.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			progressDownload.Location = new System.Drawing.Point(0, 6);
			progressDownload.Name = "progressDownload";
			progressDownload.Size = new System.Drawing.Size(304, 26);
			progressDownload.TabIndex = 0;
			// 
			// lblFeatures
			// 
			lblFeatures.AutoSize = true;
			lblFeatures.Location = new System.Drawing.Point(12, 44);
			lblFeatures.Name = "lblFeatures";
			lblFeatures.Size = new System.Drawing.Size(99, 13);
			lblFeatures.TabIndex = 5;
			lblFeatures.Text = "What's new:";
			// 
			// grpUpdate
			// 
			grpUpdate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			grpUpdate.Controls.Add(lblVersion);
			grpUpdate.Controls.Add(lblFeatures);
			grpUpdate.Controls.Add(txtUpdateInfo);
			grpUpdate.Controls.Add(btnUpgrade);
			grpUpdate.Controls.Add(panelDownloadStatus);
			grpUpdate.Location = new System.Drawing.Point(12, 12);
			grpUpdate.Name = "grpUpdate";
			grpUpdate.Size = new System.Drawing.Size(584, 200);
			grpUpdate.TabIndex = 6;
			grpUpdate.TabStop = false;
			// 
			// FormProductUpdate
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(606, 260);
			Controls.Add(grpUpdate);
			Controls.Add(btnCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormProductUpdate";
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Product Update";
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(FormProductUpdate_Closing);
			panelDownloadStatus.ResumeLayout(false);
			panelDownloadStatus.PerformLayout();
			grpUpdate.ResumeLayout(false);
			grpUpdate.PerformLayout();
			ResumeLayout(false);
		}
	}
    
}
