/*
 * Formats the entry assembly's version for display. In DEBUG builds only, it can also replace a
 * version string with the newest matching label reported by an external tool.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Utility.Helpers;
using Utility.Logging;

namespace DataModel
{
	public static class VersionInfo
	{
		/// <summary>{major.minor.build.revision} - 5.5.01.0105</summary>
		public static string FormatApplicationVersion()
		{
			Version version = Assembly.GetEntryAssembly().GetName().Version;

			string versionString = StringHelper.FormatWith("{0}.{1}.{2:D2}.{3:D4}", version.Major, version.Minor, version.Build, version.Revision);

			return versionString;
		}

		/// <summary>
		/// The Conditional attribute removes calls to this method from builds compiled without
		/// DEBUG.
		/// </summary>
		[Conditional("DEBUG")]
		public static void SetLastBuildVersion(Version version, ref string versionString)
		{
			try
			{
				// Builds a wildcard pattern such as "1.2.03.*" from the major, minor and build
				// numbers, and passes it to the tool's labels command.
				string ver = StringHelper.FormatWith("{0}.{1}.{2:D2}.*", version.Major, version.Minor, version.Build);
				using (Process process = new Process())
				{
					process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					process.StartInfo.FileName = Environment.ExpandEnvironmentVariables(@"%VS140COMNTOOLS%..\IDE\tf.exe");
					process.StartInfo.Arguments = StringHelper.FormatWith("labels /owner:* {0}", ver);
					process.StartInfo.RedirectStandardOutput = true;
					process.StartInfo.UseShellExecute = false;
					process.StartInfo.CreateNoWindow = true;

					string line = null;
					// Keeps the last non-null output line; its first space-separated token plus
					// "+" becomes versionString. Any exception is only logged.
					process.OutputDataReceived += (sender, e) => { line = e.Data ?? line; };
					process.Start();
					process.BeginOutputReadLine();
					process.WaitForExit();

					if (line != null)
					{
						string versionText = line.Split(' ').FirstOrDefault();
						if (versionText.HasValue())
							versionString = versionText + "+";
					}
				}
			}
			catch (Exception ex)
			{
				Log.Info(ex, "Error getting last build version");
			}
		}
	}
}
