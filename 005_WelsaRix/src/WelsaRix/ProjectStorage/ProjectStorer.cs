using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using CatalogueBasedPricing.PublicAccess;
using EDIGraphImportExport.Helpers;
using WelsaRix.ArticadEmbedded;
using WelsaRix.ProjectData;
using WelsaRix.UserInterface.ControlHelpers;

namespace WelsaRix.ProjectStorage
{
    internal static class ProjectStorer
    {
        /// <summary>
        /// Saves the project data to a file.
        /// </summary>
        /// <param name="filePath">The name of the project file.</param>
        /// <param name="projectDatabase">The scraped-out manufacturers data.</param>
        /// <param name="roomSystemIndex">Index of the room system corresponding to the ManufacturersCodes data.</param>
        /// <param name="catalogueAppliancesFilePath">The file path of the XML manufacturers' appliance data</param>
        /// <param name="catalogueAppliancesFileContent">The XML content of the manufacturers' appliance data</param>
        /// <param name="appliancePricingDataSource">The price data source for appliances. May be <see langword="null"/></param>
        /// <param name="exportFiltersToXml">Caller-supplied function to export filter presentations to XML in a ProjectFile context</param>
        /// <param name="currentSelectionsAndPosition">Information about current selections and grid scroll positions</param>
        /// <param name="pricingTypesFilePath">File containing product price category definitions</param>
        /// <param name="report">Where progrss and error reports are written for user to see later.</param>
        /// <returns><see langword="true"/> on success, <see langword="false"/> on failure.</returns>
        public static bool SaveProject(string filePath, ProjectDatabase projectDatabase, int roomSystemIndex, string catalogueAppliancesFilePath, string catalogueAppliancesFileContent, INonJalnetixPricingDataSource appliancePricingDataSource, Action<XmlWriter> exportFiltersToXml, GridSelectionAndScrollPosition currentSelectionsAndPosition, string pricingTypesFilePath, List<string> report)
        {
            XmlWriter writer = null;
            try
            {
                writer = XmlWriter.Create(filePath, new XmlWriterSettings { Indent = true, IndentChars = "\t" });
                writer.WriteStartDocument();

                writer.WriteStartElement("ManufacturersCodesProject");

                writer.WriteElementString("ArticadRoomSystemIndex", roomSystemIndex.ToString());

                writer.WriteElementString("CatalogueAppliancesFilePath", catalogueAppliancesFilePath);
                writer.WriteElementString("CatalogueAppliancesFileContent", catalogueAppliancesFileContent);

                if (appliancePricingDataSource != null)
                {
                    writer.WriteStartElement("AppliancePricing");
                    appliancePricingDataSource.WriteOutXml(writer);
                    writer.WriteEndElement();
                }

                projectDatabase.WriteXml(writer);

                if (exportFiltersToXml != null)
                {
                    writer.WriteStartElement("Filters");
                    exportFiltersToXml(writer);
                    writer.WriteEndElement();
                }


                writer.WriteStartElement("CurrentSelectionsAndPosition");
                currentSelectionsAndPosition?.ExportToXml(writer, rec => projectDatabase.GetAllRecords().ToList().IndexOf(rec));
                writer.WriteEndElement();

                //Added at the end to stop earlier code breaking
                writer.WriteElementString("PricingTypesFilePath", pricingTypesFilePath);

                writer.WriteEndElement();

                writer.WriteEndDocument();
            }
            catch (Exception ex)
            {
                report.Add($"ERROR: could not save project to file {filePath}: {ex.Message}");

                return false;
            }
            finally
            {
                //Make sure file is flushed and closed, even if we early-exit for an error
                writer?.Close();
            }

            //----------------------------------------------
            // Do sanity check on the file. A failure of physical data storage could cause this!
            var errors = new List<string>();
            bool passed = DoProjectFileSanityCheck(filePath, projectDatabase, errors);
            if (passed) return true;

            report.Add($"ERROR: The saved file \"{filePath}\" contains the following errors:");
            report.AddRange(errors.Select(line => $"    {line}"));
            report.Add("If you have just overwritten a working version of your data, locate a backup immediately.");
            report.Add("You could retry this save operation, but there is no guarantee of success.");
            report.Add("If you close down the Generic Catalogue Editor with no alternative source of your project data in place, you may lose your entire project.");
            report.Add("Please report this entire error message to the developers.");


            return false;
        }

