// Stands in for the supplier's e-commerce SOAP service (PublicEComService): the server side of
// the operations in 009's Reference.cs, with the data contracts of 009's Service.cs on the wire.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace PublicEComServiceStandIn
{
    public class EComServer
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ns = "http://jaltazo.selsavio-kuechen.de/hksecom/PublicEComService";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        class StoredMessage
        {
            public string Id, DocumentType, State = "NEW";
            public DateTime Created;
            public byte[] Data;
        }

        class StoredOrder
        {
            public string CustomerOrderNo, ConfNo, Version, Status = "RECEIVED";
            public byte[] OrderData;
            public DateTime OrderDate, LastModified;
            public List<StoredMessage> Messages = new List<StoredMessage>();
        }

        readonly HttpListener _listener = new HttpListener();
        readonly List<StoredOrder> _orders = new List<StoredOrder>();
        int _nextConfNo = 1, _nextMsgId = 1;

        public string Address { get; }

        public EComServer(int port)
        {
            Address = "http://localhost:" + port + "/ecom/PublicEComService/";
            _listener.Prefixes.Add(Address);
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            _listener.Close();
        }

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(ar);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;
            }

            int statusCode = 200;
            XElement body;
            try
            {
                XDocument request = XDocument.Load(context.Request.InputStream);
                XElement operation = request.Root.Element(Soap + "Body").Elements().First();
                lock (_orders)
                {
                    body = Dispatch(operation);
                }
            }
            catch (Exception ex)
            {
                statusCode = 500;
                body = new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", ex.Message));
            }

            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "i", Xsi.NamespaceName), new XElement(Soap + "Body", body));
            byte[] bytes = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = statusCode;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        XElement Dispatch(XElement operation)
        {
            XElement header = operation.Element(Ns + "messageRequestHeader");
            string name = operation.Name.LocalName;
            XElement error = CheckHeader(header);

            switch (name)
            {
                case "sendOrderRequest":
                    return SendOrder(operation, error);
                case "getOrderStatusListRequest":
                    return GetOrderStatusList(operation, error);
                case "getOrderStatusRequest":
                    return GetOrderStatus(operation, error);
                case "getOrderMsgListRequest":
                    return GetOrderMsgList(operation, error);
                case "getOrderMsgRequest":
                    return GetOrderMsg(operation, error);
                case "setOrderMsgStateRequest":
                    return SetOrderMsgState(operation, error);
                default:
                    throw new InvalidOperationException("Unknown operation " + name);
            }
        }

        static XElement CheckHeader(XElement header)
        {
            if (header == null || string.IsNullOrEmpty(Text(header, "userID")) || string.IsNullOrEmpty(Text(header, "password")))
            {
                return Error("401", "userID and password are required");
            }

            return null;
        }

        XElement SendOrder(XElement operation, XElement error)
        {
            XElement data = operation.Element(Ns + "orderRequestData");
            if (error == null && (data == null || string.IsNullOrEmpty(Text(data, "customerOrderNo")) || string.IsNullOrEmpty(Text(data, "orderData"))))
            {
                error = Error("100", "customerOrderNo and orderData are required");
            }

            if (error != null)
            {
                return new XElement(Ns + "sendOrderResponse", error, Nil("orderResponseData"));
            }

            DateTime now = DateTime.Now;
            var order = new StoredOrder
            {
                CustomerOrderNo = Text(data, "customerOrderNo"),
                ConfNo = "AB" + (_nextConfNo++).ToString("000000"),
                Version = Text(data, "version"),
                OrderData = Convert.FromBase64String(Text(data, "orderData")),
                OrderDate = now,
                LastModified = now
            };

            // The order confirmation (ORDRSP) the supplier answers with, kept as the order's first message.
            string ordrsp = "UNH+" + order.ConfNo + "+ORDRSP:D:96A:UN:EAN005'BGM+231+" + order.ConfNo + "+9'" +
                "DTM+137:" + now.ToString("yyyyMMdd") + ":102'RFF+ON:" + order.CustomerOrderNo + "'UNT+5+" + order.ConfNo + "'";
            var message = new StoredMessage { Id = "M" + (_nextMsgId++).ToString("000000"), DocumentType = "ORDRSP", Created = now, Data = Encoding.UTF8.GetBytes(ordrsp) };
            order.Messages.Add(message);
            _orders.Add(order);

            return new XElement(Ns + "sendOrderResponse", ResponseData("orderResponseData", order, message));
        }

        XElement GetOrderStatusList(XElement operation, XElement error)
        {
            var list = new XElement(Ns + "OrderStatusListData");
            if (error == null)
            {
                DateTime? from = Date(operation, "statusDateFrom");
                DateTime? to = Date(operation, "statusDateTo");
                string status = Text(operation, "orderStatus");
                foreach (StoredOrder order in _orders.Where(o => (from == null || o.LastModified >= from) && (to == null || o.LastModified <= to)
                    && (string.IsNullOrEmpty(status) || o.Status == status)))
                {
                    list.Add(ListData("OrderListData", order));
                }
            }

            return new XElement(Ns + "getOrderStatusListResponse", error, list);
        }

        XElement GetOrderStatus(XElement operation, XElement error)
        {
            StoredOrder order = null;
            if (error == null)
            {
                order = FindOrder(operation, out error);
            }

            return new XElement(Ns + "getOrderStatusResponse", error, order == null ? Nil("OrderStatusData") : ListData("OrderStatusData", order));
        }

        XElement GetOrderMsgList(XElement operation, XElement error)
        {
            var list = new XElement(Ns + "OrderMsgListData");
            StoredOrder order = null;
            if (error == null)
            {
                order = FindOrder(operation, out error);
            }

            if (order != null)
            {
                string documentType = Text(operation, "documentType");
                foreach (StoredMessage message in order.Messages.Where(m => string.IsNullOrEmpty(documentType) || m.DocumentType == documentType))
                {
                    list.Add(new XElement(Ns + "OrderMsgData",
                        new XElement(Ns + "customerOrderNo", order.CustomerOrderNo),
                        new XElement(Ns + "supplierConfNo", order.ConfNo),
                        new XElement(Ns + "supplierMessageID", message.Id),
                        new XElement(Ns + "documentType", message.DocumentType),
                        new XElement(Ns + "creationDate", XmlConvert.ToString(message.Created, XmlDateTimeSerializationMode.RoundtripKind))));
                }
            }

            return new XElement(Ns + "getOrderMsgListResponse", error, list);
        }

        XElement GetOrderMsg(XElement operation, XElement error)
        {
            StoredOrder order = null;
            StoredMessage message = null;
            if (error == null)
            {
                order = FindOrder(operation, out error);
            }

            if (order != null)
            {
                message = order.Messages.FirstOrDefault(m => m.Id == Text(operation, "supplierMessageID"));
                if (message == null)
                {
                    error = Error("202", "Unknown supplierMessageID " + Text(operation, "supplierMessageID"));
                }
            }

            return new XElement(Ns + "getOrderMsgResponse", error, message == null ? Nil("orderResponseData") : ResponseData("orderResponseData", order, message));
        }

        XElement SetOrderMsgState(XElement operation, XElement error)
        {
            if (error == null)
            {
                string id = Text(operation, "supplierMessageID");
                StoredOrder order = _orders.FirstOrDefault(o => o.Messages.Any(m => m.Id == id));
                if (order == null)
                {
                    error = Error("202", "Unknown supplierMessageID " + id);
                }
                else
                {
                    order.Messages.First(m => m.Id == id).State = Text(operation, "msgState");
                    order.LastModified = DateTime.Now;
                }
            }

            return new XElement(Ns + "setOrderMsgStateResponse", error ?? Nil("errorMessage"));
        }

        StoredOrder FindOrder(XElement operation, out XElement error)
        {
            string customerOrderNo = Text(operation, "customerOrderNo");
            string confNo = Text(operation, "supplierConfNo");
            StoredOrder order = _orders.LastOrDefault(o => (string.IsNullOrEmpty(customerOrderNo) || o.CustomerOrderNo == customerOrderNo)
                && (string.IsNullOrEmpty(confNo) || o.ConfNo == confNo) && !(string.IsNullOrEmpty(customerOrderNo) && string.IsNullOrEmpty(confNo)));
            error = order == null ? Error("201", "Unknown order " + customerOrderNo + " " + confNo) : null;
            return order;
        }

        static XElement ListData(string name, StoredOrder order)
        {
            return new XElement(Ns + name,
                new XElement(Ns + "customerOrderNo", order.CustomerOrderNo),
                new XElement(Ns + "supplierConfNo", order.ConfNo),
                new XElement(Ns + "lastModificationDate", XmlConvert.ToString(order.LastModified, XmlDateTimeSerializationMode.RoundtripKind)),
                new XElement(Ns + "orderStatus", order.Status),
                new XElement(Ns + "orderDate", XmlConvert.ToString(order.OrderDate, XmlDateTimeSerializationMode.RoundtripKind)),
                Nil("deliveryDate"),
                Nil("deliveryWeek"),
                new XElement(Ns + "followUpInquiry", "false"),
                new XElement(Ns + "existNewMessage", order.Messages.Any(m => m.State == "NEW") ? "true" : "false"));
        }

        static XElement ResponseData(string name, StoredOrder order, StoredMessage message)
        {
            return new XElement(Ns + name,
                new XElement(Ns + "customerOrderNo", order.CustomerOrderNo),
                new XElement(Ns + "supplierConfNo", order.ConfNo),
                new XElement(Ns + "supplierMessageID", message.Id),
                new XElement(Ns + "documentType", message.DocumentType),
                new XElement(Ns + "version", order.Version ?? ""),
                new XElement(Ns + "responseData", Convert.ToBase64String(message.Data)));
        }

        static XElement Error(string code, string text)
        {
            return new XElement(Ns + "errorMessage", new XElement(Ns + "errorCode", code), new XElement(Ns + "errorText", text));
        }

        static XElement Nil(string name)
        {
            return new XElement(Ns + name, new XAttribute(Xsi + "nil", "true"));
        }

        static string Text(XElement parent, string name)
        {
            XElement element = parent.Element(Ns + name);
            return element == null || (string)element.Attribute(Xsi + "nil") == "true" ? null : element.Value;
        }

        static DateTime? Date(XElement parent, string name)
        {
            string text = Text(parent, name);
            return string.IsNullOrEmpty(text) ? (DateTime?)null : XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
        }
    }
}
