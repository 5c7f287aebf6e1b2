using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

#pragma warning disable 1591

namespace TelmeVo.PriviRio {
    [MessageContract(WrapperName="UploadUserData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class UploadUserDataRequest {
        
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string clientId;
        
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string password;
        
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public TelmeVo.PriviRio.UserDataTypes dataType;
        
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public string name;
        
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=4)]
        public string xmlData;
        
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=5)]
        public int dataItemCount;
        
        public UploadUserDataRequest() {
        }
        
        public UploadUserDataRequest(string clientId, string password, TelmeVo.PriviRio.UserDataTypes dataType, string name, string xmlData, int dataItemCount) {
            this.clientId = clientId;
            this.password = password;
            this.dataType = dataType;
            this.name = name;
            this.xmlData = xmlData;
            this.dataItemCount = dataItemCount;
        }
    }
}
