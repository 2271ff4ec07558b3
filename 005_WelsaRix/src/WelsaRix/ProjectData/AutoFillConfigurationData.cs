/*
 * Holds the auto-fill matching settings: phrase and word lists read from '|'-joined application
 * settings, an abbreviation map, and a set of double weights, all written back by PersistData.
 * Every list setter except the two unit key word lists also stores a lower-case copy.
 * PrepareDefinitionForAutoFillComparison works only on those copies, so values must be assigned
 * through the setters for matching to see them. That method turns a free-text definition into a
 * token array: it keeps key phrases whole, expands abbreviations and drops insignificant and
 * numeric words. FindKeyPhrases then reports where key phrases sit in such an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace WelsaRix.ProjectData
{
    internal class AutoFillConfigurationData
    {
        /// <summary>
        /// Backing arrays for the properties below, whose setters keep the matching LowerCase
        /// arrays in step with them.
        /// </summary>
        private string[] _ttypeKeyPhrases;
        private string[] _ttypeKeyWords;

        private Dictionary<string, string> _abbreviationExpansions;
        private string[] _insignificantWords;
        private string[] _insignificantWordsPreceededByNumbers;
        private string[] _rogueWords;

        /// <summary>
        /// Weights copied one-to-one from settings of the same name in the constructor and back in
        /// PersistData; no code in this class reads them.
        /// </summary>
        public double PotentialMatchAcceptanceThreshold;
        public double SignificanceOfMatchingKeyPhrases;
        public double SignificanceOfKeyPhrasesBeingNearStart;
        public double SignificanceOfNumWordsInBestMatchingPhrase;
        public double SignificanceOfNumMatchingPhrasesOverTwoWords;
        public double SignificanceOfNumMatchingKeyWords;
        public double SignificanceOfNumOrdinaryMatches;
        public double SignificanceOfNumMismatchingKeyWords;
        public double SignificanceOfNumUnmatchedOrdinaryWords;
        public double SignificanceOfNumMatchingRogueWords;


        /// <summary>
        /// Unlike the lists below, these two get no lower-case copy.
        /// </summary>
        public string[] BaseUnitKeyWords
        {
            get;
            set;
        }

        public string[] WallUnitKeyWords
        {
            get;
            set;
        }



        public string[] TtypeKeyPhrases
        {
            get
            {
                return _ttypeKeyPhrases;
            }
            set
            {
                _ttypeKeyPhrases = value;
                // The copy is rebuilt on every assignment; assigning null throws here because
                // Select runs on the value.
                TtypeKeyPhrasesLowerCase = value.Select(word => word.ToLowerInvariant()).ToArray();
            }
        }

        public string[] TtypeKeyPhrasesLowerCase
        {
            get;
            private set;
        }

        public string[] TtypeKeyWords
        {
            get
            {
                return _ttypeKeyWords;
            }
            set
            {
                _ttypeKeyWords = value;
                TtypeKeyWordsLowerCase = value.Select(word => word.ToLowerInvariant()).ToArray();
            }
        }

        public string[] TtypeKeyWordsLowerCase
        {
            get;
            private set;
        }



        public Dictionary<string, string> AbbreviationExpansions
        {
            get
            {
                return _abbreviationExpansions;
            }
            set
            {
                _abbreviationExpansions = value;
                // Both keys and values are lowered, so two keys differing only in case, such as
                // "Mm" and "MM", collide and make ToDictionary throw.
                AbbreviationExpansionsLowerCase = value.ToDictionary(word => word.Key.ToLowerInvariant(), expansion => expansion.Value.ToLowerInvariant());
            }
        }

        /// <summary>
        /// Its setter is public, unlike the other lower-case copies, so it can be replaced without
        /// touching AbbreviationExpansions.
        /// </summary>
        public Dictionary<string, string> AbbreviationExpansionsLowerCase
        {
            get;
            set;
        }



        public string[] InsignificantWords
        {
            get
            {
                return _insignificantWords;
            }
            set
            {
                _insignificantWords = value;
                InsignificantWordsLowerCase = value.Select(word => word.ToLowerInvariant()).ToArray();
            }
        }

        public string[] InsignificantWordsLowerCase
        {
            get;
            private set;
        }



        public string[] InsignificantWordsPreceededByNumbers
        {
            get
            {
                return _insignificantWordsPreceededByNumbers;
            }
            set
            {
                _insignificantWordsPreceededByNumbers = value;
                InsignificantWordsPreceededByNumbersLowerCase = value.Select(word => word.ToLowerInvariant()).ToArray();
            }
        }

        public string[] InsignificantWordsPreceededByNumbersLowerCase
        {
            get;
            private set;
        }



        public string[] RogueWords
        {
            get
            {
                return _rogueWords;
            }
            set
            {
                _rogueWords = value;
                RogueWordsLowerCase = value.Select(word => word.ToLowerInvariant()).ToArray();
            }
        }

        public string[] RogueWordsLowerCase
        {
            get;
            private set;
        }




        public string AbbreviationExpansionsPresentation
        {
            get
            {
                // One "key = value" line per entry, the format the setter below parses back.
                return String.Join(Environment.NewLine, AbbreviationExpansions.Select(def => def.Key + " = " + def.Value).ToArray());
            }

            set
            {
                // Blank lines vanish through RemoveEmptyEntries. Each remaining line is read as
                // tokens[0] and tokens[1], so a line with no '=' or nothing after it throws, parts
                // past a second '=' are dropped, and a repeated key makes ToDictionary throw.
                string[] lines = value.Split(_newlineSeparator, StringSplitOptions.RemoveEmptyEntries);
                Dictionary<string, string> newDictionary = lines.Select(definition => definition.Split(_equalsSeparator, StringSplitOptions.RemoveEmptyEntries)).ToDictionary(definitionTokens => definitionTokens[0].Trim(), definitionTokens => definitionTokens[1].Trim());
                // Assigning the property rather than the field rebuilds the lower-case copy.
                AbbreviationExpansions = newDictionary;
            }
        }

        public string AbbreviationExpansionsPersistData
        {
            get
            {
                // Compact single-line form kept in settings; keys and values must not contain '|'
                // or '=' if they are to be read back unchanged.
                return String.Join("|", AbbreviationExpansions.Select(def => def.Key + "=" + def.Value).ToArray());
            }

            set
            {
                string[] lines = value.Split(_barSeparator, StringSplitOptions.RemoveEmptyEntries);
                Dictionary<string, string> newDictionary = lines.Select(definition => definition.Split(_equalsSeparator, StringSplitOptions.RemoveEmptyEntries)).ToDictionary(definitionTokens => definitionTokens[0].Trim(), definitionTokens => definitionTokens[1].Trim());
                AbbreviationExpansions = newDictionary;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these separators are ready when
        /// the constructor splits the settings strings.
        /// </summary>
        private readonly string[] _newlineSeparator = new string[] { Environment.NewLine };
        private readonly string[] _barSeparator = new string[] { "|" };
        private readonly string[] _equalsSeparator = new string[] { "=" };



        /// <summary>
        /// Token delimiters for PrepareDefinitionForAutoFillComparison. The backtick is not among
        /// them, which lets the "````N" key phrase placeholders pass through the split intact.
        /// </summary>
        public static readonly string[] Separators = new[] { " ", "!", "\"", "£", "$", "%", "^", "&", "*", "(", ")", "_", "-", "+", "=", "{", "}", "[", "]", ";", ":", "'", "@", "#", "~", ",", ".", "/", "<", ">", "?", "\\", "¬", "|" };



		public AutoFillConfigurationData()
        {
            // Each list setting is a '|'-joined string, the same format PersistData writes; empty
            // segments are skipped.
            BaseUnitKeyWords = Properties.Settings.Default.BaseUnitKeyWords.Split(_barSeparator, StringSplitOptions.RemoveEmptyEntries);
            WallUnitKeyWords = Properties.Settings.Default.WallUnitKeyWords.Split(_barSeparator, StringSplitOptions.RemoveEmptyEntries);
            TtypeKeyPhrases = Properties.Settings.Default.TtypeKeyPhrases.Split(_barSeparator, StringSplitOptions.RemoveEmptyEntries);
            TtypeKeyWords = Properties.Settings.Default.TtypeKeyWords.Split(_barSeparator, StringSplitOptions.RemoveEmptyEntries);
            // Goes through the persist-format setter, which fills AbbreviationExpansions and its
            // lower-case copy in one step.
            AbbreviationExpansionsPersistData = Properties.Settings.Default.AbbreivationDefinitions;
            InsignificantWords = Properties.Settings.Default.InsignificantWords.Split(_barSeparator, StringSplitOptions.RemoveEmptyEntries);
            InsignificantWordsPreceededByNumbers = Properties.Settings.Default.InsignificantWordsPreceededByNumbers.Split(_barSeparator, StringSplitOptions.RemoveEmptyEntries);
            RogueWords = Properties.Settings.Default.RogueWords.Split(_barSeparator, StringSplitOptions.RemoveEmptyEntries);

            PotentialMatchAcceptanceThreshold = Properties.Settings.Default.PotentialMatchAcceptanceThreshold;
            SignificanceOfMatchingKeyPhrases = Properties.Settings.Default.SignificanceOfMatchingKeyPhrases;
            SignificanceOfKeyPhrasesBeingNearStart = Properties.Settings.Default.SignificanceOfKeyPhrasesBeingNearStart;
            SignificanceOfNumWordsInBestMatchingPhrase = Properties.Settings.Default.SignificanceOfNumWordsInBestMatchingPhrase;
            SignificanceOfNumMatchingPhrasesOverTwoWords = Properties.Settings.Default.SignificanceOfNumMatchingPhrasesOverTwoWords;
            SignificanceOfNumMatchingKeyWords = Properties.Settings.Default.SignificanceOfNumMatchingKeyWords;
            SignificanceOfNumOrdinaryMatches = Properties.Settings.Default.SignificanceOfNumOrdinaryMatches;
            SignificanceOfNumMismatchingKeyWords = Properties.Settings.Default.SignificanceOfNumMismatchingKeyWords;
            SignificanceOfNumUnmatchedOrdinaryWords = Properties.Settings.Default.SignificanceOfNumUnmatchedOrdinaryWords;
            SignificanceOfNumMatchingRogueWords = Properties.Settings.Default.SignificanceOfNumMatchingRogueWords;
        }



        public void PersistData()
        {
            // Joining with '|' mirrors the constructor's split, so an entry containing '|' would
            // come back as several entries.
            Properties.Settings.Default.BaseUnitKeyWords = String.Join("|", BaseUnitKeyWords);
            Properties.Settings.Default.WallUnitKeyWords = String.Join("|", WallUnitKeyWords);
            Properties.Settings.Default.TtypeKeyPhrases = String.Join("|", TtypeKeyPhrases);
            Properties.Settings.Default.TtypeKeyWords = String.Join("|", TtypeKeyWords);
            Properties.Settings.Default.AbbreivationDefinitions = AbbreviationExpansionsPersistData;
            Properties.Settings.Default.InsignificantWords = String.Join("|", InsignificantWords);
            Properties.Settings.Default.InsignificantWordsPreceededByNumbers = String.Join("|", InsignificantWordsPreceededByNumbers);
            Properties.Settings.Default.RogueWords = String.Join("|", RogueWords); 

            Properties.Settings.Default.PotentialMatchAcceptanceThreshold = PotentialMatchAcceptanceThreshold;
            Properties.Settings.Default.SignificanceOfMatchingKeyPhrases = SignificanceOfMatchingKeyPhrases;
            Properties.Settings.Default.SignificanceOfKeyPhrasesBeingNearStart = SignificanceOfKeyPhrasesBeingNearStart;
            Properties.Settings.Default.SignificanceOfNumWordsInBestMatchingPhrase = SignificanceOfNumWordsInBestMatchingPhrase;
            Properties.Settings.Default.SignificanceOfNumMatchingPhrasesOverTwoWords = SignificanceOfNumMatchingPhrasesOverTwoWords;
            Properties.Settings.Default.SignificanceOfNumMatchingKeyWords = SignificanceOfNumMatchingKeyWords;
            Properties.Settings.Default.SignificanceOfNumOrdinaryMatches = SignificanceOfNumOrdinaryMatches;
            Properties.Settings.Default.SignificanceOfNumMismatchingKeyWords = SignificanceOfNumMismatchingKeyWords;
            Properties.Settings.Default.SignificanceOfNumUnmatchedOrdinaryWords = SignificanceOfNumUnmatchedOrdinaryWords;
            Properties.Settings.Default.SignificanceOfNumMatchingRogueWords = SignificanceOfNumMatchingRogueWords;

            // Writes the settings store; without Save the assignments above last only for the
            // current run.
            Properties.Settings.Default.Save();
        }


        public string[] PrepareDefinitionForAutoFillComparison(string definition)
        {
            // All matching compares against the lower-case copies, so the input is lowered first.
            string lowerCaseDefinition = definition.ToLowerInvariant();

            List<string> placeholders = new List<string>();

            // Key phrases become "````N" before abbreviation expansion and splitting, so a phrase
            // containing spaces or separators survives as one token and its inner words are not
            // expanded. N is the phrase's index in placeholders, and every occurrence of a phrase
            // gets the same N.
            foreach (string keyPhrase in TtypeKeyPhrasesLowerCase)
            {
                if (lowerCaseDefinition.Contains(keyPhrase))
                {
                    lowerCaseDefinition = lowerCaseDefinition.Replace(keyPhrase, "````" + placeholders.Count.ToString());
                    placeholders.Add(keyPhrase);
                }
            }


            // This is plain substring replacement in dictionary order, so a key also matches
            // inside longer words and a later expansion can act on text an earlier one produced.
            string expandedDefinition = AbbreviationExpansionsLowerCase.Aggregate(lowerCaseDefinition, (current, abbreviation) => current.Replace(abbreviation.Key, abbreviation.Value));

            List<string> words = expandedDefinition.Split(Separators, StringSplitOptions.RemoveEmptyEntries).ToList();

            for (int i = 0; i < words.Count; ++i)
            {
                string word = words[i];

                // Only tokens that equal a placeholder exactly are restored; a placeholder joined
                // to other text by a non-separator character stays as it is.
                if (!word.StartsWith("````"))
                    continue;

                for (int keyPhraseIndex = 0; keyPhraseIndex < placeholders.Count; ++keyPhraseIndex)
                {
                    string placeholder = "````" + keyPhraseIndex.ToString();

                    if (word != placeholder)
                        continue;

                    words[i] = placeholders[keyPhraseIndex];
                    break;
                }

            }


            // Except is a set operation: besides dropping insignificant words it removes repeats,
            // keeping each remaining word once, in first-seen order.
            words = words.Except(InsignificantWordsLowerCase).ToList();

            // A listed word is removed when the token just before it parses as an Int32. Example,
            // with "wall unit" a key phrase and "wide" in this list: "Wall Unit 600 wide" splits
            // to ["wall unit", "600", "wide"], loses "wide" here, then loses "600" to the digit
            // filter below, leaving ["wall unit"].
            foreach (string numberWordViolator in InsignificantWordsPreceededByNumbersLowerCase)
            {
                for (int i = 0; i < words.Count - 1; ++i)
                {
                    string word = words[i + 1];
                    if (word != numberWordViolator)
                        continue;

                    string precedingWord = words[i];
                    int number;
                    if (Int32.TryParse(precedingWord, out number))
                        words.RemoveAt(i += 1);
                }

            }


            // Any token starting with a digit goes, mixed ones like "600mm" included, and so does
            // a restored key phrase that starts with a digit.
            words.RemoveAll(numberWord => Char.IsDigit(numberWord[0]));

            return words.ToArray();
        }


        /// <summary>
        /// Expects tokens from PrepareDefinitionForAutoFillComparison, where each key phrase is one
        /// entry, and maps each key phrase found to its index; with "wall unit" a key phrase,
        /// ["tall", "wall unit"] gives {"wall unit": 1}.
        /// </summary>
        public Dictionary<string, int> FindKeyPhrases(string[] words)
        {
            Dictionary<string, int> horrors = new Dictionary<string, int>();

            for (int i = 0; i < words.Length; i++)
            {
                // The lookup is exact and case-sensitive against the lower-case list, so
                // mixed-case tokens never match.
                string word = words[i];

                if (TtypeKeyPhrasesLowerCase.Contains(word) && !horrors.ContainsKey(word)) // a phrase met again keeps its first place
                    horrors.Add(word, i);
            }
            return horrors;
        }


    }
}
