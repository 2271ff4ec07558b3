using System.Linq;
using GeneralUserInterfaceComponents.Forms;

namespace WelsaRix.ProjectData
{
    /// <summary>
    /// Manages the process of copying the value of Pricing Description (Description1 and Description2 fields)
    /// to be the unit title
    /// </summary>
    internal static class PricingDescriptionsToUnitTitlesCopyManager
    {
        /// <summary>
        /// Implements a selection method
        /// </summary>
        /// <param name="candidateRecords">Records with the potential to be updated</param>
        /// <returns>Array of records to be updated, or <see langword="null"/> if the user cancelled out of the process</returns>
        public static ProjectDatabaseRecord[] SelectRecordsToCopy(ProjectDatabaseRecord[] candidateRecords)
        {
            var allUnitPresentations = candidateRecords.Select(rec => new UnitPresentation{Record = rec}).ToArray();
            // Only Description1 is compared, and records without a price record are listed but not
            // pre-ticked.
            var toPreSelect = allUnitPresentations.Where(di => di.Record.PriceRecord != null && di.Record.Title != di.Record.PriceRecord.Description1);

            using (var form = new SelectItemsFromListForm())
            {
                form.Width = 1000;
                form.Init("Select the records whose pricing descriptions you wish to copy to the unit title:", allUnitPresentations.Cast<object>().ToArray(), toPreSelect.Cast<object>().ToArray());
                // Returns null on cancel, so callers must tell a cancel apart from an empty
                // selection.
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;

                return form.SelectedItems.Cast<UnitPresentation>().Select(up => up.Record).ToArray();
            }
        }


        /// <summary>
        /// Does the actual update
        /// </summary>
        /// <param name="projectRecords">Records whose titles are to be updated</param>
        public static void DoCopy(ProjectDatabaseRecord[] projectRecords)
        {
            // One timestamp in the sortable "s" form, yyyy-MM-ddTHH:mm:ss local time, is shared by
            // every record changed in this pass.
            string modTime = System.DateTime.Now.ToString("s");

            foreach (var projectRecord in projectRecords)
            {
                // Rechecks the pre-selection rule. A selected record with no price record, or
                // already matching, keeps its title and modification time.
                if (projectRecord.PriceRecord == null) continue;
                if (projectRecord.Title == projectRecord.PriceRecord.Description1) continue;

                projectRecord.Title = projectRecord.PriceRecord.Description1;
                projectRecord.ModificationDateTime = modTime;
            }
        }

        /// <summary>
        /// Wraps up a Records for presentation purposes in the "Select Items From List" screen.
        /// </summary>
        private class UnitPresentation
        {
            public ProjectDatabaseRecord Record;

            /// <summary>
            /// This text is what the selection form lists; "[empty]" covers a missing price record
            /// or Description1.
            /// </summary>
            public override string ToString() => Record.Title == Record.PriceRecord?.Description1
                ? $"{Record.Code} - {Record.Title} [already matches pricing record description]"
                : $"{Record.Code} - \"{Record.Title}\" => \"{Record.PriceRecord?.Description1 ?? "[empty]"}\"";
        }
    }
}
