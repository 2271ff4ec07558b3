/*
 * Holds the values behind the appliance property editor; the level defaults to "0", the flags to
 * "No", and the file, appliance and group selections start as null.
 */
using System.Collections.Generic;

namespace WelsaRix.Appliances {
    internal class AppliancePropertyUserInterfaceSettings {
        public string PropertyLevelDefinition = "0";
        public string PropertyLockedDefinition = "No";
        public string PropertyMustHaveValueDefinition = "No";
        public string PropertyHiddenDefinition = "No";
        public string ApplianceTextOverride = null;
        public object ApplianceFile = null;
        public object SelectedAppliance = null;
        public List<object> GroupsOptions = new List<object>();
        public string GroupsTextOverride = null;
        public object SelectedGroups = null;

        /// <summary>
        /// ApplianceFile may hold a picker item or a raw file name; either way this gives the name,
        /// and null for anything else.
        /// </summary>
        public string ApplianceFileName => (ApplianceFile as ApplianceFileUiObject)?.FileName ?? ApplianceFile as string;
    }
}
