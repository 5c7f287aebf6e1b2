/*
 * Keeps one static logger instance that turns messages into aligned text columns and sends each
 * line to trace listeners, to a log file or a per-thread file, to the Windows event log for the
 * two most severe levels, and to subscribed events. Callers create the instance with InitLog. The
 * static Error, Warning, Info, Trace and Diagnostics helpers check that a log exists and that
 * logging is on, then pass through the instance Handle methods into WriteLog. Each logical context
 * (a task id, a value from a registered provider, or the current thread) is mapped to a ThreadInfo
 * that holds its name, index, message prefix, repetition counters and optional own file. A
 * Log.Config file in the log directory is watched and can override the level globally or per
 * thread name, and can add include or exclude filters. Thread timers feed rolling and total
 * statistics, and a background timer warns about contexts that run past their timeout.
 */
using System.IO;
using System.Text;
using System.Threading;
using Utility.Files;
using Utility.Helpers;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Security;
using System.Configuration;
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using Utility.Process;
using System.Threading.Tasks;
using System.Net;


namespace Utility.Logging {

	/// <summary>
	/// The static field log holds the live instance, and every static entry point reads instance
	/// state through it. InitLog therefore replaces it, CloseLog sets it to null, and the static
	/// helpers do nothing while it is null.
	/// </summary>
	public sealed class Log {

		// designed as a singleton
		private static Log log = null;
		/// <summary>
		/// Keyed through LogContextComparer, so a context built again for the same task or thread
		/// finds the timer started earlier. Start, end, listing and the diagnostics callback all
		/// use it only under lock(threadTimers).
		/// </summary>
		private static Dictionary<LogContext, LogTimer> threadTimers = new Dictionary<LogContext, LogTimer>(new LogContextComparer());
		/// <summary>
		/// Static, so recorded statistics survive CloseLog and a later InitLog. Only
		/// StatisticsInfo.Reset clears them, and only the rolling part.
		/// </summary>
		private static StatisticsInfo statistics = new StatisticsInfo();
		/// <summary>
		/// Created when the Log type is first used, even before any InitLog. It first fires after
		/// 30 seconds and then repeats every 30 seconds; the callback returns early when no log is
		/// active.
		/// </summary>
		private static Timer threadDiagnosticsTimer = new Timer(new TimerCallback(ThreadDiagnosticsTimerCallback), null, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30));

		/// <summary>
		/// Raised for every written line with the formatted text as sender. It is also raised with
		/// an error text when writing a line fails.
		/// </summary>
		public static event EventHandler OnMessage;
		/// <summary>
		/// Raised once per log file, when its column header line is first built; the header string
		/// is passed as sender.
		/// </summary>
		public static event EventHandler OnAssignLogColumns;
		/// <summary>
		/// Raised for every written line with the boxed LogItem as sender, so handlers can read the
		/// separate column values.
		/// </summary>
		public static event EventHandler OnLogItem;

		/// <summary>
		/// The provider is asked only when the code is not running inside a task; if it returns
		/// null, the current thread becomes the context.
		/// </summary>
		public delegate object GetThreadContext();
		private static GetThreadContext _GetThreadContextMethod = null;

		/// <summary>
		/// InitLogColumns uses only Time, MessageType, PIdTId, ThreadName and Message, in that
		/// order. The other values still have headers, formats and data in the switch methods.
		/// </summary>
		public enum LogColumn {
			Time, MessageType, PId, ModuleName, ThreadName, TId, Message, PIdTId
		}

		// the levels of logging are increasingly detailed (a higher number
		// results in more details being logged)

		public enum Level {
			/// <summary>
			/// The numeric values are None=0, Critical=1, Important=2, Detailed=3, Trace=4 and
			/// Diagnostics=5. Warnings and Info are aliases with the same values as Important and
			/// Detailed, so comparisons such as level &gt; CurrentLogLevel treat each alias exactly
			/// like its partner.
			/// </summary>
			None, Critical,
			Important, Warnings = Important,
			Detailed, Info = Detailed,
			Trace,
			Diagnostics
		}

		/// <summary>
		/// Used by FormattedStackTrace. Full names every frame, NameSpace names frames whose whole
		/// namespace equals the logging namespace, RootNameSpace compares only the first namespace
		/// segment, and KnownNameSpaces also admits a fixed list of root names.
		/// </summary>
		public enum StackTraceLevel : short {
			Full = 0,
			NameSpace = 1,
			RootNameSpace = 2,
			KnownNameSpaces = 3
		}

		/// <summary>
		/// GetMessageCode maps each value to the one-letter M column: blank, e, w, i, t or d.
		/// </summary>
		public enum MessageType : short {
			None,
			Error,
			Warning,
			Info,
			Trace,
			Diagnostics
		}

		/// <summary>
		/// GetSetting uses each value's ToString() as the appSettings key, so renaming a member
		/// changes the configuration key it reads.
		/// </summary>
		public enum Setting {
			LogDirectory,
			MaxLogEventsPerMinute,
			LogThreadNameSetEvents,
			LogExecutionId,
			LogManagedThreadId,
			LogLevel,
			LogDaysToKeep,
			LogMinDiskSpaceMB,
		}

		/// <summary>
		/// Rolling data is cleared on every Statistics call; Total data accumulates from the moment
		/// StatisticsInfo was created.
		/// </summary>
		public enum StatisticsPeriod {
			Rolling, Total
		}

		/// <summary>
		/// Only Failed increments a statistics entry's error count; the other values just record
		/// the time.
		/// </summary>
		public enum ThreadResult {
			Unknown, Unspecified, Success, Failed
		}

		/// <summary>
		/// OwnFile makes ThreadInfo.Init open a separate LogFile for the context; Default writes to
		/// the main file.
		/// </summary>
		public enum ThreadLogOptions {
			Default,
			OwnFile,
		}

		/// <summary>
		/// Types carrying this attribute are the ones CheckThrowException, in DEBUG builds, turns
		/// into thrown exceptions instead of logged ones.
		/// </summary>
		[ThrowExceptionOnError]
		public class NameThreadException : Exception {
			public NameThreadException(string message) : base(message)
			{
			}
		}

		/// <summary>
		/// Per-context state stored as values in threadInfos. SetThreadName creates it and
		/// reinitializes it in place when an already named context is renamed.
		/// </summary>
		public class ThreadInfo {
			string threadName;
			int threadId;
			int managedThreadId;
			/// <summary>
			/// Static and shared by every ThreadInfo; each Init takes the next value, so every
			/// naming of a context gets a distinct execution id.
			/// </summary>
			static int executionId = 0;
			int currentExecutionId;
			public int? ContextTaskId { get; set; }

			LogFile logFile = null;

			/// <summary>
			/// Used by CountMessageRepetition: lastMessage is the text compared with the next
			/// message, lastMessageRepeatCount counts consecutive duplicates of it, and
			/// repetitionStartTime marks the first duplicate.
			/// </summary>
			string lastMessage = null;
			string repeatedMessage = null;
			int lastMessageRepeatCount = 0;
			DateTime repetitionStartTime;
			int index;

			internal ThreadInfo(string name, int index, ThreadLogOptions options) {
				Init(name, index, options);
			}

			/// <summary>
			/// Reads log.logFile and log.logDirectory when OwnFile is requested, so it needs an
			/// initialized Log with a main log file. Any earlier own file is closed first, so
			/// renaming a context does not leave a file open.
			/// </summary>
			internal void Init(string name, int index, ThreadLogOptions options) {
				threadName = name;
				// An empty name records zero for both ids, instead of the ids of whichever thread
				// created the entry.
				threadId = name.Equals(string.Empty) ? 0 : Interop.GetCurrentThreadId();
				managedThreadId = name.Equals(string.Empty) ? 0 : Thread.CurrentThread.ManagedThreadId;
				this.index = index;
				currentExecutionId = Interlocked.Increment(ref executionId);

				if (ValueHelper.In(ThreadLogOptions.OwnFile, options)) {
					if (logFile != null) {
						logFile.Close();
						logFile = null;
					}
					// For example, a main base name "App" and thread name "Worker" give the file
					// base name "App_Worker" in the same directory.
					var fileName = $"{log.logFile.BaseName}_{name}";
					logFile = new LogFile(fileName, log.logDirectory) { LogTitle = log.LogTitle };
				}
			}

			internal string ThreadName {
				get { return threadName; }
			}

			internal int ThreadId {
				get { return threadId; }
			}

			/// <summary>
			/// Builds "native[/managed][/execution]" from the thread running now, not the thread
			/// that created info. For example, with both settings on it gives "1234/7/15". It reads
			/// settings from Log.log, so it needs an initialized log.
			/// </summary>
			internal static string GetCurrentThreadIdInfo(ThreadInfo info) {
				var idBuilder = new StringBuilder(20);
				idBuilder.Append(Interop.GetCurrentThreadId());
				if (Log.log.logManagedThreadId)
					idBuilder.AppendFormat("/{0}", Thread.CurrentThread.ManagedThreadId);
				if (Log.log.logExecutionId && info != null)
					idBuilder.AppendFormat("/{0}", info.ExecutionId);
				return idBuilder.ToString();
			}

			internal int ManagedThreadId {
				get { return managedThreadId; }
			}

			internal int ExecutionId {
				get { return currentExecutionId; }
			}

			internal LogFile LogFile {
				get { return logFile; }
			}

			internal int Index {
				get { return index; }
			}

			/// <summary>
			/// Returns how many times the previous text had repeated. For the messages A, A, A, B
			/// the returns are 0, 1, 2, 2: a different message returns the finished run's count and
			/// then restarts at zero. The first duplicate stamps repetitionStartTime, and
			/// RepeatedMessage is left holding the text compared against on entry.
			/// </summary>
			internal int CountMessageRepetition(string msg) {
				RepeatedMessage = lastMessage;
				int returnCount;

				if (lastMessage == msg) {
					if (lastMessageRepeatCount++ == 0)
						repetitionStartTime = DateTime.Now;
					returnCount = lastMessageRepeatCount;
				} else {
					lastMessage = msg;
					repetitionStartTime = DateTime.MinValue;
					returnCount = lastMessageRepeatCount;
					lastMessageRepeatCount = 0;
				}

				return returnCount;
			}

			/// <summary>
			/// The setter also overwrites lastMessage, so assigning it changes what the next
			/// CountMessageRepetition call compares against. Setting it to null makes the next
			/// message count as new.
			/// </summary>
			internal string RepeatedMessage {
				get { return repeatedMessage; }
				set { repeatedMessage = lastMessage = value; }
			}

			internal void ResetRepeatedCount() {
				lastMessageRepeatCount = 0;
				repetitionStartTime = DateTime.MinValue;
				RepeatedMessage = null;
			}

			internal DateTime RepetitionStartTime {
				get { return repetitionStartTime; }
			}

			internal string MessagePrefix { get; set; }

			internal bool DisableFilters { get; set; }

			/// <summary>
			/// With a prefix the result is padded to at least 10 characters, for example
			/// "Worker#1:Req"; without one it is the plain name with index and no padding.
			/// </summary>
			internal string ThreadNameWithMessagePrefix {
				get {
					if (MessagePrefix == null)
						return GetThreadNameWithIndex();
					return $"{GetThreadNameWithIndex()}:{MessagePrefix}".PadRight(10);
				}
			}

			/// <summary>
			/// Index 0 is the first use of a name, so the first "Worker" shows as "Worker" and the
			/// second as "Worker#1".
			/// </summary>
			internal string GetThreadNameWithIndex() {
				if (index <= 0)
					return threadName;
				return $"{threadName}#{index}";
			}

			/// <summary>
			/// The process id followed by the thread id text, for example "4321:1234/7".
			/// </summary>
			internal static string GetPidTid(ThreadInfo info) {
				return string.Format("{0}:{1}", System.Diagnostics.Process.GetCurrentProcess().Id, GetCurrentThreadIdInfo(info));
			}
		}

		/// <summary>
		/// Identifies a logging context. Value types, such as boxed task ids, are held directly and
		/// always count as alive. Other targets are held through a WeakReference, so a finished
		/// thread or a collected object can be detected and its entries removed.
		/// </summary>
		public class LogContext {
			readonly WeakReference reference;
			readonly object ctxValue;
			readonly int hashCode;

			public LogContext(object target) {
				// The hash is taken once at construction, so a dictionary key keeps the same hash
				// after its weak target is collected; a null target hashes to 0.
				hashCode = target == null ? 0 : target.GetHashCode();
				if (target is ValueType) {
					ctxValue = target;
					return;
				}
				// A null target also ends up here, giving a reference whose IsAlive is false.
				reference = new WeakReference(target);
			}

			public bool IsAlive {
				get {
					if (ctxValue != null)
						return true;
					return reference.IsAlive;
				}
			}

			internal object Target {
				get {
					return ctxValue ?? reference.Target;
				}
			}

			internal int TargetHashCode {
				get { return hashCode; }
			}

			/// <summary>
			/// Equality is Object.Equals on the targets, so two contexts for the same boxed task id
			/// match, and reference targets match by their own Equals.
			/// </summary>
			public bool IsSame(LogContext other) {
				if (this == other) return true;
				if (other == null) return false;
				return Object.Equals(this.Target, other.Target);
			}

			/// <summary>
			/// Used by GetThreadNameAndId for contexts that have no ThreadInfo; a Thread target
			/// adds its managed id to the text.
			/// </summary>
			internal string GetInfo() {
				if (!IsAlive)
					return "Target is no longer available";
				if (Target == null)
					return "Target is null";
				var threadIdInfo = string.Empty;
				var thread = Target as Thread;
				if (thread != null)
					threadIdInfo = thread.ManagedThreadId.ToString();
				return $"Type: {Target.GetType().Name}. Value: {Target} {threadIdInfo}";
			}
		}

