/*
 * Holds one door arrangement taken from a definitions file or from XML: its custom flag, id,
 * description, group, optional temporary tag and the raw definition lines under it. CopyFrom,
 * ExportToXml and ImportFromXml move these fields between instances and XML. The private list of
 * significant lines is a snapshot of the definition lines that do not contain "defsize ". Only
 * RecordSignificantDefinitionLines refreshes it, and UsesSameDefinition compares arrangements
 * against it. After editing RemainingDefinitionLines, call RecordSignificantDefinitionLines again
 * before comparing.
 */
using System.Collections.Generic;
using System.Linq;
using EDIGraphImportExport.Helpers;

namespace WelsaRix.Doors
{
    internal class DoorArrangementDefinition
    {
        public bool IsCustom;
        public string ArrangementId = "";
        public string Description = "";
        public string GroupId = "";
        public readonly List<string> RemainingDefinitionLines = new List<string>();
        public string TemporaryTag = null;

        /// <summary>
        /// Snapshot used only by UsesSameDefinition. It is never written to XML, so ImportFromXml
        /// rebuilds it from the imported lines.
        /// </summary>
        private readonly List<string> _significantDefinitionLines = new List<string>();

        public void CopyFrom(DoorArrangementDefinition other)
        {
            IsCustom = other.IsCustom;
            ArrangementId = other.ArrangementId;
            Description = other.Description;
            GroupId = other.GroupId;
            RemainingDefinitionLines.Clear();
            RemainingDefinitionLines.AddRange(other.RemainingDefinitionLines);
            TemporaryTag = other.TemporaryTag;

            // The snapshot is copied as it stands rather than rebuilt, so this instance compares
            // exactly as the source did, even if the source's lines changed after its last
            // RecordSignificantDefinitionLines call.
            _significantDefinitionLines.Clear();
            _significantDefinitionLines.AddRange(other._significantDefinitionLines);
        }

        public void ExportToXml(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteElementString("IsCustom", IsCustom ? "true" : "false");
            xmlWriter.WriteElementString("ArrangementId", ArrangementId);
            xmlWriter.WriteElementString("Description", Description);
            xmlWriter.WriteElementString("GroupId", GroupId);
            // Each line becomes its own DefinitionLine element in list order, and ImportFromXml
            // reads them back in document order.
            foreach (var definitionLine in RemainingDefinitionLines)
                xmlWriter.WriteElementString("DefinitionLine", definitionLine);

            // The tag is written only when non-empty, so an absent element on import means no tag.
            if (!string.IsNullOrEmpty(TemporaryTag))
                xmlWriter.WriteElementString("TemporaryTag", TemporaryTag);
        }

        public void ImportFromXml(System.Xml.XmlNode xmlNode)
        {
            IsCustom = xmlNode.GetNodeBool("IsCustom", false);
            ArrangementId = xmlNode.GetNodeText("ArrangementId", "");
            Description = xmlNode.GetNodeText("Description", "");
            GroupId = xmlNode.GetNodeText("GroupId", "");
            RemainingDefinitionLines.Clear();
            var definitionNodes = xmlNode.SelectNodes("DefinitionLine");
            if (definitionNodes == null)
                return;
            foreach (System.Xml.XmlNode definitionNode in definitionNodes)
                RemainingDefinitionLines.Add(definitionNode.InnerText);
            RecordSignificantDefinitionLines();
            TemporaryTag = xmlNode.GetNodeText("TemporaryTag", null);
        }

        public void RecordSignificantDefinitionLines()
        {
            _significantDefinitionLines.Clear();
            // Any line containing "defsize " anywhere is excluded, ignoring case. For example
            // "DEFSIZE 600" is dropped and "hinge left" is kept, so two arrangements that differ
            // only in such lines count as the same.
            _significantDefinitionLines.AddRange(RemainingDefinitionLines.Where(line =>
                line.IndexOf("defsize ", System.StringComparison.InvariantCultureIgnoreCase) == -1));
        }

        public bool UsesSameDefinition(DoorArrangementDefinition other)
        {
            // SequenceEqual is order-sensitive, so the same lines in a different order count as a
            // different definition.
            return IsCustom == other.IsCustom &&
                   _significantDefinitionLines.SequenceEqual(other._significantDefinitionLines);
        }
        
        public override string ToString()
        {
            // Example: a custom arrangement "D1" with an empty description gives "[Custom] D1 [No
            // Description]".
            return (IsCustom ? "[Custom] " : "") + ArrangementId +
                   (string.IsNullOrEmpty(Description) ? " [No Description]" : " [" + Description + "]");
        }
    }
}
