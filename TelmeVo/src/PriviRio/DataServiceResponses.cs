/*
 * Response messages of the IDataService operations, in the form svcutil generates (wrapped, the result
 * named <operation>Result); a result is declared where a caller reads it. Each derives from
 * DataServiceClient.ResponseWithHeaders, which collects the reply headers the client reads.
 */
#pragma warning disable 1591

namespace TelmeVo.PriviRio
{
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="IsLicenseValidResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class IsLicenseValidResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public bool IsLicenseValidResult;

		public IsLicenseValidResponse()
		{
		}

		public IsLicenseValidResponse(bool IsLicenseValidResult)
		{
			this.IsLicenseValidResult = IsLicenseValidResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="ValidateMobileLicenseResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class ValidateMobileLicenseResponse : DataServiceClient.ResponseWithHeaders
	{
		public ValidateMobileLicenseResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetBarsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetBarsResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetBarsResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetPBarsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetPBarsResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public System.Collections.Generic.List<PBarData> GetPBarsResult;

		public GetPBarsResponse()
		{
		}

		public GetPBarsResponse(System.Collections.Generic.List<PBarData> GetPBarsResult)
		{
			this.GetPBarsResult = GetPBarsResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetEdgeTimeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetEdgeTimeResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public EdgeTimeDTO GetEdgeTimeResult;

		public GetEdgeTimeResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetPendingTasksResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetPendingTasksResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public System.Collections.Generic.List<TaskDTO> GetPendingTasksResult;

		public GetPendingTasksResponse()
		{
		}

		public GetPendingTasksResponse(System.Collections.Generic.List<TaskDTO> GetPendingTasksResult)
		{
			this.GetPendingTasksResult = GetPendingTasksResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetExchangesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetExchangesResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public System.Collections.Generic.List<ExchangeDTO> GetExchangesResult;

		public GetExchangesResponse()
		{
		}

		public GetExchangesResponse(System.Collections.Generic.List<ExchangeDTO> GetExchangesResult)
		{
			this.GetExchangesResult = GetExchangesResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetExchangeSchedulesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetExchangeSchedulesResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public System.Collections.Generic.List<ExchangeScheduleDTO> GetExchangeSchedulesResult;

		public GetExchangeSchedulesResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetExchangeHolidaysResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetExchangeHolidaysResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetExchangeHolidaysResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetCurrencyExchangesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetCurrencyExchangesResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetCurrencyExchangesResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetCurrencyExchangeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetCurrencyExchangeResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetCurrencyExchangeResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetProvidersResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetProvidersResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public System.Collections.Generic.List<ProviderDTO> GetProvidersResult;

		public GetProvidersResponse()
		{
		}

		public GetProvidersResponse(System.Collections.Generic.List<ProviderDTO> GetProvidersResult)
		{
			this.GetProvidersResult = GetProvidersResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetSymbolsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetSymbolsResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public System.Collections.Generic.List<SymbolData> GetSymbolsResult;

		public GetSymbolsResponse()
		{
		}

		public GetSymbolsResponse(System.Collections.Generic.List<SymbolData> GetSymbolsResult)
		{
			this.GetSymbolsResult = GetSymbolsResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetIntermarketsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetIntermarketsResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public System.Collections.Generic.List<IntermarketDTO> GetIntermarketsResult;

		public GetIntermarketsResponse()
		{
		}

		public GetIntermarketsResponse(System.Collections.Generic.List<IntermarketDTO> GetIntermarketsResult)
		{
			this.GetIntermarketsResult = GetIntermarketsResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="CheckProductVersionResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class CheckProductVersionResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public ProductVersionData CheckProductVersionResult;

		public CheckProductVersionResponse()
		{
		}

		public CheckProductVersionResponse(ProductVersionData CheckProductVersionResult)
		{
			this.CheckProductVersionResult = CheckProductVersionResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="UploadUserDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class UploadUserDataResponse : DataServiceClient.ResponseWithHeaders
	{
		public UploadUserDataResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetUserDataListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetUserDataListResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetUserDataListResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetUserDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetUserDataResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetUserDataResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="RemoveUserDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class RemoveUserDataResponse : DataServiceClient.ResponseWithHeaders
	{
		public RemoveUserDataResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="SaveIntelliscanResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class SaveIntelliscanResponse : DataServiceClient.ResponseWithHeaders
	{
		public SaveIntelliscanResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetIntelliscanListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetIntelliscanListResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetIntelliscanListResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="DeleteIntelliscanResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class DeleteIntelliscanResponse : DataServiceClient.ResponseWithHeaders
	{
		public DeleteIntelliscanResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetLatestClosePriceResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetLatestClosePriceResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetLatestClosePriceResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetDailySeasonalIndexResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetDailySeasonalIndexResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetDailySeasonalIndexResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetWeeklySeasonalIndexResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetWeeklySeasonalIndexResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetWeeklySeasonalIndexResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetMonthlySeasonalIndexResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetMonthlySeasonalIndexResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetMonthlySeasonalIndexResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetDailyWilliamsSeasonalResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetDailyWilliamsSeasonalResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetDailyWilliamsSeasonalResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetWeeklyWilliamsSeasonalResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetWeeklyWilliamsSeasonalResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetWeeklyWilliamsSeasonalResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetMonthlyWilliamsSeasonalResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetMonthlyWilliamsSeasonalResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetMonthlyWilliamsSeasonalResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetIntelliscanResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetIntelliscanResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetIntelliscanResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetCOTDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetCOTDataResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetCOTDataResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetSymbolErrorMessageResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetSymbolErrorMessageResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetSymbolErrorMessageResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetClientDevicesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetClientDevicesResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetClientDevicesResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetClientExpandedWithDeviceDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetClientExpandedWithDeviceDataResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetClientExpandedWithDeviceDataResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="SaveMobileClientDeviceResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class SaveMobileClientDeviceResponse : DataServiceClient.ResponseWithHeaders
	{
		public SaveMobileClientDeviceResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="DeleteClientDeviceResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class DeleteClientDeviceResponse : DataServiceClient.ResponseWithHeaders
	{
		public DeleteClientDeviceResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="ValidateClientDeviceResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class ValidateClientDeviceResponse : DataServiceClient.ResponseWithHeaders
	{
		public ValidateClientDeviceResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetContinuousContractTransitionDatesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetContinuousContractTransitionDatesResponse : DataServiceClient.ResponseWithHeaders
	{
		public GetContinuousContractTransitionDatesResponse()
		{
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetAllContinuousContractTransitionDatesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
	public class GetAllContinuousContractTransitionDatesResponse : DataServiceClient.ResponseWithHeaders
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
		public System.Collections.Generic.List<ContinuousContractTransitionDatesDTO> GetAllContinuousContractTransitionDatesResult;

		public GetAllContinuousContractTransitionDatesResponse()
		{
		}

		public GetAllContinuousContractTransitionDatesResponse(System.Collections.Generic.List<ContinuousContractTransitionDatesDTO> GetAllContinuousContractTransitionDatesResult)
		{
			this.GetAllContinuousContractTransitionDatesResult = GetAllContinuousContractTransitionDatesResult;
		}
	}
}

#pragma warning restore 1591
