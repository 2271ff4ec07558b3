/*
 * Collects the settings for building a catalogue bundle through a modal dialog. The caller fills
 * in defaults and warnings with Init, shows the form, and then reads the properties, which return
 * the controls' current values. The Browse buttons fill the path boxes through file dialogs that
 * start in the folder of the last project file. The Update button reads an earlier catalogue file
 * to copy its ID and suggest a next year and title. FormClosing keeps the dialog open when OK is
 * pressed with an empty ID.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using WelsaRix.Units;

namespace WelsaRix.UserInterface.Forms
{
	internal partial class CatalogueBundleConfigurationForm : Form
	{
		/// <summary>
		/// The combo box's four items map by position to enum values, so reordering the items
		/// changes which option each index means.
		/// </summary>
		public Units.UnitSortOrder.UnitSortOrderOption UnitSortOrder => (Units.UnitSortOrder.UnitSortOrderOption) UnitSortOrderComboBox.SelectedIndex;
		/// <summary>
		/// These return live control text, so read them after the dialog closes but before the form
		/// is disposed.
		/// </summary>
		public string CatalogueFilePath         => CatalogueFilePathTextBox.Text;
		public string CatalogueId               => CatalogueIdTextBox.Text;
		public string CatalogueTitle            => CatalogueTitleTextBox.Text;
		public string CatalogueYear             => CatalogueYearTextBox.Text;
		public string IniFilePath               => IniFilePathTextBox.Text;
		public bool   DeleteIniFile             => DeleteIniFileCheckBox.Checked;
		public string DoorsFilePath             => DoorsFilePathTextBox.Text;
		public bool   DeleteDoorsFile           => DeleteDoorsFileCheckBox.Checked;
		public bool   DeleteOriginalApplianceFile => DeleteOriginalApplianceFileCheckBox.Checked;

		public bool   OpenWindowsExplorer       => OpenWindowsExplorerCheckBox.Checked;

		public CatalogueBundleConfigurationForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Call this before showing the form; warnings must not be null, because Any is called on
		/// it. The year box is left empty here so the Update button can fill it.
		/// </summary>
		public void Init(string[] warnings, string defaultCatalogueFilePath, string defaultCatalogueId, string defaultCatalogueTitle, string originalCatalogueAppliancesFilePath)
		{
			this.CatalogueFilePathTextBox.Text   = defaultCatalogueFilePath;
			this.CatalogueIdTextBox.Text         = defaultCatalogueId;
			this.CatalogueTitleTextBox.Text      = defaultCatalogueTitle;
			this.UnitSortOrderComboBox.SelectedIndex = (int)Units.UnitSortOrder.UnitSortOrderOption.ByPriceRecordIndex;


			// The checkbox stays usable only when the original file exists; otherwise it is
			// unchecked and disabled, so DeleteOriginalApplianceFile reports false.
			if (!string.IsNullOrEmpty(originalCatalogueAppliancesFilePath) && File.Exists(originalCatalogueAppliancesFilePath))
			{
				DeleteOriginalApplianceFileCheckBox.Text = "Delete original appliance .app file \"" + originalCatalogueAppliancesFilePath +"\"";
			}
			else
			{
				DeleteOriginalApplianceFileCheckBox.Checked = false;
				DeleteOriginalApplianceFileCheckBox.Enabled = false;
			}



			if (warnings.Any())
			{
				WarningsTextBox.Text                    = "The following issues should be addressed before continuing:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, warnings);
			}
			else
			{
				// With no warnings, the box is hidden and the form shrinks by its height (218 at
				// design size), so the anchored main panel gives that space to nothing.
				var warningHeight                       = WarningsTextBox.Height;
				WarningsTextBox.Visible                 = false;
				this.Height                            -= warningHeight;
			}
		}

		#region Event Handlers

		private void CatalogueFileBrowseButton_Click(object sender, EventArgs e)
		{
			using var saveFileDialog = new SaveFileDialog()
			                           {
				                           Title           = "Select Catalogue File Path",
				                           Filter          = "Catalogue Files|*.Catalogue",
				                           DefaultExt      = ".Catalogue",
				                           CheckPathExists = true,
				                           OverwritePrompt = true,
			                           };
			// An empty path starts the dialog in the last project's folder; otherwise the current
			// path is preselected.
			if (string.IsNullOrEmpty(this.CatalogueFilePath))
			{
				string initialFolder = "";
				try
				{
					// GetDirectoryName returns null for a null setting and throws on a malformed
					// path; both cases leave no initial folder, so the dialog uses its own
					// default.
					initialFolder = Path.GetDirectoryName(Properties.Settings.Default.LastManufacturersCodesProjectFile);
				}
				catch (ArgumentException)
				{
				}
				catch (PathTooLongException)
				{
				}

				if (!string.IsNullOrEmpty(initialFolder))
					saveFileDialog.InitialDirectory = initialFolder;
			}
			else
				saveFileDialog.FileName = CatalogueFilePath;



			if (saveFileDialog.ShowDialog() != DialogResult.OK)
				return;

			this.CatalogueFilePathTextBox.Text = saveFileDialog.FileName;

		}

		private void CreateCatalogueIdButton_Click(object sender, EventArgs e)
		{
			// The "D" format gives 32 hex digits in hyphenated groups of 8-4-4-4-12, here
			// uppercased.
			var guid                         = Guid.NewGuid().ToString("D").ToUpperInvariant();
			this.CatalogueIdTextBox.Text     = guid;
		}

		private void UpdateCatalogueYearButton_Click(object sender, EventArgs e)
		{
			string fullFilePath;
			using (var fileSelectDialog = new OpenFileDialog {CheckFileExists = true, CheckPathExists = true, Title = "Select Catalogue from Earlier Year to Update", Multiselect = false, DefaultExt=".Catalogue", Filter="Catalogues (*.Catalogue)|*.Catalogue||" })
			{
				if (fileSelectDialog.ShowDialog() != DialogResult.OK)
					return;

				fullFilePath                         = fileSelectDialog.FileName;
			}

			string id;
			string yearStr;
			string title;
			try
			{
				// Load failures and a wrong or missing root all end in the same error box and
				// leave every field unchanged.
				var                        xml           = XDocument.Load(fullFilePath);
				var root                                = xml.Root;
				if (root == null)
					throw new Exception("Missing Root node; this is not a valid Catalogue file.");

				if (root.Name != "Catalogue")
					throw new Exception("Root node is not \"Catalogue\"; this is not a valid Catalogue file.");

				// A missing attribute or element gives null rather than throwing.
				id                                      = root.Attribute("ID")?.Value;
				yearStr                                 = root.Attribute("Year")?.Value;
				title                                   = root.Element("Title")?.Value;

			}
			catch (Exception ex)
			{
				MessageBox.Show("ERROR: Could not interpret catalogue file \"" + fullFilePath + "\": " + ex.Message, "Catalogue Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (string.IsNullOrEmpty(id))
			{
				MessageBox.Show("ERROR: catalogue file \"" + fullFilePath + "\" contains no ID", "Catalogue Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The ID always overwrites whatever is in the box, unlike the title and year below.
			CatalogueIdTextBox.Text                 = id;


			var suggestedCatalogueYear              = 0;
			var parsedYearStr                       = "";
			// A Year attribute wins: "2023" becomes 2024. If it does not parse, TryParse leaves 0,
			// so no year or title is suggested and the title is not searched.
			if (!string.IsNullOrEmpty(yearStr))
			{
				if (Int32.TryParse(yearStr, out suggestedCatalogueYear))
				{
					suggestedCatalogueYear++;
				}
			}
			else if (!string.IsNullOrEmpty(title))
			{
				// Without a Year attribute, the first run of four digits in the title is used, but
				// only if it is this year or last year. With the current year 2025, "Range 2024"
				// gives 2025, while "Range 2019" gives nothing.
				var match                           = Regex.Match(title, @"\d\d\d\d");
				if (match.Success)
				{
					parsedYearStr                   = match.Value;
					if (Int32.TryParse(parsedYearStr, out var parsedYear))
					{
						var currentYear             = DateTime.Now.Year;
						if (parsedYear==currentYear || parsedYear==currentYear-1)
							suggestedCatalogueYear  = parsedYear + 1;
					}
				}
			}

			var suggestedTitle                      = "";
			if (suggestedCatalogueYear!=0)
			{
				// A year from the attribute is appended: "Kitchens" with Year 2023 becomes
				// "Kitchens 2024". A year from the title replaces every occurrence of those digits
				// in it.
				suggestedTitle                      = string.IsNullOrEmpty(parsedYearStr)
					                                 ? $"{title} {suggestedCatalogueYear}"
					                                 : title.Replace(parsedYearStr, $"{suggestedCatalogueYear}");
			}

			// Only empty fields are filled, so anything the user has typed is kept.
			if (CatalogueTitleTextBox.Text==string.Empty && !string.IsNullOrEmpty(suggestedTitle))
				CatalogueTitleTextBox.Text          = suggestedTitle;
			if (suggestedCatalogueYear!=0 && CatalogueYearTextBox.Text==string.Empty)
				CatalogueYearTextBox.Text           = $"{suggestedCatalogueYear}";
		}

		private void IniFileBrowseButton_Click(object sender, EventArgs e)
		{
			// OverwritePrompt is off, so an existing .ini file can be chosen without a warning.
			using var saveFileDialog = new SaveFileDialog()
			                           {
				                           Title           = "Select Configuration File Path",
				                           Filter          = "Configuration Files (*.INI)|*.ini",
				                           DefaultExt      = ".ini",
				                           CheckPathExists = true,
				                           OverwritePrompt = false,
			                           };
			if (string.IsNullOrEmpty(this.IniFilePath))
			{
				string initialFolder = "";
				try
				{
					initialFolder = Path.GetDirectoryName(Properties.Settings.Default.LastManufacturersCodesProjectFile);
				}
				catch (ArgumentException)
				{
				}
				catch (PathTooLongException)
				{
				}

				if (!string.IsNullOrEmpty(initialFolder))
					saveFileDialog.InitialDirectory = initialFolder;
			}
			else
				saveFileDialog.FileName = IniFilePath;



			if (saveFileDialog.ShowDialog() != DialogResult.OK)
				return;

			this.IniFilePathTextBox.Text = saveFileDialog.FileName;

		}

		private void DoorsFileBrowseButton_Click(object sender, EventArgs e)
		{
			using var saveFileDialog = new SaveFileDialog()
			                           {
				                           Title           = "Select Doors File Path",
				                           Filter          = "Doors Files (*.COD)|*.COD",
				                           DefaultExt      = ".cod",
				                           CheckPathExists = true,
				                           OverwritePrompt = false,
			                           };
			if (string.IsNullOrEmpty(this.DoorsFilePath))
			{
				string initialFolder = "";
				try
				{
					// The doors dialog prefers the folder of the chosen .ini file and falls back
					// to the last project's folder.
					initialFolder = Path.GetDirectoryName(IniFilePathTextBox.Text!=""?IniFilePathTextBox.Text:Properties.Settings.Default.LastManufacturersCodesProjectFile);
				}
				catch (ArgumentException)
				{
				}
				catch (PathTooLongException)
				{
				}

				if (!string.IsNullOrEmpty(initialFolder))
					saveFileDialog.InitialDirectory = initialFolder;
			}
			else
				saveFileDialog.FileName = DoorsFilePath;



			if (saveFileDialog.ShowDialog() != DialogResult.OK)
				return;

			this.DoorsFilePathTextBox.Text = saveFileDialog.FileName;

		}


		private void CatalogueBundleConfigurationForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only an OK close is checked; Cancel and the window's close box pass through.
			if (this.DialogResult   != DialogResult.OK) 
				return;

			if (this.CatalogueId != "") 
				return;

			MessageBox.Show("You must set a unique ID for the catalogue. A typical ID consists of the manufacturer's name, the catalogue name, and the catalogue year.", "Invalid Catalogue Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Cancelling the close keeps the dialog open with its values, so the user can enter an
			// ID and press OK again.
			e.Cancel=true;
		}

		#endregion
	}
}
