/*
 * Turns a pricing report XML into one EANCOM ORDERS message in EDIFACT syntax, returned as a
 * single string without line breaks. TransformReport reads client, studio, catalogue and supplier
 * details with empty or literal fallbacks. It then writes the header and supplier party, an
 * optional buyer block, a specification line per catalogue with its options, and a line per item
 * having an EDIOrderCode, followed by a trailer. The constructor fixes the order code, customer
 * id, FTX file names and test flag, and segmentCounter tracks appended segments for UNT.
 */
using PricingReportConfigurator.Interfaces;
using PricingReportConfigurator.UserInterface.GeneralForms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace EDIGraphImportExport.Transforms
{
    public class EDIFACTPricingReportTransform : IPricingReportTransform
    {
        /// <summary>
        /// The test flag only sets the last UNB element: 1 for a test message, 0 otherwise.
        /// </summary>
        readonly bool _isTestMessage;
        readonly string _orderCode;
        readonly string _customerId;
        readonly string _ediGraphFilename;
        readonly string _planImageFilename;

        /// <summary>
        /// Defaults apply only when an argument is omitted. EDIGRAPHExport passes four arguments,
        /// so a null plan name reaches the FTX segment as an empty file name.
        /// </summary>
        public EDIFACTPricingReportTransform(string orderCode = "ORDER 00001", string customerId = "", string ediGraphFilename = "UNKNOWN.EGI", string planImageFilename = "UNKNOWN.PNG", bool isTestMessage = false)
        {
            _isTestMessage = isTestMessage;
            _orderCode = orderCode;
            _customerId = customerId;
            _ediGraphFilename = ediGraphFilename;
            _planImageFilename = planImageFilename;
        }

        /// <summary>
        /// LoadXml throws on malformed input before any output is built.
        /// </summary>
        public string TransformReport(string templateData, string xmlData)
        {
            StringBuilder orderBuilder = new StringBuilder();
            XmlDocument report = new XmlDocument();
            report.LoadXml(xmlData);

            //multi-catalog not supported..
            if (report.SelectNodes("PriceData/Catalogues/Catalogue").Count > 1)
            {
                // With two or more Catalogue elements, this localised text is returned in place of
                // a message, and callers receive it as if it were EDI data.
                return LocalisedStrings.StringLocaliser.GetString(5529, "");
            }

            string zenbeRelVersion = "ZenbeRel V1";
            // The sender version is the entry assembly's file description plus its major version,
            // so description Planner with file version 3.2 gives Planner V3. Without an entry
            // assembly the literal fallback stays.
            Assembly assy = Assembly.GetEntryAssembly();
            if (assy != null)
            {
                FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(assy.Location);
                if (fileInfo != null)
                {
                    zenbeRelVersion = string.Format("{0} V{1}", fileInfo.FileDescription, fileInfo.FileMajorPart);
                }
            }

            DateTime now = DateTime.Now;
            // yyMMdd and HHmm fill the UNB date and time. The eight-digit date fills both DTM
            // segments, whose format code 102 means a century-year-month-day date.
            string date = now.ToString("yyMMdd");
            string date2 = now.ToString("yyyyMMdd");
            string time = now.ToString("HHmm");

            string status = _isTestMessage ? "1" : "0";
            /*
            9 Confirmed delivery date/time 102
            137 Document/message date/time 102
            63 Delivery date/time, latest 616
            35 Delivery date/time, actual 203
            171 Quote date/time, closing 611
            */
            string bestellnummer = _orderCode;

            string bestellerName = "";
            string bestellerStrasse = "";
            string bestellerHausNummer = "";
            string bestellerStadt = "";
            string bestellerPLZ = "";
            string bestellerEmail = "";

            XmlNode clientDetailsNode = report.SelectSingleNode("PriceData/ClientDetails");
            if (clientDetailsNode != null)
            {
                XmlNode clientContactNode = clientDetailsNode.SelectSingleNode("client");
                if (clientContactNode != null)
                {
                    bestellerName = clientContactNode.InnerText;
                }

                // A non-empty client_reference_number replaces the constructed order code. The
                // resulting number serves as the interchange and message reference, the BGM
                // document number and RFF+CR. One variable feeds UNB, UNH, UNT and UNZ, so the
                // references stay equal.
                clientContactNode = clientDetailsNode.SelectSingleNode("client_reference_number");
                if (clientContactNode != null && !string.IsNullOrEmpty(clientContactNode.InnerText))
                {
                    bestellnummer = clientContactNode.InnerText;
                }

                clientContactNode = clientDetailsNode.SelectSingleNode("addr1");
                if (clientContactNode != null)
                {
                    bestellerStrasse = clientContactNode.InnerText;
                }

                clientContactNode = clientDetailsNode.SelectSingleNode("addr2");
                if (clientContactNode != null)
                {
                    bestellerHausNummer = clientContactNode.InnerText;
                }

                clientContactNode = clientDetailsNode.SelectSingleNode("addr3");
                if (clientContactNode != null)
                {
                    bestellerStadt = clientContactNode.InnerText;
                }

                clientContactNode = clientDetailsNode.SelectSingleNode("client_postcode");
                if (clientContactNode != null)
                {
                    bestellerPLZ = clientContactNode.InnerText;
                }

                clientContactNode = clientDetailsNode.SelectSingleNode("client_email");
                if (clientContactNode != null)
                {
                    bestellerEmail = clientContactNode.InnerText;
                }
            }

            string bestellerName2 = "";
            XmlNode studioDetails = report.SelectSingleNode("StudioDetails");
            XmlNode studioNameNode = studioDetails?.SelectSingleNode("CompanyName");
            if (studioNameNode != null)
            {
                bestellerName2 = studioNameNode.InnerText;
            }

            string hadbestellnummer = "";
            // Manufacturer_ID serves as the UNB recipient, the supplier id in NAD+SU and the first
            // specification PIA.
            XmlNode catalogNode = report.SelectSingleNode("PriceData/Catalogues/Catalogue/Catalogue_ID");
            if (catalogNode != null)
            {
                XmlNode manufacturerNode = catalogNode.SelectSingleNode("Manufacturer_ID");
                if (manufacturerNode != null)
                {
                    hadbestellnummer = manufacturerNode.InnerText;
                }
            }

            // SeriesNo defaults to 0 when the Series element or its child is missing.
            string katalognummer = "0";
            XmlNode seriesNode = report.SelectSingleNode("PriceData/Catalogues/Catalogue/Series");
            if (seriesNode != null)
            {
                XmlNode seriesNumberNode = seriesNode.SelectSingleNode("SeriesNo");
                if (seriesNumberNode != null)
                {
                    katalognummer = seriesNumberNode.InnerText;
                }
            }

            string auftragsdatum = "";
            XmlNode catalogueDescNode = report.SelectSingleNode("PriceData/Catalogues/Catalogue/CatalogueDescription");
            if (catalogueDescNode != null)
            {
                XmlNode catalogueDateNode = catalogueDescNode.SelectSingleNode("CatalogueDate");
                if (catalogueDateNode != null)
                {
                    // CatalogueDate is split on slashes, read as day, month and year, and rejoined
                    // as year, month, day without separators, each part keeping its own width.
                    // Text with fewer than two slashes makes the indexing throw.
                    string[] OrderDate = catalogueDateNode.InnerText.Split(new[] { '/' });
                    string day = OrderDate[0];
                    string month = OrderDate[1];
                    string year = OrderDate[2];
                    auftragsdatum = year + month + day;
                }
            }

            string hadErzeuger = "";
            string hawStreet = "";
            string hawCity = "";
            string hawPLZ = "";

            XmlNode supplierContactNode = report.SelectSingleNode("PriceData/Catalogues/Catalogue/SupplierContact");
            if (supplierContactNode != null)
            {
                XmlNode generalNode = supplierContactNode.SelectSingleNode("ManufacturerName1");
                if (generalNode != null)
                {
                    hadErzeuger = generalNode.InnerText;
                }

                generalNode = supplierContactNode.SelectSingleNode("AddressStreet");
                if (generalNode != null)
                {
                    hawStreet = generalNode.InnerText;
                }

                generalNode = supplierContactNode.SelectSingleNode("AddressCity");
                if (generalNode != null)
                {
                    hawCity = generalNode.InnerText;
                }

                generalNode = supplierContactNode.SelectSingleNode("AddressStreetZipCode");
                if (generalNode != null)
                {
                    hawPLZ = generalNode.InnerText;
                }
            }

            // The count starts at 12 for the segments always written that UNT counts: UNH, BGM,
            // two DTM, two FTX, three RFF, NAD+SU, UNS and UNT itself. UNA and UNB fall outside
            // the count. One catalogue with two options and no buyer adds 5 + 2, giving 19 before
            // items.
            int segmentCounter = 12;

            // UNA sets the separators: colon between components, plus between elements, dot for
            // decimals, question mark as release character and apostrophe ending segments.
            orderBuilder.Append(
                // Header
                "UNA:+.? '" +
                "UNB+UNOC:3+1999998+" + hadbestellnummer + "+" + date + ":" + time + "+" + bestellnummer + "++" + zenbeRelVersion + "+++EANCOM_ORDER_V1.52+" + status + "'" +
                "UNH+" + bestellnummer + "+ORDERS:D:96A:UN:EAN008'" + 
                "BGM+220+" + bestellnummer + "+9'" + 
                "DTM+137:" + date2 + ":102'" +
                "DTM+63:" + date2 + ":616'" +
                "FTX+ZZZ+++1;1;" + Path.GetFileName(_ediGraphFilename) + ";EDI-Graph+DE'"+              
                "FTX+ZZZ+++11;11;" + Path.GetFileName(_planImageFilename) + ";Grundriss+DE'" +
                "RFF+CR:" + bestellnummer + "'" +
                "RFF+UC:" + bestellerName2 + "'" +
                "RFF+PP:0'"
                );       

            //suppliier
            orderBuilder.Append(
                        "NAD+SU+" + hadbestellnummer + "::91++" + Release(hadErzeuger) + "+" + Release(hawStreet) + "+" + Release(hawCity) + "++" + Release(hawPLZ) + "+DE'");

            // The buyer party, contact and email segments appear only when a customer id was
            // given, adding 3 to the count.
            if (!string.IsNullOrEmpty(_customerId))
            {
                orderBuilder.Append(
                        //buyer
                        "NAD+BY+" + _customerId + "::91++" + Release(bestellerName) + "+" + Release(bestellerStrasse) + ":" + Release(bestellerHausNummer) + ":" + Release(bestellerStadt) + "+++" + Release(bestellerPLZ) + "+UK'" +
                        "CTA+OC+:" + Release(bestellerName) + "'");

                orderBuilder.Append("COM+" + Release(bestellerEmail) + ":EM'");
                segmentCounter += 3;
            }

            // itemNo numbers LIN segments consecutively across specification lines and item lines,
            // so with one catalogue the first item line is LIN 2. ref150 starts at 100, like RefNo
            // in the .EGI article sections, and rises once per item line.
            int itemNo = 1;
            int ref150 = 100;
            // Because of the earlier catalogue check, this loop runs at most once.
            foreach (XmlNode node in report.SelectNodes("PriceData/Catalogues/Catalogue"))
            {
                // The order information joins the series number, two fixed fields and the
                // reordered catalogue date with semicolons.
                string auftragsinformationen = katalognummer + ";012017;11112016;" + auftragsdatum;

                // Specification

                orderBuilder.Append(
                    string.Format("LIN+{0}++SPEZIFIKATION:MF++0'", itemNo) +
                    "PIA+5+" + hadbestellnummer + ":36::91'" +
                    "PIA+5+" + katalognummer + ":18::91'" +
                    "PIA+5+" + auftragsinformationen + ":AA::91'"
                    );

                // Each option adds one PIA and one to the count. The selection key is padded to 5
                // characters and the description to 30, so key 12 with description Oak gives 12
                // and three spaces, then Oak and 27 spaces, before the colon and feature type. An
                // option missing any of the three children throws.
                XmlNodeList options = node.SelectNodes("Settings/InitialDefaultsSelections/Option");
                foreach (XmlNode option in options)
                {
                    string FeatureType = option.SelectSingleNode("FeatureType").InnerText;
                    string FeatureDescription = option.SelectSingleNode("FeatureDescription").InnerText;
                    string FeatureNumber = option.SelectSingleNode("SelectionKey").InnerText;

                    string result = string.Format("PIA+5+{0,-5}{1,-30}:{2}::91'", FeatureNumber, FeatureDescription, FeatureType);
                    orderBuilder.Append(result);
                    segmentCounter++;
                }

                // This fixed PIA, together with the LIN and the three PIA above, makes the five
                // segments added to the count below.
                orderBuilder.Append(
                    "PIA+5+150:402::92'"
                    );               

                itemNo++;
                segmentCounter += 5;
            }


            int itemCounter = 0;

            //EDI is handling the "unique" therefore we don't need to. Only clusters as we won't have missed comments showing
            XmlNodeList clusters = report.SelectNodes("PriceData/Cluster");
            foreach (XmlNode cluster in clusters)
            {
                XmlNodeList items = cluster.SelectSingleNode("ItemsExpanded").SelectNodes("Item");
                foreach (XmlNode item in items)
                {          
                    // Index is 0 when the element is missing or not an integer, and it feeds
                    // RFF+ON.
                    int index = 0;
                    XmlNode indexNode = item.SelectSingleNode("Index");
                    if (indexNode != null)
                    {
                        int.TryParse(indexNode.InnerText, out index);
                    }

                    XmlNode idNode = item.SelectSingleNode("EDIOrderCode");
                    // Only items with an EDIOrderCode element get a line. One with empty text
                    // still gets LIN, quantity and references, but no PIA.
                    if (idNode != null)
                    {
                        XmlNode quantityNode = item.SelectSingleNode("Quantity");
                        XmlNode dimensionsNode = item.SelectSingleNode("Dimensions");

                        string width = "";
                        string depth = "";
                        string height = "";

                        XmlNodeList dimensions = dimensionsNode.SelectNodes("Dimension");
                        foreach (XmlNode dimNode in dimensions)
                        {
                            XmlAttribute dimName = dimNode.Attributes["Name"];
                            XmlAttribute dimValue = dimNode.Attributes["Value"];
                            XmlAttribute dimNotDefault = dimNode.Attributes["NotAtDefaultValue"];

                            // A dimension is sent only when its NotAtDefaultValue attribute is
                            // exactly the text true, and each MEA sent adds one to the count. A
                            // Dimension without a Name throws, as does a Width, Depth or Height
                            // without NotAtDefaultValue.
                            switch (dimName.Value)
                            {
                                case "Width":
                                    if (dimNotDefault.Value == "true")
                                    {
                                        width = dimValue.Value;
                                    }
                                    break;
                                case "Depth":
                                    if (dimNotDefault.Value == "true")
                                    {
                                        depth = dimValue.Value;
                                    }
                                    break;
                                case "Height":
                                    if (dimNotDefault.Value == "true")
                                    {
                                        height = dimValue.Value;
                                    }
                                    break;
                            }
                        }

                        orderBuilder.Append(
                            string.Format("LIN+{0}++++01'", itemNo)
                            );

                        if (!string.IsNullOrEmpty(idNode.InnerText))
                        {
                            orderBuilder.Append(
                                "PIA+5+" + idNode.InnerText + ":SA::91'" +
                                "PIA+5+" + idNode.InnerText + ":MF::91'");
                            segmentCounter += 2;
                        }


                        if (!string.IsNullOrEmpty(width))
                        {
                            orderBuilder.Append("MEA+AAE+WD+MMT:" + width + "'");
                            segmentCounter++;
                        }

                        if (!string.IsNullOrEmpty(depth))
                        {
                            orderBuilder.Append("MEA+AAE+DP+MMT:" + depth + "'");
                            segmentCounter++;
                        }

                        if (!string.IsNullOrEmpty(height))
                        {
                            orderBuilder.Append("MEA+AAE+HT+MMT:" + height + "'");
                            segmentCounter++;
                        }

                        // The quantity text is copied as-is with unit PCE. With the LIN and the
                        // two RFF segments, this makes the fixed four counted below.
                        orderBuilder.Append(
                            "QTY+21:" + quantityNode.InnerText + ":PCE'" +
                            string.Format("RFF+LI:{0}'", ref150) +
                            string.Format("RFF+ON:{0}'", index));
                        

                        itemNo++;
                        ref150++;
                        segmentCounter += 4;
                        itemCounter++;
                    }
                }
            }

            // UNS+S closes the detail section, UNT repeats the message reference with the segment
            // count, and UNZ reports one message in the interchange.
            orderBuilder.Append(
                "UNS+S'" +
                string.Format("UNT+{0}+{1}'", segmentCounter, bestellnummer) +
                "UNZ+1+" + bestellnummer + "'"
                );

            return orderBuilder.ToString();
        }

        /// <summary>
        /// Escapes EDIFACT separators with the release character. Question marks are doubled first,
        /// since otherwise the ones inserted for the other characters would be doubled too, so
        /// A+B:C?D becomes A?+B?:C??D.
        /// </summary>
        private static string Release(string value)
        {
            return value.Replace("?", "??").Replace("'", "?'").Replace("+", "?+").Replace(":", "?:");
        }

        /// <summary>
        /// Reads the template file once, passes it with each report to TransformReport, and returns
        /// the results under the same keys.
        /// </summary>
        public Dictionary<string, string> TransformReports(string templateDataPath, Dictionary<string, string> xmlData, PricingReportConfiguratorForm.IterationType iteration)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            string template = File.ReadAllText(templateDataPath);
            foreach (string key in xmlData.Keys)
            {
                string data = TransformReport(template, xmlData[key]);
                result.Add(key, data);
            }

            return result;
        }
    }
}
