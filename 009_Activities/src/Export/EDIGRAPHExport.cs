/*
 * Builds an order package in a fixed temporary folder and zips it to the requested path. Generate
 * stores its arguments in fields, then runs the steps in a set order. Units are parsed from the
 * graph XML first because the article writer looks them up. The .EGI file and the optional plan
 * PNG must exist before the EDI step because their names are written into it. Zipping comes last
 * so that it picks up every file. When the transmit flag is set, the finished zip path is handed
 * to PlaceOrder.
 */
using EDIGraphImportExport.Helpers;
using EDIGraphImportExport.Transforms;
using EDIGraphImportExport.Units;
using EDIGraphImportExport.WebServiceOrdering;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace EDIGraphImportExport.Export
{
    public class EDIGRAPHExport
    {
        /// <summary>
        /// Each step reloads the report XML into its own XmlDocument rather than sharing one parsed
        /// copy.
        /// </summary>
        private string _xmlReport;
        private string _xmlGraph;
        private string _outputPath;
        private string _outputFilename;
        private string _orderNumber;
        private string _customerId;
        private string _zenbeRelVersion;
        /// <summary>
        /// These two names are set by GenerateOrder and SavePlan and read by GenerateEDI. The plan
        /// name is not assigned when the report carries no plan.
        /// </summary>
        private string _ediGraphFilename;
        private string _planGraphicFilename;
        /// <summary>
        /// GenerateArticles claims these units one at a time by setting their Id. GenerateGeneric
        /// writes every unit again by type, whether claimed or not.
        /// </summary>
        List<EDIGraphUnit> _units;

        public EDIGRAPHExport()
        {
            _units = new List<EDIGraphUnit>();
        }

        public void Generate(string outputFilename, string zenbeRelVersion, string orderNumber, string customerId, string xmlReport, string xmlGraph, bool transmitOrderToHacker)
        {
            _xmlReport = xmlReport;
            _xmlGraph = xmlGraph;
            // The folder name is fixed, so every call reuses the same folder under the temp path.
            // CleanFolder then removes files left by an earlier run so they are not zipped with
            // this order; only files directly in the folder are removed.
            _outputPath = Path.Combine(Path.GetTempPath(), "order");
            Directory.CreateDirectory(_outputPath);
            CleanFolder(_outputPath);

            _outputFilename = outputFilename;
            _orderNumber = orderNumber;
            _customerId = customerId;
            _zenbeRelVersion = zenbeRelVersion;

            // GenerateUnits must run before GenerateOrder, because GenerateArticles matches report
            // items against _units.
            GenerateUnits();
            GenerateOrder();
            // GenerateOrder and SavePlan set the two file names that GenerateEDI passes to the
            // transform, so both run before it.
            SavePlan();
            GenerateEDI();
            GenerateZipFile();
            // The flag only decides whether the finished zip is handed on; the package is built
            // either way.
            if (transmitOrderToHacker)
            {
                PlaceOrder order = new PlaceOrder(orderNumber);
                order.Go(_outputFilename);
            }
        }

        /// <summary>
        /// Each EDIGraph/EDIGraphUnit element becomes one unit, in document order. LoadXml throws
        /// on malformed graph XML before any unit is added.
        /// </summary>
        private void GenerateUnits()
        {
            XmlDocument graph = new XmlDocument();
            graph.LoadXml(_xmlGraph);
            XmlNodeList units = graph.SelectNodes("EDIGraph/EDIGraphUnit");
            List<string> warnings = new List<string>();

            foreach (XmlNode node in units)
            {
                EDIGraphUnit unit = EDIGraphUnit.GetEDIGraphUnit(node, warnings);
                _units.Add(unit);
            }
        }

        private void GenerateOrder()
        {
            XmlDocument report = new XmlDocument();
            report.LoadXml(_xmlReport);

            // The .EGI file is named after the order number, so order 4711 gives 4711.EGI in the
            // package folder.
            _ediGraphFilename = Path.Combine(_outputPath, _orderNumber + ".EGI");
            using (StreamWriter output = File.CreateText(_ediGraphFilename))
            {
                output.WriteLine("[Global]");
                output.WriteLine("Version=" + _zenbeRelVersion + " EDIGRAPH_V1.51");

                XmlNode clientName = report.SelectSingleNode("PriceData/ClientDetails/client");
                if (!string.IsNullOrEmpty(clientName?.InnerText))
                {
                    output.WriteLine("Name=" + clientName.InnerText);
                }
                output.WriteLine("Number=" + _orderNumber);
                
                // Draw date and time come from the local clock, as day.month.four-digit-year and
                // 24-hour hours:minutes.
                DateTime now = DateTime.Now;
                string drawDate = now.ToString("dd.MM.yyyy");
                string drawTime = now.ToString("HH:mm");

                output.WriteLine("DrawDate=" + drawDate);
                output.WriteLine("DrawTime=" + drawTime);
                
                // Manufacturer falls back to the literal word when the first catalogue's
                // Manufacturer_ID is missing or empty. The same value is repeated in every article
                // section.
                string manufacturer = "Manufacturer";
                XmlNode manufacturerNumber = report.SelectSingleNode("PriceData/Catalogues/Catalogue/Catalogue_ID/Manufacturer_ID");
                if (manufacturerNumber != null && !string.IsNullOrEmpty(manufacturerNumber.InnerText))
                {
                    manufacturer = manufacturerNumber.InnerText;
                }
                output.WriteLine("Manufacturer=" + manufacturer);
                
                // Each room value keeps its literal default when its node is missing or empty. A
                // report with no RoomDetails therefore writes RoomHeight=2400, WorkTopLevel=800
                // and PlinthHeight=150.
                string roomHeight = "2400";            
                XmlNode roomHeightNode = report.SelectSingleNode("PriceData/RoomDetails/Height");
                if (roomHeightNode != null && !string.IsNullOrEmpty(roomHeightNode.InnerText))
                {
                    roomHeight = roomHeightNode.InnerText;
                }

                string plinthHeight = "150";
                XmlNode plinthHeightNode = report.SelectSingleNode("PriceData/RoomDetails/PlinthHeight");
                if (plinthHeightNode != null && !string.IsNullOrEmpty(plinthHeightNode.InnerText))
                {
                    plinthHeight = plinthHeightNode.InnerText;
                }

                string workTopHeight = "800";
                XmlNode workTopNode = report.SelectSingleNode("PriceData/RoomDetails/WorktopBaseHeight");
                if (workTopNode != null && !string.IsNullOrEmpty(workTopNode.InnerText))
                {
                    workTopHeight = workTopNode.InnerText;
                }

                output.WriteLine("RoomHeight=" + roomHeight);
                output.WriteLine("WorkTopLevel=" + workTopHeight);
                output.WriteLine("PlinthHeight=" + plinthHeight);

                GenerateArticles(output, report, manufacturer);
                GenerateGeneric(output, report);

                output.Close();
            }
        }

        /// <summary>
        /// Writes one [Article_NNNN] section for each cluster item that has a Code, in cluster
        /// order and then item order. RefNo counts from 100 across all clusters and advances only
        /// for written articles, so three items where the second lacks a Code give RefNo 100 and
        /// 101.
        /// </summary>
        private void GenerateArticles(StreamWriter output, XmlDocument doc, string manufacturerId)
        {
            int ref_no = 100;
            XmlNodeList clusters = doc.SelectNodes("PriceData/Cluster");
            foreach(XmlNode cluster in clusters)
            {
                XmlNodeList items = cluster.SelectSingleNode("ItemsExpanded").SelectNodes("Item");
                foreach (XmlNode item in items)
                {
                    string zenbeRelCode = "";
                    XmlNode codeNode = item.SelectSingleNode("Code");
                    if (codeNode != null && !string.IsNullOrEmpty(codeNode.InnerText))
                    {
                        zenbeRelCode = codeNode.InnerText;
                    }

                    if (zenbeRelCode == string.Empty)
                    {
                        continue;
                    }

  
                    // Index defaults to 1 when it is missing or empty; when it is present but not
                    // an integer, TryParse leaves 0. The value is zero-padded to four digits, so
                    // Index 7 gives [Article_0007], and it is repeated as RefPos.
                    int zenbeRelIndex = 1;
                    XmlNode indexNode = item.SelectSingleNode("Index");
                    if (indexNode != null && !string.IsNullOrEmpty(indexNode.InnerText))
                    {
                        int.TryParse(indexNode.InnerText, out zenbeRelIndex);
                    }

                    output.WriteLine(string.Format("[Article_{0:0000}]", zenbeRelIndex));

                    string name = "";
                    XmlNode nameNode = item.SelectSingleNode("EDIOrderCode");
                    if (nameNode != null && !string.IsNullOrEmpty(nameNode.InnerText))
                    {
                        name = nameNode.InnerText;
                    }
                    if (name == string.Empty)
                    {
                        name = zenbeRelCode;
                    }

                    output.WriteLine("Name=" + name);

         
                    // FindUnitByCode returns the first unclaimed unit with this Code. Writing a
                    // non-empty Id claims that unit, so a second item with the same Code is
                    // matched to the next such unit. Name is never empty here because it falls
                    // back to the Code.
                    EDIGraphUnit unit = FindUnitByCode(zenbeRelCode);
                    // Position and Measure lines are written only for items matched to a unit.
                    // Unmatched items still get the RefPos to PolyType lines below.
                    if (unit != null)
                    {
                        if (string.IsNullOrEmpty(unit.Id))
                        {
                            unit.Id = name;
                        }

                        if (unit != null)
                        {
                            output.WriteLine(string.Format("RefPntX={0}", unit.PositionX));
                            output.WriteLine(string.Format("RefPntY={0}", unit.PositionY));
                            output.WriteLine(string.Format("RefPntZ={0}", unit.PositionZ));
                            output.WriteLine(string.Format("AngleZ={0}", EDIOrderHelper.ZenbeRelToEDIAngle(unit.Orientation)));
                        }

                        string width = "";
                        string depth = "";
                        string height = "";
                        XmlNode dimensions = item.SelectSingleNode("Dimensions");
                        // When several Dimension elements share a name, the last one wins, and
                        // other names are ignored. Width, Depth and Height go to Measure_B,
                        // Measure_T and Measure_H, each only when non-empty.
                        XmlNodeList dimension = dimensions.SelectNodes("Dimension");
                        foreach (XmlNode dim in dimension)
                        {
                            XmlAttribute nameAtt = dim.Attributes["Name"];
                            XmlAttribute valueAtt = dim.Attributes["Value"];
                            switch (nameAtt.Value)
                            {
                                case "Width":
                                    width = valueAtt.Value;
                                    break;
                                case "Depth":
                                    depth = valueAtt.Value;
                                    break;
                                case "Height":
                                    height = valueAtt.Value;
                                    break;
                            }
                        }

                        if (!string.IsNullOrEmpty(width))
                        {
                            output.WriteLine("Measure_B=" + width);
                        }
                        if (!string.IsNullOrEmpty(depth))
                        {
                            output.WriteLine("Measure_T=" + depth);
                        }
                        if (!string.IsNullOrEmpty(height))
                        {
                            output.WriteLine("Measure_H=" + height);
                        }
                    }
                    
                    // Hinge takes the item's DoorClosing text, or an empty value when that element
                    // is missing.
                    string doorClosing = item.GetNodeText("DoorClosing", "");
                    output.WriteLine(string.Format("RefPos={0}", zenbeRelIndex));
                    output.WriteLine(string.Format("RefNo={0}", ref_no++));
                    output.WriteLine("Manufacturer=" + manufacturerId);
                    output.WriteLine("Hinge=" + doorClosing);
                    output.WriteLine("Shape=0");
                    output.WriteLine("ConstructionType=");
                    output.WriteLine("PolyType=0");
                }
         
            }

        }

        /// <summary>
        /// Writes one section per unit according to Type: 0 as a wall, 1 as a window and 2 as a
        /// door; any other type produces nothing. Each kind has its own counter, so types 0, 2, 0
        /// give Wall_0001, Door_0001 and Wall_0002.
        /// </summary>
        private void GenerateGeneric(StreamWriter output, XmlDocument content)
        {
            int wall_num = 1;
            int window_num = 1;
            int door_num = 1;

            foreach (EDIGraphUnit unit in _units)
            {
                switch (unit.Type)
                {
                    case 0:
                        int angleLeft = 135;
                        int angleRight = 135;
                        int angle = EDIOrderHelper.ZenbeRelToEDIAngle(unit.Orientation);

                        output.WriteLine(string.Format("[Wall_{0:0000}]", wall_num));
                        output.WriteLine(string.Format("RefPntX={0}", unit.PositionX));
                        output.WriteLine(string.Format("RefPntY={0}", unit.PositionY));
                        output.WriteLine(string.Format("RefPntZ={0}", unit.PositionZ));
                        output.WriteLine(string.Format("Width={0}", unit.Width));
                        output.WriteLine(string.Format("Depth={0}", unit.Depth));
                        output.WriteLine(string.Format("Height={0}", unit.Height));
                        output.WriteLine(string.Format("AngleLeft={0}", angleLeft));
                        output.WriteLine(string.Format("AngleRight={0}", angleRight));
                        output.WriteLine(string.Format("AngleZ={0}", angle));
                        wall_num++;
                        break;

                    case 1:
                        int angleZ = EDIOrderHelper.ZenbeRelToEDIAngle(unit.Orientation);

                        output.WriteLine(string.Format("[Window_{0:0000}]", window_num));
                        output.WriteLine(string.Format("RefPntX={0}", unit.PositionX));
                        output.WriteLine(string.Format("RefPntY={0}", unit.PositionY));
                        output.WriteLine(string.Format("RefPntZ={0}", unit.PositionZ));
                        output.WriteLine(string.Format("Width={0}", unit.Width));
                        output.WriteLine(string.Format("Depth={0}", unit.Depth));
                        output.WriteLine(string.Format("Height={0}", unit.Height));
                        output.WriteLine(string.Format("AngleZ={0}", angleZ));
                        window_num++;
                        break;

                    case 2:
                        // Only the value 1 selects R and O. Any other value, including a missing
                        // node read as 0, gives L and I.
                        string hinge = unit.Hinged == 1 ? "R" : "L";
                        string opening = unit.Opening == 1 ? "O" : "I";

                        int angleZ2 = EDIOrderHelper.ZenbeRelToEDIAngle(unit.Orientation);
                        output.WriteLine(string.Format("[Door_{0:0000}]", door_num));
                        output.WriteLine(string.Format("RefPntX={0}", unit.PositionX));
                        output.WriteLine(string.Format("RefPntY={0}", unit.PositionY));
                        output.WriteLine(string.Format("RefPntZ={0}", unit.PositionZ));
                        output.WriteLine(string.Format("Width={0}", unit.Width));
                        output.WriteLine(string.Format("Depth={0}", unit.Depth));
                        output.WriteLine(string.Format("Height={0}", unit.Height));
                        output.WriteLine(string.Format("AngleZ={0}", angleZ2));
                        output.WriteLine("Hinge=" + hinge);
                        output.WriteLine("Opening=" + opening);
                        door_num++;
                        break;
                }
            }

        }

        private void GenerateEDI()
        {      
            // order.edi sits next to the .EGI and PNG so that it goes into the zip. When the
            // report has more than one catalogue, the transform returns a localised text instead,
            // and that text is what gets written.
            string ediFilename = Path.Combine(_outputPath, "order.edi");
            EDIFACTPricingReportTransform ediTransform = new EDIFACTPricingReportTransform(_orderNumber, _customerId, _ediGraphFilename, _planGraphicFilename);
            string ediData = ediTransform.TransformReport(string.Empty, _xmlReport);
            File.WriteAllText(ediFilename, ediData);
        }

        /// <summary>
        /// The plan is written only when PriceData/PlanPngBase64 exists, and FromBase64String
        /// throws on invalid Base64, which stops Generate before the EDI and zip steps. Without a
        /// plan, no PNG is packed, and on a fresh instance the EDI plan reference carries no file
        /// name.
        /// </summary>
        private void SavePlan()
        {           
            XmlDocument report = new XmlDocument();
            report.LoadXml(_xmlReport);
            XmlNode planBase64 = report.SelectSingleNode("PriceData/PlanPngBase64");
            if (planBase64 == null) { return; }

            byte[] pngData = System.Convert.FromBase64String(planBase64.InnerText);
            _planGraphicFilename = Path.Combine(_outputPath, _orderNumber + "_A01.png");
            File.WriteAllBytes(_planGraphicFilename, pngData);
        }

        /// <summary>
        /// CreateFromDirectory fails when the target file already exists, so any old zip is deleted
        /// first; File.Delete does nothing when the file is absent.
        /// </summary>
        private void GenerateZipFile()
        {
            File.Delete(_outputFilename);
            ZipFile.CreateFromDirectory(_outputPath, _outputFilename);
        }

        private void CleanFolder(string path)
        {
            string[] fileNames = Directory.GetFiles(path);

            foreach (string fileName in fileNames)
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Returns the first unit with this Code whose Id is still empty, or null when none is
        /// left. The match uses ordinal, case-sensitive string equality.
        /// </summary>
        private EDIGraphUnit FindUnitByCode(string code)
        {
            foreach (EDIGraphUnit unit in _units)
            {
                if (unit.Code == code && string.IsNullOrEmpty(unit.Id))
                {
                    return unit;
                }
            }

            return null;
        }

    }
}
