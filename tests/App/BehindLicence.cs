using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CyriRa;
using CyriRaMgr;
using DataAccess;
using DataModel;
using Shared;
using Tests.Data;
using VPAdo;

namespace Tests.App
{
	/// <summary>
	/// The main window behind the licence check, in the current work folder (the caller wraps it
	/// in a WorkFolder): made-up start data and bars, the user data in the folder, the managers
	/// started as AppMgr.InitializeApp starts them without its licence step, then FormMain made as
	/// StartApplication makes it past InitializeLicense, with the steps its load runs.
	/// </summary>
	internal static class BehindLicence
	{
		/// <summary>The contract with daily bars in the made-up data (CLZ24 of Crude Oil).</summary>
		internal const int ContractId = 11;

		static SynchronizationContext previousContext;

		internal static FormMain Open(params VPModel.UserDataEntity[] catalogue)
		{
			// Mono reads machine.config's data providers on first use; two threads reading them at once
			// (the window's and a background load's) fail on a "duplicate attribute": they are read here first.
			System.Data.Common.DbProviderFactories.GetFactoryClasses();
			StartDataTests.MakeStartDatabase();
			Tests.Holders.UserDataTests.StartUserData(Environment.CurrentDirectory);
			// The indicator catalogue and the Intelliscan columns given, which the start reads from the user data.
			Ado.Instance.WriteUserData(catalogue.OfType<VPModel.Indicator>());
			Ado.Instance.WriteUserData(catalogue.OfType<VPModel.IntelliscanIndicator>());
			MakeBars();
			StartManagers();

			previousContext = SynchronizationContext.Current;
			FormMain form = (FormMain)Activator.CreateInstance(typeof(FormMain), true);
			// Its load would run the start again with the licence step: its steps are run here.
			DropLoadHandlers(form);
			Call(form, "ApplyDisplayRangeFromSettings");
			form.MarketControl.Startup();
			form.ActiveDocument.Subscribe();
			form.ActiveDocument.LoadStartupWorkspace();
			form.ResizeGroups();
			Call(form, "RefreshLicenseButton");
			return form;
		}

		/// <summary>The steps given run on the window behind the licence check (over the catalogue given), in a work folder of their own; the window is closed after.</summary>
		internal static void Run(Action<FormMain> steps, params VPModel.UserDataEntity[] catalogue)
		{
			using (new WorkFolder())
			{
				FormMain form = Open(catalogue);
				try
				{
					steps(form);
				}
				finally
				{
					Close(form);
				}
			}
		}

		/// <summary>
		/// Unhooks the window from the managers' messages, cleans the managers up as its closing
		/// does (OnFormClosed), and sets the rest back to its state before a start, for the next
		/// test; after the window's own close (form.Close) too.
		/// </summary>
		internal static void Close(FormMain form)
		{
			// A background save still running would write its user data into the next test's folder.
			WaitForBackgroundTasks();
			AppMgr.Instance.FireError -= Field<VPModel.Error>(form, "errorHandler");
			AppMgr.Instance.FireWarning -= Field<VPModel.Warning>(form, "warningHandler");
			form.ActiveDocument.UnhookWorkspace();
			AppMgr.Instance.Cleanup();
			form.Dispose();
			// The window put its message-loop context on this thread: later tests' background
			// workers would post their completion to a loop that no longer runs.
			SynchronizationContext.SetSynchronizationContext(previousContext);
			VPProv.Provider.Instance.Cleanup();
			Ado.Instance.Cache.Indicators.Clear();
			Ado.Instance.Cleanup();
		}

		/// <summary>
		/// Rows of an indicator catalogue, which the repository does not hold (README): one indicator a type, in a
		/// group no licence withholds, computed by the formula given (the close when none).
		/// </summary>
		internal static VPModel.Indicator[] Indicators(string formula, params VPModel.EIndicatorType[] types)
		{
			return types.Select(type => new VPModel.Indicator { Id = Guid.NewGuid(), IndicatorType = type, Name = type.ToString(), Formula = formula, GroupType = VPModel.EIndicatorGroupType.Velocity, Ordinal = (int)type }).ToArray();
		}

