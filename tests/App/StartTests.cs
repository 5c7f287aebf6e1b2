using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace Tests.App
{
	/// <summary>
	/// The program started as a user starts it: the licensing stand-in refuses it, and it stops there.
	/// </summary>
	public class StartTests
	{
		[Fact]
		public void StartRunsToTheLicenceRefusal()
		{
			string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CyriRa.exe");
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + program + "\"");
			start.WorkingDirectory = folder;
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.EnvironmentVariables["HOME"] = folder;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			start.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Out";
			StringBuilder output = new StringBuilder();
			using (Process process = Process.Start(start))
			{
				process.OutputDataReceived += (s, e) => { lock (output) { output.AppendLine(e.Data); } };
				process.ErrorDataReceived += (s, e) => { lock (output) { output.AppendLine(e.Data); } };
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
				DateTime until = DateTime.Now.AddSeconds(90);
				while (DateTime.Now < until && !process.HasExited && !Refused(output))
				{
					System.Threading.Thread.Sleep(250);
				}
				bool refused = Refused(output);
				if (!process.HasExited)
				{
					// The refusal's message box waits for the user; this test stands in for the user.
					process.Kill();
				}
				lock (output)
				{
					Assert.True(refused, output.ToString());
				}
			}
		}

		static bool Refused(StringBuilder output)
		{
			lock (output)
			{
				return output.ToString().Contains("ActivationServerException");
			}
		}
	}
}
