/*
 * Fills a tabbed analysis dialog with word, phrase and abbreviation counts held by a
 * DataAnalysisManager. Init runs after construction. It switches off column auto-sizing on every
 * grid, fills each grid from a string-to-count dictionary through one of three fill helpers, and
 * then restores auto-sizing. On any tab whose pricing tally is empty, it collapses the right-hand
 * pricing pane instead of filling it. A shared Resize handler stretches each grid to the width of
 * its FlowLayoutPanel and to the height left below its label, and the wait cursor spans the gap
 * between a tab starting to be selected and the selection changing.
 */
using System;
using GeneralUserInterfaceComponents;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelsaRix.ProjectData;


namespace WelsaRix.UserInterface.Forms
{
    internal partial class DefinitionsAnalysisForm : Form
    {
        public DefinitionsAnalysisForm()
        {
            InitializeComponent();

            // Splitters are placed from the container widths that InitializeComponent leaves. The
            // outer split gives two thirds to the base/wall pair and one third to the common-words
            // list: a width of 852 puts the splitter at 568. The other splits are halved.
            DistinguishingWordsFromCommonWordsSplitContainer.SplitterDistance = DistinguishingWordsFromCommonWordsSplitContainer.Width * 2 / 3;
            DistinguishingWordsSplitContainer.SplitterDistance = DistinguishingWordsSplitContainer.Width / 2;
            PhrasesSplitContainer.SplitterDistance = PhrasesSplitContainer.Width / 2;
            WordsSplitContainer.SplitterDistance = WordsSplitContainer.Width / 2;
            AbbreviationsSplitContainer.SplitterDistance = AbbreviationsSplitContainer.Width / 2;
        }


        public void Init(DataAnalysisManager dataAnalysisManager)
        {
            // Paired with the Cursor.End call at the end of this method, so the wait cursor lasts
            // for the whole fill.
            ApplicationWait.Cursor.Begin();


            // Suspend auto sizing while the grids are populated for faster performance.
            SuspendAutoSize(BaseUnitWordsDataGridView);
            SuspendAutoSize(WallUnitWordsDataGridView);
            SuspendAutoSize(BaseAndWallUnitsWordsDataGridView);
            SuspendAutoSize(BaseAndWallUnitPhrasesDataGridView);
            SuspendAutoSize(PricingPhrasesDataGridView);
            SuspendAutoSize(UnitWordsDataGridView);
            SuspendAutoSize(PricingWordsDataGridView);
            SuspendAutoSize(UnitAbbreviationsDataGridView);
            SuspendAutoSize(PricingAbbreviationsDataGridView);


            // Distinguishing words.
            FillGridFromWordTally(BaseUnitWordsDataGridView, dataAnalysisManager.BaseUnitDistinguishingWords);
            FillGridFromWordTally(WallUnitWordsDataGridView, dataAnalysisManager.WallUnitDistinguishingWords);
            FillDoubleTallyGridFromWordTally(BaseAndWallUnitsWordsDataGridView, dataAnalysisManager.BaseAndWallUnitCommonWords);


            // Phrases.
            FillTwoWayInclusiveGridFromWordTally(BaseAndWallUnitPhrasesDataGridView, dataAnalysisManager.BaseUnitDefinitionPhrases, dataAnalysisManager.WallUnitDefinitionPhrases);
            // With no pricing phrases, the pricing grid stays empty and its pane is collapsed, so
            // the unit phrase list takes the whole tab; the words and abbreviations tabs below
            // follow the same rule.
            if (dataAnalysisManager.PricingPhrases.Any())
                FillGridFromWordTally(PricingPhrasesDataGridView, dataAnalysisManager.PricingPhrases);
            else
                PhrasesSplitContainer.Panel2Collapsed = true;


            // Words.
            FillTwoWayInclusiveGridFromWordTally(UnitWordsDataGridView, dataAnalysisManager.BaseUnitDefinitionWords, dataAnalysisManager.WallUnitDefinitionWords);
            if (dataAnalysisManager.PricingWords.Any())
                FillGridFromWordTally(PricingWordsDataGridView, dataAnalysisManager.PricingWords);
            else
                WordsSplitContainer.Panel2Collapsed = true;


            // Abbreviations.
            FillTwoWayInclusiveGridFromWordTally(UnitAbbreviationsDataGridView, dataAnalysisManager.BaseUnitDefinitionAbbreviations, dataAnalysisManager.WallUnitDefinitionAbbreviations);
            if (dataAnalysisManager.PricingAbbreviations.Any())
                FillGridFromWordTally(PricingAbbreviationsDataGridView, dataAnalysisManager.PricingAbbreviations);
            else
                AbbreviationsSplitContainer.Panel2Collapsed = true;


            // Resume auto sizing now that the grids have finished populating.
            ResumeAutoSize(BaseUnitWordsDataGridView);
            // Each grid's columns return to the modes the designer set: Fill on the text column
            // and AllCells on every count column.
            ResumeAutoSize(WallUnitWordsDataGridView);
            ResumeAutoSize(BaseAndWallUnitsWordsDataGridView);
            ResumeAutoSize(BaseAndWallUnitPhrasesDataGridView);
            ResumeAutoSize(PricingPhrasesDataGridView);
            ResumeAutoSize(UnitWordsDataGridView);
            ResumeAutoSize(PricingWordsDataGridView);
            ResumeAutoSize(UnitAbbreviationsDataGridView);
            ResumeAutoSize(PricingAbbreviationsDataGridView);
            
            ApplicationWait.Cursor.End();
        }


