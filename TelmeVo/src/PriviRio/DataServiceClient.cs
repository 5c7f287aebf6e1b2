using Utility.ComponentModel.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Utility;
using Utility.Helpers;
using Utility.Logging;

#nullable enable

namespace TelmeVo.PriviRio {
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  public class DataServiceClient : System.ServiceModel.ClientBase<IDataService>, IDataService {

    public static event EventHandler<EventArgs>? Response;
    public static event EventHandler<EventArgs>? BeforeServiceCall;
    public static event EventHandler<EventArgs>? AfterServiceCall;

    public static TResponse Invoke<TResponse>(Func<DataServiceClient,TResponse> responseFunc, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "") {
      using (var svc = CreateInstance()) {
        Exception? exception = null;
        OnBeforeServiceCall(svc);
        try {
          using (new OperationContextScope((IContextChannel)svc.InnerChannel)) {
            using (Log.StartTimer("Invoking dataservice function from: {0}", callerName)) {
              AddHeaders();
              var resp = responseFunc.Invoke(svc);
              ReadHeaders(resp);
              OnResponse(svc);
              return resp;
            }
          }
        } catch(ActionNotSupportedException e) {
          Log.Error(e, "Action not supported at {0}", svc.Endpoint.ListenUri);
          exception = e;
          throw new NotSupportedException("Action not supported", e);
        } catch (Exception e) {
          Log.Error(e, "Error calling data service at {0}", svc.Endpoint.ListenUri);
          exception = e;
          throw;
        } finally {
          OnAfterServiceCall(svc,exception);
        }
      }
    }

    private static void ReadHeaders<TRespone>(TRespone response) {
      var name = "newneuralnetavailable";
      NeuralNetUpdateAvailableDate = ReadHeader(response as ResponseWithHeaders, name);
    }

    private static string? neuralNetUpdateAvailableDate;
    public static string? NeuralNetUpdateAvailableDate {
      get => neuralNetUpdateAvailableDate;
      set {
        if(value != neuralNetUpdateAvailableDate) {
          neuralNetUpdateAvailableDate = value;
          NeuralNetUpdateAvailableDateChanged?.Invoke(typeof(DataServiceClient), EventArgs.Empty);
        }
      }
    }

    public static event EventHandler<EventArgs>? NeuralNetUpdateAvailableDateChanged;

    private static string? ReadHeader(ResponseWithHeaders? response, string name) {
      var incomingHeaders = System.ServiceModel.OperationContext.Current.IncomingMessageHeaders;
      // Mono's WCF client leaves the reply's headers unset, so there is no header to read there.
      if(incomingHeaders == null || incomingHeaders.FindHeader(name, "") < 0) {
        return null;
      }
      var value = incomingHeaders.GetHeader<string>(name, "");
      if(response != null) {
        if(value != null) {
            response.AddHeader(name, value);
        }
      }
      return value;
    }

          private static void AddHeaders() {
              AddHeader("todsclient", Reflection.AssemblyProduct);
              AddHeader("todsclientversion", Reflection.GetApplicationVersion());
              AddHeader("osinfo", Environment.OSVersion.ToString());
              var systemInfo = GetSystemInfo();
              if (systemInfo != null) {
                  AddHeader("systemmake", systemInfo.Item1);
                  AddHeader("systemmodel", systemInfo.Item2);
              }
              AddHeader("deviceid", DeviceId);
              AddHeader("lkey", LicenseKey);
              AddHeader("ldeviceid", LicenseDeviceId);
          }

          public static string? DeviceId { get; set; }
    public static string? LicenseKey { get; set; }
    public static string? LicenseDeviceId { get; set; }

    static Tuple<string, string>? systemInfo;
    private static Tuple<string,string>? GetSystemInfo() {
      if(systemInfo != null) {
        return systemInfo;
      }
      try {
        using (var searcher = new System.Management.ManagementObjectSearcher
            (new System.Management.SelectQuery("Select * from Win32_ComputerSystem")))
                {
            foreach (System.Management.ManagementBaseObject share in searcher.Get())
                    {
              var model  = share.GetPropertyValue("Model").ToString();
              systemInfo = new Tuple<string, string>(share.GetPropertyValue("Manufacturer").ToString(),  model);
            }
        }
      } catch(Exception ex) {
        Log.Error(ex, "Failed to get system model and manufacturer");
        systemInfo = new Tuple<string, string>("", "");
      }
      return systemInfo;
    }

    private static void AddHeader(string name, string? value)
    {
        var myHeader = new MessageHeader<string?>(value).GetUntypedHeader(name, "");
        OperationContext.Current.OutgoingMessageHeaders.Add(myHeader);
    }

          private static DataServiceClient CreateInstance() {
              var svc = new DataServiceClient();
              var endpoint = CommandLine.GetParam("endpoint");
              var timeout = CommandLine.GetParam("servicetimeout");
              if (Utility.Helpers.StringHelper.HasValue(timeout) && TimeSpan.TryParse(timeout, out var tmout)) {
                  svc.Endpoint.Binding.ReceiveTimeout = tmout;
                  svc.Endpoint.Binding.OpenTimeout = tmout;
                  svc.Endpoint.Binding.SendTimeout = tmout;
              }
              if (StringHelper.HasValue(endpoint)) {
                  svc.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpoint);
              }
              return svc;
          }

