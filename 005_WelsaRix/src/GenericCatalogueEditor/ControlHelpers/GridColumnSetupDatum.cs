/*
 * Defines the columns of a read-only grid of database records. Each column pairs a text-box grid
 * column with a function that turns one ProjectDatabaseRecord into that column's cell text. A
 * single static table of header and getter pairs lists every column in display order.
 * CreateColumnData maps that table into instances, each building a fresh DataGridViewTextBoxColumn
 * from the header and copying the getter. The column name comes from the header, and the minimum
 * width and auto-size mode come from application settings. The getters only read the record,
 * flattening nested door-arrangement, appliance and price data into strings, with empty text where
 * a position or price record is absent.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using WelsaRix.Appliances;
using WelsaRix.Doors;
using WelsaRix.ProjectData;
using WelsaRix.Properties;

namespace WelsaRix.UserInterface.ControlHelpers
{

    /// <summary>
    /// Pairs one grid column with the getter for its cells; both fields are readonly and set once
    /// in the protected constructor, so instances come only from CreateColumnData or a derived
    /// class.
    /// </summary>
    internal class GridColumnSetupDatum
    {
        /// <summary>
        /// A new column object is made per instance, so arrays from two CreateColumnData calls
        /// never share a column; a WinForms column can belong to only one DataGridView at a time.
        /// </summary>
        public readonly DataGridViewTextBoxColumn GridColumn;
        /// <summary>
        /// The same delegate the table entry holds, shared by every instance built from that entry.
        /// Positional getters, such as those for the first, second or third door arrangement or
        /// appliance, return an empty string when the list is too short: a record with one
        /// appliance gives an empty Second Appliance File.
        /// </summary>
        public readonly Func<ProjectDatabaseRecord, string> DataGetter;

        /// <summary>
        /// Builds one instance per entry of AllSetupData in the same order, so the array order is
        /// the table's column order; each call creates a new set of grid columns.
        /// </summary>
        public static GridColumnSetupDatum[] CreateColumnData()
        {
            // ToArray runs the Select at once, so every column is constructed here rather than
            // lazily on each enumeration.
            return
                AllSetupData
                    .Select(datum => new GridColumnSetupDatum(datum))
                    .ToArray();
        }

        /// <summary>
        /// The Name only replaces spaces with underscores, so "Show Property Dialog" becomes
        /// "Show_Property_Dialog" and "Modification Date/Time" becomes "Modification_Date/Time";
        /// two headers differing only by a space versus an underscore would share a name, and no
        /// two headers in the table do.
        /// </summary>
        protected GridColumnSetupDatum(SetupDatum datum)
        {
            // The column can't be edited in the grid. Width 30 is only a starting value, and the
            // minimum width and auto-size mode are read from Settings.Default on each
            // construction, so changing those settings affects columns built afterwards.
            this.GridColumn =
                new DataGridViewTextBoxColumn
                {
                    HeaderText = datum.HeaderText,
                    Name = datum.HeaderText.Replace(" ", "_"),
                    ReadOnly = true,
                    Width = 30,
                    MinimumWidth = Settings.Default.GridColumnMinimumWidth,
                    AutoSizeMode = Settings.Default.GridColumnAutoSizeMode,
                };

            // The getter is stored unwrapped, so any exception it throws reaches whoever calls
            // DataGetter.
            this.DataGetter = datum.DataGetter;
        }

        /// <summary>
        /// A list or combo box that shows these objects through ToString displays the column
        /// header.
        /// </summary>
        public override string ToString()
        {
            return this.GridColumn.HeaderText;
        }

        /// <summary>
        /// Counts and "All" lists skip null IDs, but First/Second/Third columns index raw list
        /// positions, so they can disagree: door definitions with IDs [null, "A"] give count "1",
        /// all IDs "A", first ID null and second "A". A present door definition with no
        /// DoorArrangementDefinition shows "false" for Customised, and a missing position shows "".
        /// Price Index is 1-based, with -1 meaning none, so index 0 shows "1". Price Record shows
        /// "Code [Description1]", or "*No Description*" inside the brackets when that is null or
        /// empty.
        /// </summary>
        protected static readonly SetupDatum[] AllSetupData =
        {
            new SetupDatum("Reserved", record => record.Reserved),
            new SetupDatum("Reserved2", record => record.Reserved2),
            new SetupDatum("Code", record => record.Code),
            new SetupDatum("Status", record => Units.UnitStatus.GetStatusString(record.Status)),
            new SetupDatum("Silo", record => Units.UnitSilo.GetSiloString(record.Silo)),
            new SetupDatum("Show Property Dialog", record => record.ShowPropertyDialog),
            new SetupDatum("ttype", record => record.Ttype),
            new SetupDatum("ttype Description", record => record.TtypeDescription),
            new SetupDatum("Title", record => record.Title),
            new SetupDatum("Subtitle", record => record.Subtitle),
            new SetupDatum("Categories", record => record.CategoriesText),

            new SetupDatum("Width", record => record.WidthDefinition),
            new SetupDatum("Width Level", record => record.WidthLevelDefinition),
            new SetupDatum("Width Locked", record => record.WidthLockedDefinition),
            new SetupDatum("Width Must Have Value", record => record.WidthMustHaveValueDefinition),
            new SetupDatum("Width Hidden", record => record.WidthHiddenDefinition),
            
            new SetupDatum("Depth", record => record.DepthDefinition),
            new SetupDatum("Depth Level", record => record.DepthLevelDefinition),
            new SetupDatum("Depth Locked", record => record.DepthLockedDefinition),
            new SetupDatum("Depth Must Have Value", record => record.DepthMustHaveValueDefinition),
            new SetupDatum("Depth Hidden", record => record.DepthHiddenDefinition),
            
            new SetupDatum("Height", record => record.HeightDefinition),
            new SetupDatum("Height Level", record => record.HeightLevelDefinition),
            new SetupDatum("Height Locked", record => record.HeightLockedDefinition),
            new SetupDatum("Height Must Have Value", record => record.HeightMustHaveValueDefinition),
            new SetupDatum("Height Hidden", record => record.HeightHiddenDefinition),
            
            new SetupDatum("Plinth", record => record.PlinthDefinition),
            new SetupDatum("Plinth Level", record => record.PlinthLevelDefinition),
            new SetupDatum("Plinth Locked", record => record.PlinthLockedDefinition),
            new SetupDatum("Plinth Hidden", record => record.PlinthHiddenDefinition),
            
            new SetupDatum("Worktop", record => record.WorktopDefinition),
            new SetupDatum("Worktop Level", record => record.WorktopLevelDefinition),
            new SetupDatum("Worktop Locked", record => record.WorktopLockedDefinition),
            new SetupDatum("Worktop Hidden", record => record.WorktopHiddenDefinition),
            
            new SetupDatum("Pelmet", record => record.PelmetDefinition),
            new SetupDatum("Pelmet Level", record => record.PelmetLevelDefinition),
            new SetupDatum("Pelmet Locked", record => record.PelmetLockedDefinition),
            new SetupDatum("Pelmet Hidden", record => record.PelmetHiddenDefinition),
            
            new SetupDatum("Cornice", record => record.CorniceDefinition),
            new SetupDatum("Cornice Level", record => record.CorniceLevelDefinition),
            new SetupDatum("Cornice Locked", record => record.CorniceLockedDefinition),
            new SetupDatum("Cornice Hidden", record => record.CorniceHiddenDefinition),

            new SetupDatum("Number of Door Arrangement Overrides", record =>
                record.DoorArrangementPropertyDefinitions.Count(def => def.DoorArrangementId != null).ToString()
            ),

            new SetupDatum("All Door Arrangement IDs", record =>
                string.Join(",",
                    record.DoorArrangementPropertyDefinitions
                        .Where(def => def.DoorArrangementId != null)
                        .Select(def => def.DoorArrangementId)
                )
            ),
            new SetupDatum("First Door Arrangement ID", record =>
                (record.DoorArrangementPropertyDefinitions.Count >= 1) ?
                    record.DoorArrangementPropertyDefinitions[0].DoorArrangementId
                    : ""
            ),
            new SetupDatum("Second Door Arrangement ID", record =>
                (record.DoorArrangementPropertyDefinitions.Count >= 2) ?
                    record.DoorArrangementPropertyDefinitions[1].DoorArrangementId
                    : ""
            ),

            new SetupDatum("First Door Arrangement is Customised", record =>
                (record.DoorArrangementPropertyDefinitions.Count >= 1) ?
                    (record.DoorArrangementPropertyDefinitions[0].DoorArrangementDefinition?.IsCustom ?? false) ? "true" : "false"
                    : ""
            ),
            new SetupDatum("Second Door Arrangement is Customised", record =>
                (record.DoorArrangementPropertyDefinitions.Count >= 2) ?
                    (record.DoorArrangementPropertyDefinitions[1].DoorArrangementDefinition?.IsCustom ?? false) ? "true" : "false"
                    : ""
            ),

            new SetupDatum("First Door Arrangement Hinging", record =>
                (record.DoorArrangementPropertyDefinitions.Count >= 1) ?
                    DoorHinging.GetDoorHingingString(record.DoorArrangementPropertyDefinitions[0].DoorHingingType)
                    : ""
            ),
            new SetupDatum("Second Door Arrangement Hinging", record =>
                (record.DoorArrangementPropertyDefinitions.Count >= 2) ?
                    DoorHinging.GetDoorHingingString(record.DoorArrangementPropertyDefinitions[1].DoorHingingType)
                    : ""
            ),

            new SetupDatum("First Door Arrangement Frame", record =>
                (record.DoorArrangementPropertyDefinitions.Count >= 1) ?
                    DoorFrame.GetDoorFrameString(record.DoorArrangementPropertyDefinitions[0].DoorFrameType)
                    : ""
            ),
            new SetupDatum("Second Door Arrangement Frame", record =>
                (record.DoorArrangementPropertyDefinitions.Count >= 2) ?
                    DoorFrame.GetDoorFrameString(record.DoorArrangementPropertyDefinitions[1].DoorFrameType)
                    : ""
            ),

            new SetupDatum("Number of Appliance Overrides", record =>
                record.AppliancePropertyDefinitions.Count(def => def.ApplianceId != null).ToString()
            ),

            new SetupDatum("All Appliance Files", record =>
                string.Join(",",
                    record.AppliancePropertyDefinitions
                        .Where(def => !string.IsNullOrEmpty(def.ApplianceFile))
                        .Select(def => def.ApplianceFile)
                )
            ),
            new SetupDatum("First Appliance File", record =>
                (record.AppliancePropertyDefinitions.Count >= 1) ?
                    record.AppliancePropertyDefinitions[0].ApplianceFile
                    : ""
            ),
            new SetupDatum("Second Appliance File", record =>
                (record.AppliancePropertyDefinitions.Count >= 2) ?
                    record.AppliancePropertyDefinitions[1].ApplianceFile
                    : ""
            ),
            new SetupDatum("Third Appliance File", record =>
                (record.AppliancePropertyDefinitions.Count >= 3) ?
                    record.AppliancePropertyDefinitions[2].ApplianceFile
                    : ""
            ),

            new SetupDatum("All Appliance IDs", record =>
                string.Join(",",
                    record.AppliancePropertyDefinitions
                        .Where(def => def.ApplianceId != null)
                        .Select(def => def.ApplianceId)
                )
            ),
            new SetupDatum("First Appliance ID", record =>
                (record.AppliancePropertyDefinitions.Count >= 1) ?
                    record.AppliancePropertyDefinitions[0].ApplianceId : ""
            ),
            new SetupDatum("Second Appliance ID", record =>
                (record.AppliancePropertyDefinitions.Count >= 2) ?
                    record.AppliancePropertyDefinitions[1].ApplianceId : ""
            ),
            new SetupDatum("Third Appliance ID", record =>
                (record.AppliancePropertyDefinitions.Count >= 3) ?
                    record.AppliancePropertyDefinitions[2].ApplianceId : ""
            ),

            new SetupDatum("First Appliance Description", record =>
                (record.AppliancePropertyDefinitions.Count >= 1) ?
                    record.AppliancePropertyDefinitions[0].ApplianceDescription : ""
            ),
            new SetupDatum("Second Appliance Description", record =>
                (record.AppliancePropertyDefinitions.Count >= 2) ?
                    record.AppliancePropertyDefinitions[1].ApplianceDescription : ""
            ),
            new SetupDatum("Third Appliance Description", record =>
                (record.AppliancePropertyDefinitions.Count >= 3) ?
                    record.AppliancePropertyDefinitions[2].ApplianceDescription : ""
            ),

            new SetupDatum("First Appliance Groups", record =>
                (record.AppliancePropertyDefinitions.Count >= 1) ?
                    record.AppliancePropertyDefinitions[0].GroupsAsString : ""
            ),
            new SetupDatum("Second Appliance Groups", record =>
                (record.AppliancePropertyDefinitions.Count >= 2) ?
                    record.AppliancePropertyDefinitions[1].GroupsAsString : ""
            ),
            new SetupDatum("Third Appliance Groups", record =>
                (record.AppliancePropertyDefinitions.Count >= 3) ?
                    record.AppliancePropertyDefinitions[2].GroupsAsString : ""
            ),

            new SetupDatum("Generic Properties", record => record.GenericPropertyOverrides.ToString()),
            new SetupDatum("Extra Properties", record => record.FreeTextPropertyDefinitions),
            new SetupDatum("Plan", record => record.PlanDefinition),
            new SetupDatum("3D", record => record.ThreeDDefinition),
            new SetupDatum("Attachments", record => record.AttachmentsDefinition),
            new SetupDatum("DragDrop", record => record.DragDropDefinition),
            new SetupDatum("Shelves", record => record.ShelvesDefinition),
            new SetupDatum("Shelves Level", record => record.ShelvesLevelDefinition),
            new SetupDatum("Shelves Locked", record => record.ShelvesLockedDefinition),
            new SetupDatum("Shelves Must Have Value", record => record.ShelvesMustHaveValueDefinition),
            new SetupDatum("Shelves Hidden", record => record.ShelvesHiddenDefinition),

            new SetupDatum("Comments", record => record.UserComment),
            new SetupDatum("Modification Date/Time", record => record.ModificationDateTime),
            new SetupDatum("Creation Date/Time", record => record.CreationDateTime),
            new SetupDatum("Source", record => record.Source),
            new SetupDatum("Original Silo", record => Units.UnitSilo.GetSiloString(record.OriginalSilo)),
            new SetupDatum("Original Definition", record => record.OriginalCodesFileDefinition),
            new SetupDatum("Merge Info", record => record.AutoMergeComment),
            new SetupDatum("Silo Guess", record => record.AutoSiloComment),
            new SetupDatum("Ttype Guess", record => record.AutoTtypeComment),

            new SetupDatum("Price Index",
                record => (record.PriceRecordIndex == -1) ? "" : (record.PriceRecordIndex + 1).ToString()
            ),
            new SetupDatum("Price Record",
                record => (record.PriceRecord == null) ? ""
                    : $"{record.PriceRecord.Code} [{(string.IsNullOrEmpty(record.PriceRecord.Description1) ? "*No Description*" : record.PriceRecord.Description1)}]"
            ),
            new SetupDatum("Price Record Matching Information",
                record => record.PriceRecordMatchingInformation
            ),
        };

        /// <summary>
        /// A header and getter pair used by the static table and the constructor. As a struct it is
        /// copied when passed to the constructor, but the copy still refers to the same delegate.
        /// </summary>
        protected struct SetupDatum
        {
            /// <summary>
            /// Shown as the column header and, with spaces turned into underscores, used as the
            /// column Name.
            /// </summary>
            public readonly string HeaderText;
            /// <summary>
            /// The comma-joined lists filter differently: All Appliance Files drops null or empty
            /// file names, while All Appliance IDs drops only null IDs, so IDs [null, "", "X"] give
            /// ",X" with a leading comma.
            /// </summary>
            public readonly Func<ProjectDatabaseRecord, string> DataGetter;

            /// <summary>
            /// Both arguments are stored without checks, so a null header text only fails later,
            /// when the column constructor calls Replace on it.
            /// </summary>
            public SetupDatum(string headerText, Func<ProjectDatabaseRecord, string> dataGetter)
            {
                this.HeaderText = headerText;
                this.DataGetter = dataGetter;
            }
        }
    }

}
