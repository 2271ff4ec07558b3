/*
 * Defines the order service's request and response messages for sending an order, reading order
 * statuses and reading order messages. Most of them are unwrapped, so each SOAP body holds its
 * single body member directly, under the operation's element name. setOrderMsgStateResponse is
 * wrapped and carries just an ErrorMsg.
 */
using System.ServiceModel;
using jaltazo.dalnotor.de.hksecom.PublicEComService;

/// <summary>
/// With IsWrapped false no wrapper element is written. The member's Name below is therefore the
/// element that appears in the SOAP body, and it must match the service's element exactly.
/// </summary>
[MessageContract(IsWrapped=false)]
public class sendOrderRequest {
    /// <summary>
    /// Name and Namespace set the element the service expects. Order 0 places this member first,
    /// and it is the only one.
    /// </summary>
    [MessageBodyMember(Name="sendOrderRequest", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public sendOrderRequestBody Body;
}

[MessageContract(IsWrapped=false)]
public class sendOrderResponse {
    [MessageBodyMember(Name="sendOrderResponse", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public sendOrderResponseBody Body;
}

[MessageContract(IsWrapped=false)]
public class getOrderStatusListRequest {
    [MessageBodyMember(Name="getOrderStatusListRequest", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public getOrderStatusListRequestBody Body;
}

[MessageContract(IsWrapped=false)]
public class getOrderStatusListResponse {
    [MessageBodyMember(Name="getOrderStatusListResponse", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public getOrderStatusListResponseBody Body;
}

[MessageContract(IsWrapped=false)]
public class getOrderStatusRequest {
    [MessageBodyMember(Name="getOrderStatusRequest", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public getOrderStatusRequestBody Body;
}

[MessageContract(IsWrapped=false)]
public class getOrderStatusResponse {
    [MessageBodyMember(Name="getOrderStatusResponse", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public getOrderStatusResponseBody Body;
}

[MessageContract(IsWrapped=false)]
public class getOrderMsgListRequest {
    [MessageBodyMember(Name="getOrderMsgListRequest", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public getOrderMsgListRequestBody Body;
}

[MessageContract(IsWrapped=false)]
public class getOrderMsgListResponse {
    [MessageBodyMember(Name="getOrderMsgListResponse", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public getOrderMsgListResponseBody Body;
}

[MessageContract(IsWrapped=false)]
public class getOrderMsgRequest {
    [MessageBodyMember(Name="getOrderMsgRequest", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public getOrderMsgRequestBody Body;
}

[MessageContract(IsWrapped=false)]
public class getOrderMsgResponse {
    [MessageBodyMember(Name="getOrderMsgResponse", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public getOrderMsgResponseBody Body;
}

/// <summary>
/// This is the one wrapped contract: a setOrderMsgStateResponse element in the service namespace
/// encloses the body members.
/// </summary>
[MessageContract(WrapperName="setOrderMsgStateResponse", WrapperNamespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", IsWrapped=true)]
public class setOrderMsgStateResponse {
    /// <summary>
    /// With no Name given, the field name errorMessage is used as the element name inside the
    /// wrapper.
    /// </summary>
    [MessageBodyMember(Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", Order=0)]
    public ErrorMsg errorMessage;
}
