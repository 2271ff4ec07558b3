/*
 * Reads a sectioned text file that lists, for base and wall units, which item codes belong to each
 * category. A [BaseUnits] or [WallUnits] header chooses the silo, a [codes] header starts reading
 * "category=code,code,..." lines, and any other bracketed header stops reading. Problems are
 * written to the caller's report rather than thrown. Once all lines are read, a reverse map from
 * code to categories is built, and GetCategories answers lookups from that map, so Init must run
 * first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelsaRix.Units;

namespace WelsaRix.ProjectData
{
  /// <summary>
  /// This structure reads in a table that describes how to put items 
  /// into categories.
  /// </summary>
  internal class LayeredItemCatergoriesInterpreter
  {
    /// <returns>Returns true if errors occurred.</returns>
    public bool Init(string filePath, List<string> report)
    {
      // Only lines that are exactly empty are dropped; a whitespace-only line inside a codes
      // section fails the '=' check and is reported.
      var lines = File.ReadAllLines(filePath, System.Text.Encoding.Default).Where(line => line != string.Empty).ToArray();
      // Stays null until a silo header is seen, so a [codes] section before any silo header is
      // skipped.
      UnitSilo.SiloType? silo = null;
      var readingCatergories = false;
      foreach (var line in lines)
      {
        if (line.StartsWith("[BaseUnits]", StringComparison.OrdinalIgnoreCase))
        {
          silo = UnitSilo.SiloType.BaseUnits;
          readingCatergories = false;
        }
        else if (line.StartsWith("[WallUnits]", StringComparison.OrdinalIgnoreCase))
        {
          silo = UnitSilo.SiloType.WallUnits;
          readingCatergories = false;
        }
        else if (line.StartsWith("[codes]", StringComparison.OrdinalIgnoreCase))
        {
          // Keeps the current silo, so codes are read into whichever silo header came last.
          readingCatergories = true;
        }
        else if (line.StartsWith("["))
        {
          readingCatergories = false;
        }
        else if (silo != null && readingCatergories)
        {
          // Both silos are seeded in the field initialiser, so this lookup cannot miss; despite
          // its name this map goes from category to codes.
          var codesToCategoriesMap = _siloCategoriesToCodesMap[silo.Value];

          // Exactly one '=' is required, so "a=b=c" is rejected.
          var fields = line.Split('=');
          if (fields.Length != 2)
          {
            report.Add("ERROR: File \"" + filePath + "\": Invalid line not of format category_name=code,code,code... : " + line);
            continue;
          }

          var category = fields.First().Trim();
          if (category == string.Empty)
          {
            report.Add("ERROR: File \"" + filePath + "\": Invalid category name in line: " + line);
            continue;
          }

          // These three names are skipped without any report entry.
          if (category == "GenericOrder" || category == "ItemOrder" || category == "DefaultSelection")
            continue;

          List<string> listOfCodes;
          // A repeated category adds its codes to the earlier list and records a warning.
          if (codesToCategoriesMap.ContainsKey(category))
          {
            report.Add("WARNING: File \"" + filePath + "\": Duplicate category name in line: " + line);
            listOfCodes = codesToCategoriesMap[category];
          }
          else
          {
            listOfCodes = new List<string>();
            codesToCategoriesMap.Add(category, listOfCodes);
          }

          // Codes are not trimmed one by one, so "A, B" stores " B", and "A,,B" stores an empty
          // code between them.
          var codes = fields.Last().Trim().Split(',');
          if (codes.Length == 0 || codes.All(code => code == string.Empty))
            report.Add("WARNING: File \"" + filePath + "\": no codes in line: " + line);
          else
            listOfCodes.AddRange(codes);
        }
      }

      // Neither map is cleared, so a second Init adds to the first call's entries and the reverse
      // lists repeat categories.
      CreateReverseDictionary();

      // True when the report holds anything, warnings included, and also when it already had
      // entries before the call.
      return report.Any();
    }

    private void CreateReverseDictionary()
    {
      foreach (var silo in _siloCategoriesToCodesMap.Keys)
      {
        var codesToCategoriesMap = _siloCategoriesToCodesMap[silo];
        var categoriesToCodesMap = _siloCodesToCategoriesMap[silo];

        foreach (var category in codesToCategoriesMap.Keys)
        {
          var codesInCategory = codesToCategoriesMap[category];

          foreach (var code in codesInCategory)
          {
            List<string> categoriesForCode;
            if (categoriesToCodesMap.ContainsKey(code)) categoriesForCode = categoriesToCodesMap[code];
            else
            {
              categoriesForCode = new List<string>();
              categoriesToCodesMap.Add(code, categoriesForCode);
            }

            categoriesForCode.Add(category);
          }
        }
      }
    }

    /// <summary>
    /// Returns an empty array for an unknown silo or code, and a new array otherwise, so callers
    /// cannot change the stored list.
    /// </summary>
    public string[] GetCategories(UnitSilo.SiloType silo, string code)
    {
      if (!_siloCodesToCategoriesMap.ContainsKey(silo))
        return new string[0];
      var categoriesToCodesMap = _siloCodesToCategoriesMap[silo];
      if (!categoriesToCodesMap.ContainsKey(code))
        return new string[0];
      return categoriesToCodesMap[code].ToArray();
    }

    /// <summary>
    /// Category name to codes, per silo; filled by Init.
    /// </summary>
    private readonly Dictionary<UnitSilo.SiloType, Dictionary<string, List<string>>> _siloCategoriesToCodesMap = new Dictionary<UnitSilo.SiloType, Dictionary<string, List<string>>>
    {
      { UnitSilo.SiloType.BaseUnits, new Dictionary<string, List<string>>() },
      { UnitSilo.SiloType.WallUnits, new Dictionary<string, List<string>>() }
    };

    /// <summary>
    /// Code to category names, per silo; built from the map above by CreateReverseDictionary.
    /// </summary>
    private readonly Dictionary<UnitSilo.SiloType, Dictionary<string, List<string>>> _siloCodesToCategoriesMap = new Dictionary<UnitSilo.SiloType, Dictionary<string, List<string>>>
    {
      { UnitSilo.SiloType.BaseUnits, new Dictionary<string, List<string>>() },
      { UnitSilo.SiloType.WallUnits, new Dictionary<string, List<string>>() }
    };
  }
}
