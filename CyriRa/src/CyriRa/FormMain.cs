/*
 * Starts the application and builds its main tabbed window. StartApplication runs startup checks,
 * routes UI-thread and app-domain exceptions to a shared fatal handler, and loads configuration.
 * It then checks a SingleProgramInstance keyed on the user and machine: the first launch shows a
 * splash, constructs FormMain, calls InitializeLicense and runs the message loop, while a second
 * launch raises the process already running. The constructor sets Instance, builds its components
 * and wires its handlers, and shows any failure instead of throwing it. A last call in the finally
 * block runs however startup ends.
 */
using System;

using System.Collections;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.IO;

using System.Reflection;

using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolTip;
using Singletons;
using TelmeVo;
using Utility;
using Utility.Logging;
using VPHelper;
using VPModel;
using VPUI;
using GaldaZa;

namespace CyriRa
{
	public partial class FormMain : Form
	{
		private System.Windows.Forms.Timer refreshTimer;

		/// <summary>
		/// Starts at DateTime.MinValue, so any real timestamp compares as later until a first value
		/// is stored.
		/// </summary>
		private DateTime lastCheckTime = DateTime.MinValue;

		private Queue pendingQueue = new Queue();

		private object lockObject = new object();

		private DateTime lastActivityTime;

		private bool isInitialized;

		private const string DeviceIdKey = "DeviceId";

		public bool isClosing;

		private bool isExiting;

		private bool isBusy;

		private Status currentStatus;

		/// <summary>
		/// Volatile so a read on one thread sees a write made on another without taking lockObject.
		/// </summary>
		private volatile bool isShuttingDown;

		private bool isSuppressingTabEvents;

		/// <summary>
		/// Volatile for the same reason as isShuttingDown: it may be set on one thread and polled
		/// on another.
		/// </summary>
		private volatile bool abortRequested;

		private Rectangle normalBounds;

		private static System.Threading.Timer backgroundTimer;

		private DateTime lastSaveTime = default(DateTime);

		private bool isDirty = false;

		private static FormMain instance;

		/// <summary>
		/// Declared before appDataFolderName on purpose, because static field initializers run in
		/// textual order and the next initializer reads this field.
		/// </summary>
		private static System.Reflection.Assembly executingAssembly = Assembly.GetExecutingAssembly();

		/// <summary>
		/// Assembly simple name with spaces turned into underscores, so an assembly named "My App"
		/// gives "My_App".
		/// </summary>
		private static string appDataFolderName = executingAssembly.GetName().Name.Replace(' ', '_');

		/// <summary>
		/// Stays null until StartApplication creates the splash, and CloseSplash is called on the
		/// fatal error path to close it.
		/// </summary>
		private static SplashForm sessionHandle = null;

		private static HelpProvider helpProvider = new HelpProvider();

		private VPModel.Error errorHandler;

		private VPModel.Warning warningHandler;

		/// <summary>
		/// Static, so the object that decided this process is the single instance stays referenced
		/// for the whole run.
		/// </summary>
		private static SingleProgramInstance singleInstance;

		private bool isMdiReady;

		private EventHandler comboBoxChangedHandler;

		private DockableControlPane dockPane;

		private int expectedDisplayIndex;

		private int actualDisplayIndex;

		private int maxRetries;

		private int completedViewCount;

		private bool isLoadingData;

		private bool displayRangeReset;

		private string statusText;

		private string excelPath;

		private IContainer components;

		private MenuStrip mainMenu;

		private ToolStripMenuItem toolStripMenuItem1;

		private ToolStripMenuItem toolStripMenuItem2;

		private ToolStripMenuItem toolStripMenuItem3;

		private ToolStripMenuItem toolStripMenuItem4;

		private ToolStripMenuItem toolStripMenuItem5;

		private ToolStripMenuItem toolStripMenuItem6;

		private ToolStripMenuItem toolStripMenuItem7;

		private ToolStripMenuItem licenseMenuItem;

		private ToolStripMenuItem toolStripMenuItem8;

		private ToolStripMenuItem toolStripMenuItem9;

		private ToolStripMenuItem toolStripMenuItem10;

		private ToolStripMenuItem toolStripMenuItem11;

		private ToolStripMenuItem toolStripMenuItem12;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripSeparator toolStripSeparator2;

		private ToolStripSeparator toolStripSeparator3;

		private ToolStripMenuItem toolStripMenuItem13;

		private ToolStripMenuItem toolStripMenuItem14;

