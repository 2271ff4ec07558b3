/*
 * Carries one override: the property keyword, the index of the definition slot within that
 * keyword, and the replacement definition text. The three values round-trip through XML.
 * CombinedGenericPropertyOverrides.AddOverrideSet matches these to slots by keyword and index.
 */
using System.Xml;
using EDIGraphImportExport.Helpers;
namespace WelsaRix.UnitProperties
{
    class GenericPropertyOverride
    {
        public string Property;
        public int Index;
        public string OverrideDefinition;

        public GenericPropertyOverride(string property, int index, string overrideDefinition)
        {
            Property = property;
            Index = index;
            OverrideDefinition = overrideDefinition;
        }
        public GenericPropertyOverride(GenericPropertyOverride other)
        {
            Property = other.Property;
            Index = other.Index;
            OverrideDefinition = other.OverrideDefinition;
        }
        public GenericPropertyOverride(XmlNode node)
        {
            ImportFromXml(node);
        }
        public void ImportFromXml(XmlNode node)
        {
            // Each read passes a default: empty keyword, index 0 and empty text.
            Property = node.GetNodeText("Property", "");
            Index = node.GetNodeInt("Index", 0);
            OverrideDefinition = node.GetNodeText("OverrideDefinition", "");
        }
        public void ExportToXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteElementString("Property", Property);
            xmlWriter.WriteElementString("Index", Index.ToString());
            xmlWriter.WriteElementString("OverrideDefinition", OverrideDefinition);
        }

        public override string ToString()
        {
            return $"{Property} {Index}: {OverrideDefinition}";
        }
    }
}
