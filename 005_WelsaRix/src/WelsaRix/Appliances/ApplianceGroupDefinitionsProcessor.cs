/*
 * Parses "groupId, description" lines into group definitions, in file order, skipping blank lines
 * and lines with fewer than two comma fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace WelsaRix.Appliances {
    internal class ApplianceGroupDefinitionsProcessor {
        public static ApplianceGroupDefinition[] ProcessData(string[] fileLines) {
            var list = new List<ApplianceGroupDefinition>(fileLines.Length);

            foreach (string fileLine in fileLines) {
                string line = fileLine.Trim();

                if (line == string.Empty) {
                    continue;
                }

                string[] definitionParts = line.Split(',').Select(token => token.Trim()).ToArray();

                if (definitionParts.Length < 2) {
                    continue;
                }

                // Unlike appliance ids, the group id comes from the line text, not from its
                // position; "2, Doors, x" gives id "2" and description "Doors".
                var definition = new ApplianceGroupDefinition {GroupId = definitionParts[0], Description = definitionParts[1]};

                list.Add(definition);
            }

            return list.ToArray();
        }
    }
}
