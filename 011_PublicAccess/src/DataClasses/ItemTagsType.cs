using System.Collections.Generic;
using System.Xml;
using EDIGraphImportExport.Helpers;

namespace PriviBex.DataClasses
{
    /// <summary>
    /// A set of tags as carried in the requests' XML:
    /// &lt;Tag&gt;&lt;Id&gt;..&lt;/Id&gt;&lt;Name&gt;..&lt;/Name&gt;&lt;/Tag&gt; elements under one parent node.
    /// No two tags share an id or a name (names compare case-insensitively); a tag with neither is ignored.
    /// </summary>
    public class ItemTagsType
    {
        public List<ItemTagType> ItemTagsList { get; } = new List<ItemTagType>();

        public ItemTagType Find(ItemTagType tag)
        {
            return ItemTagsList.Find(t => t.Matches(tag));
        }

        public bool Add(ItemTagType tag)
        {
            if (tag == null || (tag.Id == "" && tag.Name.Trim() == "") || Find(tag) != null)
                return false;

            ItemTagsList.Add(tag);
            return true;
        }

        public void ConfigureFromXml(XmlNode tagsNode)
        {
            ItemTagsList.Clear();

            if (tagsNode == null)
                return;

            foreach (XmlNode tagNode in tagsNode.SelectNodes("Tag"))
            {
                Add(new ItemTagType(tagNode.GetNodeText("Id", "").Trim(), tagNode.GetNodeText("Name", "").Trim()));
            }
        }

        public void WriteXml(XmlWriter xmlWriter)
        {
            foreach (ItemTagType tag in ItemTagsList)
            {
                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteElementString("Id", tag.Id);
                xmlWriter.WriteElementString("Name", tag.Name);
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Makes these tags the matching tags of the given set (its ids and names),
        /// dropping those the set does not hold.
        /// </summary>
        public void NormaliseWith(ItemTagsType knownTags)
        {
            List<ItemTagType> tags = new List<ItemTagType>(ItemTagsList);
            ItemTagsList.Clear();

            foreach (ItemTagType tag in tags)
            {
                ItemTagType known = knownTags.Find(tag);
                if (known != null && !ItemTagsList.Contains(known))
                    ItemTagsList.Add(known);
            }
        }
    }
}
