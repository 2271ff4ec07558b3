/*
 * Edits the auto-fill matching configuration. Word lists live in multiline text boxes, and ten
 * weights live on 0–100 sliders that are exposed as fractions from 0 to 1. Init must run after the
 * constructor: it keeps its inputs, copies the configuration into the controls and builds the
 * threshold report. CollectData copies the controls back into the configuration, and the
 * FormClosing handler calls it only when the form closes with OK, keeping the form open if that
 * fails. The Save and Load buttons move the control contents to and from an XML file without
 * touching the configuration object. The Analyse button runs an analysis on the definitions given
 * to Init and shows it in a separate window.
 */
using EDIGraphImportExport.Helpers;
using WelsaRix.ProjectData;
using WelsaRix.Units;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace WelsaRix.UserInterface.Forms
{
	partial class ConfigureAutoFillDataForm : Form
	{
		#region Member variable declarations
		/// <summary>
		/// Configuration given to Init. Init reads it into the controls, and CollectData writes
		/// into it.
		/// </summary>
		AutoFillConfigurationData _autoFillConfigurationData;
		/// <summary>
		/// Earlier auto-fill results, keyed by record. Only Item2 is read here, as the score in the
		/// threshold report. May be null or empty, which blanks the report.
		/// </summary>
		ConcurrentDictionary<ProjectDatabaseRecord, Tuple<UnitDefinition, double>> _lastTtypeGuesses;

		/// <summary>
		/// Base unit, wall unit and pricing definition data from Init. It is used only as input to
		/// the analysis run by the Analyse button.
		/// </summary>
		UnitDefinition[] _baseUnitDefinitions;
		UnitDefinition[] _wallUnitDefinitions;
		string[] _pricingDefinitionTitles;

		/// <summary>
		/// Latest analysis window, kept so that the next press of Analyse can dispose it before
		/// opening a new one.
		/// </summary>
		private DefinitionsAnalysisForm _definitionsAnalysisForm;

		#endregion


        #region Accessor methods for GUI

        /// <summary>
        /// Each list property maps one line of its text box to one entry. RemoveEmptyEntries drops
        /// blank lines, so "a", "", "b" reads back as ["a","b"] and is written back as two lines.
        /// </summary>
        public string[] BaseUnitKeyWords
        {
            get { return BaseUnitKeyWordsTextBox.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); }
            set { BaseUnitKeyWordsTextBox.Text = string.Join(Environment.NewLine, value); }
        }

        public string[] WallUnitKeyWords
        {
            get { return WallUnitKeyWordsTextBox.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); }
            set { WallUnitKeyWordsTextBox.Text = string.Join(Environment.NewLine, value); }
        }

        public string[] TtypeKeyPhrases
        {
            get { return TtypeKeyPhrasesTextBox.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); }
            set { TtypeKeyPhrasesTextBox.Text = string.Join(Environment.NewLine, value); }
        }

        public string[] TtypeKeyWords
        {
            get { return TtypeKeyWordsTextBox.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); }
            set { TtypeKeyWordsTextBox.Text = string.Join(Environment.NewLine, value); }
        }

        /// <summary>
        /// Abbreviations pass as one raw string, not a line array. The configuration's
        /// AbbreviationExpansionsPresentation setter parses it and may throw on bad syntax.
        /// </summary>
        public string AbbreviationDefinitions
        {
            get { return AbbreviationsTextBox.Text; }
            set { AbbreviationsTextBox.Text = value; }
        }

        public string[] InsignificantWords
        {
            get { return InsignificantWordsTextBox.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); }
            set { InsignificantWordsTextBox.Text = string.Join(Environment.NewLine, value); }
        }

        public string[] InsignificantWordsPreceededByNumbers
        {
            get { return InsignificantNumericalWordsTextBox.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); }
            set { InsignificantNumericalWordsTextBox.Text = string.Join(Environment.NewLine, value); }
        }

        public string[] RogueWords
        {
            get { return RogueWordsTextBox.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); }
            set { RogueWordsTextBox.Text = string.Join(Environment.NewLine, value); }
        }

        /// <summary>
        /// Each weight property maps a slider with Maximum 100 to a fraction. A slider at 37 reads
        /// as 0.37. The setter multiplies by 100 and truncates, so 0.379 becomes 37. Values must
        /// lie in 0..1, because a slider Value outside its 0..100 range throws.
        /// </summary>
        public double PotentialMatchAcceptanceThreshold
        {
            get { return (double)PotentialMatchAcceptanceThresholdTrackBar.Value /
							(double)PotentialMatchAcceptanceThresholdTrackBar.Maximum; }
            set { PotentialMatchAcceptanceThresholdTrackBar.Value =
							(int)(value * PotentialMatchAcceptanceThresholdTrackBar.Maximum); }
        }

        public double SignificanceOfMatchingKeyPhrases
        {
            get { return (double)SignificanceOfMatchingKeyPhrasesTrackBar.Value /
							(double)SignificanceOfMatchingKeyPhrasesTrackBar.Maximum; }
            set { SignificanceOfMatchingKeyPhrasesTrackBar.Value =
							(int)(value * SignificanceOfMatchingKeyPhrasesTrackBar.Maximum); }
        }

        public double SignificanceOfKeyPhrasesBeingNearStart
        {
            get { return (double)SignificanceOfKeyPhrasesBeingNearStartTrackBar.Value /
							(double)SignificanceOfKeyPhrasesBeingNearStartTrackBar.Maximum; }
            set { SignificanceOfKeyPhrasesBeingNearStartTrackBar.Value =
							(int)(value * SignificanceOfKeyPhrasesBeingNearStartTrackBar.Maximum); }
        }

        public double SignificanceOfNumWordsInBestMatchingPhrase
        {
            get { return (double)SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Value /
							(double)SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Maximum; }
            set { SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Value =
							(int)(value * SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Maximum); }
        }

        public double SignificanceOfNumMatchingPhrasesOverTwoWords
        {
            get { return (double)SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Value /
							(double)SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Maximum; }
            set { SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Value =
							(int)(value * SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Maximum); }
        }

        public double SignificanceOfNumMatchingKeyWords
        {
            get { return (double)SignificanceOfNumMatchingKeyWordsTrackBar.Value /
							(double)SignificanceOfNumMatchingKeyWordsTrackBar.Maximum; }
            set { SignificanceOfNumMatchingKeyWordsTrackBar.Value =
							(int)(value * SignificanceOfNumMatchingKeyWordsTrackBar.Maximum); }
        }

        public double SignificanceOfNumOrdinaryMatches
        {
            get { return (double)SignificanceOfNumOrdinaryMatchesTrackBar.Value /
							(double)SignificanceOfNumOrdinaryMatchesTrackBar.Maximum; }
            set { SignificanceOfNumOrdinaryMatchesTrackBar.Value =
							(int)(value * SignificanceOfNumOrdinaryMatchesTrackBar.Maximum); }
        }

        public double SignificanceOfNumMismatchingKeyWords
        {
            get { return (double)SignificanceOfNumMismatchingKeyWordsTrackBar.Value /
							(double)SignificanceOfNumMismatchingKeyWordsTrackBar.Maximum; }
            set { SignificanceOfNumMismatchingKeyWordsTrackBar.Value =
							(int)(value * SignificanceOfNumMismatchingKeyWordsTrackBar.Maximum); }
        }

        public double SignificanceOfNumUnmatchedOrdinaryWords
        {
            get { return (double)SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Value /
							(double)SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Maximum; }
            set { SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Value =
							(int)(value * SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Maximum); }
        }

        public double SignificanceOfNumMatchingRogueWords
        {
            get { return (double)SignificanceOfNumMatchingRogueWordsTrackBar.Value /
							(double)SignificanceOfNumMatchingRogueWordsTrackBar.Maximum; }
            set { SignificanceOfNumMatchingRogueWordsTrackBar.Value =
							(int)(value * SignificanceOfNumMatchingRogueWordsTrackBar.Maximum); }
        }

        #endregion


        #region Constructor and Initialisation

        /// <summary>
        /// The constructor only builds the controls. Init must be called before the form is shown,
        /// or the fields are null.
        /// </summary>
        public ConfigureAutoFillDataForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The list and weight properties are filled from the configuration object, which can throw
		/// if a weight is outside 0..1. Then the Ttype tab is selected and the threshold report is
		/// built.
		/// </summary>
		public void Init(AutoFillConfigurationData autoFillConfigurationData,
				ConcurrentDictionary<ProjectDatabaseRecord, Tuple<UnitDefinition, double>> lastTtypeGuesses,
				UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions, string[] pricingDefinitionTitles)
		{
			//Copy input data
			_autoFillConfigurationData = autoFillConfigurationData;
			_lastTtypeGuesses = lastTtypeGuesses;
			_baseUnitDefinitions = baseUnitDefinitions;
			_wallUnitDefinitions = wallUnitDefinitions;
			_pricingDefinitionTitles = pricingDefinitionTitles;

            //Propogate data to GUI
            BaseUnitKeyWords = _autoFillConfigurationData.BaseUnitKeyWords;
            WallUnitKeyWords = _autoFillConfigurationData.WallUnitKeyWords;
            TtypeKeyPhrases = _autoFillConfigurationData.TtypeKeyPhrases;
            TtypeKeyWords = _autoFillConfigurationData.TtypeKeyWords;
            AbbreviationDefinitions = _autoFillConfigurationData.AbbreviationExpansionsPresentation;
            InsignificantWords = _autoFillConfigurationData.InsignificantWords;
            InsignificantWordsPreceededByNumbers = _autoFillConfigurationData.InsignificantWordsPreceededByNumbers;
            RogueWords = _autoFillConfigurationData.RogueWords;
            PotentialMatchAcceptanceThreshold = _autoFillConfigurationData.PotentialMatchAcceptanceThreshold;
            SignificanceOfMatchingKeyPhrases = _autoFillConfigurationData.SignificanceOfMatchingKeyPhrases;
            SignificanceOfKeyPhrasesBeingNearStart = _autoFillConfigurationData.SignificanceOfKeyPhrasesBeingNearStart;
            SignificanceOfNumWordsInBestMatchingPhrase = _autoFillConfigurationData.SignificanceOfNumWordsInBestMatchingPhrase;
            SignificanceOfNumMatchingPhrasesOverTwoWords = _autoFillConfigurationData.SignificanceOfNumMatchingPhrasesOverTwoWords;
            SignificanceOfNumMatchingKeyWords = _autoFillConfigurationData.SignificanceOfNumMatchingKeyWords;
            SignificanceOfNumOrdinaryMatches = _autoFillConfigurationData.SignificanceOfNumOrdinaryMatches;
            SignificanceOfNumMismatchingKeyWords = _autoFillConfigurationData.SignificanceOfNumMismatchingKeyWords;
            SignificanceOfNumUnmatchedOrdinaryWords = _autoFillConfigurationData.SignificanceOfNumUnmatchedOrdinaryWords;
            SignificanceOfNumMatchingRogueWords = _autoFillConfigurationData.SignificanceOfNumMatchingRogueWords;

			//View the Ttype page
			TabControl.SelectedIndex = 1;

			//Update the threshold report
			UpdateThresholdReport();
		}

        /// <summary>
        /// Setting the slider through its property does not raise Scroll, so this explicit call is
        /// what fills the report when the form opens.
        /// </summary>
        public void UpdateThresholdReport()
        {
            //No report if there are no historic auto-fills
            if (_lastTtypeGuesses == null || !_lastTtypeGuesses.Any())
            {
                ThresholdReportLabel.Text = "";
                return;
            }

            //Determine the threshold matching score
            double min = _lastTtypeGuesses.Min(mapping => mapping.Value.Item2);
            // Both bounds come from the same guesses, so if all scores are equal, the threshold
            // equals that score and every item counts.
            double max = _lastTtypeGuesses.Max(mapping => mapping.Value.Item2);
            double threshold = min + (max - min) * PotentialMatchAcceptanceThreshold;

            //Compute number of Ttype guesses that will be accepted
            int numMatches = _lastTtypeGuesses.Count(guess => guess.Value.Item2 >= threshold);

            //Present the report
            ThresholdReportLabel.Text = String.Format("Based on last auto-fill: Theshold score value: {0}; Number of items that would have ttype updated: {1}", threshold, numMatches);
        }

        /// <summary>
        /// Returns false, with the abbreviation tab selected and an error shown, when the
        /// abbreviation text fails to parse. In that case none of the other fields are written, so
        /// the configuration keeps its earlier lists and weights. Returns true once every field has
        /// been copied.
        /// </summary>
        public bool CollectData()
		{
			//Read data from GUI into auto-fill configuration.
			//Parse abbreviations first as this may result in an exception dialog to be presented,
			//leaving the operator the option to fix the abbreviation syntax errors.  In which case
			//they'll want to see the form again with unsaved entries still present.
			try
			{
				// The setter does the parsing. Its exception message is shown to the operator as
				// is.
				_autoFillConfigurationData.AbbreviationExpansionsPresentation = AbbreviationDefinitions;
			}
			catch (Exception ex)
			{
				TtypeTabControl.SelectedTab = AbbreviationsTabPage;
				MessageBox.Show
					(
					"There is invalid data in the Abbreviation Definitions:" + Environment.NewLine +
					Environment.NewLine + ex.Message + Environment.NewLine + Environment.NewLine +
					"Use the format: [abbreviation] = [expansion].", "Data Error",
					MessageBoxButtons.OK,  MessageBoxIcon.Error
					);

				// The caller decides what false means. The closing handler uses it to cancel the
				// close, so the operator's edits stay on screen.
				return false;
			}

			//Collect the remaining data
			_autoFillConfigurationData.BaseUnitKeyWords = BaseUnitKeyWords;
			_autoFillConfigurationData.WallUnitKeyWords = WallUnitKeyWords;
			_autoFillConfigurationData.TtypeKeyPhrases = TtypeKeyPhrases;
			_autoFillConfigurationData.TtypeKeyWords = TtypeKeyWords;
			_autoFillConfigurationData.InsignificantWords = InsignificantWords;
			_autoFillConfigurationData.InsignificantWordsPreceededByNumbers = InsignificantWordsPreceededByNumbers;
			_autoFillConfigurationData.RogueWords = RogueWords;
			_autoFillConfigurationData.PotentialMatchAcceptanceThreshold = PotentialMatchAcceptanceThreshold;
			_autoFillConfigurationData.SignificanceOfMatchingKeyPhrases = SignificanceOfMatchingKeyPhrases;
			_autoFillConfigurationData.SignificanceOfKeyPhrasesBeingNearStart = SignificanceOfKeyPhrasesBeingNearStart;
			_autoFillConfigurationData.SignificanceOfNumWordsInBestMatchingPhrase = SignificanceOfNumWordsInBestMatchingPhrase;
			_autoFillConfigurationData.SignificanceOfNumMatchingPhrasesOverTwoWords = SignificanceOfNumMatchingPhrasesOverTwoWords;
			_autoFillConfigurationData.SignificanceOfNumMatchingKeyWords = SignificanceOfNumMatchingKeyWords;
			_autoFillConfigurationData.SignificanceOfNumOrdinaryMatches = SignificanceOfNumOrdinaryMatches;
			_autoFillConfigurationData.SignificanceOfNumMismatchingKeyWords = SignificanceOfNumMismatchingKeyWords;
			_autoFillConfigurationData.SignificanceOfNumUnmatchedOrdinaryWords = SignificanceOfNumUnmatchedOrdinaryWords;
			_autoFillConfigurationData.SignificanceOfNumMatchingRogueWords = SignificanceOfNumMatchingRogueWords;

			// The setters for the lists and weights are not wrapped, so any exception from them
			// propagates to the caller.
			return true;
		}

		#endregion


        #region Load/Save

        /// <summary>
        /// Any exception from creating or writing the file is shown in a message box and not
        /// rethrown, so the operator stays on the form.
        /// </summary>
        private void SaveAutoFillSettings(string filePath)
        {
            try
            {
                XmlWriter xmlWriter = XmlWriter.Create(filePath);
                SaveAutoFillSettings(xmlWriter);
                xmlWriter.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not write settings to file \"" + filePath + "\":" + Environment.NewLine + Environment.NewLine + ex.Message,
                    "File Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes a single AutoFillSettings element. It holds one child per list, each made of Text
        /// elements, followed by one element per weight. The loader below reads the same element
        /// names, so the two must change together.
        /// </summary>
        private void SaveAutoFillSettings(XmlWriter xmlWriter)
        {
            //Start of auto-fill settings
            xmlWriter.WriteStartElement("AutoFillSettings");

            //Key Words
            WriteStringArray(xmlWriter, BaseUnitKeyWords, "BaseUnitKeyWords");
            WriteStringArray(xmlWriter, WallUnitKeyWords, "WallUnitKeyWords");
            WriteStringArray(xmlWriter, TtypeKeyPhrases, "TtypeKeyPhrases");
            WriteStringArray(xmlWriter, TtypeKeyWords, "TtypeKeyWords");
            // Abbreviations are split into lines only for the file, with blank lines dropped. The
            // loader joins them back with new lines.
            string[] mapping = AbbreviationDefinitions.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            WriteStringArray(xmlWriter, mapping, "Abbreviations");
            WriteStringArray(xmlWriter, InsignificantWords, "InsignificantWords");
            WriteStringArray(xmlWriter, InsignificantWordsPreceededByNumbers, "InsignificantWordsPreceededByNumbers");
            WriteStringArray(xmlWriter, RogueWords, "RogueWords");

            //Settings
            xmlWriter.WriteElementString("PotentialMatchAcceptanceThreshold", PotentialMatchAcceptanceThreshold.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString("SignificanceOfMatchingKeyPhrases", SignificanceOfMatchingKeyPhrases.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString("SignificanceOfKeyPhrasesBeingNearStart", SignificanceOfKeyPhrasesBeingNearStart.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString("SignificanceOfNumWordsInBestMatchingPhrase", SignificanceOfNumWordsInBestMatchingPhrase.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString("SignificanceOfNumMatchingPhrasesOverTwoWords", SignificanceOfNumMatchingPhrasesOverTwoWords.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString("SignificanceOfNumMatchingKeyWords", SignificanceOfNumMatchingKeyWords.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString("SignificanceOfNumOrdinaryMatches", SignificanceOfNumOrdinaryMatches.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString("SignificanceOfNumMismatchingKeyWords", SignificanceOfNumMismatchingKeyWords.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString("SignificanceOfNumUnmatchedOrdinaryWords", SignificanceOfNumUnmatchedOrdinaryWords.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteElementString("SignificanceOfNumMatchingRogueWords", SignificanceOfNumMatchingRogueWords.ToString(CultureInfo.InvariantCulture));

            //End of auto-fill settings
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Produces
        /// &lt;label&gt;&lt;Text&gt;first&lt;/Text&gt;&lt;Text&gt;second&lt;/Text&gt;&lt;/label&gt;.
        /// An empty array still writes the empty label element.
        /// </summary>
        private static void WriteStringArray(XmlWriter xmlWriter, string[] strings, string label)
        {
            xmlWriter.WriteStartElement(label);
            foreach (string text in strings)
                xmlWriter.WriteElementString("Text", text);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Errors in reading or parsing the file, including a missing root, are shown in a message
        /// box and not rethrown. Controls are set one at a time, so an error part-way through
        /// leaves the controls filled before it holding values from the file.
        /// </summary>
        private void LoadAutoFillSettings(string filePath)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(filePath);
                LoadAutoFillSettings(xmlDoc);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not read settings from file \"" + filePath + "\":" + Environment.NewLine + Environment.NewLine + ex.Message,
                    "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The search is relative to the document, so AutoFillSettings must be the document's root
        /// element.
        /// </summary>
        private void LoadAutoFillSettings(XmlDocument xmlDoc)
        {
            //Find the root node
            XmlNode autoFillSettingsNode = xmlDoc.SelectSingleNode("AutoFillSettings");
            if (autoFillSettingsNode == null)
                throw new Exception("XML does not contain root node \"AutoFillSettings\"");

            //Read data items
            BaseUnitKeyWords = ReadStringArray(autoFillSettingsNode, "BaseUnitKeyWords");
            WallUnitKeyWords = ReadStringArray(autoFillSettingsNode, "WallUnitKeyWords");
            TtypeKeyPhrases = ReadStringArray(autoFillSettingsNode, "TtypeKeyPhrases");
            TtypeKeyWords = ReadStringArray(autoFillSettingsNode, "TtypeKeyWords");
            string[] abbreviations = ReadStringArray(autoFillSettingsNode, "Abbreviations");
            AbbreviationDefinitions = String.Join(Environment.NewLine, abbreviations);
            InsignificantWords = ReadStringArray(autoFillSettingsNode, "InsignificantWords");
            InsignificantWordsPreceededByNumbers = ReadStringArray(autoFillSettingsNode, "InsignificantWordsPreceededByNumbers");
            RogueWords = ReadStringArray(autoFillSettingsNode, "RogueWords");

            //Read individual parameters
            PotentialMatchAcceptanceThreshold = autoFillSettingsNode.GetNodeDouble("PotentialMatchAcceptanceThreshold", 0.0);
            SignificanceOfMatchingKeyPhrases = autoFillSettingsNode.GetNodeDouble("SignificanceOfMatchingKeyPhrases", 0.0);
            SignificanceOfKeyPhrasesBeingNearStart = autoFillSettingsNode.GetNodeDouble("SignificanceOfKeyPhrasesBeingNearStart", 0.0);
            SignificanceOfNumWordsInBestMatchingPhrase = autoFillSettingsNode.GetNodeDouble("SignificanceOfNumWordsInBestMatchingPhrase", 0.0);
            SignificanceOfNumMatchingPhrasesOverTwoWords = autoFillSettingsNode.GetNodeDouble("SignificanceOfNumMatchingPhrasesOverTwoWords", 0.0);
            SignificanceOfNumMatchingKeyWords = autoFillSettingsNode.GetNodeDouble("SignificanceOfNumMatchingKeyWords", 0.0);
            SignificanceOfNumOrdinaryMatches = autoFillSettingsNode.GetNodeDouble("SignificanceOfNumOrdinaryMatches", 0.0);
            SignificanceOfNumMismatchingKeyWords = autoFillSettingsNode.GetNodeDouble("SignificanceOfNumMismatchingKeyWords", 0.0);
            SignificanceOfNumUnmatchedOrdinaryWords = autoFillSettingsNode.GetNodeDouble("SignificanceOfNumUnmatchedOrdinaryWords", 0.0);
            SignificanceOfNumMatchingRogueWords = autoFillSettingsNode.GetNodeDouble("SignificanceOfNumMatchingRogueWords", 0.0);
        }

        /// <summary>
        /// The path label + "/Text", for example "RogueWords/Text", matches the Text children of
        /// that section. A section with no Text nodes gives an empty array, which clears the
        /// matching text box. Empty Text elements are skipped.
        /// </summary>
        private static string[] ReadStringArray(XmlNode xmlNode, string label)
        {
            XmlNodeList strings = xmlNode.SelectNodes(label + "/Text");
            if (strings == null)
                throw new Exception("XML does not contain node \"" + label + "\"");

            List<string> list = new List<string>();
            foreach (XmlNode node in strings)
            {
                string text = node.InnerText;
                if (!String.IsNullOrEmpty(text))
                    list.Add(text);
            }

            return list.ToArray();
        }

        #endregion


        #region GUI messages

        /// <summary>
        /// Closing with Cancel or the window's close box skips validation and leaves the
        /// configuration object untouched.
        /// </summary>
        private void ConfigureAutoFillDataForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
				return;

			//Before closing the form, make sure the data is valid
			if (!CollectData())
				e.Cancel = true;
        }

        /// <summary>
        /// Scroll is raised only by the user moving the slider, so the report follows the slider
        /// while it is dragged.
        /// </summary>
        private void PotentialMatchAcceptanceThresholdTrackBar_Scroll(object sender, EventArgs e)
        {
            UpdateThresholdReport();
        }

        /// <summary>
        /// Writes the current control contents, including unsaved edits, to a chosen file. The
        /// chosen path is remembered in the application settings.
        /// </summary>
        private void SaveSettingsButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog()
            {
                Title = "Save Auto-Fill Settings",
                Filter = "Auto-Fill Settings|*.TELMERIXAutoFill",
                DefaultExt = ".TELMERIXAutoFill",
                CheckPathExists = true
            };

            using (SaveFileDialog saveFileDialog = dialog)
            {
                //Default to previous directory
                string initialDirectory = "";
                // GetDirectoryName throws for invalid characters or overlong paths in the stored
                // setting. Those cases are ignored, and the dialog's default folder is used.
                try { initialDirectory = Path.GetDirectoryName(Properties.Settings.Default.LastAutoSettingsFile); }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }
                if (!String.IsNullOrEmpty(initialDirectory))
                    saveFileDialog.InitialDirectory = initialDirectory;

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                //Store the file name
                Properties.Settings.Default.LastAutoSettingsFile = saveFileDialog.FileName;
                Properties.Settings.Default.Save();

                SaveAutoFillSettings(saveFileDialog.FileName);
            }

            return;
        }

        /// <summary>
        /// Offers the last settings file's name and folder, then loads the chosen file into the
        /// controls.
        /// </summary>
        private void LoadSettingsButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Title = "Select Auto-Fill Settings File",
                Filter = "Auto-Fill Settings (*.TELMERIXAutoFill)|*.TELMERIXAutoFill|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false
            };

            using (OpenFileDialog openFileDialog = dialog)
            {
                // File.Exists is false for a null, empty or missing path, so the name is filled in
                // only when that file is still there.
                if (File.Exists(Properties.Settings.Default.LastAutoSettingsFile))
                    openFileDialog.FileName = Path.GetFileName(Properties.Settings.Default.LastAutoSettingsFile);

                //Default to previous directory
                try { openFileDialog.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.LastAutoSettingsFile); }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //Store the file name
                    Properties.Settings.Default.LastAutoSettingsFile = openFileDialog.FileName;
                    Properties.Settings.Default.Save();

                    LoadAutoFillSettings(openFileDialog.FileName);
                }
            }

            return;
        }

        /// <summary>
        /// Each press creates a new analysis manager from the arrays passed to Init, so edits made
        /// on this form do not change what is analysed.
        /// </summary>
        private void AnalyseDefinitionsButton_Click(object sender, EventArgs e)
        {
            //Run the analysis only when the button is pressed
            DataAnalysisManager dataAnalysisManager = new DataAnalysisManager();
			dataAnalysisManager.Analyse(_baseUnitDefinitions, _wallUnitDefinitions, _pricingDefinitionTitles);
            
            //Replace any existing analysis form with a new one
            if (_definitionsAnalysisForm != null)
                _definitionsAnalysisForm.Dispose();
            _definitionsAnalysisForm = new DefinitionsAnalysisForm();
            _definitionsAnalysisForm.Init(dataAnalysisManager);
            // Show with this form as owner opens the analysis window without blocking, so both
            // windows can be used at once.
            _definitionsAnalysisForm.Show(this);            
        }

        #endregion
    }
}
