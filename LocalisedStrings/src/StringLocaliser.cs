/*
 * Keeps a table from string index to English text, guarded by one lock, and a reverse map from
 * text to index. The table grows each time a caller passes an English default for an index that
 * has none yet. The reverse map is built on first use and then kept in step by GetString.
 * GetLocalisedStringsApi wraps the two look-ups as delegates for native code; its GetString passes
 * no default, so it only reads the table.
 */
using System.Collections.Generic;

namespace LocalisedStrings
{
    /// <summary>
    /// The suite's text strings by index. English is the one language: a string's text is the
    /// English default its caller passes; the table below holds the strings asked for without one.
    /// </summary>
    public static class StringLocaliser
    {
        private static readonly object Lock = new object();

        /// <summary>
        /// Seeded with texts that are asked for without a default; GetString adds entries at run
        /// time, so the table is read and written only under Lock.
        /// </summary>
        private static readonly Dictionary<int, string> EnglishStrings = new Dictionary<int, string>
        {
            { (int)LStr.StrZenberelDllError, "PriviBex.dll Error" },
            { (int)LStr.StrZenberelDllErrorCaption, "PriviBex.dll Error" },
            { (int)LStr.StrFailedToParseAvailableTags, "Failed to parse available tags, problem is: {0}" },
            { (int)LStr.StrFailedToParsePreselectedTags, "Failed to parse preselected tags, problem is {0}" },
            { (int)LStr.StrFailedToParseManagedTags, "Failed to parse available tags, problem is: {0}" },
            { 5529, "Only one catalogue at a time can be transformed" },
        };

        /// <summary>
        /// Null until first built; once built, GetString adds new texts to it so it matches
        /// EnglishStrings.
        /// </summary>
        private static Dictionary<string, int> _englishStringsToIndex;

        private static LocalisedStringsApi _api;

        public static string GetString(int index, string englishDefault)
        {
            lock (Lock)
            {
                // A non-empty default is always returned as is, but it is stored only when the
                // index has no text yet, so a later, different default for the same index is
                // returned but not recorded.
                if (!string.IsNullOrEmpty(englishDefault))
                {
                    if (!EnglishStrings.ContainsKey(index))
                    {
                        EnglishStrings[index] = englishDefault;
                        // If another index already maps to this text, the first mapping is kept.
                        if (_englishStringsToIndex != null && !_englishStringsToIndex.ContainsKey(englishDefault)) _englishStringsToIndex[englishDefault] = index;
                    }
                    return englishDefault;
                }
                // Without a default, an unknown index gives an empty string, never null.
                return EnglishStrings.TryGetValue(index, out var text) ? text : string.Empty;
            }
        }

        public static string GetString(LStr index, string englishDefault)
        {
            return GetString((int)index, englishDefault);
        }

        public static int GetIndexOfEnglishString(string englishText)
        {
            lock (Lock)
            {
                if (_englishStringsToIndex == null) SetupEnglishStringsToIndexLookupDictionary();
                // Null text or text not in the map gives -1.
                return englishText != null && _englishStringsToIndex.TryGetValue(englishText, out var index) ? index : -1;
            }
        }

        public static LocalisedStringsApi GetLocalisedStringsApi()
        {
            // Kept for the life of the process: native code holds on to these delegates.
            return _api ?? (_api = new LocalisedStringsApi { GetString = index => GetString(index, null), GetIndexOfEnglishString = GetIndexOfEnglishString });
        }

        public static void SetupEnglishStringsToIndexLookupDictionary()
        {
            lock (Lock)
            {
                // Replaces the map wholesale, so calling this again picks up every text GetString
                // has added since.
                _englishStringsToIndex = new Dictionary<string, int>();
                foreach (var entry in EnglishStrings)
                {
                    // Duplicate texts keep whichever index the enumeration reaches first; the two
                    // seeded entries that share one error-caption text give back only one of their
                    // indexes.
                    if (!_englishStringsToIndex.ContainsKey(entry.Value)) _englishStringsToIndex[entry.Value] = entry.Key;
                }
            }
        }
    }
}
