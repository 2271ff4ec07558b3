/*
 * Builds a CSV spreadsheet with one row per project database record from a three-part template,
 * with parts separated by lines starting with "*****". The first part pairs column labels with
 * value specifications, the second lists text replacements, and the rest holds look-up rows.
 * Create parses the template and writes the labels as a header row. It then serialises each
 * record, and its price record if any, to XML and fills each column from that XML, from unit
 * properties (GetGeneralPropValue) or from computed fields (GetSpecialField).
 */
using CatalogueBasedPricing.PublicAccess;
using WelsaRix.ProjectData;
using WelsaRix.Units;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using System.Xml;
using System.Linq;
using ArticadInterop;
using LocalisedStrings;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace WelsaRix.SpreadsheetProduction
{
    static class SpreadsheetGenerator
    {
		public static void Create(ProjectDatabase codesDatabase, string[] templateLines, string spreadsheetFilePath,
				UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions, string articadRoomSystemName)
		{
			List<string> spreadsheetLines = new List<string>();
			List<string> labelLines = new List<string>();
			List<string> templateValueLines = new List<string>();

			// Read the label lines
			int i;
			// Each line must split on '=' into exactly two parts, so neither label nor
			// specification may contain '='.
			for (i = 0; i < templateLines.Length; i++)
			{
				string templateLine = templateLines[i];

				if (templateLine.StartsWith("*****"))
					break;

				string[] pairs = templateLine.Split('=');
				if (pairs.Length != 2)
					throw new Exception($"Template line \"{templateLine}\" does not contain '='");

				labelLines.Add(pairs.First().Trim());
				templateValueLines.Add(pairs.Last().Trim());
			}

			// Steps past the "*****" line; if none was found, i passes the end and the later parts
			// come out empty.
			i++;

			// Read the substitution lines
			Dictionary<string, string> templateSubstitutions = new Dictionary<string, string>();

			for (; i < templateLines.Length; i++)
			{
				string templateLine = templateLines[i];

				if (templateLine.StartsWith("*****"))
					break;

				string[] pairs = templateLine.Split('=');
				if (pairs.Length != 2)
					throw new Exception($"Substitution template line \"{templateLine}\" does not contain '='");

				// Dictionary.Add throws on a repeated source text.
				templateSubstitutions.Add(pairs.First().Trim(), pairs.Last().Trim());
			}

			i++;

			// Read the look-up lines
			string[] lookupDefinitions = templateLines.Skip(i).ToArray();

			Dictionary<string, string[]> lookup = new Dictionary<string, string[]>();
			int lookupValuesLength = -1;

			foreach (string lookupDefinition in lookupDefinitions)
			{
				// Keys and values are not trimmed, and a line with a second ':' is rejected.
				string[] keyValue = lookupDefinition.Split(':');
				if (keyValue.Length != 2)
					throw new Exception($"Template look-up line \"{lookupDefinition}\" does not contain ':'");

				string lookupKey = keyValue.First();
				string strippedLookupValues = keyValue.Last();

				string[] lookupValues = strippedLookupValues.Split(';');
				// The first look-up line fixes the value count: if it holds "a;b;c", every later
				// line needs three values.
				if (lookupValuesLength == -1)
					lookupValuesLength = lookupValues.Length;
				else if (lookupValues.Length != lookupValuesLength)
					throw new Exception(
						$"look-up lines should have \"{lookupValuesLength}\" values; lookup line {lookup.Count + 1} has {lookupValues.Length}.");

				lookup.Add(lookupKey, lookupValues);
			}

			spreadsheetLines.Add(string.Join(",", labelLines));

			foreach (ProjectDatabaseRecord telmerixRecord in codesDatabase.GetAllRecords())
			{
				List<string> data = new List<string>();

				// gathered each time around this loop as callbacks to the artiquote classes keep changing the values/record
				string gatheredTelmerixXml = GetTelmerixXml(telmerixRecord);

				XDocument telmerixXml;
				telmerixXml = XDocument.Parse(gatheredTelmerixXml);
				XElement telmerixRoot = telmerixXml.Root;

				INonJalnetixPriceDataRecord priceRecord = telmerixRecord.PriceRecord;
				XElement priceRoot = null;

				if (priceRecord != null)
				{
					string gatheredPricingXml = GetPricingXml(priceRecord);
					var pricingXml = XDocument.Parse(gatheredPricingXml);
					priceRoot = pricingXml.Root;
				}

				foreach (string templateValueLine in templateValueLines)
				{
					// An empty specification gives an empty cell; a quoted one is a literal,
					// copied without its quotes, substitutions or CSV escaping.
					if (string.IsNullOrEmpty(templateValueLine))
					{
						data.Add("");
					}
					else if (templateValueLine.StartsWith("\""))
					{
						// The number reported is the 1-based position among value specifications
						// of the first line equal to this one.
						if (!templateValueLine.EndsWith("\""))
							throw new Exception($"Template line {templateValueLines.IndexOf(templateValueLine) + 1} is missing a closing quotation mark: \"{templateValueLine}\"");

						data.Add(templateValueLine.Substring(1, templateValueLine.Length - 2));
					}
					else
					{
						// Anything else is "source:name"; an unknown source leaves the cell empty,
						// and p or p1 stay empty when there is no price record.
						string[] keyValue = templateValueLine.Split(':');
						if (keyValue.Length != 2)
							throw new Exception($"Template line {templateValueLines.IndexOf(templateValueLine) + 1} is missing a colon separating source tag from label: \"{templateValueLine}\"");

						string source = keyValue.First();
						string templateValue = keyValue.Last();
						string dataValue = "";

						switch (source)
						{
							case "d":
								if (telmerixRoot == null)
								{
									throw new Exception($"Project TELMERIX record {telmerixRecord} did not produce valid XML for parsing.");
								}
								dataValue = telmerixRoot.Element(templateValue)?.Value;
								break;
							case "dg":
								dataValue = GetGeneralPropValue(telmerixRecord, templateValue, baseUnitDefinitions, wallUnitDefinitions);
								break;
							case "p":
								if (priceRoot != null)
								{
									XElement xel = priceRoot.Element(templateValue);
									dataValue = xel?.Value;
								}
								break;
							case "p1":
								if (priceRoot != null)
								{
									XElement xel = priceRoot.Elements(templateValue).FirstOrDefault();
									dataValue = xel?.Value;
								}
								break;
							case "s":
								dataValue = GetSpecialField(telmerixRecord, templateValue, baseUnitDefinitions, wallUnitDefinitions, articadRoomSystemName, lookup);
								break;
						}

						if (dataValue == null) dataValue = "";
						// Each replacement is applied, in dictionary enumeration order, to the
						// previous result, so a later one can rewrite an earlier one's output.
						dataValue = templateSubstitutions.Aggregate(
									dataValue,
								(current, substitution) => current.Replace(substitution.Key, substitution.Value));
						// Inner quotes are doubled, e.g. 6" door is written as "6"" door".
						data.Add("\"" + dataValue.Replace("\"", "\"\"") + "\"");
					}
				}

				spreadsheetLines.Add(string.Join(",", data));
			}

			File.WriteAllLines(spreadsheetFilePath, spreadsheetLines);
		}

		/// <summary>
		/// Wraps what the record writes in a Unit root and returns the text for XDocument.Parse. No
		/// byte-order mark is written, so the decoded string starts at the XML declaration.
		/// </summary>
		static string GetTelmerixXml(ProjectDatabaseRecord databaseRecord)
		{
			MemoryStream memory = new MemoryStream();
			XmlWriter writer = XmlWriter.Create(memory, new XmlWriterSettings { Encoding = new UTF8Encoding(false, true), Indent = true });
			writer.WriteStartDocument();
			writer.WriteStartElement("Unit");

			databaseRecord.WriteXml(writer);

			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
			writer.Close();
			string xmlText = System.Text.Encoding.UTF8.GetString(memory.ToArray());
			return xmlText;
		}

		static string GetPricingXml(INonJalnetixPriceDataRecord pricingRecord)
		{
			MemoryStream memory = new MemoryStream();
			XmlWriter writer = XmlWriter.Create(memory, new XmlWriterSettings { Encoding = new UTF8Encoding(false, true), Indent = true });
			writer.WriteStartDocument();
			writer.WriteStartElement("PriceRecord");

			pricingRecord.ExportToXml(writer);

			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
			writer.Close();
			string xmlText = System.Text.Encoding.UTF8.GetString(memory.ToArray());
			return xmlText;
		}

		/// <summary>
		/// Resolves "Name#N" to the Nth entry named Name, N counting from 1 and defaulting to 1;
		/// "Width#2" asks for the second Width. The record's overrides are searched first, then its
		/// unit definition; a miss there returns an empty string.
		/// </summary>
		static string GetGeneralPropValue(ProjectDatabaseRecord telmerixRecord, string field, UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions)
		{
			string[] propertyNameAndIndex = field.Split('#');
			string propertyName = propertyNameAndIndex.First();
			string propertyIndex = propertyNameAndIndex.Length > 1 ? propertyNameAndIndex[1] : "1";
			int propertyDesiredOrdinal;

			if (!int.TryParse(propertyIndex, out propertyDesiredOrdinal))
				throw new Exception($"Property specification has invalid index \"{propertyIndex}\".");

			int desiredIndex = propertyDesiredOrdinal - 1;

			// Stacked units might have their own property values. An unspecified property should take it's value from the base/wall definition
			//  in wich the stacked unit is stored; the record to which it is linked -- not in which it is being displayed.

			string propertyOverridesDefinition = telmerixRecord.GetPropertyOverridesDefinition(baseUnitDefinitions, wallUnitDefinitions, false);

			string[] pairs = propertyOverridesDefinition.Split(',');

			// An entry's name is its text up to the first space, tab or '='; Skip passes the
			// earlier matches.
			string propValueDefinition = pairs.Where(def => def.Trim().Split(new[] { ' ', '\t', '=' })[0] == propertyName).Skip(desiredIndex).FirstOrDefault()?.Trim();
			if (propValueDefinition == null)
			{
				// Silo 0 uses base definitions and wall units use wall definitions; other silos
				// yield an empty value.
				UnitDefinition[] unitDefinitions = ((int)telmerixRecord.Silo == 0) ? baseUnitDefinitions : (telmerixRecord.Silo == UnitSilo.SiloType.WallUnits) ? wallUnitDefinitions : null;
				if (unitDefinitions == null) return "";

				UnitDefinition unitDefinition = unitDefinitions.FirstOrDefault(ud => ud.Ttype == telmerixRecord.Ttype);
				if (unitDefinition == null) return "";

				if (!(unitDefinition.AllProperties.ContainsKey(propertyName))) return "";

				List<string> ePropValues = unitDefinition.AllProperties[propertyName];
				if (desiredIndex >= ePropValues.Count) return "";

				propValueDefinition = ePropValues[desiredIndex];
			}

			// The value follows the first separator with leading separators trimmed: "Width = 600"
			// gives "600". With no separator, IndexOfAny returns -1 and the whole entry is
			// returned.
			var separator = propValueDefinition.IndexOfAny(new[] { ' ', '\t', '=' });			
			var propValue = propValueDefinition.Substring(separator + 1)
									.TrimStart(new[] { ' ', '\t', '=' });

			return propValue;
		}

		/// <summary>
		/// Guarded cases are tested before the later unguarded ones of the same name, so ItemCode
		/// and Corner read the record itself without a price record and the price record otherwise.
		/// </summary>
		static string GetSpecialField(ProjectDatabaseRecord telmerixRecord, string field, UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions, string articadRoomSystemName, Dictionary<string, string[]> lookup)
		{
			switch (field)
			{
				case "ItemCode" when telmerixRecord.PriceRecord == null:
					// Code "AB 1" and type description "Base unit" give "AB_1_Base_unit".
					return telmerixRecord.Code.Replace(" ", "_") + "_" + telmerixRecord.TtypeDescription.Replace(" ", "_");

				case "Layer":
					return (int)telmerixRecord.Silo == 0 ? "2" : (telmerixRecord.Silo == UnitSilo.SiloType.WallUnits) ? "3" : "-1";

				case "Corner" when telmerixRecord.PriceRecord == null:
					return telmerixRecord.TtypeDescription.IndexOf("corner", StringComparison.InvariantCultureIgnoreCase) == -1 ? "0" : "1";

				case "Properties":
					var overrides = telmerixRecord.GetPropertyOverridesDefinition(baseUnitDefinitions, wallUnitDefinitions, false);
					// Leading spaces and commas are dropped and ", " becomes ",": ", A=1, B=2"
					// gives "A=1,B=2".
					return overrides.TrimStart(new[] { ' ', ',' })
											.Replace(", ", ",");

				case "ItemCode":
					// telmerixRecord.PriceRecord != null
					var code = telmerixRecord.PriceRecord.Code.Replace(" ", "_");
					var itemDescription1 = telmerixRecord.PriceRecord.Description1.Replace(" ", "_");
					var subdescription = telmerixRecord.PriceRecord.Description2.Replace(" ", "_");
					if (!string.IsNullOrEmpty(subdescription))
						subdescription = "_" + subdescription;

					return "item_" + code + "_" + itemDescription1 + subdescription;

				case "Corner":
					// telmerixRecord.PriceRecord != null
					return telmerixRecord.PriceRecord.Description1.IndexOf("corner", StringComparison.InvariantCultureIgnoreCase) == -1 ? "0" : "1";

				case "RoomSystem":
					return articadRoomSystemName.ToLowerInvariant();
			}

			// "LookupN" returns value N, counting from 1, of this record's look-up row. The key
			// joins the lower-cased room system, layer and type with '-': room system Oak and a
			// wall unit of type 12 give "oak-3-12". Here other silos use layer 1, and template
			// keys must match case-sensitively.
			if (field.StartsWith("Lookup"))
			{
				string lookupEntryIndex = field.Substring("Lookup".Length);
				if (!int.TryParse(lookupEntryIndex, out int lookupEntryOrdinal))
					throw new Exception($"Invalid lookup index \"{lookupEntryIndex}\"");

				lookupEntryOrdinal--;

				var layer = (int)telmerixRecord.Silo == 0 ? "2" : telmerixRecord.Silo == UnitSilo.SiloType.WallUnits ? "3" : "1";
				var key = articadRoomSystemName.ToLowerInvariant() + "-" + layer + "-" + telmerixRecord.Ttype;
				if (!lookup.ContainsKey(key)) return "";

				string[] lookupValues = lookup[key];
				// A missing key or an index past the row's values gives an empty string.
				if (lookupEntryOrdinal >= lookupValues.Length) return "";

				return lookupValues[lookupEntryOrdinal];
			}

			throw new Exception($"Unrecognised special field \"{field}\"");
		}
	}
}