		private ToolStrip mainToolStrip;

		private ToolStripButton printButton;

		private ToolStripButton openButton;

		private ToolStripButton toolStripButton1;

		private ToolStripButton zoomInButton;

		private ToolStripButton zoomOutButton;

		private ToolStripSeparator toolStripSeparator4;

		private ToolStripSeparator toolStripSeparator5;

		private ToolStripButton fitWidthButton;

		private ToolStripButton fitHeightButton;

		private ToolStripSeparator toolStripSeparator6;

		private ToolStripMenuItem toolStripMenuItem15;

		private ToolStripMenuItem toolStripMenuItem16;

		private ToolStripMenuItem toolStripMenuItem17;

		private ToolStripMenuItem toolStripMenuItem18;

		private ToolStripSeparator toolStripSeparator7;

		private ToolStripSeparator toolStripSeparator8;

		private ToolStripMenuItem toolStripMenuItem19;

		private ToolStripMenuItem toolStripMenuItem20;

		private UltraExplorerBar explorerBar;

		private UltraExplorerBarContainerControl explorerBarContainer1;

		private UltraExplorerBarContainerControl explorerBarContainer2;

		private WorkspaceTreeControl activeDocument;

		private ToolStripComboBox displayRangeBox;

		private ToolStripMenuItem toolStripMenuItem21;

		private ToolStripMenuItem toolStripMenuItem22;

		private ToolStripMenuItem toolStripMenuItem23;

		private ToolStripMenuItem toolStripMenuItem24;

		private ToolStripMenuItem toolStripMenuItem25;

		private ToolStripMenuItem toolStripMenuItem26;

		private ToolStripMenuItem toolStripMenuItem27;

		private ToolStripMenuItem toolStripMenuItem28;

		private ToolStripMenuItem toolStripMenuItem29;

		private ToolStripMenuItem toolStripMenuItem30;

		private ToolStripMenuItem toolStripMenuItem31;

		private ToolStripSeparator toolStripSeparator9;

		private ToolStripSeparator toolStripSeparator10;

		private ImageList imageList;

		private ToolStripMenuItem toolStripMenuItem32;

		private MarketControl marketControl;

		private ToolStripMenuItem toolStripMenuItem33;

		private UltraTabbedMdiManager tabbedMdiManager;

		private ToolStripMenuItem optionsMenuItem;

		private ToolStripMenuItem toolStripMenuItem34;

		private ToolStripSeparator toolStripSeparator11;

		private ToolStripMenuItem floatTabMenuItem;

		private ToolStripMenuItem maximizeTabMenuItem;

		private ToolStripMenuItem fileMenuItem;

		private ToolStripSeparator menuSeparator;

		private ToolStripMenuItem closeTabMenu;

		private ToolTip toolTip;

		private ToolStripMenuItem toolStripMenuItem35;

		public ToolStripMenuItem miPrint;

		private ToolStripButton pageViewButton;

		private ToolStripButton facingPagesButton;

		private ToolStripButton stackedViewButton;

		private ToolStripSeparator toolStripSeparator12;

		private ToolStripSeparator toolStripSeparator13;

		private ToolStripMenuItem pageViewMenuItem;

		private ToolStripMenuItem facingPagesMenuItem;

		private ToolStripMenuItem stackedViewMenuItem;

		private StatusStrip statusStrip;

		private ToolStripStatusLabel statusLabel;

		private ToolStripProgressBar progressBar;

		private ToolStripStatusLabel toolStripStatusLabel1;

		private ToolStripStatusLabel toolStripStatusLabel2;

		private ToolStripStatusLabel toolStripStatusLabel3;

		private ToolStripStatusLabel toolStripStatusLabel4;

		private ToolStripStatusLabel toolStripStatusLabel5;

		private ToolStripStatusLabel toolStripStatusLabel6;

		private ToolStripStatusLabel toolStripStatusLabel7;

		private ToolStripStatusLabel toolStripStatusLabel8;

		private ToolStripStatusLabel toolStripStatusLabel9;

		private ToolStripStatusLabel toolStripStatusLabel10;

		private ToolStripStatusLabel toolStripStatusLabel11;

		private ToolStripStatusLabel toolStripStatusLabel12;

		private ToolStripStatusLabel toolStripStatusLabel13;

		private ToolStripStatusLabel toolStripStatusLabel14;

		private ToolStripStatusLabel toolStripStatusLabel15;

		private ToolStripStatusLabel toolStripStatusLabel16;

		private ToolStripStatusLabel toolStripStatusLabel17;

