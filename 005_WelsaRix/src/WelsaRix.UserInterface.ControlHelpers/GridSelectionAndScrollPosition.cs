/*
 * Remembers which records are selected in a grid and how many rows below the top of the view the
 * first selected one sits, then later reselects those records and scrolls back to the same offset.
 * The constructor takes this snapshot from the grid, and Restore applies it after the rows change.
 * ExportToXml and ImportFromXml save and load the selection as record indexes plus the offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using EDIGraphImportExport.Helpers;
using WelsaRix.ProjectData;

namespace WelsaRix.UserInterface.ControlHelpers;

internal class GridSelectionAndScrollPosition
{
    private ProjectDatabaseRecord[] _selectedRecords;
    public ProjectDatabaseRecord[] Records => _selectedRecords;
    private readonly System.Windows.Forms.DataGridView _dataGridView;
    private readonly EventSuspender _eventSuspender;
    private readonly EventRaiser _eventRaiser;
    public delegate void EventSuspender(bool suspend);
    public delegate void EventRaiser();

    /// <summary>
    /// Row offset from the top displayed row to the first displayed selected record; -1 means
    /// nothing was captured or imported.
    /// </summary>
    private int _fromTopRelativeRowIndexFirstSelectedRecord = -1;

    public GridSelectionAndScrollPosition(ProjectDatabaseRecord[] selectedRecords, System.Windows.Forms.DataGridView dataGridView, EventSuspender eventSuspender, EventRaiser eventRaiser)
    {
        _selectedRecords = selectedRecords;
        _dataGridView = dataGridView;
        _eventSuspender = eventSuspender;
        _eventRaiser = eventRaiser;
        // The offset is only measured here, from the grid's state at construction;
        // ReplaceSelectedRecords leaves it unchanged.
        GetVisibleCells();
    }

    public void ReplaceSelectedRecords(ProjectDatabaseRecord[] selectedRecords)
    {
        _selectedRecords = selectedRecords;
    }

    public void Restore()
    {
        //Select rows
        _eventSuspender.Invoke(true);
        // Stays -1 if no row's Tag is among the selected records.
        var firstSelectedIndex = -1;
        foreach (System.Windows.Forms.DataGridViewRow row in _dataGridView.Rows)
        {
            row.Selected = _selectedRecords.Contains(row.Tag);
            if (row.Selected && firstSelectedIndex == -1)
                firstSelectedIndex = row.Index;
        }

        _eventSuspender.Invoke(false);

        //Return visible cells to position before selection change
        _eventRaiser.Invoke();
        if (!_selectedRecords.Any()) return;
        var visibleColumnCount = _dataGridView.DisplayedRowCount(true);
        // Caps the offset at the last displayed row so the record stays on screen if the grid now
        // shows fewer rows.
        if (_fromTopRelativeRowIndexFirstSelectedRecord >= visibleColumnCount)
            _fromTopRelativeRowIndexFirstSelectedRecord = visibleColumnCount - 1;
        // Example: first selected row 20 with offset 3 gives top row 17. Offset -1 puts the
        // selected row at the top. With no matched row (-1), the result is negative and is clamped
        // to 0.
        var firstDisplayedScrollingRowIndex = firstSelectedIndex - Math.Max(_fromTopRelativeRowIndexFirstSelectedRecord, 0);
        if (firstDisplayedScrollingRowIndex < 0)
            firstDisplayedScrollingRowIndex = 0;
        // This check skips the assignment on an empty grid, where row 0 does not exist.
        if (firstDisplayedScrollingRowIndex >= 0 && firstDisplayedScrollingRowIndex < _dataGridView.RowCount)
            _dataGridView.FirstDisplayedScrollingRowIndex = firstDisplayedScrollingRowIndex;
    }

    private void GetVisibleCells()
    {

        int firstSelectedIndex = -1;

        var visibleColumnCount = _dataGridView.DisplayedRowCount(true);

        if (visibleColumnCount == 0)
            return;

        var firstDisplayedScrollingRowIndex = _dataGridView.FirstDisplayedScrollingRowIndex; // FirstDisplayedCell is not kept by Mono's grid

        // Example: top row 10, 8 rows displayed and 15 rows in total give last index 14, not 17.
        var lastScrollingRowIndex = Math.Min(firstDisplayedScrollingRowIndex + visibleColumnCount, _dataGridView.RowCount) - 1;

        for (var r = firstDisplayedScrollingRowIndex; r <= lastScrollingRowIndex; r++)
        {
            var row = _dataGridView.Rows[r];
            // This is set on the first pass to the top displayed row, so the offset is measured
            // from the top of the view.
            if (firstSelectedIndex == -1)
                firstSelectedIndex = r;

            if (!row.Displayed || !row.Selected)
                continue;

            if (!(row.Tag is ProjectDatabaseRecord _)) continue;
            // Only the first displayed, selected row tagged with a record sets the offset. For
            // example, top row 10 and such a row at 13 give 3.
            if (_fromTopRelativeRowIndexFirstSelectedRecord == -1)
                _fromTopRelativeRowIndexFirstSelectedRecord = r - firstSelectedIndex;
        }
    }

    public void ExportToXml(XmlWriter xmlWriter, Func<ProjectDatabaseRecord, int> fnGetIndex)
    {
        foreach (var record in _selectedRecords)
        {
            var index = fnGetIndex(record);
            // Records the callback maps to a negative index are left out, so the export may list
            // fewer records than are selected.
            if (index < 0) 
                continue; 
            xmlWriter.WriteElementString("SelectedRecordIndex", index.ToString());
        }
        xmlWriter.WriteElementString("FromTopRelativeRowIndexFirstSelectedRecord", _fromTopRelativeRowIndexFirstSelectedRecord.ToString());
    }

    public void ImportFromXml(XmlNode xmlNode, Func<int, ProjectDatabaseRecord> fnGetRecord)
    {
        var selectedRecords = new List<ProjectDatabaseRecord>();
        var nodes = xmlNode.SelectNodes("SelectedRecordIndex");
        if (nodes != null)
            foreach (XmlNode selectedRecordNode in nodes)
            {
                // Skips unparsable text and indexes the callback maps to null, so the loaded
                // selection can be shorter than the saved one.
                if (!int.TryParse(selectedRecordNode.InnerText, out var index))
                    continue;
                var record = fnGetRecord(index);
                if (record != null)
                    selectedRecords.Add(record);
            }
        _selectedRecords = selectedRecords.ToArray();
        _fromTopRelativeRowIndexFirstSelectedRecord = xmlNode.GetNodeInt("FromTopRelativeRowIndexFirstSelectedRecord", -1);
    }
}