		/// <summary>
		/// One is made per line in WriteLog. Time is fixed when it is constructed, while PId, TId,
		/// PIdTId and ModuleName are computed when read, on the thread that is formatting the line.
		/// </summary>
		public struct LogItem {
			readonly string message;
			readonly MessageType messageType;
			readonly Log log;
			readonly ThreadInfo threadInfo;
			readonly Level level;
			readonly DateTime time;

			internal LogItem(Log log, ThreadInfo threadInfo, string message,
							 MessageType messageType, Level level) {
				this.log = log;
				this.threadInfo = threadInfo;
				this.message = message;
				this.messageType = messageType;
				this.level = level;
				this.time = DateTime.Now;
			}

			public string Message {
				get { return message; }
			}

			public Level Level {
				get { return level; }
			}

			public MessageType MessageType {
				get { return messageType; }
			}

			public string TimeString {
				// Hours in 24-hour form, then minutes, seconds and milliseconds, which fits the
				// 12-wide Time column.
				get { return time.ToString("HH:mm:ss.fff"); }
			}

			public string MessageCode {
				get { return GetMessageCode(messageType).ToString(); }
			}

			public string PId {
				get { return System.Diagnostics.Process.GetCurrentProcess().Id.ToString(); }
			}

			/// <summary>
			/// Goes through GetModuleNameColumn, which looks up the calling method with reflection
			/// each time it is read.
			/// </summary>
			public string ModuleName {
				get { return log.GetModuleNameColumn(); }
			}

			public string ThreadName {
				get {
					if (threadInfo != null)
						return threadInfo.GetThreadNameWithIndex();
					return GetUnknownThreadInfo();
				}
			}

			public string TId {
				get { return ThreadInfo.GetCurrentThreadIdInfo(threadInfo); }
			}

			public string PIdTId {
				get { return ThreadInfo.GetPidTid(threadInfo); }
			}

			/// <summary>
			/// The trace line SetThreadName writes before a context is registered gets an empty
			/// thread column. Other unnamed contexts show "Task#&lt;id&gt;" inside a task, or
			/// "Thread#&lt;managed id&gt;" otherwise.
			/// </summary>
			private string GetUnknownThreadInfo() {
				if (message.StartsWith(settingThreadNameText)) {
					return string.Empty;
				}

				var unknown = Task.CurrentId != null ? $"Task#{Task.CurrentId}" : $"Thread#{Thread.CurrentThread.ManagedThreadId}";
				return unknown;
			}

			[System.Diagnostics.Conditional("DEBUG")]
			private static void SetDebugUnknownThreadInfo(ref string threadName) {
				threadName = FormattedStackTrace(Log.StackTraceLevel.KnownNameSpaces);
			}

		}

		[AttributeUsage(AttributeTargets.Class)]
		public class ThrowExceptionOnErrorAttribute : Attribute {
			public ThrowExceptionOnErrorAttribute() { }
		}

		/// <summary>
		/// Writes "&lt;name&gt; invoked" when constructed and "&lt;name&gt; ended" on Dispose, both
		/// at the same level, so a using block brackets a method in the log.
		/// </summary>
		public sealed class MethodWrapper : IDisposable {
			string methodName;
			Level level;

			internal MethodWrapper(Level level, string methodName) {
				this.methodName = methodName;
				this.level = level;
				string methodStart = string.Format("{0} invoked", methodName);
				Log.Info(level, methodStart);
			}

			public void Dispose() {
				string methodStart = string.Format("{0} ended", methodName);
				Log.Info(level, methodStart);
			}
		}

		/// <summary>
		/// Captures the current context's ThreadInfo when constructed and clears the same object's
		/// flag on Dispose. It has no effect if the context has not been named.
		/// </summary>
		public sealed class DisableFilters : IDisposable {
			ThreadInfo threadInfo;

			internal DisableFilters() {
				threadInfo = Log.GetThreadInfo();
				if (threadInfo == null) return;
				threadInfo.DisableFilters = true;
			}

			public void Dispose() {
				if (threadInfo == null) return;
				threadInfo.DisableFilters = false;
			}
		}
		#region Static methods

		/// <summary>
		/// The order matters. First record the caller's assembly for default paths, then read
		/// settings, close any earlier log, build the new instance, prepare its file and event
		/// source, wire the forwarding events, and start cleanup. With a directory, the given level
		/// and days are used and the events per minute come from settings (0 if absent). Without
		/// one, the parameterless constructor reads level, directory, limits and days from
		/// settings, and the level argument is not used.
		/// </summary>
		public static void InitLog(Level level, string logDirectory, int daysToKeep, bool flush, bool writeToEventLog) {
			SetInitAssembly(Assembly.GetCallingAssembly());
			var thisDir = logDirectory ?? GetSetting<string>(Setting.LogDirectory, null);
			var maxEvents = GetSetting<int>(Setting.MaxLogEventsPerMinute);
			LogThreadNameSetEvents = GetSetting(Setting.LogThreadNameSetEvents, false);

			// Close any already open log
			Log.CloseLog();

			if (logDirectory != null) {
				log = new Log(level, logDirectory, maxEvents, daysToKeep);
			} else {
				log = new Log();
			}

			// Names the calling thread if it is not named yet, opens the log file and sets up the
			// event log source.
			log.PrepareLogging();
			log.OnMessageInternal += new EventHandler(MessageInternal);
			log.OnLogItemInternal += new EventHandler(LogItemInternal);
			log.OnAssignColumnsInternal += new EventHandler(AssignColumnsInternal);
			InitializeLogCleanUp(log);

			// Removing before adding keeps repeated InitLog calls from attaching the handler more
			// than once.
			AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
		}

		/// <summary>
		/// Each setting is read from appSettings under the enum name. Any exception while reading
		/// or parsing is reported through Error, which only writes when a log is already active,
		/// and the default is returned.
		/// </summary>
		static T GetSetting<T>(Setting setting, T defaultValue = default(T)) {
			try {
				var value = ConfigurationManager.AppSettings[setting.ToString()];
				return value.ParseAs(defaultValue);
			} catch (Exception ex) {
				Error(ex, "Failed to get logging configuration {0}", setting);
				return defaultValue;
			}
		}

