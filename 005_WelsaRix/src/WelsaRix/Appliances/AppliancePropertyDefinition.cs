/*
 * Holds an "appl" property: an optional appliance file, flags for dimensions taken per unit, an
 * appliance id, the description looked up for it, and a list of groups. The base Parse fills
 * KeyWord and UnparsedTokens, and the rest is read here as "#file <w> <d> <h> id Ggroup1 group2
 * ...". The id is resolved against AllApplianceDefinitions, and missing or duplicate ids add a
 * report line without making Parse fail. GetDefinition and WriteXml emit the same fields in text
 * and XML form, and Inflate reads the XML form back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using EDIGraphImportExport.Helpers;
using WelsaRix.UnitProperties;

// ReSharper disable InconsistentNaming

namespace WelsaRix.Appliances {
    internal class AppliancePropertyDefinition : GenericPropertyDefinition {
        public string ApplianceFile;
        public readonly List<string> Groups = new List<string>();
        public bool WidthAsPerUnit;
        public bool DepthAsPerUnit;
        public bool HeightAsPerUnit;
        public string ApplianceId;
        public string ApplianceDescription;

        /// <summary>
        /// Joins groups with single spaces; GetDefinition puts "G" in front, and Parse strips the
        /// "G" from the first group token only.
        /// </summary>
        public string GroupsAsString => string.Join(" ", Groups);

        public AppliancePropertyDefinition() {
            Clear();

            KeyWord = "appl";
        }

        /// <summary>
        /// Groups is created at declaration, so it exists before CopyFrom fills it with copied
        /// contents; the two instances never share one list.
        /// </summary>
        public AppliancePropertyDefinition(AppliancePropertyDefinition other) {
            CopyFrom(other);
        }

        public void CopyFrom(AppliancePropertyDefinition other) {
            base.CopyFrom(other);

            ApplianceFile = other.ApplianceFile;

            WidthAsPerUnit = other.WidthAsPerUnit;
            DepthAsPerUnit = other.DepthAsPerUnit;
            HeightAsPerUnit = other.HeightAsPerUnit;

            ApplianceId = other.ApplianceId;
            ApplianceDescription = other.ApplianceDescription;

            Groups.Clear();
            Groups.AddRange(other.Groups);
        }

        /// <summary>
        /// Resets only this class's fields; KeyWord and the base state are left untouched.
        /// </summary>
        public void Clear() {
            ApplianceFile = null;
            WidthAsPerUnit = DepthAsPerUnit = HeightAsPerUnit = false;

            ApplianceId = null;
            ApplianceDescription = "";

            Groups.Clear();
        }

        /// <summary>
        /// Returns false if the keyword is not "appl" in any case, if there is no id token, or if
        /// the first token after the id lacks a G prefix. A failed lookup only writes to the
        /// report.
        /// </summary>
        public bool Parse(string definition, AllApplianceDefinitions applianceDefinitions, List<string> report) {
            Clear();

            Parse(definition);

            if (KeyWord.ToLowerInvariant() != "appl") return false;

            int i = 0;

            // An optional first token "#name" names the file; without it ApplianceFile stays null,
            // and AllApplianceDefinitions treats that as the default bucket.
            if (i < UnparsedTokens.Length && UnparsedTokens[i].StartsWith("#")) ApplianceFile = UnparsedTokens[i++].Substring(1);

            // Any number of tokens starting with "<" are consumed and set flags by prefix, in any
            // case; "<w>" and "<W" both set width, and "<x>" is consumed with no effect.
            while (i < UnparsedTokens.Length && UnparsedTokens[i].StartsWith("<")) {
                string orientation = UnparsedTokens[i++].ToLowerInvariant();
                if (orientation.StartsWith("<w")) WidthAsPerUnit = true;
                if (orientation.StartsWith("<d")) DepthAsPerUnit = true;
                if (orientation.StartsWith("<h")) HeightAsPerUnit = true;
            }

            if (i >= UnparsedTokens.Length) return false;
            ApplianceId = UnparsedTokens[i++];

            var settings = applianceDefinitions.GetApplianceDefinitions(ApplianceFile);
            int countMatching = settings.Count(def => def.ApplianceId == ApplianceId);

            // The message depends on the file: a named file that has definitions but lacks the id,
            // a named file with no definitions at all (reported as not existing), or the default
            // file.
            if (countMatching == 0) {
                if (!string.IsNullOrEmpty(ApplianceFile)) {
                    if (settings.Any()) {
                        report.Add("Appliance definition with ID " + ApplianceId +
                                                                    " cannot be found in appliance file \"" +
                                                                    ApplianceFile + "\".");
                    } else {
                        report.Add("Appliance file \"" + ApplianceFile + "\" does not exist, so appliance definition with ID " + ApplianceId + " cannot be resolved.");
                    }
                } else {
                    report.Add("Appliance definitions do not contain a definition with ID " + ApplianceId);
                }
            } else if (countMatching > 1) {
                report.Add("Appliance definitions contain more than one definition with ID " + ApplianceId);
            }

            // With duplicates, the first match gives the description; with no match it becomes "".
            var definitionMatching = settings.FirstOrDefault(def => def.ApplianceId == ApplianceId);

            ApplianceDescription = definitionMatching?.Description ?? "";

            Groups.Clear();

            // A definition with no group tokens is complete and valid.
            if (i >= UnparsedTokens.Length) return true;

            string groupToken = UnparsedTokens[i++];
            // Tokens "G2 5" give groups "2" and "5"; tokens "2 5" return false, with the id and
            // description already set.
            if (!groupToken.ToUpperInvariant().StartsWith("G")) return false;

            string token = groupToken.Substring(1);
            Groups.Add(token);

            while (i < UnparsedTokens.Length) Groups.Add(UnparsedTokens[i++]);

            return true;
        }

        /// <summary>
        /// Appends to the base text; file "kit", width flag, id "3" and groups "2" and "5" add
        /// "#kit &lt;w&gt; 3 G2 5".
        /// </summary>
        public override string GetDefinition() {
            var result = new StringBuilder(base.GetDefinition());

            if (!string.IsNullOrEmpty(ApplianceFile)) result.Append("#" + ApplianceFile + " ");

            if (WidthAsPerUnit) result.Append("<w> ");
            if (DepthAsPerUnit) result.Append("<d> ");
            if (HeightAsPerUnit) result.Append("<h> ");

            result.Append(ApplianceId);

            if (!string.IsNullOrEmpty(GroupsAsString)) result.Append(" G" + GroupsAsString);

            return result.ToString();
        }

        /// <summary>
        /// Only set values are written: false flags and a null file or id are left out, but an
        /// empty description is still written.
        /// </summary>
        public override void WriteXml(XmlWriter xmlWriter) {
            base.WriteXml(xmlWriter);

            if (!string.IsNullOrEmpty(ApplianceFile)) xmlWriter.WriteElementString("ApplianceFile", ApplianceFile);

            if (WidthAsPerUnit) xmlWriter.WriteElementString("WidthAsPerUnit", "True");
            if (DepthAsPerUnit) xmlWriter.WriteElementString("DepthAsPerUnit", "True");
            if (HeightAsPerUnit) xmlWriter.WriteElementString("HeightAsPerUnit", "True");

            if (ApplianceId != null) xmlWriter.WriteElementString("ApplianceId", ApplianceId);
            if (ApplianceDescription != null) xmlWriter.WriteElementString("ApplianceDescription", ApplianceDescription);

            foreach (string group in Groups) xmlWriter.WriteElementString("Group", group);
        }

        /// <summary>
        /// Missing elements give null for the file, id and description (unlike Clear's ""), and
        /// false for the flags. Groups is emptied first, so inflating twice does not pile up
        /// groups.
        /// </summary>
        public override void Inflate(XmlNode xmlNode) {
            base.Inflate(xmlNode);

            Groups.Clear();

            ApplianceFile = xmlNode.GetNodeText("ApplianceFile", null);

            WidthAsPerUnit = xmlNode.GetNodeBool("WidthAsPerUnit", false);
            DepthAsPerUnit = xmlNode.GetNodeBool("DepthAsPerUnit", false);
            HeightAsPerUnit = xmlNode.GetNodeBool("HeightAsPerUnit", false);

            ApplianceId = xmlNode.GetNodeText("ApplianceId", null);
            ApplianceDescription = xmlNode.GetNodeText("ApplianceDescription", null);

            XmlNodeList nodeList = xmlNode.SelectNodes("Group");
            if (nodeList == null) return;
            foreach (XmlNode groupNode in nodeList) Groups.Add(groupNode.InnerText);
        }
    }
}
