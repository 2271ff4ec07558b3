/*
 * Holds one door property line. The base class first parses the prefix, keyword and label. Parse
 * then reads the leftover tokens in a fixed order: an optional custom-file marker starting with
 * '#', an optional hinging letter, the arrangement ID, an optional G group, an optional F frame,
 * and everything else as a modification string. It then looks the ID up among the supplied
 * arrangement definitions. GetDefinition rebuilds a line in the same order, and WriteXml/Inflate
 * persist the ID, hinging, frame and any custom arrangement definition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using EDIGraphImportExport.Helpers;
using WelsaRix.Properties;
using WelsaRix.UnitProperties;

namespace WelsaRix.Doors
{
    class DoorArrangementPropertyDefinition : GenericPropertyDefinition
    {
        /// <summary>
        /// Arrangement ID token; null until Parse or Inflate sets it, and GetDefinition writes
        /// nothing for it while null.
        /// </summary>
        public string DoorArrangementId;
        /// <summary>
        /// A TELMERIX_Door category property could have any combination of "?L?R?N?A?F?G" prefixes to the door ID. 
        /// These have the following meanings:
        /// R = Right hand hinged [%^right%]
        /// L = Left hand hinged [%^left%]
        /// N= No hinging [%^none%]
        /// A= automatically determined hinging [%^automatic%]
        /// F0 =  Default frame behaviour – i.e. frame will be drawn if specified for the type of door. [%^defaultframing%]
        /// F1 =  Frame will always be drawn [%^frameon%]
        /// F2 =  Frame will never be drawn [%^frameoff%]
        /// Gn =  Door set group number (any number to identify the set to which the door belongs) [%^group<n>%]
        /// </summary>
        public DoorHinging.DoorHingingType DoorHingingType;
        /// <summary>
        /// Group text taken from after the G, without the letter; empty means no G token is written
        /// back.
        /// </summary>
        public string DoorGroupId;
        /// <summary>
        /// Omit means no usable F token was given, and GetDefinition then writes none.
        /// </summary>
        public DoorFrame.DoorFrameType DoorFrameType;

        /// <summary>
        /// Every token after the optional G and F options, joined with single spaces and written
        /// back verbatim at the end of the definition.
        /// </summary>
        public string DoorPropertyModificationDefinition;

        /// <summary>
        /// The matching entry from the definitions passed to Parse, or the one rebuilt by Inflate
        /// from a CustomDefinition node; null when nothing matched. Its IsCustom flag decides
        /// whether GetDefinition writes the '#' marker and whether WriteXml embeds it.
        /// </summary>
        public DoorArrangementDefinition DoorArrangementDefinition ;

        // Constructors
        public DoorArrangementPropertyDefinition()
        {
            // Runs after the base constructor's own Clear and resets only the door fields; KeyWord
            // is set last so a fresh object carries the "door" keyword.
            Clear();
            KeyWord = "door";
        }
        public DoorArrangementPropertyDefinition(DoorArrangementPropertyDefinition other)
        {
            CopyFrom(other);
        }
        public void CopyFrom(DoorArrangementPropertyDefinition other)
        {
            // Copies the level, locked, must-have-value and hidden flags, keyword and label; the
            // door fields follow.
            base.CopyFrom(other);
            DoorArrangementId = other.DoorArrangementId;
            DoorHingingType = other.DoorHingingType;
            DoorGroupId = other.DoorGroupId;
            DoorFrameType = other.DoorFrameType;
            DoorPropertyModificationDefinition = other.DoorPropertyModificationDefinition;
            DoorArrangementDefinition = other.DoorArrangementDefinition;
        }
        private void Clear()
        {
            DoorArrangementId = null;
            DoorHingingType = DoorHinging.DoorHingingType.Omit;
            DoorGroupId = "";
            DoorFrameType = DoorFrame.DoorFrameType.Omit;
            DoorPropertyModificationDefinition = "";
            DoorArrangementDefinition = null;
        }
        public void Parse(String definition, DoorArrangementDefinition[] doorArrangementDefinitions, List<string> report)
        {
            // Clear everything
            Clear();

            // Let the base class do its thing
            Parse(definition);

            // Check its the right keyword
            if (KeyWord.ToLowerInvariant() != "door") return;

            var tokensIndex = 0;
            // A first token starting with '#' names a custom arrangement file; the flag is kept so
            // the lookup below searches custom rather than main definitions.
            var definitionIsCustom = (tokensIndex < UnparsedTokens.Length && UnparsedTokens[tokensIndex].StartsWith("#"));
            // A quoted custom name may span several tokens: after the first is consumed, the index
            // advances until the previous token ends with a quote. Example: #"My Doors" L D1 stops
            // at index 2, the L.
            if (definitionIsCustom && UnparsedTokens[tokensIndex++].StartsWith("#\""))
                while (tokensIndex < UnparsedTokens.Length && !UnparsedTokens[tokensIndex - 1].EndsWith("\"")) tokensIndex++;

            if (tokensIndex < UnparsedTokens.Length)
            {
                String nextToken = UnparsedTokens[tokensIndex].ToUpperInvariant();
                // Only these four letters, compared upper-cased, count as a hinging token; any
                // other token is taken as the arrangement ID, which makes the hinging letter
                // optional.
                if (new[] { "L",
                    "R",
                    "N",
                    "A" }.Contains(nextToken))
                {
                    DoorHingingType = DoorHinging.GetDoorHinging(nextToken);
                    tokensIndex++;
                }
            }

            // Should have a door arrangement ID now
            DoorArrangementId = UnparsedTokens[tokensIndex++];

            // Check for options
            if (tokensIndex < UnparsedTokens.Length)
            {
                String nextToken = UnparsedTokens[tokensIndex].ToUpperInvariant();
                // The G option is only recognised before the F option; the group is the rest of
                // the original token, so G12 gives "12".
                if (nextToken.StartsWith("G"))
                {
                    DoorGroupId = UnparsedTokens[tokensIndex++].Substring(1);
                }
            }
            if (tokensIndex < UnparsedTokens.Length)
            {
                String nextToken = UnparsedTokens[tokensIndex].ToUpperInvariant();
                if (nextToken.StartsWith("F"))
                {
                    // F0, F1 and F2 map to Default, ForceOn and ForceOff; any other suffix yields
                    // Omit, so the token is consumed but nothing is written back for it.
                    DoorFrameType = DoorFrame.GetDoorFrame(UnparsedTokens[tokensIndex++].Substring(1));
                }
            }

            // Anything else is for modificationdefinition
            if (tokensIndex < UnparsedTokens.Length)
                DoorPropertyModificationDefinition = string.Join(" ", UnparsedTokens.Skip(tokensIndex));

            // A match needs both the same ID and the same custom flag, so a main and a custom
            // arrangement may share an ID.
            var matchingDefinitions = doorArrangementDefinitions.Where(def => def.ArrangementId == DoorArrangementId
                && def.IsCustom == definitionIsCustom).ToArray();
            if (matchingDefinitions.Length == 0)
            {
                report.Add(definitionIsCustom
                    ? "Custom door Arrangement definitions do not contain a definition with ID " + DoorArrangementId
                    : "Main door Arrangement definitions do not contain a definition with ID " + DoorArrangementId);
            }
            else if (matchingDefinitions.Length > 1)
            {
                report.Add(definitionIsCustom
                    ? "Custom door Arrangement definitions contain more than one definition with ID " + DoorArrangementId
                    : "Main door Arrangement definitions contain more than one definition with ID " + DoorArrangementId);
            }
            // Keeps the first match even when duplicates were reported, and null when none
            // matched.
            DoorArrangementDefinition = matchingDefinitions.FirstOrDefault();
        }

        public override String GetDefinition()
        {
            StringBuilder definition = new StringBuilder(base.GetDefinition());

            // Custom arrangements are written with the name of the configured internal custom
            // file, not the name that was parsed; it is quoted when it contains a space so Parse
            // can rejoin it.
            if (DoorArrangementDefinition?.IsCustom ?? false)
            {
                //does name have invalid character, if so wrap in quotes.
                string customArrangementName =
                    Path.GetFileNameWithoutExtension(Settings.Default.InternalCustomDoorArrangementFileName);

                definition.Append("#");
                if (customArrangementName.Contains(" ")) definition.Append("\"");
                definition.Append(customArrangementName);
                if (customArrangementName.Contains(" ")) definition.Append("\"");
                definition.Append(" ");
            }

            // The base text already ends in a space, so the tail follows directly. Example: Right
            // hinging, ID D1, group 3 and ForceOff give "R D1 G3 F2".
            if (DoorHingingType != DoorHinging.DoorHingingType.Omit) definition.Append(DoorHinging.GetDoorHingingString(DoorHingingType) + " ");
            definition.Append(DoorArrangementId ?? "");
            if(!string.IsNullOrEmpty(DoorGroupId)) definition.Append(" G"+DoorGroupId);
            if (DoorFrameType != DoorFrame.DoorFrameType.Omit) definition.Append(" F" + DoorFrame.GetDoorFrameString(DoorFrameType));
            if (!string.IsNullOrEmpty(DoorPropertyModificationDefinition)) definition.Append(" " + DoorPropertyModificationDefinition);

            return definition.ToString();
        }
        public override void WriteXml(XmlWriter xmlWriter)
        {
            base.WriteXml(xmlWriter);
            if (DoorArrangementId != null) xmlWriter.WriteElementString("DoorArrangementId", DoorArrangementId);
            // Hinging and frame are always written, as "[Omit]" when unset, and both converters
            // read that back as Omit.
            xmlWriter.WriteElementString("DoorHinging", DoorHinging.GetDoorHingingString(DoorHingingType));
            xmlWriter.WriteElementString("DoorFrame", DoorFrame.GetDoorFrameString(DoorFrameType));
     
            // Only custom arrangements are embedded in the XML; for main ones just the ID is
            // stored.
            if (DoorArrangementDefinition != null && DoorArrangementDefinition.IsCustom)
            {
                xmlWriter.WriteStartElement("CustomDefinition");
                DoorArrangementDefinition.ExportToXml(xmlWriter);
                xmlWriter.WriteEndElement();
            }
        }
        public override void Inflate(XmlNode xmlNode)
        {
            base.Inflate(xmlNode);
            DoorArrangementId = xmlNode.GetNodeText("DoorArrangementId");

            // Inflate does not clear first, so a missing hinging or frame node leaves the current
            // value untouched.
            XmlNode hingingnode = xmlNode.SelectSingleNode("DoorHinging");
            if (hingingnode != null)
                DoorHingingType = DoorHinging.GetDoorHinging(hingingnode.InnerText);
            XmlNode framenode = xmlNode.SelectSingleNode("DoorFrame");
            if (framenode != null)
                DoorFrameType = DoorFrame.GetDoorFrame(framenode.InnerText);

            // insert child custom door definitions
            XmlNode customDefinitionNode = xmlNode.SelectSingleNode("CustomDefinition");
            if (customDefinitionNode == null) return;
            // A fresh definition is built from the embedded node; without a CustomDefinition node
            // the existing DoorArrangementDefinition is kept.
            DoorArrangementDefinition = new DoorArrangementDefinition();
            DoorArrangementDefinition.ImportFromXml(customDefinitionNode);

        }

        public override string ToString()
        {
            return GetDefinition();
        }
    }
}
