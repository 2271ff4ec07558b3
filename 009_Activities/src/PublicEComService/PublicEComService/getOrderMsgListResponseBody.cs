using System.Runtime.Serialization;

namespace jaltazo.dalnotor.de.hksecom.PublicEComService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class getOrderMsgListResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public jaltazo.dalnotor.de.hksecom.PublicEComService.ErrorMsg errorMessage;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public jaltazo.dalnotor.de.hksecom.PublicEComService.ArrayOfOrderMsgData OrderMsgListData;
        
        public getOrderMsgListResponseBody() {
        }
        
        public getOrderMsgListResponseBody(jaltazo.dalnotor.de.hksecom.PublicEComService.ErrorMsg errorMessage, jaltazo.dalnotor.de.hksecom.PublicEComService.ArrayOfOrderMsgData OrderMsgListData) {
            this.errorMessage = errorMessage;
            this.OrderMsgListData = OrderMsgListData;
        }
    }
}
