using System;
using System.IO;
using System.Linq;

namespace WelsaRix.CatalogueProduction
{
    /// <summary>
    /// Reads the door ranges named in a catalogue's doors (.cod) file: the first field of each
    /// definition line, leaving out blank lines and comments.
    /// </summary>
    internal static class DoorRangeExtractor
    {
        public static string[] Extract(string doorFilename)
        {
            return File.ReadAllLines(doorFilename)
                .Select(line => line.Trim())
                .Where(line => line != "" && !line.StartsWith("//") && !line.StartsWith("**") && !line.StartsWith(";"))
                .Select(line => line.Split(',')[0].Trim())
                .Where(range => range != "")
                .Distinct(StringComparer.InvariantCultureIgnoreCase)
                .ToArray();
        }
    }
}
