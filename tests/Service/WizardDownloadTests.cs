using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyriRa;
using CyriRaMgr;
using DataModel;
using TelmeVo;
using Tests.Data;
using VPAdo;
using Xunit;

namespace Tests.Service
{
	/// <summary>
	/// The download wizard and the product update, against the stand-in data service. The service's
	/// licence check always answers "not valid", so the wizard refuses to log in; the download is
	/// tried behind that check: the test gives the wizard the settings a valid login would store.
	/// </summary>
	[Collection("Work folder")]
	public class WizardDownloadTests
	{
		static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(form);
		}

		static void Call(object form, string handler)
		{
			form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		static void PumpUntil(Func<bool> done)
		{
			for (int i = 0; i < 600 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(done());
		}

		// Closes the message boxes the wizard shows and keeps their text.
		internal sealed class MessageBoxCloser : IDisposable
		{
			public readonly List<string> Texts = new List<string>();
			readonly System.Threading.Timer timer;

			public MessageBoxCloser()
			{
				timer = new System.Threading.Timer(delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						var text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						lock (Texts)
						{
							Texts.Add(text == null ? box.Text : (string)text.GetValue(box));
						}
						box.BeginInvoke(new Action(box.Close));
					}
				}, null, 200, 200);
			}

			public void Dispose()
			{
				timer.Dispose();
			}
		}

		// Opens the wizard with no stored settings and gives it what a valid login would store.
		static FormBraleDexDownload WizardBehindTheLicence()
		{
			AppMgr.VPProperties.TODownloadUtilitySettings = "";
			var form = new FormBraleDexDownload();
			var handle = form.Handle;
			var settings = Field<ConfigSettingsModel>(form, "settingsModel");
			settings.ClientID = "client";
			settings.Password = "secret";
			settings.DateToPullDataFrom = new DateTime(2020, 1, 1);
			settings.Exchanges = DataDownloadTests.Exchanges();
			settings.Exchanges.ForEach(exchange => exchange.Licensed = true);
			return form;
		}

		// The wizard's poll and countdown timers tick on after it is gone (its closing does not stop them).
		static void Close(FormBraleDexDownload form)
		{
			foreach (var name in new[] { "pollTimer", "progressTimer" })
			{
				Field<System.Windows.Forms.Timer>(form, name)?.Stop();
			}
			form.Dispose();
		}

		static SYRANIADataDownload Download(FormBraleDexDownload form)
		{
			return Field<SYRANIADataDownload>(form, "dataDownloader");
		}

		[Fact]
		public void TheWizardRefusesTheLoginTheServiceDoesNotLicense()
		{
			AppMgr.VPProperties.TODownloadUtilitySettings = "";
			using (new StandInService())
			using (var closer = new MessageBoxCloser())
			using (var form = new FormBraleDexDownload())
			{
				Field<Control>(form, "clientIdEditor").Text = "client";
				Field<Control>(form, "endDateEditor").Text = "secret";
				Call(form, "OnLoginClicked");
				Assert.Contains(closer.Texts, text => text.StartsWith("Either the user name or password are incorrect"));
				Assert.Null(Field<ConfigSettingsModel>(form, "settingsModel").ClientID);
			}
		}

		[Fact]
		public void TheWizardDownloadsTwoSymbolsDailyBarsIntoTheBarsDatabase()
		{
			using (new WorkFolder())
			using (new StandInService())
			{
				var form = WizardBehindTheLicence();
				Call(form, "OnStartDownloadClicked");
				PumpUntil(() => !form.TransferInProgress);

				Assert.Equal(DownloadCompletedType.Success, Download(form).completedType);
				Assert.Equal(100, form.PrecentageCompleted);
				Assert.Equal("Completed", Field<Control>(form, "warningLabel").Text);
				var bars = Ado.Instance.BarManager;
				PumpUntil(() => bars.LoadPBars("SymbolId = 101 AND Duration = 7").Count == 5 && bars.LoadPBars("SymbolId = 201 AND Duration = 7").Count == 3);
				Assert.Equal(new float[] { 124.0f, 122.1f, 123.6f }, bars.LoadPBars("SymbolId = 201 AND Duration = 7").Cast<PBar>().OrderBy(b => b.Key).Select(b => b.Close));
				Close(form);
			}
		}

		[Fact]
		public void CancelStopsTheDownload()
		{
			using (new WorkFolder())
			using (new StandInService())
			{
				var form = WizardBehindTheLicence();
				Call(form, "OnStartDownloadClicked");
				Call(form, "OnCancelClicked");
				PumpUntil(() => !form.TransferInProgress);

				Assert.Equal(DownloadCompletedType.UserAbort, Download(form).completedType);
				Assert.Equal("Canceled", Field<Control>(form, "warningLabel").Text);
				Close(form);
			}
		}

		[Fact]
		public void AnUnreachableServiceEndsTheDownloadWithTheWizardsError()
		{
			var previous = Utility.CommandLine.Arguments;
			StandInService.PointClientAt("http://127.0.0.1:" + StandInService.FreePort() + "/DataService");
			try
			{
				using (new WorkFolder())
				using (var closer = new MessageBoxCloser())
				{
					var form = WizardBehindTheLicence();
					Call(form, "OnStartDownloadClicked");
					PumpUntil(() => !form.TransferInProgress);

					Assert.Equal(DownloadCompletedType.GeneralError, Download(form).completedType);
					PumpUntil(() => Field<Control>(form, "warningLabel").Text == "Error - Machine Shutdown");
					Assert.Contains(closer.Texts, text => text.StartsWith("An unexpected error occurred while transferring the data."));
					Close(form);
				}
			}
			finally
			{
				Utility.CommandLine.Arguments = previous;
			}
		}

		[Fact]
		public void TheProductUpdateFetchesTheInstallerFromItsAddress()
		{
			var installer = new byte[] { 77, 90, 1, 2, 3 };
			string address = "http://127.0.0.1:" + StandInService.FreePort() + "/";
			using (var listener = new HttpListener())
			{
				listener.Prefixes.Add(address);
				listener.Start();
				listener.BeginGetContext(result =>
				{
					var context = listener.EndGetContext(result);
					context.Response.OutputStream.Write(installer, 0, installer.Length);
					context.Response.Close();
				}, null);
				var info = new AppMgr.ProductUpdateInfo { UpgradeVersion = "99.0", UpgradeMessage = "", InstallerName = address + "Setup.exe" };
				using (var form = new FormProductUpdate(info))
				{
					var handle = form.Handle;
					Call(form, "btnUpgrade_Click");
					PumpUntil(() => Field<bool>(form, "mUpgradeDownloadComplete"));
					Assert.Equal(installer, File.ReadAllBytes(Field<string>(form, "mTempUpgradePath")));
					File.Delete(Field<string>(form, "mTempUpgradePath"));
				}
			}
		}
	}
}
