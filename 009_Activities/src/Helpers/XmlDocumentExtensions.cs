/*
 * Extension methods that read the text of the first node matching an XPath and convert it. They
 * return a caller-given default when the node is missing or the text does not parse. Every typed
 * reader goes through GetNodeText with an empty-string default, so a missing node and an
 * unparsable value give the same result.
 */
using System;
using System.Globalization;
using System.Xml;

namespace EDIGraphImportExport.Helpers
{
    public static class XmlDocumentExtensions
    {
        /// <summary>
        /// An element that exists but is empty returns an empty string, not the default; only a
        /// missing node gives the default.
        /// </summary>
        public static string GetNodeText(this XmlNode xmlNode, string xPath, string defaultValue = "")
        {
            XmlNode node = xmlNode.SelectSingleNode(xPath);
            if (node == null)
            {
                return defaultValue;
            }

            return node.InnerText;
        }

        /// <summary>
        /// int and long parsing use the current culture and the integer number style. Surrounding
        /// whitespace and a leading sign are accepted, but thousands separators are not.
        /// </summary>
        public static int GetNodeInt(this XmlNode xmlNode, string xPath, int defaultValue = 0)
        {
            string value = xmlNode.GetNodeText(xPath);

            int outValue;
            if (!int.TryParse(value, out outValue))
            {
                return defaultValue;
            }

            return outValue;
        }

        public static long GetNodeLong(this XmlNode xmlNode, string xPath, long defaultValue = 0)
        {
            string value = xmlNode.GetNodeText(xPath);

            long outValue;
            if (!long.TryParse(value, out outValue))
            {
                return defaultValue;
            }

            return outValue;
        }

        /// <summary>
        /// An optional 0x or 0X prefix is removed before hex parsing, so 0x1F and 1f both give 31.
        /// The hex style takes no sign, so a minus sign gives the default.
        /// </summary>
        public static long GetNodeLongFromHex(this XmlNode xmlNode, string xPath, long defaultValue = 0)
        {
            string value = xmlNode.GetNodeText(xPath);
            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                value = value.Substring(2);
            }

            long outValue;
            if (!long.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out outValue))
            {
                return defaultValue;
            }

            return outValue;
        }

        /// <summary>
        /// There is no default parameter here: missing or unparsable text returns a fixed fallback
        /// date, and parsing uses the current culture.
        /// </summary>
        public static DateTime GetNodeDateTime(this XmlNode xmlNode, string xPath)
        {
            string value = xmlNode.GetNodeText(xPath);

            DateTime outValue;
            if (!DateTime.TryParse(value, out outValue))
            {
                return new DateTime(1960, 1, 1);
            }

            return outValue;
        }

        /// <summary>
        /// Decimal and double parsing use the invariant culture with thousands allowed, so 1,234.5
        /// parses as 1234.5.
        /// </summary>
        public static decimal GetNodeDecimal(this XmlNode xmlNode, string xPath, decimal defaultValue = 0)
        {
            string value = xmlNode.GetNodeText(xPath);

            decimal outValue;
            if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out outValue))
            {
                return defaultValue;
            }

            return outValue;
        }

        public static double GetNodeDouble(this XmlNode xmlNode, string xPath, double defaultValue = 0)
        {
            string value = xmlNode.GetNodeText(xPath);

            double outValue;
            if (!double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out outValue))
            {
                return defaultValue;
            }

            return outValue;
        }

        /// <summary>
        /// Non-empty text is true only when it equals True, ignoring case. Text such as 1 or yes
        /// gives false rather than the default.
        /// </summary>
        public static bool GetNodeBool(this XmlNode xmlNode, string xPath, bool defaultValue = false)
        {
            string value = xmlNode.GetNodeText(xPath);

            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            return string.Equals(value, bool.TrueString, StringComparison.InvariantCultureIgnoreCase);
        }

  
    }
}
