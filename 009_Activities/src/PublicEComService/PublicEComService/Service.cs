using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace jaltazo.dalnotor.de.hksecom.PublicEComService { 
    
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="MessageRequestHeader", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class MessageRequestHeader : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string userIDField;
        
        private string passwordField;
        
        private System.DateTime creationDateField;
        
        private string senderField;
        
        private string languageField;
        
        private string messageIDField;

        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string userID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime creationDate {
            get {
                return this.creationDateField;
            }
            set {
                this.creationDateField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string messageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="orderRequestData", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class orderRequestData : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string customerOrderNoField;
        
        private byte[] orderDataField;
        
        private string versionField;

        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string customerOrderNo {
            get {
                return this.customerOrderNoField;
            }
            set {
                this.customerOrderNoField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public byte[] orderData {
            get {
                return this.orderDataField;
            }
            set {
                this.orderDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="orderResponseData", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class orderResponseData : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string customerOrderNoField;
        
        private string supplierConfNoField;
        
        private string supplierMessageIDField;
        
        private string documentTypeField;
        
        private string versionField;
        
        private byte[] responseDataField;

        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string customerOrderNo {
            get {
                return this.customerOrderNoField;
            }
            set {
                this.customerOrderNoField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string supplierConfNo {
            get {
                return this.supplierConfNoField;
            }
            set {
                this.supplierConfNoField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string supplierMessageID {
            get {
                return this.supplierMessageIDField;
            }
            set {
                this.supplierMessageIDField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string documentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public byte[] responseData {
            get {
                return this.responseDataField;
            }
            set {
                this.responseDataField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="OrderListData", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class OrderListData : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string customerOrderNoField;
        
        private string supplierConfNoField;
        
        private System.DateTime lastModificationDateField;
        
        private string orderStatusField;
        
        private System.DateTime orderDateField;
        
        private System.Nullable<System.DateTime> deliveryDateField;
        
        private ECOMWeek deliveryWeekField;
        
        private bool followUpInquiryField;
        
        private bool existNewMessageField;

        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string customerOrderNo {
            get {
                return this.customerOrderNoField;
            }
            set {
                this.customerOrderNoField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string supplierConfNo {
            get {
                return this.supplierConfNoField;
            }
            set {
                this.supplierConfNoField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime lastModificationDate {
            get {
                return this.lastModificationDateField;
            }
            set {
                this.lastModificationDateField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string orderStatus {
            get {
                return this.orderStatusField;
            }
            set {
                this.orderStatusField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=4)]
        public System.DateTime orderDate {
            get {
                return this.orderDateField;
            }
            set {
                this.orderDateField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=5)]
        public System.Nullable<System.DateTime> deliveryDate {
            get {
                return this.deliveryDateField;
            }
            set {
                this.deliveryDateField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=6)]
        public ECOMWeek deliveryWeek {
            get {
                return this.deliveryWeekField;
            }
            set {
                this.deliveryWeekField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=7)]
        public bool followUpInquiry {
            get {
                return this.followUpInquiryField;
            }
            set {
                this.followUpInquiryField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=8)]
        public bool existNewMessage {
            get {
                return this.existNewMessageField;
            }
            set {
                this.existNewMessageField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="OrderMsgData", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class OrderMsgData : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string customerOrderNoField;
        
        private string supplierConfNoField;
        
        private string supplierMessageIDField;
        
        private string documentTypeField;
        
        private System.DateTime creationDateField;

        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string customerOrderNo {
            get {
                return this.customerOrderNoField;
            }
            set {
                this.customerOrderNoField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string supplierConfNo {
            get {
                return this.supplierConfNoField;
            }
            set {
                this.supplierConfNoField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string supplierMessageID {
            get {
                return this.supplierMessageIDField;
            }
            set {
                this.supplierMessageIDField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string documentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=4)]
        public System.DateTime creationDate {
            get {
                return this.creationDateField;
            }
            set {
                this.creationDateField = value;
            }
        }
    }
}
