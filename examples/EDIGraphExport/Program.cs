// Does the host's part for 009: hands a price report and a plan to EDIGRAPHExport.Generate,
// which writes the order ZIP and, when a service address is given, sends it to the supplier's
// order service; then reads the order back through the service client.
// Usage: EDIGraphExport.exe <out.zip> [service address, e.g. http://localhost:8731/ecom/PublicEComService/]
using System;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.ServiceModel;
using EDIGraphImportExport.Export;
using EDIGraphImportExport.Properties;
using EDIGraphImportExport.WebServiceOrdering;
using jaltazo.dalnotor.de.hksecom.PublicEComService;

[assembly: AssemblyTitle("EDIGraphExport")]
[assembly: AssemblyFileVersion("1.0.0.0")]

namespace EDIGraphExportExample
{
    public static class Program
    {
        /// <summary>
        /// Returns 1 without an output path, 2 when the service does not return the order, and 0
        /// otherwise; the report and graph are read from a Sample folder beside the executable.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: EDIGraphExport.exe <out.zip> [service address]");
                return 1;
            }

            string sampleFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample");
            string report = File.ReadAllText(Path.Combine(sampleFolder, "report.xml"));
            string graph = File.ReadAllText(Path.Combine(sampleFolder, "graph.xml"));
            string zipPath = Path.GetFullPath(args[0]);
            // Any second argument turns on sending, and the same address is used both by Generate
            // (through the settings) and by the client below.
            bool transmit = args.Length > 1;
            if (transmit)
            {
                // Set before Generate runs, because Generate receives only the transmit flag and
                // not the address.
                Settings.Default.PublicEComServiceAddress = args[1];
            }

            // The same number is given to Generate and later used to ask the service for the
            // order's status and messages.
            const string orderNumber = "ORDER-1001";
            new EDIGRAPHExport().Generate(zipPath, "ZenbeRel V1", orderNumber, "C1234", report, graph, transmit);

            // Lists the entries that Generate wrote by reading the ZIP back from disk.
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    Console.WriteLine("{0,-20} {1,8} bytes", entry.FullName, entry.Length);
                }
            }

            if (transmit)
            {
                // The password goes out as an MD5 hash of the text, and messageID is taken from
                // the clock's ticks, so each run sends a different ID.
                var header = new MessageRequestHeader { userID = "YOUR_USER_ID", password = PlaceOrder.GetMd5HashOfText("YOUR_PASSWORD"), sender = "Example Design Ltd.", creationDate = DateTime.Now, language = "en", messageID = DateTime.Now.Ticks.ToString() };
                var client = new PublicEComServicePortTypeClient(new BasicHttpBinding(), new EndpointAddress(args[1]));
                ErrorMsg error = client.getOrderStatus(header, orderNumber, null, out OrderListData status);
                // Either an error object or a missing status counts as the order not being found.
                if (error != null || status == null)
                {
                    Console.WriteLine("Order not found at the service: " + error?.errorText);
                    return 2;
                }

                Console.WriteLine("Order {0}: confirmation {1}, status {2}", status.customerOrderNo, status.supplierConfNo, status.orderStatus);
                // Listing and fetching messages both need the supplier confirmation number that
                // came back with the status.
                client.getOrderMsgList(header, orderNumber, status.supplierConfNo, null, out ArrayOfOrderMsgData messages);
                foreach (OrderMsgData message in messages)
                {
                    client.getOrderMsg(header, orderNumber, status.supplierConfNo, message.supplierMessageID, out orderResponseData response);
                    // The response bytes are decoded as UTF-8 before printing, and each message is
                    // then marked READ.
                    Console.WriteLine("{0} {1}: {2}", message.supplierMessageID, message.documentType, System.Text.Encoding.UTF8.GetString(response.responseData));
                    client.setOrderMsgState(header, message.supplierMessageID, "READ");
                }
            }

            return 0;
        }
    }
}
