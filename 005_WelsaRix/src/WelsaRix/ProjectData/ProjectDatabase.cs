/*
 * Keeps an ordered in-memory list of project unit records, the pricing data source they link to,
 * and a saved category order for base and wall units. Records come from a project XML node
 * (ImportFromXml), from code-definition lines (BuildFromCodes) or from price records
 * (AugmentFromNonJalnetixPriceDataRecords). Links to pricing are held as both a PriceRecord
 * reference and a PriceRecordIndex, which is a position in PricingDataSource.AllRecords. WriteXml
 * saves records, category order and pricing, plus a PricingLinked flag that ImportFromXml reads
 * back to decide whether the saved indices can be reused. Several methods work on records in
 * parallel; BuildFromCodes and AugmentFromNonJalnetixPriceDataRecords lock _records and report
 * around their appends.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using CatalogueBasedPricing.PublicAccess;
using EDIGraphImportExport.Helpers;
using WelsaRix.Appliances;
using WelsaRix.Doors;
using WelsaRix.Units;


namespace WelsaRix.ProjectData
{
    internal class ProjectDatabase
    {
        /// <summary>
        /// Joins a silo's category names into the text of one XML element and splits them again on
        /// import, so a category name containing this sequence would come back as two names.
        /// </summary>
        private const string CategoriesSeparator = "@@@@";
        /// <summary>
        /// List order matters: WriteXml saves records in this order, ImportFromXml restores them in
        /// file order, and AddRecord positions new records relative to existing ones.
        /// </summary>
        private readonly List<ProjectDatabaseRecord> _records = new List<ProjectDatabaseRecord>();
        /// <summary>
        /// Only BaseUnits and WallUnits have entries, and WriteXml and GetCategories index the
        /// dictionary directly, so both keys must stay present.
        /// </summary>
        private readonly Dictionary<UnitSilo.SiloType, string[]> _categoriesOrder = new Dictionary<UnitSilo.SiloType, string[]>
            {{UnitSilo.SiloType.BaseUnits, new string[0]}, {UnitSilo.SiloType.WallUnits, new string[0]}};
        /// <summary>
        /// Stays null until an import, build, restore or overwrite sets it; while it is null,
        /// WriteXml writes no pricing data.
        /// </summary>
        public INonJalnetixPricingDataSource PricingDataSource { get; private set; }
        /// <summary>
        /// Becomes true once ImportFromXml has found a PricingData node, because that node is what
        /// RestorePricing rebuilds from.
        /// </summary>
        public bool CanRestorePricing => _lastPricingNodeReadFromProjectFile != null;

        /// <summary>
        /// Inserts the record just after afterThis, or at the front when afterThis is null or not
        /// in the list. Example: with [A, B, C] and afterThis B, IndexOf gives 1, so the insert
        /// goes at index 2 and the list becomes [A, B, X, C].
        /// </summary>
        public void AddRecord(ProjectDatabaseRecord record, ProjectDatabaseRecord afterThis)
        {
            if (afterThis == null || !_records.Contains(afterThis))
                _records.Insert(0, record);
            else
                _records.Insert(1 + _records.IndexOf(afterThis), record);
        }

        /// <summary>
        /// A record that is not in the list is ignored silently; otherwise only its first
        /// occurrence is removed.
        /// </summary>
        public void DeleteRecord(ProjectDatabaseRecord record)
        {
            var targetIndex = _records.IndexOf(record);
            if (targetIndex < 0 || targetIndex > _records.Count - 1)
            {
                return;
            }
            _records.Remove(record);
        }

        /// <summary>
        /// Returns a new array, so reordering it leaves the project unchanged, but its elements are
        /// the same record objects the project holds.
        /// </summary>
        public ProjectDatabaseRecord[] GetAllRecords()
        {
            return _records.ToArray();
        }

        /// <summary>
        /// The element names written here (Units/Unit, Categories, PricingLinked) are the ones
        /// ImportFromXml selects, so they must change together.
        /// </summary>
        public void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("Units");
            foreach (var record in _records)
            {
                xmlWriter.WriteStartElement("Unit");
                record.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            // Example: ["Sinks", "Corner"] becomes "Sinks@@@@Corner". An empty order becomes an
            // empty string, which reads back as no categories because the split removes empty
            // entries.
            var buCategories = string.Join(CategoriesSeparator, _categoriesOrder[UnitSilo.SiloType.BaseUnits]);
            var wuCategories = string.Join(CategoriesSeparator, _categoriesOrder[UnitSilo.SiloType.WallUnits]);
            xmlWriter.WriteStartElement("Categories");
            xmlWriter.WriteElementString("BaseUnits", buCategories);
            xmlWriter.WriteElementString("WallUnits", wuCategories);
            xmlWriter.WriteEndElement(); // categories

            // With no pricing source nothing is written here, so a later import finds no
            // PricingData node and falls back to an external pricing file path.
            PricingDataSource?.WriteOutXml(xmlWriter);
            // The element is always empty; only its presence matters, telling ImportFromXml that
            // saved PriceRecordIndex values were written against the embedded pricing.
            xmlWriter.WriteElementString("PricingLinked", ""); // Flag.
        }
        
        /// <summary>
        /// Holds the PricingData node from the last import even after PricingDataSource has been
        /// replaced, so RestorePricing can rebuild the pricing as it was in the file.
        /// </summary>
        private XmlNode _lastPricingNodeReadFromProjectFile; // For history tracking and repair.

        /// <summary>
        /// Will also regenerate the pricing links that existed well before that, so don't call until after reading pricingFile.
        /// </summary>
        public void ImportFromXml(XmlNode rootNode, string pricingTypesFilePath, List<string> report)
        {
            // Units.
            var unitsNode = rootNode.SelectSingleNode("Units");
            // A missing Units node stops the import before any records, categories or pricing are
            // read.
            if (unitsNode == null)
            {
                report.Add("ERROR: Project file is invalid - it has no Units node.");
                return;
            }
            var unitNodes = unitsNode.SelectNodes("Unit");
            // When this is null the categories and pricing steps are skipped as well, since they
            // all sit in the else branch.
            if (unitNodes == null)
            {
                report.Add("WARNING: Project file contains no units.");
            }
            else
            {
                // Imported records are appended after any existing ones rather than replacing
                // them. Null placeholders are added first so each parallel worker writes only its
                // own slot and file order survives without locking. Example: with 3 existing
                // records and 5 Unit nodes, unit i goes to slot 3 + i, filling slots 3 to 7.
                var startIndex = _records.Count;
                var count = unitNodes.Count;
                // Growing the capacity first lets the AddRange below fill the slots without
                // reallocating.
                _records.Capacity += count;
                _records.AddRange(Enumerable.Repeat((ProjectDatabaseRecord)null, count));
                Parallel.For(0, count, index =>
                {
                    var record = new ProjectDatabaseRecord();
                    record.Inflate(unitNodes[index]);
                    _records[startIndex + index] = record;
                });

                // Runs only after every slot holds a record, so records with equal custom door
                // arrangements end up sharing one definition instance.
                ConsolidateCustomDoorArrangements();

                // Unit categories:
                var categoriesNode = rootNode.SelectSingleNode("Categories");
                if (categoriesNode != null)
                {
                    // A missing BaseUnits or WallUnits child reads as an empty string, which
                    // splits to an empty order for that silo.
                    string[] separators = { CategoriesSeparator };
                    var buCategories = categoriesNode.GetNodeText("BaseUnits", "");
                    SetCategoriesSortOrder(UnitSilo.SiloType.BaseUnits, buCategories.Split(separators, StringSplitOptions.RemoveEmptyEntries));
                    var wuCategories = categoriesNode.GetNodeText("WallUnits", "");
                    SetCategoriesSortOrder(UnitSilo.SiloType.WallUnits, wuCategories.Split(separators, StringSplitOptions.RemoveEmptyEntries));
                }
                
                // Pricing for codes file.
                _lastPricingNodeReadFromProjectFile = rootNode.SelectSingleNode("PricingData");
                // No pricing is embedded, so an external pricing file path is read instead. The
                // SourcePrcingFilePath element name is used only when SourcePricingFilePath gives
                // null.
                if (_lastPricingNodeReadFromProjectFile == null)
                {
                    // Project with no pricing inside, as generally would be expected from running the app in "Build from codes" mode, e.g., to produce output CatSup (but that mode is
                    // currently deprecated).
                    var externalSourcePricingFilePath = rootNode.GetNodeText("SourcePricingFilePath", null) ?? rootNode.GetNodeText("SourcePrcingFilePath", "");
                    {
                        if (!string.IsNullOrEmpty(externalSourcePricingFilePath))
                        {
                            if (File.Exists(externalSourcePricingFilePath))
                            {
                                // Builds an untitled source from the external file; any problems
                                // are added to report.
                                PricingDataSource = NonJalnetixPriceDataCreator.CreateUntitledFromPricingFile(externalSourcePricingFilePath, pricingTypesFilePath, "Unknown", "Unknown", false, true, report);
                            }
                            else
                            {
                                report.Add($"ERROR: The project refers to pricing file \"{externalSourcePricingFilePath}\", but this file does not exist. You will be able to edit within the project, but writing out the catalogue files will not magically produce the .Prices file out of thin air.");
                            }
                        }
                        else
                        {
                            report.Add("WARNING: The project does not refer to any pricing data. You will be able to edit within the project, but writing out the catalogue files will not magically produce the .Prices file out of thin air.");
                        }
                    }
                }
                else
                {
                    // The embedded node is parsed with the given pricing types file; a null result
                    // ends the import at the check below, with records left unlinked.
                    PricingDataSource = NonJalnetixPriceDataCreator.CreateFromXmlNode(_lastPricingNodeReadFromProjectFile, pricingTypesFilePath, report);
                }

                // Records and categories have already been loaded, so a project with no usable
                // pricing still opens for editing.
                if (PricingDataSource == null) return;

                var pricingLinkedNode = rootNode.SelectSingleNode("PricingLinked");
                // Saved indices are reused only when the file has both the PricingLinked flag and
                // embedded pricing. With pricing from an external file, the links are rebuilt by
                // code matching instead, since saved indices may not match that file's order.
                if (pricingLinkedNode == null || _lastPricingNodeReadFromProjectFile == null)
                {
                    // This telmerix project has no price record indicies i.e. with no pricing ... that's generally bad news!
                    RepairPricingRecordLinks(tryExistingIndex: false, indexMargin: 0, updateDateTimeStamp: false, report: report);
                }
                else
                {
                    // Normal case!
                    var priceRecords = PricingDataSource.AllRecords;
                    // Each saved index is a position in AllRecords. Example: with 10 price
                    // records, index 9 links to the last one, while index 10 is reported and
                    // leaves that record's PriceRecord as it was after Inflate.
                    foreach (var record in _records)
                    {
                        // -1 is the marker for a unit that has no price record.
                        if (record.PriceRecordIndex == -1)
                        {
                            record.PriceRecord = null;
                        }
                        else
                        {
                            var index = record.PriceRecordIndex;
                            if (index < 0 || index >= priceRecords.Length)
                                report.Add($"ERROR: Price Index [{record.PriceRecordIndex}] recorded in unit {record.Code} - {record.Title} is out of range. All pricing record matches are now suspicious.");
                            else
                                record.PriceRecord = priceRecords[index];
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns false and keeps the current source when no node was kept or the node cannot be
        /// parsed. Records' PriceRecord references are not updated here.
        /// </summary>
        public bool RestorePricing(string pricingTypesFilePath, List<string> report)
        {
            if (_lastPricingNodeReadFromProjectFile == null)
            {
                report.Add("There was no archived pricing.");
                return false;
            }

            var restoredSource = NonJalnetixPriceDataCreator.CreateFromXmlNode(_lastPricingNodeReadFromProjectFile, pricingTypesFilePath, report);
            if (restoredSource == null) return false;

            PricingDataSource = restoredSource;
            return true;
        }

        public void RepairPricingRecordLinks(bool tryExistingIndex, int indexMargin, bool updateDateTimeStamp, List<string> report)
        {
            // The "s" format gives a sortable local timestamp; null is passed on when the caller
            // does not want timestamps updated.
            var dateTimeStamp = updateDateTimeStamp ? DateTime.Now.ToString("s") : null;
            Parallel.ForEach(_records, record => ProjectRecordPricingLinkManager.GetPriceRecordForDesignRecord(record, PricingDataSource, tryExistingIndex, indexMargin, dateTimeStamp, report));
        }

        /// <summary>
        /// Links every project record whose Code equals a new pricing record's Code to that pricing
        /// record, then returns the new pricing records that matched nothing. Example: new records
        /// P (code A) and Q (code Z), with two project units coded A: both units link to P and the
        /// result is [Q]. The index comes from PricingDataSource, not from positions in
        /// newPricingRecords.
        /// </summary>
        internal INonJalnetixPriceDataRecord[] AssignPricingRecordsWhereCodesMatch(INonJalnetixPriceDataRecord[] newPricingRecords, string cause)
        {
            var usedPricingRecords = new ConcurrentBag<INonJalnetixPriceDataRecord>();
            var modificationTimeDateStamp = DateTime.Now.ToString("s");
            Parallel.ForEach(newPricingRecords, pricingRecord =>
            {
                var code = pricingRecord.Code;
                var result = _records.Where(rec => rec.Code == code).ToArray();
                // Unmatched pricing records never enter the bag, so they survive the Except below.
                if (!result.Any()) return;

                foreach (var record in result)
                {
                    // Checked before the assignment so the message can tell a replacement apart
                    // from a first link.
                    var overwriting = record.PriceRecord != null;
                    record.PriceRecord = pricingRecord;
                    record.PriceRecordIndex = PricingDataSource.GetRecordIndex(pricingRecord);
                    record.ModificationDateTime = modificationTimeDateStamp;
                    record.PriceRecordMatchingInformation = overwriting ? $"Overwritten due to {cause}" : $"Newly assigned during {cause}";
                }

                usedPricingRecords.Add(pricingRecord);
            });

            // Except uses default equality and returns distinct elements, so a record repeated in
            // the input appears at most once in the result.
            return newPricingRecords.Except(usedPricingRecords).ToArray();
        }

        /// <summary>
        /// Assume project records are all also in the codes records. In fact, they're taken from there, so they should be.
        /// This is only needed if pricing data is stored and used for database backref (which it currently is).
        /// </summary>
        public void BuildFromNonJalnetixDataSource(INonJalnetixPricingDataSource nonJalnetixPricingDataSource, string source, List<string> report)
        {
            // Must be set before the call below, because it looks up each price record's index in
            // PricingDataSource. Existing records are kept and one new unit is appended per price
            // record.
            PricingDataSource = nonJalnetixPricingDataSource;
            var priceRecords = nonJalnetixPricingDataSource.AllRecords;
            AugmentFromNonJalnetixPriceDataRecords(priceRecords, source, report);
        }

        /// <summary>
        /// Creates one unit per price record, already linked by index and reference, then reports
        /// duplicate codes across the whole project, including records that were there before.
        /// Because the loop runs in parallel, the new units are appended in no fixed order.
        /// </summary>
        public void AugmentFromNonJalnetixPriceDataRecords(INonJalnetixPriceDataRecord[] priceRecords, string source, List<string> report)
        {
            var dateTimeStamp = DateTime.Now.ToString("s");
            Parallel.ForEach(priceRecords, priceRecord =>
            {
                var index = PricingDataSource.GetRecordIndex(priceRecord);
                // A price record that is absent from PricingDataSource gets an error and no unit,
                // because its index would be invalid.
                if (index == -1)
                {
                    lock (report)
                    {
                        report.Add($"ERROR: Could not create unit from pricing record {priceRecord.Code} - {priceRecord.Description1} because that record is not in the project's pricing database.");
                    }
                    return;
                }

                var unit = new ProjectDatabaseRecord();
                unit.BuildFromNonJalnetixRecord(priceRecord);
                unit.PriceRecordIndex = index;
                unit.PriceRecord = priceRecord;
                unit.PriceRecordMatchingInformation = "Created from price record";
                unit.CreationDateTime = dateTimeStamp;
                unit.Source = source;
                // Copies whatever silo BuildFromNonJalnetixRecord set, and leaves the codes-file
                // definition empty since no code line exists.
                unit.OriginalSilo = unit.Silo;
                unit.OriginalCodesFileDefinition = "";
                lock (_records)
                {
                    _records.Add(unit);
                }
            });

            // Vets dupes!
            var dupes = this.FindDuplicateCodes();
            report.AddRange(dupes.Select(code => $"ERROR: Duplicate code \"{code}\""));
        }


        public void BuildFromCodes(string[] baseUnitCodeLines, string baseUnitSource, string[] wallUnitCodeLines, string wallUnitSource,
            UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions, AllApplianceDefinitions applianceDefinitions,
            DoorArrangementDefinition[] doorArrangementDefinitions, INonJalnetixPricingDataSource pricingData, List<string> report)
        {
            // Must be set before parsing, because CreateRecordFromCode links each new record
            // against PricingDataSource.
            PricingDataSource = pricingData;
            var allPricingRecords = PricingDataSource.AllRecords;
            var dateTimeStamp = DateTime.Now.ToString("s");

            Parallel.ForEach(baseUnitCodeLines, baseUnitCodeLine =>
            {
                // Each line gets its own message list, so its messages stay together in report and
                // the shared list is locked only once per line that produced output.
                var report1 = new List<string>();
                var record = CreateRecordFromCode(UnitSilo.SiloType.BaseUnits, baseUnitCodeLine, baseUnitSource, baseUnitDefinitions, applianceDefinitions, doorArrangementDefinitions, report1);
                if (report1.Any())
                {
                    lock (report)
                    {
                        report.AddRange(report1);
                    }
                }

                // Blank lines, plain comment lines and lines whose definition fails to build give
                // null and add no record.
                if (record == null) return;

                record.CreationDateTime = dateTimeStamp;
                lock (_records)
                {
                    _records.Add(record);
                }
            });

            Parallel.ForEach(wallUnitCodeLines, wallUnitCodeLine =>
            {
                var report1 = new List<string>();
                var record = CreateRecordFromCode(UnitSilo.SiloType.WallUnits, wallUnitCodeLine, wallUnitSource, wallUnitDefinitions, applianceDefinitions, doorArrangementDefinitions, report1);
                if (report1.Any())
                {
                    lock (report)
                    {
                        report.AddRange(report1);
                    }
                }

                if (record == null) return;

                record.CreationDateTime = dateTimeStamp;
                lock (_records)
                {
                    _records.Add(record);
                }
            });

            // Logging units present in codes but not priced.
            var recordsWithNoPricing = new ProjectDatabaseRecord[0];
            var unmatchedPricingRecords = new INonJalnetixPriceDataRecord[0];
            // Both queries only read, so they run together. A price record counts as unmatched
            // when no project record references that exact object, since != on an interface type
            // compares references.
            Parallel.Invoke(
                () => { recordsWithNoPricing = _records.Where(codeRecord => codeRecord.PriceRecord == null).ToArray(); },
                () => { unmatchedPricingRecords = allPricingRecords.Where(pricingRecord => _records.All(codeRecord => codeRecord.PriceRecord != pricingRecord)).ToArray(); });


            // Every project record still without a price record, from either silo, is marked
            // Pending here.
            if (recordsWithNoPricing.Any())
            {
                report.Add($"WARNING: the following {recordsWithNoPricing.Length} units exist in the codes files but not in the pricing database - these will be marked in the project with status \"Pending\" and the Price Record Matching Information marked to that effect (and you can automatically create pricing records for all unmatched codes items via the Edit menu.):");
                foreach (var codeRecord in recordsWithNoPricing)
                {
                    report.Add("    " + codeRecord.Code + " - " + codeRecord.Title);
                    codeRecord.Status = UnitStatus.StatusType.Pending;
                    codeRecord.PriceRecordMatchingInformation = "Imported from codes file with no pricing record";
                }
            }

            // Logging pricing units missing from codes.
            if (!unmatchedPricingRecords.Any()) return;

            report.Add($"WARNING: the following {unmatchedPricingRecords.Length} units exist in the pricing database but not in the codes files - these will be added to the project with status \"Discontinued\" and the Price Record Matching Information marked to that effect:");
            report.AddRange(unmatchedPricingRecords.Select(record => "    " + record.Code + " - " + record.Description1));
            // A temporary project that shares this PricingDataSource builds units from the
            // unmatched price records; those units are then copied into this project. Its
            // duplicate check sees only those new units, and each index is looked up again from
            // the shared source.
            var project = new ProjectDatabase { PricingDataSource = PricingDataSource };
            project.AugmentFromNonJalnetixPriceDataRecords(unmatchedPricingRecords.ToArray(), "Original pricing file", report);
            Parallel.ForEach(project.GetAllRecords(), record =>
            {
                record.PriceRecordIndex = PricingDataSource.GetRecordIndex(record.PriceRecord);
                record.Status = UnitStatus.StatusType.Discontinued;
                record.PriceRecordMatchingInformation = "Imported from pricing with no matching codes file entry";
                lock (_records)
                {
                    _records.Add(record);
                }
            });
        }

        /// <summary>
        /// Example: "//BU600,..." becomes a Discontinued record built from "BU600,...", while "//
        /// note" has no comma and returns null. OriginalCodesFileDefinition keeps the line as
        /// given, before trimming. The price link is looked up without using an existing index,
        /// with margin 0 and no timestamp, so PricingDataSource must already be set.
        /// </summary>
        public ProjectDatabaseRecord CreateRecordFromCode(UnitSilo.SiloType siloType, string codeLine, string unitSource, UnitDefinition[] unitDefinitions, AllApplianceDefinitions applianceDefinitions, DoorArrangementDefinition[] doorArrangementDefinitions, List<string> report)
        {
            var codeLineTrimmed = codeLine.Trim();
            if (codeLineTrimmed == "") return null;
            var status = UnitStatus.StatusType.Active;
            if (codeLineTrimmed.StartsWith("//"))
            {
                if (!codeLineTrimmed.Contains(","))
                    return null;
                codeLineTrimmed = codeLineTrimmed.Substring(2);
                status = UnitStatus.StatusType.Discontinued;
            }

            var record = new ProjectDatabaseRecord { Status = status, Silo = siloType, Source = unitSource, OriginalSilo = siloType, OriginalCodesFileDefinition = codeLine };
            if (!record.BuildFromCodeDefinition(codeLineTrimmed, unitDefinitions, applianceDefinitions, doorArrangementDefinitions, report))
                return null;
            ProjectRecordPricingLinkManager.GetPriceRecordForDesignRecord(record, PricingDataSource, false, 0, null, report);
            return record;
        }

        /// <summary>
        /// Only the source is swapped; records keep their old PriceRecord and PriceRecordIndex
        /// until ReintegratePricingRecords or RepairPricingRecordLinks relinks them.
        /// </summary>
        public void OverwritePricing(INonJalnetixPricingDataSource replacementPricing)
        {
            PricingDataSource = replacementPricing;
        }

        public string[] FindDuplicateCodes()
        {
            return FindDuplicateCodes(_records.ToArray());
        }

        /// <summary>
        /// Codes must be unique within each silo. Undefined records clash with either silo and
        /// claim their code in both. Example: Base "A" with Wall "A" is not a duplicate, but Base
        /// "A" with Undefined "A" is. A code seen three times in one silo is listed twice.
        /// </summary>
        private static string[] FindDuplicateCodes(ProjectDatabaseRecord[] records)
        {
            var duplicates = new List<string>();
            var baseCodes = new HashSet<string>();
            var wallCodes = new HashSet<string>();
            foreach (var record in records)
            {
                switch (record.Silo)
                {
                    case UnitSilo.SiloType.BaseUnits:
                        if (baseCodes.Contains(record.Code))
                            duplicates.Add(record.Code);
                        baseCodes.Add(record.Code);
                        break;
                    case UnitSilo.SiloType.WallUnits:
                        if (wallCodes.Contains(record.Code))
                            duplicates.Add(record.Code);
                        wallCodes.Add(record.Code);
                        break;
                    case UnitSilo.SiloType.Undefined:
                        if (baseCodes.Contains(record.Code) || wallCodes.Contains(record.Code))
                            duplicates.Add(record.Code);
                        baseCodes.Add(record.Code);
                        wallCodes.Add(record.Code);
                        break;
                    default:
                        break;

                }
            }

            return duplicates.ToArray();
        }

        /// <summary>
        /// Writes only Active records, one manufacturer's code string per line, to the base or wall
        /// writer; a null writer skips that silo's output.
        /// </summary>
        public void WriteBuCodesAndWuCodes(StreamWriter buCodesWriter, StreamWriter wuCodesWriter,
            UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions, bool includePriceProperty, UnitSortOrder.UnitSortOrderOption sortOrder)
        {
            var recordsToWrite = _records.Where(rec => rec.Status == UnitStatus.StatusType.Active).ToList();
            switch (sortOrder)
            {
                case UnitSortOrder.UnitSortOrderOption.ByPriceRecordIndex:
                    // Sorts ascending by index, so unlinked records (-1) come before linked ones.
                    recordsToWrite.Sort((a, b) => a.PriceRecordIndex - b.PriceRecordIndex);
                    break;
                case UnitSortOrder.UnitSortOrderOption.ByTtype:
                    recordsToWrite.Sort((a, b) =>
                    {
                        var aTypeString = a.Ttype;
                        var bTypeString = b.Ttype;
                        int aType;
                        int bType;
                        int diff;
                        // Both values numeric: compare as numbers; otherwise compare as ordinal
                        // strings, with Code breaking ties. Example: "9" before "10" numerically,
                        // but "10A" before "9" by ordinal comparison.
                        if (int.TryParse(aTypeString, out aType) && int.TryParse(bTypeString, out bType))
                            diff = aType - bType;
                        else
                            diff = string.CompareOrdinal(aTypeString, bTypeString);
                        return diff != 0 ? diff : string.CompareOrdinal(a.Code, b.Code);
                    });
                    break;
                case UnitSortOrder.UnitSortOrderOption.ByGroup:
                    recordsToWrite.Sort((a, b) =>
                    {
                        // A record with an Undefined silo compares as equal to any other record.
                        if (a.Silo == UnitSilo.SiloType.Undefined || b.Silo == UnitSilo.SiloType.Undefined)
                            return 0;
                        var aDefinitions = a.Silo == UnitSilo.SiloType.BaseUnits ? baseUnitDefinitions : wallUnitDefinitions;
                        var bDefinitions = b.Silo == UnitSilo.SiloType.BaseUnits ? baseUnitDefinitions : wallUnitDefinitions;
                        // SingleOrDefault throws if two definitions in one list share a Ttype.
                        var aDefinition = aDefinitions.SingleOrDefault(def => def.Ttype == a.Ttype);
                        var bDefinition = bDefinitions.SingleOrDefault(def => def.Ttype == b.Ttype);
                        // Records with no matching definition sort before those with one; the rest
                        // are ordered by their definition's Set.
                        if (aDefinition == null) return bDefinition == null ? 0 : -1;
                        return bDefinition == null ? 1 : aDefinition.Set - bDefinition.Set;
                    });
                    break;
                case UnitSortOrder.UnitSortOrderOption.Unsorted:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(sortOrder), sortOrder, null);
            }

            foreach (var record in recordsToWrite)
            {
                // Any silo other than BaseUnits, Undefined included, goes to the wall-units
                // writer.
                var writer = record.Silo == UnitSilo.SiloType.BaseUnits ? buCodesWriter : wuCodesWriter;
                writer?.Write(record.GetManufacturersCodeString(baseUnitDefinitions, wallUnitDefinitions, includePriceProperty));
                writer?.WriteLine();
            }
        }

        public DoorArrangementDefinition[] GetAllCustomDoorArrangementDefinitionsInUse()
        {
            // The set removes repeats by DoorArrangementDefinition equality, so an arrangement
            // used by many records is returned once.
            var arrangements = new HashSet<DoorArrangementDefinition>();
            foreach (var record in _records)
            {
                var recordArrangements = record.GetCustomDoorArrangementDefinitions();
                foreach (var recordArrangement in recordArrangements)
                    arrangements.Add(recordArrangement);
            }
            return arrangements.ToArray();
        }

        /// <summary>
        /// Maps each custom arrangement to the records that use it; a record is added once for
        /// every time its list contains that arrangement.
        /// </summary>
        public Dictionary<DoorArrangementDefinition, List<ProjectDatabaseRecord>> GetAllCustomDoorArrangementDefinitionsInUseAlongWithTheirUnits()
        {
            var arrangements = new Dictionary<DoorArrangementDefinition, List<ProjectDatabaseRecord>>();
            foreach (var record in _records)
            {
                var recordArrangements = record.GetCustomDoorArrangementDefinitions();
                foreach (var recordArrangement in recordArrangements)
                {
                    List<ProjectDatabaseRecord> unitsForArrangment;
                    if (arrangements.ContainsKey(recordArrangement))
                        unitsForArrangment = arrangements[recordArrangement];
                    else
                    {
                        unitsForArrangment = new List<ProjectDatabaseRecord>();
                        arrangements.Add(recordArrangement, unitsForArrangment);
                    }

                    unitsForArrangment.Add(record);
                }
            }

            return arrangements;
        }
        public string GetMiscellaneousText()
        {
            var result = new StringBuilder();
            // Counts only Ttype values that equal the empty string; null values are not counted.
            result.Append($"Number of records with no ttype: {_records.Count(r => r.Ttype == "")}");
            result.Append(Environment.NewLine);
            result.Append($"Number of inactive records: {_records.Count(r => r.Status != UnitStatus.StatusType.Active)}");
            var dupes = FindDuplicateCodes();
            if (!dupes.Any()) return result.ToString();

            result.Append(Environment.NewLine);
            result.Append("Duplicate codes found: ");
            result.Append(string.Join(", ", dupes));
            return result.ToString();
        }

        /// <summary>
        /// Keeps the array's order; category order and pricing source are left unchanged.
        /// </summary>
        public void ReplaceRecords(ProjectDatabaseRecord[] dataRecords)
        {
            _records.Clear();
            _records.AddRange(dataRecords);
        }

        /// <summary>
        /// Replaces each record's custom arrangement with the first in-use definition that
        /// UsesSameDefinition reports as equal, so equivalent arrangements across records become
        /// one shared instance that can be edited in one place.
        /// </summary>
        private void ConsolidateCustomDoorArrangements()
        {
            var allCustomArrangements = GetAllCustomDoorArrangementDefinitionsInUse();

            foreach (var record in _records)
            {
                foreach (var doorArrangementPropertyDefinition in record.DoorArrangementPropertyDefinitions)
                {
                    var arrangement = doorArrangementPropertyDefinition.DoorArrangementDefinition;
                    if (arrangement == null) continue; // standard arrangement - leave it alone.

                    doorArrangementPropertyDefinition.DoorArrangementDefinition = allCustomArrangements.First(arr => arr.UsesSameDefinition(arrangement));
                }
            }
        }

        /// <summary>
        /// Each record's category list is cleared and refilled on its own, so records can be
        /// processed in parallel.
        /// </summary>
        public void ApplyLayeredItemCategories(LayeredItemCatergoriesInterpreter layeredItemCatergoriesInterpreter)
        {
            Parallel.ForEach(_records, record =>
            {
                record.Categories.Clear();
                var categories = layeredItemCatergoriesInterpreter.GetCategories(record.Silo, record.Code);
                foreach (var category in categories)
                {
                    record.Categories.Add(category);
                }
            });
        }

        /// <summary>
        /// Keeps the saved order for categories still in use, appends new ones in HashSet
        /// enumeration order, and saves the result. Example: saved [X, Y, Z] with categories {Z, W,
        /// X} in use gives [X, Z, W]; Y is no longer in the saved order.
        /// </summary>
        public string[] GetCategories(UnitSilo.SiloType silo)
        {
            var setOfCategories = new HashSet<string>();
            foreach (var record in _records.Where(record => record.Silo == silo))
            {
                foreach (var recordCategory in record.Categories)
                    setOfCategories.Add(recordCategory);
            }

            var order = new List<string>();
            foreach (var category in _categoriesOrder[silo])
            {
                if (setOfCategories.Contains(category))
                    order.Add(category);
            }
            order.AddRange(setOfCategories.Except(order));
            var result = order.ToArray();
            _categoriesOrder[silo] = result;
            return result;
        }

        public void SetCategoriesSortOrder(UnitSilo.SiloType silo, string[] sortedCategories)
        {
            // Stored as given, without checking against records; GetCategories later drops unused
            // names and appends missing ones.
            _categoriesOrder[silo] = sortedCategories;
        }

        public ProjectDatabaseRecord[] GetRecordsInCategory(UnitSilo.SiloType silo, string category)
        {
            return _records.Where(record => record.Silo == silo && record.Categories.Contains(category)).ToArray();
        }

        /// <summary>
        /// Relinks records by code after the pricing data has changed, and returns the records
        /// whose code no longer exists in it. RemoveBlanks runs first because it can move records,
        /// so every index is looked up again afterwards.
        /// </summary>
        public ProjectDatabaseRecord[] ReintegratePricingRecords()
        {
            PricingDataSource.RemoveBlanks();
            var unpluggedRecords = new ConcurrentBag<ProjectDatabaseRecord>();
            var unplugTimeDateStamp = DateTime.Now.ToString("s");
            Parallel.ForEach(_records, record =>
            {
                if (record.PriceRecord == null)
                {
                    record.PriceRecordIndex = -1;
                    return;
                }
                // Matches on the linked price record's own Code, not the unit's Code; when codes
                // repeat in the pricing, the first wins.
                var correctedPriceRecord = PricingDataSource.AllRecords.FirstOrDefault(rec => rec.Code == record.PriceRecord.Code);
                if (correctedPriceRecord == null)
                {
                    // An unplugged unit is marked Discontinued, loses its link and gets a
                    // modification stamp.
                    unpluggedRecords.Add(record);
                    if (record.PriceRecord == null) return;
                    record.PriceRecordIndex = -1;
                    {
                        record.PriceRecord = null;
                        record.Status = UnitStatus.StatusType.Discontinued;
                        record.PriceRecordMatchingInformation = "Unplugged by pricing update";
                        record.ModificationDateTime = unplugTimeDateStamp;
                    }
                    return;
                }
                record.PriceRecordIndex = PricingDataSource.GetRecordIndex(correctedPriceRecord);
                record.PriceRecord = correctedPriceRecord;
            });
            return unpluggedRecords.ToArray();
        }

        /// <summary>
        /// Creates one placeholder price record per distinct code and shares it among all units
        /// with that code. Example: three units coded "A" get one placeholder, each marked "(shared
        /// by 3 units)", with the first unit in input order creating it.
        /// </summary>
        public void CreatePricingRecordsUnits(ProjectDatabaseRecord[] unitsToCreateRecordsFor)
        {
            var recordsGroupedByCode = unitsToCreateRecordsFor.ToLookup(unit => unit.Code);
            var modificationTimeDateStamp = DateTime.Now.ToString("s");
            foreach (var grouping in recordsGroupedByCode)
            {
                var code = grouping.Key;
                var records = recordsGroupedByCode[code].ToArray();
                var mainRecord = records.First();
                mainRecord.PriceRecord = PricingDataSource.AddPlaceHolderRecord(mainRecord.Code, mainRecord.Title);
                mainRecord.PriceRecordIndex = PricingDataSource.GetRecordIndex(mainRecord.PriceRecord);
                mainRecord.PriceRecordMatchingInformation = records.Length == 1 ? "Placeholder record created by user request" : $"Placeholder record created by user request (shared by {records.Length} units)";
                mainRecord.Status = UnitStatus.StatusType.Active;
                mainRecord.ModificationDateTime = modificationTimeDateStamp;
                foreach (var record in records.Skip(1))
                {
                    record.PriceRecord = mainRecord.PriceRecord;
                    record.PriceRecordIndex = mainRecord.PriceRecordIndex;
                    record.PriceRecordMatchingInformation = $"Placeholder record created by user request (shared by {records.Length} units)";
                    record.Status = UnitStatus.StatusType.Active;
                    record.ModificationDateTime = modificationTimeDateStamp;
                }
            }

        }

        /// <summary>
        /// Returns price records that no project record references, compared by reference; the
        /// ConcurrentBag means the result order is not fixed.
        /// </summary>
        public INonJalnetixPriceDataRecord[] GetUnlinkedPriceRecords()
        {
            var pricedTelmerixRecords = _records.Where(rec => rec.PriceRecord != null).ToArray();

            var unlinkedPriceRecords = new ConcurrentBag<INonJalnetixPriceDataRecord>();
            Parallel.ForEach(PricingDataSource.AllRecords, pricingRecord =>
            {
                if (pricedTelmerixRecords.Any(record => record.PriceRecord == pricingRecord)) return;
                unlinkedPriceRecords.Add(pricingRecord);
            });

            return unlinkedPriceRecords.ToArray();
        }
    }
}
