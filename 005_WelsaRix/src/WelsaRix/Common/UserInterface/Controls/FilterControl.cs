/*
 * Lets the user build a grid of record filters, saves them as XML in the application settings, and
 * narrows arrays of ProjectDatabaseRecord to the records that pass every active filter. The
 * constructor reads the saved XML and rebuilds the rows through BuildFiltersFromXml. GetFilters
 * turns each complete row into a Filter by looking up its captions in the Fields and Criteria
 * tables, and FilterRecords runs the active ones in grid order through Filter.Apply. ApplyFilters
 * raises OnFilterChange, then writes the rows back out through ExportFiltersToXml and saves the
 * settings. Captions are what join the grid cells, the stored XML and the enum values, so every
 * caption in both tables must stay unique and must not be renamed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using WelsaRix.ProjectData;

namespace WelsaRix.UserInterface.Controls
{
    internal partial class FilterControl : UserControl
    {

        /// <summary>
        /// Runs the designer setup first because BuildFiltersFromXml adds rows to FiltersGridView.
        /// An empty or null Filters setting leaves the grid with no rows. XML that cannot be parsed
        /// makes LoadXml throw, and that exception leaves the constructor.
        /// </summary>
        public FilterControl()
        {
            this.InitializeComponent();

            if (string.IsNullOrEmpty(Properties.Settings.Default.Filters))
            {
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(Properties.Settings.Default.Filters);
            // Finds the root element named Filters, which is the element ApplyFilters writes
            // around the rows. If the document has some other root, the node is null, nothing is
            // built and the grid stays empty.
            XmlNode node = xmlDoc.SelectSingleNode("Filters");

            if (node != null)
            {
                this.BuildFiltersFromXml(node);
            }
        }

        /// <summary>
        /// Runs as a deferred query, so each enumeration reads the cell values as they are at that
        /// moment. Rows with a null Active, Criteria or Case Sensitive cell, or with an empty Field
        /// cell, are left out. Inactive rows are still returned, and FilterRecords drops them
        /// later. A new row from AddNewRow has no field chosen, so it is skipped until the user
        /// picks one. A null Data cell becomes "", and Apply then treats it as an empty comparison
        /// value.
        /// </summary>
        private IEnumerable<Filter> GetFilters()
        {
            return 
                from DataGridViewRow row in this.FiltersGridView.Rows 
                where 
                    row.Cells["ActiveColumn"].Value != null && 
                    !string.IsNullOrEmpty(row.Cells["FieldColumn"].Value?.ToString()) && 
                    row.Cells["CriteriaColumn"].Value != null && 
                    row.Cells["CaseSensitiveColumn"].Value != null
                select new Filter
                {
                    // The unboxing casts depend on the check box cells holding bools. AddNewRow
                    // sets both of them to false, and BuildFiltersFromXml sets them from a
                    // comparison with "true". First throws if a cell caption is missing from
                    // Fields or Criteria, but the cells are only filled from those tables'
                    // captions.
                    IsActive = (bool)row.Cells["ActiveColumn"].Value,
                    Field = Fields.First(f => f.Caption == row.Cells["FieldColumn"].Value.ToString()).Field,
                    Criterion = Criteria.First(c => c.Caption == row.Cells["CriteriaColumn"].Value.ToString()).Criterion,
                    Data = (row.Cells["DataColumn"].Value ?? "").ToString(),
                    IsCaseSenstive = (bool)row.Cells["CaseSensitiveColumn"].Value
                };
        }

        #region Exporting/Importing to XML

        /// <summary>
        /// Writes one Filter element for each complete row, inactive rows included, inside whatever
        /// element the caller has open. ApplyFilters wraps the output in Filters. Field and
        /// criterion are stored as captions, not enum names. If a caption is renamed,
        /// BuildFiltersFromXml no longer recognises the field and drops rows saved under the old
        /// name.
        /// </summary>
        public void ExportFiltersToXml(XmlWriter xmlWriter)
        {
            foreach (Filter filter in this.GetFilters())
            {
                xmlWriter.WriteStartElement("Filter");
                // Writes lowercase "true" or "false" because the import side turns a flag on only
                // when the text is exactly "true".
                xmlWriter.WriteElementString("Active", filter.IsActive ? "true" : "false");
                xmlWriter.WriteElementString("Field", Fields.First(f => f.Field == filter.Field).Caption);
                xmlWriter.WriteElementString("Criterion", Criteria.First(c => c.Criterion == filter.Criterion).Caption);
                xmlWriter.WriteElementString("Data", filter.Data);
                xmlWriter.WriteElementString("CaseSensitive", filter.IsCaseSenstive ? "true" : "false");
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Replaces every row in the grid with one row for each Filter child of the given node. A
        /// Filter whose Field text is not a known caption is skipped and gets no row. A Filter with
        /// no Field element still gets a row, but with no field, and GetFilters ignores that row.
        /// This method neither raises OnFilterChange nor saves settings, so the caller decides
        /// whether the loaded filters take effect.
        /// </summary>
        public void BuildFiltersFromXml(XmlNode xmlNode)
        {
            XmlNodeList nodes = xmlNode.SelectNodes("Filter");

            if (nodes == null)
            {
                return;
            }

            // Clears the grid before the loop so that an import replaces the current filters
            // instead of adding to them.
            this.FiltersGridView.Rows.Clear();

            foreach (XmlNode filterNode in nodes)
            {
                var fieldNode = filterNode.SelectSingleNode("Field");

                if (fieldNode != null)
                {
                    // Uses SingleOrDefault, so two Fields entries with the same caption would make
                    // this throw. For example, "Width" matches exactly one entry and passes, while
                    // an unknown caption gives null and skips the filter.
                    var field = Fields.SingleOrDefault(f => f.Caption == fieldNode.InnerText);

                    if (field == null)
                    {
                        continue;
                    }
                }

                // The row is in the grid from here on, with Active false, Case Sensitive false and
                // the default criterion. Elements missing from the XML below leave those defaults
                // in place.
                var newRow = this.AddNewRow();

                var activeNode = filterNode.SelectSingleNode("Active");

                // Any text other than the exact lowercase "true", such as "True" or "1", gives
                // false.
                if (activeNode != null)
                    newRow.Cells["ActiveColumn"].Value = activeNode.InnerText == "true";

                if (fieldNode != null)
                {
                    newRow.Cells["FieldColumn"].Value = fieldNode.InnerText;

                    var field = Fields.SingleOrDefault(f => f.Caption == fieldNode.InnerText);

                    if (field == null)
                    {
                        continue;
                    }

                    var typeOfField = field.Field;

                    // Narrows the criteria list to what this field allows. The criterion value
                    // already in the cell is kept when the new list still offers it, and otherwise
                    // the first item in the list is chosen.
                    RefreshCriteriaComboBoxItems((DataGridViewComboBoxCell)newRow.Cells["CriteriaColumn"], typeOfField);
                }

                CriteriaDetails criterion = null;
                var criterionNode = filterNode.SelectSingleNode("Criterion");
                if (criterionNode != null)
                {
                    // Sets the cell to the stored text as it is. The details lookup stays null
                    // when the caption is unknown, and the data cell styling below is then
                    // skipped.
                    newRow.Cells["CriteriaColumn"].Value = criterionNode.InnerText;
                    criterion = Criteria.SingleOrDefault(cr => cr.Caption == criterionNode.InnerText);
                }

                var dataNode = filterNode.SelectSingleNode("Data");

                if (dataNode != null)
                    newRow.Cells["DataColumn"].Value = dataNode.InnerText;

                // Every row made by AddNewRow has a text box cell in this column, so the cast
                // succeeds for rows built here.
                var dataCell = newRow.Cells["DataColumn"] as DataGridViewTextBoxCell;

                if (criterion != null && dataCell != null)
                {
                    // Follows the same rule as the Criteria combo handler. Criteria that need no
                    // data make the Data cell read-only and grey it out. All other criteria leave
                    // the cell editable with the normal window background.
                    dataCell.ReadOnly = criterion.NoFurtherDataRequired;

                    dataCell.Style.BackColor = criterion.NoFurtherDataRequired ? System.Drawing.SystemColors.Control : System.Drawing.SystemColors.Window;
                }
                
                var caseSensitiveNode = filterNode.SelectSingleNode("CaseSensitive");

                if (caseSensitiveNode != null)
                    newRow.Cells["CaseSensitiveColumn"].Value = caseSensitiveNode.InnerText == "true";
            }
        }
        #endregion

        /// <summary>
        /// A null input gives an empty array. Otherwise each active filter, taken in grid order, is
        /// applied to the output of the one before it, so a record must pass every active filter to
        /// be kept. For example, 100 records with filter A keeping 40 and filter B keeping 10 of
        /// those 40 gives 10. With no active filters, Aggregate returns the seed, so the caller's
        /// own array comes back.
        /// </summary>
        public ProjectDatabaseRecord[] FilterRecords(ProjectDatabaseRecord[] unfilteredRecords)
        {
            if (unfilteredRecords == null)
            {
                return new ProjectDatabaseRecord[0];
            }

            return this.GetFilters().Where(filter => filter.IsActive).Aggregate(unfilteredRecords, (current, filter) => filter.Apply(current));
        }

        #region Property Data
        /// <summary>
        /// Pairs a FieldType with the caption shown in the Field combo and written to the XML.
        /// ToString returns the caption so that list displays show it.
        /// </summary>
        private class FieldTypeName
        {
           public readonly FieldType Field;
            public readonly string Caption;

            public FieldTypeName(FieldType type, string caption)
            {
                Field = type;
                Caption = caption;
            }

            public override string ToString()
            {
                return Caption;
            }
        }

        /// <summary>
        /// The order here sets the order of the Field combo items. AddNewRow uses the first entry's
        /// field to build a new row's initial criteria list. Captions are matched with Single and
        /// SingleOrDefault elsewhere, so each caption must be unique.
        /// </summary>
        private static readonly FieldTypeName[] Fields = {
            new FieldTypeName(FieldType.Reserved, "Reserved"),
            new FieldTypeName(FieldType.Reserved2, "Reserved2"),
            new FieldTypeName(FieldType.Code, "Code"),
            new FieldTypeName(FieldType.Status, "Status"),
            new FieldTypeName(FieldType.Silo, "Silo"),
            new FieldTypeName(FieldType.ShowPropertyDialog, "Show Property Dialog"),
            new FieldTypeName(FieldType.Ttype, "ttype"),
            new FieldTypeName(FieldType.TtypeDescription, "ttype Description"),
            new FieldTypeName(FieldType.AllowChoiceFromSet, "Allow Choice From Set"),
            new FieldTypeName(FieldType.Title, "Title"),
            new FieldTypeName(FieldType.Subtitle, "Subtitle"),
            new FieldTypeName(FieldType.Categories, "Categories"),
            new FieldTypeName(FieldType.Width, "Width"),
            new FieldTypeName(FieldType.WidthLevelDefinition, "Width Level"),
            new FieldTypeName(FieldType.WidthLockedDefinition, "Width Locked"),
            new FieldTypeName(FieldType.WidthMustHaveValueDefinition, "Width Must Have Value"),
            new FieldTypeName(FieldType.WidthHiddenDefinition, "Width Hidden"),
            new FieldTypeName(FieldType.Depth, "Depth"),
            new FieldTypeName(FieldType.DepthLevelDefinition, "Depth Level"),
            new FieldTypeName(FieldType.DepthLockedDefinition, "Depth Locked"),
            new FieldTypeName(FieldType.DepthMustHaveValueDefinition, "Depth Must Have Value"),
            new FieldTypeName(FieldType.DepthHiddenDefinition, "Depth Hidden"),
            new FieldTypeName(FieldType.Height, "Height"),
            new FieldTypeName(FieldType.HeightLevelDefinition, "Height Level"),
            new FieldTypeName(FieldType.HeightLockedDefinition, "Height Locked"),
            new FieldTypeName(FieldType.HeightMustHaveValueDefinition, "Height Must Have Value"),
            new FieldTypeName(FieldType.HeightHiddenDefinition, "Height Hidden"),
            new FieldTypeName(FieldType.PlinthDefinition, "Plinth"),
            new FieldTypeName(FieldType.PlinthLevelDefinition, "Plinth Level"),
            new FieldTypeName(FieldType.PlinthLockedDefinition, "Plinth Locked"),
            new FieldTypeName(FieldType.PlinthHiddenDefinition, "Plinth Hidden"),
            new FieldTypeName(FieldType.WorktopDefinition, "Worktop"),
            new FieldTypeName(FieldType.WorktopLevelDefinition, "Worktop Level"),
            new FieldTypeName(FieldType.WorktopLockedDefinition, "Worktop Locked"),
            new FieldTypeName(FieldType.WorktopHiddenDefinition, "Worktop Hidden"),
            new FieldTypeName(FieldType.PelmetDefinition, "Pelmet"),
            new FieldTypeName(FieldType.PelmetLevelDefinition, "Pelmet Level"),
            new FieldTypeName(FieldType.PelmetLockedDefinition, "Pelmet Locked"),
            new FieldTypeName(FieldType.PelmetHiddenDefinition, "Pelmet Hidden"),
            new FieldTypeName(FieldType.CorniceDefinition, "Cornice"),
            new FieldTypeName(FieldType.CorniceLevelDefinition, "Cornice Level"),
            new FieldTypeName(FieldType.CorniceLockedDefinition, "Cornice Locked"),
            new FieldTypeName(FieldType.CorniceHiddenDefinition, "Cornice Hidden"),
            new FieldTypeName(FieldType.NumDoorArrangementOverrides, "Number of Door Arrangement Overrides"),
            new FieldTypeName(FieldType.DoorArrangementIds, "All Overridden Door Arrangement IDs"),
            new FieldTypeName(FieldType.DoorArrangementId1, "First Door Arrangement ID"),
            new FieldTypeName(FieldType.DoorArrangementId2, "Second Door Arrangement ID"),
            new FieldTypeName(FieldType.DoorArrangementIsCustom1, "First Door Arrangement is Customised"),
            new FieldTypeName(FieldType.DoorArrangementIsCustom2, "Second Door Arrangement is Customised"),
            new FieldTypeName(FieldType.DoorHinging1, "First Door Hinging"),
            new FieldTypeName(FieldType.DoorHinging2, "Second Door Hinging"),
            new FieldTypeName(FieldType.DoorFrame1, "First Door Frame"),
            new FieldTypeName(FieldType.DoorFrame2, "Second Door Frame"),
            new FieldTypeName(FieldType.NumApplianceOverrides, "Number of Appliance Overrides"),
            new FieldTypeName(FieldType.ApplianceFiles, "Files in All Overridden Appliances"),
            new FieldTypeName(FieldType.ApplianceFile1, "First Appliance File"),
            new FieldTypeName(FieldType.ApplianceFile2, "Second Appliance File"),
            new FieldTypeName(FieldType.ApplianceFile3, "Third Appliance File"),
            new FieldTypeName(FieldType.ApplianceIds, "All Overridden Appliance IDs"),
            new FieldTypeName(FieldType.ApplianceId1, "First Appliance ID"),
            new FieldTypeName(FieldType.ApplianceId2, "Second Appliance ID"),
            new FieldTypeName(FieldType.ApplianceId3, "Third Appliance ID"),
            new FieldTypeName(FieldType.ApplianceDescription1, "First Appliance Description"),
            new FieldTypeName(FieldType.ApplianceDescription2, "Second Appliance Description"),
            new FieldTypeName(FieldType.ApplianceDescription3, "Third Appliance Description"),
            new FieldTypeName(FieldType.ApplianceGroups1, "First Appliance Groups"),
            new FieldTypeName(FieldType.ApplianceGroups2, "Second Appliance Groups"),
            new FieldTypeName(FieldType.ApplianceGroups3, "Third Appliance Groups"),
            new FieldTypeName(FieldType.GenericPropertyOverrides, "Generic Property Overrides"),
            new FieldTypeName(FieldType.FreeTextPropertyDefinitions, "Extra Property Defninitions"),
            new FieldTypeName(FieldType.PlanDefinition, "Plan Definition"),
            new FieldTypeName(FieldType.ThreeDDefinition, "3D Definition"),
            new FieldTypeName(FieldType.AttachementsDefinition, "Attachments Definition"),
            new FieldTypeName(FieldType.DragDropDefinition, "DragDrop Definition"),
            new FieldTypeName(FieldType.ShelvesDefinition, "Number of Shelves Definition"),
            new FieldTypeName(FieldType.ShelvesLevelDefinition, "Shelves Level Definition"),
            new FieldTypeName(FieldType.ShelvesLockedDefinition, "Shelves Locked"),
            new FieldTypeName(FieldType.ShelvesMustHaveValueDefinition, "Shelves Must Have Value"),
            new FieldTypeName(FieldType.ShelvesHiddenDefinition, "Shelves Hidden"),
            new FieldTypeName(FieldType.UserComment, "Comment"),
            new FieldTypeName(FieldType.ModificationDateTime, "Modification Date/Time"),
            new FieldTypeName(FieldType.CreationDateTime, "Creation Date/Time"),
            new FieldTypeName(FieldType.Source, "Source"),
            new FieldTypeName(FieldType.OriginalSilo, "Original Silo"),
            new FieldTypeName(FieldType.OriginalCodesFileDefinition, "Original Definition"),
            new FieldTypeName(FieldType.AutoMergeComment, "Merge Report"),
            new FieldTypeName(FieldType.AutoSiloComment, "Silo Guess"),
            new FieldTypeName(FieldType.AutoTtypeComment, "Ttype Guess"),
            new FieldTypeName(FieldType.PriceRecord, "Price Record"),
            new FieldTypeName(FieldType.PriceIndex, "Price Record Index"),
            new FieldTypeName(FieldType.PriceRecordMatchingInformation, "Price Record Matching Information"),
        };
        #endregion Property Data

        #region Criteria Data

        /// <summary>
        /// Picks the comparison made in the second switch of Filter.Apply. It is only turned into a
        /// caption for display and storage, and the enum value is never saved.
        /// </summary>
        private enum CriteriaType
        {
            Equals,
            NotEqualTo,
            LessThan,
            LessThanOrEqualTo,
            GreaterThan,
            GreaterThanOrEqualTo,
            StartsWith,
            DoesNotStartWith,
            EndsWith,
            DoesNotEndWith,
            Contains,
            DoesNotContain,
            In,
            NotIn,
        }

        /// <summary>
        /// Describes one criterion as it appears in the Criteria combo. A null
        /// OnlyAppliesToCertainField offers it for every field. A value limits it to rows whose
        /// field matches, through RefreshCriteriaComboBoxItems. NoFurtherDataRequired makes the
        /// row's Data cell read-only.
        /// </summary>
        private class CriteriaDetails
        {
            public readonly CriteriaType Criterion;
            public readonly string Caption;
            public readonly FieldType? OnlyAppliesToCertainField;
            public readonly bool NoFurtherDataRequired;

            public CriteriaDetails(CriteriaType criterion, string caption, bool noFurtherDataRequired = false)
            {
                this.Criterion = criterion;
                this.Caption = caption;
                this.OnlyAppliesToCertainField = null;
                this.NoFurtherDataRequired = noFurtherDataRequired;
            }
            public CriteriaDetails(CriteriaType criterion, string caption, FieldType onlyAppliesToCertainField, bool noFurtherDataRequired = false)
            {
                this.Criterion = criterion;
                this.Caption = caption;
                this.OnlyAppliesToCertainField = onlyAppliesToCertainField;
                this.NoFurtherDataRequired = noFurtherDataRequired;
            }

            public override string ToString()
            {
                return Caption;
            }
        }

        /// <summary>
        /// The order here is the combo order, and the first entry, "equals", is what
        /// RefreshCriteriaComboBoxItems falls back to. All fourteen entries use the constructor
        /// without a field, so every field offers the full list.
        /// </summary>
        private static readonly CriteriaDetails[] Criteria = {
            new CriteriaDetails(CriteriaType.Equals, "equals"),
            new CriteriaDetails(CriteriaType.NotEqualTo, "does not equal"),
            new CriteriaDetails(CriteriaType.LessThan, "is less than"),
            new CriteriaDetails(CriteriaType.LessThanOrEqualTo, "is less than or equal to"),
            new CriteriaDetails(CriteriaType.GreaterThan, "is greater than"),
            new CriteriaDetails(CriteriaType.GreaterThanOrEqualTo, "is greater than or equal to"),
            new CriteriaDetails(CriteriaType.StartsWith, "starts with"),
            new CriteriaDetails(CriteriaType.DoesNotStartWith, "does not start with"),
            new CriteriaDetails(CriteriaType.EndsWith, "ends with"),
            new CriteriaDetails(CriteriaType.DoesNotEndWith, "does not end with"),
            new CriteriaDetails(CriteriaType.Contains, "contains"),
            new CriteriaDetails(CriteriaType.DoesNotContain, "does not contain"),
            new CriteriaDetails(CriteriaType.In, "is in"),
            new CriteriaDetails(CriteriaType.NotIn, "is not in"),
        };

        #endregion Criteria Data
        #region Filter Data
        /// <summary>
        /// Selects which record property, or which derived string, Filter.Apply reads in its first
        /// switch. Values reach the grid and the XML only through their Fields captions.
        /// </summary>
        private enum FieldType
        {
            Reserved,
            Reserved2,
            Code,
            Status,
            Silo,
            ShowPropertyDialog,
            Ttype,
            TtypeDescription,
            AllowChoiceFromSet,
            Title,
            Subtitle,
            Categories,
            Width,
            WidthLevelDefinition,
            WidthLockedDefinition,
            WidthMustHaveValueDefinition,
            WidthHiddenDefinition,
            Depth,
            DepthLevelDefinition,
            DepthLockedDefinition,
            DepthMustHaveValueDefinition,
            DepthHiddenDefinition,
            Height,
            HeightLevelDefinition,
            HeightLockedDefinition,
            HeightMustHaveValueDefinition,
            HeightHiddenDefinition,
            PlinthDefinition,
            PlinthLevelDefinition,
            PlinthLockedDefinition,
            PlinthHiddenDefinition,
            WorktopDefinition,
            WorktopLevelDefinition,
            WorktopLockedDefinition,
            WorktopHiddenDefinition,
            PelmetDefinition,
            PelmetLevelDefinition,
            PelmetLockedDefinition,
            PelmetHiddenDefinition,
            CorniceDefinition,
            CorniceLevelDefinition,
            CorniceLockedDefinition,
            CorniceHiddenDefinition,
            NumDoorArrangementOverrides,
            DoorArrangementIds,
            DoorArrangementId1,
            DoorArrangementId2,
            DoorArrangementIsCustom1,
            DoorArrangementIsCustom2,
            DoorHinging1,
            DoorHinging2,
            DoorFrame1,
            DoorFrame2,
            NumApplianceOverrides,
            ApplianceFiles,
            ApplianceFile1,
            ApplianceFile2,
            ApplianceFile3,
            ApplianceIds,
            ApplianceId1,
            ApplianceId2,
            ApplianceId3,
            ApplianceDescription1,
            ApplianceDescription2,
            ApplianceDescription3,
            ApplianceGroups1,
            ApplianceGroups2,
            ApplianceGroups3,
            GenericPropertyOverrides,
            FreeTextPropertyDefinitions,
            PlanDefinition,
            ThreeDDefinition,
            AttachementsDefinition,
            DragDropDefinition,
            ShelvesDefinition,
            ShelvesLevelDefinition,
            ShelvesLockedDefinition,
            ShelvesMustHaveValueDefinition,
            ShelvesHiddenDefinition,
            UserComment,
            ModificationDateTime,
            CreationDateTime,
            Source,
            OriginalSilo,
            OriginalCodesFileDefinition,
            AutoMergeComment,
            AutoSiloComment,
            AutoTtypeComment,
            PriceIndex,
            PriceRecord,
            PriceRecordMatchingInformation,
        }

        /// <summary>
        /// One complete grid row turned into typed settings, built by GetFilters and run by
        /// FilterRecords.
        /// </summary>
        private class Filter
        {
            public bool IsActive;
            public FieldType Field;
            public CriteriaType Criterion;
            public string Data;
            public bool IsCaseSenstive;

            /// <summary>
            /// Starts with a dictionary that maps each input record to false, and the parallel loop
            /// sets a record's entry to true when it matches. Records are used as dictionary keys,
            /// so the same record appearing twice in the input makes ToDictionary throw. The result
            /// holds only the records marked true.
            /// </summary>
            public ProjectDatabaseRecord[] Apply(ProjectDatabaseRecord[] unfilteredRecords)
            {
                var filterResults = unfilteredRecords.ToDictionary(r => r, r => false);

                var comparisonDatum = this.Data;

                // Lowers the comparison text once, outside the loop. With case sensitivity off,
                // both sides are compared in lowercase, so Data "ABC" equals a record value "abc".
                if (!this.IsCaseSenstive)
                    comparisonDatum = comparisonDatum.ToLowerInvariant();

                System.Threading.Tasks.Parallel.ForEach(unfilteredRecords, record =>
                {
                    // Starts as "", so a FieldType with no case below is compared as an empty
                    // string.
                    string recordDatum = "";

                    string comparisonDatumThreadSafe = comparisonDatum;

                    switch (Field)
                    {
                        case FieldType.Reserved:
                            recordDatum = record.Reserved;
                            break;
                        case FieldType.Reserved2:
                            recordDatum = record.Reserved2;
                            break;
                        case FieldType.Code:
                            recordDatum = record.Code;
                            break;
                        case FieldType.Status:
                            // Status and Silo are turned into their display strings, so the user's
                            // data text is compared with the same words the user sees, not with
                            // the raw stored value.
                            recordDatum = Units.UnitStatus.GetStatusString(record.Status);
                            break;
                        case FieldType.Silo:
                            recordDatum = Units.UnitSilo.GetSiloString(record.Silo);
                            break;
                        case FieldType.ShowPropertyDialog:
                            recordDatum = record.ShowPropertyDialog;
                            break;
                        case FieldType.Ttype:
                            recordDatum = record.Ttype;
                            break;
                        case FieldType.TtypeDescription:
                            recordDatum = record.TtypeDescription;
                            break;
                        case FieldType.AllowChoiceFromSet:
                            recordDatum = record.AllowChoiceFromSet;
                            break;
                        case FieldType.Title:
                            recordDatum = record.Title;
                            break;
                        case FieldType.Subtitle:
                            recordDatum = record.Subtitle;
                            break;
                        case FieldType.Categories:
                            recordDatum = record.CategoriesText;
                            break;
                        case FieldType.Width:
                            recordDatum = record.WidthDefinition;
                            break;
                        case FieldType.WidthLevelDefinition:
                            recordDatum = record.WidthLevelDefinition;
                            break;
                        case FieldType.WidthLockedDefinition:
                            recordDatum = record.WidthLockedDefinition;
                            break;
                        case FieldType.WidthMustHaveValueDefinition:
                            recordDatum = record.WidthMustHaveValueDefinition;
                            break;
                        case FieldType.WidthHiddenDefinition:
                            recordDatum = record.WidthHiddenDefinition;
                            break;
                        case FieldType.Depth:
                            recordDatum = record.DepthDefinition;
                            break;
                        case FieldType.DepthLevelDefinition:
                            recordDatum = record.DepthLevelDefinition;
                            break;
                        case FieldType.DepthLockedDefinition:
                            recordDatum = record.DepthLockedDefinition;
                            break;
                        case FieldType.DepthMustHaveValueDefinition:
                            recordDatum = record.DepthMustHaveValueDefinition;
                            break;
                        case FieldType.DepthHiddenDefinition:
                            recordDatum = record.DepthHiddenDefinition;
                            break;
                        case FieldType.Height:
                            recordDatum = record.HeightDefinition;
                            break;
                        case FieldType.HeightLevelDefinition:
                            recordDatum = record.HeightLevelDefinition;
                            break;
                        case FieldType.HeightLockedDefinition:
                            recordDatum = record.HeightLockedDefinition;
                            break;
                        case FieldType.HeightMustHaveValueDefinition:
                            recordDatum = record.HeightMustHaveValueDefinition;
                            break;
                        case FieldType.HeightHiddenDefinition:
                            recordDatum = record.HeightHiddenDefinition;
                            break;
                        case FieldType.PlinthDefinition:
                            recordDatum = record.PlinthDefinition;
                            break;
                        case FieldType.PlinthLevelDefinition:
                            recordDatum = record.PlinthLevelDefinition;
                            break;
                        case FieldType.PlinthLockedDefinition:
                            recordDatum = record.PlinthLockedDefinition;
                            break;
                        case FieldType.PlinthHiddenDefinition:
                            recordDatum = record.PlinthHiddenDefinition;
                            break;
                        case FieldType.WorktopDefinition:
                            recordDatum = record.WorktopDefinition;
                            break;
                        case FieldType.WorktopLevelDefinition:
                            recordDatum = record.WorktopLevelDefinition;
                            break;
                        case FieldType.WorktopLockedDefinition:
                            recordDatum = record.WorktopLockedDefinition;
                            break;
                        case FieldType.WorktopHiddenDefinition:
                            recordDatum = record.WorktopHiddenDefinition;
                            break;
                        case FieldType.PelmetDefinition:
                            recordDatum = record.PelmetDefinition;
                            break;
                        case FieldType.PelmetLevelDefinition:
                            recordDatum = record.PelmetLevelDefinition;
                            break;
                        case FieldType.PelmetLockedDefinition:
                            recordDatum = record.PelmetLockedDefinition;
                            break;
                        case FieldType.PelmetHiddenDefinition:
                            recordDatum = record.PelmetHiddenDefinition;
                            break;
                        case FieldType.CorniceDefinition:
                            recordDatum = record.CorniceDefinition;
                            break;
                        case FieldType.CorniceLevelDefinition:
                            recordDatum = record.CorniceLevelDefinition;
                            break;
                        case FieldType.CorniceLockedDefinition:
                            recordDatum = record.CorniceLockedDefinition;
                            break;
                        case FieldType.CorniceHiddenDefinition:
                            recordDatum = record.CorniceHiddenDefinition;
                            break;
                        case FieldType.NumDoorArrangementOverrides:
                            // The count, written as decimal text, of door arrangement definitions
                            // whose id is not empty. For example, three definitions with one blank
                            // id give "2". The ordering criteria parse this back to an int, so "is
                            // greater than 1" compares numbers.
                            recordDatum = record.DoorArrangementPropertyDefinitions.Count(def => !string.IsNullOrEmpty(def.DoorArrangementId)).ToString();
                            break;
                        case FieldType.DoorArrangementIds:
                            // Joins the non-empty ids with spaces, so "contains" can find one id
                            // among several.
                            recordDatum = String.Join(" ", record.DoorArrangementPropertyDefinitions.Where(def => !String.IsNullOrEmpty(def.DoorArrangementId)).Select(def => def.DoorArrangementId));
                            break;
                        case FieldType.DoorArrangementId1:
                            // Slot 1 is index 0. A record with fewer definitions than the slot
                            // number gives "", and so does a slot whose id is null.
                            recordDatum = (record.DoorArrangementPropertyDefinitions.Count < 1 ? "" : (record.DoorArrangementPropertyDefinitions[0].DoorArrangementId ?? ""));
                            break;
                        case FieldType.DoorArrangementId2:
                            recordDatum = (record.DoorArrangementPropertyDefinitions.Count < 2 ? "" : (record.DoorArrangementPropertyDefinitions[1].DoorArrangementId ?? ""));
                            break;
                        case FieldType.DoorArrangementIsCustom1:
                            // Gives "true" or "false" when the slot exists, with a missing
                            // definition object counted as "false". A missing slot gives "". With
                            // case sensitivity on, the filter data must be lowercase to match
                            // these values.
                            recordDatum = (record.DoorArrangementPropertyDefinitions.Count >= 1 ?
                                (record.DoorArrangementPropertyDefinitions[0].DoorArrangementDefinition?.IsCustom ?? false) ? "true" : "false" : "");
                            break;
                        case FieldType.DoorArrangementIsCustom2:
                            recordDatum = (record.DoorArrangementPropertyDefinitions.Count >= 2 ?
                                (record.DoorArrangementPropertyDefinitions[1].DoorArrangementDefinition?.IsCustom ?? false) ? "true" : "false" : "");
                            break;
                        case FieldType.DoorHinging1:
                            // A missing slot gives ""; otherwise the hinging type is turned into
                            // its display string.
                            recordDatum = record.DoorArrangementPropertyDefinitions.Count >= 1 ?
                                (Doors.DoorHinging.GetDoorHingingString(record.DoorArrangementPropertyDefinitions[0].DoorHingingType)) : "";
                            break;
                        case FieldType.DoorHinging2:
                            recordDatum = record.DoorArrangementPropertyDefinitions.Count >= 2 ?
                                (Doors.DoorHinging.GetDoorHingingString(record.DoorArrangementPropertyDefinitions[1].DoorHingingType)) : "";
                            break;
                        case FieldType.DoorFrame1:
                            recordDatum = record.DoorArrangementPropertyDefinitions.Count >= 1 ?
                                (Doors.DoorFrame.GetDoorFrameString(record.DoorArrangementPropertyDefinitions[0].DoorFrameType)) : "";
                            break;
                        case FieldType.DoorFrame2:
                            recordDatum = record.DoorArrangementPropertyDefinitions.Count >= 2 ?
                                (Doors.DoorFrame.GetDoorFrameString(record.DoorArrangementPropertyDefinitions[1].DoorFrameType)) : "";
                            break;
                        case FieldType.NumApplianceOverrides:
                            // Counts the appliance definitions whose id is not null and writes the
                            // count as decimal text, in the same way as the door count.
                            recordDatum = record.AppliancePropertyDefinitions.Count(def => def.ApplianceId != null).ToString();
                            break;
                        case FieldType.ApplianceFiles:
                            // Joins the appliance file names with spaces, leaving out empty ones,
                            // so "contains" can search across all overridden appliances.
                            recordDatum = string.Join(" ", record.AppliancePropertyDefinitions.Where(def => !string.IsNullOrEmpty(def.ApplianceFile)).Select(def => def.ApplianceFile));
                            break;
                        case FieldType.ApplianceFile1:
                            // Slots 1 to 3 map to indexes 0 to 2. A missing slot or a null value
                            // gives "", so the comparisons below always have a string.
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 1 ? "" : (record.AppliancePropertyDefinitions[0].ApplianceFile ?? ""));
                            break;
                        case FieldType.ApplianceFile2:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 2 ? "" : (record.AppliancePropertyDefinitions[1].ApplianceFile ?? ""));
                            break;
                        case FieldType.ApplianceFile3:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 3 ? "" : (record.AppliancePropertyDefinitions[2].ApplianceFile ?? ""));
                            break;
                        case FieldType.ApplianceIds:
                            recordDatum = String.Join(" ", record.AppliancePropertyDefinitions.Where(def => def.ApplianceId != null).Select(def => def.ApplianceId));
                            break;
                        case FieldType.ApplianceId1:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 1 ? "" : (record.AppliancePropertyDefinitions[0].ApplianceId ?? ""));
                            break;
                        case FieldType.ApplianceId2:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 2 ? "" : (record.AppliancePropertyDefinitions[1].ApplianceId ?? ""));
                            break;
                        case FieldType.ApplianceId3:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 3 ? "" : (record.AppliancePropertyDefinitions[2].ApplianceId ?? ""));
                            break;
                        case FieldType.ApplianceDescription1:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 1 ? "" : (record.AppliancePropertyDefinitions[0].ApplianceDescription ?? ""));
                            break;
                        case FieldType.ApplianceDescription2:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 2 ? "" : (record.AppliancePropertyDefinitions[1].ApplianceDescription ?? ""));
                            break;
                        case FieldType.ApplianceDescription3:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 3 ? "" : (record.AppliancePropertyDefinitions[2].ApplianceDescription ?? ""));
                            break;
                        case FieldType.ApplianceGroups1:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 1 ? "" : (record.AppliancePropertyDefinitions[0].GroupsAsString ?? ""));
                            break;
                        case FieldType.ApplianceGroups2:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 2 ? "" : (record.AppliancePropertyDefinitions[1].GroupsAsString ?? ""));
                            break;
                        case FieldType.ApplianceGroups3:
                            recordDatum = (record.AppliancePropertyDefinitions.Count < 3 ? "" : (record.AppliancePropertyDefinitions[2].GroupsAsString ?? ""));
                            break;
                        case FieldType.GenericPropertyOverrides:
                            // Compares against whatever the overrides object returns from
                            // ToString.
                            recordDatum = record.GenericPropertyOverrides.ToString();
                            break;
                        case FieldType.FreeTextPropertyDefinitions:
                            recordDatum = record.FreeTextPropertyDefinitions;
                            break;
                        case FieldType.PlanDefinition:
                            recordDatum = record.PlanDefinition;
                            break;
                        case FieldType.ThreeDDefinition:
                            recordDatum = record.ThreeDDefinition;
                            break;
                        case FieldType.AttachementsDefinition:
                            recordDatum = record.AttachmentsDefinition;
                            break;
                        case FieldType.DragDropDefinition:
                            recordDatum = record.DragDropDefinition;
                            break;
                        case FieldType.ShelvesDefinition:
                            recordDatum = record.ShelvesDefinition;
                            break;
                        case FieldType.ShelvesLevelDefinition:
                            recordDatum = record.ShelvesLevelDefinition;
                            break;
                        case FieldType.ShelvesLockedDefinition:
                            recordDatum = record.ShelvesLockedDefinition;
                            break;
                        case FieldType.ShelvesMustHaveValueDefinition:
                            recordDatum = record.ShelvesMustHaveValueDefinition;
                            break;
                        case FieldType.ShelvesHiddenDefinition:
                            recordDatum = record.ShelvesHiddenDefinition;
                            break;
                        case FieldType.UserComment:
                            recordDatum = record.UserComment;
                            break;
                        case FieldType.ModificationDateTime:
                            recordDatum = record.ModificationDateTime;
                            break;
                        case FieldType.CreationDateTime:
                            recordDatum = record.CreationDateTime;
                            break;
                        case FieldType.Source:
                            recordDatum = record.Source;
                            break;
                        case FieldType.OriginalSilo:
                            recordDatum = Units.UnitSilo.GetSiloString(record.OriginalSilo);
                            break;
                        case FieldType.OriginalCodesFileDefinition:
                            recordDatum = record.OriginalCodesFileDefinition;
                            break;
                        case FieldType.AutoMergeComment:
                            recordDatum = record.AutoMergeComment;
                            break;
                        case FieldType.AutoSiloComment:
                            recordDatum = record.AutoSiloComment;
                            break;
                        case FieldType.AutoTtypeComment:
                            recordDatum = record.AutoTtypeComment;
                            break;
                        case FieldType.PriceRecord:
                            recordDatum = record.PriceRecord == null ? "" : record.PriceRecord.ToString();
                            break;
                        case FieldType.PriceIndex:
                            // An index of -1 gives ""; any other index is shown counting from one.
                            // For example, a stored index of 0 is compared as "1".
                            recordDatum = record.PriceRecordIndex == -1 ? "" : (record.PriceRecordIndex + 1).ToString();
                            break;
                        case FieldType.PriceRecordMatchingInformation:
                            recordDatum = record.PriceRecordMatchingInformation;
                            break;
                    }

                    // Lowers the record value after it has been read, so any derived text, such as
                    // "True" or joined ids, is compared in the same case as the data.
                    if (!this.IsCaseSenstive)
                        recordDatum = recordDatum.ToLowerInvariant();


                    // Each case only ever sets a record to true. A record that fails the test
                    // keeps the false it was given when the dictionary was built.
                    switch (Criterion)
                    {
                        case CriteriaType.Equals:
                            if (recordDatum == comparisonDatumThreadSafe)
                            {
                                filterResults[record] = true;
                            }
                            break;
                        case CriteriaType.NotEqualTo:
                            if (recordDatum != comparisonDatumThreadSafe)
                            {
                                filterResults[record] = true;
                            }
                            break;
                        // Compares as numbers when both sides parse as int, and otherwise as
                        // ordinal strings. For example, record "9" against data "10" is
                        // numerically 9 < 10 and matches, but with record "9x" ordinal order puts
                        // "9x" after "10" and it fails. A record value of "abc" against data "10"
                        // falls back to the ordinal comparison.
                        case CriteriaType.LessThan:
                            {
                                if (int.TryParse(recordDatum, out int numberA) && int.TryParse(comparisonDatumThreadSafe, out int numberB))
                                {
                                    if (numberA < numberB)
                                    {
                                        filterResults[record] = true;
                                    }
                                }
                                else
                                {
                                    if (String.Compare(recordDatum, comparisonDatumThreadSafe, StringComparison.Ordinal) < 0)
                                    {
                                        filterResults[record] = true;
                                    }
                                }
                            }
                            break;
                        // Works the same way as the less-than case, but equal values also match,
                        // so "10" against "10" is kept.
                        case CriteriaType.LessThanOrEqualTo:
                            {
                                if (int.TryParse(recordDatum, out int numberA) && int.TryParse(comparisonDatumThreadSafe, out int numberB))
                                {
                                    if (numberA <= numberB)
                                    {
                                        filterResults[record] = true;
                                    }
                                }
                                else
                                {
                                    if (String.Compare(recordDatum, comparisonDatumThreadSafe, StringComparison.Ordinal) <= 0)
                                    {
                                        filterResults[record] = true;
                                    }
                                }
                            }
                            break;
                        // Works the same way as the less-than case with the test reversed. Record
                        // "10" against data "9" matches numerically, even though ordinal string
                        // order would put "10" first.
                        case CriteriaType.GreaterThan:
                            {
                                if (int.TryParse(recordDatum, out int numberA) && int.TryParse(comparisonDatumThreadSafe, out int numberB))
                                {
                                    if (numberA > numberB)
                                    {
                                        filterResults[record] = true;
                                    }
                                }
                                else
                                {
                                    if (String.Compare(recordDatum, comparisonDatumThreadSafe, StringComparison.Ordinal) > 0)
                                    {
                                        filterResults[record] = true;
                                    }
                                }
                            }
                            break;
                        case CriteriaType.GreaterThanOrEqualTo:
                            {
                                if (int.TryParse(recordDatum, out int numberA) && int.TryParse(comparisonDatumThreadSafe, out int numberB))
                                {
                                    if (numberA >= numberB)
                                    {
                                        filterResults[record] = true;
                                    }
                                }
                                else
                                {
                                    if (String.Compare(recordDatum, comparisonDatumThreadSafe, StringComparison.Ordinal) >= 0)
                                    {
                                        filterResults[record] = true;
                                    }
                                }
                            }
                            break;
                        case CriteriaType.StartsWith:
                            // StartsWith with one string argument uses a culture-sensitive
                            // comparison. Blank data is a prefix of every string, so "starts with"
                            // with empty data keeps every record and "does not start with" keeps
                            // none.
                            if (recordDatum.StartsWith(comparisonDatumThreadSafe))
                            {
                                filterResults[record] = true;
                            }
                            break;
                        case CriteriaType.DoesNotStartWith:
                            if (!recordDatum.StartsWith(comparisonDatumThreadSafe))
                            {
                                filterResults[record] = true;
                            }
                            break;
                        case CriteriaType.EndsWith:
                            // EndsWith with one string argument is culture-sensitive like
                            // StartsWith, so blank data again matches every record.
                            if (recordDatum.EndsWith(comparisonDatumThreadSafe))
                            {
                                filterResults[record] = true;
                            }
                            break;
                        case CriteriaType.DoesNotEndWith:
                            if (!recordDatum.EndsWith(comparisonDatumThreadSafe))
                            {
                                filterResults[record] = true;
                            }
                            break;
                        case CriteriaType.Contains:
                            // Contains is an ordinal substring test. Empty data is contained in
                            // every string, so "contains" keeps all records and "does not contain"
                            // keeps none.
                            if (recordDatum.Contains(comparisonDatumThreadSafe))
                            {
                                filterResults[record] = true;
                            }
                            break;
                        case CriteriaType.DoesNotContain:
                            if (!recordDatum.Contains(comparisonDatumThreadSafe))
                            {
                                filterResults[record] = true;
                            }
                            break;
                        case CriteriaType.In:
                            {
                                // Splits the data on commas and trims each token, then looks for
                                // an exact match with the untrimmed record value. For example,
                                // data "a, b,c" gives tokens a, b and c, so record "b" matches.
                                // Empty data gives one empty token, so only records whose value is
                                // empty match.
                                var tokens = comparisonDatumThreadSafe.Split(',');
                                if (tokens.Any(token => recordDatum == token.Trim()))
                                {
                                    filterResults[record] = true;
                                }
                            }
                            break;
                        case CriteriaType.NotIn:
                            {
                                var tokens = comparisonDatumThreadSafe.Split(',');
                                // Keeps a record only when it differs from every trimmed token.
                                // With data "a, b", record "c" is kept and record "b" is dropped.
                                if (tokens.All(token => recordDatum != token.Trim()))
                                {
                                    filterResults[record] = true;
                                }
                            }
                            break;
                    }
                });

                // Keeps only the records that some criterion marked true.
                var results = filterResults.Where(r => r.Value).Select(r => r.Key);

                return results.ToArray();
            }
        }
        #endregion Filter Data

        #region Events
        /// <summary>
        /// Raised by ApplyFilters, with this control as the sender, each time the filters are
        /// applied. Subscribers can call FilterRecords from the handler to get the new result.
        /// </summary>
        public delegate void ChangeOfFilters(object sender);

        public event ChangeOfFilters OnFilterChange;

        #region Form Event Handlers

        /// <summary>
        /// Appends a default row and makes it the only selected row, so a following Remove acts on
        /// it. The row stays inactive, and is skipped by GetFilters, until a field is chosen.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            this.AddNewRow();

            this.FiltersGridView.ClearSelection();

            this.FiltersGridView.Rows[this.FiltersGridView.Rows.Count - 1].Selected = true;
        }

        /// <summary>
        /// Asks for confirmation, with No as the default button, before removing the selected rows.
        /// If a removed row was active and no other edits are waiting (Apply is disabled), the
        /// filters are applied at once so results and saved settings reflect the removal. In every
        /// other case Apply is enabled, so the removal is applied together with any pending edits.
        /// </summary>
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            int numberOfRowsSelected = this.FiltersGridView.SelectedRows.Count;

            if (numberOfRowsSelected == 0)
            {
                return;
            }

            string confirmationMessage = (numberOfRowsSelected == 1) ?
                "Are you sure you want to remove the selected filter?" :
                "Are you sure you want to remove the " + numberOfRowsSelected.ToString() + " selected filters?";

            var confirmationResponse = MessageBox.Show(confirmationMessage, "Remove Filters", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (confirmationResponse != DialogResult.Yes)
            {
                return;
            }

            bool anyRemovedRowsWereActive = false;

            // * Warning: Do not change from foreach loop over selected rows to foreach over all the rows
            // * as the selected rows are not latched after the first iteration of the row removal
            foreach (DataGridViewRow row in this.FiltersGridView.SelectedRows)
            {
                // Every row gets a bool in this cell from AddNewRow, so the unboxing cast has a
                // value to read.
                if ((bool)row.Cells["ActiveColumn"].Value)
                {
                    anyRemovedRowsWereActive = true;
                }

                this.FiltersGridView.Rows.Remove(row);
            }

            if (anyRemovedRowsWereActive && !this.ApplyButton.Enabled)
            {
                this.ApplyFilters();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        /// <summary>
        /// Marks every row active and applies at once. Rows with no field chosen are still skipped
        /// by GetFilters.
        /// </summary>
        private void ActivateAllButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.FiltersGridView.Rows)
            {
                row.Cells["ActiveColumn"].Value = true;
            }

            this.ApplyFilters();
        }

        /// <summary>
        /// Marks every row inactive and applies at once. FilterRecords then returns its input
        /// unchanged, but the rows and their settings stay in place.
        /// </summary>
        private void DeactivateAllButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.FiltersGridView.Rows)
            {
                row.Cells["ActiveColumn"].Value = false;
            }

            this.ApplyFilters();
        }

        /// <summary>
        /// Builds the cells in the same order as the designer's columns (Active, Field, Criteria,
        /// Data, Case Sensitive), because cells are matched to columns by position while the rest
        /// of the control reads them by column name. Adding a cell out of order would put values
        /// under the wrong column. The Field cell is left with no value, so GetFilters ignores the
        /// row until a field is chosen.
        /// </summary>
        private DataGridViewRow AddNewRow()
        {
            var newRow = new DataGridViewRow();

            var activeCell = new DataGridViewCheckBoxCell();
            newRow.Cells.Add(activeCell);
            activeCell.Value = false;

            var fieldCell = new DataGridViewComboBoxCell();
            newRow.Cells.Add(fieldCell);
            fieldCell.Items.AddRange(Fields.Select(f => f.Caption).Cast<object>().ToArray());

            var criteriaCell = new DataGridViewComboBoxCell();
            newRow.Cells.Add(criteriaCell);
            // Fills the criteria list using the first Fields entry as the field. Because no
            // criterion is limited to a field, this gives the full list with "equals" selected.
            RefreshCriteriaComboBoxItems(criteriaCell, Fields.First().Field);

            var dataCell = new DataGridViewTextBoxCell();
            newRow.Cells.Add(dataCell);

            var caseSensitiveCell = new DataGridViewCheckBoxCell();
            newRow.Cells.Add(caseSensitiveCell);
            caseSensitiveCell.Value = false;

            this.FiltersGridView.Rows.Add(newRow);
            return newRow;
        }

        /// <summary>
        /// Works out the criteria allowed for the field and notes the caption the cell holds now.
        /// The value is cleared before the items so the cell never holds a value missing from its
        /// list. After the refill, the old caption is restored if it is still offered, and
        /// otherwise the first item is chosen. For example, "contains" stays "contains", while an
        /// empty cell becomes "equals". An empty list leaves the value null.
        /// </summary>
        private static void RefreshCriteriaComboBoxItems(DataGridViewComboBoxCell criteriaCell, FieldType fieldType)
        {
            var doorPropertyCriteria = Criteria.Where(c => !c.OnlyAppliesToCertainField.HasValue || c.OnlyAppliesToCertainField.Value == fieldType);
            var criteriaCaptions = doorPropertyCriteria.Select(c => c.Caption);
            var genericCriteria = criteriaCaptions.Cast<object>().ToArray();

            var originalValueText = criteriaCell.Value?.ToString();

            criteriaCell.Value = null;
            criteriaCell.Items.Clear();
            criteriaCell.Items.AddRange(genericCriteria);
            criteriaCell.Value = genericCriteria.FirstOrDefault(item => item.ToString() == originalValueText) ?? genericCriteria.FirstOrDefault();
        }

        /// <summary>
        /// Applies the pending edits and disables the button again until the next edit.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            this.ApplyFilters();
        }

        /// <summary>
        /// Notifies subscribers first, while the grid holds the new filters, then disables Apply to
        /// show that nothing is pending. It then writes every complete row, inactive rows included,
        /// under a Filters root and saves that text to the user settings. The constructor reads the
        /// same setting the next time the control is created.
        /// </summary>
        private void ApplyFilters()
        {
            if (this.OnFilterChange != null)
            {
                this.OnFilterChange(this);
            }

            this.ApplyButton.Enabled = false;

            var stringBuilder = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            // Writes into a StringBuilder so the whole document becomes the settings string
            // without a file. Close flushes the writer, so it must run before the builder is read.
            XmlWriter xmlWriter = XmlWriter.Create(stringBuilder, settings);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("Filters");
            this.ExportFiltersToXml(xmlWriter);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();

            Properties.Settings.Default.Filters = stringBuilder.ToString();
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Fires when the current cell first gets an uncommitted change, such as a ticked box or
        /// edited text, so any edit makes Apply available.
        /// </summary>
        private void FiltersGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        /// <summary>
        /// The grid reuses one combo editing control for combo cells, so a handler left attached
        /// from an earlier cell would fire for the wrong column or run twice. Text box cells show a
        /// non-combo control and return here. A Field cell gets the handler that rebuilds the
        /// criteria list, and a Criteria cell gets the one that updates the Data cell.
        /// </summary>
        private void FiltersGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (!(e.Control is ComboBox cb))
            {
                return;
            }

            // Unassociate any previous handlers (either or both could already have been assigned):
            cb.SelectionChangeCommitted -= this.FiltersGridView_FieldColumnCombo_SelectionChangeCommitted;
            cb.SelectionChangeCommitted -= this.FiltersGridView_CriteriaColumnCombo_SelectionChangeCommitted;

            // Assign whichever is appropriate:
            if (this.FiltersGridView.CurrentCell.OwningColumn == this.FieldColumn)
            {
                cb.SelectionChangeCommitted += this.FiltersGridView_FieldColumnCombo_SelectionChangeCommitted;
            }
            else if (this.FiltersGridView.CurrentCell.OwningColumn == this.CriteriaColumn)
            {
                cb.SelectionChangeCommitted += this.FiltersGridView_CriteriaColumnCombo_SelectionChangeCommitted;
            }
        }

        /// <summary>
        /// Finds the row through the editing control, then rebuilds that row's criteria list for
        /// the newly chosen field caption. The current caption is saved before the value is
        /// cleared, because RefreshCriteriaComboBoxItems would otherwise see null and pick the
        /// first item. For example, "contains" is first replaced by "equals" and then put back at
        /// the end, because it is still offered. Single throws if the chosen caption is not in
        /// Fields, but the items come from that table.
        /// </summary>
        private void FiltersGridView_FieldColumnCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!(sender is DataGridViewComboBoxEditingControl cb))
            {
                return;
            }

            var changedRow = cb.EditingControlRowIndex;
            
            if (!(this.FiltersGridView.Rows[changedRow].Cells["CriteriaColumn"] is DataGridViewComboBoxCell criteriaCell))
            {
                return;
            }

            var originalValueText = criteriaCell.Value?.ToString();

            criteriaCell.Value = null;
            criteriaCell.Items.Clear();

            var comboBoxItemChoice = cb.SelectedItem;

            var fieldType = Fields.Single(f => f.Caption == comboBoxItemChoice.ToString()).Field;

            RefreshCriteriaComboBoxItems(criteriaCell, fieldType);

            if (!string.IsNullOrEmpty(originalValueText) && criteriaCell.Items.Contains(originalValueText))
            {
                criteriaCell.Value = originalValueText;
            }
        }

        /// <summary>
        /// Looks up the chosen criterion by caption, then sets the same row's Data cell to
        /// read-only and greys its background when the criterion needs no data. Otherwise it
        /// restores the editable window colour. The sender is checked twice because the caption
        /// lookup needs only a ComboBox, while the row index comes from the grid's editing control.
        /// </summary>
        private void FiltersGridView_CriteriaColumnCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!(sender is ComboBox cb))
            {
                return;
            }

            var selectedCriteria = Criteria.SingleOrDefault(cr => cr.Caption == cb.SelectedItem.ToString());

            if (selectedCriteria == null)
            {
                return;
            }

            if (!(sender is DataGridViewComboBoxEditingControl comboBox))
            {
                return;
            }

            // Uses the editing control's row index, not the current cell, to find the row whose
            // criterion was committed.
            var changedRow = comboBox.EditingControlRowIndex;

            if (!(this.FiltersGridView.Rows[changedRow].Cells["DataColumn"] is DataGridViewTextBoxCell dataCell))
            {
                return;
            }

            dataCell.ReadOnly = selectedCriteria.NoFurtherDataRequired;

            dataCell.Style.BackColor = selectedCriteria.NoFurtherDataRequired ? System.Drawing.SystemColors.Control : System.Drawing.SystemColors.Window;
        }
        #endregion Form Event Handlers

        #endregion Events
    }
}
