/*
 * Locates the ArtiCAD root folder from the running assembly, reads its Config.ini and each
 * per-system ini file that Config.ini lists, and resolves the data file paths of a chosen room
 * system. IniFileManager keeps a file's lines in memory, looks up records by section and name, and
 * rewrites the whole file on every write. RoomSystemManager's constructor fills the list of room
 * systems and picks the default one. The file path properties get values only from
 * SetDefaultRoomSystem, so it must be called before they are read. Setup failures are stored in
 * LastError rather than thrown, and a constructor that fails leaves the config ini manager null.
 */
using WelsaRix.ProjectData;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelsaRix.ArticadEmbedded
{
    /// <summary>
    /// Line-based ini reader and writer. The lines are read once, in the constructor, and every
    /// lookup uses that cached copy. A section runs from a line starting with '[' up to the next
    /// such line. Lines before the first header belong to a section whose name is null.
    /// </summary>
    class IniFileManager
    {
        readonly string _filePath;
        /// <summary>
        /// Cached file contents, replaced by each insertion or append so that later reads see the
        /// written value.
        /// </summary>
        string[] _fileLines;

        public IniFileManager(string filePath)
        {
            // A missing file throws a plain Exception. RoomSystemManager catches it to either skip
            // a system or record LastError.
            if (!File.Exists(filePath))
                throw new Exception(".ini file path \"" + filePath + "\"does not exist.");
            _filePath = filePath;
            _fileLines = File.ReadAllLines(_filePath);
        }

        /// <summary>
        /// Returns the trimmed text after the first '=' of the first record in sectionName whose
        /// trimmed name equals recordName, or defaultValue if there is none. Matching is ordinal
        /// and case-sensitive. The search stops at the end of the first section with that name, so
        /// a repeated section is not searched. A header counts only if '[' is its very first
        /// character.
        /// </summary>
        public string GetStringValue(string sectionName, string recordName, string defaultValue)
        {
            string currentSectionName = null;
            foreach (var line in _fileLines)
            {
                if (line.StartsWith("["))
                {
                    if (currentSectionName == sectionName)
                        return defaultValue; // Hit a new section. So no value present.
                    // Strips every bracket and then trims, so '[ Systems ]' gives 'Systems'. Any
                    // text after the closing bracket stays in the name.
                    currentSectionName = line.Replace("[", "").Replace("]", "").Trim();
                    continue;
                }
                if (currentSectionName != sectionName)
                    continue;
                // Lines with no '=' (blank lines, comments) split into fewer than two parts and
                // are skipped.
                var components = line.Split('=');
                if (components.Length < 2)
                    continue;
                var recordNameInLine = components[0].Trim();
                if (recordNameInLine != recordName)
                    continue;
                // Rejoins everything after the first '=', so a value that contains '=' is kept
                // whole. For 'Path = a=b' the value is 'a=b'.
                var valueInLine = string.Join("=", components.Skip(1)).Trim();
                return valueInLine;
            }
            return defaultValue;
        }

        /// <summary>
        /// If the record is found in sectionName, updates it in place. If not, inserts it at the
        /// end of that section. If the section is never found, appends it to the end of the file.
        /// Every path writes the whole file back at once. The line is rebuilt as name=value, so
        /// spacing around '=' in the original line is not kept.
        /// </summary>
        public void WriteStringValue(string sectionName, string recordName, string value)
        {
            // Working copy, so that an insertion can shift lines. The in-place update writes
            // _fileLines directly; its indices still match lines because nothing has been inserted
            // yet.
            var lines = _fileLines.ToList();
            string currentSectionName = null;
            for (int i = 0; i < lines.Count; ++i)
            {
                var line = lines[i];
                if (line.StartsWith("["))
                {
                    if (currentSectionName == sectionName)
                    {
                        // Steps back over blank lines before the next header, so the new record
                        // goes right after the section's last non-blank line and the blank
                        // separator stays below it. For example, with 'A=1', '' and '[Next]', the
                        // insert lands at the index of the blank line.
                        while (i > 0 && string.IsNullOrWhiteSpace(lines[i - 1]))
                            --i;
                        lines.Insert(i, recordName + "=" + value);
                        _fileLines = lines.ToArray();
                        File.WriteAllLines(_filePath, _fileLines);
                        return;
                    }
                    currentSectionName = line.Replace("[", "").Replace("]", "").Trim();
                    continue;
                }
                if (currentSectionName != sectionName)
                    continue;
                var components = line.Split('=');
                if (components.Length < 2)
                    continue;
                var recordNameInLine = components[0].Trim();
                if (recordNameInLine != recordName)
                    continue;
                // Found match
                _fileLines[i] = recordName + "=" + value;
                // The whole file is rewritten even though only one line changed.
                File.WriteAllLines(_filePath, _fileLines);
                return;
            }
            // If we get to here, the value was not found in an existing section.
            lines.Add("");
            // Also reached when the wanted section is the file's last one; then the blank line and
            // the record end that section. No section header is written here.
            lines.Add(recordName + "=" + value);
            _fileLines = lines.ToArray();
            File.WriteAllLines(_filePath, _fileLines);
        }

        /// <summary>
        /// Collects records whose name is recordNameRoot followed by an integer, keyed by that
        /// integer. For example, 'System3 = Kitchen\sys.ini' in [Systems] yields 3 -&gt;
        /// 'Kitchen\sys.ini', while 'SystemX=...' fails TryParse and is dropped. If an index
        /// repeats, the later line's value wins.
        /// </summary>
        public Dictionary<int, string> GetIndexedValues(string sectionName, string recordNameRoot)
        {
            var result = new Dictionary<int, string>();

            var relevantRecords = GetRecordsStartingWith(recordNameRoot, sectionName);
            foreach (var record in relevantRecords)
            {
                var components = record.Split('=');
                if (components.Length < 2)
                    continue;
                var recordNameInLine = components[0].Trim();
                if (!recordNameInLine.StartsWith(recordNameRoot))
                    continue;
                // Replace removes every occurrence of the root, not only the prefix. What remains
                // must parse as an int, and a leading sign is accepted, so 'System-1' gives -1.
                var indexAsString = recordNameInLine.Replace(recordNameRoot, "");
                int index;
                if (!int.TryParse(indexAsString, out index))
                    continue;
                var valueInLine = string.Join("=", components.Skip(1)).Trim();
                result[index] = valueInLine;
            }
            return result;
        }

        /// <summary>
        /// Returns the raw lines of the first section named sectionName that start with
        /// recordNameRoot. The check runs on the untrimmed line, so an indented record is not
        /// returned. The caller re-splits each line and checks the name again.
        /// </summary>
        string[] GetRecordsStartingWith(string recordNameRoot, string sectionName)
        {
            var result = new List<string>();
            string currentSectionName = null;
            foreach (var line in _fileLines)
            {
                if (line.StartsWith("["))
                {
                    if (currentSectionName == sectionName)
                        return result.ToArray(); // Hit a new section. So no value present.
                    currentSectionName = line.Replace("[", "").Replace("]", "").Trim();
                    continue;
                }
                if (currentSectionName != sectionName)
                    continue;
                if (!line.StartsWith(recordNameRoot))
                    continue;
                result.Add(line);
            }
            return result.ToArray();
        }
    }

    /// <summary>
    /// Room systems are the System&lt;n&gt; entries under [Systems] in Config.ini. Each entry
    /// points to a per-system ini file, relative to the root folder. The Startup entry in [Systems]
    /// holds the index of the default system.
    /// </summary>
    class RoomSystemManager
    {
        public readonly string ArticadRootPath;

        readonly IniFileManager _configIniFileManager;

        /// <summary>
        /// Returns a new array, so callers cannot change the list; the tag objects inside are still
        /// shared.
        /// </summary>
        public RoomSystemTag[] RoomSystems => _roomSystemNames.ToArray();
        readonly List<RoomSystemTag> _roomSystemNames = new List<RoomSystemTag>();
        public RoomSystemTag DefaultRoomSystem { get; private set; }

        public string DoorArrangementsFilePath { get; private set; }
        public string DefaultApplianceDefinitionsFilePath { get; private set; }
        public string ApplianceGroupsFilePath { get; private set; }
        public string BaseUnitDefinitionsFilePath { get; private set; }
        public string UserBaseUnitDefinitionsFilePath { get; private set; }
        public string WallUnitDefinitionsFilePath { get; private set; }
        public string UserWallUnitDefinitionsFilePath { get; private set; }
        public string PricingTypesFilePath { get; private set; }

        /// <summary>
        /// Message of the most recent setup failure from the constructor or from
        /// SetDefaultRoomSystem. A later successful call does not clear it.
        /// </summary>
        public string LastError;

        public RoomSystemManager()
        {
            // CodeBase is a file URI and AbsolutePath keeps its percent escapes, which is why the
            // next line unescapes it; for example, 'Program%20Files' becomes 'Program Files'.
            var assemblyPath = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).AbsolutePath;
            var decodedDirectory = Uri.UnescapeDataString(assemblyPath);
            var assemblyFolder = Path.GetDirectoryName(decodedDirectory);
            // The assembly may sit in the 64bit subfolder of the ArtiCAD root folder.
            if ((assemblyFolder?.EndsWith("64bit") ?? false))
                ArticadRootPath = Path.GetDirectoryName(assemblyFolder);
            else
                ArticadRootPath = assemblyFolder;
            // A missing root folder or a missing Config.ini ends construction early, with
            // LastError set, RoomSystems empty and DefaultRoomSystem null.
            try
            {
                if (ArticadRootPath == null || !Directory.Exists(ArticadRootPath))
                    throw new Exception("Could not determine root ArtiCAD folder. Assembly path is \"" + decodedDirectory + "\". Assembly folder is \"" + (assemblyFolder ?? "[null]") + "\". Expected ArtiCAD root folder is \"" + (ArticadRootPath ?? "[null]") + "\" which does not exist.");
                _configIniFileManager = new IniFileManager(Path.Combine(ArticadRootPath, "Config.ini"));
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return;
            }

            // Each System<n> path is combined with the root folder. If a system's ini file is
            // missing, that system is skipped without any message, so the listed indices can have
            // gaps.
            var systemIndexedValues = _configIniFileManager.GetIndexedValues("Systems", "System");
            foreach (var kvp in systemIndexedValues)
            {
                var systemIndex = kvp.Key;
                var systemFilePath = kvp.Value;
                var systemIniFilePath = Path.Combine(ArticadRootPath, systemFilePath);
                IniFileManager systemIniFileManager;
                try
                {
                    systemIniFileManager = new IniFileManager(systemIniFilePath);
                }
                catch (Exception)
                {
                    continue;
                }

                // The name comes from the Name record under [System] in the system's own ini. If
                // there is none, it falls back to the folder part of the path, so
                // 'Kitchen\system.ini' gives 'Kitchen'.
                var systemName = systemIniFileManager.GetStringValue("System", "Name", Path.GetDirectoryName(systemFilePath));
                _roomSystemNames.Add(new RoomSystemTag(systemIndex, systemName));
            }

            // Startup defaults to '1'. If it does not parse, or no loaded system has that index,
            // DefaultRoomSystem stays null.
            var defaultSystemIndexAsString = _configIniFileManager.GetStringValue("Systems", "Startup", "1");
            int defaultSystemIndex;
            if (int.TryParse(defaultSystemIndexAsString, out defaultSystemIndex))
                DefaultRoomSystem = _roomSystemNames.FirstOrDefault(rs => rs.SystemIndex == defaultSystemIndex);
        }

        /// <summary>
        /// First saves systemIndex as Startup in Config.ini, then resolves every file path property
        /// from that system's ini. It needs a constructor that succeeded, because it uses the
        /// config ini manager. If the system ini is missing, LastError is set and the properties
        /// keep their previous values.
        /// </summary>
        public void SetDefaultRoomSystem(int systemIndex)
        {
            _configIniFileManager.WriteStringValue("Systems", "Startup", systemIndex.ToString());
            DefaultRoomSystem = _roomSystemNames.FirstOrDefault(rs => rs.SystemIndex == systemIndex);
            // The System<n> entry locates the system ini. All paths below are resolved against
            // that ini's folder, not the root folder.
            var path = _configIniFileManager.GetStringValue("Systems", "System" + systemIndex, null);
            var configFullPath = Path.Combine(ArticadRootPath, path);
            var configFolder = Path.GetDirectoryName(configFullPath) ?? "";
            IniFileManager systemIniManager;
            try
            {
                systemIniManager = new IniFileManager(configFullPath);
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return;
            }
            // The optional entries under [Files] leave their property unchanged when they are
            // absent or blank.
            var doorArrangementRelativePath = systemIniManager.GetStringValue("Files", "DoorArrangements", "");
            if (!string.IsNullOrWhiteSpace(doorArrangementRelativePath))
                DoorArrangementsFilePath = Path.Combine(configFolder, doorArrangementRelativePath);

            var applianceFilesPath = systemIniManager.GetStringValue("Files", "Appliances", "");
            if (!string.IsNullOrWhiteSpace(applianceFilesPath))
            {
                var applianceFilesIniFilePath = Path.Combine(configFolder, applianceFilesPath);
                if (File.Exists(applianceFilesIniFilePath))
                {
                    var applianceLines = File.ReadAllLines(applianceFilesIniFilePath);
                    if (applianceLines.Any())
                    {
                        // Only the first line of the appliances list is used. Its second
                        // comma-separated field, trimmed, names the definitions file: 'Std,
                        // defs\std.txt' gives configFolder\defs\std.txt. A line with only one
                        // field sets nothing.
                        var bestApplianceSubsystem = applianceLines.First().Split(',');
                        if (bestApplianceSubsystem.Length >= 2)
                        {
                            var htfPath = bestApplianceSubsystem[1].Trim();
                            DefaultApplianceDefinitionsFilePath = Path.Combine(configFolder, htfPath);
                        }
                    }
                }
            }

            var applianceGroupsPath = systemIniManager.GetStringValue("Files", "ApplianceTypes", "");
            if (!string.IsNullOrWhiteSpace(applianceGroupsPath))
                ApplianceGroupsFilePath = Path.Combine(configFolder, applianceGroupsPath);

            var userFilesFolderRoot = systemIniManager.GetStringValue("Files", "UserFilesDirectory", "user_files");
            var baseUnitDefinitionsFileName = systemIniManager.GetStringValue("Files", "BaseUnitDefinitions", "baseunit.txt");
            BaseUnitDefinitionsFilePath = Path.Combine(configFolder, baseUnitDefinitionsFileName);
            UserBaseUnitDefinitionsFilePath = Path.Combine(configFolder, userFilesFolderRoot, baseUnitDefinitionsFileName);
            var wallUnitDefinitionsFileName = systemIniManager.GetStringValue("Files", "WallUnitDefinitions", "wallunit.txt");
            WallUnitDefinitionsFilePath = Path.Combine(configFolder, wallUnitDefinitionsFileName);
            UserWallUnitDefinitionsFilePath = Path.Combine(configFolder, userFilesFolderRoot, wallUnitDefinitionsFileName);

            var pricingFolder = systemIniManager.GetStringValue("Files", "PricingDirectory", "pricing");
            // The pricing types file name is fixed; only its folder comes from PricingDirectory.
            PricingTypesFilePath = Path.Combine(configFolder, pricingFolder, "DefaultPricingTypes.PricingTypes");
        }

        /// <summary>
        /// Pairs a system's index from Config.ini with its display name. ToString returns the name,
        /// so the tag displays as that name.
        /// </summary>
        public class RoomSystemTag
        {
            public int SystemIndex;
            public string SystemName;

            public RoomSystemTag(int systemIndex, string systemName)
            {
                SystemIndex = systemIndex;
                SystemName = systemName;
            }

            public override string ToString()
            {
                return SystemName;
            }
        }
    }
}
