/*
 * Holds one unit's definition in public fields that a reader fills in. ParseDescription derives
 * the auto-fill matching data from the description without the set. ToString joins the ttype and
 * the description with the set for display.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaRix.Appliances;
using WelsaRix.Doors;
using WelsaRix.ProjectData;

namespace WelsaRix.Units
{
    /// <summary>
    /// One unit (ttype) of a room system's base or wall unit definitions file, as read by UnitDefinitionsProcessor.
    /// </summary>
    internal class UnitDefinition
    {
        public enum AttachmentPropertyType { Plinth, Worktop, Pelmet, Cornice };

        public string Ttype;
        public int Set = -1;
        public string DescriptionWithSet;
        public string DescriptionWithoutSet;
        public bool ForceShowPropertyDialog;
        /// <summary>
        /// Maps each property name to its list of values.
        /// </summary>
        public Dictionary<string, List<string>> AllProperties = new Dictionary<string, List<string>>();
        /// <summary>
        /// Maps each attachment kind to an integer index.
        /// </summary>
        public Dictionary<AttachmentPropertyType, int> AttachmentPropertyBoolIndexes = new Dictionary<AttachmentPropertyType, int>();
        public DoorArrangementPropertyDefinition[] DoorArrangementPropertyDefinitions = new DoorArrangementPropertyDefinition[0];
        public AppliancePropertyDefinition[] AppliancePropertyDefinitions = new AppliancePropertyDefinition[0];

        // Set by ParseDescription, for the auto-fill's choice of the best ttype for a title
        public string[] DescriptionWordsLowerCase = new string[0];
        public Dictionary<string, int> KeyPhrases = new Dictionary<string, int>();
        public string[] KeyWords = new string[0];
        public string[] RogueWords = new string[0];

        public void ParseDescription(AutoFillConfigurationData autoFillConfigurationData)
        {
            // A missing description is parsed as an empty string, so the configuration's
            // preparation step never receives null.
            DescriptionWordsLowerCase = autoFillConfigurationData.PrepareDefinitionForAutoFillComparison(DescriptionWithoutSet ?? string.Empty);
            // KeyPhrases, KeyWords and RogueWords are all worked out from the prepared word array,
            // so DescriptionWordsLowerCase must be set first.
            KeyPhrases = autoFillConfigurationData.FindKeyPhrases(DescriptionWordsLowerCase);
            // Each configured key word is kept only if it appears as a whole element of the
            // prepared words. The result follows the configuration list's order, not the
            // description's order.
            KeyWords = autoFillConfigurationData.TtypeKeyWordsLowerCase.Where(word => DescriptionWordsLowerCase.Contains(word)).ToArray();
            RogueWords = autoFillConfigurationData.RogueWordsLowerCase.Where(word => DescriptionWordsLowerCase.Contains(word)).ToArray();
        }

        public override string ToString()
        {
            // Unit definitions are shown by this text wherever they are listed as objects, for
            // example in the alternative ttype combo box of UnitLeftRightDuplicatorForm.
            return Ttype + " " + DescriptionWithSet;
        }
    }
}
