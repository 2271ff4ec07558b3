using System.Runtime.Serialization;

namespace jaltazo.dalnotor.de.hksecom.PublicEComService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class getOrderMsgRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string customerOrderNo;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string supplierConfNo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string supplierMessageID;
        
        public getOrderMsgRequestBody() {
        }
        
        public getOrderMsgRequestBody(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string customerOrderNo, string supplierConfNo, string supplierMessageID) {
            this.messageRequestHeader = messageRequestHeader;
            this.customerOrderNo = customerOrderNo;
            this.supplierConfNo = supplierConfNo;
            this.supplierMessageID = supplierMessageID;
        }
    }
}
