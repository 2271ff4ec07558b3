/*
 * Shows the tag-selection and tag-management dialogs and converts tags between XML and
 * ItemTagsType objects. The string overload of SelectActiveTags parses its two XML strings into
 * nodes and passes them to the node overload. That overload builds ItemTagsType objects and calls
 * the object overload, which shows the dialog, and the string overload then writes the result back
 * to XML. ManageTags follows the same parse, dialog and serialise path for the available tags
 * alone. The string entry points return null after a message box when parsing fails, and "" when
 * the user cancels.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using PriviBex.DataClasses;
using PriviBex.Forms;
using LocalisedStrings;

namespace PriviBex.Public_Access
{
    public static class TagsHelper
    {
        /// <summary>
        /// Returned only after a confirmed selection. WriteXml emits AvailableTags and then
        /// ActiveTags as siblings inside whatever element the caller has open.
        /// </summary>
        public class AvailableAndActiveTags
        {
            public ItemTagsType AvailableTags = new ItemTagsType();
            public ItemTagsType ActiveTags = new ItemTagsType();

            public void WriteXml(XmlWriter xmlWriter)
            {
                xmlWriter.WriteStartElement("AvailableTags");
                AvailableTags.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("ActiveTags");
                ActiveTags.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Expects root elements named AvailableTags and ActiveTags. A parse failure returns null,
        /// a cancel returns "", and otherwise the result is XML whose shape depends on allowCreate.
        /// </summary>
        public static string SelectActiveTags(string availableTagsXmlDefinition, string preselectedTagsXmlDefinition, string introductoryText, bool allowCreate = false)
        {
            XmlNode availableTagsNode;
            try
            {
                XmlDocument availableTagsDoc = new XmlDocument();
                availableTagsDoc.LoadXml(availableTagsXmlDefinition);
                availableTagsNode = availableTagsDoc.SelectSingleNode("AvailableTags");
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format(StringLocaliser.GetString(LStr.StrFailedToParseAvailableTags, "Failed to parse available tags, problem is: {0}"), e.Message));
                return null;
            }
            
            XmlNode availableActiveTagsNode;
            try
            {
                XmlDocument preselectedTagsDoc = new XmlDocument();
                preselectedTagsDoc.LoadXml(preselectedTagsXmlDefinition);
                availableActiveTagsNode = preselectedTagsDoc.SelectSingleNode("ActiveTags");
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format(StringLocaliser.GetString(LStr.StrFailedToParsePreselectedTags, "Failed to parse preselected tags, problem is {0}"), e.Message));
                return null;
            }

            AvailableAndActiveTags selectedTags = SelectActiveTags(availableTagsNode, availableActiveTagsNode, introductoryText, allowCreate);

            if (selectedTags == null)
            {
                return "";
            }

            // Convert the sanitised data back to XML
            StringBuilder xmlBuilder = new StringBuilder();
            // With a StringBuilder as the target, the Encoding setting has no effect on the text.
            // The XML declaration written below names utf-16.
            XmlWriter xmlWriter = XmlWriter.Create(xmlBuilder, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = false });

            xmlWriter.WriteStartDocument();

            // If we're allowing creation of tags then the client passed in available tags and we return available tags
            if (allowCreate)
            {
                xmlWriter.WriteStartElement("Tags");

                selectedTags.WriteXml(xmlWriter);

                xmlWriter.WriteEndElement();
            }
            // If we're allowing the user to select tags we are returning the active tags
            else
            {
                xmlWriter.WriteStartElement("ActiveTags");
                selectedTags.ActiveTags.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();
            }
            
            // Close flushes the writer; without it the StringBuilder could be missing the end of
            // the document.
            xmlWriter.Close();

            return xmlBuilder.ToString();
        }

        public static AvailableAndActiveTags SelectActiveTags(
            XmlNode availableTagsNode,
            XmlNode activeTagsNode,
            string introductoryText,
            bool allowCreate = false,
            Point parentCentre = new Point())
        {
            ItemTagsType availableTags = new ItemTagsType();
            availableTags.ConfigureFromXml(availableTagsNode);

            ItemTagsType preselectedTags = new ItemTagsType();
            preselectedTags.ConfigureFromXml(activeTagsNode);

            return SelectActiveTags(
                availableTags,
                preselectedTags,
                introductoryText,
                allowCreate,
                parentCentre);
        }

        /// <summary>
        /// combinedTags is a new collection holding the same tag items as availableTags, and
        /// preselectedTags is normalised against it. On OK the method returns the same two
        /// instances that were passed to Init.
        /// </summary>
        public static AvailableAndActiveTags SelectActiveTags(
            ItemTagsType availableTags,
            ItemTagsType preselectedTags,
            string introductoryText,
            bool allowCreate = false,
            Point parentCentre = new Point())
        {
            ItemTagsType combinedTags = new ItemTagsType();

            foreach (ItemTagType tag in availableTags.ItemTagsList)
            {
                combinedTags.Add(tag);
            }

            preselectedTags.NormaliseWith(combinedTags);

            using (SelectItemTagsForm selectForm = new SelectItemTagsForm())
            {
                // The default Point (0,0) means no centre was given, so a real centre at (0,0)
                // can't be requested. For example, a centre of (800,600) and a 400x300 form put
                // the form at (600,450).
                if (parentCentre != new Point())
                {
                    selectForm.StartPosition = FormStartPosition.Manual;
                    selectForm.Location = new Point((parentCentre.X - (selectForm.Width / 2)), (parentCentre.Y - (selectForm.Height / 2)));
                }

                selectForm.Init(availableTags, preselectedTags, introductoryText, allowCreate);

                // Any result other than OK, including closing the window, returns null, so the
                // caller writes no tags.
                if (selectForm.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                return new AvailableAndActiveTags
                {
                    AvailableTags = availableTags,
                    ActiveTags = preselectedTags
                };
            }
        }

        /// <summary>
        /// Returns null after a message box when parsing fails, "" on cancel, and otherwise an
        /// AvailableTags document built from the tags after the dialog.
        /// </summary>
        public static string ManageTags(string availableTagsXmlDefinition)
        {
            XmlNode availableTagsNode;
            try
            {
                XmlDocument availableTagsDoc = new XmlDocument();
                availableTagsDoc.LoadXml(availableTagsXmlDefinition);
                availableTagsNode = availableTagsDoc.SelectSingleNode("AvailableTags");
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format(LocalisedStrings.StringLocaliser.GetString(LocalisedStrings.LStr.StrFailedToParseManagedTags, "Failed to parse available tags, problem is: {0}"), e.Message));
                return null;
            }

            ItemTagsType available = new ItemTagsType();
            available.ConfigureFromXml(availableTagsNode);

            if (!ManageTags(available))
            {
                return "";
            }

            // Convert the sanitised data back to XML
            StringBuilder xmlBuilder = new StringBuilder();
            XmlWriter xmlWriter = XmlWriter.Create(xmlBuilder, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = false });

            xmlWriter.WriteStartDocument();

            xmlWriter.WriteStartElement("AvailableTags");
            available.WriteXml(xmlWriter);
            xmlWriter.WriteEndElement();

            xmlWriter.Close();

            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Returns true only when the form closes with OK. The form is disposed before the method
        /// returns.
        /// </summary>
        private static bool ManageTags(ItemTagsType availableTags)
        {
            using (ManageTagsForm manageTags = new ManageTagsForm())
            {
                manageTags.Init(availableTags);
                if (manageTags.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