        /// <summary>
        /// Writes four cells per row: the key, its value in the merged tally, then its count in
        /// wordTally1 and in wordTally2. The grid's columns must be in that order, as Phrase, Both,
        /// Base, Wall or Word, Both, Base, Wall are. Rows follow the enumeration order of the tally
        /// once it has been sorted.
        /// </summary>
        private static void FillTwoWayInclusiveGridFromWordTally(DataGridView grid, Dictionary<string, int> wordTally1, Dictionary<string, int> wordTally2)
        {
            // Amalgamate the two word tallies into one that is Distinct() on the keys, and sort the tally.
            var tally = new Dictionary<string, int>();
            DataAnalysisManager.MergeWordTallies(wordTally1, wordTally2, tally);
            // The ref lets SortWordTallies hand back a different dictionary, and the loop below
            // enumerates whatever tally refers to after the call.
            DataAnalysisManager.SortWordTallies(ref tally);


            // Clear the grid in case it is being overwritten with new data.
            grid.Rows.Clear();


            // Convert the word tally into grid rows.
            var rows = new List<DataGridViewRow>(tally.Count);
            // Rows are collected in a list and added with a single AddRange, rather than inserted
            // into the grid one at a time.
            foreach (var entry in tally)
            {
                var row = new DataGridViewRow();

                var cell1 = new DataGridViewTextBoxCell();
                row.Cells.Add(cell1);
                cell1.Value = entry.Key;

                var cell2 = new DataGridViewTextBoxCell();
                row.Cells.Add(cell2);
                cell2.Value = entry.Value;

                var cell3 = new DataGridViewTextBoxCell();
                row.Cells.Add(cell3);
                // A key can come from only one of the two tallies, so a missing key shows 0. For
                // example, a word counted 3 times in wordTally1 and absent from wordTally2 shows 3
                // and 0 in the last two cells.
                cell3.Value = wordTally1.ContainsKey(entry.Key) ? wordTally1[entry.Key] : 0;

                var cell4 = new DataGridViewTextBoxCell();
                row.Cells.Add(cell4);
                cell4.Value = wordTally2.ContainsKey(entry.Key) ? wordTally2[entry.Key] : 0;

                rows.Add(row);
            }


            // Add the rows to the grid.
            grid.Rows.AddRange(rows.ToArray());
        }


