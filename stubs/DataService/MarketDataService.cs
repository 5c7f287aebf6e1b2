/*
 * Stand-in for the market data web service (the remote service TelmeVo's DataServiceClient calls,
 * not to be had). It serves the IDataService contract over BasicHttpBinding on 127.0.0.1 and answers
 * the operations the client calls from the CSV files of a data folder (see data/): providers,
 * exchanges, the symbols of an exchange's markets, pending tasks, continuous-contract transition
 * dates and daily bars. The licence operations always answer "not valid"; the operations no client
 * calls answer with a fault saying the stand-in does not serve them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Common.Faults;
using Shared;
using TelmeVo.PriviRio;

namespace DataServiceStandIn
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class MarketDataService : IDataService
	{
		static readonly DateTime KeyBase = new DateTime(1970, 1, 1);

		readonly string folder;

		public MarketDataService(string folder)
		{
			this.folder = folder;
		}

		/// <summary>
		/// Starts the service at http://127.0.0.1:port/DataService, answering from the given data folder.
		/// </summary>
		public static ServiceHost Open(int port, string folder)
		{
			var host = new ServiceHost(new MarketDataService(folder), new Uri("http://127.0.0.1:" + port + "/DataService"));
			host.AddServiceEndpoint(typeof(IDataService), new BasicHttpBinding(), "");
			host.Open();
			return host;
		}

		IEnumerable<string[]> Rows(string file)
		{
			return File.ReadAllLines(Path.Combine(folder, file)).Skip(1).Where(line => line.Trim().Length > 0).Select(line => line.Split(','));
		}

		static DateTime Date(string text)
		{
			return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		static T Parse<T>(string text)
		{
			return (T)Enum.Parse(typeof(T), text);
		}

		static FaultException<DataServiceFault> Fault(DataServiceFaultType type, string message)
		{
			return new FaultException<DataServiceFault>(new DataServiceFault { FaultType = type, Message = message }, message);
		}

		static FaultException<DataServiceFault> NotValid()
		{
			return Fault(DataServiceFaultType.InvalidClientLicense, "Invalid client license");
		}

		static FaultException<DataServiceFault> NotServed(string operation)
		{
			return Fault(DataServiceFaultType.InvalidArgument, operation + " is not served by the stand-in data service");
		}

		public IsLicenseValidResponse IsLicenseValid(IsLicenseValidRequest request)
		{
			return new IsLicenseValidResponse(false);
		}

		public GetProvidersResponse GetProviders(GetProvidersRequest request)
		{
			return new GetProvidersResponse(Rows("providers.csv").Select(row => new ProviderDTO { ProviderId = Parse<DataProviders>(row[0]), Name = row[1], DisplayName = row[2] }).ToList());
		}

		public GetExchangesResponse GetExchanges(GetExchangesRequest request)
		{
			return new GetExchangesResponse(Rows("exchanges.csv").Select(row => new ExchangeDTO { Id = int.Parse(row[0]), Name = row[1] }).ToList());
		}

		/// <summary>
		/// The symbols of the markets traded on the exchange, for a provider the service knows.
		/// </summary>
		public GetSymbolsResponse GetSymbols(GetSymbolsRequest request)
		{
			if (!Rows("providers.csv").Any(row => Parse<DataProviders>(row[0]) == request.providerId))
			{
				throw Fault(DataServiceFaultType.InvalidArgument, "Unknown provider " + request.providerId);
			}
			var markets = Rows("markets.csv").Where(row => int.Parse(row[1]) == request.exchangeId).ToDictionary(row => row[0], row => row[2]);
			return new GetSymbolsResponse(Rows("symbols.csv").Where(row => markets.ContainsKey(row[1])).Select(row => new SymbolData
			{
				Id = int.Parse(row[0]),
				MarketName = markets[row[1]],
				Name = row[2],
				Description = row[3],
				ContractType = Parse<ContractTypes>(row[4]),
				ContractExpirationDate = row[5].Length == 0 ? DateTime.MinValue : Date(row[5]),
				ProviderOffset = Number(row[6]),
				ProviderSymbolName = row[7]
			}).ToList());
		}

		/// <summary>
		/// The tasks of the asked type that took effect after the last task the client ran.
		/// </summary>
		public GetPendingTasksResponse GetPendingTasks(GetPendingTasksRequest request)
		{
			var since = request.lastRanTask == null ? DateTime.MinValue : request.lastRanTask.EffectiveDateUTC;
			var tasks = new List<TaskDTO>();
			foreach (var row in Rows("tasks.csv").Where(row => Parse<TaskTypes>(row[0]) == request.taskTypeId && Date(row[1]) > since))
			{
				var symbolIds = row[2].Split(' ').Select(int.Parse).ToList();
				if (request.taskTypeId == TaskTypes.SymbolSplit)
				{
					tasks.AddRange(symbolIds.Select(id => new TaskSymbolSplitDTO { TaskTypeId = TaskTypes.SymbolSplit, DateCreatedUTC = Date(row[1]), EffectiveDateUTC = Date(row[1]), SymbolId = id }));
				}
				else if (request.taskTypeId == TaskTypes.BarDataDelete)
				{
					tasks.Add(new TaskDeleteBarDataDTO { TaskTypeId = TaskTypes.BarDataDelete, DateCreatedUTC = Date(row[1]), EffectiveDateUTC = Date(row[1]), DurationType = BarDuration.Day, SymbolIds = symbolIds });
				}
			}
			return new GetPendingTasksResponse(tasks);
		}

		public GetAllContinuousContractTransitionDatesResponse GetAllContinuousContractTransitionDates(GetAllContinuousContractTransitionDatesRequest request)
		{
			return new GetAllContinuousContractTransitionDatesResponse(Rows("transitiondates.csv").GroupBy(row => row[0]).Select(symbol => new ContinuousContractTransitionDatesDTO
			{
				TransitionDates = symbol.Select(row => new ContinuousContractTransitionDateDTO { SymbolID = int.Parse(row[0]), SymbolName = row[1], TransitionDate = Date(row[2]) }).ToList()
			}).ToList());
		}

		/// <summary>
		/// The daily bars of the symbols from start to end, keyed by minutes from 1970.
		/// </summary>
		public GetPBarsResponse GetPBars(GetPBarsRequest request)
		{
			if (request.duration != BarDuration.Day)
			{
				throw Fault(DataServiceFaultType.InvalidArgument, "Only daily bars are served, not " + request.duration);
			}
			var known = new HashSet<string>(Rows("symbols.csv").Select(row => row[0]));
			var bars = new List<PBarData>();
			foreach (var symbolId in request.symbols)
			{
				if (!known.Contains(symbolId.ToString()))
				{
					throw Fault(DataServiceFaultType.InvalidArgument, "Unknown symbol " + symbolId);
				}
				var file = Path.Combine("bars", symbolId + ".csv");
				if (!File.Exists(Path.Combine(folder, file)))
				{
					continue;
				}
				bars.AddRange(Rows(file).Where(row => Date(row[0]) >= request.start && Date(row[0]) <= request.end).Select(row => new PBarData
				{
					SymbolId = symbolId,
					Duration = BarDuration.Day,
					Key = (int)(Date(row[0]) - KeyBase).TotalMinutes,
					OpenPrice = Number(row[1]),
					HighPrice = Number(row[2]),
					LowPrice = Number(row[3]),
					ClosePrice = Number(row[4]),
					Volume = Number(row[5]),
					OpenInterest = Number(row[6])
				}));
			}
			return new GetPBarsResponse(bars);
		}

		public ValidateMobileLicenseResponse ValidateMobileLicense(ValidateMobileLicenseRequest request)
		{
			throw NotValid();
		}

		public GetClientDevicesResponse GetClientDevices(GetClientDevicesRequest request)
		{
			throw NotValid();
		}

		public GetClientExpandedWithDeviceDataResponse GetClientExpandedWithDeviceData(GetClientExpandedWithDeviceDataRequest request)
		{
			throw NotValid();
		}

		public SaveMobileClientDeviceResponse SaveMobileClientDevice(SaveMobileClientDeviceRequest request)
		{
			throw NotValid();
		}

		public DeleteClientDeviceResponse DeleteClientDevice(DeleteClientDeviceRequest request)
		{
			throw NotValid();
		}

		public ValidateClientDeviceResponse ValidateClientDevice(ValidateClientDeviceRequest request)
		{
			throw NotValid();
		}

		public GetBarsResponse GetBars(GetBarsRequest request)
		{
			throw NotServed("GetBars");
		}

		public GetEdgeTimeResponse GetEdgeTime(GetEdgeTimeRequest request)
		{
			throw NotServed("GetEdgeTime");
		}

		public GetExchangeSchedulesResponse GetExchangeSchedules(GetExchangeSchedulesRequest request)
		{
			throw NotServed("GetExchangeSchedules");
		}

		public GetExchangeHolidaysResponse GetExchangeHolidays(GetExchangeHolidaysRequest request)
		{
			throw NotServed("GetExchangeHolidays");
		}

		public GetCurrencyExchangesResponse GetCurrencyExchanges(GetCurrencyExchangesRequest request)
		{
			throw NotServed("GetCurrencyExchanges");
		}

		public GetCurrencyExchangeResponse GetCurrencyExchange(GetCurrencyExchangeRequest request)
		{
			throw NotServed("GetCurrencyExchange");
		}

		public GetIntermarketsResponse GetIntermarkets(GetIntermarketsRequest request)
		{
			throw NotServed("GetIntermarkets");
		}

		public CheckProductVersionResponse CheckProductVersion(CheckProductVersionRequest request)
		{
			throw NotServed("CheckProductVersion");
		}

		public UploadUserDataResponse UploadUserData(UploadUserDataRequest request)
		{
			throw NotServed("UploadUserData");
		}

		public GetUserDataListResponse GetUserDataList(GetUserDataListRequest request)
		{
			throw NotServed("GetUserDataList");
		}

		public GetUserDataResponse GetUserData(GetUserDataRequest request)
		{
			throw NotServed("GetUserData");
		}

		public RemoveUserDataResponse RemoveUserData(RemoveUserDataRequest request)
		{
			throw NotServed("RemoveUserData");
		}

		public SaveIntelliscanResponse SaveIntelliscan(SaveIntelliscanRequest request)
		{
			throw NotServed("SaveIntelliscan");
		}

		public GetIntelliscanListResponse GetIntelliscanList(GetIntelliscanListRequest request)
		{
			throw NotServed("GetIntelliscanList");
		}

		public DeleteIntelliscanResponse DeleteIntelliscan(DeleteIntelliscanRequest request)
		{
			throw NotServed("DeleteIntelliscan");
		}

		public GetLatestClosePriceResponse GetLatestClosePrice(GetLatestClosePriceRequest request)
		{
			throw NotServed("GetLatestClosePrice");
		}

		public GetDailySeasonalIndexResponse GetDailySeasonalIndex(GetDailySeasonalIndexRequest request)
		{
			throw NotServed("GetDailySeasonalIndex");
		}

		public GetWeeklySeasonalIndexResponse GetWeeklySeasonalIndex(GetWeeklySeasonalIndexRequest request)
		{
			throw NotServed("GetWeeklySeasonalIndex");
		}

		public GetMonthlySeasonalIndexResponse GetMonthlySeasonalIndex(GetMonthlySeasonalIndexRequest request)
		{
			throw NotServed("GetMonthlySeasonalIndex");
		}

		public GetDailyWilliamsSeasonalResponse GetDailyWilliamsSeasonal(GetDailyWilliamsSeasonalRequest request)
		{
			throw NotServed("GetDailyWilliamsSeasonal");
		}

		public GetWeeklyWilliamsSeasonalResponse GetWeeklyWilliamsSeasonal(GetWeeklyWilliamsSeasonalRequest request)
		{
			throw NotServed("GetWeeklyWilliamsSeasonal");
		}

		public GetMonthlyWilliamsSeasonalResponse GetMonthlyWilliamsSeasonal(GetMonthlyWilliamsSeasonalRequest request)
		{
			throw NotServed("GetMonthlyWilliamsSeasonal");
		}

		public GetIntelliscanResponse GetIntelliscan(GetIntelliscanRequest request)
		{
			throw NotServed("GetIntelliscan");
		}

		public GetCOTDataResponse GetCOTData(GetCOTDataRequest request)
		{
			throw NotServed("GetCOTData");
		}

		public GetSymbolErrorMessageResponse GetSymbolErrorMessage(GetSymbolErrorMessageRequest request)
		{
			throw NotServed("GetSymbolErrorMessage");
		}

		public GetContinuousContractTransitionDatesResponse GetContinuousContractTransitionDates(GetContinuousContractTransitionDatesRequest request)
		{
			throw NotServed("GetContinuousContractTransitionDates");
		}
	}
}
