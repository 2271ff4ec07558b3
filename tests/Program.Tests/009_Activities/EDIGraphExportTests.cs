/*
 * Tests the order-package export and its EDIFACT transform against a sample report and graph read
 * from Data/009_Activities. The Export helper runs EDIGRAPHExport.Generate into a temp ZIP and
 * returns each entry's bytes keyed by name, so tests can inspect the EGI text, the plan PNG and
 * order.edi. MessageSegments and Section cut the EDIFACT and EGI text into the pieces the tests
 * assert on. The transmit test picks a free loopback port and starts a local service process on
 * it. It points Settings.Default at that process, queries the placed order back through a SOAP
 * client, then reloads the settings and kills the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Xml;
using EDIGraphImportExport.Export;
using EDIGraphImportExport.Helpers;
using EDIGraphImportExport.Properties;
using EDIGraphImportExport.Transforms;
using EDIGraphImportExport.WebServiceOrdering;
using jaltazo.dalnotor.de.hksecom.PublicEComService;
using Xunit;

namespace Program.Tests.Part009
{
    public class EDIGraphExportTests
    {
        /// <summary>
        /// A relative path, so it is resolved against the current directory each time a file is
        /// read; the data folder must sit beside the running tests.
        /// </summary>
        static readonly string DataFolder = Path.Combine("Data", "009_Activities");
        /// <summary>
        /// Read afresh on every access, so a test that edits the returned text works on its own
        /// copy and leaves the file unchanged.
        /// </summary>
        static string Report => File.ReadAllText(Path.Combine(DataFolder, "report.xml"));
        static string Graph => File.ReadAllText(Path.Combine(DataFolder, "graph.xml"));

        // Runs the export and returns the ZIP's files by name.
        static Dictionary<string, byte[]> Export(string report, bool transmit = false, string orderNumber = "ORDER-1001")
        {
            // The archive name includes the order number, so tests using different order numbers
            // write to different files.
            string zip = Path.Combine(Path.GetTempPath(), "p009-" + orderNumber + ".zip");
            // The transmit flag is passed through unchanged; only the service test sets it to
            // true.
            new EDIGRAPHExport().Generate(zip, "ZenbeRel V1", orderNumber, "C1234", report, Graph, transmit);
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            {
                // Each entry is copied fully into memory while the archive is still open, so the
                // returned byte arrays remain usable after the using block disposes the archive.
                return archive.Entries.ToDictionary(e => e.FullName, e =>
                {
                    using (var s = new MemoryStream()) { e.Open().CopyTo(s); return s.ToArray(); }
                });
            }
        }

        static string Text(byte[] data) => System.Text.Encoding.UTF8.GetString(data);

        // The segments from UNH to UNT, which UNT counts.
        static List<string> MessageSegments(string edi)
        {
            // Splitting on the apostrophe segment terminator removes the terminator, so the
            // asserted segments such as "LIN+2++++01" have no trailing apostrophe.
            List<string> segments = edi.Split(new[] { '\'' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Drops the UNA and UNB service segments before UNH and stops before UNZ, so the list
            // runs from UNH to UNT and its Count equals the number UNT must report.
            return segments.SkipWhile(s => !s.StartsWith("UNH+")).TakeWhile(s => !s.StartsWith("UNZ+")).ToList();
        }

        static string Section(string egi, string name)
        {
            // Returns the text from "[name]" up to the next '[' or to the end of the text. For
            // example, with "[A]x=1\n[B]y=2" and name A it returns "[A]x=1\n".
            int start = egi.IndexOf("[" + name + "]");
            int end = egi.IndexOf('[', start + 1);
            return end < 0 ? egi.Substring(start) : egi.Substring(start, end - start);
        }

        [Fact]
        public void ExportWritesOrderPackage()
        {
            Dictionary<string, byte[]> files = Export(Report);

            // Ordinal order is fixed. '.' (0x2E) sorts before '_' (0x5F), so the EGI precedes the
            // PNG, and lowercase "order.edi" sorts after both uppercase names.
            Assert.Equal(new[] { "ORDER-1001.EGI", "ORDER-1001_A01.png", "order.edi" }, files.Keys.OrderBy(k => k, StringComparer.Ordinal));
            string egi = Text(files["ORDER-1001.EGI"]);
            Assert.Contains("Name=A. Sample", egi);
            Assert.Contains("RoomHeight=2500", egi);
            Assert.Contains("Name=US60", Section(egi, "Article_0001"));
            Assert.Contains("RefPntX=600", Section(egi, "Article_0002"));
            Assert.Contains("Name=OS50", Section(egi, "Article_0003"));
            Assert.Contains("Width=2800", Section(egi, "Wall_0002"));
            Assert.Contains("Height=1200", Section(egi, "Window_0001"));
            // Carriage returns are removed so the multi-line check holds whether the EGI uses CRLF
            // or LF line ends.
            Assert.Contains("Hinge=R\nOpening=I", Section(egi, "Door_0001").Replace("\r", ""));
            // The UNA string sets ? as the release character, and the separator test below relies
            // on it.
            Assert.StartsWith("UNA:+.? 'UNB+UNOC:3+1999998+4012345+", Text(files["order.edi"]));
            Assert.Contains("FTX+ZZZ+++1;1;ORDER-1001.EGI;EDI-Graph+DE'", Text(files["order.edi"]));
            XmlDocument report = new XmlDocument();
            report.LoadXml(Report);
            // The PNG entry must equal the report's Base64 plan decoded byte for byte.
            Assert.Equal(Convert.FromBase64String(report.SelectSingleNode("PriceData/PlanPngBase64").InnerText), files["ORDER-1001_A01.png"]);
        }

        [Fact]
        public void TransformReportGivesOrdersMessage()
        {
            // The parameterless transform has no order number or client code, and the test expects
            // no NAD+BY buyer segment in that case. The report is edited in memory so one article
            // has an empty order code.
            string edi = new EDIFACTPricingReportTransform().TransformReport(string.Empty, Report.Replace("<EDIOrderCode>OS50<", "<EDIOrderCode><"));

            List<string> segments = MessageSegments(edi);
            Assert.Equal("UNH+K-2041+ORDERS:D:96A:UN:EAN008", segments.First());
            Assert.DoesNotContain(segments, s => s.StartsWith("NAD+BY"));
            // UNT's first element counts the segments from UNH through UNT inclusive, which is
            // exactly the list MessageSegments returns.
            Assert.Equal("UNT+" + segments.Count + "+K-2041", segments.Last());
            Assert.Equal(new[] { "LIN+1++SPEZIFIKATION:MF++0", "LIN+2++++01", "LIN+3++++01", "LIN+4++++01" }, segments.Where(s => s.StartsWith("LIN")));
        }

        [Fact]
        public void TransformReportReleasesSeparatorsInTheClientsDetails()
        {
            string edi = new EDIFACTPricingReportTransform("ORDER 7", "C1").TransformReport(string.Empty, Report.Replace("A. Sample", "O'Neill + Sons"));

            // The apostrophe and plus inside the client's name each get the release character ? in
            // front of them, in both NAD+BY and CTA. Without it they would end the segment or
            // start a new element.
            Assert.Contains("NAD+BY+C1::91++O?'Neill ?+ Sons+High Street:12:Leeds+++LS1 4AB+UK'CTA+OC+:O?'Neill ?+ Sons'", edi);
        }

        [Fact]
        public void TransformReportsTransformsEachReport()
        {
            // GetTempFileName creates an empty file, so TransformReports receives a template path
            // that exists.
            string template = Path.GetTempFileName();
            // The second report differs only in its identifier, so distinct BGM segments show that
            // each report was transformed on its own and stored under its own key.
            var reports = new Dictionary<string, string> { { "Kitchen", Report }, { "Utility", Report.Replace("K-2041", "K-2042") } };

            Dictionary<string, string> result = new EDIFACTPricingReportTransform("ORDER 7", "C1").TransformReports(template, reports, default);

            Assert.Contains("BGM+220+K-2041+9'", result["Kitchen"]);
            Assert.Contains("BGM+220+K-2042+9'", result["Utility"]);
        }

        [Fact]
        public void PlacedOrderIsAnsweredByTheService()
        {
            int port;
            // Binding to port 0 lets the system choose a free port. The listener is stopped at
            // once so the service process can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "http://localhost:" + port + "/ecom/PublicEComService/";

            using (Process service = StartStandIn(port))
            {
                try
                {
                    // The address is changed only in memory for this test; Reload in the finally
                    // block restores the stored setting.
                    Settings.Default.PublicEComServiceAddress = address;
                    Export(Report, transmit: true, orderNumber: "ORDER-2001");

                    // The password field carries PlaceOrder's MD5 hash of the text, not the text
                    // itself.
                    var header = new MessageRequestHeader { userID = "user", password = PlaceOrder.GetMd5HashOfText("secret"), sender = "test", creationDate = DateTime.Now, language = "en", messageID = "1" };
                    var client = new PublicEComServicePortTypeClient(new BasicHttpBinding(), new EndpointAddress(address));
                    // Each service call returns null on success and an error object otherwise, as
                    // the unknown-order call below shows; the data comes back through out
                    // parameters.
                    Assert.Null(client.getOrderStatusList(header, DateTime.Now.AddHours(-1), null, "RECEIVED", out ArrayOfOrderListData list));
                    OrderListData listed = Assert.Single(list);
                    Assert.Equal("ORDER-2001", listed.customerOrderNo);

                    Assert.Null(client.getOrderMsgList(header, null, listed.supplierConfNo, "ORDRSP", out ArrayOfOrderMsgData messages));
                    OrderMsgData message = Assert.Single(messages);
                    Assert.Null(client.getOrderMsg(header, "ORDER-2001", null, message.supplierMessageID, out orderResponseData response));
                    Assert.Contains("RFF+ON:ORDER-2001'", Text(response.responseData));

                    // Marking the only response message as READ is what makes existNewMessage
                    // false in the following status call.
                    Assert.Null(client.setOrderMsgState(header, message.supplierMessageID, "READ"));
                    Assert.Null(client.getOrderStatus(header, "ORDER-2001", null, out OrderListData status));
                    Assert.False(status.existNewMessage);
                    Assert.NotNull(client.getOrderStatus(header, "ORDER-9999", null, out _));
                    // With an empty order number the service refuses the order and Export surfaces
                    // this as a plain Exception. Only the end of its message is checked.
                    Assert.EndsWith("refused: 100 customerOrderNo and orderData are required", Assert.Throws<Exception>(() => Export(Report, transmit: true, orderNumber: "")).Message);
                }
                finally
                {
                    // Reload discards the unsaved address so later tests see the stored value; the
                    // process is killed even if an assertion failed.
                    Settings.Default.Reload();
                    service.Kill();
                }
            }
        }

        static Process StartStandIn(int port)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder one level at a time until it finds a folder
            // holding stubs/PublicEComService. Taking the directory of the root yields null, which
            // ends the loop.
            while (dir != null && !Directory.Exists(Path.Combine(dir, "stubs", "PublicEComService")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }

            Assert.True(dir != null, "stubs/PublicEComService not found");
            // Takes the first match anywhere under bin, whatever build configuration produced it.
            string exe = Directory.GetFiles(Path.Combine(dir, "stubs", "PublicEComService", "bin"), "PublicEComServiceStandIn.exe", SearchOption.AllDirectories).First();
            // Runs the executable under mono with the port as its only argument. Reading one line
            // of its redirected output blocks until the process prints, which serves as its ready
            // signal.
            var process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            process.StandardOutput.ReadLine();
            return process;
        }

        [Fact]
        public void AnglesTurnOrientationByAQuarter()
        {
            // All three cases agree with adding 90 and wrapping at 360: 0 gives 90, 270 gives 0,
            // and 300 gives 390 - 360 = 30.
            Assert.Equal(90, EDIOrderHelper.ZenbeRelToEDIAngle(0));
            Assert.Equal(0, EDIOrderHelper.ZenbeRelToEDIAngle(270));
            Assert.Equal(30, EDIOrderHelper.ZenbeRelToEDIAngle(300));
            Assert.Contains("AngleZ=180", Section(Text(Export(Report)["ORDER-1001.EGI"]), "Door_0001"));
        }

        [Fact]
        public void OnlyChangedDimensionsAreMeasuredInTheOrder()
        {
            Dictionary<string, byte[]> files = Export(Report);

            // The EGI article carries width, depth and height. The EDIFACT message has MEA
            // segments only for depth 320 and height 900, the dimensions the test name calls
            // changed.
            Assert.Contains("Measure_B=600\nMeasure_T=560\nMeasure_H=720", Section(Text(files["ORDER-1001.EGI"]), "Article_0001").Replace("\r", ""));
            List<string> segments = MessageSegments(Text(files["order.edi"]));
            Assert.Equal(new[] { "MEA+AAE+DP+MMT:320", "MEA+AAE+HT+MMT:900" }, segments.Where(s => s.StartsWith("MEA")));
            // The added MEA segments must still be counted in UNT.
            Assert.Equal("UNT+" + segments.Count + "+K-2041", segments.Last());
        }

        [Fact]
        public void MissingOptionalNodesFallBackToDefaults()
        {
            XmlDocument report = new XmlDocument();
            report.LoadXml(Report);
            // Removes the room, client and plan nodes so the export must run on its fallbacks.
            foreach (string path in new[] { "PriceData/RoomDetails", "PriceData/ClientDetails", "PriceData/PlanPngBase64" })
            {
                XmlNode node = report.SelectSingleNode(path);
                node.ParentNode.RemoveChild(node);
            }

            Dictionary<string, byte[]> files = Export(report.OuterXml);

            // Without PlanPngBase64 no PNG entry is written, which leaves only the EGI and
            // order.edi.
            Assert.Equal(2, files.Count);
            string egi = Text(files["ORDER-1001.EGI"]).Replace("\r", "");
            Assert.Contains("Number=ORDER-1001\n", egi);
            Assert.DoesNotContain("\nName=A. Sample", egi);
            // The room defaults are 2400 room height, 800 worktop level and 150 plinth height.
            Assert.Contains("RoomHeight=2400\nWorkTopLevel=800\nPlinthHeight=150\n", egi);
            // The BGM document number falls back to the order number.
            Assert.Contains("BGM+220+ORDER-1001+9'", Text(files["order.edi"]));
        }

        [Fact]
        public void MoreThanOneCatalogueIsRefused()
        {
            XmlDocument report = new XmlDocument();
            report.LoadXml(Report);
            XmlNode catalogue = report.SelectSingleNode("PriceData/Catalogues/Catalogue");
            // A deep clone appended beside the original gives the report two catalogues.
            catalogue.ParentNode.AppendChild(catalogue.CloneNode(true));

            string result = new EDIFACTPricingReportTransform().TransformReport(string.Empty, report.OuterXml);

            Assert.DoesNotContain("UNH+", result);
            // Instead of a message, the transform returns localised string 5529 as its whole
            // result, so no UNH segment appears.
            Assert.Equal(LocalisedStrings.StringLocaliser.GetString(5529, ""), result);
        }
    }
}
