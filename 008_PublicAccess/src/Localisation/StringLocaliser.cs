/*
 * Maps user-interface string ids to English text through one static dictionary, and returns the id
 * itself for any id the dictionary lacks, so a missing entry shows its id instead of failing.
 */
using System.Collections.Generic;

namespace CatalogueBasedPricing.Localisation
{
    /// <summary>
    /// The library's user interface strings by id. English is the one language.
    /// </summary>
    public static class StringLocaliser
    {
        /// <summary>
        /// Ids are matched with the dictionary's default case-sensitive comparer, so an id that
        /// differs only in case is not found; the SaveFailure text holds a {0} placeholder for a
        /// format argument.
        /// </summary>
        private static readonly Dictionary<string, string> English = new Dictionary<string, string>
        {
            { "NonJalnetixCatalogueItemChooserControl_CatalogueColumn_Heading", "Catalogue" },
            { "NonJalnetixCatalogueItemChooserControl_CodeColumn_Heading", "Code" },
            { "NonJalnetixCatalogueItemChooserControl_DescriptionColumn_Heading", "Description" },
            { "NonJalnetixCatalogueItemChooserControl_PriceColumn_Heading", "Price" },
            { "NonJalnetixCatalogueItemChooserControl_ApplyButton_Text", "Apply" },
            { "NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_Errors", "The changes could not be applied:" },
            { "NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_SaveFailure", "Could not save the catalogue {0}" },
            { "NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_SaveFailure_Caption", "Save Catalogue" },
            { "NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_Question", "Apply the changes made to this item?" },
            { "NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_Question_Caption", "Catalogue Item Changed" },
        };

        /// <summary>
        /// The string with the id, or the id itself when there is none.
        /// </summary>
        public static string GetString(string id)
        {
            // A null id makes TryGetValue throw ArgumentNullException; it is not returned.
            return English.TryGetValue(id, out var text) ? text : id;
        }
    }
}
