using System;
using System.Runtime.Serialization;

namespace jaltazo.dalnotor.de.hksecom.PublicEComService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class getOrderStatusListRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Nullable<System.DateTime> statusDateFrom;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<System.DateTime> statusDateTo;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string orderStatus;
        
        public getOrderStatusListRequestBody() {
        }
        
        public getOrderStatusListRequestBody(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, System.Nullable<System.DateTime> statusDateFrom, System.Nullable<System.DateTime> statusDateTo, string orderStatus) {
            this.messageRequestHeader = messageRequestHeader;
            this.statusDateFrom = statusDateFrom;
            this.statusDateTo = statusDateTo;
            this.orderStatus = orderStatus;
        }
    }
}
