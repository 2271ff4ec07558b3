using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ArticadInterop;
using CatalogueBasedPricing.Localisation;
using CatalogueBasedPricing.NonJalnetixDataSources;
using CatalogueBasedPricing.Pricing;
using GeneralUserInterfaceComponents.Forms;

namespace CatalogueBasedPricing.UserInterface.CustomControls
{
    // This control will allow the user to choose a catalogue item (choose = make selections of or browse)
    internal class NonJalnetixCatalogueItemChooserControl : UserControl
    {
        /// <summary>
        /// Chooses which text SkipRecord matches search terms against.
        /// </summary>
        public enum FilterType
        {
            /// <summary>
            /// When filtering data, only consider the item's 'normal' description.
            /// </summary>
            Description,

            /// <summary>
            /// When filtering data, only consider the item's code.
            /// </summary>
            Code,

            /// <summary>
            /// When filtering data, consider both the item's 'normal' description and its code.
            /// </summary>
            Both
        }

        /// <summary>
        /// Filtering defaults to descriptions only, until SetSearchFilter changes it.
        /// </summary>
        private FilterType _filterType = FilterType.Description;
        private NonJalnetixPricingDataSource _catalogue;
        private NonJalnetixPriceDataRecord[] _priceRecords;
        private string _rangeName;
        private string[] _searchFilters;
        private object _pricingFactorsGroupObject;
        private bool _includeCatalogueName;
        /// <summary>
        /// Compared by reference with each record when choosing the initial row.
        /// </summary>
        private object _selectedRecord;
        private DataGridViewRow _initialRowToSelect;
        /// <summary>
        /// A set, so a record edited several times is reported once.
        /// </summary>
        private readonly HashSet<NonJalnetixPriceDataRecord> _editedRecords = new HashSet<NonJalnetixPriceDataRecord>();
        private DataGridViewRow _currentlySelectedRow;

        /// <summary>
        /// Represents the set of records which have been edited (and saved to their data sources) by the user in this control, since it was initialised.
        /// </summary>
        public NonJalnetixPriceDataRecord[] EditedDataRecords => _editedRecords.ToArray();

        /// <summary>
        /// Represents the method of communication between an instance of NonJalnetixCatalogueItemChooserControl and a consumer of the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public delegate void NonJalnetixCatalogueItemChooserControlChanged(object sender, NonJalnetixCatalogueItemChooserControlChangedEventArgs args);

        /// <summary>
        /// Occurs when anything noteworthy in this NonJalnetixCatalogueItemChooserControl has changed.
        /// </summary>
        [Description("Occurs when anything noteworthy in this NonJalnetixCatalogueItemChooserControl has changed.")]
        public event NonJalnetixCatalogueItemChooserControlChanged OnNonJalnetixCatalogueItemChooserControlChanged;

        public NonJalnetixCatalogueItemChooserControl()
        {
            InitializeComponent();

            // Localised headings are skipped in the designer, where StringLocaliser is not called.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                Catalogue.HeaderText = StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_CatalogueColumn_Heading");
                Code.HeaderText = StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_CodeColumn_Heading");
                Description.HeaderText = StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_DescriptionColumn_Heading");
                Price.HeaderText = StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_PriceColumn_Heading");

                ApplyButton.Text = StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_ApplyButton_Text");
            }

            // The initial row is selected on Load, after Init has filled the grid.
            Load += CatalogueItemsDataGridView_Load;

            // With editing disallowed by configuration, the editor panel is collapsed and only the
            // grid shows.
            if (!ArtiCADInterop.GetConfigBool("ArtiQuote", "AllowUserToEditDatabasePrices"))
                GridFromEditControlsSplitContainer.Panel2Collapsed = true;
        }

