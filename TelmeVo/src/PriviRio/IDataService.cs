#pragma warning disable 1591

namespace TelmeVo.PriviRio {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TaskTypes", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common")]
    public enum TaskTypes : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SymbolSplit = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProviderSplitQuery = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArtifactUpdate = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BarDataDelete = 4,
    }



    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PriviRio.IDataService")]
    public interface IDataService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/IsLicenseValid", ReplyAction="http://tempuri.org/IDataService/IsLicenseValidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/IsLicenseValidDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        IsLicenseValidResponse IsLicenseValid(IsLicenseValidRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/ValidateMobileLicense", ReplyAction="http://tempuri.org/IDataService/ValidateMobileLicenseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/ValidateMobileLicenseDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        ValidateMobileLicenseResponse ValidateMobileLicense(ValidateMobileLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetBars", ReplyAction="http://tempuri.org/IDataService/GetBarsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetBarsDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetBarsResponse GetBars(GetBarsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetPBars", ReplyAction="http://tempuri.org/IDataService/GetPBarsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetPBarsDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetPBarsResponse GetPBars(GetPBarsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetEdgeTime", ReplyAction="http://tempuri.org/IDataService/GetEdgeTimeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetEdgeTimeDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetEdgeTimeResponse GetEdgeTime(GetEdgeTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetPendingTasks", ReplyAction="http://tempuri.org/IDataService/GetPendingTasksResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetPendingTasksDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetPendingTasksResponse GetPendingTasks(GetPendingTasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetExchanges", ReplyAction="http://tempuri.org/IDataService/GetExchangesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetExchangesDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetExchangesResponse GetExchanges(GetExchangesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetExchangeSchedules", ReplyAction="http://tempuri.org/IDataService/GetExchangeSchedulesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetExchangeSchedulesDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetExchangeSchedulesResponse GetExchangeSchedules(GetExchangeSchedulesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetExchangeHolidays", ReplyAction="http://tempuri.org/IDataService/GetExchangeHolidaysResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetExchangeHolidaysDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetExchangeHolidaysResponse GetExchangeHolidays(GetExchangeHolidaysRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetCurrencyExchanges", ReplyAction="http://tempuri.org/IDataService/GetCurrencyExchangesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetCurrencyExchangesDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetCurrencyExchangesResponse GetCurrencyExchanges(GetCurrencyExchangesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetCurrencyExchange", ReplyAction="http://tempuri.org/IDataService/GetCurrencyExchangeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetCurrencyExchangeDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetCurrencyExchangeResponse GetCurrencyExchange(GetCurrencyExchangeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetProviders", ReplyAction="http://tempuri.org/IDataService/GetProvidersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetProvidersDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetProvidersResponse GetProviders(GetProvidersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetSymbols", ReplyAction="http://tempuri.org/IDataService/GetSymbolsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetSymbolsDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetSymbolsResponse GetSymbols(GetSymbolsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetIntermarkets", ReplyAction="http://tempuri.org/IDataService/GetIntermarketsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetIntermarketsDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetIntermarketsResponse GetIntermarkets(GetIntermarketsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/CheckProductVersion", ReplyAction="http://tempuri.org/IDataService/CheckProductVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/CheckProductVersionDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        CheckProductVersionResponse CheckProductVersion(CheckProductVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/UploadUserData", ReplyAction="http://tempuri.org/IDataService/UploadUserDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/UploadUserDataDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        UploadUserDataResponse UploadUserData(UploadUserDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetUserDataList", ReplyAction="http://tempuri.org/IDataService/GetUserDataListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetUserDataListDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetUserDataListResponse GetUserDataList(GetUserDataListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetUserData", ReplyAction="http://tempuri.org/IDataService/GetUserDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetUserDataDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetUserDataResponse GetUserData(GetUserDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/RemoveUserData", ReplyAction="http://tempuri.org/IDataService/RemoveUserDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/RemoveUserDataDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        RemoveUserDataResponse RemoveUserData(RemoveUserDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/SaveIntelliscan", ReplyAction="http://tempuri.org/IDataService/SaveIntelliscanResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/SaveIntelliscanDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        SaveIntelliscanResponse SaveIntelliscan(SaveIntelliscanRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetIntelliscanList", ReplyAction="http://tempuri.org/IDataService/GetIntelliscanListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetIntelliscanListDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetIntelliscanListResponse GetIntelliscanList(GetIntelliscanListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/DeleteIntelliscan", ReplyAction="http://tempuri.org/IDataService/DeleteIntelliscanResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/DeleteIntelliscanDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        DeleteIntelliscanResponse DeleteIntelliscan(DeleteIntelliscanRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetLatestClosePrice", ReplyAction="http://tempuri.org/IDataService/GetLatestClosePriceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetLatestClosePriceDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetLatestClosePriceResponse GetLatestClosePrice(GetLatestClosePriceRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetDailySeasonalIndex", ReplyAction="http://tempuri.org/IDataService/GetDailySeasonalIndexResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetDailySeasonalIndexDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetDailySeasonalIndexResponse GetDailySeasonalIndex(GetDailySeasonalIndexRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetWeeklySeasonalIndex", ReplyAction="http://tempuri.org/IDataService/GetWeeklySeasonalIndexResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetWeeklySeasonalIndexDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetWeeklySeasonalIndexResponse GetWeeklySeasonalIndex(GetWeeklySeasonalIndexRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetMonthlySeasonalIndex", ReplyAction="http://tempuri.org/IDataService/GetMonthlySeasonalIndexResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetMonthlySeasonalIndexDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetMonthlySeasonalIndexResponse GetMonthlySeasonalIndex(GetMonthlySeasonalIndexRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetDailyWilliamsSeasonal", ReplyAction="http://tempuri.org/IDataService/GetDailyWilliamsSeasonalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetDailyWilliamsSeasonalDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetDailyWilliamsSeasonalResponse GetDailyWilliamsSeasonal(GetDailyWilliamsSeasonalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetWeeklyWilliamsSeasonal", ReplyAction="http://tempuri.org/IDataService/GetWeeklyWilliamsSeasonalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetWeeklyWilliamsSeasonalDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetWeeklyWilliamsSeasonalResponse GetWeeklyWilliamsSeasonal(GetWeeklyWilliamsSeasonalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetMonthlyWilliamsSeasonal", ReplyAction="http://tempuri.org/IDataService/GetMonthlyWilliamsSeasonalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetMonthlyWilliamsSeasonalDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetMonthlyWilliamsSeasonalResponse GetMonthlyWilliamsSeasonal(GetMonthlyWilliamsSeasonalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetIntelliscan", ReplyAction="http://tempuri.org/IDataService/GetIntelliscanResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetIntelliscanDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetIntelliscanResponse GetIntelliscan(GetIntelliscanRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetCOTData", ReplyAction="http://tempuri.org/IDataService/GetCOTDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetCOTDataDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetCOTDataResponse GetCOTData(GetCOTDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetSymbolErrorMessage", ReplyAction="http://tempuri.org/IDataService/GetSymbolErrorMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetSymbolErrorMessageDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetSymbolErrorMessageResponse GetSymbolErrorMessage(GetSymbolErrorMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetClientDevices", ReplyAction="http://tempuri.org/IDataService/GetClientDevicesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetClientDevicesDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetClientDevicesResponse GetClientDevices(GetClientDevicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetClientExpandedWithDeviceData", ReplyAction="http://tempuri.org/IDataService/GetClientExpandedWithDeviceDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetClientExpandedWithDeviceDataDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetClientExpandedWithDeviceDataResponse GetClientExpandedWithDeviceData(GetClientExpandedWithDeviceDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/SaveMobileClientDevice", ReplyAction="http://tempuri.org/IDataService/SaveMobileClientDeviceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/SaveMobileClientDeviceDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        SaveMobileClientDeviceResponse SaveMobileClientDevice(SaveMobileClientDeviceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/DeleteClientDevice", ReplyAction="http://tempuri.org/IDataService/DeleteClientDeviceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/DeleteClientDeviceDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        DeleteClientDeviceResponse DeleteClientDevice(DeleteClientDeviceRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/ValidateClientDevice", ReplyAction="http://tempuri.org/IDataService/ValidateClientDeviceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/ValidateClientDeviceDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        ValidateClientDeviceResponse ValidateClientDevice(ValidateClientDeviceRequest request);
    
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetContinuousContractTransitionDates", ReplyAction="http://tempuri.org/IDataService/GetContinuousContractTransitionDatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetContinuousContractTransitionDatesDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetContinuousContractTransitionDatesResponse GetContinuousContractTransitionDates(GetContinuousContractTransitionDatesRequest request);
        

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataService/GetAllContinuousContractTransitionDates", ReplyAction="http://tempuri.org/IDataService/GetAllContinuousContractTransitionDatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Common.Faults.DataServiceFault), Action="http://tempuri.org/IDataService/GetAllContinuousContractTransitionDatesDataServiceFaultFault", Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Faults")]
        GetAllContinuousContractTransitionDatesResponse GetAllContinuousContractTransitionDates(GetAllContinuousContractTransitionDatesRequest request);
    }
    
    /// <summary>
    /// Defines the type of user data.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserDataTypes", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common")]
    public enum UserDataTypes : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Portfolio = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Intelliscan = 2,
    }
}
#pragma warning restore 1591
