/*
 * Parses and rebuilds the common start of a property definition line: a run of prefix symbols, the
 * keyword, and an optional + label. The remaining tokens are left in UnparsedTokens for subclasses
 * such as the door property to read. Prefix flags are kept as strings, a level count and Yes/No;
 * GetDefinition passes them to GetPropertyPrefix, and WriteXml/Inflate store them as XML elements.
 * Parse calls Clear first, so each parse starts from the defaults.
 */
using System;
using System.Xml;
using System.Text;
using System.Linq;
using EDIGraphImportExport.Helpers;
using WelsaRix.Doors;
using static WelsaRix.Units.UnitDefinitionsProcessor;

namespace WelsaRix.UnitProperties
{
    class GenericPropertyDefinition
    {
        public string KeyWord;
        public string PropertyLabel;
        /// <summary>
        /// Number of leading underscores as text; "0" when there are none.
        /// </summary>
        public string LevelDefinition = "0";
        /// <summary>
        /// This and the next two hold "Yes" or "No", set by '!', '*' and '|' in the prefix
        /// respectively.
        /// </summary>
        public string LockedDefinition = "No";
        public string MustHaveValueDefinition = "No";
        public string HiddenDefinition = "No";
        /// <summary>
        /// Tokens after the keyword and label, for subclass parsers; UnparsedDefinition is the same
        /// tokens joined by single spaces.
        /// </summary>
        public string[] UnparsedTokens;
        public string UnparsedDefinition;