		private ToolStripStatusLabel toolStripStatusLabel18;

		private ToolStripStatusLabel toolStripStatusLabel19;

		private ToolStripStatusLabel toolStripStatusLabel20;

		private ToolStripStatusLabel toolStripStatusLabel21;

		private ToolStripMenuItem toolStripMenuItem36;

		private ToolStripMenuItem toolStripMenuItem37;

		private ToolStripMenuItem closeTabMenuItem;

		private ToolStripMenuItem closeOtherTabsMenuItem;

		private ToolStripMenuItem newGroupRightMenu;

		private ToolStripMenuItem exitMenuItem;

		private ToolStripMenuItem moveToGroupMenu;

		private ToolStripMenuItem windowListMenuItem;

		private ToolStripSeparator toolStripSeparator14;

		private ToolStripSeparator toolStripSeparator15;

		private ToolStripSeparator toolStripSeparator16;

		private ToolStripMenuItem moveLeftMenu;

		private ToolStripMenuItem moveRightMenu;

		private ToolStripSeparator toolStripSeparator17;

		private ToolStripMenuItem toolStripMenuItem38;

		private ToolStripMenuItem toolStripMenuItem39;

		private ToolStripSeparator toolStripSeparator18;

		private ToolStripMenuItem horizontalGroupMenu;

		private ToolStripMenuItem verticalGroupMenu;

		private ToolStripSeparator toolStripSeparator19;

		private ToolStripDropDownButton licenseButton;

		private ToolStripMenuItem renewMenuItem;

		private ToolStripMenuItem featureMenuItem;

		private ToolStripMenuItem activateMenuItem;

		private ToolStripMenuItem registerMenuItem;

		private ToolStripMenuItem backgroundTasksMenuItem;

		private ToolStripSeparator toolStripSeparator20;

		private ToolStripMenuItem toolStripMenuItem40;

		private AutoHideControl autoHideControl;

		private UltraDockManager dockManager;

		private UnpinnedTabArea unpinnedTabArea1;

		private UnpinnedTabArea unpinnedTabArea2;

		private UnpinnedTabArea unpinnedTabArea3;

		private UnpinnedTabArea unpinnedTabArea4;

		private UltraToolTipManager licenseTipManager;

		private ToolStripMenuItem toolStripMenuItem41;

		private ToolStripSeparator toolStripSeparator21;

		private ToolStripMenuItem toolStripMenuItem42;

		private ToolStripButton intelliscanButton;

		private ToolStripMenuItem toolStripMenuItem43;

		private ToolStripSeparator toolStripSeparator22;

		private ToolStripButton toolStripButton2;

		private ToolStripMenuItem toolStripMenuItem44;

		private ToolStripMenuItem toolStripMenuItem45;

		private ToolStripDropDownButton supportButton;

		private UltraToolTipManager secondaryToolTipManager;

		private ToolStripDropDownButton accountButton;

		/// <summary>
		/// Win32 call that returns how many GDI objects (flags 0) or USER objects (flags 1) the
		/// given process handle currently holds.
		/// </summary>
		[DllImport("User32", EntryPoint = "GetGuiResources")]
		private static extern int GetGuiResources(IntPtr hProcess, int flags);

		private FormMain()
		{
			try
			{
				// Published before InitializeComponents, so code reached during component setup
				// can already find this form through Instance.
				Instance = this;
				InitializeComponents();
				// With UserPaint, Opaque and AllPaintingInWmPaint, all drawing happens in WM_PAINT
				// and the background is not erased first; OptimizedDoubleBuffer draws off-screen
				// to cut flicker.
				SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
				// Turned off so a resize does not invalidate the whole client area each time.
				SetStyle(ControlStyles.ResizeRedraw, false);
				SetStyle(ControlStyles.SupportsTransparentBackColor, false);
				// Lets OnNotifyMessage see the messages this form receives.
				SetStyle(ControlStyles.EnableNotifyMessage, true);
				InstanceHolder088.Invoke(this, false);
				InstanceHolder0366.Invoke(this, true);
				SingletonHolder0414.Call(this, false);
				InstanceHolder1422.Invoke(toolTip, true);
				// Both delegates are created once and kept in fields, so the same instances stay
				// reachable as long as the form does.
				errorHandler = new VPModel.Error(OnError);
				warningHandler = new VPModel.Warning(OnWarning);
				InstanceHolder1427.Invoke(tabbedMdiManager, true);
				FinishInitialization();
			}
			catch (Exception ex)
			{
				// The error is shown with this form as owner and is not rethrown, so construction
				// still completes and StartApplication goes on to InitializeLicense and
				// Application.Run with this partly built form.
				UI.ShowError(this, ex);
			}
		}