        /// <summary>
        /// Initialise the control so that it shows records in the specified catalogue.
        /// </summary>
        /// <param name="catalogue">The NonJalnetix catalogue to present records of in this control.</param>
        /// <param name="priceRecords"></param>
        /// <param name="rangeName"></param>
        /// <param name="pricingFactorsGroupObject">A pricing factors group (either a Variables.PriceModifierGroupStruct or Articad.Configuration.PricingFactorSet) in which to base price calculations.</param>
        /// <param name="includeCatalogueName">If true, the catalogue names will be visible in a column in this control. The user can then sort by catalogue.</param>
        /// <param name="initialSelection">Optional initial selection (NonJalnetixPriceDataRecord object)</param>
        public void Init(NonJalnetixPricingDataSource catalogue, NonJalnetixPriceDataRecord[] priceRecords, string rangeName, object pricingFactorsGroupObject, bool includeCatalogueName, object initialSelection = null)
        {
            // Init replaces every input and clears any search filter before rebuilding the grid.
            _catalogue = catalogue;
            _priceRecords = priceRecords;
            _rangeName = rangeName;
            _pricingFactorsGroupObject = pricingFactorsGroupObject;
            _includeCatalogueName = includeCatalogueName;
            _selectedRecord = initialSelection;
            _searchFilters = null;

            var catalogueColumn = CatalogueItemsDataGridView.Columns["Catalogue"];
            // The column is looked up by name, so a missing column is tolerated.
            if (catalogueColumn != null) catalogueColumn.Visible = _includeCatalogueName;

            RefreshGrid();
        }

        /// <summary>
        /// Update the pricing factors-for-range group with which the catalogue prices are to be evaluated.
        /// </summary>
        /// <param name="pricingFactorsGroupObject">A pricing factors group (either a Variables.PriceModifierGroupStruct or Articad.Configuration.PricingFactorSet) in which to base price calculations.</param>
        public void SetPricingFactorsGroup(object pricingFactorsGroupObject)
        {
            _pricingFactorsGroupObject = pricingFactorsGroupObject;
            // Passing true keeps the current selection by position and raises no selection event.
            RefreshGrid(true);
        }

        /// <summary>
        /// Update the private range for which the catalogue prices are to be evaluated.
        /// </summary>
        public void SetRange(string rangeName)
        {
            _rangeName = rangeName;
            RefreshGrid(true);
        }

        /// <summary>
        /// Sets the search filters determining which code or description, or both (depending on value of searchType) the user will be allowed to see.
        /// </summary>
        /// <param name="filterType"></param>
        /// <param name="filters"></param>
        public void SetSearchFilter(FilterType filterType, string filters)
        {
            _filterType = filterType;
            // An empty string, or doubled '+' as in "a++b", yields an empty term, and every string
            // contains an empty term. An empty filter therefore shows all records.
            _searchFilters = filters.Split('+');

            // A new filter can change which rows exist, so selection goes through the normal
            // handler. Consumers are notified.
            RefreshGrid();
        }

        /// <summary>
        /// Evaluates whether to exclude from the grid the given record, in accordance with the present search filters.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private bool SkipRecord(NonJalnetixPriceDataRecord record)
        {
            if (_searchFilters == null || _searchFilters.Length == 0)
                return false;

            switch (_filterType)
            {
                case FilterType.Code:
                    // Every '+'-separated term must occur in the code, case-insensitively; one
                    // missing term hides the record.
                    if (_searchFilters.Any(searchTerm => !record.Code.ToLower().Contains(searchTerm.ToLower())))
                        return true;
                    break;

                case FilterType.Description:
                    if (_searchFilters.Any(searchTerm => !GetRecordDescription(record).ToLower().Contains(searchTerm.ToLower())))
                        return true;
                    break;

                case FilterType.Both:
                    // A record is hidden only when some term is missing from the code and some
                    // term is also missing from the description. With filters "ab+cd", code "AB12"
                    // misses "cd" and description "xcd" misses "ab", so the record is hidden. A
                    // code of "ABCD" would keep it.
                    if (_searchFilters.Any(searchTerm => !record.Code.ToLower().Contains(searchTerm.ToLower())) &&
                        _searchFilters.Any(searchTerm => !GetRecordDescription(record).ToLower().Contains(searchTerm.ToLower())))
                        return true;
                    break;
            }

            return false;
        }

