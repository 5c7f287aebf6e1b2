using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Transactions;
using DataServiceStandIn;
using Utility;

namespace Tests.Service
{
	/// <summary>
	/// The stand-in data service, run in the test process on a free loopback port, with the client's
	/// endpoint parameter pointing at it while a test runs.
	/// </summary>
	public sealed class StandInService : IDisposable
	{
		readonly string[] previousArguments = CommandLine.Arguments;
		readonly ServiceHost host;

		public StandInService()
		{
			host = MarketDataService.Open(FreePort(), DataFolder);
			// Mono's ServiceHost.Open leaves an ambient transaction on the calling thread, which SQLite
			// connections opened later on it would join.
			Transaction.Current = null;
			PointClientAt(host.BaseAddresses[0].ToString());
		}

		public static string DataFolder
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"); }
		}

		public static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public static void PointClientAt(string address)
		{
			CommandLine.Arguments = new[] { "/endpoint=" + address };
		}

		public void Dispose()
		{
			host.Close();
			CommandLine.Arguments = previousArguments;
		}
	}
}
