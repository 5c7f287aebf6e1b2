namespace TelmeVo.PriviRio {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// TelmeVo.PriviRio.ProviderDTO에 대한 .NET Framework 데이터 계약입니다.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ProviderDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
    [global::System.SerializableAttribute()]
    public class ProviderDTO : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private DataServiceTypes DataServiceTypeIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DisplayNameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private DataProviders ProviderIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProviderInterfaceTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServerField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DataServiceTypes DataServiceTypeId {
            get {
                return this.DataServiceTypeIdField;
            }
            set {
                if ((this.DataServiceTypeIdField.Equals(value) != true)) {
                    this.DataServiceTypeIdField = value;
                    this.RaisePropertyChanged("DataServiceTypeId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName {
            get {
                return this.DisplayNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DisplayNameField, value) != true)) {
                    this.DisplayNameField = value;
                    this.RaisePropertyChanged("DisplayName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DataProviders ProviderId {
            get {
                return this.ProviderIdField;
            }
            set {
                if ((this.ProviderIdField.Equals(value) != true)) {
                    this.ProviderIdField = value;
                    this.RaisePropertyChanged("ProviderId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProviderInterfaceType {
            get {
                return this.ProviderInterfaceTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ProviderInterfaceTypeField, value) != true)) {
                    this.ProviderInterfaceTypeField = value;
                    this.RaisePropertyChanged("ProviderInterfaceType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Server {
            get {
                return this.ServerField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerField, value) != true)) {
                    this.ServerField = value;
                    this.RaisePropertyChanged("Server");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// TelmeVo.PriviRio.SymbolData에 대한 .NET Framework 데이터 계약입니다.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SymbolData", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
    [global::System.SerializableAttribute()]
    public class SymbolData : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ContractExpirationDateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private ContractTypes ContractTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MarketNameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private float ProviderOffsetField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProviderSymbolNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ContractExpirationDate {
            get {
                return this.ContractExpirationDateField;
            }
            set {
                if ((this.ContractExpirationDateField.Equals(value) != true)) {
                    this.ContractExpirationDateField = value;
                    this.RaisePropertyChanged("ContractExpirationDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ContractTypes ContractType {
            get {
                return this.ContractTypeField;
            }
            set {
                if ((this.ContractTypeField.Equals(value) != true)) {
                    this.ContractTypeField = value;
                    this.RaisePropertyChanged("ContractType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string MarketName {
            get {
                return this.MarketNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MarketNameField, value) != true)) {
                    this.MarketNameField = value;
                    this.RaisePropertyChanged("MarketName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public float ProviderOffset {
            get {
                return this.ProviderOffsetField;
            }
            set {
                if ((this.ProviderOffsetField.Equals(value) != true)) {
                    this.ProviderOffsetField = value;
                    this.RaisePropertyChanged("ProviderOffset");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProviderSymbolName {
            get {
                return this.ProviderSymbolNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ProviderSymbolNameField, value) != true)) {
                    this.ProviderSymbolNameField = value;
                    this.RaisePropertyChanged("ProviderSymbolName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// TelmeVo.PriviRio.IntermarketDTO에 대한 .NET Framework 데이터 계약입니다.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="IntermarketDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
    [global::System.SerializableAttribute()]
    public class IntermarketDTO : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private float CorrelationField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte DurationTypeIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte IntermarketTypeIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MarketCategoryIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MarketIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ParentMarketCategoryIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ParentMarketIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public float Correlation {
            get {
                return this.CorrelationField;
            }
            set {
                if ((this.CorrelationField.Equals(value) != true)) {
                    this.CorrelationField = value;
                    this.RaisePropertyChanged("Correlation");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte DurationTypeId {
            get {
                return this.DurationTypeIdField;
            }
            set {
                if ((this.DurationTypeIdField.Equals(value) != true)) {
                    this.DurationTypeIdField = value;
                    this.RaisePropertyChanged("DurationTypeId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte IntermarketTypeId {
            get {
                return this.IntermarketTypeIdField;
            }
            set {
                if ((this.IntermarketTypeIdField.Equals(value) != true)) {
                    this.IntermarketTypeIdField = value;
                    this.RaisePropertyChanged("IntermarketTypeId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MarketCategoryId {
            get {
                return this.MarketCategoryIdField;
            }
            set {
                if ((this.MarketCategoryIdField.Equals(value) != true)) {
                    this.MarketCategoryIdField = value;
                    this.RaisePropertyChanged("MarketCategoryId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MarketId {
            get {
                return this.MarketIdField;
            }
            set {
                if ((this.MarketIdField.Equals(value) != true)) {
                    this.MarketIdField = value;
                    this.RaisePropertyChanged("MarketId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ParentMarketCategoryId {
            get {
                return this.ParentMarketCategoryIdField;
            }
            set {
                if ((this.ParentMarketCategoryIdField.Equals(value) != true)) {
                    this.ParentMarketCategoryIdField = value;
                    this.RaisePropertyChanged("ParentMarketCategoryId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ParentMarketId {
            get {
                return this.ParentMarketIdField;
            }
            set {
                if ((this.ParentMarketIdField.Equals(value) != true)) {
                    this.ParentMarketIdField = value;
                    this.RaisePropertyChanged("ParentMarketId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// TelmeVo.PriviRio.ProductVersionData에 대한 .NET Framework 데이터 계약입니다.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ProductVersionData", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
    [global::System.SerializableAttribute()]
    public class ProductVersionData : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ForceUpdateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InstallerNameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductNameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductVersionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StageField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UpdateMessageField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UpgradeVersionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool ForceUpdate {
            get {
                return this.ForceUpdateField;
            }
            set {
                if ((this.ForceUpdateField.Equals(value) != true)) {
                    this.ForceUpdateField = value;
                    this.RaisePropertyChanged("ForceUpdate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string InstallerName {
            get {
                return this.InstallerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InstallerNameField, value) != true)) {
                    this.InstallerNameField = value;
                    this.RaisePropertyChanged("InstallerName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName {
            get {
                return this.ProductNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductNameField, value) != true)) {
                    this.ProductNameField = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductVersion {
            get {
                return this.ProductVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductVersionField, value) != true)) {
                    this.ProductVersionField = value;
                    this.RaisePropertyChanged("ProductVersion");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Stage {
            get {
                return this.StageField;
            }
            set {
                if ((object.ReferenceEquals(this.StageField, value) != true)) {
                    this.StageField = value;
                    this.RaisePropertyChanged("Stage");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UpdateMessage {
            get {
                return this.UpdateMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.UpdateMessageField, value) != true)) {
                    this.UpdateMessageField = value;
                    this.RaisePropertyChanged("UpdateMessage");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UpgradeVersion {
            get {
                return this.UpgradeVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.UpgradeVersionField, value) != true)) {
                    this.UpgradeVersionField = value;
                    this.RaisePropertyChanged("UpgradeVersion");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// TelmeVo.PriviRio.UserDataDTO에 대한 .NET Framework 데이터 계약입니다.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UserDataDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
    [global::System.SerializableAttribute()]
    public class UserDataDTO : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> DataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DataItemCountField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastModifiedField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private UserDataTypes UserDataTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientId {
            get {
                return this.ClientIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientIdField, value) != true)) {
                    this.ClientIdField = value;
                    this.RaisePropertyChanged("ClientId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> Data {
            get {
                return this.DataField;
            }
            set {
                if ((object.ReferenceEquals(this.DataField, value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DataItemCount {
            get {
                return this.DataItemCountField;
            }
            set {
                if ((this.DataItemCountField.Equals(value) != true)) {
                    this.DataItemCountField = value;
                    this.RaisePropertyChanged("DataItemCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastModified {
            get {
                return this.LastModifiedField;
            }
            set {
                if ((this.LastModifiedField.Equals(value) != true)) {
                    this.LastModifiedField = value;
                    this.RaisePropertyChanged("LastModified");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public UserDataTypes UserDataType {
            get {
                return this.UserDataTypeField;
            }
            set {
                if ((this.UserDataTypeField.Equals(value) != true)) {
                    this.UserDataTypeField = value;
                    this.RaisePropertyChanged("UserDataType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// TelmeVo.PriviRio.IntelliscanData에 대한 .NET Framework 데이터 계약입니다.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="IntelliscanData", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
    [global::System.SerializableAttribute()]
    public class IntelliscanData : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<IntelliscanTabData> TabsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<IntelliscanTabData> Tabs {
            get {
                return this.TabsField;
            }
            set {
                if ((object.ReferenceEquals(this.TabsField, value) != true)) {
                    this.TabsField = value;
                    this.RaisePropertyChanged("Tabs");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// TelmeVo.PriviRio.IntelliscanTabData에 대한 .NET Framework 데이터 계약입니다.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="IntelliscanTabData", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
    [global::System.SerializableAttribute()]
    public class IntelliscanTabData : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<IndicatorData> ChildIndicatorsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Shared.BarDuration DurationTypeIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<GridFilterItem> FiltersField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<IndicatorData> IndicatorsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<int> SymbolIdsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<IndicatorData> ChildIndicators {
            get {
                return this.ChildIndicatorsField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildIndicatorsField, value) != true)) {
                    this.ChildIndicatorsField = value;
                    this.RaisePropertyChanged("ChildIndicators");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Shared.BarDuration DurationTypeId {
            get {
                return this.DurationTypeIdField;
            }
            set {
                if ((this.DurationTypeIdField.Equals(value) != true)) {
                    this.DurationTypeIdField = value;
                    this.RaisePropertyChanged("DurationTypeId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<GridFilterItem> Filters {
            get {
                return this.FiltersField;
            }
            set {
                if ((object.ReferenceEquals(this.FiltersField, value) != true)) {
                    this.FiltersField = value;
                    this.RaisePropertyChanged("Filters");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<IndicatorData> Indicators {
            get {
                return this.IndicatorsField;
            }
            set {
                if ((object.ReferenceEquals(this.IndicatorsField, value) != true)) {
                    this.IndicatorsField = value;
                    this.RaisePropertyChanged("Indicators");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<int> SymbolIds {
            get {
                return this.SymbolIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.SymbolIdsField, value) != true)) {
                    this.SymbolIdsField = value;
                    this.RaisePropertyChanged("SymbolIds");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// TelmeVo.PriviRio.IndicatorData에 대한 .NET Framework 데이터 계약입니다.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="IndicatorData", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
    [global::System.SerializableAttribute()]
    public class IndicatorData : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CopyIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IndicatorIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<IndicatorItemData> IndicatorItemsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LookbackPeriodsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string> ParametersField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReplacedFormulaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CopyId {
            get {
                return this.CopyIdField;
            }
            set {
                if ((object.ReferenceEquals(this.CopyIdField, value) != true)) {
                    this.CopyIdField = value;
                    this.RaisePropertyChanged("CopyId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long IndicatorId {
            get {
                return this.IndicatorIdField;
            }
            set {
                if ((this.IndicatorIdField.Equals(value) != true)) {
                    this.IndicatorIdField = value;
                    this.RaisePropertyChanged("IndicatorId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<IndicatorItemData> IndicatorItems {
            get {
                return this.IndicatorItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.IndicatorItemsField, value) != true)) {
                    this.IndicatorItemsField = value;
                    this.RaisePropertyChanged("IndicatorItems");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int LookbackPeriods {
            get {
                return this.LookbackPeriodsField;
            }
            set {
                if ((this.LookbackPeriodsField.Equals(value) != true)) {
                    this.LookbackPeriodsField = value;
                    this.RaisePropertyChanged("LookbackPeriods");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> Parameters {
            get {
                return this.ParametersField;
            }
            set {
                if ((object.ReferenceEquals(this.ParametersField, value) != true)) {
                    this.ParametersField = value;
                    this.RaisePropertyChanged("Parameters");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ReplacedFormula {
            get {
                return this.ReplacedFormulaField;
            }
            set {
                if ((object.ReferenceEquals(this.ReplacedFormulaField, value) != true)) {
                    this.ReplacedFormulaField = value;
                    this.RaisePropertyChanged("ReplacedFormula");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
