using System.Runtime.Serialization;
using System;

#nullable enable
namespace Common.Faults {
    using TelmeVo.PriviRio;
    
    
    /// <summary>
    /// Holds details about faults raised by the DataService service
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataServiceFault", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Fau" +
        "lts")]
    [System.SerializableAttribute()]
    public class DataServiceFault : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DataServiceFaultType FaultTypeField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DataServiceFaultType FaultType {
            get {
                return this.FaultTypeField;
            }
            set {
                if ((this.FaultTypeField.Equals(value) != true)) {
                    this.FaultTypeField = value;
                    this.RaisePropertyChanged("FaultType");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler? propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace TelmeVo.PriviRio {

    /// <summary>
    /// Holds details about a price bar
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BarData", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Int" +
        "erfaces")]
    [System.SerializableAttribute()]
    public class BarData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float ClosePriceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Shared.BarDuration DurationField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float HighPriceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KeyField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float LowPriceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float OpenInterestField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float OpenPriceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SymbolIdField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float VolumeField;
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float ClosePrice {
            get {
                return this.ClosePriceField;
            }
            set {
                if ((this.ClosePriceField.Equals(value) != true)) {
                    this.ClosePriceField = value;
                    this.RaisePropertyChanged("ClosePrice");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Shared.BarDuration Duration {
            get {
                return this.DurationField;
            }
            set {
                if ((this.DurationField.Equals(value) != true)) {
                    this.DurationField = value;
                    this.RaisePropertyChanged("Duration");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float HighPrice {
            get {
                return this.HighPriceField;
            }
            set {
                if ((this.HighPriceField.Equals(value) != true)) {
                    this.HighPriceField = value;
                    this.RaisePropertyChanged("HighPrice");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Key {
            get {
                return this.KeyField;
            }
            set {
                if ((this.KeyField.Equals(value) != true)) {
                    this.KeyField = value;
                    this.RaisePropertyChanged("Key");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float LowPrice {
            get {
                return this.LowPriceField;
            }
            set {
                if ((this.LowPriceField.Equals(value) != true)) {
                    this.LowPriceField = value;
                    this.RaisePropertyChanged("LowPrice");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float OpenInterest {
            get {
                return this.OpenInterestField;
            }
            set {
                if ((this.OpenInterestField.Equals(value) != true)) {
                    this.OpenInterestField = value;
                    this.RaisePropertyChanged("OpenInterest");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float OpenPrice {
            get {
                return this.OpenPriceField;
            }
            set {
                if ((this.OpenPriceField.Equals(value) != true)) {
                    this.OpenPriceField = value;
                    this.RaisePropertyChanged("OpenPrice");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SymbolId {
            get {
                return this.SymbolIdField;
            }
            set {
                if ((this.SymbolIdField.Equals(value) != true)) {
                    this.SymbolIdField = value;
                    this.RaisePropertyChanged("SymbolId");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float Volume {
            get {
                return this.VolumeField;
            }
            set {
                if ((this.VolumeField.Equals(value) != true)) {
                    this.VolumeField = value;
                    this.RaisePropertyChanged("Volume");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler? propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Holds details about a price bar
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PBarData", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Int" +
        "erfaces")]
    [System.SerializableAttribute()]
    public class PBarData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float ClosePriceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Shared.BarDuration DurationField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float HighPriceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KeyField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float LowPriceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float OpenInterestField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float OpenPriceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<float> PHighField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<float> PLowField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<float> PRelativeStrengthField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<float> PStrengthField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<float> PTypicalField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<float> PTypical2Field;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<float> PTypical3Field;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SymbolIdField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float VolumeField;
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float ClosePrice {
            get {
                return this.ClosePriceField;
            }
            set {
                if ((this.ClosePriceField.Equals(value) != true)) {
                    this.ClosePriceField = value;
                    this.RaisePropertyChanged("ClosePrice");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Shared.BarDuration Duration {
            get {
                return this.DurationField;
            }
            set {
                if ((this.DurationField.Equals(value) != true)) {
                    this.DurationField = value;
                    this.RaisePropertyChanged("Duration");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float HighPrice {
            get {
                return this.HighPriceField;
            }
            set {
                if ((this.HighPriceField.Equals(value) != true)) {
                    this.HighPriceField = value;
                    this.RaisePropertyChanged("HighPrice");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Key {
            get {
                return this.KeyField;
            }
            set {
                if ((this.KeyField.Equals(value) != true)) {
                    this.KeyField = value;
                    this.RaisePropertyChanged("Key");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float LowPrice {
            get {
                return this.LowPriceField;
            }
            set {
                if ((this.LowPriceField.Equals(value) != true)) {
                    this.LowPriceField = value;
                    this.RaisePropertyChanged("LowPrice");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float OpenInterest {
            get {
                return this.OpenInterestField;
            }
            set {
                if ((this.OpenInterestField.Equals(value) != true)) {
                    this.OpenInterestField = value;
                    this.RaisePropertyChanged("OpenInterest");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float OpenPrice {
            get {
                return this.OpenPriceField;
            }
            set {
                if ((this.OpenPriceField.Equals(value) != true)) {
                    this.OpenPriceField = value;
                    this.RaisePropertyChanged("OpenPrice");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> PHigh {
            get {
                return this.PHighField;
            }
            set {
                if ((this.PHighField.Equals(value) != true)) {
                    this.PHighField = value;
                    this.RaisePropertyChanged("PHigh");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> PLow {
            get {
                return this.PLowField;
            }
            set {
                if ((this.PLowField.Equals(value) != true)) {
                    this.PLowField = value;
                    this.RaisePropertyChanged("PLow");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> PRelativeStrength {
            get {
                return this.PRelativeStrengthField;
            }
            set {
                if ((this.PRelativeStrengthField.Equals(value) != true)) {
                    this.PRelativeStrengthField = value;
                    this.RaisePropertyChanged("PRelativeStrength");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> PStrength {
            get {
                return this.PStrengthField;
            }
            set {
                if ((this.PStrengthField.Equals(value) != true)) {
                    this.PStrengthField = value;
                    this.RaisePropertyChanged("PStrength");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> PTypical {
            get {
                return this.PTypicalField;
            }
            set {
                if ((this.PTypicalField.Equals(value) != true)) {
                    this.PTypicalField = value;
                    this.RaisePropertyChanged("PTypical");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> PTypical2 {
            get {
                return this.PTypical2Field;
            }
            set {
                if ((this.PTypical2Field.Equals(value) != true)) {
                    this.PTypical2Field = value;
                    this.RaisePropertyChanged("PTypical2");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> PTypical3 {
            get {
                return this.PTypical3Field;
            }
            set {
                if ((this.PTypical3Field.Equals(value) != true)) {
                    this.PTypical3Field = value;
                    this.RaisePropertyChanged("PTypical3");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SymbolId {
            get {
                return this.SymbolIdField;
            }
            set {
                if ((this.SymbolIdField.Equals(value) != true)) {
                    this.SymbolIdField = value;
                    this.RaisePropertyChanged("SymbolId");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float Volume {
            get {
                return this.VolumeField;
            }
            set {
                if ((this.VolumeField.Equals(value) != true)) {
                    this.VolumeField = value;
                    this.RaisePropertyChanged("Volume");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler? propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
