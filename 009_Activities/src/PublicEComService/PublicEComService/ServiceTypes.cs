/*
 * Defines data contracts for the order service: an error code with its text, a year-and-week pair,
 * and list types for order entries and order messages. IsRequired makes the serializer reject a
 * message missing a member, and Order fixes the order of the elements.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jaltazo.dalnotor.de.hksecom.PublicEComService {

    [DataContract(Name="ErrorMsg", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class ErrorMsg {

        [DataMember(IsRequired=true, Order=0)]
        public string errorCode { get; set; }

        [DataMember(IsRequired=true, Order=1)]
        public string errorText { get; set; }
    }

    [DataContract(Name="ECOMWeek", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService")]
    public class ECOMWeek {

        [DataMember(IsRequired=true, Order=0)]
        public int year { get; set; }

        [DataMember(IsRequired=true, Order=1)]
        public int week { get; set; }
    }

    /// <summary>
    /// ItemName gives each list entry the element name OrderListData, whatever the class is called.
    /// </summary>
    [CollectionDataContract(Name="ArrayOfOrderListData", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", ItemName="OrderListData")]
    public class ArrayOfOrderListData : List<OrderListData> {
    }

    [CollectionDataContract(Name="ArrayOfOrderMsgData", Namespace="http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService", ItemName="OrderMsgData")]
    public class ArrayOfOrderMsgData : List<OrderMsgData> {
    }
}
