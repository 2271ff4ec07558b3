using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;
using jaltazo.dalnotor.de.hksecom.PublicEComService;

[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[DebuggerStepThroughAttribute()]
public class PublicEComServicePortTypeClient : System.ServiceModel.ClientBase<PublicEComServicePortType>, PublicEComServicePortType {
    
    public PublicEComServicePortTypeClient() : 
            base() {
    }
    
    public PublicEComServicePortTypeClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public PublicEComServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public PublicEComServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public PublicEComServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    global::sendOrderResponse PublicEComServicePortType.sendOrder(sendOrderRequest request) {
        return base.Channel.sendOrder(request);
    }
    
    public jaltazo.dalnotor.de.hksecom.PublicEComService.ErrorMsg sendOrder(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, jaltazo.dalnotor.de.hksecom.PublicEComService.orderRequestData orderRequestData, out jaltazo.dalnotor.de.hksecom.PublicEComService.orderResponseData orderResponseData) {
        sendOrderRequest inValue = new sendOrderRequest();
        inValue.Body = new sendOrderRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.orderRequestData = orderRequestData;
        sendOrderResponse retVal = ((PublicEComServicePortType)(this)).sendOrder(inValue);
        orderResponseData = retVal.Body.orderResponseData;
        return retVal.Body.errorMessage;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<sendOrderResponse> PublicEComServicePortType.sendOrderAsync(sendOrderRequest request) {
        return base.Channel.sendOrderAsync(request);
    }
    
    public System.Threading.Tasks.Task<global::sendOrderResponse> sendOrderAsync(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, jaltazo.dalnotor.de.hksecom.PublicEComService.orderRequestData orderRequestData) {
        sendOrderRequest inValue = new sendOrderRequest();
        inValue.Body = new sendOrderRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.orderRequestData = orderRequestData;
        return ((PublicEComServicePortType)(this)).sendOrderAsync(inValue);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    global::getOrderStatusListResponse PublicEComServicePortType.getOrderStatusList(getOrderStatusListRequest request) {
        return base.Channel.getOrderStatusList(request);
    }
    
    public jaltazo.dalnotor.de.hksecom.PublicEComService.ErrorMsg getOrderStatusList(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, System.Nullable<System.DateTime> statusDateFrom, System.Nullable<System.DateTime> statusDateTo, string orderStatus, out jaltazo.dalnotor.de.hksecom.PublicEComService.ArrayOfOrderListData OrderStatusListData) {
        getOrderStatusListRequest inValue = new getOrderStatusListRequest();
        inValue.Body = new getOrderStatusListRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.statusDateFrom = statusDateFrom;
        inValue.Body.statusDateTo = statusDateTo;
        inValue.Body.orderStatus = orderStatus;
        getOrderStatusListResponse retVal = ((PublicEComServicePortType)(this)).getOrderStatusList(inValue);
        OrderStatusListData = retVal.Body.OrderStatusListData;
        return retVal.Body.errorMessage;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<getOrderStatusListResponse> PublicEComServicePortType.getOrderStatusListAsync(getOrderStatusListRequest request) {
        return base.Channel.getOrderStatusListAsync(request);
    }
    
    public System.Threading.Tasks.Task<global::getOrderStatusListResponse> getOrderStatusListAsync(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, System.Nullable<System.DateTime> statusDateFrom, System.Nullable<System.DateTime> statusDateTo, string orderStatus) {
        getOrderStatusListRequest inValue = new getOrderStatusListRequest();
        inValue.Body = new getOrderStatusListRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.statusDateFrom = statusDateFrom;
        inValue.Body.statusDateTo = statusDateTo;
        inValue.Body.orderStatus = orderStatus;
        return ((PublicEComServicePortType)(this)).getOrderStatusListAsync(inValue);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    global::getOrderStatusResponse PublicEComServicePortType.getOrderStatus(getOrderStatusRequest request) {
        return base.Channel.getOrderStatus(request);
    }
    
    public jaltazo.dalnotor.de.hksecom.PublicEComService.ErrorMsg getOrderStatus(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string customerOrderNo, string supplierConfNo, out jaltazo.dalnotor.de.hksecom.PublicEComService.OrderListData OrderStatusData) {
        getOrderStatusRequest inValue = new getOrderStatusRequest();
        inValue.Body = new getOrderStatusRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.customerOrderNo = customerOrderNo;
        inValue.Body.supplierConfNo = supplierConfNo;
        getOrderStatusResponse retVal = ((PublicEComServicePortType)(this)).getOrderStatus(inValue);
        OrderStatusData = retVal.Body.OrderStatusData;
        return retVal.Body.errorMessage;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<getOrderStatusResponse> PublicEComServicePortType.getOrderStatusAsync(getOrderStatusRequest request) {
        return base.Channel.getOrderStatusAsync(request);
    }
    
    public System.Threading.Tasks.Task<global::getOrderStatusResponse> getOrderStatusAsync(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string customerOrderNo, string supplierConfNo) {
        getOrderStatusRequest inValue = new getOrderStatusRequest();
        inValue.Body = new getOrderStatusRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.customerOrderNo = customerOrderNo;
        inValue.Body.supplierConfNo = supplierConfNo;
        return ((PublicEComServicePortType)(this)).getOrderStatusAsync(inValue);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    global::getOrderMsgListResponse PublicEComServicePortType.getOrderMsgList(getOrderMsgListRequest request) {
        return base.Channel.getOrderMsgList(request);
    }
    
    public jaltazo.dalnotor.de.hksecom.PublicEComService.ErrorMsg getOrderMsgList(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string customerOrderNo, string supplierConfNo, string documentType, out jaltazo.dalnotor.de.hksecom.PublicEComService.ArrayOfOrderMsgData OrderMsgListData) {
        getOrderMsgListRequest inValue = new getOrderMsgListRequest();
        inValue.Body = new getOrderMsgListRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.customerOrderNo = customerOrderNo;
        inValue.Body.supplierConfNo = supplierConfNo;
        inValue.Body.documentType = documentType;
        getOrderMsgListResponse retVal = ((PublicEComServicePortType)(this)).getOrderMsgList(inValue);
        OrderMsgListData = retVal.Body.OrderMsgListData;
        return retVal.Body.errorMessage;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<getOrderMsgListResponse> PublicEComServicePortType.getOrderMsgListAsync(getOrderMsgListRequest request) {
        return base.Channel.getOrderMsgListAsync(request);
    }
    
    public System.Threading.Tasks.Task<global::getOrderMsgListResponse> getOrderMsgListAsync(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string customerOrderNo, string supplierConfNo, string documentType) {
        getOrderMsgListRequest inValue = new getOrderMsgListRequest();
        inValue.Body = new getOrderMsgListRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.customerOrderNo = customerOrderNo;
        inValue.Body.supplierConfNo = supplierConfNo;
        inValue.Body.documentType = documentType;
        return ((PublicEComServicePortType)(this)).getOrderMsgListAsync(inValue);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    global::getOrderMsgResponse PublicEComServicePortType.getOrderMsg(getOrderMsgRequest request) {
        return base.Channel.getOrderMsg(request);
    }
    
    public jaltazo.dalnotor.de.hksecom.PublicEComService.ErrorMsg getOrderMsg(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string customerOrderNo, string supplierConfNo, string supplierMessageID, out jaltazo.dalnotor.de.hksecom.PublicEComService.orderResponseData orderResponseData) {
        getOrderMsgRequest inValue = new getOrderMsgRequest();
        inValue.Body = new getOrderMsgRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.customerOrderNo = customerOrderNo;
        inValue.Body.supplierConfNo = supplierConfNo;
        inValue.Body.supplierMessageID = supplierMessageID;
        getOrderMsgResponse retVal = ((PublicEComServicePortType)(this)).getOrderMsg(inValue);
        orderResponseData = retVal.Body.orderResponseData;
        return retVal.Body.errorMessage;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<getOrderMsgResponse> PublicEComServicePortType.getOrderMsgAsync(getOrderMsgRequest request) {
        return base.Channel.getOrderMsgAsync(request);
    }
    
    public System.Threading.Tasks.Task<global::getOrderMsgResponse> getOrderMsgAsync(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string customerOrderNo, string supplierConfNo, string supplierMessageID) {
        getOrderMsgRequest inValue = new getOrderMsgRequest();
        inValue.Body = new getOrderMsgRequestBody();
        inValue.Body.messageRequestHeader = messageRequestHeader;
        inValue.Body.customerOrderNo = customerOrderNo;
        inValue.Body.supplierConfNo = supplierConfNo;
        inValue.Body.supplierMessageID = supplierMessageID;
        return ((PublicEComServicePortType)(this)).getOrderMsgAsync(inValue);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    global::setOrderMsgStateResponse PublicEComServicePortType.setOrderMsgState(setOrderMsgStateRequest request) {
        return base.Channel.setOrderMsgState(request);
    }
    
    public jaltazo.dalnotor.de.hksecom.PublicEComService.ErrorMsg setOrderMsgState(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string supplierMessageID, string msgState) {
        setOrderMsgStateRequest inValue = new setOrderMsgStateRequest();
        inValue.messageRequestHeader = messageRequestHeader;
        inValue.supplierMessageID = supplierMessageID;
        inValue.msgState = msgState;
        setOrderMsgStateResponse retVal = ((PublicEComServicePortType)(this)).setOrderMsgState(inValue);
        return retVal.errorMessage;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    Task<setOrderMsgStateResponse> PublicEComServicePortType.setOrderMsgStateAsync(setOrderMsgStateRequest request) {
        return base.Channel.setOrderMsgStateAsync(request);
    }
    
    public System.Threading.Tasks.Task<global::setOrderMsgStateResponse> setOrderMsgStateAsync(jaltazo.dalnotor.de.hksecom.PublicEComService.MessageRequestHeader messageRequestHeader, string supplierMessageID, string msgState) {
        setOrderMsgStateRequest inValue = new setOrderMsgStateRequest();
        inValue.messageRequestHeader = messageRequestHeader;
        inValue.supplierMessageID = supplierMessageID;
        inValue.msgState = msgState;
        return ((PublicEComServicePortType)(this)).setOrderMsgStateAsync(inValue);
    }
}
