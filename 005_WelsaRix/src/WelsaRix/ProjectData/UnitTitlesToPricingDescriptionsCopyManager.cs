/*
 * Copies unit titles into the Description1 of the price records they reference, in two calls that
 * must come in order. SelectRecordsToCopy groups records by shared price record and works out the
 * text each one would write. That text is the full title for a unit alone on its price record, or
 * the leading part common to all titles in a shared group. It stores this in _displayItems and
 * shows a selection dialog. DoCopy then writes the stored text into each chosen record's price
 * record and stamps the record's modification time; called first, it finds _displayItems null and
 * ToDictionary throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CatalogueBasedPricing.PublicAccess;
using GeneralUserInterfaceComponents;
using GeneralUserInterfaceComponents.Forms;

namespace WelsaRix.ProjectData
{
    internal class UnitTitlesToPricingDescriptionsCopyManager
    {
        /// <summary>
        /// Filled by SelectRecordsToCopy and read by DoCopy; it carries the computed text between
        /// the two calls.
        /// </summary>
        UnitPresentation[] _displayItems;


        public ProjectDatabaseRecord[] SelectRecordsToCopy(ProjectDatabaseRecord[] candidateRecords)
        {
            ApplicationWait.Cursor.Begin();


            // Records without a price record have nothing to copy into and are left out of the
            // list.
            ProjectDatabaseRecord[] records = candidateRecords.Where(rec => rec.PriceRecord != null).ToArray();

            // A shared price record holds one description, so the units grouped under it must
            // agree on a single text.
            ILookup<INonJalnetixPriceDataRecord, ProjectDatabaseRecord> unitsByPriceRecord = records.ToLookup(rec => rec.PriceRecord);
            Dictionary<ProjectDatabaseRecord, UnitPresentation> unitPresentations = records.ToDictionary(rec => rec, rec => new UnitPresentation { Record = rec });


            // Groups run in parallel. Each record sits in exactly one group, so each task writes
            // only to its own UnitPresentation objects and only reads the dictionary, whose size
            // never changes here.
            Parallel.ForEach(unitsByPriceRecord,
                             priceRecordMapping =>
                             {
                                 INonJalnetixPriceDataRecord priceRecord = priceRecordMapping.Key;
                                 ProjectDatabaseRecord[] unitsForPriceRecord = unitsByPriceRecord[priceRecord].ToArray();

                                 if (unitsForPriceRecord.Length == 1)
                                     unitPresentations[unitsForPriceRecord.First()].CommonSubstring = unitsForPriceRecord.First().Title;

                                 else
                                 {
                                     // The shared text is the longest common prefix, compared char
                                     // by char up to the shortest title. Example: "Base unit 600
                                     // left" and "Base unit 600 right" give "Base unit 600 ",
                                     // trimmed to "Base unit 600".
                                     int minTitleLength = unitsForPriceRecord.Min(rec => rec.Title.Length);

                                     ProjectDatabaseRecord potentialExtendibleRecord = unitsForPriceRecord.First();
                                     ProjectDatabaseRecord[] candidateExtensionForRecords = unitsForPriceRecord.Skip(1).ToArray();

                                     StringBuilder builder = new StringBuilder();

                                     for (int i = 0; i < minTitleLength; ++i)
                                     {
                                         int closureIndex = i;
                                         char candidateChar = potentialExtendibleRecord.Title[i];

                                         if (candidateExtensionForRecords.All(rec => rec.Title[closureIndex] == candidateChar))
                                             builder.Append(candidateChar);
                                         else
                                             break;
                                     }

                                     string substring = builder.ToString().TrimEnd();

                                     // A leading quote with no closing quote left in the prefix is
                                     // dropped: titles '"Corner 900' and '"Corner 1000' give
                                     // '"Corner', which becomes 'Corner'.
                                     if (substring.StartsWith("\"") && substring.Substring(1).IndexOf('"') == -1)
                                         substring = substring.Substring(1);

                                     foreach (ProjectDatabaseRecord record in unitsForPriceRecord)
                                     {
                                         unitPresentations[record].CommonSubstring = substring;
                                         // Each record lists the others in its group so that
                                         // ToString can name them by code.
                                         unitPresentations[record].OtherRecordsSharingSamePricingRecord = unitsForPriceRecord
                                                                                                          .Where(rec => rec != record)
                                                                                                          .ToArray();
                                     }


                                 }
                             });

            _displayItems = unitPresentations.Values.ToArray();


            // Units whose price description differs from the text they would write; Init receives
            // these as a second list beside all the items.
            IEnumerable<UnitPresentation> wrongs = _displayItems.Where(di => di.Record.PriceRecord.Description1 != di.CommonSubstring); 


            ApplicationWait.Cursor.End();


            using (SelectItemsFromListForm selector = new SelectItemsFromListForm())
            {
                selector.Width = 1000;
                selector.Init("Select the records whose titles you wish to copy over to the corresponding pricing record description:", _displayItems.Cast<object>().ToArray(), wrongs.Cast<object>().ToArray());

                // A cancelled dialog returns null rather than an empty array.
                if (selector.ShowDialog() != DialogResult.OK)
                    return null;

                return selector.SelectedItems.Cast<UnitPresentation>().Select(up => up.Record).ToArray();
            }


        }


        public void DoCopy(ProjectDatabaseRecord[] projectRecords)
        {
            // Uses the _displayItems built by SelectRecordsToCopy; a record not among them falls
            // back to its full title below.
            Dictionary<ProjectDatabaseRecord, string> titlesByRecord = _displayItems.ToDictionary(map => map.Record, map => map.CommonSubstring);
            // One timestamp in the sortable "s" pattern is shared by every record changed in this
            // call.
            string now = DateTime.Now.ToString("s");

            foreach (ProjectDatabaseRecord rec in projectRecords)
            {
                if (rec.PriceRecord == null)
                    continue;

                string newDescription = titlesByRecord.ContainsKey(rec) ? titlesByRecord[rec] : rec.Title;

                // Records whose description already equals the new text keep their modification
                // time unchanged.
                if (rec.PriceRecord.Description1 == newDescription)
                    continue;

                rec.PriceRecord.Description1 = newDescription;
                rec.ModificationDateTime = now;
            }
        }


        /// <summary>
        /// One row of the selection list; ToString builds the row text from the record's code and
        /// title and from what the copy would do.
        /// </summary>
        private class UnitPresentation
        {
            public ProjectDatabaseRecord Record;
            public ProjectDatabaseRecord[] OtherRecordsSharingSamePricingRecord;
            public string CommonSubstring;

            public override string ToString()
            {
                StringBuilder builder = new StringBuilder(Record.Code + ": \"" + Record.Title + "\" ");

                // A unit alone on its price record has its own title as CommonSubstring, so the
                // text only says whether the description changes.
                if (OtherRecordsSharingSamePricingRecord == null || !OtherRecordsSharingSamePricingRecord.Any())
                {
                    if (Record.PriceRecord.Description1 == CommonSubstring)
                        builder.Append("already matches pricing record description");
                    else
                        builder.Append("will overwite pricing description \"" + Record.PriceRecord.Description1 + "\"");
                }
                else
                {
                    // For a shared price record, the wording also names the other units' codes
                    // whenever the text written is a cut-down title rather than this unit's whole
                    // title.
                    if (Record.PriceRecord.Description1 == CommonSubstring)
                    {
                        if (Record.Title == CommonSubstring)
                            builder.Append("already matches pricing record description");
                        else
                            builder.Append("- pricing description \"" + Record.PriceRecord.Description1 + "\" already matches common section of title shared with " + String.Join(",", OtherRecordsSharingSamePricingRecord.Select(rec => rec.Code)));
                    }
                    else
                    {
                        if (Record.Title == CommonSubstring)
                            builder.Append("will overwite pricing description \"" + Record.PriceRecord.Description1 + "\"");
                        else
                            builder.Append("- pricing description \"" + Record.PriceRecord.Description1 + "\" will be overwritten with \"" + this.CommonSubstring + "\", which is shared with " + String.Join(",", OtherRecordsSharingSamePricingRecord.Select(rec => rec.Code)));
                    }
                }


                return builder.ToString();
            }
        }

    }
}
