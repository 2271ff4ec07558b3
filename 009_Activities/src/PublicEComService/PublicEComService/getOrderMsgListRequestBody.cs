using System.Runtime.Serialization;

namespace jaltazo.dalnotor.de.hksecom.PublicEComService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class getOrderMsgListRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string customerOrderNo;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string supplierConfNo;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string documentType;
        
        public getOrderMsgListRequestBody() {
        }
        
        public getOrderMsgListRequestBody(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string customerOrderNo, string supplierConfNo, string documentType) {
            this.messageRequestHeader = messageRequestHeader;
            this.customerOrderNo = customerOrderNo;
            this.supplierConfNo = supplierConfNo;
            this.documentType = documentType;
        }
    }
}
