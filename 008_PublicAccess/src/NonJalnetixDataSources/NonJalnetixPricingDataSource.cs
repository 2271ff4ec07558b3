/*
 * Holds one non-JALNETIX price catalogue as an in-memory list of records, filled from an XML
 * PricingData node by ReadXml or from CSV lines by ReadCsv, and extended or merged by
 * AddNewRecords and OverwriteRecordsFieldByField. Every record enters through AddRecord, which
 * points it back at this source. ReadCsv sets two flags, CSV form and decimal prices, that
 * ParsePrice, PriceText and Save then use, so Save writes the file back in the form it was read;
 * unless ReadCsv has run, both stay false and Save writes XML. Merging matches records by code,
 * ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using CatalogueBasedPricing.CatalogueManagement;
using CatalogueBasedPricing.NonJalnetixPricing;
using CatalogueBasedPricing.PublicAccess;
using CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter;

namespace CatalogueBasedPricing.NonJalnetixDataSources
{
    /// <summary>
    /// A non-JALNETIX price catalogue held in memory, read from and written to its XML (or a CSV pricing file).
    /// </summary>
    public class NonJalnetixPricingDataSource : INonJalnetixPricingDataSource
    {
        /// <summary>
        /// Kept in the order records were added; GetRecordIndex and both written file forms follow
        /// this order.
        /// </summary>
        private readonly List<NonJalnetixPriceDataRecord> _records = new List<NonJalnetixPriceDataRecord>();
        /// <summary>
        /// Set by ReadCsv; decides how ParsePrice reads and PriceText writes prices.
        /// </summary>
        private bool _pricesAreDecimals;
        /// <summary>
        /// Set only by ReadCsv; makes Save write CSV instead of XML.
        /// </summary>
        private bool _fileIsCsv;

        public string Title { get; set; } = "";
        public string Manufacturer { get; set; } = "";
        public string ManufacturerId { get; set; } = "";
        public CatalogueType CatalogueType { get; set; } = CatalogueType.Complete;
        public bool IsCustomisable { get; set; } = true;

        /// <summary>
        /// The pricing file the catalogue was read from, and that <see cref="Save"/> writes; null when it lives in a project.
        /// </summary>
        public string FilePath { get; set; }

        public IFormatProvider FormatProvider { get; set; } = CultureInfo.CurrentCulture;
        public SimplePricingTypeDefinition[] PricingTypes { get; set; } = new SimplePricingTypeDefinition[0];
        public ICodeWithSubstitutionProcessor CodeProcessor { get; set; } = new NonJalnetixGenericCodeProcessor();

        /// <summary>
        /// Builds a new array on each access; changing the array leaves the list alone, though its
        /// elements are the same record objects.
        /// </summary>
        public INonJalnetixPriceDataRecord[] AllRecords => _records.Cast<INonJalnetixPriceDataRecord>().ToArray();

        public NonJalnetixPriceDataRecord[] GetAllRecords() => _records.ToArray();

        /// <summary>
        /// A record of another implementing type becomes null in the cast and gives -1, since
        /// AddRecord never puts null in the list.
        /// </summary>
        public int GetRecordIndex(INonJalnetixPriceDataRecord record) => _records.IndexOf(record as NonJalnetixPriceDataRecord);

        public string[] GetRanges()
        {
            // Range names are the keys of all records' RangePrices, merged ignoring case with the
            // first spelling met kept, then sorted: keys "Oak", "ash", "oak" give "ash", "Oak".
            return _records.SelectMany(r => r.RangePrices.Keys).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(r => r).ToArray();
        }

        public string GetRecordCode(NonJalnetixPriceDataRecord record, string code)
        {
            return CodeProcessor.GetCode(record, code);
        }

        public void SetPricingDatabaseTitleIfEmpty(string title)
        {
            if (string.IsNullOrEmpty(Title))
                Title = title;
        }

        public void AddRecord(NonJalnetixPriceDataRecord record)
        {
            // The back-reference is set before the record joins the list, so every listed record
            // knows its source.
            record.DataSource = this;
            _records.Add(record);
        }

        /// <summary>
        /// Adds copies of the records whose codes this catalogue does not have yet.
        /// </summary>
        public void AddNewRecords(IEnumerable<INonJalnetixPriceDataRecord> records)
        {
            // The set starts with the present codes, and HashSet.Add inside the filter both tests
            // and records each incoming code, so a code already held or repeated in the input is
            // skipped: input A, a, B into a catalogue holding B adds only a copy of A.
            var existingCodes = new HashSet<string>(_records.Select(r => r.Code), StringComparer.OrdinalIgnoreCase);
            // Copies are added, so AddRecord re-points only the copy and never the other
            // catalogue's record.
            foreach (var record in records.OfType<NonJalnetixPriceDataRecord>().Where(r => existingCodes.Add(r.Code)))
                AddRecord(Copy(record));
        }

        /// <summary>
        /// Overwrites, field by field, the records that have the same codes as the given ones, and adds copies of the others.
        /// </summary>
        public void OverwriteRecordsFieldByField(IEnumerable<INonJalnetixPriceDataRecord> records)
        {
            foreach (var record in records.OfType<NonJalnetixPriceDataRecord>())
            {
                // A linear search; the first match in list order wins, and a record added earlier
                // in this same loop can be found and overwritten by a later input record with the
                // same code.
                var existing = _records.FirstOrDefault(r => string.Equals(r.Code, record.Code, StringComparison.OrdinalIgnoreCase));
                if (existing != null)
                    existing.CopyFieldsFrom(record, true);
                else
                    AddRecord(Copy(record));
            }
        }

        public INonJalnetixPriceDataRecord AddPlaceHolderRecord(string code, string description)
        {
            var record = new NonJalnetixPriceDataRecord { Code = code, Description1 = description };
            AddRecord(record);
            return record;
        }

        /// <summary>
        /// Removes the records that have no code.
        /// </summary>
        public void RemoveBlanks()
        {
            // Codes that are only whitespace count as blank too.
            _records.RemoveAll(r => string.IsNullOrWhiteSpace(r.Code));
        }

        public NonJalnetixPriceDataRecord[] GetMatchingComponentRecords(SmartKnowledgeFilterData smartKnowledgeFilterData)
        {
            // A filter width, depth or height of 0 matches any record size, but the component type
            // must always be equal: width 600, depth 0, height 720 matches every record 600 wide
            // and 720 high.
            return _records.Where(r => r.ComponentType == smartKnowledgeFilterData.SubComponentType
                                       && (smartKnowledgeFilterData.Width == 0 || r.Width == smartKnowledgeFilterData.Width)
                                       && (smartKnowledgeFilterData.Depth == 0 || r.Depth == smartKnowledgeFilterData.Depth)
                                       && (smartKnowledgeFilterData.Height == 0 || r.Height == smartKnowledgeFilterData.Height))
                           .ToArray();
        }

        public void WriteOutXml(XmlWriter writer)
        {
            writer.WriteStartElement("PricingData");
            writer.WriteElementString("Title", Title);
            writer.WriteElementString("Manufacturer", Manufacturer);
            writer.WriteElementString("ManufacturerId", ManufacturerId);
            writer.WriteElementString("CatalogueType", CatalogueType.ToString());
            // Written as the exact text "false" because ReadXml turns customisation off only for
            // that text.
            writer.WriteElementString("Customisable", IsCustomisable ? "true" : "false");
            foreach (var record in _records)
            {
                writer.WriteStartElement("PriceRecord");
                record.ExportToXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Records read are appended to those already held; the list is not cleared, and missing
        /// header elements become empty strings.
        /// </summary>
        internal void ReadXml(XmlNode pricingDataNode)
        {
            Title = pricingDataNode["Title"]?.InnerText ?? "";
            Manufacturer = pricingDataNode["Manufacturer"]?.InnerText ?? "";
            ManufacturerId = pricingDataNode["ManufacturerId"]?.InnerText ?? "";
            // CatalogueType keeps its value when the element is missing or its text is not a
            // case-sensitive enum name; numeric text is also accepted by Enum.TryParse.
            if (Enum.TryParse(pricingDataNode["CatalogueType"]?.InnerText, out CatalogueType catalogueType))
                CatalogueType = catalogueType;
            // Only the exact text "false" turns customisation off; a missing element or "False"
            // leaves it on.
            IsCustomisable = pricingDataNode["Customisable"]?.InnerText != "false";
            foreach (XmlNode recordNode in pricingDataNode.SelectNodes("PriceRecord"))
                AddRecord(NonJalnetixPriceDataRecord.FromXml(recordNode));
        }

        /// <summary>
        /// Reads a CSV pricing file: a header row naming the fields (Code, Description1, Description2, PricingType, Btype,
        /// Wtype, Reserved, Reserved2, Width, Depth, Height, Price; any other column is the price of the range it names), then a row per record. Prices are in
        /// cents, or in currency units with decimals when <paramref name="pricesAreDecimals"/>.
        /// </summary>
        internal bool ReadCsv(string[] lines, bool pricesAreDecimals, List<string> report)
        {
            // Set before parsing, so ParsePrice sees the price form and Save writes CSV even when
            // the read stops early below.
            _pricesAreDecimals = pricesAreDecimals;
            _fileIsCsv = true;
            var nonEmptyLines = lines.Where(l => !string.IsNullOrWhiteSpace(l)).ToArray();
            if (nonEmptyLines.Length == 0)
            {
                report.Add("ERROR: The pricing file is empty.");
                return false;
            }

            var header = SplitCsvLine(nonEmptyLines[0]).Select(h => h.Trim()).ToArray();
            // Only the Code column is required; header names are trimmed, and the switch below
            // compares them lower-cased, so any case is accepted.
            var codeColumn = Array.FindIndex(header, h => h.Equals("Code", StringComparison.OrdinalIgnoreCase));
            if (codeColumn < 0)
            {
                report.Add("ERROR: The pricing file's first line must name its columns, one of them \"Code\".");
                return false;
            }

            // Each data row becomes a record even when its code is empty; RemoveBlanks drops
            // those.
            for (var lineIndex = 1; lineIndex < nonEmptyLines.Length; lineIndex++)
            {
                var fields = SplitCsvLine(nonEmptyLines[lineIndex]);
                var record = new NonJalnetixPriceDataRecord();
                // Cells beyond the header, or header columns beyond a short row, are ignored,
                // leaving those fields at their defaults.
                for (var column = 0; column < header.Length && column < fields.Length; column++)
                {
                    var value = fields[column].Trim();
                    switch (header[column].ToLowerInvariant())
                    {
                        case "code": record.Code = value; break;
                        case "description1": record.Description1 = value; break;
                        case "description2": record.Description2 = value; break;
                        case "pricingtype": record.PricingType = value; break;
                        case "btype": record.Btype = value; break;
                        case "wtype": record.Wtype = value; break;
                        case "reserved": record.Reserved = value; break;
                        case "reserved2": record.Reserved2 = value; break;
                        case "width": record.Width = ParseSize(value, lineIndex, report); break;
                        case "depth": record.Depth = ParseSize(value, lineIndex, report); break;
                        case "height": record.Height = ParseSize(value, lineIndex, report); break;
                        case "price": record.PriceInCents = ParsePrice(value, lineIndex, report); break;
                        default:
                            // Any unrecognised header, a misspelt field name too, is taken as a
                            // range named with the header's own case; an empty cell sets no range
                            // price rather than 0.
                            if (value.Length > 0)
                                record.RangePrices[header[column]] = ParsePrice(value, lineIndex, report);
                            break;
                    }
                }
                AddRecord(record);
            }
            return true;
        }

        private int ParseSize(string value, int lineIndex, List<string> report)
        {
            // An empty size is 0 without a warning.
            if (value.Length == 0)
                return 0;
            // Only a plain integer passes: "600.5" or "600mm" gives a warning and 0.
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var size))
                return size;
            report.Add($"WARNING: Line {lineIndex + 1}: \"{value}\" is not a size.");
            return 0;
        }

        private long ParsePrice(string value, int lineIndex, List<string> report)
        {
            if (value.Length == 0)
                return 0;
            // Decimal prices become cents with Math.Round's default to-even rounding: "12.50"
            // gives 1250, "12.345" gives 1234.5 and so 1234.
            if (_pricesAreDecimals && decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var decimalPrice))
                return (long) Math.Round(decimalPrice * 100);
            // In cents form a value such as "12.50" fails and is reported, giving 0.
            if (!_pricesAreDecimals && long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var cents))
                return cents;
            report.Add($"WARNING: Line {lineIndex + 1}: \"{value}\" is not a price" + (_pricesAreDecimals ? "." : " in cents."));
            return 0;
        }

        /// <summary>
        /// Splits on commas outside double quotes, dropping the quotes and turning a doubled quote
        /// inside quotes into one: a,"b,""c""",d gives a, b,"c" and d. Spaces are kept; callers
        /// trim.
        /// </summary>
        internal static string[] SplitCsvLine(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(c);
            }
            // The last field is always added, so "a," gives two fields and an empty line gives one
            // empty field.
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        private static string CsvField(string value)
        {
            // Quotes a value only when it holds a comma or quote, doubling inner quotes, so
            // SplitCsvLine reads it back unchanged.
            return value.IndexOfAny(new[] { ',', '"' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        private string PriceText(long cents)
        {
            // 1250 cents is written "12.50" in decimal form and "1250" otherwise, matching what
            // ParsePrice reads back.
            return _pricesAreDecimals ? (cents / 100m).ToString("0.00", CultureInfo.InvariantCulture) : cents.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the catalogue back to its pricing file, in the form it was read in.
        /// </summary>
        /// <returns>The problem met, or null.</returns>
        public Exception Save()
        {
            // With no file path nothing is written and null is returned, the same as success.
            if (string.IsNullOrEmpty(FilePath))
                return null;
            try
            {
                if (_fileIsCsv)
                {
                    // Range columns follow the fixed columns in GetRanges order, so their order
                    // can differ from the file read; the values below go Code through Price, and
                    // the header takes its fixed names from FieldNames.
                    var ranges = GetRanges();
                    var lines = new List<string> { string.Join(",", NonJalnetixPriceDataRecord.FieldNames.Concat(ranges.Select(CsvField))) };
                    // A record with no price for a range writes an empty cell, which ReadCsv reads
                    // back as no price, not 0.
                    lines.AddRange(_records.Select(r => string.Join(",", new[]
                    {
                        CsvField(r.Code), CsvField(r.Description1), CsvField(r.Description2), CsvField(r.PricingType),
                        CsvField(r.Btype), CsvField(r.Wtype), CsvField(r.Reserved), CsvField(r.Reserved2),
                        r.Width.ToString(CultureInfo.InvariantCulture), r.Depth.ToString(CultureInfo.InvariantCulture),
                        r.Height.ToString(CultureInfo.InvariantCulture), PriceText(r.PriceInCents)
                    }.Concat(ranges.Select(range => r.RangePrices.TryGetValue(range, out var p) ? PriceText(p) : "")))));
                    // Replaces the file's whole contents.
                    File.WriteAllLines(FilePath, lines);
                }
                else
                {
                    // Tab-indented XML; disposing the writer at the end of the using flushes it
                    // before null is returned.
                    using (var writer = XmlWriter.Create(FilePath, new XmlWriterSettings { Indent = true, IndentChars = "\t" }))
                        WriteOutXml(writer);
                }
                return null;
            }
            catch (Exception exception)
            {
                // Any exception from writing is returned instead of thrown, so a caller must test
                // the result for non-null.
                return exception;
            }
        }

        private static NonJalnetixPriceDataRecord Copy(NonJalnetixPriceDataRecord record)
        {
            // A fresh record with the fields copied; AddRecord sets its source afterwards.
            var copy = new NonJalnetixPriceDataRecord();
            copy.CopyFieldsFrom(record, true);
            return copy;
        }

        public override string ToString()
        {
            // Falls back to the manufacturer when the title is empty.
            return string.IsNullOrEmpty(Title) ? Manufacturer : Title;
        }
    }
}
