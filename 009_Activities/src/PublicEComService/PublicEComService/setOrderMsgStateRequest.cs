using System.Xml.Serialization;
using System.ServiceModel;

using System.ComponentModel;

namespace jaltazo.dalnotor.de.hksecom.PublicEComService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setOrderMsgStateRequest", WrapperNamespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", IsWrapped=true)]
    public class setOrderMsgStateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
        public jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=1)]
        public string supplierMessageID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=2)]
        public string msgState;
        
        public setOrderMsgStateRequest() {
        }
        
        public setOrderMsgStateRequest(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string supplierMessageID, string msgState) {
            this.messageRequestHeader = messageRequestHeader;
            this.supplierMessageID = supplierMessageID;
            this.msgState = msgState;
        }
    }
}
