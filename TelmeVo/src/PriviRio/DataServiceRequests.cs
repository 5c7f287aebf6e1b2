/*
 * Request messages of the IDataService operations that had none, in the form svcutil generates (wrapped, in
 * the tempuri namespace); each carries the client id and password, plus the fields its callers set.
 */
#pragma warning disable 1591

namespace TelmeVo.PriviRio
{
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="IsLicenseValid", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class IsLicenseValidRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public IsLicenseValidRequest()
		{
		}

		public IsLicenseValidRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="ValidateMobileLicense", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class ValidateMobileLicenseRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public ValidateMobileLicenseRequest()
		{
		}

		public ValidateMobileLicenseRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetBars", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetBarsRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
		public System.Collections.Generic.List<int> symbols;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
		public Shared.BarDuration duration;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
		public System.DateTime start;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
		public System.DateTime end;

		public GetBarsRequest()
		{
		}

		public GetBarsRequest(string clientId, string password, System.Collections.Generic.List<int> symbols, Shared.BarDuration duration, System.DateTime start, System.DateTime end)
		{
			this.clientId = clientId;
			this.password = password;
			this.symbols = symbols;
			this.duration = duration;
			this.start = start;
			this.end = end;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetPBars", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetPBarsRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
		public System.Collections.Generic.List<int> symbols;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
		public Shared.BarDuration duration;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
		public System.DateTime start;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
		public System.DateTime end;

		public GetPBarsRequest()
		{
		}

		public GetPBarsRequest(string clientId, string password, System.Collections.Generic.List<int> symbols, Shared.BarDuration duration, System.DateTime start, System.DateTime end)
		{
			this.clientId = clientId;
			this.password = password;
			this.symbols = symbols;
			this.duration = duration;
			this.start = start;
			this.end = end;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetEdgeTime", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetEdgeTimeRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
		public int symbolId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
		public Shared.BarDuration duration;

		public GetEdgeTimeRequest()
		{
		}

		public GetEdgeTimeRequest(string clientId, string password, int symbolId, Shared.BarDuration duration)
		{
			this.clientId = clientId;
			this.password = password;
			this.symbolId = symbolId;
			this.duration = duration;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetPendingTasks", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetPendingTasksRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
		public TaskTypes taskTypeId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
		public TaskDTO lastRanTask;

		public GetPendingTasksRequest()
		{
		}

		public GetPendingTasksRequest(string clientId, string password, TaskTypes taskTypeId, TaskDTO lastRanTask)
		{
			this.clientId = clientId;
			this.password = password;
			this.taskTypeId = taskTypeId;
			this.lastRanTask = lastRanTask;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetExchanges", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetExchangesRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetExchangesRequest()
		{
		}

		public GetExchangesRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetExchangeSchedules", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetExchangeSchedulesRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetExchangeSchedulesRequest()
		{
		}

		public GetExchangeSchedulesRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetExchangeHolidays", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetExchangeHolidaysRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetExchangeHolidaysRequest()
		{
		}

		public GetExchangeHolidaysRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetCurrencyExchanges", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetCurrencyExchangesRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetCurrencyExchangesRequest()
		{
		}

		public GetCurrencyExchangesRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetCurrencyExchange", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetCurrencyExchangeRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetCurrencyExchangeRequest()
		{
		}

		public GetCurrencyExchangeRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetProviders", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetProvidersRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetProvidersRequest()
		{
		}

		public GetProvidersRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetSymbols", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetSymbolsRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
		public int exchangeId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
		public DataProviders providerId;

		public GetSymbolsRequest()
		{
		}

		public GetSymbolsRequest(string clientId, string password, int exchangeId, DataProviders providerId)
		{
			this.clientId = clientId;
			this.password = password;
			this.exchangeId = exchangeId;
			this.providerId = providerId;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetIntermarkets", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetIntermarketsRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
		public long marketId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
		public Shared.BarDuration duration;

		public GetIntermarketsRequest()
		{
		}

		public GetIntermarketsRequest(string clientId, string password, long marketId, Shared.BarDuration duration)
		{
			this.clientId = clientId;
			this.password = password;
			this.marketId = marketId;
			this.duration = duration;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="CheckProductVersion", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class CheckProductVersionRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
		public string productName;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
		public string productVersion;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
		public string stage;

		public CheckProductVersionRequest()
		{
		}

		public CheckProductVersionRequest(string clientId, string password, string productName, string productVersion, string stage)
		{
			this.clientId = clientId;
			this.password = password;
			this.productName = productName;
			this.productVersion = productVersion;
			this.stage = stage;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetUserDataList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetUserDataListRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetUserDataListRequest()
		{
		}

		public GetUserDataListRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetUserData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetUserDataRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetUserDataRequest()
		{
		}

		public GetUserDataRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="RemoveUserData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class RemoveUserDataRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public RemoveUserDataRequest()
		{
		}

		public RemoveUserDataRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="SaveIntelliscan", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class SaveIntelliscanRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public SaveIntelliscanRequest()
		{
		}

		public SaveIntelliscanRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetIntelliscanList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetIntelliscanListRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetIntelliscanListRequest()
		{
		}

		public GetIntelliscanListRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="DeleteIntelliscan", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class DeleteIntelliscanRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public DeleteIntelliscanRequest()
		{
		}

		public DeleteIntelliscanRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetLatestClosePrice", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetLatestClosePriceRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetLatestClosePriceRequest()
		{
		}

		public GetLatestClosePriceRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetDailySeasonalIndex", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetDailySeasonalIndexRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetDailySeasonalIndexRequest()
		{
		}

		public GetDailySeasonalIndexRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetWeeklySeasonalIndex", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetWeeklySeasonalIndexRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetWeeklySeasonalIndexRequest()
		{
		}

		public GetWeeklySeasonalIndexRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetMonthlySeasonalIndex", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetMonthlySeasonalIndexRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetMonthlySeasonalIndexRequest()
		{
		}

		public GetMonthlySeasonalIndexRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetCOTData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetCOTDataRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetCOTDataRequest()
		{
		}

		public GetCOTDataRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetSymbolErrorMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetSymbolErrorMessageRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetSymbolErrorMessageRequest()
		{
		}

		public GetSymbolErrorMessageRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetClientDevices", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetClientDevicesRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetClientDevicesRequest()
		{
		}

		public GetClientDevicesRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetClientExpandedWithDeviceData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetClientExpandedWithDeviceDataRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetClientExpandedWithDeviceDataRequest()
		{
		}

		public GetClientExpandedWithDeviceDataRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="SaveMobileClientDevice", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class SaveMobileClientDeviceRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public SaveMobileClientDeviceRequest()
		{
		}

		public SaveMobileClientDeviceRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="DeleteClientDevice", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class DeleteClientDeviceRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public DeleteClientDeviceRequest()
		{
		}

		public DeleteClientDeviceRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="ValidateClientDevice", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class ValidateClientDeviceRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public ValidateClientDeviceRequest()
		{
		}

		public ValidateClientDeviceRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetContinuousContractTransitionDates", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetContinuousContractTransitionDatesRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetContinuousContractTransitionDatesRequest()
		{
		}

		public GetContinuousContractTransitionDatesRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetAllContinuousContractTransitionDates", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetAllContinuousContractTransitionDatesRequest
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public string clientId;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
		public string password;

		public GetAllContinuousContractTransitionDatesRequest()
		{
		}

		public GetAllContinuousContractTransitionDatesRequest(string clientId, string password)
		{
			this.clientId = clientId;
			this.password = password;
		}
	}
}

#pragma warning restore 1591
