/*
 * Keeps appliance definitions grouped by source file name, with a display name per file, and
 * builds the file-picker items from them when first asked. Null and the "[Default]" tag both
 * become the empty key, so default definitions share one bucket. AddApplianceDefinitions appends
 * to an existing bucket. AddExtraApplianceDefinitions replaces the bucket and empties the cached
 * picker items, so they are rebuilt from current display names on the next request. Lookups hand
 * out copies or empty arrays, never the stored arrays or null.
 */
using System.Collections.Generic;
using System.Linq;

namespace WelsaRix.Appliances {
    internal class AllApplianceDefinitions {
        private const string DefaultFileTag = "[Default]";

        private readonly Dictionary<string, ApplianceDefinition[]> _applianceDefinitionsByFileName =
            new Dictionary<string, ApplianceDefinition[]>();
        private readonly Dictionary<string, string> _applianceDisplayNamesByFileName = new Dictionary<string, string>();
        private readonly List<ApplianceFileUiObject> _applianceFileUiObjects = new List<ApplianceFileUiObject>();

        /// <summary>
        /// Maps null and the default tag to the empty string so every lookup reaches the same key;
        /// null, "" and "[Default]" all land in one bucket.
        /// </summary>
        private static void CorrectFileName(ref string fileName) {
            if (fileName == null || fileName == DefaultFileTag) {
                fileName = "";
            }
        }

        public void AddApplianceDefinitions(string displayName, string fileName, ApplianceDefinition[] definitions) {
            if (displayName == null) {
                displayName = DefaultFileTag;
            }

            CorrectFileName(ref fileName);

            _applianceDisplayNamesByFileName[fileName] = displayName;

            // Repeated loads under one name concatenate in call order: calls with 3 and then 2
            // definitions leave 5. The display name is whatever the last call supplied.
            if (_applianceDefinitionsByFileName.ContainsKey(fileName)) {
                _applianceDefinitionsByFileName[fileName] = _applianceDefinitionsByFileName[fileName]
                    .Concat(definitions).ToArray();
            } else {
                _applianceDefinitionsByFileName.Add(fileName, definitions);
            }
        }

        public void AddExtraApplianceDefinitions(string displayName, string fileName, ApplianceDefinition[] definitions) {
            // tidy up any existing file objects since they may have outdated descriptions
            _applianceFileUiObjects.Clear();

            _applianceDisplayNamesByFileName[fileName] = displayName;

            if (_applianceDefinitionsByFileName.ContainsKey(fileName)) {
                _applianceDefinitionsByFileName.Remove(fileName);
            }

            _applianceDefinitionsByFileName.Add(fileName, definitions);
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored array; an unknown name gives an
        /// empty array.
        /// </summary>
        public ApplianceDefinition[] GetApplianceDefinitions(string fileName) {
            CorrectFileName(ref fileName);

            return _applianceDefinitionsByFileName.ContainsKey(fileName)
                ? _applianceDefinitionsByFileName[fileName].ToArray()
                : new ApplianceDefinition[0];
        }

        public object[] GetApplianceDefinitionObjects(string fileName) {
            return GetApplianceDefinitions(fileName).Cast<object>().ToArray();
        }

        public object[] GetAvailableFileObjects() {
            EnsureAvailableFileObjectsExist();

            return _applianceFileUiObjects.Cast<object>().ToArray();
        }

        /// <summary>
        /// The cache is built only while empty, in the dictionary's key enumeration order, one item
        /// per file.
        /// </summary>
        private void EnsureAvailableFileObjectsExist() {
            if (_applianceFileUiObjects.Any()) {
                return;
            }

            foreach (string internalFileName in _applianceDefinitionsByFileName.Keys) {
                _applianceFileUiObjects.Add(new ApplianceFileUiObject {
                    DisplayName = _applianceDisplayNamesByFileName[internalFileName],
                    FileName = internalFileName
                });
            }
        }

        /// <summary>
        /// Returns null when no file item carries that name.
        /// </summary>
        public object GetFileObjectForInternalName(string name) {
            CorrectFileName(ref name);

            EnsureAvailableFileObjectsExist();

            return _applianceFileUiObjects.FirstOrDefault(file => file.FileName == name);
        }

        /// <summary>
        /// Uses the same key order that EnsureAvailableFileObjectsExist walks, and gives -1 when
        /// the name is absent.
        /// </summary>
        public int GetIndexOfFile(string fileName) {
            CorrectFileName(ref fileName);

            return _applianceDefinitionsByFileName.Keys.ToList().IndexOf(fileName);
        }
    }
}
