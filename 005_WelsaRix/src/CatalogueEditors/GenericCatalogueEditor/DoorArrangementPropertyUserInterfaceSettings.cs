/*
 * Holds the selections of a door arrangement property editor. The string defaults "0" and "No"
 * match what ParsePropertyPrefix returns for a property with no prefix characters.
 */
namespace WelsaRix.Doors
{
    internal class DoorArrangementPropertyUserInterfaceSettings
    {
        public string DoorArrangementTextOverride = null;
        public object SelectedDoorArrangement = null;
        public object SelectedFrame = null;
        public string PropertyLevelDefinition = "0";
        public string PropertyLockedDefinition = "No";
        public string PropertyMustHaveValueDefinition = "No";
        public string PropertyHiddenDefinition = "No";
        public object SelectedHinging = null;
    }
}
