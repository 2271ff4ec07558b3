/*
 * Parses free-text usage into width, depth and height plus a description with the dimensions cut
 * out. The constructor tries an "a x b x c" group from ExtractDimensions first, then a leading
 * number as width, then trailing "height" and "depth" keywords, and finally a three-part slash
 * form when nothing else gave a dimension. ExtractNumberFromStart, ExtractFromLeft and
 * ExtractFromRight are the small scanners these steps share. Every property is set once, in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CatalogueBasedPricing.PublicAccess;

namespace CatalogueBasedPricing.NonJalnetixDataSources
{
    public class UsageSmartData : IUsageSmartData
    {
        public int Width { get; }
        public int Depth { get; }
        public int Height { get; }
        public string UsageDescriptionWithoutDimensions { get; }
        public string Name1 { get; }

        /// <summary>
        /// Parses any dimensions and descriptive data from <see cref="usage"/>.
        /// </summary>
        /// <param name="usage">Text possibly containing dimensions.</param>
        public UsageSmartData(string usage)
        {
            var index = -1;
            Width = 0;
            Height = 0;
            Depth = 0;

            int width;
            int depth;
            int height;
            string trimmedUsage;
            // usage must not be null, since Regex.Match throws on null. For "Base unit 600mm x 560
            // x 720mm" this returns 3, with 600, 560 and 720, and trimmedUsage "Base unit ".
            int dimensionsNumberFound = ExtractDimensions(usage, out width, out depth, out height, out trimmedUsage);
            if (dimensionsNumberFound >= 1)
            {
                // From here on the text without the dimension group is used, so the keyword
                // searches and the description never see it.
                usage = trimmedUsage;
                Width = width;
                if (dimensionsNumberFound >= 2)
                {
                    Depth = depth;
                    if (dimensionsNumberFound == 3)
                        Height = height;
                }
            }

            int nextCharacterIndex = 0;
            float dimensionValue;
            if (dimensionsNumberFound == 0)
            {
                // A number at the start becomes the width, and nextCharacterIndex marks where it
                // ends so it can be cut from the description later: "600mm Base unit" gives "600"
                // and index 5. The float cast truncates, so "600.7" gives 600.
                var unclaimedGarbage = ExtractNumberFromStart(usage, out nextCharacterIndex);
                if (float.TryParse(unclaimedGarbage, out dimensionValue))
                    Width = (int) dimensionValue;
            }

            if (dimensionsNumberFound < 3)
            {
                // The last occurrence of the keyword is used, and the number after its six letters
                // is read past punctuation such as ':'. "Tall unit height: 2100" gives 2100 and
                // cut point 10.
                var heightIndex = usage.LastIndexOf("height", StringComparison.OrdinalIgnoreCase);
                if (heightIndex >= 0)
                {
                    index = heightIndex;
                    var heightText = ExtractNumberFromStart(usage.Substring(heightIndex + 6), out _);
                    if (float.TryParse(heightText, out dimensionValue))
                        Height = (int) dimensionValue;
                }
            }
            if (dimensionsNumberFound < 2)
            {
                var depthIndex = usage.LastIndexOf("depth", StringComparison.OrdinalIgnoreCase);
                if (depthIndex >= 0)
                {
                    // Keeps the earlier of the two keyword positions, so the description ends
                    // before whichever keyword comes first.
                    if (index == -1 || depthIndex < index)
                        index = depthIndex;
                    var depthText = ExtractNumberFromStart(usage.Substring(depthIndex + 5), out _);
                    if (float.TryParse(depthText, out dimensionValue))
                        Depth = (int) dimensionValue;
                }
            }

            // Cutting at index - 1 also drops the character before the keyword, normally a space,
            // so "Tall unit height 2100" becomes "Tall unit". Math.Max stops a keyword at position
            // 0 from giving a negative length.
            var resultingUsage = usage;

            // If the index has changed then there was a dimension information found either in the width part or after
            if (index != -1)
                resultingUsage = usage.Substring(0, Math.Max(0, index - 1));

            // Remove any trailing double pointed characters
            char[] distractors = {',', ':', ' '};
            resultingUsage = resultingUsage.TrimEnd(distractors);
            // Removes the leading width number. Math.Min stops Substring from throwing when the
            // shortened text is shorter than that index.
            resultingUsage = resultingUsage.Substring(Math.Min(nextCharacterIndex, resultingUsage.Length)).Trim();
            UsageDescriptionWithoutDimensions = resultingUsage;

            // This runs after the description is set, so slash-form numbers stay in it. "Panel
            // 600/18/720 oak" splits into "Panel 600", "18" and "720 oak", giving 600, 18 and 720.
            // All three must parse, or none is kept.
            if (Width == 0 && Depth == 0 && Height == 0)
                if (usage.Contains("/"))
                {
                    var segments = usage.Split('/');
                    if (segments.Length == 3)
                    {
                        var widthInput = ExtractFromRight(segments[0]);
                        var depthInput = segments[1];
                        var heightInput = ExtractFromLeft(segments[2]);
                        if (int.TryParse(widthInput, out width) && int.TryParse(depthInput, out depth) &&
                            int.TryParse(heightInput, out height))
                        {
                            Width = width;
                            Depth = depth;
                            Height = height;
                        }
                    }
                }

            // Name1 is the text with any "a x b x c" group removed; otherwise it is the text as
            // passed in.
            Name1 = usage;
        }

        /// <summary>
        /// Returns the digits at the start of the field, or an empty string if the field starts
        /// with a non-digit.
        /// </summary>
        private string ExtractFromLeft(string field)
        {
            var stringBuilder = new StringBuilder();
            foreach (var c in field)
            {
                if (char.IsDigit(c))
                    stringBuilder.Append(c);
                else
                {
                    break;
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the digits at the end of the field: the whole field if it is all digits, or an
        /// empty string if its last character is not a digit.
        /// </summary>
        private string ExtractFromRight(string field)
        {
            for (var i = field.Length - 1; i >= 0; i--)
            {
                if (!char.IsDigit(field[i]))
                {
                    return field.Substring(i + 1);
                }
            }

            return field;
        }

        // Looks for a complete dimension set in the usage description and passes on the usage string
        // without the group that holds it.
        private int ExtractDimensions(string usage, out int width, out int depth, out int height, out string resultingUsage)
        {
            width = 0;
            depth = 0;
            height = 0;
            resultingUsage = usage;
            // Matches three numbers joined by one whitespace character, x or X, and one whitespace
            // character, each number optionally followed by mm. RightToLeft picks the last such
            // group.
            var searchPattern = @"[0-9\.]+(mm)*\s[xX]\s[0-9\.]+(mm)*\s[xX]\s[0-9\.]+(mm)*";

            var match = Regex.Match(usage, searchPattern, RegexOptions.RightToLeft);
            if (!match.Success)
                return 0;

            resultingUsage = usage.Remove(match.Index, match.Value.Length);
            // Takes the numbers from the matched group in order, skipping the "mm" suffixes.
            // Decimals are truncated, and a value such as "." that fails to parse stays 0.
            var digitsPattern = @"[0-9\.]+";
            var digitsMatch = Regex.Match(match.Value, digitsPattern);
            if (!digitsMatch.Success)
                return 0;

            var widthInput = digitsMatch.Value;
            if (decimal.TryParse(widthInput, out var widthDecimal))
                width = (int) widthDecimal;
            digitsMatch = digitsMatch.NextMatch();
            if (!digitsMatch.Success)
                return 1;

            var depthInput = digitsMatch.Value;
            if (decimal.TryParse(depthInput, out var depthDecimal))
                depth = (int) depthDecimal;
            digitsMatch = digitsMatch.NextMatch();
            if (!digitsMatch.Success)
                return 2;

            var heightInput = digitsMatch.Value;
            if (decimal.TryParse(heightInput, out var decimalHeight))
                height = (int) decimalHeight;
            return 3;
        }

        /// <summary>
        /// Skips leading punctuation, whitespace and '=', then collects digits and dots. A
        /// following "mm" is stepped over only when at least one more character comes after it.
        /// nextCharIndex ends just past what was consumed, and it is 0 when the text starts with a
        /// letter.
        /// </summary>
        private string ExtractNumberFromStart(string usage, out int nextCharIndex)
        {
            var frontOfStringStrippedOfPunctuation = new StringBuilder();

            var i = 0;
            nextCharIndex = i;

            while (nextCharIndex < usage.Length)
            {
                var c = usage[nextCharIndex];
                if (!char.IsPunctuation(c) && !char.IsWhiteSpace(c) && c != '=')
                {
                    i = nextCharIndex;
                    break;
                }

                nextCharIndex++;
            }

            nextCharIndex = i;

            for (; nextCharIndex < usage.Length; nextCharIndex++)
            {
                var c = usage[nextCharIndex];
                if (!char.IsDigit(c) && c!='.')
                {
                    break;
                }

                frontOfStringStrippedOfPunctuation.Append(c);
            }

            if (usage.Length > nextCharIndex + 2)
                if (usage.Substring(nextCharIndex, 2)=="mm")
                    nextCharIndex += 2;

            var unclaimedGarbage = frontOfStringStrippedOfPunctuation.ToString();
            // A zero such as "0" is replaced by the next integer in the rest of the text, with its
            // offset added: "0 600 unit" returns "600" and nextCharIndex 5.
            if (int.TryParse(unclaimedGarbage, out var intermediateValue) && intermediateValue==0)
            {
                if (usage.Length > nextCharIndex)
                {
                    var substringUsage = usage.Substring(nextCharIndex);
                    var cannotBeNonNumericGarbage = ExtractNumberFromStart(substringUsage, out var num);
                    if (int.TryParse(cannotBeNonNumericGarbage, out intermediateValue))
                    {
                        nextCharIndex += num;
                        return cannotBeNonNumericGarbage;
                    }
                }
            }

            return unclaimedGarbage;
        }

        public override string ToString()
        {
            return string.Format("Usage: {0} Width: {1} Height: {2} Depth: {3}", UsageDescriptionWithoutDimensions, Width, Height, Depth);
        }
    }
}
