using System;
using System.IO;
using System.Linq;
using Utility.Logging;
using Xunit;

namespace Tests.Base
{
	public class UtilityTests
	{
		[Fact]
		public void CryptRoundTrip()
		{
			var secret = GaldaZa.Crypt.Encrypt("2027-01-31");
			Assert.NotEqual("2027-01-31", secret);
			Assert.Equal("2027-01-31", GaldaZa.Crypt.Decrypt(secret));
		}

		[Fact]
		public void LogWritesMessagesToItsFile()
		{
			var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Log.InitLog(Log.Level.Detailed, folder, 7);
			try
			{
				using (Log.NamedThread("Worker"))
				{
					Log.Info("bars loaded: {0}", 42);
					Log.Trace("too detailed");
				}
				var text = string.Join("\n", Directory.GetFiles(folder, "*.log").Select(File.ReadAllText));
				Assert.Contains("bars loaded: 42", text);
				Assert.Contains("Worker", text);
				Assert.DoesNotContain("too detailed", text);
			}
			finally
			{
				Log.CloseLog();
				Directory.Delete(folder, true);
			}
		}
	}
}
