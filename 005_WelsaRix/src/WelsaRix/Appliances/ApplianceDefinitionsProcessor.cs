/*
 * Turns the lines of an appliance file into definitions, one for each non-blank line, written as
 * "description[, group]" with each field trimmed.
 */
using System.Collections.Generic;
using System.Linq;

namespace WelsaRix.Appliances {
    internal class ApplianceDefinitionsProcessor {
        public static ApplianceDefinition[] ProcessData(string[] fileLines) {
            var list = new List<ApplianceDefinition>(fileLines.Length);

            for (int index = 0; index < fileLines.Length; index++) {
                string line = fileLines[index].Trim();

                if (line != string.Empty) {
                    string[] definitionParts = line.Split(',').Select(token => token.Trim()).ToArray();

                    // The id is the zero-based line index, with blank lines counted, so ids skip
                    // over blanks: lines "Oven", "", "Hob,2" give ids "0" and "2". Fields after
                    // the second are ignored.
                    var definition = new ApplianceDefinition {ApplianceId = index.ToString(), Description = definitionParts[0]};

                    if (definitionParts.Length >= 2) {
                        definition.GroupId = definitionParts[1];
                    }

                    list.Add(definition);
                }
            }

            return list.ToArray();
        }
    }
}