        /// <summary>
        /// Writes two cells per row, the key and its count, in the dictionary's own enumeration
        /// order. No sorting happens here, so any order must already be in the dictionary passed
        /// in.
        /// </summary>
        private static void FillGridFromWordTally(DataGridView grid, Dictionary<string, int> wordTally)
        {
            // Clear the grid in case it is being overwritten with new data.
            grid.Rows.Clear();


            // Convert the word tally into grid rows.
            var rows = new List<DataGridViewRow>(wordTally.Count);
            foreach (var entry in wordTally)
            {
                var row = new DataGridViewRow();

                var cell1 = new DataGridViewTextBoxCell();
                row.Cells.Add(cell1);
                cell1.Value = entry.Key;

                var cell2 = new DataGridViewTextBoxCell();
                row.Cells.Add(cell2);
                cell2.Value = entry.Value;

                rows.Add(row);
            }


            // Add the rows to the grid.
            grid.Rows.AddRange(rows.ToArray());
        }


        /// <summary>
        /// Writes the word, its base count and its wall count, then sorts the rows by descending
        /// total. For row a with 2+3=5 and row b with 4+5=9, the comparer returns 9-5=4, so b comes
        /// first. List.Sort is not stable, so rows with equal totals may appear in any order.
        /// </summary>
        private static void FillDoubleTallyGridFromWordTally(DataGridView grid, Dictionary<string, DataAnalysisManager.DoubleTally> doubleTallies)
        {
            // Clear the grid in case it is being overwritten with new data.
            grid.Rows.Clear();


            // Convert the word tallies into grid rows.
            var rows = new List<DataGridViewRow>(doubleTallies.Count);
            foreach (var entry in doubleTallies)
            {
                var row = new DataGridViewRow();

                var cell1 = new DataGridViewTextBoxCell();
                row.Cells.Add(cell1);
                cell1.Value = entry.Key;

                var cell2 = new DataGridViewTextBoxCell();
                row.Cells.Add(cell2);
                cell2.Value = entry.Value.BaseUnitTally;

                var cell3 = new DataGridViewTextBoxCell();
                row.Cells.Add(cell3);
                cell3.Value = entry.Value.WallUnitTally;

                rows.Add(row);
            }


            // Sort the rows by the sum of their tallies.
            rows.Sort((a, b) => (int)b.Cells[1].Value + (int)b.Cells[2].Value - ((int)a.Cells[1].Value + (int)a.Cells[2].Value));


            // Add the rows to the grid.
            grid.Rows.AddRange(rows.ToArray());
        }


        /// <summary>
        /// Setting every column to None stops each added row from making the grid remeasure cell
        /// widths.
        /// </summary>
        private static void SuspendAutoSize(DataGridView grid) {
            for (int i = 0; i < grid.ColumnCount; i++)
            {
                grid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            }
        }


        /// <summary>
        /// Expects at least one column, since column 0 is set without a bounds check.
        /// </summary>
        private static void ResumeAutoSize(DataGridView grid) {

            // Mimic the behaviour that would be invoked if AutoSizeMode wasn't suspended.
            grid.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            for (int i = 1; i < grid.ColumnCount; i++)
            {
                grid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
        }


        private void GridOwningLayoutPanel_Resize(object sender, EventArgs e)
        {
            var owner = sender as FlowLayoutPanel;
            // Only FlowLayoutPanel senders are handled; any other sender is ignored.
            if (owner == null) return;


            int availableWidth = owner.Width;
            int availableHeight = owner.Height;


            foreach (var grid in owner.Controls.OfType<DataGridView>())
            {
                grid.Width = availableWidth;
                // The grid fills the panel below its own top edge. A panel 721 high with the grid
                // at Y 38 gives 683, which matches the designer's grid size.
                grid.Height = availableHeight - grid.Location.Y;
            }
        }


        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void TabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Ended in TabControl_SelectedIndexChanged, so the wait cursor lasts from the start of
            // a tab change until the new index is set.
            ApplicationWait.Cursor.Begin();
        }



        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplicationWait.Cursor.End();
        }
    }
}