        /// <summary>
        /// Get the string to show the customer in this control, as the description, of the given NonJalnetix price record.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private string GetRecordDescription(NonJalnetixPriceDataRecord record)
        {
            // Filtering and the Description column both use this, so they always show and match
            // the same text.
            return record.Description1;
        }

        /// <summary>
        /// Clears the grid of all items and then re-populates the grid with the records, either filtered according to the search filters and price factors or not.
        /// </summary>
        private void RefreshGrid(bool reinstateSelectedRowsWithoutFiringSelectionChangedEvent = false)
        {
            // Row indices are captured before the rows are cleared. Reselection further down is by
            // position, not by record.
            var oldSelectionIndices = CatalogueItemsDataGridView.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                                                                               .ToArray();

            // The handler is detached while clearing so that emptying the grid does not prompt to
            // commit edits or notify consumers. It is reattached before the null check so that the
            // early return leaves it attached.
            CatalogueItemsDataGridView.SelectionChanged -= CatalogueItemsDataGridView_SelectionChanged;
            CatalogueItemsDataGridView.Rows.Clear();
            CatalogueItemsDataGridView.SelectionChanged += CatalogueItemsDataGridView_SelectionChanged;

            if (_priceRecords == null)
                return;

            CatalogueItemsDataGridView.SelectionChanged -= CatalogueItemsDataGridView_SelectionChanged;

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // The rows are added in one AddRange call after the loop.
            var rows = new List<DataGridViewRow>(); // to avoid command-by-command changes to the DataGridView, which slow and which might produce a noticeable flash to users.

            foreach (NonJalnetixPriceDataRecord record in _priceRecords)
            {
                if (SkipRecord(record))
                    continue;

                var row = new DataGridViewRow
                {
                    Tag = record
                };

                // An empty cell is still added when the catalogue name is excluded. This keeps the
                // four cells in step with the four columns.
                row.Cells.Add(_includeCatalogueName
                                  ? new DataGridViewTextBoxCell
                                  {
                                      Value = record.DataSource.ToString()
                                  }
                                  : new DataGridViewTextBoxCell
                                  {
                                      Value = ""
                                  });

                row.Cells.Add(new DataGridViewTextBoxCell
                {
                    Value = _catalogue.GetRecordCode(record, null)
                });

                row.Cells.Add(new DataGridViewTextBoxCell
                {
                    Value = GetRecordDescription(record)
                });

                // Price with no size and the current range. The pricing factors are then applied
                // to the same result object.
                BasicPricingCalculationResult result = record.GetPriceInCentsIncorporatingSizeAndRange(null, _rangeName);
                PricingCalculator.ApplyPricingFactors(result, _pricingFactorsGroupObject);
                // Records whose discounted retail is zero are left out of the grid, even though
                // their row has already been built.
                if(result.IndividualDiscountedRetail == 0)
                {
                    continue;
                }
                // The calculation works in cents. For example, 12345 becomes 123.45 and is
                // formatted as currency in the record's own format provider.
                string priceString = (result.Status == BasicPricingCalculationStatus.CalculationOk
                                          ? (result.IndividualDiscountedRetail / 100.0).ToString("C2", record.FormatProvider)
                                          : result.GetStatusReport(null, null));

                row.Cells.Add(new DataGridViewTextBoxCell
                {
                    Value = priceString
                });

                rows.Add(row);

                // The first row added becomes the initial row unless the row for _selectedRecord,
                // matched by reference, comes later. The field keeps its value across refreshes.
                if (record == _selectedRecord || _initialRowToSelect == null)
                    _initialRowToSelect = row;
            }

            CatalogueItemsDataGridView.Rows.AddRange(rows.ToArray());

            Cursor.Current = oldCursor;
            CatalogueItemsDataGridView.SelectionChanged += CatalogueItemsDataGridView_SelectionChanged;                        
            
            if (!reinstateSelectedRowsWithoutFiringSelectionChangedEvent)
            {
                // The handler is called directly, once, after all rows are in place. Consumers
                // then hear about the new list's selection, and any dirty edit is offered for
                // commit.
                CatalogueItemsDataGridView_SelectionChanged(this, EventArgs.Empty);
            }
            else
            {
                // The selection is restored with the handler detached, so a range or
                // pricing-factor change neither prompts nor raises a change event. Old indices at
                // or beyond the new row count are dropped.
                CatalogueItemsDataGridView.SelectionChanged -= CatalogueItemsDataGridView_SelectionChanged;

                foreach (int index in oldSelectionIndices.Where(index => index < CatalogueItemsDataGridView.Rows.Count))
                    CatalogueItemsDataGridView.Rows[index].Selected = true;

                if (CatalogueItemsDataGridView.SelectedRows.Count > 0)
                    CatalogueItemsDataGridView.FirstDisplayedScrollingRowIndex = CatalogueItemsDataGridView.SelectedRows[0].Index;

                CatalogueItemsDataGridView.SelectionChanged += CatalogueItemsDataGridView_SelectionChanged;
            }
        }

