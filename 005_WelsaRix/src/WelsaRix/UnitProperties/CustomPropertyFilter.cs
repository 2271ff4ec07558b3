/*
 * Answers, per property keyword and index, whether the property is handled by custom controls.
 * Keywords in the first list always are, "bool" only at indexes found among the unit's
 * AttachmentPropertyBoolIndexes values, and every other keyword never is.
 */
using System.Linq;
using WelsaRix.Units;

namespace WelsaRix.UnitProperties
{
    class CustomPropertyFilter
    {
        /// <summary>
        /// Compared with case-sensitive string equality, so "Door" would not match "door".
        /// </summary>
        private static readonly string[] NonGenericPropertiesAllIndexes =
        {
            "title",
            "wid",
            "dep",
            "hgt",
            "door",
            "appl",
            "plan",
            "3d",
            "attach",
            "dragdrop",
            "nshelves"

        };
        private static readonly string[] NonGenericPropertiesSomeIndexes = {"bool"};
        private readonly UnitDefinition _unitDefinition;

        public CustomPropertyFilter(UnitDefinition unitDefinition)
        {
            _unitDefinition = unitDefinition;
        }
        public bool IsPropertyClassAlwaysHandledByCustomControls(string property)
        {
            return NonGenericPropertiesAllIndexes.Contains(property);
        }
        public bool IsPropertyHandledByCustomControls(string property, int index)
        {
            if (NonGenericPropertiesAllIndexes.Contains(property)) return true;
            if (!NonGenericPropertiesSomeIndexes.Contains(property)) return false;
            // Only the values of the unit's index map are searched, not its keys.
            return _unitDefinition.AttachmentPropertyBoolIndexes.Values.Contains(index);
        }
    }
}
