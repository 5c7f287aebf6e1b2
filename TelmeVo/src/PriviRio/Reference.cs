using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TelmeVo.PriviRio
{
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ContractTypes", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common")]
    public enum ContractTypes : int
    {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        Equity = 1,
        
        [EnumMemberAttribute()]
        Forex = 2,
        
        [EnumMemberAttribute()]
        FutureCash = 3,
        
        [EnumMemberAttribute()]
        FutureContract = 4,
        
        [EnumMemberAttribute()]
        FutureContinuous = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataProviders", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common" +
        "")]
    public enum DataProviders : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CRBrt = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GENESISeod = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GENESISrt = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CRBeod = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mock = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BraleDexDS = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProphetXDS = 20,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataServiceFaultType", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Fau" +
        "lts")]
    public enum DataServiceFaultType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidClientLicense = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidArgument = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataSubscriptionIsNotActive = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.FlagsAttribute]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataServiceTypes", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common" +
        "")]
    public enum DataServiceTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EoD = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Intraday = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Events = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.FlagsAttribute]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeviceLicenseFlags", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common" +
        "")]
    public enum DeviceLicenseFlags : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValidUserNamePW = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValidMobileLicense = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FutureLicenseType1 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FutureLicenseType2 = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FutureLicenseType3 = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeviceIDAccepted = 32,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeviceIDRejected = 64,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GridFilterOperator", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.I" +
        "nterfaces")]
    public enum GridFilterOperator : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Equals = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotEquals = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LessThan = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LessThanOrEqualTo = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GreaterThan = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GreaterThanOrEqualTo = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Contains = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartsWith = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EndsWith = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Top = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bottom = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TopPercentile = 11,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BottomPercentile = 12
    }
}
