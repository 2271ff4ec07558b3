/*
 * Sends an order file to a SOAP ordering service. Go reads the file's bytes, wraps them with the
 * order number in a request, and builds a header whose password is sent as an MD5 hex digest. It
 * then calls sendOrder on a client whose security mode follows the configured address scheme. A
 * non-null error reply becomes an exception naming the order.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using jaltazo.dalnotor.de.hksecom.PublicEComService;

namespace EDIGraphImportExport.WebServiceOrdering{
    public class PlaceOrder {
        private readonly string _orderNumber;

        public PlaceOrder(string orderNumber) {
            _orderNumber = orderNumber;
        }

        public void Go(string outputFilename) {
            var requestMessage = new MessageRequestHeader();
            requestMessage.userID = "YOUR_USER_ID";
            requestMessage.password = GetMd5HashOfText("YOUR_PASSWORD");
            requestMessage.sender = "Example Design Ltd.";
            requestMessage.creationDate = DateTime.Now;
            requestMessage.language = "en";
            requestMessage.messageID = DateTime.Now.Ticks.ToString();

            var data = new orderRequestData();
            data.orderData = File.ReadAllBytes(outputFilename);
            data.customerOrderNo = _orderNumber;
            data.version = "EANCOM_ORDER_V2.01";

            var address = Properties.Settings.Default.PublicEComServiceAddress;
            // TLS transport security is chosen only when the configured address begins with
            // "https"; any other address is sent over plain HTTP.
            var binding = new BasicHttpBinding(address.StartsWith("https") ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            binding.SendTimeout = TimeSpan.FromSeconds(600);
            var endpointAddress = new EndpointAddress(address);
            var portTypeClient = new PublicEComServicePortTypeClient(binding, endpointAddress);
            try {
                var errorMessage = portTypeClient.sendOrder(requestMessage, data, out var responseData);
                // The service reports refusal by returning an error object; null means the order
                // was accepted, and responseData is not read.
                if (errorMessage != null)
                    throw new Exception($"Order {_orderNumber} was refused: {errorMessage.errorCode} {errorMessage.errorText}");
            }
            catch (Exception) {
                throw;
            }
        }

        public static string GetMd5HashOfText(string input) {
            byte[] hash;

            using (var md5 = MD5.Create()) {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
            }

            var sb = new StringBuilder();

            // Each byte becomes two uppercase hex digits, for example 0x0A gives "0A", so the
            // 16-byte digest yields a 32-character string.
            foreach (var t in hash) {
                sb.Append(t.ToString("X2"));
            }

            return sb.ToString();
        }
    }
}
