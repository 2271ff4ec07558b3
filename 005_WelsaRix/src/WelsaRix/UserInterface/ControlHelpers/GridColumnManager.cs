/*
 * Controls which columns a DataGridView shows, and in what order, and saves named column
 * selections ("profiles") in application settings. The constructor builds the full column set
 * once. Init must then run to load the profiles from a settings string shaped like
 * name:header,header|name:header, or, on first run, to create and save a "Default" profile.
 * SetupColumns and BuildRow both walk the current selection in the same order, which keeps each
 * new cell under its column. Every change to a profile rewrites the whole settings string and
 * saves it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelsaRix.ProjectData;
using WelsaRix.Properties;

namespace WelsaRix.UserInterface.ControlHelpers
{
	/// <summary>
	/// Holds one shared instance of each option type, created when the class is first used.
	/// </summary>
	static class GenericOptions
	{
		public static readonly NoChangeOptionType NoChangeOption = new NoChangeOptionType();
		public static readonly NullOptionType NullOption = new NullOptionType();
	}

	class GridColumnManager
	{
		#region Constructors

		public GridColumnManager()
		{
			this._allGridColumns = GridColumnSetupDatum.CreateColumnData();
		}

		#endregion

		#region Public Methods

		public void Init()
		{
			this._columnSelectionProfiles.Clear();

			// An empty current profile name counts as a first run. A name with no stored profile
			// gives an empty selection instead.
			if (string.IsNullOrEmpty(GetCurrentProfile()))
			{
				this.FirstTimeInitialisation();
			}
			else
			{
				string[] nameAndColumnsFromProfiles = Settings.Default.ColumnSelectionsProfiles.Split('|');
				foreach (string nameAndColumnsFromProfile in nameAndColumnsFromProfiles)
				{
					// The name is the part before the first ':' and the column list is the last
					// part. An entry with no ':' maps the name to itself, and a repeated name
					// makes Add throw.
					string[] nameFromColumnList = nameAndColumnsFromProfile.Split(':');
					string name = nameFromColumnList.FirstOrDefault();

					if (string.IsNullOrEmpty(name))
						continue;

					this._columnSelectionProfiles.Add(name, nameFromColumnList.Last());
				}

				this._selectedGridColumns.AddRange(this._GetSelectedColumnsFromProfile(Settings.Default.LastColumnSelectionsProfile));
			}
		}

		private void FirstTimeInitialisation()
		{
			// SingleOrDefault gives null when no column has this header, and such nulls are
			// removed below. It throws if two columns share a header.
			this._selectedGridColumns.Add(this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == "Status"));
			this._selectedGridColumns.Add(this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == "Code"));
			this._selectedGridColumns.Add(this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == "Title"));
			this._selectedGridColumns.Add(this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == "Silo"));
			this._selectedGridColumns.Add(this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == "ttype"));
			this._selectedGridColumns.Add(this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == "ttype Description"));
			this._selectedGridColumns.Add(this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == "Door Arrangement"));
			this._selectedGridColumns.Add(this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == "Door Arrangement Description"));
			this._selectedGridColumns.Add(this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == "Comments"));
			this._selectedGridColumns.RemoveAll(col => col == null);

			// Setting the profile name here means the next Init takes the loading branch instead
			// of this one.
			Settings.Default.LastColumnSelectionsProfile = "Default";
			this.PersistSelectedColumns("Default");
		}

		public void SetupColumns(DataGridView dataGridView)
		{
			// Grid edits go through ThreadSafeGridEdit, so this method can be called from a worker
			// thread.
			ThreadSafeGridEdit(() => dataGridView.Columns.Clear(), dataGridView);

			for (int i = 0; i < this._selectedGridColumns.Count; i++)
			{
				DataGridViewTextBoxColumn column = this._selectedGridColumns[i].GridColumn;
				// The column's DisplayIndex is set to its place in the selection before the column
				// is added to the grid.
				column.DisplayIndex = i;
				ThreadSafeGridEdit(() => dataGridView.Columns.Add(column), dataGridView);
			}
		}

		public void UpdateAutoSizeMode()
		{
			foreach (GridColumnSetupDatum gridColumnSetup in this._allGridColumns)
			{
				gridColumnSetup.GridColumn.AutoSizeMode = Settings.Default.GridColumnAutoSizeMode;
				gridColumnSetup.GridColumn.MinimumWidth = Settings.Default.GridColumnMinimumWidth;
			}
		}

		public void AggregateNewValuesForCells(DataGridViewRow row, ProjectDatabaseRecord record, ConcurrentDictionary<DataGridViewCell, string> newValues)
		{
			foreach (DataGridViewCell cell in row.Cells)
			{
				// Finds the setup whose column object is the very same instance as the grid's
				// column at this index. Single throws if the grid holds a column from somewhere
				// else.
				GridColumnSetupDatum column =
					this._allGridColumns.Single(col => col.GridColumn == row.DataGridView.Columns[cell.ColumnIndex]);

				newValues[cell] = column.DataGetter(record);
			}
		}

		public void BuildRow(DataGridViewRow row, ProjectDatabaseRecord record)
		{
			// Cells are added in selection order, the same order SetupColumns used, so each value
			// lands under its own header.
			foreach (GridColumnSetupDatum column in this._selectedGridColumns)
			{
				DataGridViewTextBoxCell newCell = new DataGridViewTextBoxCell();

				row.Cells.Add(newCell);

				newCell.Value = column.DataGetter(record);
			}
		}

		public void DefineProfile(string profileName, object[] columns)
		{
			// The name is set first, then the selection is replaced, and only then is that
			// selection saved under the name.
			Settings.Default.LastColumnSelectionsProfile = profileName;
			this.SelectColumns(columns);
			this.PersistSelectedColumns(profileName);
		}

		public void SelectColumns(object[] columns)
		{
			this._selectedGridColumns.Clear();
			// Cast throws if any element is not a GridColumnSetupDatum. The objects from
			// GetAllGridColumns or GetSelectedColumnsFromProfile pass this check.
			this._selectedGridColumns.AddRange(columns.Cast<GridColumnSetupDatum>());
		}

		private void PersistSelectedColumns(string profileName)
		{
			// An existing profile is overwritten, not duplicated.
			if (this._columnSelectionProfiles.ContainsKey(profileName))
				this._columnSelectionProfiles[profileName] = this.FormSelectedColumnsStingList();
			else
				this._columnSelectionProfiles.Add(profileName, this.FormSelectedColumnsStingList());

			this.PersistProfiles();
		}

		public void RemoveProfile(string profileName)
		{
			this._columnSelectionProfiles.Remove(profileName);
			this.PersistProfiles();
		}

		public object[] GetAllGridColumns()
		{
			return this._allGridColumns.Cast<object>().ToArray();
		}

		public string[] GetProfileNames()
		{
			// Names are read from the saved string, not the dictionary, so entries that Init
			// skipped for having no name still appear here.
			return
				Settings.Default.ColumnSelectionsProfiles.Split('|')
					.Select(profileDefinition => profileDefinition.Split(':'))
					.Select(nameFromColumnList => nameFromColumnList.FirstOrDefault())
					.ToArray();
		}

		public static string GetCurrentProfile()
		{
			return Settings.Default.LastColumnSelectionsProfile;
		}

		public void SetCurrentProfile(string profileName)
		{
			Settings.Default.LastColumnSelectionsProfile = profileName;
		}

		public object[] GetSelectedColumnsFromProfile(string profileName)
		{
			return this._GetSelectedColumnsFromProfile(profileName).Cast<object>().ToArray();
		}

		#endregion

		#region Private Methods

		private string FormSelectedColumnsStingList()
		{
			// Produces the stored column list, for example "Status,Code,Title".
			return string.Join(",", this._selectedGridColumns.Select(col => col.GridColumn.HeaderText));
		}

		private void PersistProfiles()
		{
			// The whole string is rebuilt from the dictionary each time, for example {Default:
			// "Status,Code"} becomes "Default:Status,Code".
			Settings.Default.ColumnSelectionsProfiles = string.Join("|",
				this._columnSelectionProfiles.Select(pro => pro.Key + ":" + pro.Value));
			Settings.Default.Save();
		}

		private GridColumnSetupDatum[] _GetSelectedColumnsFromProfile(string profileName)
		{
			List<GridColumnSetupDatum> columns = new List<GridColumnSetupDatum>();

			if (!this._columnSelectionProfiles.ContainsKey(profileName))
				return columns.ToArray();

			string columnNames = this._columnSelectionProfiles[profileName];
			string[] columnNamesList = columnNames.Split(',');

			// Headers with no matching column are dropped, and the saved order is kept.
			columns.AddRange(columnNamesList.Select(columnName => this._allGridColumns.SingleOrDefault(col => col.GridColumn.HeaderText == columnName))
				.Where(col => col != null));

			return columns.ToArray();
		}

		private static void ThreadSafeGridEdit(Action action, Control gridView)
		{
			// Invoke runs the action on the grid's thread and waits for it to finish.
			if (gridView.InvokeRequired)
				gridView.Invoke(new MethodInvoker(action));
			else
				action();
		}

		#endregion

		#region Instance Data

		/// <summary>
		/// These column objects are reused whenever columns are set up, so UpdateAutoSizeMode
		/// changes every one of them, whether or not it is selected.
		/// </summary>
		private readonly GridColumnSetupDatum[] _allGridColumns;

		private readonly List<GridColumnSetupDatum> _selectedGridColumns = new List<GridColumnSetupDatum>();
		private readonly Dictionary<string, string> _columnSelectionProfiles = new Dictionary<string, string>();

		#endregion
	}
}
