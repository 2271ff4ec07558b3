/*
 * Gathers word statistics from base unit descriptions, wall unit descriptions and pricing titles.
 * Analyse splits each text into lowercase words, then fills the public dictionaries with word
 * counts, words found in only one of base or wall descriptions, shared words with both counts,
 * repeated multi-word phrases and abbreviation-like words. Each dictionary is finally rebuilt in
 * descending order of tally. The word and distinguishing dictionaries are replaced or cleared on
 * each Analyse call, while the phrase and abbreviation dictionaries are only added to, so their
 * counts build up across calls.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaRix.Units;

namespace WelsaRix.ProjectData
{

  internal class DataAnalysisManager
  {
    public Dictionary<string, int> BaseUnitDistinguishingWords = new Dictionary<string, int>();
    public Dictionary<string, int> WallUnitDistinguishingWords = new Dictionary<string, int>();
    /// <summary>
    /// Words that occur in both base and wall descriptions, each carrying its base count and its
    /// wall count.
    /// </summary>
    public Dictionary<string, DoubleTally> BaseAndWallUnitCommonWords = new Dictionary<string, DoubleTally>();
    public Dictionary<string, int> BaseUnitDefinitionPhrases = new Dictionary<string, int>();
    public Dictionary<string, int> WallUnitDefinitionPhrases = new Dictionary<string, int>();
    public Dictionary<string, int> PricingPhrases = new Dictionary<string, int>();
    public Dictionary<string, int> BaseUnitDefinitionWords = new Dictionary<string, int>();
    public Dictionary<string, int> WallUnitDefinitionWords = new Dictionary<string, int>();
    public Dictionary<string, int> PricingWords = new Dictionary<string, int>();
    public Dictionary<string, int> BaseUnitDefinitionAbbreviations = new Dictionary<string, int>();
    public Dictionary<string, int> WallUnitDefinitionAbbreviations = new Dictionary<string, int>();
    public Dictionary<string, int> PricingAbbreviations = new Dictionary<string, int>();

    ///////////////////////////////////
    /// PUBLIC METHODS
    ///////////////////////////////////

    public void Analyse(UnitDefinition[] baseUnitDefinitions,
                        UnitDefinition[] wallUnitDefinitions,
                        string[] pricingDefinitionTitles)
    {
      // One lowercase word array per definition; empty entries from consecutive separators are
      // dropped.
      var baseUnitDefinitionDescriptions =
          (from def in baseUnitDefinitions
           select def.DescriptionWithoutSet.Split(AutoFillConfigurationData.Separators, System.StringSplitOptions.RemoveEmptyEntries)
                  .Select(word => word.ToLowerInvariant())
                  .ToArray()).ToArray();
      var wallUnitDefinitionDescriptions =
          (from def in wallUnitDefinitions
           select def.DescriptionWithoutSet.Split(AutoFillConfigurationData.Separators, System.StringSplitOptions.RemoveEmptyEntries)
                  .Select(word => word.ToLowerInvariant())
                  .ToArray()).ToArray();
      var pricingTitleWords =
          (from title in pricingDefinitionTitles
           select title.Split(AutoFillConfigurationData.Separators, System.StringSplitOptions.RemoveEmptyEntries)
                  .Select(word => word.ToLowerInvariant())
                  .ToArray()).ToArray();

      BaseUnitDefinitionWords = PopulateWordDictionary(baseUnitDefinitionDescriptions);
      WallUnitDefinitionWords = PopulateWordDictionary(wallUnitDefinitionDescriptions);
      // Must follow the two PopulateWordDictionary calls because it splits their counts.
      AnalyseDistinguishingWords(BaseUnitDefinitionWords, WallUnitDefinitionWords);
      PricingWords = PopulateWordDictionary(pricingTitleWords);

      AnalysePhrases(baseUnitDefinitionDescriptions, BaseUnitDefinitionPhrases);
      AnalysePhrases(wallUnitDefinitionDescriptions, WallUnitDefinitionPhrases);
      AnalysePhrases(pricingTitleWords, PricingPhrases);

      AnalyseAbbreviations(baseUnitDefinitionDescriptions, BaseUnitDefinitionAbbreviations);
      AnalyseAbbreviations(wallUnitDefinitionDescriptions, WallUnitDefinitionAbbreviations);
      AnalyseAbbreviations(pricingTitleWords, PricingAbbreviations);

      // Every dictionary is reordered last, after all counting into it is done.
      SortWordTallies(ref BaseUnitDistinguishingWords);
      SortWordTallies(ref WallUnitDistinguishingWords);
      SortWordTallies(ref BaseAndWallUnitCommonWords);
      SortWordTallies(ref BaseUnitDefinitionPhrases);
      SortWordTallies(ref WallUnitDefinitionPhrases);
      SortWordTallies(ref PricingPhrases);
      SortWordTallies(ref BaseUnitDefinitionWords);
      SortWordTallies(ref WallUnitDefinitionWords);
      SortWordTallies(ref PricingWords);
      SortWordTallies(ref BaseUnitDefinitionAbbreviations);
      SortWordTallies(ref WallUnitDefinitionAbbreviations);
      SortWordTallies(ref PricingAbbreviations);
    }

    ///////////////////////////////////
    /// PRIVATE METHODS
    ///////////////////////////////////

    private static Dictionary<string, int> PopulateWordDictionary(IEnumerable<string[]> definitionWords)
    {
      // Counts each occurrence, so a word appearing twice in one description adds 2.
      var wordsAndTallies = new Dictionary<string, int>();

      foreach (var words in definitionWords)
      {
        foreach (var word in words)
        {
          if (wordsAndTallies.ContainsKey(word))
            wordsAndTallies[word]++;
          else
            wordsAndTallies[word] = 1;
        }
      }

      return wordsAndTallies;
    }

    private void AnalyseDistinguishingWords(Dictionary<string, int> baseUnitWords, Dictionary<string, int> wallUnitWords)
    {
      BaseUnitDistinguishingWords.Clear();
      WallUnitDistinguishingWords.Clear();
      BaseAndWallUnitCommonWords.Clear();
      // Words present in both dictionaries; every other word counts as distinguishing for its own
      // side.
      var commonWords = baseUnitWords.Keys.Intersect(wallUnitWords.Keys).ToArray();
      foreach (var pair in baseUnitWords)
      {
        if (!commonWords.Contains(pair.Key))
        {
          BaseUnitDistinguishingWords[pair.Key] = pair.Value;
          continue;
        }

        // The base loop runs straight after Clear on unique keys, so it always creates the entry;
        // the wall loop then adds to it. For "door" counted 3 in base and 2 in wall the result is
        // BaseUnitTally 3, WallUnitTally 2.
        if (BaseAndWallUnitCommonWords.ContainsKey(pair.Key))
          BaseAndWallUnitCommonWords[pair.Key].BaseUnitTally += pair.Value;
        else
          BaseAndWallUnitCommonWords[pair.Key] = new DoubleTally { BaseUnitTally = pair.Value };
      }

      foreach (var pair in wallUnitWords)
      {
        if (!commonWords.Contains(pair.Key))
        {
          WallUnitDistinguishingWords[pair.Key] = pair.Value;
          continue;
        }

        if (BaseAndWallUnitCommonWords.ContainsKey(pair.Key))
          BaseAndWallUnitCommonWords[pair.Key].WallUnitTally += pair.Value;
        else
          BaseAndWallUnitCommonWords[pair.Key] = new DoubleTally { WallUnitTally = pair.Value };
      }
    }

    /// <summary>
    /// Clears result, copies input1, then adds input2's counts: {a:2} merged with {a:1, b:4} gives
    /// {a:3, b:4}.
    /// </summary>
    public static void MergeWordTallies(Dictionary<string, int> input1, Dictionary<string, int> input2, IDictionary<string, int> result)
    {
      result.Clear();
      foreach (var pair in input1)
        result[pair.Key] = pair.Value;
      foreach (var pair in input2)
      {
        if (result.ContainsKey(pair.Key)) result[pair.Key] += pair.Value;
        else result[pair.Key] = pair.Value;
      }
    }

    public static void SortWordTallies(ref Dictionary<string, int> input)
    {
      var pairs = input.ToList();
      // Comparing pair2 to pair1 orders highest tally first; List.Sort is not stable, so equal
      // tallies may come out in any order.
      pairs.Sort((pair1, pair2) => pair2.Value - pair1.Value);
      // The dictionary is rebuilt by inserting the pairs highest tally first, and the caller's
      // reference is replaced.
      input = pairs.ToDictionary(pair => pair.Key, pair => pair.Value);
    }

    public static void SortWordTallies(ref Dictionary<string, DoubleTally> input)
    {
      var pairs = input.ToList();
      // Only the base count decides the order; wall counts play no part.
      pairs.Sort((pair1, pair2) => pair2.Value.BaseUnitTally - pair1.Value.BaseUnitTally);
      input = pairs.ToDictionary(pair => pair.Key, pair => pair.Value);
    }

    /// <summary>
    /// Counts every run of two or more consecutive words: "tall door unit" adds "tall door", "tall
    /// door unit" and "door unit". Definitions with fewer than two words add nothing.
    /// </summary>
    private static void AnalysePhrases(string[][] definitions, Dictionary<string, int> definitionPhrases)
    {
      foreach (var definition in definitions)
      {
        var definitionLength = definition.Length;
        // skip is the phrase start and phraseEnd its exclusive end, so lengths run from 2 up to
        // the rest of the definition.
        for (var skip = 0; skip < definitionLength - 1; skip++)
        {
          for (var phraseEnd = skip + 2; phraseEnd <= definitionLength; phraseEnd++)
          {
            var length = phraseEnd - skip;
            var fragment = definition.Skip(skip).Take(length);
            var phrase = string.Join(" ", fragment);
            if (definitionPhrases.ContainsKey(phrase))
              definitionPhrases[phrase]++;
            else
              definitionPhrases[phrase] = 1;
          }
        }
      }
    }

    public class DoubleTally
    {
      public int BaseUnitTally;
      public int WallUnitTally;
    }

    /// <summary>
    /// A word counts as an abbreviation if it contains one of the listed marks or has none of the
    /// listed vowels; "h/l" and "drw" count, "door" does not. Number-only words such as "600" also
    /// count because they have no vowels.
    /// </summary>
    private static void AnalyseAbbreviations(string[][] definitionWords, Dictionary<string, int> abbreviations)
    {
      var abbreviationNonAlphaNumerics = new[] { '.', '/', '\\', '-', '~', '+', '~' };
      // The words are already lowercased, so lowercase vowels are enough; "y" counts as a vowel,
      // so "dry" is not taken.
      var vowels = new[] { 'a', 'e', 'i', 'o', 'u', 'y' };

      foreach (var words in definitionWords)
      {
        foreach (var word in words)
        {
          var isAbbreviation = false;
          if (word.Any(ch => abbreviationNonAlphaNumerics.Contains(ch)))
            isAbbreviation = true;
          else if (word.All(ch => !vowels.Contains(ch)))
            isAbbreviation = true;
          if (!isAbbreviation)
            continue;

          if (abbreviations.ContainsKey(word))
            abbreviations[word]++;
          else
            abbreviations[word] = 1;
        }
      }
    }
  }
}