        /// <summary>
        /// Tests the a saved file against the known project data.
        /// </summary>
        /// <param name="filePath">The project file's file path.</param>
        /// <param name="projectDatabase">The project database.</param>
        /// <param name="report">Records progress.</param>
        /// <returns><see langword="true"/> of success</returns>
        private static bool DoProjectFileSanityCheck(string filePath, ProjectDatabase projectDatabase, List<string> report)
        {
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.Load(filePath);
            }
            catch (Exception ex)
            {
                report.Add($"ERROR: Could not load file: {ex.Message}");
                return false;
            }

            var rootNode = xmlDocument.SelectSingleNode("/ManufacturersCodesProject");
            if (rootNode == null)
            {
                report.Add($"ERROR: file is invalid ArtiCAD Manufacturers' Codes Project file. ManufacturersCodesProject root node missing.");
                return false;
            }

            int roomSystemIndex = rootNode.GetNodeInt("ArticadRoomSystemIndex", -1);
            if (roomSystemIndex == -1)
            {
                report.Add($"ERROR: file is invalid ArtiCAD Manufacturers' Codes Project file. ArticadRoomSystemIndex node missing.");
                return false;
            }

            var unitsNode = rootNode.SelectSingleNode("Units");
            if (unitsNode == null)
            {
                report.Add($"ERROR: file is invalid - it has no Units node.");
                return false;
            }

            int unitsFromDatabase = projectDatabase.GetAllRecords().Length;
            if (unitsFromDatabase != 0)
            {
                XmlNodeList unitNodes = unitsNode.SelectNodes("Unit");
                if (unitNodes == null)
                {
                    report.Add($"ERROR: file contains no units.");
                    return false;
                }

                if (unitNodes.Count != unitsFromDatabase)
                {
                    report.Add($"ERROR: file contains {unitNodes.Count} units, whereas project contains {unitsFromDatabase} units.");
                    return false;
                }
            }