    public static string GetHost() {
      try {
        using (var svc = CreateInstance()) {
          return svc.Endpoint.Address.Uri.Host;
        }
      } catch (Exception) {
        return string.Empty;
      }
    }

    public static string GetAuthority() {
      try {
        using (var svc = CreateInstance()) {
          return svc.Endpoint.Address.Uri.Authority;
        }
      } catch (Exception) {
        return string.Empty;
      }
    }
    private static void OnBeforeServiceCall(DataServiceClient service) {
      BeforeServiceCall?.Invoke(service, EventArgs.Empty);
    }

    private static void OnAfterServiceCall(DataServiceClient service, Exception? ex) {
      AfterServiceCall?.Invoke(service, ex == null ? EventArgs.Empty : new System.IO.ErrorEventArgs(ex));
    }

    private static void OnResponse(DataServiceClient service) {
      Response?.Invoke(service, EventArgs.Empty);
    }

    public DataServiceClient() {
    }

    public DataServiceClient(string endpointConfigurationName) :
        base(endpointConfigurationName) {
    }

    public DataServiceClient(string endpointConfigurationName, string remoteAddress) :
        base(endpointConfigurationName, remoteAddress) {
    }

    public DataServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
        base(endpointConfigurationName, remoteAddress) {
    }

    public DataServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
        base(binding, remoteAddress) {
    }

    public PriviRio.IsLicenseValidResponse IsLicenseValid(PriviRio.IsLicenseValidRequest request) {
        return base.Channel.IsLicenseValid( request);
    }
    
    public PriviRio.ValidateMobileLicenseResponse ValidateMobileLicense(PriviRio.ValidateMobileLicenseRequest request) {
        return base.Channel.ValidateMobileLicense( request);
    }
    
    public PriviRio.GetBarsResponse GetBars(PriviRio.GetBarsRequest request) {
        return base.Channel.GetBars( request);
    }
    
    public PriviRio.GetPBarsResponse GetPBars(PriviRio.GetPBarsRequest request) {
        return base.Channel.GetPBars( request);
    }
    
    public PriviRio.GetEdgeTimeResponse GetEdgeTime(PriviRio.GetEdgeTimeRequest request) {
        return base.Channel.GetEdgeTime( request);
    }
    
    public PriviRio.GetPendingTasksResponse GetPendingTasks(PriviRio.GetPendingTasksRequest request) {
        return base.Channel.GetPendingTasks( request);
    }
    
    public PriviRio.GetExchangesResponse GetExchanges(PriviRio.GetExchangesRequest request) {
        return base.Channel.GetExchanges( request);
    }
    
    public PriviRio.GetExchangeSchedulesResponse GetExchangeSchedules(PriviRio.GetExchangeSchedulesRequest request) {
        return base.Channel.GetExchangeSchedules( request);
    }
    
    public PriviRio.GetExchangeHolidaysResponse GetExchangeHolidays(PriviRio.GetExchangeHolidaysRequest request) {
        return base.Channel.GetExchangeHolidays( request);
    }
    
    public PriviRio.GetCurrencyExchangesResponse GetCurrencyExchanges(PriviRio.GetCurrencyExchangesRequest request) {
        return base.Channel.GetCurrencyExchanges( request);
    }
    
    public PriviRio.GetCurrencyExchangeResponse GetCurrencyExchange(PriviRio.GetCurrencyExchangeRequest request) {
        return base.Channel.GetCurrencyExchange( request);
    }
    
    public PriviRio.GetProvidersResponse GetProviders(PriviRio.GetProvidersRequest request) {
        return base.Channel.GetProviders( request);
    }
    
    public PriviRio.GetSymbolsResponse GetSymbols(PriviRio.GetSymbolsRequest request) {
        return base.Channel.GetSymbols( request);
    }
    
    public PriviRio.GetIntermarketsResponse GetIntermarkets(PriviRio.GetIntermarketsRequest request) {
        return base.Channel.GetIntermarkets( request);
    }
    
    public PriviRio.CheckProductVersionResponse CheckProductVersion(PriviRio.CheckProductVersionRequest request) {
        return base.Channel.CheckProductVersion( request);
    }
    
    public PriviRio.UploadUserDataResponse UploadUserData(PriviRio.UploadUserDataRequest request) {
        return base.Channel.UploadUserData( request);
    }
    
    public PriviRio.GetUserDataListResponse GetUserDataList(PriviRio.GetUserDataListRequest request) {
        return base.Channel.GetUserDataList( request);
    }
    
    public PriviRio.GetUserDataResponse GetUserData(PriviRio.GetUserDataRequest request) {
        return base.Channel.GetUserData( request);
    }
    