		public static Stream GetResource(string fileName)
		{
			// The resource name is built from a fixed value and fileName, so the name must match
			// how the file was embedded in this assembly.
			string resourceName = SingletonHolder0643.Call(Durations.Get(31712), fileName);
			// GetManifestResourceStream returns null when no resource has that name; otherwise the
			// caller owns the stream and should dispose it.
			return executingAssembly.GetManifestResourceStream(resourceName);
		}

		private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// The message combines a support hint, the short exception message and the full
			// ToString text with its stack trace.
			string message = string.Format(UiResources.MsgUnrecoverableError, UiResources.MsgPleaseContactCustomerSupport, e.Exception.Message, e.Exception.ToString());
			Utility.Logging.Log.Error(e.Exception, Durations.Get(31745), new object[0]);
			// The splash is closed first, so none is left open behind the modal error box.
			CloseSplash();
			DialogResult result = MessageBox.Show(message, CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			// Ends the process with exit code -1 once the OK-only dialog is dismissed, so
			// execution never returns to the code that failed.
			Environment.Exit(-1);
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject can be any object. Only Exception instances are passed on, so
			// anything else gets neither the dialog nor the exit call from here.
			if (e.ExceptionObject is Exception)
			{
				OnThreadException(null, new ThreadExceptionEventArgs(((Exception)e.ExceptionObject)));
			}
		}

		/// <summary>
		/// WinForms needs a single-threaded apartment for COM-based features such as the clipboard
		/// and drag and drop.
		/// </summary>
		[STAThread]
		private static void StartApplication()
		{
			ModuleGuard.Initialize();
			DebuggerDetector.ThrowIfDebugged();
			InstanceHolder112.Call();
			LogOpener logOpener = InstanceHolder0974.Call(Durations.Get(31784));
			Application.ThreadException += OnThreadException;
			// CatchException sends unhandled UI-thread exceptions to the ThreadException handler
			// added just above instead of the default dialog. It must run before any window is
			// created.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, true);
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
			SentinelHolder074.Call();
			try
			{
				InstanceHolder0635.Call();
				InstanceHolder24.Call();
				LoadConfiguration();
				// The database path from settings is passed on only when this check on it
				// succeeds.
				if (InstanceHolder0555.Call(CyriRa.Properties.Settings.Default.BarsDatabasePath))
				{
					InstanceHolder1166.Invoke(SingletonHolder0732.Call(), CyriRa.Properties.Settings.Default.BarsDatabasePath);
				}
				// Returning here still runs the finally block below, because the return is inside
				// the try.
				if (ShouldExitEarly())
				{
					return;
				}
				// The instance name is formatted with the current user name and machine name, so
				// separate users or machines get separate names.
				singleInstance = new SingleProgramInstance(string.Format(Durations.Get(31789), new object[]
				{
					Environment.UserName,
					Environment.MachineName
				}));
				if (singleInstance.IsSingleInstance)
				{
					// Takes the first AssemblyDescriptionAttribute. If the assembly has none,
					// indexing [0] throws, and the catch below reports it.
					GaldaZa.Utility.ProductName = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly(), typeof(AssemblyDescriptionAttribute), false)[0]).Description;
					GaldaZa.Utility.ProductVersion = InstanceHolder0374.Call();
					InstanceHolder50.Call();
					// The splash is created before the main form is constructed, so the owner
					// passed is whatever Instance holds before the constructor assigns it.
					sessionHandle = SplashForm.CreateWithOwner(Instance);
					SetSplashStatus(Durations.Get(31822));
					FormMain mainForm = new FormMain();
					// The license is set up after construction and before Application.Run, so it
					// is ready before the window is shown and starts handling messages.
					mainForm.InitializeLicense();
					Application.Run(mainForm);
				}
				else
				{
					// A second launch by the same user on the same machine signals the running
					// process and then ends without building a form.
					singleInstance.RaiseOtherProcess();
				}
			}
			catch (Exception ex)
			{
				// Startup errors are shown with no owner window, because no form may exist yet.
				UI.ShowError(null, ex);
			}
			finally
			{
				// Runs on every path: early return, a normal end of the message loop, or an
				// exception caught above.
				InstanceHolder0112.Call();
			}
		}
	}
}
