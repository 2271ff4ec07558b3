using System.Runtime.Serialization;

namespace jaltazo.dalnotor.de.hksecom.PublicEComService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class sendOrderRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public jaltazo.dalnotor.de.hksecom.PublicEComService.orderRequestData orderRequestData;
        
        public sendOrderRequestBody() {
        }
        
        public sendOrderRequestBody(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, jaltazo.dalnotor.de.hksecom.PublicEComService.orderRequestData orderRequestData) {
            this.messageRequestHeader = messageRequestHeader;
            this.orderRequestData = orderRequestData;
        }
    }
}