        /// <summary>
        /// Updates the record from the data presented in the record's control and shows the user error messages in the event that the data is invalid in some way.
        /// Returns true if the user did not see errors, or false if the user saw errors and might not have corrected them.
        /// </summary>
        /// <param name="originalRecord">The record to update with the data in the data controls in this control.</param>
        /// <returns>True if changes were applied for sure, or were not needed.</returns>
        private bool UpdateRecordAndDatabase(NonJalnetixPriceDataRecord originalRecord)
        {
            var errors = new List<string>();
            NonJalnetixPriceDataRecord changes = NonJalnetixPricingRecordControl.GetSettings(errors);

            // Any validation error leaves the record untouched and returns false. The editor keeps
            // the user's input.
            if (errors.Any())
            {
                using (var errorBox = new InfoBoxForm())
                {
                    errorBox.SetText(StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_Errors") + Environment.NewLine + string.Join(Environment.NewLine, errors), true);
                    errorBox.ShowDialog();
                }

                return false;
            }

            // The in-memory record is changed and recorded as edited before the save is attempted.
            originalRecord.CopyFieldsFrom(changes, true);
            _editedRecords.Add(originalRecord);

            NonJalnetixPricingDataSource dataSource = originalRecord.DataSource;
            Exception saveProblem = dataSource.Save();

            // A failed save only warns. The method still returns true, and the record stays in
            // EditedDataRecords.
            if (saveProblem != null)
            {
                MessageBox.Show(string.Format(StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_SaveFailure"), dataSource) + ". [" + saveProblem.Message + "]", StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_SaveFailure_Caption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return true;
        }

        /// <summary>
        /// Prompts the user whether to apply changes to the current record. If the user chooses Yes, the changes are committed to
        /// the original record and the prices in the list updated. If the user chooses no, the changes are cancelled.
        /// </summary>
        /// <returns>Returns the dialog result of the user's decision; Cancel if the record could not be updated - in this event changed values are retained.</returns>
        public DialogResult OptionallyCommitDirtyData()
        {
            var record = _currentlySelectedRow?.Tag as NonJalnetixPriceDataRecord;

            // No row has been selected yet, so there is nothing to commit.
            if (record == null)
            {
                ApplyButton.Enabled = false;
                return DialogResult.Yes; // vacuous truth, basically - there was no selection! Early in initialising this control.
            }

            // The Apply button doubles as the dirty flag. It is enabled by any editor change and
            // disabled after every apply, discard or fresh selection.
            if (!ApplyButton.Enabled || _currentlySelectedRow == null)
                return DialogResult.Yes; // nothing has been edited, so there is nothing to commit.

            switch (MessageBox.Show(StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_Question"), StringLocaliser.GetString("NonJalnetixCatalogueItemChooserControl_ApplyCatalogueItemEditChanges_Question_Caption"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
                case DialogResult.Cancel:
                    return DialogResult.Cancel;

                case DialogResult.Yes:
                    // A validation failure turns into Cancel, so the caller keeps the user on the
                    // current row with the edits intact.
                    if (!UpdateRecordAndDatabase(record))
                        return DialogResult.Cancel;

                    ApplyButton.Enabled = false;

                    // Cells are written by column name, and only when that column exists.
                    if (CatalogueItemsDataGridView.Columns.Contains("Code"))
                        _currentlySelectedRow.Cells["Code"].Value = record.Code;

                    if (CatalogueItemsDataGridView.Columns.Contains("Description"))
                        _currentlySelectedRow.Cells["Description"].Value = record.Description1;

                    if (!CatalogueItemsDataGridView.Columns.Contains("Price"))
                        return DialogResult.Yes; // no point doing any calculations we don't use!

                    BasicPricingCalculationResult result = record.GetPriceInCentsIncorporatingSizeAndRange(null, _rangeName);
                    PricingCalculator.ApplyPricingFactors(result, _pricingFactorsGroupObject);
                    string priceString = (result.Status == BasicPricingCalculationStatus.CalculationOk
                                              ? (result.IndividualDiscountedRetail / 100.0).ToString("C2", record.FormatProvider)
                                              : result.GetStatusReport(null, null));

                    _currentlySelectedRow.Cells["Price"].Value = priceString;
                    return DialogResult.Yes;

                case DialogResult.No:
                    ApplyButton.Enabled = false;
                    return DialogResult.No;
            }

            // Reached only if the message box returns something other than Yes, No or Cancel.
            throw new ArgumentOutOfRangeException();
        }
        
        #region Event handlers
        private void CatalogueItemsDataGridView_Load(object sender, EventArgs e)
        {
            // Index is -1 when the row is no longer in the grid, for example after a refresh
            // replaced the rows.
            if (_initialRowToSelect == null || _initialRowToSelect.Index == -1)
                return;

            _initialRowToSelect.Selected = true;
            // Scrolls the grid so the initial selection is the first visible row.
            CatalogueItemsDataGridView.FirstDisplayedScrollingRowIndex = CatalogueItemsDataGridView.SelectedRows[0].Index;
        }

        private void CatalogueItemsDataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (CatalogueItemsDataGridView.SelectedRows.Count == 0)
                return;

            // Begin transaction to raise the double-click-selection-changed event to consumers of this control.
            // Do not need to raise the selection-changed event as consumers presume that a double-click selection is also at the same time a
            // normal selection.
            NonJalnetixCatalogueItemChooserControlChangedEventArgs changeTransaction = BeginChangeTransaction();
            // Only the double-click flag is set. DidSelectionChange stays false unless
            // SetSelection is called in the same transaction.
            changeTransaction.SetDoubleClickSelection(CatalogueItemsDataGridView.SelectedRows[0].Tag);
            EndChangeTransaction();
        }

        private void CatalogueItemsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (CatalogueItemsDataGridView.SelectedRows.Count == 0)
                return;

            // On Cancel the edit is kept and the previous row is reselected. With MultiSelect off
            // this deselects the new row. The handler is detached meanwhile so this handler is not
            // re-entered.
            if (OptionallyCommitDirtyData() == DialogResult.Cancel)
            {
                CatalogueItemsDataGridView.SelectionChanged -= CatalogueItemsDataGridView_SelectionChanged;
                _currentlySelectedRow.Selected = true;
                CatalogueItemsDataGridView.SelectionChanged += CatalogueItemsDataGridView_SelectionChanged;
                return;
            }

            // _currentlySelectedRow is updated only after the commit question is settled. That way
            // OptionallyCommitDirtyData works on the row being left, not the one being entered.
            _currentlySelectedRow = CatalogueItemsDataGridView.SelectedRows[0];
            NonJalnetixCatalogueItemChooserControlChangedEventArgs changeTransaction = BeginChangeTransaction();
            changeTransaction.SetSelection(_currentlySelectedRow.Tag);
            EndChangeTransaction();

            // Setup the read-only-or-editable state of the catalog item editor
            var catalogItem = _currentlySelectedRow.Tag as NonJalnetixPriceDataRecord;
            // Only records from a customisable data source can be edited. A row without a record
            // leaves the editor read-only.
            NonJalnetixPricingRecordControl.Editable = catalogItem?.DataSource.IsCustomisable ?? false;

            // Setup the catalog item editor's contents
            NonJalnetixPricingRecordControl.Init(catalogItem, null, null);

            // As we have just composed the catalog item editor's contents, we don't want the apply button to be enabled; there wouldn't be
            // anything to apply.
            ApplyButton.Enabled = false;
        }

        private void CatalogueItemsDataGridView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            string columnName;
            switch (columnName = e.Column.Name)
            {
                case "Price":
                {
                    var record1 = CatalogueItemsDataGridView.Rows[e.RowIndex1].Tag as NonJalnetixPriceDataRecord;
                    var record2 = CatalogueItemsDataGridView.Rows[e.RowIndex2].Tag as NonJalnetixPriceDataRecord;
                    // A row whose Tag is not a record falls back to the current UI culture.
                    var culture1 = record1 != null ? record1.FormatProvider : CultureInfo.CurrentUICulture;
                    var culture2 = record2 != null ? record2.FormatProvider : CultureInfo.CurrentUICulture;

                    // The displayed currency text is parsed back with the same culture it was
                    // formatted in. For example, "$12.50" gives 12.5. If either cell does not
                    // parse, such as a status report, Handled stays false and the grid's default
                    // comparison applies.
                    if (float.TryParse(e.CellValue1.ToString(), NumberStyles.Currency, culture1, out float val1) &&
                        float.TryParse(e.CellValue2.ToString(), NumberStyles.Currency, culture2, out float val2))
                    {
                        e.SortResult = Comparer<float>.Default.Compare(val1, val2);
                        e.Handled = true;
                    }

                    break;
                }
            }
        }

        private void NonJalnetixPricingRecordControl_OnNonJalnetixPricingRecordControlChanged(object sender, NonJalnetixPricingRecordControl.NonJalnetixPricingRecordControlChangedEventArgs args)
        {
            // Any editor change counts as dirty.
            ApplyButton.Enabled = true; // the thing this event indicates to us, that some input was changed.
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            var record = _currentlySelectedRow?.Tag as NonJalnetixPriceDataRecord;

            if (record != null)
                UpdateRecordAndDatabase(record);

            // Disabled even when validation failed, so the dirty state is cleared either way.
            ApplyButton.Enabled = false;
        }
        #endregion

        /// <summary>
        /// The flags are only ever set, never cleared, within one transaction. Consumers should
        /// test both flags rather than assume one kind of change per event.
        /// </summary>
        public class NonJalnetixCatalogueItemChooserControlChangedEventArgs : EventArgs
        {
            public int PendingTransactions;
            private bool _selectionChanged;
            private bool _selectionDoubleClicked;

            public bool DidSelectionChange() => _selectionChanged;
            public bool WasSelectionDoubleClicked() => _selectionDoubleClicked;
            public object Selection { get; private set; }

            public void SetSelection(object selection)
            {
                Selection = selection;
                _selectionChanged = true;
            }

            public void SetDoubleClickSelection(object selection)
            {
                Selection = selection;
                _selectionDoubleClicked = true;
            }
        }
        
        /// <summary>
        /// Gets a changed event object for use by transactions, such as making many selections at once (all actions to occur simultaneously), while raising only one changed event.
        /// </summary>
        /// <returns></returns>
        private NonJalnetixCatalogueItemChooserControlChangedEventArgs BeginChangeTransaction()
        {
            // Nested Begin calls share one args object, so several changes reach consumers as a
            // single event.
            if (_pendingChangeEventArgs == null)
                _pendingChangeEventArgs = new NonJalnetixCatalogueItemChooserControlChangedEventArgs();

            _pendingChangeEventArgs.PendingTransactions++;

            return _pendingChangeEventArgs;
        }

        /// <summary>
        /// Indicates that the user's action is complete and that - if appropriate - the controls using this component should now abridge their changes.
        /// </summary>
        private void EndChangeTransaction()
        {
            // Every End must match an earlier Begin.
            if (_pendingChangeEventArgs == null || _pendingChangeEventArgs.PendingTransactions <= 0)
                throw new InvalidOperationException("NonJalnetixCatalogueItemChooserControl.EndChangeTransaction() was called, but there is no transaction pending.");

            _pendingChangeEventArgs.PendingTransactions--;

            if (_pendingChangeEventArgs.PendingTransactions != 0) // they did something big, that required many chunks of code, and we're only now at the end of that in which case we can raise the event
                return;

            // The event fires only when the outermost transaction ends. The args are then dropped
            // so the next transaction starts with fresh flags.
            OnNonJalnetixCatalogueItemChooserControlChanged?.Invoke(this, _pendingChangeEventArgs);
            _pendingChangeEventArgs = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.CatalogueItemsDataGridView = new System.Windows.Forms.DataGridView();
            this.Catalogue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Price = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridFromEditControlsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.NonJalnetixPricingRecordControl = new CatalogueBasedPricing.UserInterface.CustomControls.NonJalnetixPricingRecordControl();
            ((System.ComponentModel.ISupportInitialize)(this.CatalogueItemsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridFromEditControlsSplitContainer)).BeginInit();
            this.GridFromEditControlsSplitContainer.Panel1.SuspendLayout();
            this.GridFromEditControlsSplitContainer.Panel2.SuspendLayout();
            this.GridFromEditControlsSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // CatalogueItemsDataGridView
            // 
            this.CatalogueItemsDataGridView.AllowUserToAddRows = false;
            this.CatalogueItemsDataGridView.AllowUserToDeleteRows = false;
            this.CatalogueItemsDataGridView.AllowUserToResizeRows = false;
            this.CatalogueItemsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.CatalogueItemsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CatalogueItemsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.CatalogueItemsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CatalogueItemsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Catalogue,
            this.Code,
            this.Description,
            this.Price});
            this.CatalogueItemsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CatalogueItemsDataGridView.Location = new System.Drawing.Point(0, 0);
            this.CatalogueItemsDataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.CatalogueItemsDataGridView.MultiSelect = false;
            this.CatalogueItemsDataGridView.Name = "CatalogueItemsDataGridView";
            this.CatalogueItemsDataGridView.ReadOnly = true;
            this.CatalogueItemsDataGridView.RowHeadersVisible = false;
            this.CatalogueItemsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.CatalogueItemsDataGridView.Size = new System.Drawing.Size(977, 594);
            this.CatalogueItemsDataGridView.TabIndex = 5;
            this.CatalogueItemsDataGridView.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CatalogueItemsDataGridView_CellContentDoubleClick);
            this.CatalogueItemsDataGridView.SelectionChanged += new System.EventHandler(this.CatalogueItemsDataGridView_SelectionChanged);
            this.CatalogueItemsDataGridView.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.CatalogueItemsDataGridView_SortCompare);
            // 
            // Catalogue
            // 
            this.Catalogue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Catalogue.DefaultCellStyle = dataGridViewCellStyle2;
            this.Catalogue.FillWeight = 20F;
            this.Catalogue.HeaderText = "Catalogue";
            this.Catalogue.MinimumWidth = 2;
            this.Catalogue.Name = "Catalogue";
            this.Catalogue.ReadOnly = true;
            // 
            // Code
            // 
            this.Code.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Code.DefaultCellStyle = dataGridViewCellStyle3;
            this.Code.FillWeight = 15F;
            this.Code.HeaderText = "Code";
            this.Code.MinimumWidth = 10;
            this.Code.Name = "Code";
            this.Code.ReadOnly = true;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Description.DefaultCellStyle = dataGridViewCellStyle4;
            this.Description.FillWeight = 70F;
            this.Description.HeaderText = "Description";
            this.Description.MinimumWidth = 20;
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            // 
            // Price
            // 
            this.Price.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Price.DefaultCellStyle = dataGridViewCellStyle5;
            this.Price.FillWeight = 15F;
            this.Price.HeaderText = "Price";
            this.Price.Name = "Price";
            this.Price.ReadOnly = true;
            // 
            // GridFromEditControlsSplitContainer
            // 
            this.GridFromEditControlsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridFromEditControlsSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.GridFromEditControlsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.GridFromEditControlsSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.GridFromEditControlsSplitContainer.Name = "GridFromEditControlsSplitContainer";
            // 
            // GridFromEditControlsSplitContainer.Panel1
            // 
            this.GridFromEditControlsSplitContainer.Panel1.Controls.Add(this.CatalogueItemsDataGridView);
            // 
            // GridFromEditControlsSplitContainer.Panel2
            // 
            this.GridFromEditControlsSplitContainer.Panel2.Controls.Add(this.ApplyButton);
            this.GridFromEditControlsSplitContainer.Panel2.Controls.Add(this.NonJalnetixPricingRecordControl);
            this.GridFromEditControlsSplitContainer.Size = new System.Drawing.Size(1357, 594);
            this.GridFromEditControlsSplitContainer.SplitterDistance = 977;
            this.GridFromEditControlsSplitContainer.SplitterWidth = 5;
            this.GridFromEditControlsSplitContainer.TabIndex = 23;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Enabled = false;
            this.ApplyButton.Location = new System.Drawing.Point(400, 315);
            this.ApplyButton.Margin = new System.Windows.Forms.Padding(4, 4, 0, 4);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(100, 28);
            this.ApplyButton.TabIndex = 23;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // NonJalnetixPricingRecordControl
            // 
            this.NonJalnetixPricingRecordControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NonJalnetixPricingRecordControl.Editable = false;
            this.NonJalnetixPricingRecordControl.Location = new System.Drawing.Point(0, 0);
            this.NonJalnetixPricingRecordControl.Margin = new System.Windows.Forms.Padding(0);
            this.NonJalnetixPricingRecordControl.Name = "NonJalnetixPricingRecordControl";
            this.NonJalnetixPricingRecordControl.Size = new System.Drawing.Size(374, 316);
            this.NonJalnetixPricingRecordControl.TabIndex = 6;
            this.NonJalnetixPricingRecordControl.OnNonJalnetixPricingRecordControlChanged += new CatalogueBasedPricing.UserInterface.CustomControls.NonJalnetixPricingRecordControl.NonJalnetixPricingRecordControlChanged(this.NonJalnetixPricingRecordControl_OnNonJalnetixPricingRecordControlChanged);
            // 
            // NonJalnetixCatalogueItemChooserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GridFromEditControlsSplitContainer);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "NonJalnetixCatalogueItemChooserControl";
            this.Size = new System.Drawing.Size(1357, 594);
            ((System.ComponentModel.ISupportInitialize)(this.CatalogueItemsDataGridView)).EndInit();
            this.GridFromEditControlsSplitContainer.Panel1.ResumeLayout(false);
            this.GridFromEditControlsSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridFromEditControlsSplitContainer)).EndInit();
            this.GridFromEditControlsSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DataGridView CatalogueItemsDataGridView;
        private NonJalnetixPricingRecordControl NonJalnetixPricingRecordControl;
        private SplitContainer GridFromEditControlsSplitContainer;
        private Button ApplyButton;
        private DataGridViewTextBoxColumn Catalogue;
        private DataGridViewTextBoxColumn Code;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn Price;
        private IContainer components = null;
        private NonJalnetixCatalogueItemChooserControlChangedEventArgs _pendingChangeEventArgs;
    }
}