		/// <summary>
		/// The inner catch keeps a failure while logging the crash from raising a second exception
		/// out of this handler.
		/// </summary>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			try {
				Error(e.ExceptionObject as Exception, "Unhandled exception occurred.");
			} catch (Exception ex) {
				Error(ex, "Error logging unhandled exception");
			}
		}

		/// <summary>
		/// Records the caller again, because the outer overload's GetCallingAssembly would
		/// otherwise see this library.
		/// </summary>
		public static void InitLog(Level level, string logDirectory, int daysToKeep, bool writeToEventLog) {
			SetInitAssembly(Assembly.GetCallingAssembly());
			InitLog(level, logDirectory, daysToKeep, true, writeToEventLog);
		}

		public static void InitLog(Level level, string logDirectory, int daysToKeep) {
			InitLog(level, logDirectory, daysToKeep, true);
		}

		/// <summary>
		/// Safe to call repeatedly; it only initializes when no instance exists.
		/// </summary>
		public static void EnsureInitLog() {
			if (Initialized()) return;
			InitLog();
		}

		/// <summary>
		/// Level.None and a null directory take the parameterless-constructor path, so the level
		/// and directory come from settings, InitialLogLevel and DefaultLogDirectory.
		/// </summary>
		public static void InitLog() {
			SetInitAssembly(Assembly.GetCallingAssembly());
			InitLog(Level.None, null, 0, false);
		}

		internal static Assembly InitAssembly { get; private set; }

		/// <summary>
		/// The InitLog overloads call each other, so inner calls see this library as the caller.
		/// For example, an application calls InitLog(level, dir, days), which calls another
		/// overload from this library; that second call is skipped here and the application's
		/// assembly is kept. GetDefaultLogDir falls back to it when there is no entry assembly.
		/// </summary>
		private static void SetInitAssembly(Assembly callingAssembly) {
			// don't override if Logger Init method was already called
			if (InitAssembly != null && callingAssembly == Assembly.GetExecutingAssembly())
				return;
			InitAssembly = callingAssembly;
		}

		/// <summary>
		/// The configured level, before any Log.Config override; CurrentLogLevel gives the
		/// effective one. Setting an equal value writes nothing, and a change is logged at
		/// Detailed.
		/// </summary>
		public static Level LogLevel {
			get {
				if (!Initialized()) return Level.None;
				return log.logLevel;
			}
			set {
				if (!Initialized())
					return;
				if (log.logLevel == value)
					return;
				log.logLevel = value;
				Info("Logging level changed to: {0}", value);
			}
		}

		/// <summary>
		/// Writes go through the instance property, which restarts background cleanup only when the
		/// value actually changes.
		/// </summary>
		public static int DaysToKeep {
			get {
				if (!Initialized()) return 0;
                return log.LogDaysToKeep;
			}
            set {
			    if (!Initialized()) 
					return;
			    log.LogDaysToKeep = value;
			}
		}

		public static Log GetInstance() {
			return log;
		}

        /// <summary>
        /// The instance events are wired to these forwarders in InitLog, so subscribers of the
        /// static events keep receiving messages after the log is closed and recreated.
        /// </summary>
        private static void MessageInternal(object sender, EventArgs e) {
			if (OnMessage != null)
				OnMessage.Invoke(sender, e);
		}

		private static void LogItemInternal(object sender, EventArgs e) {
			if (OnLogItem != null)
				OnLogItem.Invoke(sender, e);
		}

		private static void AssignColumnsInternal(object sender, EventArgs e) {
			if (OnAssignLogColumns != null)
				OnAssignLogColumns.Invoke(sender, e);
		}

		/// <summary>
		/// Stops cleanup, closes the file and the event log, and drops the instance. The static
		/// timers and statistics are left as they are.
		/// </summary>
		public static void CloseLog() {
			if (Initialized()) {
				FinishLogCleanUp(log);
				log.CloseLogging();
				log = null;
			}
		}

		public static string LogFileName {
			get {
				if (Initialized())
					return log.logFile.LogFileName;
				return null;
			}
		}

		/// <summary>
		/// The name comes from the calling method, found by reflection with the Logging option.
		/// </summary>
		public static void NameThread(ThreadLogOptions options) {
			if (!InitializedAndLogging())
				return;
			NameThread(GetThreadNameFromCaller(), options);
		}

		internal static string GetThreadNameFromCaller() {
			var callerInfo = Reflection.GetCallerMethodInfo(Reflection.CallerOption.Logging);
			return callerInfo.Name;
		}

		/// <summary>
		/// Compiled out unless DEBUG is defined. It demands NoInlining on the caller because an
		/// inlined method disappears from the stack frames that the caller-name lookup depends on.
		/// </summary>
		[Conditional("DEBUG")]
		private static void CheckCallerMethodImpl(MethodBase callerInfo) {
			if (callerInfo == null)
				throw new Exception("Error checking calling method");
			if (!callerInfo.GetMethodImplementationFlags().In(MethodImplAttributes.NoInlining)) {
				throw new NameThreadException(StringHelper.FormatWith("Method {0} starting a new thread logging should have the following attribute [MethodImpl(MethodImplOptions.NoInlining)]", callerInfo.Name));
			}
		}

		public static void NameThread(string threadName, ThreadLogOptions options) {
			if (!InitializedAndLogging())
				return;
			log.SetThreadName(threadName, options);
		}

		/// <summary>
		/// The compiler passes the calling member's name, so calling NameThread() in a method named
		/// Run names the context "Run".
		/// </summary>
		public static void NameThread([CallerMemberName] string methodName = "") {
			NameThread(methodName, ThreadLogOptions.Default);
		}

		/// <summary>
		/// Renames only when the name differs, so repeated calls with the same name do not keep
		/// raising its index in threadNameCounts.
		/// </summary>
		public static void EnsureThreadNamed([CallerMemberName]string threadName = "") {
			var info = GetThreadInfo();
			if (info.ValueOf(ti => ti.ThreadName) != threadName)
				NameThread(threadName, ThreadLogOptions.Default);
		}

		public static void RegisterThreadContextProvider(GetThreadContext getThreadContextMethod) {
			_GetThreadContextMethod = getThreadContextMethod;
		}

		/// <summary>
		/// Priority is task id, then the registered provider, then the current thread. For example,
		/// code in task 12 maps to a context with target 12 whichever pool thread runs it, so all
		/// its lines share one name.
		/// </summary>
		public static LogContext GetCurrentContext() {
			var taskId = Task.CurrentId;
			object ctx = taskId ?? (_GetThreadContextMethod == null ? null : _GetThreadContextMethod());
			if (ctx == null)
				ctx = Thread.CurrentThread;
			var info = new LogContext(ctx);
			return info;
		}

		/// <summary>
		/// A null name falls back to the caller-derived name through NameThread(options).
		/// </summary>
		public static void InitThreadLog(string threadName, ThreadLogOptions options) {
			if (!InitializedAndLogging())
				return;
			if (threadName == null) {
				NameThread(options);
				return;
			}
			NameThread(threadName, options);
		}

		public static void InitThreadLog(ThreadLogOptions options) {
			InitThreadLog(null, options);
		}

		public static string GetLogThreadName() {
			return GetLogThreadName(GetCurrentContext());
		}

		public static string GetLogThreadName(LogContext context) {
			if (!Initialized())
				return string.Empty;
			return log.GetThreadName(context);
		}

		public static string GetLogThreadNameAndId(LogContext context) {
			if (!InitializedAndLogging())
				return string.Empty;
			return log.GetThreadNameAndId(context);
		}

		public static int GetLogThreadId(LogContext context) {
			if (!InitializedAndLogging())
				return 0;
			return log.GetThreadId(context);
		}

		public static int GetLogManagedThreadId(LogContext context) {
			if (!InitializedAndLogging())
				return 0;
			return log.GetManagedThreadId(context);
		}

		/// <summary>
		/// Removes the current context's ThreadInfo and closes its own file, if it has one.
		/// </summary>
		public static void ClearThreadName() {
			if (InitializedAndLogging())
				log.SetThreadName(null);
		}

		/// <summary>
		/// Errors are written at Critical, with the list of running thread timers appended by
		/// HandleError.
		/// </summary>
		public static void Error(string errorMessage) {
			if (InitializedAndLogging())
				log.HandleError(errorMessage);
		}

		/// <summary>
		/// Adds a newline and the running-timers list when any timers are active, so an error line
		/// shows what else was in progress.
		/// </summary>
		static string AppendCurrentThreadsInfo(string message) {
			var info = GetRunningThreadsInfo();
			if (info != string.Empty)
				message = string.Format("{0}\n{1}", message, info);
			return message;
		}

		/// <summary>
		/// A single Exception argument is treated as the exception to report, not as a format
		/// value, so the message's placeholders stay unformatted. If formatting throws, a warning
		/// is logged and the text is returned with an "Error formatting:" prefix.
		/// </summary>
		internal static string FormatParams(string message, params object[] args) {
			if (args != null && args.Length == 1 && args[0] is Exception)
				return FormatStackTraceMessage(message, args[0] as Exception);
			try {
				return args.IsAny() ? string.Format(message, args) : message;
			} catch (Exception ex) {
				Warning(ex, "Error formatting log message: {0}", message);
				return string.Format("Error formatting: {0}", message);
			}
		}

        /// <summary>
        /// Builds "Type (Source:src): text exMessage". The first time an exception is logged it
        /// also adds the base exception, its stack and the current call stack. The exception is
        /// then tagged in ex.Data, so logging it again higher up the call chain gives only the
        /// one-line form. Any failure here returns a short failure text, and a null exception
        /// returns the message unchanged.
        /// </summary>
        public static string FormatStackTraceMessage(string errorMessage, Exception ex) {
			if (ex == null) return errorMessage;
			try {
				var baseException = ex.GetBaseException();
				if (errorMessage.HasValue())
					errorMessage = string.Format("{0} {1}", errorMessage, ex.Message);
				else
					errorMessage = ex.Message;
				// Add the error message we receved and the exception message
				var outerMessage = string.Format("{0} (Source:{1}): {2}", ex.GetType().Name, ex.Source, errorMessage);

				// Add the base exception info
				var baseExceptionInfo = ex == baseException ? string.Empty : string.Format("{0} (Source:{1}): {2}\r\n{3}", baseException.GetType().Name, baseException.Source, baseException.Message, baseException.StackTrace);
				// Format the message
				var message = ex.Data.Contains(loggedTag) ? outerMessage
					: "{0} {1}\r\n=== Error stack trace:\r\n{2}\r\n=== Calling stack trace:\r\n{3}".FormatWith(outerMessage, baseExceptionInfo, ex.StackTrace, FormattedStackTrace(StackTraceLevel.Full));

				// Mark exception as logged
				ex.Data[loggedTag] = true;
				return message;
			} catch (Exception exx) {
				return "Failed to format StackTrace message. {0}".FormatWith(exx.Message);
			}
		}

		/// <summary>
		/// A private object used as the ex.Data key, so no other code can set or match the tag.
		/// </summary>
		private static readonly object loggedTag = new object();

		[Conditional("DEBUG")]
		static void CheckThrowException(Exception ex) {
			if (ex == null) return;
			if (ex.GetType().GetCustomAttributes(true).Any(a => a is ThrowExceptionOnErrorAttribute))
				throw new Exception("Exception occurred that is not ignored by logging", ex);
		}

		/// <summary>
		/// The message is the exception's ToString() followed by " in " and the calling method's
		/// name, before the usual stack formatting.
		/// </summary>
		public static void Error(Exception ex) {
			if (!InitializedAndLogging())
				return;
			Error(ex, $"{ex} in {Reflection.CallerMethodName()}");
		}

		public static void Error(string errorMessage, params object[] args) {
			if (!InitializedAndLogging())
				return;
			errorMessage = FormatParams(errorMessage, args);
			Error(errorMessage);
		}

		public static void Error(Exception ex, string errorMessage, params object[] args) {
			if (!InitializedAndLogging())
				return;
			errorMessage = FormatParams(errorMessage, args);
			var message = FormatStackTraceMessage(errorMessage, ex);
			Error(message);
		}

		/// <summary>
		/// Warnings are written at Important and carry the running-timers list like errors do.
		/// </summary>
		public static void Warning(string warningMessage, params object[] args) {
			if (!InitializedAndLogging())
				return;
			warningMessage = FormatParams(warningMessage, args);
			log.HandleWarning(warningMessage);
		}

		public static void Warning(Exception ex, string warningMessage, params object[] args) {
			if (!InitializedAndLogging())
				return;
			warningMessage = FormatParams(warningMessage, args);
			Warning(FormatStackTraceMessage(warningMessage, ex));
		}

		/// <summary>
		/// The message is formatted before the logging check, so the arguments are processed even
		/// when nothing is written.
		/// </summary>
		public static void Info(Level level, string infoMessage, params object[] args) {
			Info(level, FormatParams(infoMessage, args));
		}

		public static void Info(Level level, string infoMessage) {
			if (InitializedAndLogging())
				log.HandleInfo(level, infoMessage);
		}

		/// <summary>
		/// Plain info messages use Detailed, so they disappear when the effective level is
		/// Important or lower.
		/// </summary>
		public static void Info(string infoMessage) {
			Info(Level.Detailed, infoMessage);
		}

		public static void Info(string infoMessage, params object[] args) {
			infoMessage = FormatParams(infoMessage, args);
			Info(infoMessage);
		}

		/// <summary>
		/// Without an exception it formats like any info message; with one it adds the stack text
		/// through the two-argument overload.
		/// </summary>
		public static void Info(Exception ex, string infoMessage, params object[] args) {
			if (ex != null)
				Info(ex, FormatParams(infoMessage, args));
			else
				Info(FormatParams(infoMessage, args));
		}

		public static void Info(Exception ex, string infoMessage) {
			if (!InitializedAndLogging())
				return;
			infoMessage = FormatStackTraceMessage(infoMessage, ex);
			Info(infoMessage);
		}

		public static void Info(Exception ex) {
			Info(ex, string.Empty);
		}

		public static bool Initialized() {
			return log != null;
		}

		/// <summary>
		/// Uses CurrentLogLevel, so a Log.Config level of None also turns off every helper that
		/// checks this.
		/// </summary>
		public static bool InitializedAndLogging() {
			return Initialized() && CurrentLogLevel != Log.Level.None;
		}

		/// <summary>
		/// Just calls the handler at once, on the caller's thread, with null arguments.
		/// </summary>
		public static void UseTimer(EventHandler workHandler) {
			workHandler(null, null);
		}

		/// <summary>
		/// Returns LogTimer.Empty when not logging, so callers can use and dispose the result
		/// either way.
		/// </summary>
		public static LogTimer StartTimer(string msg = "") {
			if (!InitializedAndLogging())
				return LogTimer.Empty;
			return log.HandleTimerStart(msg);
		}

		/// <summary>
		/// The using block ends the timer even when func throws. The exception is stored on the
		/// timer first, and `throw;` rethrows it with its original stack.
		/// </summary>
		public static T TimeFunction<T>(string msg, Func<T> func) {
			using (var timer = InitializedAndLogging() ? log.HandleTimerStart(msg) : LogTimer.Empty)
				try {
					return func();
				} catch (Exception ex) {
					timer.Error = ex;
					throw;
				}
		}

		public static void TimeAction(string msg, Action action) {
			using (var timer = InitializedAndLogging() ? log.HandleTimerStart(msg) : LogTimer.Empty)
				try {
					action();
				} catch (Exception ex) {
					timer.Error = ex;
					throw;
				}
		}


		public static LogTimer StartTimer(string msg, params object[] args) {
			return StartTimer(FormatParams(msg, args));
		}

		/// <summary>
		/// One timer per context. Starting again ends the old one with "New timer started". CPU
		/// tracking is turned on so EndThreadTimer can record CPU statistics.
		/// </summary>
		public static void StartThreadTimer(TimeSpan? warningTimeout = null) {
			if (!InitializedAndLogging())
				return;

			var ctx = GetCurrentContext();

			lock (threadTimers) {
				// Check 'Statistics' method if changing 'End' below
				if (threadTimers.ContainsKey(ctx)) {
					// Ending the old timer here skips RecordStatistics, so a replaced run does not
					// count in the statistics.
					threadTimers[ctx].End("New timer started");
					threadTimers.Remove(ctx);
				}

				var timer = StartTimer("");
				timer.WarningTimeout = warningTimeout;
				timer.StartCpuTracking();

				threadTimers.Add(ctx, timer);
			}
		}

		public static void EndThreadTimer() {
			EndThreadTimer("Finished", ThreadResult.Unspecified);
		}

		public static void EndThreadTimer(string msg, ThreadResult result) {
			EndThreadTimer(Level.Trace, msg, result);
		}

		public static void EndThreadTimer(string msg, HttpStatusCode statusCode) {
			// For example, 200, 304 and 302 count as Success, while 404 or 500 count as Failed.
			var result = statusCode.In(HttpStatusCode.OK, HttpStatusCode.NotModified, HttpStatusCode.Found) ? Log.ThreadResult.Success : Log.ThreadResult.Failed;
			EndThreadTimer(Level.Trace, msg, result);
		}

		/// <summary>
		/// Statistics are recorded under the context's thread name only when the context is named;
		/// unnamed contexts still get the end line. Millisecond precision is set before End so the
		/// line shows it.
		/// </summary>
		public static void EndThreadTimer(Level level, string msg, ThreadResult result) {
			if (!InitializedAndLogging())
				return;

			var ctx = GetCurrentContext();
			lock (threadTimers) {
				// Check 'Statistics' method if changing 'End' below
				if (threadTimers.ContainsKey(ctx)) {
					var name = log.GetThreadName(ctx);
					var timer = threadTimers[ctx];
					if (name != string.Empty) {
						RecordStatistics(name, timer.Span, result);
						RecordCpuStatistics(name, timer.CpuTime, timer.CpuUserTime);
					}
					timer.MsPrecision = true;
					timer.End(level, msg);
					threadTimers.Remove(ctx);
				} else {
					// Ending a context that has no timer just logs a note and changes nothing.
					Info("Timer has not been started");
				}
			}
		}

		public static void EndThreadTimer(Level level, string msg, params object[] args) {
			EndThreadTimer(level, FormatParams(msg, args), ThreadResult.Unspecified);
		}

        /// <summary>
        /// The keys are copied with ToList so dead contexts can be removed while listing. A typical
        /// line is "Worker(1234) 12.345 sec CPU Time: Total:3.210 User:2.000".
        /// </summary>
        public static string GetRunningThreadsInfo() {
            if (!InitializedAndLogging()) {
                return string.Empty;
            }
            lock (threadTimers) {
                if (threadTimers.Count == 0) {
                    return string.Empty;
                }
				var sb = new StringBuilder("Running threads:");
				foreach (var ctx in threadTimers.Keys.ToList()) {
					if (!ctx.IsAlive) {
						threadTimers.Remove(ctx);
					}
					else {
						var timer = threadTimers[ctx];
						sb.AppendLine();
						sb.AppendFormat("{0} {1:F3} sec ", GetLogThreadNameAndId(ctx), timer.Span.TotalSeconds);
						if (timer.IsCpuTracked)
							sb.AppendFormat("CPU Time: Total:{0:F3} User:{1:F3}", (timer.CpuTime ?? TimeSpan.Zero).TotalSeconds, (timer.CpuUserTime ?? TimeSpan.Zero).TotalSeconds);
					}
				}
				return sb.ToString();
			}
		}

        // every 30 seconds we check if there are any threads running longer than
        // the warning threshold
		private static void ThreadDiagnosticsTimerCallback(object state) {
			// Runs on a timer pool thread, named for the length of the block. A timer without
			// WarningTimeout is compared with TimeSpan.MaxValue and so is never reported.
			using (NamedThread("ThreadDiagnosticsTimerCallback")) {
				Diagnostics("ThreadDiagnostics");
				if (!InitializedAndLogging()) {
					return;
				}
				lock (threadTimers) {
					if (threadTimers.Count == 0) {
						return;
					}
					var threads = threadTimers
						.Keys
                        .Where(cr => cr.IsAlive)
						.Select(cr => new { Ctx = cr, Timer = threadTimers[cr] })
						.Where(th => th.Timer.Span > (th.Timer.WarningTimeout ?? TimeSpan.MaxValue))
						.ToList();

					if (threads.IsNone()) {
						return;
					}
						
					var names = threads
						.Select(t => GetLogThreadNameAndId(t.Ctx))
						.ToArray();
						
					Warning($"The following threads are running longer than expected: \n{string.Join(Environment.NewLine, names)}");
				}
            }
		}

		/// <summary>
		/// Each call creates and starts another JobTimer that calls WriteStatistics at the given
		/// interval.
		/// </summary>
		public static void InitStatisticsWriter(TimeSpan interval) {
			if (!InitializedAndLogging())
				return;
			JobTimer timer = new JobTimer(interval, new JobTimer.TimerEventHandler(WriteStatistics));
			Info("Statistics will be logged every {0}", interval);
			timer.Start();
		}

		/// <summary>
		/// The context is named "Statistics" for the write and cleared in finally, even if writing
		/// throws.
		/// </summary>
		private static void WriteStatistics(object sender) {
			NameThread("Statistics");
			try {
				Statistics(Level.Important);
			} finally {
				ClearThreadName();
			}
		}

		public static string GetStatistics(StatisticsPeriod period) {
			if (!InitializedAndLogging())
				return "Not logging";

			return statistics.GetText(period);
		}

		/// <summary>
		/// Writes the rolling block, then clears it so the next rolling period starts now. It then
		/// writes totals, the thread and timer counts, the thread list at Trace, and process memory
		/// figures.
		/// </summary>
		public static void Statistics(Level level) {
			if (!InitializedAndLogging())
				return;
			statistics.Write(level);
			statistics.Reset();

			statistics.WriteTotal(level);

			Info(level, "Logging threads: {0} timers: {1}", GetThreadsCount(), GetThreadTimersCount());
			Trace(GetLoggingThreads());
			ProcessInfo(level);
		}

		private static void ProcessInfo(Log.Level level) {
			var process = System.Diagnostics.Process.GetCurrentProcess();
			Info(level, "Started: {0}, HandleCount: {1}, NonpagedSystemMemory: {2}, PagedMemory:{3}, PagedSystemMemory:{4}, PeakPagedMemory:{5}, PeakVirtualMemorySize:{6}, PeakWorkingSet64: {7}, PrivateMemorySize:{8}, VirtualMemorySize:{9}, WorkingSet:{10}",
				process.StartTime, process.HandleCount, process.NonpagedSystemMemorySize64, process.PagedMemorySize64, process.PagedSystemMemorySize64, process.PeakPagedMemorySize64, process.PeakVirtualMemorySize64, process.PeakWorkingSet64, process.PrivateMemorySize64, process.VirtualMemorySize64, process.WorkingSet64);

		}

		/// <summary>
		/// Task contexts, which have value-type targets, get a "Task: id" part; each line is
		/// numbered from 1.
		/// </summary>
		private static string GetLoggingThreads() {
			var sb = new StringBuilder();
			var count = 0;
			lock (threadInfos) {
				var ctxs = new List<LogContext>(threadInfos.Keys);
					foreach(var ctx in ctxs) {
						var name = ctx.Target is ValueType ? "Task: {0}, ".FormatWith(ctx.Target) : string.Empty;
						sb.AppendLine();
						sb.Append("{0}. {1}, {2}Alive: {3}".FormatWith(++count, GetLogThreadNameAndId(ctx), name, ctx.IsAlive));
					}
			}
			return sb.ToString();
		}

		public static int GetThreadsCount() {
			return threadInfos.Count;
		}

		public static int GetThreadTimersCount() {
			return threadTimers.Count;
		}

		public static void TotalStatistics(Level level) {
			if (!InitializedAndLogging())
				return;
			statistics.WriteTotal(level);
		}

		/// <summary>
		/// Adds the time to both the rolling and total entries for the name; only Failed raises the
		/// error count.
		/// </summary>
		public static void RecordStatistics(string entryName, TimeSpan timeSpan, ThreadResult result) {
			if (!InitializedAndLogging())
				return;
			statistics.Record(entryName, timeSpan, result);
		}

		/// <summary>
		/// Counts go under the current context's thread name, or under an empty name if the context
		/// is unnamed.
		/// </summary>
		public static void IncStatisticsCount(string countName) {
			if (!InitializedAndLogging())
				return;
			var ctx = GetCurrentContext();
			string name = log.GetThreadName(ctx);
			statistics.IncCount(name, countName);
		}

		public static void RecordCpuStatistics(string entryName, TimeSpan? totalTime, TimeSpan? userTime) {
			if (!InitializedAndLogging())
				return;
			statistics.RecordCpu(entryName, totalTime, userTime);
		}

		#endregion

		#region StackTrace and Caller Info
        
		/// <summary>
		/// The caller's full method name is put into {0} only when msgLevel is within the current
		/// level; otherwise an empty string is put in.
		/// </summary>
		private static string FormatCallerString(Level msgLevel, string msg) {
			var callerMethod = string.Empty;

			if (!InitializedAndLogging())
				return string.Empty;
			if (CurrentLogLevel >= msgLevel)
				callerMethod = Reflection.CallerFullMethodName();

			return string.Format(msg, callerMethod);
		}

		public static void MethodStartInfo([CallerMemberName] string methodName = "") {
			MethodStart(Level.Detailed, methodName);
		}

		public static void MethodEndInfo([CallerMemberName] string methodName = "") {
			MethodEnd(Level.Detailed, methodName, null);
		}

		/// <summary>
		/// For example, Save in Orders.cs logs "Orders.Save invoked" at Trace. If building the name
		/// throws, an info line is logged and the caller continues.
		/// </summary>
		public static void MethodStart([CallerMemberName] string methodName = "", [CallerFilePath] string filePath = "") {
			try {
				var fileName = Path.GetFileNameWithoutExtension(filePath);
				MethodStart(Level.Trace, "{0}.{1}".FormatWith(fileName, methodName));
			} catch(Exception ex) {
				Log.Info(ex, "Error logging method start trace message");
			}
		}

		public static void MethodStart(string methodName, string message, params object[] args) {
			MethodStart(Log.Level.Trace, methodName, message, args);
		}

		public static void MethodStart(Level level, [CallerMemberName] string methodName = "") {
			MethodStart(level, methodName, null);
		}

		/// <summary>
		/// With a message the line becomes "&lt;method&gt; invoked. &lt;formatted message&gt;".
		/// </summary>
		public static void MethodStart(Level level, string methodName, string message, params object[] args) {
			if (!InitializedAndLogging())
				return;

			string methodStart = $"{methodName} invoked";
			if (!string.IsNullOrEmpty(message)) {
				methodStart = string.Format("{0}. {1}", methodStart, FormatParams(message, args));
			}
			Info(level, methodStart);
		}

		public static void MethodEnd([CallerMemberName] string methodName = "") {
			MethodEnd(Level.Trace, methodName, null);
		}
		public static void MethodEnd(string methodName, string message, params object[] args) {
			MethodEnd(Level.Trace, methodName, message, args);
		}

		/// <summary>
		/// Mirrors MethodStart and writes "&lt;method&gt; ended", with an optional formatted
		/// message after a period.
		/// </summary>
		public static void MethodEnd(
			Level level, string methodName, string message, params object[] args) {

			if (!InitializedAndLogging())
				return;

			string methodStart = string.Format("{0} ended", methodName);
			if (!String.IsNullOrEmpty(message)) {
				methodStart = string.Format("{0}. {1}", methodStart, FormatParams(message, args));
			}
			Info(level, methodStart);
		}

		public static void MethodError(Exception ex) {
			if (!InitializedAndLogging())
				return;
			Error(ex, string.Format("Exception in {0}", Reflection.CallerMethodName()));
		}

		public static void Trace(string infoMessage) {
			Info(Level.Trace, infoMessage);
		}

		/// <summary>
		/// Adds lines to a static in-memory buffer that ignores the log level and initialization.
		/// GetTempTrace reads it and ClearTempTrace drops it.
		/// </summary>
		public static void TraceToTemp(string msg) {
			if (tempTrace == null)
				tempTrace = new StringBuilder();
			tempTrace.AppendLine(msg);
		}

		public static void ClearTempTrace() {
			tempTrace = null;
		}

		public static string GetTempTrace() {
			if (tempTrace != null)
				return tempTrace.ToString();
			return string.Empty;
		}

		public static void Trace(string infoMessage, params object[] args) {
			infoMessage = FormatParams(infoMessage, args);
			Trace(infoMessage);
		}

		static  StringBuilder tempTrace;

		/// <summary>
		/// Lets a caller log and return null in one expression, for example `return
		/// Log.NullWithTrace&lt;Order&gt;("not found {0}", id);`.
		/// </summary>
		public static T NullWithTrace<T>(string message, params object[] args) where T : class {
			Trace(message, args);
			return default(T);
		}

		/// <summary>
		/// Formats only when arguments are given, so a message with braces and no arguments is
		/// written as it is.
		/// </summary>
		public static void Diagnostics(string infoMessage, params object[] args) {
			if (args.IsAny())
				infoMessage = FormatParams(infoMessage, args);
			Info(Level.Diagnostics, infoMessage);
		}

		public static object NullWithDiagnostics(string message, params object[] args) {
			Diagnostics(message, args);
			return null;
		}

		public static object NullWithInfo(string message, params object[] args) {
			Info(message, args);
			return null;
		}

		/// <summary>
		/// Compiled out unless TRACE is defined; it needs only an instance, and level filtering
		/// happens later in WriteLog.
		/// </summary>
		[System.Diagnostics.Conditional("TRACE")]
		public static void StackTrace(Level level, StackTraceLevel stackTraceLevel = StackTraceLevel.Full) {
			if (Initialized())
				log.HandleStackTrace(level, stackTraceLevel);
		}
		#endregion

		#region Private

		static void CheckLog() {
			if (log == null)
				throw new ApplicationException("Log is not initialized");
		}

		/// <summary>
		/// Builds a LogOpener from the caller's member name; ThreadDiagnosticsTimerCallback uses it
		/// in a using block around its work.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LogOpener NamedThread([CallerMemberName] string threadName = "") {
			return new LogOpener(threadName);
		}

		public static void ApplicationStarted(Assembly appAssembly) {
			if (!InitializedAndLogging())
				return;

			var version = appAssembly.GetName().Version.ToString();
			var attr = appAssembly.GetAttribute<AssemblyTitleAttribute>();
			var product = attr == null ? appAssembly.GetName().Name : attr.Title;

			log.LogTitle = string.Format("{0} (Version: {1})", product, version);

			Info(Level.Critical, "===== {0} Started (Version: {1}) =====", product, version);
			Info(Level.Critical, "Log level: {0}{1}", CurrentLogLevel, log.logLevel == CurrentLogLevel ? string.Empty : " (overwritten by Log.Config)");
			Log.Info("Command-line: {0}", Environment.CommandLine);
		}

		public static void ApplicationStarted() {
			if (!InitializedAndLogging())
				return;
			// Called inside this method, GetCallingAssembly returns the application that called
			// ApplicationStarted().
			ApplicationStarted(Assembly.GetCallingAssembly());
		}

		public static void ApplicationEnded() {
			Info(Level.Critical, "===== Application Ended =====");
		}

		public static void SetThreadMessagePrefix(string messagePrefix) {
			if (!InitializedAndLogging())
				return;
			log.SetMessagePrefix(messagePrefix);
		}

		/// <summary>
		/// The setter updates the main file's title only; per-thread files copy the title when they
		/// are created.
		/// </summary>
		string LogTitle {
			get { return logTitle; }
			set {
				logTitle = value;
				if (logFile != null)
					logFile.LogTitle = logTitle;
			}
		}

		#endregion
		#region Private Instance

		/// <summary>
		/// Removes contexts whose targets are gone and closes their own files. Exceptions are
		/// swallowed so cleanup cannot break SetThreadName.
		/// </summary>
		void CleanupThreadInfos() {
			try {
				lock (threadInfos) {
					var keys = new List<LogContext>(threadInfos.Keys);
					foreach (LogContext ctx in keys) {
						if (!ctx.IsAlive) {
							threadInfos[ctx].LogFile?.Close();
							threadInfos.Remove(ctx);
						}
					}
				}
			} catch (Exception) {
			}
		}

		public static ThreadInfo GetThreadInfo() {
			return GetThreadInfo(GetCurrentContext());
		}

		/// <summary>
		/// A null context gives null; lookups go through LogContextComparer under
		/// lock(threadInfos).
		/// </summary>
		static ThreadInfo GetThreadInfo(LogContext context) {
			if (context == null)
				return null;
			ThreadInfo info = null;
			lock (threadInfos) {
				if (threadInfos.ContainsKey(context))
					info = threadInfos[context];
			}
			return info;
		}

		bool HasThreadName() {
			lock (threadInfos) {
				return threadInfos.ContainsKey(GetCurrentContext());
			}
		}

		public string GetMessagePrefix(LogContext context) {
			var info = GetThreadInfo(context);
			if (info == null) return null;
			return info.MessagePrefix;
		}

		public string GetMessagePrefix() {
			return GetMessagePrefix(GetCurrentContext());
		}

		string GetThreadName(LogContext context) {
			var info = GetThreadInfo(context);
			if (info == null)
				return string.Empty;
			return info.ThreadName;
		}

		int GetThreadId(LogContext context) {
			var info = GetThreadInfo(context);
			if (info == null)
				return 0;
			return info.ThreadId;
		}

		int GetManagedThreadId(LogContext context) {
			var info = GetThreadInfo(context);
			if (info == null)
				return 0;
			return info.ManagedThreadId;
		}

		/// <summary>
		/// For example "Worker#1(1234/7)" when managed ids are logged, otherwise "Worker#1(1234)".
		/// Unnamed contexts show "Unknown" with their GetInfo text.
		/// </summary>
		string GetThreadNameAndId(LogContext context) {
			var info = GetThreadInfo(context);
			if (info == null) {
				if (context == null)
					return "Unknown. LogContext is not assigned";
				return "Unknown {0}".FormatWith(context.GetInfo());
			}
			if (logManagedThreadId)
				return string.Format("{0}({1}/{2})",
									 info.ThreadNameWithMessagePrefix,
									 info.ThreadId, info.ManagedThreadId);
			return string.Format("{0}({1})", info.ThreadNameWithMessagePrefix, info.ThreadId);
		}

		/// <summary>
		/// Strips "Utility." from the namespace, so "Utility.Files" shows as "Files".
		/// </summary>
		string GetShortModuleName() {
			var assembly = GetModuleName();
			assembly = assembly.Replace("Utility.", string.Empty);
			return assembly;
		}

		string GetModuleNameColumn() {
			return GetShortModuleName();
		}

		/// <summary>
		/// Takes the namespace of the type declaring the method found by Reflection.CallingMethod
		/// with the Logging option. It returns "&lt;unknown&gt;" when there is none, and also
		/// serves as the default event source name.
		/// </summary>
		static string GetModuleName() {
			var type = Reflection.CallingMethod(Reflection.CallerOption.Logging)?.DeclaringType;
			if (type == null)
				return "<unknown>";
			return type.Namespace;
		}

		static char GetMessageCode(MessageType messageType) {
			switch (messageType) {
				case MessageType.None:
					return ' ';
				case MessageType.Error:
					return 'e';
				case MessageType.Info:
					return 'i';
				case MessageType.Trace:
					return 't';
				case MessageType.Warning:
					return 'w';
				case MessageType.Diagnostics:
					return 'd';
				default:
					return '?';
			}
		}

		public static string FormattedStackTrace() {
			return FormattedStackTrace(StackTraceLevel.RootNameSpace);
		}

		/// <summary>
		/// Walks frames from outermost to innermost, so the text reads from caller to callee.
		/// Frames in Log, LogTimer or Enumerable are skipped. A matching frame adds " -&gt; Name",
		/// others add ".". For example, at RootNameSpace the frames App.Program.Main,
		/// Utility.Jobs.Run and Other.Lib.Exec give ". -&gt; Run.".
		/// </summary>
		public static string FormattedStackTrace(StackTraceLevel stackTraceLevel) {
			var trace = new StackTrace();
			StackFrame frame;
			var builder = new StringBuilder();
			for (int i = trace.FrameCount - 1; i >= 0; i--) {
				frame = trace.GetFrame(i);

				// Skip frames of Log and its nested classes
				var type = frame.GetMethod().DeclaringType;
				// Climbs to the outermost declaring type, so nested classes such as
				// Log.RuntimeConfig are skipped as part of Log.
				for (;
					type.ValueOf(c => c.DeclaringType) != null;
					type = type.DeclaringType) {
				}
				if (type == typeof(Log) ||
					type == typeof(LogTimer) ||
					type == typeof(Enumerable)
				)
					continue;

				var method = frame.GetMethod();
				var methodNameSpace = string.Empty;

				if (method != null && method.ReflectedType != null)
					methodNameSpace = StringHelper.EmptyIfNull(method.ReflectedType.Namespace);

				var loggingNameSpace = typeof(Log).Namespace;

				// Only use the root part of the name space
				if (stackTraceLevel == StackTraceLevel.RootNameSpace || stackTraceLevel == StackTraceLevel.KnownNameSpaces) {
					// Only the first segment is compared, so "Utility.Files" and "Utility.Logging"
					// both become "Utility" and match.
					methodNameSpace = methodNameSpace.Split('.')[0];
					loggingNameSpace = loggingNameSpace.Split('.')[0];
				}
				if (stackTraceLevel == StackTraceLevel.Full || methodNameSpace == loggingNameSpace ||
					(stackTraceLevel == StackTraceLevel.KnownNameSpaces && IsKnownNameSpace(methodNameSpace))) {
					builder.AppendFormat(" -> {0}", method.Name);
				} else {
					builder.AppendFormat(".");
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Matches this library's root namespace, three further fixed root names, and any root that
		/// starts with "VP".
		/// </summary>
		private static bool IsKnownNameSpace(string nameSpace) {
			return nameSpace == "Utility" || nameSpace == "TradeShark" || nameSpace == "BraleDex" || nameSpace == "TelmeVo" || nameSpace.StartsWith("VP");
		}
		#endregion

		#region Constructor / Destructor

		/// <summary>
		/// The defaults used when a setting is missing are InitialLogLevel, DefaultLogDirectory, 10
		/// event log entries per minute and 30 days.
		/// </summary>
		Log() : this(GetSetting(Setting.LogLevel, InitialLogLevel),
					 GetSetting<string>(Setting.LogDirectory, DefaultLogDirectory),
					 GetSetting(Setting.MaxLogEventsPerMinute, 10),
					 GetSetting<int>(Setting.LogDaysToKeep, 30)
					) { }

		/// <summary>
		/// Guards the width fields and the rebuilding of columnsFormatString, which several logging
		/// threads can touch at once.
		/// </summary>
		readonly object columnWidthSync = new object();

		private Log(Level Level, string Directory, int maxEventLogPerMinute, int DaysToKeep) {
			this.logLevel = Level;
			this.logDirectory = Directory;
			this.logMaxEventLogPerMinute = maxEventLogPerMinute;
			this.logDaysToKeep = DaysToKeep;
			logManagedThreadId = GetSetting(Setting.LogManagedThreadId, false);
			logExecutionId = GetSetting(Setting.LogExecutionId, false);
			InitLogColumns();
			// threadInfos and threadNameCounts are static but replaced here, so every new Log
			// starts with no named contexts and counts every name's index from zero again. Names
			// are counted case-insensitively.
			threadInfos = new Dictionary<LogContext, ThreadInfo>(new LogContextComparer());
			threadNameCounts = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
		}

		const string EVENT_LOG_NAME = "Application";

		/// <summary>
		/// Re-registers the file and event log objects for finalization, undoing the
		/// SuppressFinalize calls in PrepareLogging, after closing them.
		/// </summary>
		~Log() {
			if (logFile != null)
				GC.ReRegisterForFinalize(logFile);
			CloseLogging();
			logFile = null;
			if (eventLog != null)
				GC.ReRegisterForFinalize(eventLog);
			eventLog = null;
			GC.WaitForPendingFinalizers();
		}
		#endregion

		#region Instance

		 string logDirectory;

		public string LogDirectory {
			get { return logDirectory; }
		}

		static string defaultLogDirectory;

		/// <summary>
		/// A value that was set wins. Otherwise the path is computed, and any exception while
		/// computing it gives an empty string.
		/// </summary>
		public static string DefaultLogDirectory {
			get {
				try {
					return defaultLogDirectory ?? GetDefaultLogDir();
				} catch {
					return string.Empty;
				}
			}
			set { defaultLogDirectory = value; }
		}

		/// <summary>
		/// Used by the parameterless constructor when the LogLevel setting is absent.
		/// </summary>
		public static Level InitialLogLevel { get; set; } = Level.Detailed;

		public static bool AppendAssemblyNameToTheFolder { get; set; } = true;

		/// <summary>
		/// eventLogPerMinuteCount and lastEventLogWriteTick make up the per-minute event log limit
		/// used in WriteEventLog.
		/// </summary>
		Level logLevel;
		int logMaxEventLogPerMinute;
		int eventLogPerMinuteCount;
		int logDaysToKeep;
		long lastEventLogWriteTick;
		EventLog eventLog;
		LogFile logFile;

		FileStream logFileInfo;
		StreamWriter logFileInfoWriter;

		/// <summary>
		/// A Flag indicating whether managed thread ID should be logged, in addition to the ID of the Thread on which the message was logged. Default is false.
		/// This makes sense when logging messages from asynchronous execution scenario, where a thread with ID 0 may appear mulptiple times in the log.
		/// </summary>
		/// <see cref="Thread.ManagedThreadId"/>
		bool logManagedThreadId = false;

		/// <summary>
		/// A Flag indicating whether application execution should be logged. Execution ID is appended to the thread ID.
		/// Default is false. This makes sense when logging messages from asynchronous execution scenario, where a thread with ID 0 may appear mulptiple times in the log.
		/// </summary>
		bool logExecutionId = false;
		/// <summary>
		/// The normal widths are reset to these minimums after every ten lines, so a column can
		/// shrink back toward them.
		/// </summary>
		const int minModuleNameWidth = 15;
		const int minThreadNameWidth = 3;
		const int minPidTidWidth = 9;
		

		internal event EventHandler OnMessageInternal;
		internal event EventHandler OnAssignColumnsInternal;
		internal event EventHandler OnLogItemInternal;

		/// <summary>
		/// Gives the common documents folder, then the company name (or "Company" if the attribute
		/// is missing), then "Logs", then the assembly name unless AppendAssemblyNameToTheFolder is
		/// false. The entry assembly is preferred, then InitAssembly, then the calling assembly.
		/// </summary>
		private static string GetDefaultLogDir() {
			var company = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

			var assembly = Assembly.GetEntryAssembly() ?? InitAssembly ?? Reflection.GetCallingAssembly();
			var companyName = assembly.GetAttribute<AssemblyCompanyAttribute>().ValueOf(ca => ca.Company, "Company");
			string appName;
			if(Log.AppendAssemblyNameToTheFolder == false)
				appName = string.Empty;
			else {
				appName = assembly.GetName().Name;
			}
			return Path.Combine(company, companyName, "Logs", appName);
		}

		static string GetApplicationDataFolder(Assembly assembly, Environment.SpecialFolder specialFolder) {
			var logsFolder = FileName.CombineMultiPath((Environment.GetFolderPath(specialFolder)),
				 											Reflection.GetAssemblyCompany(assembly),
				 											Reflection.GetAssemblyProduct(assembly),
															Reflection.GetAssemblyName(assembly),
															Reflection.GetProductVersion(assembly)
				);

			return logsFolder;
		}
		#endregion

		#region Instance

		/// <summary>
		/// Restarts background cleanup with the new day count only when the value changes.
		/// </summary>
		public int LogDaysToKeep {
			get { return logDaysToKeep; }
			set {
				if (logDaysToKeep == value)
					return;
				logDaysToKeep = value;
				InitializeLogCleanUp(this);
			}
		}

		/// <summary>
		/// Names the calling thread if needed and opens the log file. logDirectory is read back
		/// because LogFile may settle on a different directory. Creating an event source needs
		/// elevated rights, so a SecurityException just leaves eventLog null; any other failure is
		/// swallowed too. File setup errors are reported as warnings once the file exists.
		/// </summary>
		public void PrepareLogging() {
			try {
				if (!HasThreadName())
					SetThreadName(Reflection.CallerMethodName());
				if (logFile == null && logDirectory != null) {
					logFile = new LogFile(logDirectory) { LogTitle = LogTitle };

					logDirectory = logFile.LogDirectory;
					logFile.LogOpened += new EventHandler(logFile_LogOpened);
					GC.SuppressFinalize(logFile);
				}
				// Make sure source has been created so that we don't need elevated priviledges
				// won't have privileges
				try {
					var source = GetEventLogSource();
					if (!EventLog.SourceExists(source)) {
						EventLog.CreateEventSource(source, EVENT_LOG_NAME);
					}
					// A process started with this parameter, such as the elevated restart in
					// TryCreateEventSource, exits as soon as the source exists.
					if (CommandLine.HasParam("CreateEventSource")) {
						Environment.Exit(0);
					}
                    eventLog = new EventLog { Source = source };
					GC.SuppressFinalize(eventLog);
                } catch (SecurityException) {
					// must not have privileges
				} catch {
				}

				if (logFile != null && logFile.InitErrors != null) {
					foreach (var error in logFile.InitErrors)
						HandleWarning(error, "Error initializing log file.");
				}

			} catch {
			}
		}

		[Conditional("DEBUG")]
        // Works on WinXP
		void TryCreateEventSource() {
			try {
				ProcessUtils.RestartElevated("/CreateEventSource");
			} catch (Exception ex) {
				Info(ex, "Failed to create event source");
			}
		}

		/// <summary>
		/// An assigned EventLogSource assembly supplies the source name; otherwise the calling
		/// module's namespace does.
		/// </summary>
		static string GetEventLogSource() {
			if (EventLogSource != null)
				return EventLogSource.GetName().Name;
			return GetModuleName();
		}


		void logFile_LogOpened(object sender, EventArgs e) {
		}

		public void PrepareLogging(string threadName) {
			PrepareLogging();
			SetThreadName(threadName);
		}

		/// <summary>
		/// Failures while closing are swallowed so CloseLog and the finalizer always finish.
		/// </summary>
		public void CloseLogging() {
			try {
				if (logFile != null)
					logFile.Close();
				if (eventLog != null)
					eventLog.Close();
			} catch 
			{
			}
		}

		private void OpenLoggingInfoFile() {
			var infoDir = FileName.CombineMultiPath(Environment.GetFolderPath(
                                            Environment.SpecialFolder.CommonApplicationData), 
                                            Reflection.GetAssemblyCompany(),
                                            Reflection.GetAssemblyProduct(),
                                            "Logging");
			Directory.CreateDirectory(infoDir);
			var loggingInfoFilename = string.Format("{0}.loginfo", LogTitle);
			loggingInfoFilename = Path.Combine(infoDir, loggingInfoFilename);
			loggingInfoFilename = FileName.MakeUnique(loggingInfoFilename);
			logFileInfo = new FileStream(loggingInfoFilename, FileMode.OpenOrCreate);
			logFileInfoWriter = new StreamWriter(logFileInfo);
			WriteLoggingInfo();
		}

		private void CloseLoggingInfoFile() {
			if (logFileInfoWriter != null) {
				logFileInfoWriter.Close();
				logFileInfoWriter = null;
				logFileInfo = null;
			}
		}

		private void WriteLoggingInfo() {
			logFileInfo.Seek(0, SeekOrigin.Begin);
			logFileInfoWriter.WriteLine(LogTitle);
			logFileInfoWriter.WriteLine(LogFileName);
			logFileInfo.Flush();
		}

		/// <summary>
		/// Every error path ends here at the given level, with the running-timers list appended
		/// before WriteLog.
		/// </summary>
		private void HandleError(Level level, string errorMessage) {
            WriteLog(MessageType.Error, level, AppendCurrentThreadsInfo(errorMessage));
		}

		private void HandleError(string errorMessage, params object[] args) {
			HandleError(Level.Critical, FormatParams(errorMessage, args));
		}

		private void HandleError(Exception ex, string errorMessage) {
			HandleError(Level.Critical, FormatStackTraceMessage(errorMessage, ex));
		}

		private void HandleWarning(Level level, string warningMessage) {
            WriteLog(MessageType.Warning, level, AppendCurrentThreadsInfo(warningMessage));
		}

		private void HandleWarning(string warningMessage, params object[] args) {
			HandleWarning(Level.Important, FormatParams(warningMessage, args));
		}

		private void HandleWarning(Exception ex, string warningMessage) {
			HandleWarning(Level.Important, FormatStackTraceMessage(warningMessage, ex));
		}

		/// <summary>
		/// Diagnostics maps to d, Trace to t and every other level to i. For example,
		/// ApplicationStarted's Critical banner is an info line but still reaches the event log
		/// because of its level.
		/// </summary>
		internal void HandleInfo(Level level, string infoMessage) {
			var messageType = 
				level == Level.Diagnostics ? MessageType.Diagnostics :
				level == Level.Trace ? MessageType.Trace :
				MessageType.Info;
			WriteLog(messageType, level, infoMessage);
		}

		internal void HandleInfo(string infoMessage) {
			HandleInfo(Level.Detailed, infoMessage);
		}

		internal void HandleInfo(string infoMessage, params object[] args) {
			HandleInfo(Level.Detailed, FormatParams(infoMessage, args));
		}

		private void HandleTrace(string traceMessage, params object[] args) {
			HandleInfo(Level.Trace, FormatParams(traceMessage, args));
		}

		public void HandleStackTrace(Level level, StackTraceLevel stackTraceLevel) {
			HandleInfo(level, FormattedStackTrace(stackTraceLevel));
		}

		public LogTimer HandleTimerStart() {
			return HandleTimerStart(string.Empty);
		}
		/// <summary>
		/// Each call returns a new LogTimer bound to this instance.
		/// </summary>
		public LogTimer HandleTimerStart(string infoMessage) {
			return new LogTimer(this, infoMessage);
		}

		internal void SetThreadName(string threadName) {
			SetThreadName(threadName, ThreadLogOptions.Default);
		}

		public static bool LogThreadNameSetEvents { get; set; }

		/// <summary>
		/// Shared with LogItem.GetUnknownThreadInfo, which blanks the thread column for this trace
		/// line.
		/// </summary>
		const string settingThreadNameText = "Thread name is being set to:";

		/// <summary>
		/// A null name removes the context and closes its own file. Otherwise the index is how many
		/// times the name was used before, so three contexts named "Worker" show Worker, Worker#1
		/// and Worker#2. The count never goes down, even when a context is removed. Above 50
		/// entries, dead contexts are cleaned up.
		/// </summary>
		void SetThreadName(string threadName, ThreadLogOptions options) {
			try {
				if (LogThreadNameSetEvents)
					Trace("{0} [{1}]", settingThreadNameText, threadName);

				var ctx = GetCurrentContext();
				lock (threadInfos) {
					if (threadName == null) {
                        if (threadInfos.ContainsKey(ctx)) {
							threadInfos[ctx].LogFile?.Close();
							threadInfos.Remove(ctx);
						}
					} else {
						if (!threadNameCounts.ContainsKey(threadName)) {
							threadNameCounts.Add(threadName, 0);
						}
						var index = threadNameCounts[threadName]++;
						if (threadInfos.ContainsKey(ctx)) {
							threadInfos[ctx].Init(threadName, index, options);
						} else {
							threadInfos.Add(ctx, new ThreadInfo(threadName, index, options));
						}
					}
				}
				if (threadInfos.Count > 50) {
					CleanupThreadInfos();
				}
			} catch (Exception ex) {
				Warning(ex, "Error setting thread name.");
			}
		}

		/// <summary>
		/// Works only for contexts that are already named; otherwise a warning is logged and
		/// nothing is stored.
		/// </summary>
		void SetMessagePrefix(string messagePrefix) {
			try {
				Trace("Thread message prefix is being set to: [{0}]", messagePrefix);

				var ctx = GetCurrentContext();
				lock (threadInfos) {
					ThreadInfo info;
					if (threadInfos.TryGetValue(ctx, out info)) {
						info.MessagePrefix = messagePrefix;
					} else {
						Warning("Thread info not found.");
					}
				}
			} catch (Exception ex) {
				Warning(ex, "Error setting thread message prefix.");
			}
		}

		public static bool RecursiveCleanup { get; set; }

		/// <summary>
		/// Only runs when the instance has a directory; the cleanup covers files with the "log"
		/// extension older than LogDaysToKeep.
		/// </summary>
		public static void InitializeLogCleanUp(Log log) {
			if (log.LogDirectory != null)
				FileJanitor.InitBackgroundCleanup(log.LogDirectory, "log", log.LogDaysToKeep, RecursiveCleanup, 1000);
		}

		static void FinishLogCleanUp(Log log) {
			FileJanitor.FinishBackgroundCleanup(log.LogDirectory, "log");
		}

		public static MethodWrapper LogMethod() {
			return LogMethod(Level.Trace);
		}

		/// <summary>
		/// Returns null when the level is more detailed than the current level. A using statement
		/// accepts a null resource, so callers can write `using (Log.LogMethod())` either way.
		/// </summary>
		public static MethodWrapper LogMethod(Level level) {
			if (!InitializedAndLogging())
				return null;
			if (level > CurrentLogLevel)
				return null;
			string msg = FormatCallerString(level, "{0}");
			return new MethodWrapper(level, msg);
		}

		public static Assembly EventLogSource { get; set; }

		/// <summary>
		/// Acts only when the command line has "EventSource"; it reports to the console and, on
		/// failure, also through Error.
		/// </summary>
		public static void RegisterEventSource(Assembly assembly) {
			if (CommandLine.HasParam("EventSource")) {
				Console.WriteLine("===========================");
				Console.WriteLine("Registering Event Source...");

				try {
					EventLogSource = assembly;
					var sourceName = GetEventLogSource();
					EventLog.CreateEventSource(sourceName, Log.EVENT_LOG_NAME);
					Console.WriteLine("Successfully registered Event Source...");
				} catch (Exception ex) {
					Console.WriteLine("Error registering Event Source. {0}".FormatWith(ex.Message));
					Error(ex, "Error registering Event Source");
				}
				
				Console.WriteLine("===========================");
			}
		}

		#endregion
		#region Statics

		public static string BaseFileName {
			get { return LogFile.BaseFileName; }
			set { LogFile.BaseFileName = value; }
		}

		/// <summary>
		/// A single instance reads "Log.Config" in the log directory the first time WriteLog runs
		/// with a log file. The file holds either a bare level number or a Config element with
		/// LogLevel, Include and Exclude attributes and Threads/Thread children that set levels per
		/// thread name. It is reloaded after the file changes.
		/// </summary>
		class RuntimeConfig {
			static RuntimeConfig config = null;
			static readonly object initSync = new object();
			FileWatcher configFileWatcher = null;
			readonly object delaySync = new object();
			private string configFileName;
			private Timer delayTimer;
			internal Level? level = null;
			Dictionary<string, Level> threadLogLevels;

			private string includeFilter;
			private string excludeFilter;

			private RuntimeConfig(string directory) {
				configFileName = Path.Combine(directory, "Log.Config");
				// config is set before LoadConfig, so the loaded level already applies when
				// LogRuntimeConfig writes its summary line.
				config = this;
				LoadConfig();
				InitFileWatcher();
			}

			private void InitFileWatcher() {
				try {
					configFileWatcher = new FileWatcher(configFileName);
					configFileWatcher.Created += new FileWatcher.FileWatcherEventHandler(configWatcher_Changed);
					configFileWatcher.Deleted += new FileWatcher.FileWatcherEventHandler(configWatcher_Changed);
					configFileWatcher.Changed += new FileWatcher.FileWatcherEventHandler(configWatcher_Changed);
					configFileWatcher.Renamed += new FileWatcher.FileWatcherRenamedEventHandler(configWatcher_Changed);
					configFileWatcher.Missing += new FileWatcher.FileWatcherMissingEventHandler(() => { });
					configFileWatcher.Start();
				} catch (Exception ex) {
					Log.Warning(ex, "Error initializing log.config watcher");
				}
			}

			internal static void Init(string directory) {
				new RuntimeConfig(directory);
			}

			/// <summary>
			/// Debounces file events. Each event pushes the one-shot timer to 3000 ms, so a save
			/// that fires several events leads to one reload, 3 seconds after the last event.
			/// </summary>
			private void configWatcher_Changed(object sender, FileSystemEventArgs e) {
				NameThread("LogConfigChanging");
				try {
					lock (delaySync) {
						if (delayTimer == null)
							delayTimer = new Timer(delegate(object s) {
								LogConfigChanged();
							});
						delayTimer.Change(3000, Timeout.Infinite);
					}
				} catch (Exception ex) {
					Error(ex, "Error handling Log.Config file changed event");
				} finally {
					ClearThreadName();
				}
			}

			/// <summary>
			/// Runs on the timer's pool thread and names it so the reload lines have a thread name.
			/// </summary>
			private void LogConfigChanged() {
				NameThread("LogConfigChanged");
				LoadConfig();
			}
			/// <summary>
			/// Reset comes first, so a deleted file or a removed attribute returns to the
			/// configured level with no filters. A nonzero number such as "4" becomes Level.Trace.
			/// Otherwise XML such as &lt;Config LogLevel="Trace"
			/// Include="order"&gt;&lt;Threads&gt;&lt;Thread Name="Worker"
			/// LogLevel="Diagnostics"/&gt;&lt;/Threads&gt;&lt;/Config&gt; is parsed.
			/// </summary>
			private void LoadConfig() {
				Reset();
				if (!File.Exists(configFileName))
					return;
				try {
					var text = File.ReadAllText(configFileName);
					if (text.ToInt() != 0) {
						level = (Level)text.ToInt();
						LogRuntimeConfig();
						return;
					}

					var doc = XDocument.Parse(text);
					var root = doc.Element("Config");
					if (root == null)
						return;

					XAttribute levelAttr = root.Attribute("LogLevel");
					if (levelAttr != null) {
						level = EnumUtils.TryParseEnum<Level>(levelAttr.Value);
					}
					XAttribute includeAttr = root.Attribute("Include");
					if (includeAttr != null) {
						includeFilter = includeAttr.Value;
					}
					XAttribute excludeAttr = root.Attribute("Exclude");
					if (excludeAttr != null) {
						excludeFilter = excludeAttr.Value;
					}
					var threads = root.Element("Threads");
					if (threads != null) {
						var levels = new Dictionary<string, Level>();
						foreach (var threadEl in threads.Elements("Thread")) {
							var nameAttr = threadEl.Attribute("Name");
							var levelAttr2 = threadEl.Attribute("LogLevel");
							var name = nameAttr.ValueOf(a => a.Value);
							// Thread entries without a name or with an unreadable level are
							// skipped. A duplicate name throws in Add, the error is logged, and
							// the global level and filters already read stay in effect.
							Level? logLevel = EnumUtils.TryParseEnum<Level>(levelAttr2.ValueOf(a => a.Value));
							if (name.HasValue() && logLevel != null)
								levels.Add(name, logLevel.Value);
						}
						threadLogLevels = levels;
					}
					LogRuntimeConfig();
				} catch (Exception ex) {
					Error(ex, "Error reading {0}", configFileName);
				}
			}

			private string GetConfigInfo() {
				var sb = new StringBuilder();
				if(level != null)
					sb.AppendFormat("Level({0}) ", level);
				if(includeFilter.HasValue())
					sb.AppendFormat("Include filter: {0}", includeFilter);
				if (excludeFilter.HasValue())
					sb.AppendFormat("Exclude filter: {0}", excludeFilter);
				if (threadLogLevels.Any())
					sb.Append("Threads: ");
				foreach(var name in threadLogLevels.Keys)
					sb.AppendFormat("{0}({1}) ", name, threadLogLevels[name]);

				if(sb.Length>0)
					sb.Insert(0, "Runtime log config: ");
				return sb.ToString();
			}

			/// <summary>
			/// Filters are disabled while writing so the new include or exclude filter cannot hide
			/// the summary of the configuration itself.
			/// </summary>
			private void LogRuntimeConfig() {
				var info = GetConfigInfo();
				if (info.HasValue()) {
					using (new DisableFilters())
						Log.Info(info);
				}
			}
			private void Reset() {
				level = null;
				includeFilter = null;
				excludeFilter = null;
				threadLogLevels = new Dictionary<string, Level>();
			}

			/// <summary>
			/// A per-thread entry wins over the global level. The key is the exact registered name
			/// without the #index, compared case-sensitively.
			/// </summary>
			Level? GetLogLevel() {
				if (threadLogLevels.IsAny()) {
					var ctxName = GetLogThreadName();
					Level level;
					if (threadLogLevels.TryGetValue(ctxName, out level))
						return level;
				}
				return this.level;
			}

			internal static Level GetLogLevel(Level logLevel) {
				if (config == null)
					return logLevel;
				var level = config.GetLogLevel();
				if (level != null)
					return level.Value;
				return logLevel;
			}

			/// <summary>
			/// Double-checked under initSync, so the watcher is created once even when many threads
			/// log their first line together.
			/// </summary>
			internal static void EnsureInitialized() {
				if (initialized) return;
				lock (initSync) {
					if (initialized) return;
					initialized = true;
					if (config == null) {
						Init(log.LogDirectory);
					}
				}
			}

			static bool initialized = false;

			/// <summary>
			/// True means the message is dropped. With Include "order" and no Exclude, "order 5
			/// saved" is kept and "ping" is dropped. With Include "order" and Exclude "ping",
			/// "ping" is dropped and "hello" is kept. Matching is a case-insensitive substring
			/// search.
			/// </summary>
			internal static bool IsFiltered(string message) {
				if (config == null)
					return false;
				if (config.includeFilter.HasValue()) {
					if (message.IndexOf(config.includeFilter, StringComparison.InvariantCultureIgnoreCase) >= 0)
						return false;
					if (config.excludeFilter.IsBlank())
						return true;
				}
				if (config.excludeFilter.HasValue() &&
					message.IndexOf(config.excludeFilter, StringComparison.InvariantCultureIgnoreCase) >= 0)
					return true;
				return false;
			}

		}

		/// <summary>
		/// Holds the wall-clock time, CPU time, error count and custom counters for one statistics
		/// name.
		/// </summary>
		internal class StatisticsEntry {
			int errorCount = 0;
			TimeCounter totalTimeCounter = new TimeCounter();
			TimeCounter cpuTimeCounter = new TimeCounter();
			TimeCounter cpuUserTimeCounter = new TimeCounter();
			Dictionary<string, int> customCounts = new Dictionary<string, int>();

			internal StatisticsEntry() {
				totalTimeCounter = new TimeCounter();
			}

			public int ErrorCount {
				get { return errorCount; }
			}

			public TimeCounter TotalTimeCounter {
				get { return totalTimeCounter; }
			}

			public TimeCounter CpuTimeCounter {
				get { return cpuTimeCounter; }
			}

			public TimeCounter CpuUserTimeCounter {
				get { return cpuUserTimeCounter; }
			}

			public void Record(TimeSpan time, ThreadResult result) {
				totalTimeCounter.Record(time);
				if (result == ThreadResult.Failed)
					++errorCount;
			}

			public void RecordCpu(TimeSpan? totalTime, TimeSpan? userTime) {
				CpuTimeCounter.Record(totalTime);
				CpuUserTimeCounter.Record(userTime);
			}

			internal void IncCount(string countName) {
				lock (customCounts) {
					if (customCounts.ContainsKey(countName))
						customCounts[countName]++;
					else
						customCounts.Add(countName, 1);
				}
			}

			/// <summary>
			/// Returns null when there are no counters, which AppendFormat in GetText prints as an
			/// empty string.
			/// </summary>
			internal string GetCustomCountsText() {
				lock (customCounts) {
					if (customCounts.Count == 0)
						return null;
					var text = new StringBuilder();
					foreach (var name in customCounts.Keys) {
						text.AppendFormat("{0}: {1}", name, customCounts[name]);
					}
					return text.ToString();
				}
			}

			/// <summary>
			/// Count includes null records, while min, max and total use only non-null times, and
			/// the average divides the total by Count. For example, recording 2s, null and 4s gives
			/// Count 3, NullCount 1, Min 2, Max 4, Total 6 and Avg 2.
			/// </summary>
			internal class TimeCounter {
				private int count;
				private int nullCount;
				private TimeSpan? minTime;
				private TimeSpan? maxTime;
				private TimeSpan? totalTime;
				private readonly object lockObject;

				internal TimeCounter() {
					count = 0;
					minTime = null;
					maxTime = null;
					totalTime = null;
					lockObject = new object();
				}

				private static double? GetTotalSeconds(TimeSpan? span) {
					if (span == null)
						return null;
					return span.Value.TotalSeconds;
				}

				public int Count {
					get { return count; }
				}

				public int NullCount {
					get { return nullCount; }
				}

				public double? MinTimeSec {
					get { return GetTotalSeconds(minTime); }
				}

				public double? MaxTimeSec {
					get { return GetTotalSeconds(maxTime); }
				}

				public double? TotalTimeSec {
					get { return GetTotalSeconds(totalTime); }
				}

				public double? AverageTimeSec {
					get {
						if (count == 0)
							return null;
						return totalTime.Value.TotalSeconds / count;
					}
				}

				internal void Record(TimeSpan? time) {
					lock (lockObject) {
						// The first record sets min to MaxValue and max and total to zero, so the
						// first real time replaces them.
						if (count++ == 0) {
							minTime = TimeSpan.MaxValue;
							maxTime = TimeSpan.Zero;
							totalTime = TimeSpan.Zero;
						}
						if (time == null) {
							++nullCount;
							return;
						}
						if (minTime > time)
							minTime = time;
						if (maxTime < time)
							maxTime = time;
						if (totalTime != null)
							totalTime = totalTime + time;
					}
				}
			}
		}

		/// <summary>
		/// Names are keyed case-insensitively and kept sorted, so report rows come out in
		/// alphabetical order.
		/// </summary>
		internal class StatisticsInfo {
			private SortedDictionary<string, StatisticsEntry> rollingStatistics;
			private SortedDictionary<string, StatisticsEntry> totalStatistics;
			private DateTime startedAt;
			private DateTime totalStartedAt;

			internal StatisticsInfo() {
				rollingStatistics = new SortedDictionary<string, StatisticsEntry>(StringComparer.InvariantCultureIgnoreCase);
				totalStatistics = new SortedDictionary<string, StatisticsEntry>(StringComparer.InvariantCultureIgnoreCase);
				totalStartedAt = DateTime.Now;
				Reset();
			}

			internal void Record(string entryName, TimeSpan time) {
				Record(entryName, time, ThreadResult.Unspecified);
			}

			private SortedDictionary<string, StatisticsEntry> GetDict(StatisticsPeriod period) {
				if (period == StatisticsPeriod.Rolling)
					return rollingStatistics;
				if (period == StatisticsPeriod.Total)
					return totalStatistics;
				return null;
			}

			private DateTime GetStartedAt(StatisticsPeriod period) {
				if (period == StatisticsPeriod.Rolling)
					return startedAt;
				if (period == StatisticsPeriod.Total)
					return totalStartedAt;
				return DateTime.MinValue;
			}

			private void EnsureEntryExists(SortedDictionary<string, StatisticsEntry> dict, string entryName) {
				lock (dict) {
					if (!dict.ContainsKey(entryName))
						dict.Add(entryName, new StatisticsEntry());
				}
			}

			private void EnsureEntryExists(string entryName) {
				EnsureEntryExists(rollingStatistics, entryName);
				EnsureEntryExists(totalStatistics, entryName);
			}

			/// <summary>
			/// lock(this) keeps the rolling and total entries updated together, so both tables see
			/// every record.
			/// </summary>
			internal void Record(string entryName, TimeSpan time, ThreadResult result) {
				lock (this) {
					EnsureEntryExists(entryName);
					rollingStatistics[entryName].Record(time, result);
					totalStatistics[entryName].Record(time, result);
				}
			}

			internal void RecordCpu(string entryName, TimeSpan? totalTime, TimeSpan? userTime) {
				lock (this) {
					EnsureEntryExists(entryName);
					rollingStatistics[entryName].RecordCpu(totalTime, userTime);
					totalStatistics[entryName].RecordCpu(totalTime, userTime);
				}
			}

			internal void Reset(string entryName) {
				lock (this) {
					rollingStatistics.Remove(entryName);
				}
			}

			internal void Reset() {
				lock (this) {
					rollingStatistics.Clear();
					startedAt = DateTime.Now;
				}
			}

			/// <summary>
			/// Column widths follow the longest name. Rolling rows start with "." and total rows
			/// with "|". The number of null CPU records appears as "(?n)" right after CPUMin. An
			/// empty table returns a "No statistics recorded" line instead.
			/// </summary>
			internal string GetText(StatisticsPeriod period) {
				var dict = GetDict(period);
				var startedAt = GetStartedAt(period);

				lock (this) {
					var nameLength = 0;
					foreach (string entryName in dict.Keys) {
						if (entryName.Length > nameLength)
							nameLength = entryName.Length;
					}
					// Doubled braces survive the interpolation; with a longest name of 8
					// characters the name slot becomes "{1,-8}".
					var headerFormatString = $"{{0}} {{1,-{nameLength}}}\t{{2}}\t{{3}}\t{{4}}\t{{5}}\t{{6}}\t{{7}}\t{{8}}\t{{9}}\t{{10}}\t{{11}}";
					var rowFormatString = $"{{0}} {{1,-{nameLength}}}\t{{2}}\t{{3}}\t{{4:F3}}\t{{5:F3}}\t{{6:F3}}\t{{7:F3}}{{8}}\t{{9:F3}}\t{{10:F3}}\t{{11:F3}}\t{{12:F3}}";
					var sb = new StringBuilder();
					if (dict.Count == 0) {
						Log.Trace($"No statistics recorded since {startedAt}");
						return $"No statistics recorded since {startedAt}";
					}
					sb.AppendLine($"Statistics since {startedAt} ({DateTime.Now - startedAt} ago)");
					var prefix = $"{(period == StatisticsPeriod.Rolling ? "." : "|")}";
					sb.AppendFormat(headerFormatString, new string(' ', prefix.Length), "Method", "Count", "Errors", "Min", "Max", "Avg", "CPUMin", "CPUMax", "CPUAvg", "CPU", "Total");

					foreach (string entryName in dict.Keys) {
						sb.AppendLine();
						var entry = dict[entryName];
						sb.AppendFormat(rowFormatString, prefix, entryName, entry.TotalTimeCounter.Count, entry.ErrorCount, entry.TotalTimeCounter.MinTimeSec, entry.TotalTimeCounter.MaxTimeSec, entry.TotalTimeCounter.AverageTimeSec, entry.CpuTimeCounter.MinTimeSec, entry.CpuTimeCounter.NullCount == 0 ? string.Empty : "(?{0})".FormatWith(entry.CpuTimeCounter.NullCount), entry.CpuTimeCounter.MaxTimeSec, entry.CpuTimeCounter.AverageTimeSec, entry.CpuTimeCounter.TotalTimeSec, entry.TotalTimeCounter.TotalTimeSec);
						sb.AppendFormat(" {0}", entry.GetCustomCountsText());
					}

					return sb.ToString();
				}
			}

			/// <summary>
			/// Adds the running-timers list under the table and writes the whole block as one
			/// message at the given level.
			/// </summary>
			private void Write(Level level, StatisticsPeriod period) {
				var stats = new StringBuilder(GetText(period));
				var info = GetRunningThreadsInfo();
				if (info.HasValue()) {
					stats.AppendLine();
					stats.Append(info);
				}
				Log.Info(level, stats.ToString());
			}

			internal void Write(Level level) {
				Write(level, StatisticsPeriod.Rolling);
			}

			internal void WriteTotal(Level level) {
				Write(level, StatisticsPeriod.Total);
			}

			internal void IncCount(string entryName, string countName) {
				lock (this) {
					EnsureEntryExists(entryName);
					rollingStatistics[entryName].IncCount(countName);
					totalStatistics[entryName].IncCount(countName);
				}
			}
		}

		#endregion
		#region Private statics
		/// <summary>
		/// Static, but both are recreated by every Log constructor. threadInfos is shared by all
		/// threads and always used under its own lock.
		/// </summary>
		static Dictionary<LogContext, ThreadInfo> threadInfos;
		static Dictionary<string, int> threadNameCounts;
        #endregion
        #region Private Instance
        string logTitle;
		int moduleNameWidth;
		int threadNameWidth;
		int pidTidWidth;
		int linesSinceColumnsFormatUpdated = 0;
        #endregion
		#region ColumnFormat
		string columnsFormatString;
		string eventLogFormatString;
		int normalModuleNameWidth;
		int normalThreadNameWidth;
		int normalPidTidWidth;
		bool updateColumnsFormatsNeeded = false;
		const int minLinesSinceColumnsFormatUpdated = 10;
		Log.LogColumn[] logColumns;
		#endregion
		#region Constructor Methods

		/// <summary>
		/// Returns early when nothing changed, so the format string is rebuilt only when a width
		/// really moves.
		/// </summary>
		private void ResetColumnsFormat() {
			if (moduleNameWidth == normalModuleNameWidth && threadNameWidth == normalThreadNameWidth && pidTidWidth == normalPidTidWidth)
				return;
			moduleNameWidth = normalModuleNameWidth;
			threadNameWidth = normalThreadNameWidth;
			pidTidWidth = normalPidTidWidth;
			UpdateColumnsFormats();
		}

		/// <summary>
		/// Every tenth line, each column shrinks to the widest value seen since the last reset, and
		/// the tracking widths return to their minimums. For example, after one 20-character thread
		/// name, a run of lines with names of 6 or fewer characters narrows the column to 6 once
		/// the next ten lines pass.
		/// </summary>
		string GetColumnsFormatString() {
			if (Interlocked.Increment(ref linesSinceColumnsFormatUpdated) >= minLinesSinceColumnsFormatUpdated) {
				ResetColumnsFormat(); // Will update columnsFormatString too if needed
				ResetNormalWidths();
			}
			if (updateColumnsFormatsNeeded)
				UpdateColumnsFormats();
			return columnsFormatString;
		}

		string GetEventLogFormatString() {
			return eventLogFormatString;
		}

		/// <summary>
		/// ResetNormalWidths runs first, so ResetColumnsFormat copies the minimum widths and builds
		/// the first format string.
		/// </summary>
		void InitLogColumns() {
			logColumns = new[] { LogColumn.Time, LogColumn.MessageType, LogColumn.PIdTId, LogColumn.ThreadName, LogColumn.Message };
			ResetNormalWidths();
			ResetColumnsFormat();
			InitEventLogFormat();
		}

		string GetColumnHeader(LogColumn column) {
			switch (column) {
				case LogColumn.Message:
					return "Message";
				case LogColumn.MessageType:
					return "M";
				case LogColumn.ModuleName:
					return "Module";
				case LogColumn.PId:
					return "PId";
				case LogColumn.ThreadName:
					return "Thread Name";
				case LogColumn.TId:
					return "TId";
				case LogColumn.Time:
					return "Time";
				case LogColumn.PIdTId:
					return "PId:TId";
				default:
					return "???";
			}
		}

		string GetColumnHeadersString() {
			return String.Format(columnsFormatString, logColumns.Select(c => GetColumnHeader(c)).ToArray<string>());
		}

		/// <summary>
		/// N is a placeholder that UpdateColumnsFormats replaces with the column's position; for
		/// example, ThreadName at width 12 becomes "{3,-12}".
		/// </summary>
		string GetColumnFormat(LogColumn column) {
			switch (column) {
				case LogColumn.Message:
					return "{N}";
				case LogColumn.MessageType:
					return "{N}";
				case LogColumn.ModuleName:
					return string.Format("{{N,-{0}}}", moduleNameWidth);
				case LogColumn.PId:
					return "{N}";
				case LogColumn.ThreadName:
					return string.Format("{{N,-{0}}}", threadNameWidth);
				case LogColumn.TId:
					return "{N}";
				case LogColumn.Time:
					return "{N,-12}";
				case LogColumn.PIdTId:
					return string.Format("{{N,-{0}}}", pidTidWidth);
				default:
					return "{N}";
			}
		}

		/// <summary>
		/// Reading the three sized columns also widens them, so a long value is fitted on the very
		/// line that contains it.
		/// </summary>
		string GetColumnData(LogItem logItem, LogColumn column) {
			switch (column) {
				case LogColumn.Message:
					return logItem.Message;
				case LogColumn.MessageType:
					return logItem.MessageCode;
				case LogColumn.ModuleName: {
						var name = logItem.ModuleName;
						AdjustColumnWidth(name, ref moduleNameWidth, ref normalModuleNameWidth);
						return name;
					}
				case LogColumn.PId:
					return logItem.PId;
				case LogColumn.ThreadName: {
						var name = logItem.ThreadName;
						AdjustColumnWidth(name, ref threadNameWidth, ref normalThreadNameWidth);
						return name;
					}
				case LogColumn.TId:
					return logItem.TId;
				case LogColumn.Time:
					return logItem.TimeString;
				case LogColumn.PIdTId: {
						var name = logItem.PIdTId;
						AdjustColumnWidth(name, ref pidTidWidth, ref normalPidTidWidth);
						return name;
					}
				default:
					return "???";
			}
		}

		/// <summary>
		/// The live width grows at once and flags a rebuild, while the normal width records the
		/// widest value in the current ten-line period.
		/// </summary>
		void AdjustColumnWidth(string text, ref int columnWidth, ref int normalColumnWidth) {
			lock (columnWidthSync) {
				if (text.Length > columnWidth) {
					columnWidth = text.Length;
					updateColumnsFormatsNeeded = true;
				}
				if (text.Length > normalColumnWidth)
					normalColumnWidth = text.Length;
			}
		}

		string[] GetColumnsData(LogItem logItem) {
			return logColumns.Select(c => GetColumnData(logItem, c)).ToArray<string>();
		}


		/// <summary>
		/// Time, MessageType and PIdTId are followed by one space, ThreadName by two, others by a
		/// tab, and the last column by nothing. With the minimum widths the default format is
		/// "{0,-12} {1} {2,-9} {3,-3}  {4}".
		/// </summary>
		void UpdateColumnsFormats() {
			lock (columnWidthSync) {
				var sb = new StringBuilder(100);
				var index = 0;
				foreach (var column in logColumns) {
					sb.Append(GetColumnFormat(column).Replace("N", (index++).ToString()));
					if (column == logColumns.Last())
						break;
					if (column.In(LogColumn.Time, LogColumn.MessageType, LogColumn.PIdTId))
						sb.Append(" ");
					else if (column == LogColumn.ThreadName)
						sb.Append("  ");
					else
						sb.Append("\t");
				}
				columnsFormatString = sb.ToString();
				linesSinceColumnsFormatUpdated = 0;
				updateColumnsFormatsNeeded = false;
			}
		}

		/// <summary>
		/// Sets the rebuild flag only when a normal width had moved away from its minimum.
		/// </summary>
		void ResetNormalWidths() {
			updateColumnsFormatsNeeded = (normalPidTidWidth != minPidTidWidth || normalThreadNameWidth != minThreadNameWidth || normalModuleNameWidth != minModuleNameWidth);
			normalPidTidWidth = minPidTidWidth;
			normalThreadNameWidth = minThreadNameWidth;
			normalModuleNameWidth = minModuleNameWidth;
		}

		/// <summary>
		/// Writes one "Header: value" line per column and puts the message last. The M column is
		/// left out because the event entry type carries it. index still advances for every column,
		/// so the numbers match the positions in GetColumnsData.
		/// </summary>
		void InitEventLogFormat() {
			var eventLogFormat = new StringBuilder(100);
			var index = 0;
			foreach (var column in logColumns) {
				if (column == LogColumn.Message)
					eventLogFormat.AppendFormat("{0}", GetColumnFormat(column).Replace("N", index.ToString())).AppendLine();
				else if (column != LogColumn.MessageType)
					eventLogFormat.AppendFormat("{0}: {1}", GetColumnHeader(column), GetColumnFormat(column).Replace("N", index.ToString())).AppendLine();
				++index;
			}
			eventLogFormatString = eventLogFormat.ToString();
		}

		#endregion
		#region Misc

		/// <summary>
		/// A configured None disables logging whatever Log.Config says; otherwise Log.Config may
		/// raise or lower the level.
		/// </summary>
		public static Level CurrentLogLevel {
			get  {
				if (LogLevel == Level.None)
					return Level.None;
				return RuntimeConfig.GetLogLevel(LogLevel);
			}
		}

		/// <summary>
		///  Check Log.Config file for 'include' or 'exclude' phrases and filter out messages 
		///  matching those phrases
		/// </summary>
		private bool IsFiltered(string message, ThreadInfo threadInfo) {
			// disable filters for this thread
			if (threadInfo.ValueOf(ti => ti.DisableFilters))
				return false;
			return RuntimeConfig.IsFiltered(message);
		}

		/// <summary>
		/// lastTimeDiskSpaceChecked starts at DateTime.MinValue, so the first write checks at once
		/// and later writes check at most once every 10 seconds.
		/// </summary>
		void EnsureDiskSpaceChecked() {
			if (DateTime.Now - lastTimeDiskSpaceChecked > TimeSpan.FromSeconds(10)) {
				lastTimeDiskSpaceChecked = DateTime.Now;
				CheckDiskSpace();
			}
		}
		private void WriteLog(MessageType messageType, Level level, string message) {
			try {
				if (logFile != null) {
					// Lazily starts the Log.Config watcher on the first write that has a log file;
					// until then CurrentLogLevel has no runtime override.
					RuntimeConfig.EnsureInitialized();
				}
				if (level > CurrentLogLevel)
					return;

				EnsureDiskSpaceChecked();

				var threadInfo = GetThreadInfo();

				if (IsFiltered(message, threadInfo))
					return;

				var outputFile = logFile;

				if (threadInfo != null) {
					// A context with its own file writes there; everything else goes to the main
					// file.
					outputFile = threadInfo.LogFile ?? logFile;
				}

				// Headers are built once, from the format in use when the first line is written.
				if (logFile != null && logFile.ColumnHeaders == null) {
					logFile.ColumnHeaders = GetColumnHeadersString();
					// Ignore background call back errors
					if (OnAssignColumnsInternal != null)
						OnAssignColumnsInternal(logFile.ColumnHeaders, null);
				}

				string prefix;
				prefix = GetMessagePrefix();
				if (StringHelper.HasValue(prefix))
					message = string.Format("({0}) {1}", prefix, message);

				// Continuation lines are indented by two spaces, so a stack trace stays visually
				// under its own entry.
				message = message.Replace("\r\n", "\r\n  ");

				bool ignoreMessage = false;

				// A context writes up to six copies of the same text; from the seventh on, copies
				// are suppressed. When a later copy arrives a minute or more after the first
				// duplicate, "Message occurred N times" is written with N = count + 1, and
				// counting restarts. A different message returns the old count with a zero start
				// time, so the run's summary is written just before the new message, which is not
				// suppressed. For example, A then ten more A, then B gives "Message occurred 11
				// times: A" followed by B.
				if (threadInfo != null) {
					int repetitionCount;
					if ((repetitionCount = threadInfo.CountMessageRepetition(message)) > 5) {
						var repeatedMessage = threadInfo.RepeatedMessage;
						ignoreMessage = true;
						DateTime startTime = threadInfo.RepetitionStartTime;
						if ((DateTime.Now - startTime) >= TimeSpan.FromMinutes(1)) {
							ignoreMessage = startTime != DateTime.MinValue;
							threadInfo.ResetRepeatedCount();
							WriteLog(messageType, level, string.Format("Message occurred {0} times: {1}", repetitionCount + 1, repeatedMessage));
							threadInfo.RepeatedMessage = message;
						}
					}
				}

				var logItem = new LogItem(this, threadInfo, message, messageType, level);

				// Formatting also runs for suppressed messages, so column widths and the ten-line
				// counter keep advancing.
				var formattedMessage = string.Format(GetColumnsFormatString(), GetColumnsData(logItem));

				if (!ignoreMessage) {
					try {
						// Add to trace listeners
						System.Diagnostics.Trace.TraceInformation(formattedMessage);
						// Low disk space stops only the file output; trace listeners, events and
						// the event log still get the line.
						if (outputFile != null && !isLowDiskSpace)
							outputFile.Write(formattedMessage);
					} catch (Exception ex) {
						// Ignore background call back errors
						if (OnMessageInternal != null)
							OnMessageInternal(string.Format("Logging Error occurred: {0}", ex.Message), null);
					}

					// Ignore background call back errors
					if (OnMessageInternal != null)
						OnMessageInternal(formattedMessage, null);
					if (OnLogItemInternal != null)
						OnLogItemInternal(logItem, null);

					// Only Critical and Important lines reach the event log; Error and Warning
					// message types give matching entry types, and everything else gives
					// Information.
					if (level == Log.Level.Critical || level == Log.Level.Important) {
						EventLogEntryType entryType = EventLogEntryType.Information;
						switch (messageType) {
							case MessageType.Error:
								entryType = EventLogEntryType.Error;
								break;
							case MessageType.Warning:
								entryType = EventLogEntryType.Warning;
								break;
						}
						var eventLogMessage = String.Format(GetEventLogFormatString(), GetColumnsData(logItem));
						WriteEventLog(eventLogMessage, entryType);
					}
				}
			} catch (Exception) {
			}
		}

		DateTime lastTimeDiskSpaceChecked;
		bool isLowDiskSpace;
		long? minFreeSpaceMB;

		/// <summary>
		/// A nonzero result from Interop.GetDiskFreeSpaceEx is treated as success. The limit in MB
		/// is read once, with a default of 100, which is 104,857,600 bytes. The warning is written
		/// only when the state first turns low, and space above the limit resumes file writing.
		/// </summary>
		void CheckDiskSpace() {
			long totalBytes;
			long freeBytesForUser;
			long freeBytes;
			if (Interop.GetDiskFreeSpaceEx(logDirectory, out freeBytesForUser, out totalBytes, out freeBytes) != 0) {
				if (minFreeSpaceMB == null)
					minFreeSpaceMB = GetSetting<long>(Setting.LogMinDiskSpaceMB, 100);
				if (freeBytesForUser < minFreeSpaceMB * 1024 * 1024) {
					if (!isLowDiskSpace)
						Warning($"Logging to a file is suspended because the free disk space at {logDirectory} is lower than {minFreeSpaceMB} MB.");
					isLowDiskSpace = true;
				} else {
					isLowDiskSpace = false;
				}
			}
		}

		/// <summary>
		/// Only errors and warnings are limited, and a limit of 0 or less turns the limit off. A
		/// window is 60 × 10,000,000 ticks, which is 60 seconds. With a limit of 10, the first ten
		/// entries of a window are written, the eleventh becomes the "Maximum events per minute
		/// reached" notice, and the rest are skipped until the window resets.
		/// </summary>
		void WriteEventLog(string message, EventLogEntryType entryType) {
			if (eventLog == null)
				return;
			try {
				if (entryType == EventLogEntryType.Error || entryType == EventLogEntryType.Warning) {
					if (logMaxEventLogPerMinute > 0) {
						// Reset timer
						if (DateTime.Now.Ticks - lastEventLogWriteTick > 60 * 10000000) {
							Interlocked.Exchange(ref lastEventLogWriteTick, DateTime.Now.Ticks);
							Interlocked.Exchange(ref eventLogPerMinuteCount, 0);
						}
						if (eventLogPerMinuteCount > logMaxEventLogPerMinute) {
							// Already wrote last warning or error, so skipping event log
							return;
						}
						if (eventLogPerMinuteCount == logMaxEventLogPerMinute) {
							Interlocked.Increment(ref eventLogPerMinuteCount);
							string s = string.Format("Maximum events per minute reached. Check log file {0} for more details", log.logFile.LogFileName);
							eventLog.WriteEntry(s, entryType);
						} else {
							Interlocked.Increment(ref eventLogPerMinuteCount);
							string s = message;
							eventLog.WriteEntry(s, entryType);
						}
					} else {
						string s = message;
                        eventLog.WriteEntry(s, entryType);
					}
				} else {
					string s = message;
					eventLog.WriteEntry(s, entryType);
				}
			} catch (Exception ex) {
				WriteLog(MessageType.Warning, Level.Important, string.Format("Error writing to Windows Event Log. {0}", ex.Message));
			}
		}
		#endregion
		#region LogContextComparer

		/// <summary>
		/// The hash comes from the value stored at construction and equality from IsSame, so
		/// contexts built at different times for the same task id or thread find the same entry.
		/// </summary>
		private class LogContextComparer : IEqualityComparer<LogContext> {
			public bool Equals(LogContext x, LogContext y) {
				if (x == null && y == null)
					return true;
				return x.IsSame(y);
			}

			public int GetHashCode(LogContext obj) {
				return obj.TargetHashCode;
			}
		}
		#endregion
	}
}