    public PriviRio.RemoveUserDataResponse RemoveUserData(PriviRio.RemoveUserDataRequest request) {
        return base.Channel.RemoveUserData( request);
    }
    
    public PriviRio.SaveIntelliscanResponse SaveIntelliscan(PriviRio.SaveIntelliscanRequest request) {
        return base.Channel.SaveIntelliscan( request);
    }
    
    public PriviRio.GetIntelliscanListResponse GetIntelliscanList(PriviRio.GetIntelliscanListRequest request) {
        return base.Channel.GetIntelliscanList( request);
    }
    
    public PriviRio.DeleteIntelliscanResponse DeleteIntelliscan(PriviRio.DeleteIntelliscanRequest request) {
        return base.Channel.DeleteIntelliscan( request);
    }
    
    public PriviRio.GetLatestClosePriceResponse GetLatestClosePrice(PriviRio.GetLatestClosePriceRequest request) {
        return base.Channel.GetLatestClosePrice( request);
    }
    
    public PriviRio.GetDailySeasonalIndexResponse GetDailySeasonalIndex(PriviRio.GetDailySeasonalIndexRequest request) {
        return base.Channel.GetDailySeasonalIndex( request);
    }
    
    public PriviRio.GetWeeklySeasonalIndexResponse GetWeeklySeasonalIndex(PriviRio.GetWeeklySeasonalIndexRequest request) {
        return base.Channel.GetWeeklySeasonalIndex( request);
    }
    
    public PriviRio.GetMonthlySeasonalIndexResponse GetMonthlySeasonalIndex(PriviRio.GetMonthlySeasonalIndexRequest request) {
        return base.Channel.GetMonthlySeasonalIndex( request);
    }
    
    public PriviRio.GetDailyWilliamsSeasonalResponse GetDailyWilliamsSeasonal(PriviRio.GetDailyWilliamsSeasonalRequest request) {
        return base.Channel.GetDailyWilliamsSeasonal( request);
    }
    
    public PriviRio.GetWeeklyWilliamsSeasonalResponse GetWeeklyWilliamsSeasonal(PriviRio.GetWeeklyWilliamsSeasonalRequest request) {
        return base.Channel.GetWeeklyWilliamsSeasonal( request);
    }
    
    public PriviRio.GetMonthlyWilliamsSeasonalResponse GetMonthlyWilliamsSeasonal(PriviRio.GetMonthlyWilliamsSeasonalRequest request) {
        return base.Channel.GetMonthlyWilliamsSeasonal( request);
    }
    
    public PriviRio.GetIntelliscanResponse GetIntelliscan(PriviRio.GetIntelliscanRequest request) {
        return base.Channel.GetIntelliscan( request);
    }
    
    public PriviRio.GetCOTDataResponse GetCOTData(PriviRio.GetCOTDataRequest request) {
        return base.Channel.GetCOTData( request);
    }
    
    public PriviRio.GetSymbolErrorMessageResponse GetSymbolErrorMessage(PriviRio.GetSymbolErrorMessageRequest request) {
        return base.Channel.GetSymbolErrorMessage( request);
    }
    
    public PriviRio.GetClientDevicesResponse GetClientDevices(PriviRio.GetClientDevicesRequest request) {
        return base.Channel.GetClientDevices( request);
    }
    
    public PriviRio.GetClientExpandedWithDeviceDataResponse GetClientExpandedWithDeviceData(PriviRio.GetClientExpandedWithDeviceDataRequest request) {
        return base.Channel.GetClientExpandedWithDeviceData( request);
    }
    
    public PriviRio.SaveMobileClientDeviceResponse SaveMobileClientDevice(PriviRio.SaveMobileClientDeviceRequest request) {
        return base.Channel.SaveMobileClientDevice( request);
    }
    
    public PriviRio.DeleteClientDeviceResponse DeleteClientDevice(PriviRio.DeleteClientDeviceRequest request) {
        return base.Channel.DeleteClientDevice( request);
    }
    
    public PriviRio.ValidateClientDeviceResponse ValidateClientDevice(PriviRio.ValidateClientDeviceRequest request) {
        return base.Channel.ValidateClientDevice( request);
    }

    public PriviRio.GetContinuousContractTransitionDatesResponse GetContinuousContractTransitionDates(PriviRio.GetContinuousContractTransitionDatesRequest request) {
        return base.Channel.GetContinuousContractTransitionDates(request);
    }
    
    public PriviRio.GetAllContinuousContractTransitionDatesResponse GetAllContinuousContractTransitionDates(PriviRio.GetAllContinuousContractTransitionDatesRequest request) {
        return base.Channel.GetAllContinuousContractTransitionDates(request);
    }

    [System.ServiceModel.MessageContractAttribute()]
    public class ResponseWithHeaders {
        public ResponseWithHeaders() {
            Headers = new Dictionary<string, string>();
        }
        public Dictionary<string, string> Headers { get; internal set; }

        internal void AddHeader(string name, string value) {
            Headers[name] = value;
        }
    }
  }
}
