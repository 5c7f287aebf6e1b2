/*
 * Stand-in for the market data web service: the console program that runs MarketDataService.
 *   mono DataService.exe [port] [data folder]
 * listens on http://127.0.0.1:port/DataService (port 8731 unless given) and answers from the data
 * folder (the data folder beside the program unless given) until it is stopped (Ctrl-C).
 */
using System;
using System.IO;
using System.Threading;

namespace DataServiceStandIn
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
			string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
			using (var host = MarketDataService.Open(port, folder))
			{
				Console.WriteLine("Stand-in data service listening on {0}, answering from {1}", host.BaseAddresses[0], folder);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
