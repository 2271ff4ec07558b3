// Stands in for the ArtiCAD CAD system's managed wrapper (ArticadInterop.dll, class ArtiCADInterop)
// around its native app.dll. ArtiCAD itself is not here: this keeps the room system state that its
// callers ask about, read from the ArtiCAD data folder (Config.ini and the room systems' ini files),
// and takes the hand-over calls (managers, callbacks, host window) without drawing anything.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ArticadInterop
{
    public static class ArtiCADInterop
    {
        private static string _systemDirectory;
        private static readonly Dictionary<int, string> RoomSystemIniPaths = new Dictionary<int, string>();
        private static readonly Dictionary<int, string> RoomSystemNamesByIndex = new Dictionary<int, string>();
        private static int _currentRoomSystem = -1;
        private static object _localisedStringsApi;
        private static int _toolCaptionHeight;
        private static IntPtr _jalnetixManager;
        private static IntPtr _materialsManager;
        private static ManagedAPI _managedApi;
        private static IntPtr _hostWindow;
        private static bool _started;

        /// <summary>
        /// Finds the ArtiCAD folder: the folder of the program, or its parent when the program sits in the "64bit" folder.
        /// </summary>
        public static void InitializeArticadDLL()
        {
            var programFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var folder = programFolder.EndsWith("64bit") ? Path.GetDirectoryName(programFolder) : programFolder;
            if (folder == null || !File.Exists(Path.Combine(folder, "Config.ini")))
                throw new DllNotFoundException("ArtiCAD Config.ini not found in \"" + programFolder + "\"");
            _systemDirectory = folder;
        }

        /// <summary>
        /// Reads the room systems of Config.ini and makes the start-up one current.
        /// </summary>
        public static void InitRoomSystemData()
        {
            if (_systemDirectory == null) InitializeArticadDLL();
            RoomSystemIniPaths.Clear();
            RoomSystemNamesByIndex.Clear();
            var config = ReadIni(Path.Combine(_systemDirectory, "Config.ini"));
            if (!config.TryGetValue("Systems", out var systems)) return;
            foreach (var entry in systems)
            {
                if (!entry.Key.StartsWith("System") || !int.TryParse(entry.Key.Substring(6), out var index)) continue;
                var iniPath = Path.Combine(_systemDirectory, entry.Value);
                RoomSystemIniPaths[index] = iniPath;
                var name = File.Exists(iniPath) && ReadIni(iniPath).TryGetValue("System", out var system) && system.TryGetValue("Name", out var n) ? n : Path.GetFileNameWithoutExtension(iniPath);
                RoomSystemNamesByIndex[index] = name;
            }
            _currentRoomSystem = systems.TryGetValue("Startup", out var startup) && int.TryParse(startup, out var startupIndex) && RoomSystemIniPaths.ContainsKey(startupIndex)
                ? startupIndex
                : RoomSystemIniPaths.Keys.DefaultIfEmpty(-1).Min();
        }

        public static Dictionary<int, string> RoomSystemNames()
        {
            return new Dictionary<int, string>(RoomSystemNamesByIndex);
        }

        public static void ChangeRoomSystem(int roomSystemIndex)
        {
            if (!RoomSystemIniPaths.ContainsKey(roomSystemIndex))
                throw new ArgumentException("ArtiCAD has no room system " + roomSystemIndex);
            _currentRoomSystem = roomSystemIndex;
        }

        public static string SystemDirectory()
        {
            return _systemDirectory;
        }

        /// <summary>
        /// The folder of the current room system (the folder of its ini file).
        /// </summary>
        public static string RoomWorkingDirectory()
        {
            return RoomSystemIniPaths.TryGetValue(_currentRoomSystem, out var iniPath) ? Path.GetDirectoryName(iniPath) : _systemDirectory;
        }

        /// <summary>
        /// A yes/no setting of Config.ini; false when it is not there.
        /// </summary>
        public static bool GetConfigBool(string section, string key)
        {
            if (_systemDirectory == null) InitializeArticadDLL();
            var config = ReadIni(Path.Combine(_systemDirectory, "Config.ini"));
            if (!config.TryGetValue(section, out var values) || !values.TryGetValue(key, out var value)) return false;
            value = value.Trim().ToLowerInvariant();
            return value == "1" || value == "true" || value == "yes";
        }

        public static void SetLocalisedStringsAPI(object localisedStringsApi) => _localisedStringsApi = localisedStringsApi;
        public static void SetToolCaptionHeight(int height) => _toolCaptionHeight = height;
        public static void SetJalnetixManager(IntPtr manager) => _jalnetixManager = manager;
        public static void SetMaterialsManager(IntPtr manager) => _materialsManager = manager;

        public static void StartupArticad(string[] args, int a, int b, int c, int d, int e, ManagedAPI managedApi, IntPtr hostWindow)
        {
            if (_currentRoomSystem == -1) InitRoomSystemData();
            _managedApi = managedApi;
            _hostWindow = hostWindow;
            _started = true;
        }

        public static void SetupStuffPostMainWindowShown()
        {
            _managedApi.ChangedRoomSystem?.Invoke();
        }

        public static void CleanupPreviewWindows()
        {
            _started = false;
        }

        private static Dictionary<string, Dictionary<string, string>> ReadIni(string path)
        {
            var result = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> section = null;
            foreach (var rawLine in File.ReadAllLines(path))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("["))
                {
                    section = new Dictionary<string, string>();
                    result[line.Trim('[', ']').Trim()] = section;
                    continue;
                }
                var equals = line.IndexOf('=');
                if (section == null || equals < 1) continue;
                section[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
            return result;
        }
    }
}