		/// <summary>While the returned timer lives, answers each open form of the given kind (its type's name) on the window's thread.</summary>
		internal static IDisposable Answer(string formType, Action<System.Windows.Forms.Form> answer)
		{
			return new Timer(delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name == formType).ToList())
				{
					form.BeginInvoke(new System.Action(() => answer(form)));
				}
			}, null, 200, 200);
		}

		/// <summary>Answers Yes to the message boxes the window shows while the returned timer lives.</summary>
		internal static IDisposable AnswerYes()
		{
			return Answer("MessageBoxForm", box => box.Controls.OfType<System.Windows.Forms.Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes")?.PerformClick());
		}

		/// <summary>New Portfolio from the portfolio menu, second in the main window's menu bar.</summary>
		internal static void NewPortfolio(FormMain form)
		{
			var menu = Field<System.Windows.Forms.MenuStrip>(form, "mainMenu");
			((System.Windows.Forms.ToolStripMenuItem)menu.Items[1]).DropDownItems[0].PerformClick();
		}

		/// <summary>Save Portfolio from the portfolio menu, its background save run to its end.</summary>
		internal static void SavePortfolio(FormMain form)
		{
			var menu = Field<System.Windows.Forms.MenuStrip>(form, "mainMenu");
			((System.Windows.Forms.ToolStripMenuItem)menu.Items[1]).DropDownItems[2].PerformClick();
			WaitForBackgroundTasks();
		}

		/// <summary>The portfolios read again and the one named opened as the tree opens it, its views loaded.</summary>
		internal static void ReopenPortfolio(FormMain form, string name)
		{
			WorkSpaceMgr.Instance.Cleanup();
			WorkSpaceMgr.Instance.Startup();
			form.ActiveDocument.LoadWorkspace(WorkSpaceMgr.Instance.GetWorkspace(name));
			WaitForBackgroundTasks();
		}

		/// <summary>
		/// The made-up contract's view of the given type as the market tree makes it (createView), loaded as the
		/// main window loads views: shown with its default indicators, its data read in the background, rendered.
		/// </summary>
		internal static VPModel.View LoadView(FormMain form, VPModel.EViewType type)
		{
			var view = (VPModel.View)typeof(MarketControl).GetMethod("createView", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.MarketControl, new object[] { type, Ado.Instance.Cache.Contracts[ContractId] });
			form.LoadViews(new System.Collections.Generic.List<VPModel.View> { view });
			WaitForBackgroundTasks();
			return view;
		}

		/// <summary>Runs the window's messages until the background tasks, their completions and the rendering have run.</summary>
		internal static void WaitForBackgroundTasks()
		{
			for (DateTime end = DateTime.Now.AddSeconds(30); BackgroundTaskList.Instance.IsBusy && DateTime.Now < end; Thread.Sleep(10))
			{
				System.Windows.Forms.Application.DoEvents();
			}
			// The window's render timer (100 ms) shows the loaded views.
			for (DateTime end = DateTime.Now.AddMilliseconds(500); DateTime.Now < end; Thread.Sleep(10))
			{
				System.Windows.Forms.Application.DoEvents();
			}
		}

		/// <summary>A private field of the program's objects.</summary>
		internal static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		static void MakeBars()
		{
			BarsSchemaManager bars = Ado.Instance.BarManager;
			bars.Reset();
			var day = new DateTime(2024, 5, 6);
			var list = new PBar[20];
			for (int i = 0; i < list.Length; i++, day = day.AddDays(day.DayOfWeek == DayOfWeek.Friday ? 3 : 1))
			{
				float close = 78 + i % 5;
				list[i] = new PBar { SymbolId = ContractId, Duration = BarDuration.Day, StartTime = day, Open = close - 1, High = close + 1, Low = close - 2, Close = close, Volume = 1000, OpenInterest = 50 };
			}
			bars.FastBarSymbolInsert(list);
			bars.FastBarSymbolInsertClose();
		}

		/// <summary>
		/// AppMgr.InitializeApp's steps in its order, all but StoreUnregisteredExpiration and
		/// LicenseStatusUpdater.ApplyLicenseStatus (the licence step, which ends the program).
		/// </summary>
		static void StartManagers()
		{
			AppMgr app = AppMgr.Instance;
			global::Licensing.FeatureFlags.RefreshFeatureBits();
			Ado.Instance.Cache.AllowedFeatures = VPAdo.Cache.ActiveFeatures.Futures | VPAdo.Cache.ActiveFeatures.Forex;
			// The user's data begin date (preferences) before the made-up bars.
			AppMgr.VPProperties.DataBeginDate = "2024-05-01";
			Call(app, "ComputeDataDates");
			Ado.Instance.Cache.StartupApp();
			Call(app, "UpdateIndicatorLicenses");
			Call(app, "ApplyDefaultViewDates");
			ViewMgr.Instance.PopulateAndSetDefaultIndicators();
			VPProv.Provider.Instance.Startup(Ado.Instance.Cache.ActiveProvider, Ado.Instance.Cache.Markets, Ado.Instance.Cache.Contracts);
			ViewMgr.Instance.Initialize();
			WorkSpaceMgr.Instance.Cleanup();
			WorkSpaceMgr.Instance.Startup();
		}

		static object Call(object owner, string method)
		{
			Type type = owner.GetType();
			MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			try
			{
				return info.Invoke(info.IsStatic ? null : owner, null);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		static void DropLoadHandlers(FormMain form)
		{
			// The key of the Load event in the form's event list (EVENT_LOAD, or LoadEvent on Mono).
			foreach (FieldInfo key in typeof(System.Windows.Forms.Form).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			{
				if (key.FieldType == typeof(object) && (key.Name == "EVENT_LOAD" || key.Name == "LoadEvent"))
				{
					EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
					object k = key.GetValue(null);
					events.RemoveHandler(k, events[k]);
					return;
				}
			}
			throw new MissingFieldException("Form", "EVENT_LOAD");
		}
	}
}
