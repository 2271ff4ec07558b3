/*
 * Shows project database records in a grid with a filter panel above it and a selection status
 * label below it. The full record set lives in _dataRecords, and the filter control narrows it.
 * RefreshGrid then rebuilds one row per remaining record, storing the record in the row's Tag, so
 * lookups, updates, insertions and selections all map rows back to records by reference.
 * GridColumnManager builds the columns and cell text, and InitColumns must run before any data is
 * shown. Bulk changes detach the SelectionChanged handler and then raise it once by hand.
 * UpdateRecords computes new cell values on worker threads and writes them on the UI thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using WelsaRix.ProjectData;
using WelsaRix.UserInterface.ControlHelpers;
using GeneralUserInterfaceComponents;

namespace WelsaRix.UserInterface.Controls
{
    internal class GridControl : UserControl
    {
        public delegate void ItemSelectionChange(object sender, ItemSelectionChangeEventArgs args);

        public class ItemSelectionChangeEventArgs : EventArgs
        {
            /// <summary>
            /// Filled from the selected rows sorted by row index, top to bottom; rows whose Tag is
            /// not a record are left out.
            /// </summary>
            public ProjectDatabaseRecord[] SelectedRecords;
        }

        public delegate void ItemDoubleClick(object sender, ItemDoubleClickEventArgs args);

        public class ItemDoubleClickEventArgs : EventArgs
        {
            public ProjectDatabaseRecord SelectedRecord;
        }

        /// <summary>
        /// Passes straight through to the grid's MultiSelect setting.
        /// </summary>
        public bool MultiSelectRecords { get=> TelmerixDataGridView.MultiSelect; set => TelmerixDataGridView.MultiSelect = value;}
        public event ItemSelectionChange OnItemselectionChange;
        public event ItemDoubleClick OnItemDoubleClick;

        /// <summary>
        /// The unfiltered record set. Its length is compared with the grid's row count to decide
        /// whether the status label reports filtering.
        /// </summary>
        private ProjectDatabaseRecord[] _dataRecords;

        private ToolStripItem[] _contextMenuItems;
        /// <summary>
        /// Called whenever a context menu opened by this grid is closed.
        /// </summary>
        private Action<object, EventArgs> _resetMainFormEditMenuFn;

        private DataGridView TelmerixDataGridView;
        private Label NumRowsSelectedLabel;
        private SplitContainer FiltersFromDataSplitContainer;
        private FilterControl _filter;
        private TableLayoutPanel TableLayoutPanel;

        /// <summary>
        /// Initialised in the constructor and shared with callers through GetGridColumnManager.
        /// </summary>
        private readonly GridColumnManager _gridColumnManager = new GridColumnManager();

        public GridControl()
        {
            InitializeComponent();
            _gridColumnManager.Init();
        }

        /// <summary>
        /// Until this is called, right-clicking a row does nothing. The same item instances are
        /// added to every context menu strip created later.
        /// </summary>
        public void SetContextMenuItems(ToolStripItem[] menuItems, Action<object, EventArgs> resetMainFormEditMenuFn)
        {
            _contextMenuItems = menuItems;
            _resetMainFormEditMenuFn = resetMainFormEditMenuFn;
        }

        /// <summary>
        /// Must precede any data display, because RefreshGrid returns without adding rows while the
        /// grid has no columns.
        /// </summary>
        public void InitColumns()
        {
            _gridColumnManager.SetupColumns(TelmerixDataGridView);
        }

        /// <summary>
        /// With reDraw false, only the stored set changes. The grid keeps its old rows until a
        /// later redraw, such as a filter change.
        /// </summary>
        public void InitData(ProjectDatabaseRecord[] dataRecords, bool reSort = false, bool reDraw = true)
        {
            _dataRecords = dataRecords;
            if (reDraw) DisplayFilteredRecords(_filter, reSort);
        }

        public GridColumnManager GetGridColumnManager()
        {
            return _gridColumnManager;
        }

        public ProjectDatabaseRecord[] GetSelectedRecords()
        {
            // Order follows the SelectedRows collection and is not sorted by index, unlike the
            // records sent with OnItemselectionChange.
            var records = TelmerixDataGridView.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Tag);
            return records.OfType<ProjectDatabaseRecord>().ToArray();
        }

        /// <summary>
        /// The handler is detached so that setting each row does not raise a separate event.
        /// Listeners are then notified once, and the view scrolls to the row at the end of
        /// SelectedRows.
        /// </summary>
        public void SetSelectedRecords(ProjectDatabaseRecord[] recordsToBeSelected, bool scrollIntoView = true)
        {
            TelmerixDataGridView.SelectionChanged -= TelmerixDataGridView_SelectionChanged;
            foreach (DataGridViewRow r in TelmerixDataGridView.Rows) r.Selected = recordsToBeSelected.Contains(r.Tag);
            TelmerixDataGridView.SelectionChanged += TelmerixDataGridView_SelectionChanged;
            TelmerixDataGridView_SelectionChanged(this, EventArgs.Empty);
            if (scrollIntoView && recordsToBeSelected.Any() && TelmerixDataGridView.SelectedRows.Count > 0)
                TelmerixDataGridView.FirstDisplayedScrollingRowIndex = TelmerixDataGridView.SelectedRows[TelmerixDataGridView.SelectedRows.Count - 1].Index;
        }

        /// <summary>
        /// The snapshot receives callbacks to suspend and resume the selection handler and to raise
        /// one selection event after it restores state.
        /// </summary>
        public GridSelectionAndScrollPosition GetGridSelectionAndScrollPosition()
        {
            return new GridSelectionAndScrollPosition(GetSelectedRecords(),
                                                      TelmerixDataGridView, 
                                                      SuspendDataGridViewSelectionChangedEvent, 
                                                      () => TelmerixDataGridView_SelectionChanged(this, EventArgs.Empty));
        }

        void SuspendDataGridViewSelectionChangedEvent(bool suspend)
        {
            if (suspend) TelmerixDataGridView.SelectionChanged -= TelmerixDataGridView_SelectionChanged;
            else TelmerixDataGridView.SelectionChanged += TelmerixDataGridView_SelectionChanged;
        }

        /// <summary>
        /// Uses the current display order, so the answer depends on sorting. A record in row 0
        /// gives index -1 and returns null, as does a record with no row. SingleOrDefault throws if
        /// two rows carry the same record.
        /// </summary>
        public ProjectDatabaseRecord GetRecordPredecessor(ProjectDatabaseRecord record)
        {
            var foundRow = TelmerixDataGridView.Rows.Cast<DataGridViewRow>().SingleOrDefault(row => row.Tag == record);
            if (foundRow == null) return null;
            var predecessorRowIndex = foundRow.Index - 1;
            // return null if there is no predecessor
            if (predecessorRowIndex < 0) return null;
            return TelmerixDataGridView.Rows[predecessorRowIndex].Tag as ProjectDatabaseRecord;
        }

        /// <summary>
        /// Runs in parallel from UpdateRecords. It only collects text per cell into the concurrent
        /// dictionary; no cell is changed until AssignNewCellValues.
        /// </summary>
        void AggregateNewValuesForCells(ProjectDatabaseRecord record, ConcurrentDictionary<DataGridViewCell, string> newValues)
        {
            var row = TelmerixDataGridView.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag == record);
            if (row == null) return;
            _gridColumnManager.AggregateNewValuesForCells(row, record, newValues);
        }

        /// <summary>
        /// All writes happen in one marshalled call on the UI thread, after collection has
        /// finished.
        /// </summary>
        void AssignNewCellValues(ConcurrentDictionary<DataGridViewCell, string> newValues)
        {
            ThreadSafe(() =>
            {
                foreach (var kv in newValues)
                {
                    var cell = kv.Key;
                    var value = kv.Value;
                    cell.Value = value;
                }
            });
        }

        /// <summary>
        /// A predecessor that is null or not shown gives index -1, so the row is inserted at the
        /// top. For example, a predecessor in row 4 puts the new row at 5. Neither _dataRecords nor
        /// the filter is consulted.
        /// </summary>
        public void AddRecord(ProjectDatabaseRecord newRecord, ProjectDatabaseRecord predecessor)
        {
            var foundRow = TelmerixDataGridView.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag == predecessor);
            var foundRowIndex = foundRow?.Index ?? -1;

            var newRow = new DataGridViewRow();
            AddDataToRow(newRecord, newRow);
            TelmerixDataGridView.Rows.Insert(foundRowIndex + 1, newRow);
        }

        /// <summary>
        /// Selection listeners are notified again only when this record's row is selected, so they
        /// see the new values.
        /// </summary>
        public void UpdateRecord(ProjectDatabaseRecord record)
        {
            var foundRow = TelmerixDataGridView.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag == record);
            if (foundRow == null) return;
                
            var newValues = new ConcurrentDictionary<DataGridViewCell, string>();
            
            _gridColumnManager.AggregateNewValuesForCells(foundRow, record, newValues);
            AssignNewCellValues(newValues);

            var isRowSelected = TelmerixDataGridView.SelectedRows.Cast<DataGridViewRow>().Any(r => r.Tag == record);
            if (isRowSelected) TelmerixDataGridView_SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns at once; the work runs on a pool task while the top-level window is disabled.
        /// Exceptions are only traced, and the finally block re-enables the window and ends the
        /// wait cursor either way.
        /// </summary>
        public void UpdateRecords(ProjectDatabaseRecord[] records, bool select = false)
        {
            // If there are many records, the user interface will freeze for a while, but this can't be helped.
            Task.Run(() =>
            {
                ApplicationWait.Cursor.Begin();
                try
                {
                ThreadSafe(()=>{if(this.TopLevelControl != null)this.TopLevelControl.Enabled=false;});
                
                var newValues = new ConcurrentDictionary<DataGridViewCell, string>();
                
                // Each record finds its row by a linear scan over all rows.
                Parallel.ForEach(records, record => { AggregateNewValuesForCells(record, newValues); }); 
                AssignNewCellValues(newValues);
                
                ThreadSafe(() =>
                {
                    // Selects exactly the rows of the updated records. It scrolls only when none
                    // of them is already on screen, so a visible selection does not jump.
                    if (select)
                    {
                        // Prepare to scroll to the record with the lowest index
                        TelmerixDataGridView.SelectionChanged -= TelmerixDataGridView_SelectionChanged;
                        TelmerixDataGridView.ClearSelection();
                        var alreadyVisible = false;
                        var foundRecordIndexes = new List<int>();
                        foreach (var dataGridViewRow in TelmerixDataGridView.Rows.Cast<DataGridViewRow>().Where(r => records.Contains(r.Tag)))
                        {
                            dataGridViewRow.Selected = true;
                            var recordIndex = dataGridViewRow.Index;
                            
                            // For example, with the first displayed row at 10 and 20 rows shown,
                            // indices 10 to 29 count as visible.
                            if (recordIndex >= TelmerixDataGridView.FirstDisplayedScrollingRowIndex 
                                && recordIndex < TelmerixDataGridView.FirstDisplayedScrollingRowIndex + TelmerixDataGridView.DisplayedRowCount(false)) alreadyVisible = true;

                            foundRecordIndexes.Add(recordIndex);
                        }

                        if (!alreadyVisible && foundRecordIndexes.Count > 0)
                        {
                            // After sorting, the first entry is the topmost selected row, so that
                            // row is brought into view.
                            foundRecordIndexes.Sort();
                            TelmerixDataGridView.FirstDisplayedScrollingRowIndex = foundRecordIndexes.FirstOrDefault();
                        }
                        
                        TelmerixDataGridView.SelectionChanged += TelmerixDataGridView_SelectionChanged;
                    }
                    
                    // Listeners are notified once, and only if an updated record ends up selected.
                    var isRowSelected = TelmerixDataGridView.SelectedRows.Cast<DataGridViewRow>().Any(r => records.Contains(r.Tag));
                    if (isRowSelected) TelmerixDataGridView_SelectionChanged(this, EventArgs.Empty);
                    if(this.TopLevelControl != null)this.TopLevelControl.Enabled=true;
                });

                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());
                }
                finally
                {
                    ApplicationWait.Cursor.End();
                    ThreadSafe(()=>{if(this.TopLevelControl != null)this.TopLevelControl.Enabled=true;});
                }
            });
        }


        /// <summary>
        /// Rows are built before the handler is detached. Clearing and re-adding rows would
        /// otherwise raise a selection event for each change, so one event is raised afterwards
        /// instead. Sorting is reapplied only on request and only when a column is already sorted,
        /// keeping its direction; DataGridView_SortCompare decides the order.
        /// </summary>
        private void RefreshGrid(ProjectDatabaseRecord[] filteredRecords, bool reSort)
        {
            if (TelmerixDataGridView.ColumnCount == 0) return;
            var dataGridViewRows = new List<DataGridViewRow>(filteredRecords.Length);
            foreach (var record in filteredRecords)
            {
                var row = new DataGridViewRow();
                AddDataToRow(record, row);
                dataGridViewRows.Add(row);
            }
            
            TelmerixDataGridView.SelectionChanged -= TelmerixDataGridView_SelectionChanged;
            TelmerixDataGridView.Rows.Clear();
            TelmerixDataGridView.Rows.AddRange(dataGridViewRows.ToArray());
            TelmerixDataGridView.SelectionChanged += TelmerixDataGridView_SelectionChanged;
            
            TelmerixDataGridView_SelectionChanged(this, EventArgs.Empty);
            
            if (reSort)
            {
                // Re-sort the grid
                if (TelmerixDataGridView.SortOrder != SortOrder.None && TelmerixDataGridView.SortedColumn != null)
                {
                    var direction = ListSortDirection.Ascending;
                    if (TelmerixDataGridView.SortOrder == SortOrder.Descending) direction = ListSortDirection.Descending;
                    TelmerixDataGridView.Sort(TelmerixDataGridView.SortedColumn, direction);
                }
            }

            UpdateStatusText();
        }

        /// <summary>
        /// The Tag links the row to its record; every lookup by record depends on it.
        /// </summary>
        void AddDataToRow(ProjectDatabaseRecord dataRecord, DataGridViewRow row)
        {
            row.Tag = dataRecord;
            _gridColumnManager.BuildRow(row, dataRecord);
        }

        private readonly IContainer components = null;

        /// <summary>
        /// Applies the filter control's current filters to the full set on demand. The result
        /// ignores grid sorting and rows inserted by AddRecord.
        /// </summary>
        public ProjectDatabaseRecord[] GetFilteredRecords()
        {
            return _filter.FilterRecords(_dataRecords);
        }

        public void ExportFiltersToXml(XmlWriter xmlWriter)
        {
            _filter.ExportFiltersToXml(xmlWriter);
        }

        public void BuildFiltersFromXml(XmlNode xmlNode)
        {
            _filter.BuildFiltersFromXml(xmlNode);
        }


        /// <summary>
        /// The status label is refreshed even when no one listens. Rows are sorted by index so
        /// listeners get top-to-bottom order whatever order the user selected them in.
        /// </summary>
        private void TelmerixDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatusText();
            if(OnItemselectionChange == null) return;
            var rows = TelmerixDataGridView.SelectedRows.Cast<DataGridViewRow>().ToList();
            rows.Sort((a,b) => Comparer<int>.Default.Compare(a.Index,b.Index));
            OnItemselectionChange?.Invoke(this, new ItemSelectionChangeEventArgs()
            {
                SelectedRecords = rows.Select(r => r.Tag)
                                      .OfType<ProjectDatabaseRecord>()
                                      .ToArray()
            });
        }

        /// <summary>
        /// For example, with 120 records, 30 shown and 5 selected, the label reads "[FILTERED down
        /// from 120] Number of items selected: 5 / 30" in dark red.
        /// </summary>
        private void UpdateStatusText()
        {
            bool filtered = TelmerixDataGridView.Rows.Count < _dataRecords.Length;
            NumRowsSelectedLabel.ForeColor = filtered ? System.Drawing.Color.DarkRed : System.Drawing.SystemColors.ControlText;
            NumRowsSelectedLabel.Text = (filtered ? "[FILTERED down from " + _dataRecords.Length + "] " : "(No items filtered) ") + 
                                        "Number of items selected: " + TelmerixDataGridView.SelectedRows.Count + " / " + TelmerixDataGridView.Rows.Count;
        }

        /// <summary>
        /// Replaces the grid's default comparison. Equal strings compare as 0, and an empty value
        /// sorts before any non-empty one. If both values parse as integers they compare
        /// numerically, so "9" sorts before "10"; otherwise the comparison is invariant-culture and
        /// case-insensitive, where "10" would come first.
        /// </summary>
        private void DataGridView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.Handled = true;
            var val1 = e.CellValue1.ToString();
            var val2 = e.CellValue2.ToString();

            if (val1 == val2)
            {
                e.SortResult = 0;
            }
            else if (val1 == "")
            {
                e.SortResult = -1;
            }
            else if (val2 == "")
            {
                e.SortResult = 1;
            }
            else
            {
                if (int.TryParse(val1, out var num1) && int.TryParse(val2, out var num2))
                    e.SortResult = num1 - num2;
                else
                    e.SortResult = string.Compare(val1, val2, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Ignored until data has been given. Selection and scroll position are captured before the
        /// rows are rebuilt and re-sorted, then restored.
        /// </summary>
        private void Filter_OnFilterChange(object sender)
        {
            if (_dataRecords == null) return;
            if(!(sender is FilterControl filter)) return;

            var gridSelectionAndScrollPosition = GetGridSelectionAndScrollPosition();
            DisplayFilteredRecords(filter, true);
            gridSelectionAndScrollPosition.Restore();
        }

        /// <summary>
        /// The wait cursor covers both filtering and rebuilding the grid.
        /// </summary>
        void DisplayFilteredRecords(FilterControl filter, bool reSort)
        {
            ApplicationWait.Cursor.Begin();

            var filteredRecords = filter.FilterRecords(_dataRecords);
            RefreshGrid(filteredRecords, reSort);

            ApplicationWait.Cursor.End();
        }

        /// <summary>
        /// A header click reports a row index of -1. A row whose Tag is not a record yields a null
        /// SelectedRecord.
        /// </summary>
        private void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignore if a column header or row header is double-clicked
            if (e.RowIndex < 0) return;

            var gridRow = TelmerixDataGridView.Rows[e.RowIndex];
            var record = gridRow.Tag as ProjectDatabaseRecord;
            OnItemDoubleClick?.Invoke(sender, new ItemDoubleClickEventArgs(){SelectedRecord = record});
        }

        /// <summary>
        /// A right-click on an already selected row keeps the whole selection, so menu actions
        /// apply to all selected rows. Otherwise the selection is replaced by the clicked row. A
        /// new menu strip is built on each click.
        /// </summary>
        private void TelmerixDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;

            if (e.RowIndex == -1) return;

            if (_contextMenuItems == null) return;
            
            if (!TelmerixDataGridView.Rows[e.RowIndex].Selected)
                TelmerixDataGridView.ClearSelection();
            TelmerixDataGridView.Rows[e.RowIndex].Selected = true;
            
            var cms = new ContextMenuStrip();
            cms.Items.AddRange(_contextMenuItems);
            cms.Closed += ContextMenuClosed;
            cms.Show(Cursor.Position);
        }
        
        /// <summary>
        /// Lets the owner restore its edit menu once the context menu is gone.
        /// </summary>
        void ContextMenuClosed(object sender, EventArgs e)
        {
            _resetMainFormEditMenuFn?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Invoke blocks until the action has run on the UI thread. UpdateRecords relies on this,
        /// so its steps run in order and the finally block runs last.
        /// </summary>
        void ThreadSafe(Action action)
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(action));
            else
                action();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a one-column table: a split container with the filter above the grid, then a
        /// row for the status label. It also wires the grid and filter handlers, including the
        /// SelectionChanged handler that other methods detach and reattach.
        /// </summary>
        private void InitializeComponent()
        {
            TelmerixDataGridView = new DataGridView();
            NumRowsSelectedLabel = new Label();
            FiltersFromDataSplitContainer = new SplitContainer();
            TableLayoutPanel = new TableLayoutPanel();
            _filter = new FilterControl();
            ((ISupportInitialize)TelmerixDataGridView).BeginInit();
            ((ISupportInitialize)FiltersFromDataSplitContainer).BeginInit();
            FiltersFromDataSplitContainer.Panel1.SuspendLayout();
            FiltersFromDataSplitContainer.Panel2.SuspendLayout();
            FiltersFromDataSplitContainer.SuspendLayout();
            TableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // TelmerixDataGridView
            // 
            TelmerixDataGridView.AllowUserToAddRows = false;
            TelmerixDataGridView.AllowUserToDeleteRows = false;
            TelmerixDataGridView.AllowUserToOrderColumns = true;
            TelmerixDataGridView.AllowUserToResizeRows = false;
            TelmerixDataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            TelmerixDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            TelmerixDataGridView.Dock = DockStyle.Fill;
            TelmerixDataGridView.Location = new System.Drawing.Point(0, 0);
            TelmerixDataGridView.Margin = new Padding(0);
            TelmerixDataGridView.Name = "TelmerixDataGridView";
            TelmerixDataGridView.RowHeadersVisible = false;
            TelmerixDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            TelmerixDataGridView.ShowCellErrors = false;
            TelmerixDataGridView.ShowRowErrors = false;
            TelmerixDataGridView.Size = new System.Drawing.Size(1136, 339);
            TelmerixDataGridView.TabIndex = 0;
            TelmerixDataGridView.CellDoubleClick += DataGridView_CellDoubleClick;
            TelmerixDataGridView.CellMouseDown += TelmerixDataGridView_CellMouseDown;
            TelmerixDataGridView.SelectionChanged += TelmerixDataGridView_SelectionChanged;
            TelmerixDataGridView.SortCompare += DataGridView_SortCompare;
            // 
            // NumRowsSelectedLabel
            // 
            NumRowsSelectedLabel.AutoEllipsis = true;
            NumRowsSelectedLabel.AutoSize = true;
            NumRowsSelectedLabel.Dock = DockStyle.Fill;
            NumRowsSelectedLabel.Location = new System.Drawing.Point(0, 479);
            NumRowsSelectedLabel.Margin = new Padding(0, 4, 0, 0);
            NumRowsSelectedLabel.Name = "NumRowsSelectedLabel";
            NumRowsSelectedLabel.Size = new System.Drawing.Size(1136, 17);
            NumRowsSelectedLabel.TabIndex = 3;
            NumRowsSelectedLabel.Text = "Number of items selected: 0";
            NumRowsSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FiltersFromDataSplitContainer
            // 
            FiltersFromDataSplitContainer.Dock = DockStyle.Fill;
            FiltersFromDataSplitContainer.Location = new System.Drawing.Point(0, 0);
            FiltersFromDataSplitContainer.Margin = new Padding(0);
            FiltersFromDataSplitContainer.Name = "FiltersFromDataSplitContainer";
            FiltersFromDataSplitContainer.Orientation = Orientation.Horizontal;
            FiltersFromDataSplitContainer.Panel1.Controls.Add(_filter);
            FiltersFromDataSplitContainer.Panel2.Controls.Add(TelmerixDataGridView);
            FiltersFromDataSplitContainer.Size = new System.Drawing.Size(1136, 475);
            FiltersFromDataSplitContainer.SplitterDistance = 131;
            FiltersFromDataSplitContainer.SplitterWidth = 5;
            FiltersFromDataSplitContainer.TabIndex = 4;
            // 
            // TableLayoutPanel
            // 
            TableLayoutPanel.ColumnCount = 1;
            TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            TableLayoutPanel.Controls.Add(NumRowsSelectedLabel, 0, 1);
            TableLayoutPanel.Controls.Add(FiltersFromDataSplitContainer, 0, 0);
            TableLayoutPanel.Dock = DockStyle.Fill;
            TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            TableLayoutPanel.Margin = new Padding(0);
            TableLayoutPanel.Name = "TableLayoutPanel";
            TableLayoutPanel.RowCount = 2;
            TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            TableLayoutPanel.RowStyles.Add(new RowStyle());
            TableLayoutPanel.Size = new System.Drawing.Size(1136, 496);
            TableLayoutPanel.TabIndex = 5;
            // 
            // _filter
            // 
            _filter.Dock = DockStyle.Fill;
            _filter.Location = new System.Drawing.Point(0, 0);
            _filter.Margin = new Padding(0);
            _filter.Name = "_filter";
            _filter.Size = new System.Drawing.Size(1136, 131);
            _filter.TabIndex = 0;
            _filter.OnFilterChange += Filter_OnFilterChange;
            // 
            // GridControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(TableLayoutPanel);
            Margin = new Padding(0);
            Name = "GridControl";
            Size = new System.Drawing.Size(1136, 496);
            ((ISupportInitialize)TelmerixDataGridView).EndInit();
            FiltersFromDataSplitContainer.Panel1.ResumeLayout(false);
            FiltersFromDataSplitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)FiltersFromDataSplitContainer).EndInit();
            FiltersFromDataSplitContainer.ResumeLayout(false);
            TableLayoutPanel.ResumeLayout(false);
            TableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