        // Constructors
        public GenericPropertyDefinition()
        {
            Clear();
        }
        public GenericPropertyDefinition(GenericPropertyDefinition other)
        {
            CopyFrom(other);
        }
        public void CopyFrom(GenericPropertyDefinition other)
        {
            LevelDefinition = other.LevelDefinition;
            LockedDefinition = other.LockedDefinition;
            MustHaveValueDefinition = other.MustHaveValueDefinition;
            HiddenDefinition = other.HiddenDefinition;
            KeyWord = other.KeyWord;
            PropertyLabel = other.PropertyLabel;
        }
        //Clear definitions
        public void Clear()
        {
            LevelDefinition = "0";
            LockedDefinition = "No";
            MustHaveValueDefinition = "No";
            HiddenDefinition = "No";
            KeyWord = "";
            PropertyLabel = "";
            UnparsedTokens = new string[0];
            UnparsedDefinition = "";
        }
        private static readonly char[] SpaceSeparator = { ' ' };
        public void Parse(String definition)
        {
            // Clear everything
            Clear();

            // First tokenise the unit definition
            String[] tokens = definition.Split(SpaceSeparator, StringSplitOptions.RemoveEmptyEntries);
            int numtokens = tokens.Length;
            int tokenidx = 0;
            // An empty or all-space definition leaves every field at its cleared value.
            if (tokenidx >= numtokens) return;

            // Check first option / keyword 
            String nextToken = tokens[tokenidx++];
            int numUnderscores = 0;
            bool isLocked = false;
            bool mustHaveValue = false;
            bool isHidden = false;
            int tokenlen = nextToken.Length;
            int ti = 0;
            // Every leading character that is not a letter or digit counts as prefix, and unknown
            // symbols are skipped. Example: "__!*wid" gives level 2, locked and must-have-value.
            while (ti < tokenlen && !char.IsLetterOrDigit(nextToken[ti]))
            {
                switch (nextToken[ti])
                {
                    case '_':
                        numUnderscores++;
                        break;
                    case '!':
                        isLocked = true;
                        break;
                    case '*':
                        mustHaveValue = true;
                        break;
                    case '|':
                        isHidden = true;
                        break;
                }
                ti++;
            }

            // Remember the tokens selected
            LevelDefinition = numUnderscores.ToString();
            LockedDefinition = isLocked ? "Yes" : "No";
            MustHaveValueDefinition = mustHaveValue ? "Yes" : "No";
            HiddenDefinition = isHidden ? "Yes" : "No";

            // Remember the keyword selected.
            int endidx = ti + 1;
            while (endidx < definition.Length && (char.IsLetterOrDigit(definition[endidx]) || definition[endidx] == '_')) endidx++;
            // The keyword starts at offset ti in the raw definition string and runs through
            // letters, digits and underscores, so "__!wid 600" yields "wid".
            KeyWord = definition.Substring(ti, endidx - ti);

            // Done if tokens have run out
            if (tokenidx >= numtokens)
            {
                // When the keyword is the only token, UnparsedTokens holds that token itself, e.g.
                // ["door"] for "door".
                UnparsedTokens = tokens.Skip(tokenidx-1).ToArray();
                UnparsedDefinition = string.Join(" ", UnparsedTokens);
                return;
            }
            // Check next option to see if its a label
            nextToken = tokens[tokenidx];
            // A token starting with + is the label; without one, the token stays unparsed.
            if (nextToken.StartsWith("+"))
            {
                tokenidx++;
                // A quoted label is rebuilt from the following tokens until one ends with a quote,
                // joined with single spaces and without its quotes: +"Door Style" D1 gives "Door
                // Style" and leaves D1.
                bool quotedLabel = (nextToken.Substring(1, 1) == "\"");
                if (quotedLabel)
                {
                    var labelBuilder = new StringBuilder(nextToken.Substring(2));
                    var labelEnded = labelBuilder.ToString().EndsWith("\"");
                    if (labelEnded) labelBuilder.Length--;
                    while (labelEnded == false && tokens.Length > tokenidx)
                    {
                        var token = tokens[tokenidx++];
                        if (token.EndsWith("\""))
                        {
                            labelEnded = true;
                            token = token.Substring(0, token.Length - 1);
                        }
                        labelBuilder.Append(" "+token);
                    }
                    PropertyLabel = labelBuilder.ToString();
                }
                else PropertyLabel = nextToken.Substring(1);
            }
            UnparsedTokens = tokens.Skip(tokenidx).ToArray();
            UnparsedDefinition = string.Join(" ", UnparsedTokens);
        }
        public virtual string GetDefinition()
        {
            // The result ends with a space so subclasses can append straight after it; the label
            // is quoted only when it contains a space, which is what Parse rejoins.
            StringBuilder definition = new StringBuilder(GetPropertyPrefix(LevelDefinition, LockedDefinition, MustHaveValueDefinition, HiddenDefinition));
            definition.Append(KeyWord);
            definition.Append(" ");
            if (!string.IsNullOrEmpty(PropertyLabel))
            {
                definition.Append("+");
                bool quotedLabel = PropertyLabel.Contains(" ");
                if (quotedLabel) definition.Append("\"");
                definition.Append(PropertyLabel);
                if (quotedLabel) definition.Append("\"");
                definition.Append(" ");
            }
            return definition.ToString();
        }

        public virtual void WriteXml(XmlWriter xmlWriter)
        {
            // Only the four prefix values are written; Inflate reads them back with the same
            // defaults that Clear uses.
            xmlWriter.WriteElementString("Level", LevelDefinition);
            xmlWriter.WriteElementString("Locked", LockedDefinition);
            xmlWriter.WriteElementString("MustHaveValue", MustHaveValueDefinition);
            xmlWriter.WriteElementString("Hidden", HiddenDefinition);
  
        }
        public virtual void Inflate(XmlNode xmlNode)
        {
            LevelDefinition = xmlNode.GetNodeText("Level", "0");
            LockedDefinition = xmlNode.GetNodeText("Locked", "No");
            MustHaveValueDefinition = xmlNode.GetNodeText("MustHaveValue", "No");
            HiddenDefinition = xmlNode.GetNodeText("Hidden", "No");
  
        }
        public override string ToString()
        {
            return GetDefinition();
        }
    }
}
