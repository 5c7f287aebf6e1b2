using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Common.Faults;
using DataAccess;
using DataModel;
using Shared;
using TelmeVo;
using TelmeVo.PriviRio;
using Tests.Data;
using Utility;
using Xunit;

namespace Tests.Service
{
	[Collection("Work folder")]
	public class DataDownloadTests
	{
		internal static ConfigSettingsModel Config()
		{
			return new ConfigSettingsModel { ClientID = "client", Password = "secret", DateToPullDataFrom = new DateTime(2020, 1, 1) };
		}

		internal static List<ExchangeItem> Exchanges()
		{
			return new List<ExchangeItem> { new ExchangeItem { ExchangeID = 1 }, new ExchangeItem { ExchangeID = 2 } };
		}

		static List<PBar> Read(BarsSchemaManager bars, int symbolId)
		{
			return bars.LoadPBars("SymbolId = " + symbolId + " AND Duration = 7").Cast<PBar>().OrderBy(b => b.Key).ToList();
		}

		// The download reports completion before its background task has committed the last bars.
		static List<PBar> WaitForBars(BarsSchemaManager bars, int symbolId, int count)
		{
			for (int i = 0; i < 100 && Read(bars, symbolId).Count < count; i++)
			{
				Thread.Sleep(100);
			}
			return Read(bars, symbolId);
		}

		[Fact]
		public void AnUpdateStoresTheDailyBarsOfTheChosenExchangesSymbols()
		{
			using (var folder = new WorkFolder())
			using (var service = new StandInService())
			using (var bars = new BarsSchemaManager())
			{
				var config = Config();
				var transitionDates = Path.Combine(folder.Path, "TransitionDates.xml");
				var download = new SYRANIADataDownload();
				List<ExchangeItem> completed = null;
				download.Completed += exchanges => completed = exchanges;

				download.DownloadDataAsync(bars, DownloadType.Update, config, transitionDates, Exchanges()).Wait();

				Assert.Equal(DownloadCompletedType.Success, download.completedType);
				Assert.Equal(2, completed.Count);
				var crude = WaitForBars(bars, 101, 5);
				Assert.Equal(Enumerable.Range(9, 5).Select(day => new DateTime(2020, 11, day)), crude.Select(b => b.StartTime));
				Assert.Equal(new float[] { 40.3f, 41.4f, 41.4f, 41.1f, 40.1f }, crude.Select(b => b.Close));
				Assert.Equal(37.5f, crude[0].Open);
				Assert.Equal(550000f, crude[0].OpenInterest);
				Assert.Equal(new float[] { 124.0f, 122.1f, 123.6f }, WaitForBars(bars, 201, 3).Select(b => b.Close));

				// A futures contract that expired long ago is left out of an update.
				Assert.Empty(Read(bars, 102));
				Assert.Contains("2020-11-17", File.ReadAllText(transitionDates));
				Assert.Contains(config.Exchanges, exchange => exchange.ExchangeID == 2);
			}
		}
	}

	[Collection("Work folder")]
	public class DataServiceErrorTests
	{
		[Fact]
		public void AnUnknownSymbolIsRefused()
		{
			using (new StandInService())
			{
				var request = new GetPBarsRequest { clientId = "client", password = "secret", symbols = new List<int> { 101, 999 }, duration = BarDuration.Day, start = new DateTime(2020, 1, 1), end = DateTime.Today };
				var fault = Assert.Throws<FaultException<DataServiceFault>>(() => DataServiceClient.Invoke(client => client.GetPBars(request)));
				Assert.Equal(DataServiceFaultType.InvalidArgument, fault.Detail.FaultType);
				Assert.Contains("999", fault.Detail.Message);
			}
		}

		[Fact]
		public void TheLicenceIsNeverValid()
		{
			using (new StandInService())
			{
				var request = new IsLicenseValidRequest { clientId = "client", password = "secret" };
				Assert.False(DataServiceClient.Invoke(client => client.IsLicenseValid(request)).IsLicenseValidResult);
				var fault = Assert.Throws<FaultException<DataServiceFault>>(() => DataServiceClient.Invoke(client => client.ValidateClientDevice(new ValidateClientDeviceRequest())));
				Assert.Equal(DataServiceFaultType.InvalidClientLicense, fault.Detail.FaultType);
			}
		}

		[Fact]
		public void AnUnreachableServiceEndsTheDownloadWithAnError()
		{
			var previous = CommandLine.Arguments;
			StandInService.PointClientAt("http://127.0.0.1:" + StandInService.FreePort() + "/DataService");
			try
			{
				Assert.ThrowsAny<CommunicationException>(() => DataServiceClient.Invoke(client => client.GetExchanges(new GetExchangesRequest())));
				using (var folder = new WorkFolder())
				using (var bars = new BarsSchemaManager())
				{
					var download = new SYRANIADataDownload();
					download.DownloadDataAsync(bars, DownloadType.Update, DataDownloadTests.Config(), Path.Combine(folder.Path, "TransitionDates.xml"), DataDownloadTests.Exchanges()).Wait();
					Assert.Equal(DownloadCompletedType.GeneralError, download.completedType);
					Assert.False(bars.AnyPBars());
				}
			}
			finally
			{
				CommandLine.Arguments = previous;
			}
		}
	}
}
