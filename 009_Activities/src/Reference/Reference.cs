using jaltazo.dalnotor.de.hksecom.PublicEComService;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://ecom.kitchen-supplier.example/ecom/PublicEComService", ConfigurationName="PublicEComServicePortType")]
public interface PublicEComServicePortType {
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    sendOrderResponse sendOrder(sendOrderRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<sendOrderResponse> sendOrderAsync(sendOrderRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    getOrderStatusListResponse getOrderStatusList(getOrderStatusListRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<getOrderStatusListResponse> getOrderStatusListAsync(getOrderStatusListRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    getOrderStatusResponse getOrderStatus(getOrderStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<getOrderStatusResponse> getOrderStatusAsync(getOrderStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    getOrderMsgListResponse getOrderMsgList(getOrderMsgListRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<getOrderMsgListResponse> getOrderMsgListAsync(getOrderMsgListRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    getOrderMsgResponse getOrderMsg(getOrderMsgRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<getOrderMsgResponse> getOrderMsgAsync(getOrderMsgRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    setOrderMsgStateResponse setOrderMsgState(setOrderMsgStateRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<setOrderMsgStateResponse> setOrderMsgStateAsync(setOrderMsgStateRequest request);
}