            int priceFromDatabase = projectDatabase.PricingDataSource?.AllRecords.Length ?? 0;
            if (priceFromDatabase != 0)
            {
                var priceNode = rootNode.SelectSingleNode("PricingData");
                if (priceNode == null)
                {
                    report.Add($"ERROR: file contains no PricingData node.");
                    return false;
                }

                XmlNodeList priceNodes = priceNode.SelectNodes("PriceRecord");
                if (priceNodes == null)
                {
                    report.Add($"ERROR: file contains no price records.");
                    return false;
                }

                if (priceNodes.Count != priceFromDatabase)
                {
                    report.Add($"ERROR: file contains {priceNodes.Count} pricing reocrds, whereas project contains {priceFromDatabase} pricing reocrds.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Loads project data, setting up all of the application's data-storage parameters from 
        /// what is held in the saved XML file.
        /// </summary>
        /// <param name="filePath">The file from which to load</param>
        /// <param name="codesDatabase">The project database created by this method</param>
        /// <param name="articadRoomSystemIndex">The room system index. If different from that on the project record, re-loads the room system data</param>
        /// <param name="changeToRoomSystem">Caller-supplied action. Sets the default room system to the supplied room system index, or warns the user if that room system doesn't exist in the profile data</param>
        /// <param name="pricingTypesFilePath">(ref param). If the loaded data doesn't have a file path in it (an older data file), uses the current value of pricingTypesFilePath. If the data file-path has a value in it, uses that as the destination value of this parameter.</param>
        /// <param name="catalogueAppliancesFilePath">(ref param). If the loaded data doesn't have a file path in it (an older data file), the current value of this is forgotten</param>
        /// <param name="catalogueAppliancesFileContent">(ref param). If the loaded data doesn't have a file path in it (an older data file), the current value of this is forgotten</param>
        /// <param name="appliancePricingDataSource">The project pricing data source</param>
        /// <param name="loadInManufacturersApplianceData">Called if the data contains a catalogue appliance file - calls to something that loads in the manufacturers' appliance data</param>
        /// <param name="getOriginalUnitdefinition">Given a data store entry, if you can look up the original unit definition which this is based on, returns it. Otherwise, returns <see langword="null"/></param>
        /// <param name="doorArrangmentUiHelper">Manager of the known custom door arrangements form to the UI</param>
        /// <param name="buildFiltersFromXml">Given a specially-formed `Filters` node XML, builds the filtering data structures from it</param>
        /// <param name="gridSelectionAndScrollPosition">Selection and scroll-postiion information - populates this when done.</param>
        /// <param name="report">Where to write errors to, if any. If this list contains any entries on completion, the data may be corrupt</param>
        /// <returns><see langword="true"/> if the project was loaded, <see langword="false"/> otherwise.</returns>
        public static bool LoadProject(string filePath, ref ProjectDatabase codesDatabase, ref int articadRoomSystemIndex, Func<int, bool> changeToRoomSystem, ref string pricingTypesFilePath, ref string catalogueAppliancesFilePath, ref string catalogueAppliancesFileContent, ref INonJalnetixPricingDataSource appliancePricingDataSource, Action loadInManufacturersApplianceData, Func<ProjectDatabaseRecord, Units.UnitDefinition> getOriginalUnitdefinition, DoorArrangmentUiHelper doorArrangmentUiHelper, Action<XmlNode> buildFiltersFromXml, GridSelectionAndScrollPosition gridSelectionAndScrollPosition, List<string> report)
        {
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.Load(filePath);
            }
            catch (Exception ex)
            {
                report.Add($"ERROR: Could not load file {filePath}: {ex.Message}");
                return false;
            }

            //-------------------------------------------------------------
            var projectNode = xmlDocument.SelectSingleNode("/ManufacturersCodesProject");
            if (projectNode == null)
            {
                report.Add($"ERROR: file \"{filePath}\" is not an ArtiCAD Manufacturers' Codes Project file. XML file is missing ManufacturersCodesProject root node");
                return false;
            }

            //-------------------------------------------------------------
            //Very important to check for this and switch room systems if needed.
            //If room systems change, other processes fall over.
            int projectRoomSystemIndex = projectNode.GetNodeInt("ArticadRoomSystemIndex", -1);
            if (projectRoomSystemIndex != -1 && projectRoomSystemIndex != articadRoomSystemIndex)
            {
                RoomSystemManager roomSystemManager = new RoomSystemManager();

                int oldRoomSystemIndex = articadRoomSystemIndex;
                var oldProjectRoomSystemTag = roomSystemManager.RoomSystems.FirstOrDefault(rs => rs.SystemIndex == oldRoomSystemIndex);
                string oldRoomSystemTagReport = oldProjectRoomSystemTag == null ? "" : $" [{oldProjectRoomSystemTag}]";

                var newProjectRoomSystemTag = roomSystemManager.RoomSystems.FirstOrDefault(rs => rs.SystemIndex == projectRoomSystemIndex);
                if (newProjectRoomSystemTag == null)
                {
                    report.Add($"ERROR: Cannot load project file {filePath} because it references unknown Room System index \"{projectRoomSystemIndex}\".");
                    return false;
                }

                DialogResult confirmSwitch = MessageBox.Show($"The selected project uses a different Room System [{newProjectRoomSystemTag.SystemName}] from the one currently loaded{oldRoomSystemTagReport}. Catalogue Editor will need to switch room systems. This may take some time. Do you wish to continue to load the project?", "Room System Realignment", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                if (confirmSwitch != DialogResult.OK)
                {
                    report.Add($"Did not load file {filePath}; user declined to switch room system.");
                    return false;
                }


                if (!changeToRoomSystem(projectRoomSystemIndex))
                {
                    report.Add($"Did not load file {filePath}; unable to switch room system.");
                    return false;
                }

                articadRoomSystemIndex = projectRoomSystemIndex;
                roomSystemManager.SetDefaultRoomSystem(articadRoomSystemIndex);

                Properties.Settings.Default.LastDoorArrangementFile = roomSystemManager.DoorArrangementsFilePath;
                Properties.Settings.Default.LastApplianceDefinitionsFile = roomSystemManager.DefaultApplianceDefinitionsFilePath;
                Properties.Settings.Default.LastApplianceGroupsFile = roomSystemManager.ApplianceGroupsFilePath;
                Properties.Settings.Default.LastBaseUnitFile = roomSystemManager.BaseUnitDefinitionsFilePath;
                Properties.Settings.Default.LastUserBaseUnitFile = roomSystemManager.UserBaseUnitDefinitionsFilePath;
                Properties.Settings.Default.LastWallUnitFile = roomSystemManager.WallUnitDefinitionsFilePath;
                Properties.Settings.Default.LastUserWallUnitFile = roomSystemManager.UserWallUnitDefinitionsFilePath;
                Properties.Settings.Default.Save();

                pricingTypesFilePath = roomSystemManager.PricingTypesFilePath;
            }


            //-------------------------------------------------------------
            codesDatabase = new ProjectDatabase();


            catalogueAppliancesFilePath = projectNode.GetNodeText("CatalogueAppliancesFilePath", "");
            catalogueAppliancesFileContent = projectNode.GetNodeText("CatalogueAppliancesFileContent", "");

            XmlNode pricingTypesFilePathNode = projectNode.SelectSingleNode("PricingTypesFilePath");
            if (pricingTypesFilePathNode != null)
            {
                string pricingTypesFileUnderConsideration = pricingTypesFilePathNode.InnerText;
                if (!string.IsNullOrEmpty(pricingTypesFileUnderConsideration) && System.IO.File.Exists(pricingTypesFileUnderConsideration))
                    pricingTypesFilePath = pricingTypesFileUnderConsideration;
            }

            //Load up the appliance pricing data. It might not be there, if we are dealing with an ancient saved file.
            XmlNode appliancePricingDataNode = projectNode.SelectSingleNode("AppliancePricing/PricingData");
            if (appliancePricingDataNode != null)
                appliancePricingDataSource = NonJalnetixPriceDataCreator.CreateFromXmlNode(appliancePricingDataNode, pricingTypesFilePath, report);

            if (catalogueAppliancesFilePath != string.Empty) 
                loadInManufacturersApplianceData();

            codesDatabase.ImportFromXml(projectNode, pricingTypesFilePath, report);

            //------------------------------------------------------
            var unitsWithInvalidTtypes = new ConcurrentBag<ProjectDatabaseRecord>();
            Parallel.ForEach(codesDatabase.GetAllRecords(), record =>
            {
                //There might not have been a unit to override, if it was removed from the original data set.
                Units.UnitDefinition originalDefinition = getOriginalUnitdefinition(record);

                if (originalDefinition == null && record.Ttype != "")
                    unitsWithInvalidTtypes.Add(record);
                else
                    record.InjectFixedDataFromOriginalDefinition(originalDefinition);
            });

            if (unitsWithInvalidTtypes.Any())
            {
                report.Add($"The following Units have invalid unit type references:");
                report.AddRange(unitsWithInvalidTtypes.Select(rec => $"    {rec.Code} {rec.Title}: invalid type \"{rec.Ttype}\""));
            }

            doorArrangmentUiHelper.AssimilateProjectSpecificCustomDoorArrangements(codesDatabase.GetAllCustomDoorArrangementDefinitionsInUse());

            //------------------------------------------------------
            var filterDataNode = projectNode.SelectSingleNode("Filters");
            if (filterDataNode != null)
                buildFiltersFromXml(filterDataNode);

            //------------------------------------------------------
            //Let's see if codes match
            string[] duplicateCodeCheck = codesDatabase.FindDuplicateCodes();
            report.AddRange(duplicateCodeCheck.Select(duplicateCode => $"ERROR: Duplicate code \"{duplicateCode}\""));

            //------------------------------------------------------
            XmlNode currentSelectionsAndPositionNode = projectNode.SelectSingleNode("CurrentSelectionsAndPosition");
            //If it is null, this is an old project. Caller will handle default condition


            if (currentSelectionsAndPositionNode != null)
            {
                var database = codesDatabase;

                gridSelectionAndScrollPosition.ImportFromXml(currentSelectionsAndPositionNode, index =>
                {
                    var allRecords = database.GetAllRecords();
                    return index < 0 || index >= allRecords.Length ? null : allRecords[index];
                });
            }


            return true;
        }
    }
}
