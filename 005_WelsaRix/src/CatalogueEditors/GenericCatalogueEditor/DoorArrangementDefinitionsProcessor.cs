/*
 * Parses the lines of a door arrangement file into DoorArrangementDefinition objects. A line
 * starting with "*" ends the current arrangement. The line after it, and the file's first line,
 * are read as an "id, description" header that starts a new arrangement. Every other line is
 * attached to the latest arrangement as its group, its temporary tag or a definition line. Once
 * all lines are read, each arrangement's significant lines are recorded for later comparison.
 */
using System.Collections.Generic;
using System.Linq;

namespace WelsaRix.Doors
{
    internal static class DoorArrangementDefinitionsProcessor
    {
        public static DoorArrangementDefinition[] ProcessData(
            string[] fileLines,
            bool markAsCustom)
        {
            var doorArrangements = new List<DoorArrangementDefinition>(fileLines.Length);
            var index = 0;
            var appending = false;
            while (index < fileLines.Length)
            {
                // Trimming ensures leading spaces cannot hide the "*" marker checked below.
                var nextLine = fileLines[index].Trim();
                if (appending)
                {
                    var tokens = nextLine.Split(' ').Select(token => token.Trim()).ToArray();
                    // Only the second space-separated token is kept: "Group Wall Units" sets
                    // GroupId to "Wall".
                    if (tokens.Length > 1 && tokens[0].ToLowerInvariant() == "group" && doorArrangements.Any())
                        doorArrangements.Last().GroupId = tokens[1];
                    // This is a separate "if", so a group line also reaches the "else if" below
                    // and is kept as a definition line as well.
                    if (tokens.Length > 1 && tokens[0].ToLowerInvariant() == "temporarytag" && doorArrangements.Any())
                        doorArrangements.Last().TemporaryTag = tokens[1];
                    else if (doorArrangements.Any() && !nextLine.StartsWith("*"))
                        doorArrangements.Last().RemainingDefinitionLines.Add(nextLine);
                }
                else
                {
                    // A header needs at least one comma. For example "D12, Two doors" gives id
                    // "D12" and description "Two doors", and any further parts are ignored. A
                    // header with no comma adds nothing, so the lines after it attach to the
                    // previous arrangement.
                    var tokens = nextLine.Split(',');
                    if (tokens.Length >= 2)
                        doorArrangements.Add(new DoorArrangementDefinition
                        {
                            IsCustom = markAsCustom,
                            ArrangementId = tokens[0].Trim(),
                            Description = tokens[1].Trim()
                        });
                }

                // A "*" line switches back to header mode for the next line. Any other line keeps
                // appending.
                appending = !nextLine.StartsWith("*");
                index++;
            }

            // finally, record the significant definition lines.
            foreach (var arrangement in doorArrangements)
                arrangement.RecordSignificantDefinitionLines();

            return doorArrangements.ToArray();
        }
    }
}
