using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Utility.Logging
{
	/// <summary>
	/// A daily log file: BaseName_yyyyMMdd.log in LogDirectory, opened on the first write.
	/// </summary>
	public class LogFile
	{
		static string baseFileName;
		readonly object sync = new object();
		readonly List<Exception> initErrors = new List<Exception>();
		StreamWriter writer;
		DateTime openedDate;

		public event EventHandler LogOpened;

		public LogFile(string logDirectory)
			: this(null, logDirectory)
		{
		}

		public LogFile(string baseName, string logDirectory)
		{
			BaseName = baseName ?? BaseFileName;
			LogDirectory = logDirectory;
			try
			{
				Directory.CreateDirectory(logDirectory);
			}
			catch (Exception ex)
			{
				initErrors.Add(ex);
			}
		}

		public static string BaseFileName
		{
			get
			{
				return baseFileName ?? (Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()).GetName().Name;
			}
			set
			{
				baseFileName = value;
			}
		}

		public string BaseName { get; private set; }

		public string LogTitle { get; set; }

		public string LogDirectory { get; private set; }

		public string ColumnHeaders { get; set; }

		public IEnumerable<Exception> InitErrors
		{
			get { return initErrors.Count == 0 ? null : initErrors; }
		}

		public string LogFileName
		{
			get { return Path.Combine(LogDirectory, string.Format("{0}_{1:yyyyMMdd}.log", BaseName, DateTime.Today)); }
		}

		public void Write(string message)
		{
			lock (sync)
			{
				if (writer == null || openedDate != DateTime.Today)
					Open();
				writer.WriteLine(message);
				writer.Flush();
			}
		}

		void Open()
		{
			Close();
			openedDate = DateTime.Today;
			writer = new StreamWriter(new FileStream(LogFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
			if (LogTitle != null)
				writer.WriteLine(LogTitle);
			if (ColumnHeaders != null)
				writer.WriteLine(ColumnHeaders);
			LogOpened?.Invoke(this, EventArgs.Empty);
		}

		public void Close()
		{
			lock (sync)
			{
				if (writer != null)
				{
					writer.Close();
					writer = null;
				}
			}
		}
	}
}
