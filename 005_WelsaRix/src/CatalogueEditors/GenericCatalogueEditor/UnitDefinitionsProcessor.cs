/*
 * Turns unit definitions file text into UnitDefinition objects and writes a project record's
 * properties back out as comma-joined definition strings. On reading,
 * DivideDefinitionsFileTextIntoDiscreteLines joins continued lines, MakeUnitDefinition splits off
 * the type, description and set number, and CreateUnitDefinitionFromTokens groups tokens by
 * command, notes where attachment bools sit and parses door and appliance tokens, adding problems
 * to the shared report list. On writing, each Write method strips a leading "-" from the record's
 * Ttype, finds the matching unit, and merges record overrides index by index over the unit's own
 * tokens. GetPropertyPrefix and ParsePropertyPrefix convert level, locked, must-have-value and
 * hidden flags to and from leading "_", "!", "*" and "|" characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaRix.Appliances;
using WelsaRix.Doors;
using WelsaRix.ProjectData;

namespace WelsaRix.Units
{
    internal static class UnitDefinitionsProcessor
    {
        /// <summary>
        /// Shared separator array so MakeUnitDefinition does not allocate one per line.
        /// </summary>
        private static readonly char[] SpaceSeparator = new[] { ' ' };

        public static UnitDefinition[] ProcessData(
            string fileText,
            AllApplianceDefinitions applianceDefinitions,
            DoorArrangementDefinition[] doorArrangementDefinitions,
            List<string> report)
        {
            // Passing false skips the file's first line as a header. Lines with fewer than two
            // comma parts come back null from MakeUnitDetinition and are dropped here.
            var unitDefinitions = DivideDefinitionsFileTextIntoDiscreteLines(fileText, false)
                .Select(def => MakeUnitDefinition(def, applianceDefinitions, doorArrangementDefinitions, report))
                .Where(definition => definition != null);
                return unitDefinitions.ToArray();
        }

        public static string WriteBooleanProperties(
            ProjectDatabaseRecord record,
            UnitDefinition[] unitDefinitions)
        {
            var result = new List<string>();

            // The leading "-" is removed, so "-B600" and "B600" find the same unit.
            // SingleOrDefault throws if more than one unit has that Ttype.
            var ttype = record.Ttype;
            if (ttype.StartsWith("-"))
                ttype = ttype.Substring(1);
            var unitDefinition = unitDefinitions.SingleOrDefault(def => def.Ttype == ttype);

            var hasPlinth = !string.IsNullOrEmpty(record.PlinthDefinition);
            var hasWorktop = !string.IsNullOrEmpty(record.WorktopDefinition);
            var hasPelmet = !string.IsNullOrEmpty(record.PelmetDefinition);
            var hasCornice = !string.IsNullOrEmpty(record.CorniceDefinition);

            // mustHaveValue is passed as null, so "*" never appears on attachment bools. For
            // example, level "2" with locked "Yes" gives __!bool "Has Plinth" yes.
            var plinthLocationLevelForQuote = GetPropertyPrefix(record.PlinthLevelDefinition,
                record.PlinthLockedDefinition, null, record.PlinthHiddenDefinition);
            // Only the exact value "Yes" writes yes. Any other non-empty value writes no, and an
            // empty value leaves the attachment out entirely (see hasPlinth).
            var plinthStatus =
                plinthLocationLevelForQuote + "bool \"Has Plinth\" " + (record.PlinthDefinition == "Yes" ? "yes" : "no");
            var worktopLocationLevelForQuote = GetPropertyPrefix(record.WorktopLevelDefinition,
                record.WorktopLockedDefinition, null, record.WorktopHiddenDefinition);
            var worktopStatus = worktopLocationLevelForQuote + "bool \"Has Worktop\" " +
                                (record.WorktopDefinition == "Yes" ? "yes" : "no");
            var pelmetLocationLevelForQuote = GetPropertyPrefix(record.PelmetLevelDefinition,
                record.PelmetLockedDefinition, null, record.PelmetHiddenDefinition);
            var pelmetStatus =
                pelmetLocationLevelForQuote + "bool \"Has Pelmet\" " + (record.PelmetDefinition == "Yes" ? "yes" : "no");
            var corniceLocationLevelForQuote = GetPropertyPrefix(record.CorniceLevelDefinition,
                record.CorniceLockedDefinition, null, record.CorniceHiddenDefinition);
            var corniceStatus = corniceLocationLevelForQuote + "bool \"Has Cornice\" " +
                                (record.CorniceDefinition == "Yes" ? "yes" : "no");

            // With no matching unit, only the attachments the record defines are written, always
            // in plinth, worktop, pelmet, cornice order.
            if (unitDefinition == null)
            {
                if (hasPlinth)
                    result.Add(plinthStatus);
                if (hasWorktop)
                    result.Add(worktopStatus);
                if (hasPelmet)
                    result.Add(pelmetStatus);
                if (hasCornice)
                    result.Add(corniceStatus);
            }
            else
            {
                // maxIndex starts from the last bool override index the record reports, or -1 when
                // there are none, and bounds the loop below.
                var existingBoolPropertyIndexes = record.GenericPropertyOverrides.GetPropertyIndexes("bool");
                var maxIndex = existingBoolPropertyIndexes.Any() ? existingBoolPropertyIndexes.Last() : -1;
                var appendPlinth = false;
                var appendWorktop = false;
                var appendPelmet = false;
                var appendCornice = false;
                // The number of bool tokens the unit definition holds. The attachment indexes
                // below are positions in that same list.
                var boolPropertyCount = unitDefinition.AllProperties.ContainsKey("bool") ? unitDefinition.AllProperties["bool"].Count : 0;
                var plinthBoolIndex = unitDefinition.AttachmentPropertyBoolIndexes.ContainsKey(UnitDefinition.AttachmentPropertyType.Plinth)
                    ? unitDefinition.AttachmentPropertyBoolIndexes[UnitDefinition.AttachmentPropertyType.Plinth]
                    : -1;
                var worktopBoolIndex = unitDefinition.AttachmentPropertyBoolIndexes.ContainsKey(UnitDefinition.AttachmentPropertyType.Worktop)
                    ? unitDefinition.AttachmentPropertyBoolIndexes[UnitDefinition.AttachmentPropertyType.Worktop]
                    : -1;
                var pelmetBoolIndex = unitDefinition.AttachmentPropertyBoolIndexes.ContainsKey(UnitDefinition.AttachmentPropertyType.Pelmet)
                    ? unitDefinition.AttachmentPropertyBoolIndexes[UnitDefinition.AttachmentPropertyType.Pelmet]
                    : -1;
                var corniceBoolIndex = unitDefinition.AttachmentPropertyBoolIndexes.ContainsKey(UnitDefinition.AttachmentPropertyType.Cornice)
                    ? unitDefinition.AttachmentPropertyBoolIndexes[UnitDefinition.AttachmentPropertyType.Cornice]
                    : -1;
                // If the unit has a bool slot for this attachment, maxIndex is raised to reach it.
                // Otherwise the status is appended after the loop, and maxIndex is set so the loop
                // covers all of the unit's bools. The same rule repeats for worktop, pelmet and
                // cornice.
                if (hasPlinth)
                {
                    if (plinthBoolIndex == -1)
                    {
                        appendPlinth = true;
                        maxIndex = boolPropertyCount - 1;
                    }
                    else if (plinthBoolIndex > maxIndex) maxIndex = plinthBoolIndex;
                }

                if (hasWorktop)
                {
                    if (worktopBoolIndex == -1)
                    {
                        appendWorktop = true;
                        maxIndex = boolPropertyCount - 1;
                    }
                    else if (worktopBoolIndex > maxIndex) maxIndex = worktopBoolIndex;
                }

                if (hasPelmet)
                {
                    if (pelmetBoolIndex == -1)
                    {
                        appendPelmet = true;
                        maxIndex = boolPropertyCount - 1;
                    }
                    else if (pelmetBoolIndex > maxIndex) maxIndex = pelmetBoolIndex;
                }

                if (hasCornice)
                {
                    if (corniceBoolIndex == -1)
                    {
                        appendCornice = true;
                        maxIndex = boolPropertyCount - 1;
                    }
                    else if (corniceBoolIndex > maxIndex) maxIndex = corniceBoolIndex;
                }

                // At each index, a record override wins, then an attachment status at its own
                // slot, then the unit's token. Example: the plinth sits at slot 0 and the record
                // has an override at index 1, so maxIndex is 1. Index 0 writes the plinth status
                // and index 1 writes the override. Indexes past the unit's bool count with no
                // override write nothing.
                for (var index = 0; index <= maxIndex; index++)
                {
                    var overridePropertyValue = record.GenericPropertyOverrides.GetPropertyIndexOverride("bool", index);
                    if (overridePropertyValue != null)
                        result.Add(overridePropertyValue);
                    else if (hasPlinth && plinthBoolIndex == index)
                        result.Add(plinthStatus);
                    else if (hasWorktop && worktopBoolIndex == index)
                        result.Add(worktopStatus);
                    else if (hasPelmet && pelmetBoolIndex == index)
                        result.Add(pelmetStatus);
                    else if (hasCornice && corniceBoolIndex == index)
                        result.Add(corniceStatus);
                    else if (index < boolPropertyCount)
                        result.Add(unitDefinition.AllProperties["bool"][index]);
                }

                // Attachments the unit has no slot for go at the end, in fixed order.
                if (appendPlinth) result.Add(plinthStatus);
                if (appendWorktop) result.Add(worktopStatus);
                if (appendPelmet) result.Add(pelmetStatus);
                if (appendCornice) result.Add(corniceStatus);
            }

            return string.Join(", ", result);
        }

        public static string WriteDoorArrangementProperties(
            ProjectDatabaseRecord record,
            UnitDefinition[] unitDefinitions)
        {
            var result = new List<string>();
            var ttype = record.Ttype;
            if (ttype.StartsWith("-"))
                ttype = ttype.Substring(1);
            var unitDefinition = unitDefinitions.SingleOrDefault(def => def.Ttype == ttype);

            // The range reaches whichever is later: the last door override index, or the last
            // record door with a non-empty id. When both are -1 the result is an empty string.
            // Unit doors past maxIndex are not written.
            var existingDoorPropertyIndexes = record.GenericPropertyOverrides.GetPropertyIndexes("door");
            var lastIndexThatExists = existingDoorPropertyIndexes.Any() ? existingDoorPropertyIndexes.Last() : -1;
            var lastRecordDoorIndex =
                record.DoorArrangementPropertyDefinitions.FindLastIndex(door =>
                    !string.IsNullOrEmpty(door.DoorArrangementId));
            var maxIndex = Math.Max(lastRecordDoorIndex, lastIndexThatExists);

            for (var index = 0; index <= maxIndex; index++)
            {
                var recordItemExists = record.DoorArrangementPropertyDefinitions.Count > index;
                var recordDoor = recordItemExists
                    ? record.DoorArrangementPropertyDefinitions[index]
                    : null;
                // Record entries with an empty id are treated as absent, so the unit's default or
                // nothing applies at that index.
                if (string.IsNullOrEmpty(recordDoor?.DoorArrangementId))
                {
                    recordDoor = null;
                    recordItemExists = false;
                }

                // With no matching unit, overrides are not consulted and only the record's own
                // doors are written.
                if (unitDefinition == null)
                {
                    if (recordItemExists)
                        result.Add(recordDoor.GetDefinition());
                }
                else
                {
                    DoorArrangementPropertyDefinition unitDoor = null;
                    if (index < unitDefinition.DoorArrangementPropertyDefinitions.Length)
                        unitDoor = unitDefinition.DoorArrangementPropertyDefinitions[index];
                    var overridePropertyValue = record.GenericPropertyOverrides.GetPropertyIndexOverride("door", index);
                    // The order of preference is the override, then the record's door, then the
                    // unit's door. An index with none of these adds nothing to the result.
                    if (overridePropertyValue != null)
                        result.Add(overridePropertyValue);
                    else if (recordItemExists)
                        result.Add(recordDoor.GetDefinition());
                    else if (unitDoor != null)
                        result.Add(unitDoor.GetDefinition());
                }
            }

            return string.Join(", ", result);
        }

        public static string WriteApplianceProperties(
            ProjectDatabaseRecord record,
            UnitDefinition[] unitDefinitions)
        {
            var result = new List<string>();
            var ttype = record.Ttype;
            if (ttype.StartsWith("-"))
                ttype = ttype.Substring(1);
            var unitDefinition = unitDefinitions.SingleOrDefault(def => def.Ttype == ttype);

            var existingAppliancePropertyIndexes = record.GenericPropertyOverrides.GetPropertyIndexes("appl");
            var lastIndexThatExists = existingAppliancePropertyIndexes.Any() ? existingAppliancePropertyIndexes.Last() : -1;
            // Here only a null ApplianceId counts as absent, whereas doors also treat an empty id
            // as absent.
            var lastRecordApplianceIndex =
                record.AppliancePropertyDefinitions.FindLastIndex(appl => appl.ApplianceId != null);
            var maxIndex = Math.Max(lastRecordApplianceIndex, lastIndexThatExists);

            for (var index = 0; index <= maxIndex; index++)
            {
                var recordItemExists = record.AppliancePropertyDefinitions.Count > index;
                var recordAppliance = recordItemExists
                    ? record.AppliancePropertyDefinitions[index]
                    : null;
                if (recordAppliance?.ApplianceId == null)
                {
                    recordAppliance = null;
                    recordItemExists = false;
                }

                // With no matching unit, only the record's appliances are written and overrides
                // are ignored, as for doors.
                if (unitDefinition == null)
                {
                    if (recordItemExists)
                        result.Add(recordAppliance.GetDefinition());
                }
                else
                {
                    AppliancePropertyDefinition unitAppliance = null;
                    if (index < unitDefinition.AppliancePropertyDefinitions.Length)
                        unitAppliance = unitDefinition.AppliancePropertyDefinitions[index];
                    var overridePropertyValue = record.GenericPropertyOverrides.GetPropertyIndexOverride("appl", index);
                    // The order of preference is the override, then the record's appliance, then
                    // the unit's appliance. An index with none of these is skipped.
                    if (overridePropertyValue != null)
                        result.Add(overridePropertyValue);
                    else if (recordItemExists)
                        result.Add(recordAppliance.GetDefinition());
                    else if (unitAppliance != null)
                        result.Add(unitAppliance.GetDefinition());
                }
            }

            return string.Join(", ", result);
        }

        public static string WriteGenericProperties(
            ProjectDatabaseRecord record,
            UnitDefinition[] unitDefinitions,
            string[] nonGenericProperties)
        {
            var result = new List<string>();
            var ttype = record.Ttype;
            if (ttype.StartsWith("-"))
                ttype = ttype.Substring(1);
            var unitDefinition = unitDefinitions.SingleOrDefault(def => def.Ttype == ttype);

            // Only property names the record overrides are visited, so a unit property with no
            // override at all is not written here.
            foreach (var property in record.GenericPropertyOverrides.GetProperties())
            {
                // Names listed in nonGenericProperties are not written by this method at all.
                if (nonGenericProperties.Contains(property))
                {
                    // do not modify
                    continue;
                }

                // Each property is written from index 0 up to its highest override index. Example:
                // a record with a "text" override only at index 2, on a unit with three text
                // tokens, writes the unit's tokens 0 and 1 and then the override.
                var indexOfLastDefinition = record.GenericPropertyOverrides.GetPropertyIndexes(property).Max();
                for (var index = 0; index <= indexOfLastDefinition; index++)
                {
                    var overrideValue = record.GenericPropertyOverrides.GetPropertyIndexOverride(property, index);
                    var definitionToAdd = overrideValue ??
                        (unitDefinition != null && unitDefinition.AllProperties.TryGetValue(property, out var unitPropertyDefinitions) && index < unitPropertyDefinitions.Count
                            ? unitPropertyDefinitions[index]
                            : null);
                    if (definitionToAdd != null)
                        result.Add(definitionToAdd);
                }
            }

            return string.Join(", ", result);
        }

        /// <summary>
        /// Builds a prefix in fixed order: underscores for the level, then "!", "*" and "|".
        /// Example: ("2", "Yes", null, "Yes") gives "__!|".
        /// </summary>
        public static string GetPropertyPrefix(
            string level,
            string locked,
            string mustHaveValue,
            string hidden)
        {
            var builder = new System.Text.StringBuilder();
            // A level that is not a number adds no underscores. A negative number makes the string
            // constructor throw ArgumentOutOfRangeException.
            if (int.TryParse(level, out int levelValue))
                builder.Append(new string('_', levelValue));
            // Only the exact, case-sensitive value "Yes" sets a flag, so "yes" adds nothing.
            if (!string.IsNullOrEmpty(locked) && locked == "Yes") builder.Append("!");
            if (!string.IsNullOrEmpty(mustHaveValue) && mustHaveValue == "Yes") builder.Append("*");
            if (!string.IsNullOrEmpty(hidden) && hidden == "Yes") builder.Append("|");
            return builder.ToString();
        }

        /// <summary>
        /// Reverses GetPropertyPrefix: it reads the flags from the leading characters and returns
        /// the rest of the property.
        /// </summary>
        public static string ParsePropertyPrefix(
            string property,
            out string level,
            out string locked,
            out string mustHaveValue,
            out string hidden)
        {
            level = "0";
            locked = "No";
            mustHaveValue = "No";
            hidden = "No";
            var index = 0;
            var levelValue = 0;
            // Every leading non-letter is consumed, and characters other than the four markers
            // (digits, spaces, quotes) are silently skipped. Marker order is not enforced.
            // Example: __!bool "X" yes gives level "2", locked "Yes" and returns bool "X" yes.
            while (index < property.Length && !char.IsLetter(property[index]))
                switch (property[index++])
                {
                    case '_':
                        levelValue++;
                        break;
                    case '!':
                        locked = "Yes";
                        break;
                    case '*':
                        mustHaveValue = "Yes";
                        break;
                    case '|':
                        hidden = "Yes";
                        break;
                }

            // level stays "0" when there are no underscores, which matches GetPropertyPrefix
            // writing no underscores for level 0.
            if (levelValue > 0) level = levelValue.ToString();
            return property.Substring(index);
        }
        
        public static string[] DivideDefinitionsFileTextIntoDiscreteLines(string fileText, bool manufacturersCodeRules)
        {
            var lines = fileText.Split('\n');
            var sb = new System.Text.StringBuilder();
            var appending = false;
            var results = new List<string>();
            // Normal files skip their first line as a header, while manufacturer code rules keep
            // every line.
            foreach (var line in lines.Skip(manufacturersCodeRules ? 0 : 1))
            {
                // "\r" is removed so CRLF files split the same way as LF files.
                var lineText = line.TrimEnd().Replace("\r", "");
                var blankOrJunk = IsLineBlankOrJunk(lineText, manufacturersCodeRules);
                // Blank or junk lines between definitions are dropped. Inside a definition that is
                // still being continued, they are skipped without ending it.
                if (blankOrJunk && !appending)
                    continue;
                if (!blankOrJunk)
                {
                    sb.Append(lineText);
                    appending = true;
                }

                // A line ending in "," continues onto the next kept line with no separator added.
                // For example, B600 Base 1, followed by bool "Has Plinth" yes becomes B600 Base
                // 1,bool "Has Plinth" yes. A definition still ending in "," at the end of the text
                // is never added.
                if (blankOrJunk || lineText.EndsWith(","))
                    continue;
                results.Add(sb.ToString());
                sb.Clear();
                appending = false;
            }

            return results.ToArray();
        }

        private static bool IsLineBlankOrJunk(string line,
            bool manufacturersCodeRules)
        {
            var trimmedLine = line.Trim();
            if (manufacturersCodeRules)
                return trimmedLine == "";
            // "//" and "**" comment lines are ignored only in normal mode. Under manufacturer code
            // rules, only blank lines are junk.
            return trimmedLine == "" || trimmedLine.StartsWith("//") || trimmedLine.StartsWith("**");
        }

        private static UnitDefinition MakeUnitDefinition(
            string currentLine,
            AllApplianceDefinitions applianceDefinitions,
            DoorArrangementDefinition[] doorArrangementDefinitions,
            List<string> report)
        {
            // RemoveEmptyEntries means ",," adds no empty tokens. A line needs at least a type
            // part and one property, otherwise null is returned and ProcessData drops it.
            var lineTokens = currentLine.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (lineTokens.Length < 2) return null;

            // split the first property (the name and the set #) into the two components.
            var rawTypeToken = lineTokens[0].Split(SpaceSeparator, StringSplitOptions.RemoveEmptyEntries).ToList();
            // The first word is the Ttype and the rest is the description. Example: "B600 Base
            // unit set 3" gives Ttype "B600", the description "Base unit set 3" and set 3, taken
            // from the first run of digits. A description with no digits gives set -1.
            var ttype = rawTypeToken.FirstOrDefault();
            rawTypeToken.RemoveAt(0);
            var descriptionWithSet = string.Join(" ", rawTypeToken);
            var numericalSet = new string(descriptionWithSet
                .SkipWhile(c => !char.IsNumber(c))
                .TakeWhile(char.IsNumber).ToArray());
            if (!int.TryParse(numericalSet, out var set))
                set = -1;
            // The trailing space separates this text from any title text appended later by
            // CreateUnitDefinitionFromTokens.
            if (descriptionWithSet != string.Empty)
                descriptionWithSet += " ";

            var remainingTokens = lineTokens.Skip(1).ToArray();
            var result = CreateUnitDefinitionFromTokens(remainingTokens, applianceDefinitions,
                doorArrangementDefinitions, ttype, $"\"{ttype}\"", descriptionWithSet, report);

            result.Set = set;
            return result;
        }

        /// <summary>
        /// Builds a unit from its property tokens. allProperties maps each command name to its full
        /// tokens in order. Each attachment's index counts bool tokens only, so it points into
        /// allProperties["bool"], the list WriteBooleanProperties walks. Door and appliance tokens
        /// are also parsed into typed definitions, and their errors go into report.
        /// </summary>
        public static UnitDefinition CreateUnitDefinitionFromTokens(
            IReadOnlyList<string> tokens,
            AllApplianceDefinitions applianceDefinitions,
            DoorArrangementDefinition[] doorArrangementDefinitions,
            string id,
            string idForErrorMessages,
            string descriptionWithSet,
            List<string> report)
        {
            var description = string.Empty;
            var allProperties = new Dictionary<string, List<string>>();
            var attachmentPropertyBoolIndexes = new Dictionary<UnitDefinition.AttachmentPropertyType, int>();
            var boolPropertyIndex = 0;
            var applianceDefinitionsForUnit = new List<AppliancePropertyDefinition>();
            var doorArrangementPropertyDefinitions = new List<DoorArrangementPropertyDefinition>();
            var forceShowPropertyDialog = false;
            for (var i = 0; i < tokens.Count; i++)
            {
                var token = tokens[i];
                var trimmedToken = token.Trim();
                if (string.IsNullOrEmpty(trimmedToken))
                    continue;

                // A "?" is honoured only on the first token. It forces the property dialog, and
                // the rest of the token is still parsed normally.
                if (i == 0 && trimmedToken.StartsWith("?"))
                {
                    forceShowPropertyDialog = true;
                    trimmedToken = trimmedToken.Substring(1);
                }

                if (trimmedToken == "")
                    continue;

                // chop off the start of the bool command (the underscores and asterisks)
                var cmdStart = 0;
                var len = trimmedToken.Length;
                while (cmdStart < len && !char.IsLetterOrDigit(trimmedToken[cmdStart])) cmdStart++;
                var cmdEnd = cmdStart + 1;
                while (cmdEnd < trimmedToken.Length && (char.IsLetterOrDigit(trimmedToken[cmdEnd]) ||
                                                          trimmedToken[cmdEnd] == '_'))
                    cmdEnd++;

                // record the property under the right command.
                var cmd = trimmedToken.Substring(cmdStart, cmdEnd - cmdStart);
                List<string> listOfProperties;
                if (allProperties.ContainsKey(cmd))
                {
                    listOfProperties = allProperties[cmd];
                }
                else
                {
                    listOfProperties = new List<string>();
                    allProperties.Add(cmd, listOfProperties);
                }

                // The whole trimmed token is kept, prefix included, so writing it back reproduces
                // the original text.
                listOfProperties.Add(trimmedToken);

                // Commands longer than five characters are only recorded in allProperties and get
                // no further handling.
                if (cmd.Length <= 5)
                {
                    if (cmd == "bool")
                    {
                        var prop = trimmedToken.ToLowerInvariant();
                        // The label is matched after lowercasing, as "has plinth" or "plinth" in
                        // quotes. The first match takes the slot, and a later one is reported as
                        // an ERROR while the first index is kept. The same applies to worktop,
                        // pelmet and cornice.
                        if (prop.Contains("\"has plinth\"") || prop.Contains("\"plinth\""))
                        {
                            if (attachmentPropertyBoolIndexes.ContainsKey(UnitDefinition.AttachmentPropertyType.Plinth))
                                report.Add(
                                    @"ERROR: Unit " + idForErrorMessages + @" has more than one """ + trimmedToken +
                                    @""" definition.");
                            else
                                attachmentPropertyBoolIndexes.Add(UnitDefinition.AttachmentPropertyType.Plinth,
                                    boolPropertyIndex);
                        }
                        else if (prop.Contains("\"has worktop\"") || prop.Contains("\"worktop\""))
                        {
                            if (attachmentPropertyBoolIndexes.ContainsKey(UnitDefinition.AttachmentPropertyType
                                .Worktop))
                                report.Add(
                                    @"ERROR: Unit " + idForErrorMessages + @" has more than one """ + trimmedToken +
                                    @""" definition.");
                            else
                                attachmentPropertyBoolIndexes.Add(UnitDefinition.AttachmentPropertyType.Worktop,
                                    boolPropertyIndex);
                        }
                        else if (prop.Contains("\"has pelmet\"") || prop.Contains("\"pelmet\""))
                        {
                            if (attachmentPropertyBoolIndexes.ContainsKey(UnitDefinition.AttachmentPropertyType.Pelmet))
                                report.Add(
                                    @"ERROR: Unit " + idForErrorMessages + @" has more than one """ + trimmedToken +
                                    @""" definition.");
                            else
                                attachmentPropertyBoolIndexes.Add(UnitDefinition.AttachmentPropertyType.Pelmet,
                                    boolPropertyIndex);
                        }
                        else if (prop.Contains("\"has cornice\"") || prop.Contains("\"cornice\""))
                        {
                            if (attachmentPropertyBoolIndexes.ContainsKey(UnitDefinition.AttachmentPropertyType.Cornice))
                                report.Add(
                                    @"ERROR: Unit " + idForErrorMessages + @" has more than one """ + trimmedToken +
                                    @""" definition.");
                            else
                                attachmentPropertyBoolIndexes.Add(UnitDefinition.AttachmentPropertyType.Cornice,
                                    boolPropertyIndex);
                        }
                        else
                        {
                            // The greedy match spans from the first to the last quote.
                            // Reverse().Skip(1) leaves out the token just added, so the warning
                            // fires only when an earlier bool token contains the same label.
                            var matchQuotedText = System.Text.RegularExpressions.Regex.Match(prop, "\".+\"");
                            if (matchQuotedText.Success)
                            {
                                string quotedLabel = matchQuotedText.Value;
                                if(listOfProperties.ToArray().Reverse().Skip(1).Any(prop0 => prop0.ToLowerInvariant().Contains(quotedLabel)))
                                    report.Add(
                                        @"WARNING: Unit " + idForErrorMessages + @" has more than one definition of the form: bool " + quotedLabel);
                            }
                        }

                        // The counter advances for every bool, including attachments and
                        // duplicates, so the stored indexes stay equal to positions in the bool
                        // list.
                        boolPropertyIndex++;
                    }

                    if (cmd == "door")
                    {
                        var doorPropertyDefinitionLine = new DoorArrangementPropertyDefinition();
                        var doorPropertyParsingErrors = new List<string>();
                        doorPropertyDefinitionLine.Parse(trimmedToken,
                            doorArrangementDefinitions,
                            doorPropertyParsingErrors);
                        doorArrangementPropertyDefinitions.Add(doorPropertyDefinitionLine);
                        // Errors are numbered by the door's 1-based position among door tokens.
                        // Several errors get one heading line, followed by indented lines.
                        if (doorPropertyParsingErrors.Count == 1)
                            report.Add(
                                $"ERROR: Unit {idForErrorMessages}, Door Arrangement property no. {doorArrangementPropertyDefinitions.Count}: {doorPropertyParsingErrors.First()}");
                        else if (doorPropertyParsingErrors.Count > 1)
                        {
                            report.Add(
                                $"ERROR: Unit {idForErrorMessages}, Door Arrangement property no. {doorArrangementPropertyDefinitions.Count}:");
                            report.AddRange(doorPropertyParsingErrors.Select(line => "    " + line));
                        }
                    }

                    if (cmd == "appl")
                    {
                        var appliancePropertyDefinitionLine = new AppliancePropertyDefinition();
                        var appliancePropertyParsingErrors = new List<string>();
                        appliancePropertyDefinitionLine.Parse(trimmedToken,
                            applianceDefinitions,
                            appliancePropertyParsingErrors);
                        applianceDefinitionsForUnit.Add(appliancePropertyDefinitionLine);
                        if (appliancePropertyParsingErrors.Count == 1)
                            report.Add(
                                $"ERROR: Unit {idForErrorMessages}, Appliance property no. {applianceDefinitionsForUnit.Count}: {appliancePropertyParsingErrors.First()}");
                        else if (appliancePropertyParsingErrors.Count > 1)
                        {
                            report.Add(
                                $"ERROR: Unit {idForErrorMessages}, Appliance property no. {applianceDefinitionsForUnit.Count}:");
                            report.AddRange(appliancePropertyParsingErrors.Select(line => "    " + line));
                        }
                    }

                    // For title tokens, the text after the first "=" has its quotes removed and is
                    // appended to both descriptions. Example: title = "Base Unit" adds Base Unit.
                    // Several title tokens are concatenated with no separator.
                    if (cmd != "title") continue;
                    var indexEquals = trimmedToken.IndexOf('=');
                    if (indexEquals == -1) continue;
                    var additionalDescription = trimmedToken.Substring(indexEquals + 1).Replace("\"", "").Trim();
                    descriptionWithSet += additionalDescription;
                    description += additionalDescription;
                }
            }

            var unitDefinition = new UnitDefinition
            {
                ForceShowPropertyDialog = forceShowPropertyDialog,
                Ttype = id,
                DescriptionWithSet = descriptionWithSet,
                DescriptionWithoutSet = description,
                AllProperties = allProperties,
                AttachmentPropertyBoolIndexes = attachmentPropertyBoolIndexes,
                DoorArrangementPropertyDefinitions = doorArrangementPropertyDefinitions.ToArray(),
                AppliancePropertyDefinitions = applianceDefinitionsForUnit.ToArray()
            };
            return unitDefinition;
        }
    }
}
