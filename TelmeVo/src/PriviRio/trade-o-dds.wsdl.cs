#pragma warning disable 1591

namespace TelmeVo.PriviRio {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDailyWilliamsSeasonal", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetDailyWilliamsSeasonalRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string clientId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int symbolId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int lookbackYears;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public System.DateTime start;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public System.DateTime end;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public System.Collections.Generic.List<System.DateTime> futureDates;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int lookBack;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public bool useDetrend;
        
        public GetDailyWilliamsSeasonalRequest() {
        }
        
        public GetDailyWilliamsSeasonalRequest(string clientId, string password, int symbolId, int lookbackYears, System.DateTime start, System.DateTime end, System.Collections.Generic.List<System.DateTime> futureDates, int lookBack, bool useDetrend) {
            this.clientId = clientId;
            this.password = password;
            this.symbolId = symbolId;
            this.lookbackYears = lookbackYears;
            this.start = start;
            this.end = end;
            this.futureDates = futureDates;
            this.lookBack = lookBack;
            this.useDetrend = useDetrend;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetWeeklyWilliamsSeasonal", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetWeeklyWilliamsSeasonalRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string clientId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int symbolId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int lookbackYears;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public System.DateTime start;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public System.DateTime end;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public System.Collections.Generic.List<System.DateTime> futureDates;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int lookBack;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public bool useDetrend;
        
        public GetWeeklyWilliamsSeasonalRequest() {
        }
        
        public GetWeeklyWilliamsSeasonalRequest(string clientId, string password, int symbolId, int lookbackYears, System.DateTime start, System.DateTime end, System.Collections.Generic.List<System.DateTime> futureDates, int lookBack, bool useDetrend) {
            this.clientId = clientId;
            this.password = password;
            this.symbolId = symbolId;
            this.lookbackYears = lookbackYears;
            this.start = start;
            this.end = end;
            this.futureDates = futureDates;
            this.lookBack = lookBack;
            this.useDetrend = useDetrend;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMonthlyWilliamsSeasonal", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetMonthlyWilliamsSeasonalRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string clientId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int symbolId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int lookbackYears;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public System.DateTime start;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public System.DateTime end;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public System.Collections.Generic.List<System.DateTime> futureDates;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int lookBack;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public bool useDetrend;
        
        public GetMonthlyWilliamsSeasonalRequest() {
        }
        
        public GetMonthlyWilliamsSeasonalRequest(string clientId, string password, int symbolId, int lookbackYears, System.DateTime start, System.DateTime end, System.Collections.Generic.List<System.DateTime> futureDates, int lookBack, bool useDetrend) {
            this.clientId = clientId;
            this.password = password;
            this.symbolId = symbolId;
            this.lookbackYears = lookbackYears;
            this.start = start;
            this.end = end;
            this.futureDates = futureDates;
            this.lookBack = lookBack;
            this.useDetrend = useDetrend;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetIntelliscan", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetIntelliscanRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public string clientId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public System.Collections.Generic.List<int> symbols;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public Shared.BarDuration duration;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public System.Collections.Generic.List<IndicatorData> indicators;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public System.Collections.Generic.List<IndicatorData> childIndicators;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 6)]
        public System.Collections.Generic.List<GridFilterItem> gridFilters;

        public GetIntelliscanRequest() {
        }

        public GetIntelliscanRequest(string clientId, string password, System.Collections.Generic.List<int> symbols, Shared.BarDuration duration, System.Collections.Generic.List<IndicatorData> indicators, System.Collections.Generic.List<IndicatorData> childIndicators, System.Collections.Generic.List<GridFilterItem> gridFilters) {
            this.clientId = clientId;
            this.password = password;
            this.symbols = symbols;
            this.duration = duration;
            this.indicators = indicators;
            this.childIndicators = childIndicators;
            this.gridFilters = gridFilters;
        }
    }
}

#pragma warning restore 1591
