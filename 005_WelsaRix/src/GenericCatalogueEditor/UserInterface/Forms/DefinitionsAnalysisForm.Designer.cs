using System.Windows.Forms;

namespace WelsaRix.UserInterface.Forms
{
    partial class DefinitionsAnalysisForm
    {
        private Button CloseButton;
        private TabControl TabControl;
        private TabPage PhrasesTabPage;
        private SplitContainer PhrasesSplitContainer;
        private TabPage WordsTabPage;
        private TabPage AbbreviationsTabPage;
        private TabPage DistinguishingWordsTabPage;
        private SplitContainer DistinguishingWordsSplitContainer;
        private FlowLayoutPanel BaseUnitWordsLayoutPanel;
        private Label label3;
        private DataGridView BaseUnitWordsDataGridView;
        private FlowLayoutPanel WallUnitWordsLayoutPanel;
        private Label label4;
        private DataGridView WallUnitWordsDataGridView;
        private DataGridViewTextBoxColumn BaseUnitDistinguishingWords;
        private DataGridViewTextBoxColumn BaseUnitDistinguishingWordCounts;
        private DataGridViewTextBoxColumn WallUnitDistinguishingWords;
        private DataGridViewTextBoxColumn WallUnitDistinguishingWordCounts;
        private SplitContainer DistinguishingWordsFromCommonWordsSplitContainer;
        private FlowLayoutPanel BaseAndWallUnitsWordsFlowLayoutPanel;
        private Label label5;
        private DataGridView BaseAndWallUnitsWordsDataGridView;
        private FlowLayoutPanel BaseAndWallUnitPhrasesFlowLayoutPanel;
        private Label label1;
        private DataGridView BaseAndWallUnitPhrasesDataGridView;
        private FlowLayoutPanel PricingPhrasesflowLayoutPanel;
        private Label label2;
        private DataGridView PricingPhrasesDataGridView;
        private DataGridViewTextBoxColumn BaseAndWallUnitCommonWords;
        private DataGridViewTextBoxColumn BaseUnitCommonWordCount;
        private DataGridViewTextBoxColumn WallUnitCommonWordCount;
        private DataGridViewTextBoxColumn PricingPhrases;
        private DataGridViewTextBoxColumn PricingPhraseCounts;
        private SplitContainer WordsSplitContainer;
        private FlowLayoutPanel UnitWordsFlowLayoutPanel;
        private Label label6;
        private FlowLayoutPanel PricingWordsFlowLayoutPanel;
        private Label label7;
        private DataGridView PricingWordsDataGridView;
        private DataGridViewTextBoxColumn PricingWords;
        private DataGridViewTextBoxColumn PricingWordCounts;
        private SplitContainer AbbreviationsSplitContainer;
        private FlowLayoutPanel UnitAbbreviationsFlowLayoutPanel;
        private Label label8;
        private FlowLayoutPanel PricingAbbreviationsFlowLayoutPanel;
        private Label label9;
        private DataGridView PricingAbbreviationsDataGridView;
        private DataGridViewTextBoxColumn PricingAbbreviations;
        private DataGridViewTextBoxColumn PricingAbbreviationCounts;
        private DataGridView UnitWordsDataGridView;
        private DataGridViewTextBoxColumn Phrase;
        private DataGridViewTextBoxColumn PhraseBoth;
        private DataGridViewTextBoxColumn PhraseBase;
        private DataGridViewTextBoxColumn PhraseWall;
        private DataGridViewTextBoxColumn Word;
        private DataGridViewTextBoxColumn WordBoth;
        private DataGridViewTextBoxColumn WordBase;
        private DataGridViewTextBoxColumn WordWall;
        private DataGridView UnitAbbreviationsDataGridView;
        private DataGridViewTextBoxColumn Abbreviation;
        private DataGridViewTextBoxColumn AbbreviationBoth;
        private DataGridViewTextBoxColumn AbbreviationBase;
        private DataGridViewTextBoxColumn AbbreviationWall;
        private System.ComponentModel.IContainer components = null;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DefinitionsAnalysisForm));
            this.CloseButton = new System.Windows.Forms.Button();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.DistinguishingWordsTabPage = new System.Windows.Forms.TabPage();
            this.DistinguishingWordsFromCommonWordsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.DistinguishingWordsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.BaseUnitWordsLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.BaseUnitWordsDataGridView = new System.Windows.Forms.DataGridView();
            this.BaseUnitDistinguishingWords = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BaseUnitDistinguishingWordCounts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WallUnitWordsLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.WallUnitWordsDataGridView = new System.Windows.Forms.DataGridView();
            this.WallUnitDistinguishingWords = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WallUnitDistinguishingWordCounts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BaseAndWallUnitsWordsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.BaseAndWallUnitsWordsDataGridView = new System.Windows.Forms.DataGridView();
            this.BaseAndWallUnitCommonWords = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BaseUnitCommonWordCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WallUnitCommonWordCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhrasesTabPage = new System.Windows.Forms.TabPage();
            this.PhrasesSplitContainer = new System.Windows.Forms.SplitContainer();
            this.BaseAndWallUnitPhrasesFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.BaseAndWallUnitPhrasesDataGridView = new System.Windows.Forms.DataGridView();
            this.PricingPhrasesflowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.PricingPhrasesDataGridView = new System.Windows.Forms.DataGridView();
            this.PricingPhrases = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PricingPhraseCounts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WordsTabPage = new System.Windows.Forms.TabPage();
            this.WordsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.UnitWordsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.PricingWordsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.PricingWordsDataGridView = new System.Windows.Forms.DataGridView();
            this.PricingWords = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PricingWordCounts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AbbreviationsTabPage = new System.Windows.Forms.TabPage();
            this.AbbreviationsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.UnitAbbreviationsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.PricingAbbreviationsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.PricingAbbreviationsDataGridView = new System.Windows.Forms.DataGridView();
            this.PricingAbbreviations = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PricingAbbreviationCounts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitWordsDataGridView = new System.Windows.Forms.DataGridView();
            this.UnitAbbreviationsDataGridView = new System.Windows.Forms.DataGridView();
            this.Abbreviation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AbbreviationBoth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AbbreviationBase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AbbreviationWall = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Word = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WordBoth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WordBase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WordWall = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Phrase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhraseBoth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhraseBase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhraseWall = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TabControl.SuspendLayout();
            this.DistinguishingWordsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DistinguishingWordsFromCommonWordsSplitContainer)).BeginInit();
            this.DistinguishingWordsFromCommonWordsSplitContainer.Panel1.SuspendLayout();
            this.DistinguishingWordsFromCommonWordsSplitContainer.Panel2.SuspendLayout();
            this.DistinguishingWordsFromCommonWordsSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DistinguishingWordsSplitContainer)).BeginInit();
            this.DistinguishingWordsSplitContainer.Panel1.SuspendLayout();
            this.DistinguishingWordsSplitContainer.Panel2.SuspendLayout();
            this.DistinguishingWordsSplitContainer.SuspendLayout();
            this.BaseUnitWordsLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BaseUnitWordsDataGridView)).BeginInit();
            this.WallUnitWordsLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WallUnitWordsDataGridView)).BeginInit();
            this.BaseAndWallUnitsWordsFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BaseAndWallUnitsWordsDataGridView)).BeginInit();
            this.PhrasesTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PhrasesSplitContainer)).BeginInit();
            this.PhrasesSplitContainer.Panel1.SuspendLayout();
            this.PhrasesSplitContainer.Panel2.SuspendLayout();
            this.PhrasesSplitContainer.SuspendLayout();
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BaseAndWallUnitPhrasesDataGridView)).BeginInit();
            this.PricingPhrasesflowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PricingPhrasesDataGridView)).BeginInit();
            this.WordsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WordsSplitContainer)).BeginInit();
            this.WordsSplitContainer.Panel1.SuspendLayout();
            this.WordsSplitContainer.Panel2.SuspendLayout();
            this.WordsSplitContainer.SuspendLayout();
            this.UnitWordsFlowLayoutPanel.SuspendLayout();
            this.PricingWordsFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PricingWordsDataGridView)).BeginInit();
            this.AbbreviationsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AbbreviationsSplitContainer)).BeginInit();
            this.AbbreviationsSplitContainer.Panel1.SuspendLayout();
            this.AbbreviationsSplitContainer.Panel2.SuspendLayout();
            this.AbbreviationsSplitContainer.SuspendLayout();
            this.UnitAbbreviationsFlowLayoutPanel.SuspendLayout();
            this.PricingAbbreviationsFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PricingAbbreviationsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitWordsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitAbbreviationsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CloseButton.Location = new System.Drawing.Point(784, 780);
            this.CloseButton.Margin = new System.Windows.Forms.Padding(4);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(100, 28);
            this.CloseButton.TabIndex = 11;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // TabControl
            // 
            this.TabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControl.Controls.Add(this.DistinguishingWordsTabPage);
            this.TabControl.Controls.Add(this.PhrasesTabPage);
            this.TabControl.Controls.Add(this.WordsTabPage);
            this.TabControl.Controls.Add(this.AbbreviationsTabPage);
            this.TabControl.Location = new System.Drawing.Point(16, 15);
            this.TabControl.Margin = new System.Windows.Forms.Padding(4);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(868, 758);
            this.TabControl.TabIndex = 12;
            this.TabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            this.TabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.TabControl_Selecting);
            // 
            // DistinguishingWordsTabPage
            // 
            this.DistinguishingWordsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.DistinguishingWordsTabPage.Controls.Add(this.DistinguishingWordsFromCommonWordsSplitContainer);
            this.DistinguishingWordsTabPage.Location = new System.Drawing.Point(4, 25);
            this.DistinguishingWordsTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.DistinguishingWordsTabPage.Name = "DistinguishingWordsTabPage";
            this.DistinguishingWordsTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.DistinguishingWordsTabPage.Size = new System.Drawing.Size(860, 729);
            this.DistinguishingWordsTabPage.TabIndex = 3;
            this.DistinguishingWordsTabPage.Text = "Distinguishing Words";
            // 
            // DistinguishingWordsFromCommonWordsSplitContainer
            // 
            this.DistinguishingWordsFromCommonWordsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DistinguishingWordsFromCommonWordsSplitContainer.Location = new System.Drawing.Point(4, 4);
            this.DistinguishingWordsFromCommonWordsSplitContainer.Margin = new System.Windows.Forms.Padding(4);
            this.DistinguishingWordsFromCommonWordsSplitContainer.Name = "DistinguishingWordsFromCommonWordsSplitContainer";
            // 
            // DistinguishingWordsFromCommonWordsSplitContainer.Panel1
            // 
            this.DistinguishingWordsFromCommonWordsSplitContainer.Panel1.Controls.Add(this.DistinguishingWordsSplitContainer);
            // 
            // DistinguishingWordsFromCommonWordsSplitContainer.Panel2
            // 
            this.DistinguishingWordsFromCommonWordsSplitContainer.Panel2.Controls.Add(this.BaseAndWallUnitsWordsFlowLayoutPanel);
            this.DistinguishingWordsFromCommonWordsSplitContainer.Size = new System.Drawing.Size(852, 721);
            this.DistinguishingWordsFromCommonWordsSplitContainer.SplitterDistance = 565;
            this.DistinguishingWordsFromCommonWordsSplitContainer.SplitterWidth = 5;
            this.DistinguishingWordsFromCommonWordsSplitContainer.TabIndex = 2;
            // 
            // DistinguishingWordsSplitContainer
            // 
            this.DistinguishingWordsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DistinguishingWordsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.DistinguishingWordsSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.DistinguishingWordsSplitContainer.Name = "DistinguishingWordsSplitContainer";
            // 
            // DistinguishingWordsSplitContainer.Panel1
            // 
            this.DistinguishingWordsSplitContainer.Panel1.Controls.Add(this.BaseUnitWordsLayoutPanel);
            // 
            // DistinguishingWordsSplitContainer.Panel2
            // 
            this.DistinguishingWordsSplitContainer.Panel2.Controls.Add(this.WallUnitWordsLayoutPanel);
            this.DistinguishingWordsSplitContainer.Size = new System.Drawing.Size(565, 721);
            this.DistinguishingWordsSplitContainer.SplitterDistance = 281;
            this.DistinguishingWordsSplitContainer.SplitterWidth = 5;
            this.DistinguishingWordsSplitContainer.TabIndex = 1;
            // 
            // BaseUnitWordsLayoutPanel
            // 
            this.BaseUnitWordsLayoutPanel.Controls.Add(this.label3);
            this.BaseUnitWordsLayoutPanel.Controls.Add(this.BaseUnitWordsDataGridView);
            this.BaseUnitWordsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseUnitWordsLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.BaseUnitWordsLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BaseUnitWordsLayoutPanel.Name = "BaseUnitWordsLayoutPanel";
            this.BaseUnitWordsLayoutPanel.Size = new System.Drawing.Size(281, 721);
            this.BaseUnitWordsLayoutPanel.TabIndex = 1;
            this.BaseUnitWordsLayoutPanel.Resize += new System.EventHandler(this.GridOwningLayoutPanel_Resize);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 0);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(272, 34);
            this.label3.TabIndex = 0;
            this.label3.Text = "Words that appear in BaseUnit.txt but not WallUnit.txt, along with their frequenc" +
    "y:";
            // 
            // BaseUnitWordsDataGridView
            // 
            this.BaseUnitWordsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.BaseUnitWordsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BaseUnitDistinguishingWords,
            this.BaseUnitDistinguishingWordCounts});
            this.BaseUnitWordsDataGridView.Location = new System.Drawing.Point(0, 38);
            this.BaseUnitWordsDataGridView.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.BaseUnitWordsDataGridView.Name = "BaseUnitWordsDataGridView";
            this.BaseUnitWordsDataGridView.RowHeadersVisible = false;
            this.BaseUnitWordsDataGridView.Size = new System.Drawing.Size(277, 683);
            this.BaseUnitWordsDataGridView.TabIndex = 1;
            // 
            // BaseUnitDistinguishingWords
            // 
            this.BaseUnitDistinguishingWords.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.BaseUnitDistinguishingWords.HeaderText = "Word";
            this.BaseUnitDistinguishingWords.Name = "BaseUnitDistinguishingWords";
            // 
            // BaseUnitDistinguishingWordCounts
            // 
            this.BaseUnitDistinguishingWordCounts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.BaseUnitDistinguishingWordCounts.HeaderText = "Count";
            this.BaseUnitDistinguishingWordCounts.Name = "BaseUnitDistinguishingWordCounts";
            this.BaseUnitDistinguishingWordCounts.Width = 74;
            // 
            // WallUnitWordsLayoutPanel
            // 
            this.WallUnitWordsLayoutPanel.Controls.Add(this.label4);
            this.WallUnitWordsLayoutPanel.Controls.Add(this.WallUnitWordsDataGridView);
            this.WallUnitWordsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WallUnitWordsLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.WallUnitWordsLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.WallUnitWordsLayoutPanel.Name = "WallUnitWordsLayoutPanel";
            this.WallUnitWordsLayoutPanel.Size = new System.Drawing.Size(279, 721);
            this.WallUnitWordsLayoutPanel.TabIndex = 2;
            this.WallUnitWordsLayoutPanel.Resize += new System.EventHandler(this.GridOwningLayoutPanel_Resize);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 0);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(267, 34);
            this.label4.TabIndex = 1;
            this.label4.Text = "Words that appear in WallUnit.txt but not BaseUnit.txt, along with their frequenc" +
    "y:";
            // 
            // WallUnitWordsDataGridView
            // 
            this.WallUnitWordsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.WallUnitWordsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.WallUnitDistinguishingWords,
            this.WallUnitDistinguishingWordCounts});
            this.WallUnitWordsDataGridView.Location = new System.Drawing.Point(0, 38);
            this.WallUnitWordsDataGridView.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.WallUnitWordsDataGridView.Name = "WallUnitWordsDataGridView";
            this.WallUnitWordsDataGridView.RowHeadersVisible = false;
            this.WallUnitWordsDataGridView.Size = new System.Drawing.Size(273, 683);
            this.WallUnitWordsDataGridView.TabIndex = 1;
            // 
            // WallUnitDistinguishingWords
            // 
            this.WallUnitDistinguishingWords.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.WallUnitDistinguishingWords.HeaderText = "Word";
            this.WallUnitDistinguishingWords.Name = "WallUnitDistinguishingWords";
            // 
            // WallUnitDistinguishingWordCounts
            // 
            this.WallUnitDistinguishingWordCounts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.WallUnitDistinguishingWordCounts.HeaderText = "Count";
            this.WallUnitDistinguishingWordCounts.Name = "WallUnitDistinguishingWordCounts";
            this.WallUnitDistinguishingWordCounts.Width = 74;
            // 
            // BaseAndWallUnitsWordsFlowLayoutPanel
            // 
            this.BaseAndWallUnitsWordsFlowLayoutPanel.Controls.Add(this.label5);
            this.BaseAndWallUnitsWordsFlowLayoutPanel.Controls.Add(this.BaseAndWallUnitsWordsDataGridView);
            this.BaseAndWallUnitsWordsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseAndWallUnitsWordsFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.BaseAndWallUnitsWordsFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BaseAndWallUnitsWordsFlowLayoutPanel.Name = "BaseAndWallUnitsWordsFlowLayoutPanel";
            this.BaseAndWallUnitsWordsFlowLayoutPanel.Size = new System.Drawing.Size(282, 721);
            this.BaseAndWallUnitsWordsFlowLayoutPanel.TabIndex = 3;
            this.BaseAndWallUnitsWordsFlowLayoutPanel.Resize += new System.EventHandler(this.GridOwningLayoutPanel_Resize);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 0);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(251, 51);
            this.label5.TabIndex = 1;
            this.label5.Text = "Words that appear in both WallUnit.txt and BaseUnit.txt, along with their frequen" +
    "cy in each:";
            // 
            // BaseAndWallUnitsWordsDataGridView
            // 
            this.BaseAndWallUnitsWordsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.BaseAndWallUnitsWordsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BaseAndWallUnitCommonWords,
            this.BaseUnitCommonWordCount,
            this.WallUnitCommonWordCount});
            this.BaseAndWallUnitsWordsDataGridView.Location = new System.Drawing.Point(0, 55);
            this.BaseAndWallUnitsWordsDataGridView.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.BaseAndWallUnitsWordsDataGridView.Name = "BaseAndWallUnitsWordsDataGridView";
            this.BaseAndWallUnitsWordsDataGridView.RowHeadersVisible = false;
            this.BaseAndWallUnitsWordsDataGridView.Size = new System.Drawing.Size(280, 667);
            this.BaseAndWallUnitsWordsDataGridView.TabIndex = 1;
            // 
            // BaseAndWallUnitCommonWords
            // 
            this.BaseAndWallUnitCommonWords.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.BaseAndWallUnitCommonWords.HeaderText = "Word";
            this.BaseAndWallUnitCommonWords.Name = "BaseAndWallUnitCommonWords";
            // 
            // BaseUnitCommonWordCount
            // 
            this.BaseUnitCommonWordCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.BaseUnitCommonWordCount.HeaderText = "Base";
            this.BaseUnitCommonWordCount.Name = "BaseUnitCommonWordCount";
            this.BaseUnitCommonWordCount.Width = 69;
            // 
            // WallUnitCommonWordCount
            // 
            this.WallUnitCommonWordCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.WallUnitCommonWordCount.HeaderText = "Wall";
            this.WallUnitCommonWordCount.Name = "WallUnitCommonWordCount";
            this.WallUnitCommonWordCount.Width = 64;
            // 
            // PhrasesTabPage
            // 
            this.PhrasesTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.PhrasesTabPage.Controls.Add(this.PhrasesSplitContainer);
            this.PhrasesTabPage.Location = new System.Drawing.Point(4, 25);
            this.PhrasesTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.PhrasesTabPage.Name = "PhrasesTabPage";
            this.PhrasesTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.PhrasesTabPage.Size = new System.Drawing.Size(860, 729);
            this.PhrasesTabPage.TabIndex = 0;
            this.PhrasesTabPage.Text = "Phrases";
            // 
            // PhrasesSplitContainer
            // 
            this.PhrasesSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PhrasesSplitContainer.Location = new System.Drawing.Point(4, 4);
            this.PhrasesSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.PhrasesSplitContainer.Name = "PhrasesSplitContainer";
            // 
            // PhrasesSplitContainer.Panel1
            // 
            this.PhrasesSplitContainer.Panel1.Controls.Add(this.BaseAndWallUnitPhrasesFlowLayoutPanel);
            // 
            // PhrasesSplitContainer.Panel2
            // 
            this.PhrasesSplitContainer.Panel2.Controls.Add(this.PricingPhrasesflowLayoutPanel);
            this.PhrasesSplitContainer.Size = new System.Drawing.Size(852, 721);
            this.PhrasesSplitContainer.SplitterDistance = 425;
            this.PhrasesSplitContainer.SplitterWidth = 5;
            this.PhrasesSplitContainer.TabIndex = 0;
            // 
            // BaseAndWallUnitPhrasesFlowLayoutPanel
            // 
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.Controls.Add(this.label1);
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.Controls.Add(this.BaseAndWallUnitPhrasesDataGridView);
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.Name = "BaseAndWallUnitPhrasesFlowLayoutPanel";
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.Size = new System.Drawing.Size(425, 721);
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.TabIndex = 2;
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.Resize += new System.EventHandler(this.GridOwningLayoutPanel_Resize);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(397, 34);
            this.label1.TabIndex = 0;
            this.label1.Text = "Phrases that appear in BaseUnit.txt or WallUnit.txt, along with their frequency:" +
    "";
            // 
            // BaseAndWallUnitPhrasesDataGridView
            // 
            this.BaseAndWallUnitPhrasesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.BaseAndWallUnitPhrasesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Phrase,
            this.PhraseBoth,
            this.PhraseBase,
            this.PhraseWall});
            this.BaseAndWallUnitPhrasesDataGridView.Location = new System.Drawing.Point(0, 38);
            this.BaseAndWallUnitPhrasesDataGridView.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.BaseAndWallUnitPhrasesDataGridView.Name = "BaseAndWallUnitPhrasesDataGridView";
            this.BaseAndWallUnitPhrasesDataGridView.RowHeadersVisible = false;
            this.BaseAndWallUnitPhrasesDataGridView.Size = new System.Drawing.Size(424, 683);
            this.BaseAndWallUnitPhrasesDataGridView.TabIndex = 1;
            // 
            // PricingPhrasesflowLayoutPanel
            // 
            this.PricingPhrasesflowLayoutPanel.Controls.Add(this.label2);
            this.PricingPhrasesflowLayoutPanel.Controls.Add(this.PricingPhrasesDataGridView);
            this.PricingPhrasesflowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PricingPhrasesflowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.PricingPhrasesflowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.PricingPhrasesflowLayoutPanel.Name = "PricingPhrasesflowLayoutPanel";
            this.PricingPhrasesflowLayoutPanel.Size = new System.Drawing.Size(422, 721);
            this.PricingPhrasesflowLayoutPanel.TabIndex = 2;
            this.PricingPhrasesflowLayoutPanel.Resize += new System.EventHandler(this.GridOwningLayoutPanel_Resize);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 0);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(390, 34);
            this.label2.TabIndex = 0;
            this.label2.Text = "Phrases that appear in current pricing definitions, along with their frequency:";
            // 
            // PricingPhrasesDataGridView
            // 
            this.PricingPhrasesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PricingPhrasesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PricingPhrases,
            this.PricingPhraseCounts});
            this.PricingPhrasesDataGridView.Location = new System.Drawing.Point(0, 38);
            this.PricingPhrasesDataGridView.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.PricingPhrasesDataGridView.Name = "PricingPhrasesDataGridView";
            this.PricingPhrasesDataGridView.RowHeadersVisible = false;
            this.PricingPhrasesDataGridView.Size = new System.Drawing.Size(420, 683);
            this.PricingPhrasesDataGridView.TabIndex = 1;
            // 
            // PricingPhrases
            // 
            this.PricingPhrases.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PricingPhrases.HeaderText = "Phrase";
            this.PricingPhrases.Name = "PricingPhrases";
            // 
            // PricingPhraseCounts
            // 
            this.PricingPhraseCounts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PricingPhraseCounts.HeaderText = "Count";
            this.PricingPhraseCounts.Name = "PricingPhraseCounts";
            this.PricingPhraseCounts.Width = 74;
            // 
            // WordsTabPage
            // 
            this.WordsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.WordsTabPage.Controls.Add(this.WordsSplitContainer);
            this.WordsTabPage.Location = new System.Drawing.Point(4, 25);
            this.WordsTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.WordsTabPage.Name = "WordsTabPage";
            this.WordsTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.WordsTabPage.Size = new System.Drawing.Size(860, 729);
            this.WordsTabPage.TabIndex = 1;
            this.WordsTabPage.Text = "Words";
            // 
            // WordsSplitContainer
            // 
            this.WordsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WordsSplitContainer.Location = new System.Drawing.Point(4, 4);
            this.WordsSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.WordsSplitContainer.Name = "WordsSplitContainer";
            // 
            // WordsSplitContainer.Panel1
            // 
            this.WordsSplitContainer.Panel1.Controls.Add(this.UnitWordsFlowLayoutPanel);
            // 
            // WordsSplitContainer.Panel2
            // 
            this.WordsSplitContainer.Panel2.Controls.Add(this.PricingWordsFlowLayoutPanel);
            this.WordsSplitContainer.Size = new System.Drawing.Size(852, 721);
            this.WordsSplitContainer.SplitterDistance = 425;
            this.WordsSplitContainer.SplitterWidth = 5;
            this.WordsSplitContainer.TabIndex = 1;
            // 
            // UnitWordsFlowLayoutPanel
            // 
            this.UnitWordsFlowLayoutPanel.Controls.Add(this.label6);
            this.UnitWordsFlowLayoutPanel.Controls.Add(this.UnitWordsDataGridView);
            this.UnitWordsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UnitWordsFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.UnitWordsFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.UnitWordsFlowLayoutPanel.Name = "UnitWordsFlowLayoutPanel";
            this.UnitWordsFlowLayoutPanel.Size = new System.Drawing.Size(425, 721);
            this.UnitWordsFlowLayoutPanel.TabIndex = 2;
            this.UnitWordsFlowLayoutPanel.Resize += new System.EventHandler(this.GridOwningLayoutPanel_Resize);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 0);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(414, 34);
            this.label6.TabIndex = 0;
            this.label6.Text = "Words that appear in BaseUnit.txt or WallUnit.txt, along with their frequency:";
            // 
            // PricingWordsFlowLayoutPanel
            // 
            this.PricingWordsFlowLayoutPanel.Controls.Add(this.label7);
            this.PricingWordsFlowLayoutPanel.Controls.Add(this.PricingWordsDataGridView);
            this.PricingWordsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PricingWordsFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.PricingWordsFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.PricingWordsFlowLayoutPanel.Name = "PricingWordsFlowLayoutPanel";
            this.PricingWordsFlowLayoutPanel.Size = new System.Drawing.Size(422, 721);
            this.PricingWordsFlowLayoutPanel.TabIndex = 2;
            this.PricingWordsFlowLayoutPanel.Resize += new System.EventHandler(this.GridOwningLayoutPanel_Resize);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 0);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(411, 34);
            this.label7.TabIndex = 0;
            this.label7.Text = "Words that appear in current pricing definitions, along with their frequency:";
            // 
            // PricingWordsDataGridView
            // 
            this.PricingWordsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PricingWordsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PricingWords,
            this.PricingWordCounts});
            this.PricingWordsDataGridView.Location = new System.Drawing.Point(0, 38);
            this.PricingWordsDataGridView.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.PricingWordsDataGridView.Name = "PricingWordsDataGridView";
            this.PricingWordsDataGridView.RowHeadersVisible = false;
            this.PricingWordsDataGridView.Size = new System.Drawing.Size(420, 687);
            this.PricingWordsDataGridView.TabIndex = 1;
            // 
            // PricingWords
            // 
            this.PricingWords.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PricingWords.HeaderText = "Word";
            this.PricingWords.Name = "PricingWords";
            // 
            // PricingWordCounts
            // 
            this.PricingWordCounts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PricingWordCounts.HeaderText = "Count";
            this.PricingWordCounts.Name = "PricingWordCounts";
            this.PricingWordCounts.Width = 74;
            // 
            // AbbreviationsTabPage
            // 
            this.AbbreviationsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.AbbreviationsTabPage.Controls.Add(this.AbbreviationsSplitContainer);
            this.AbbreviationsTabPage.Location = new System.Drawing.Point(4, 25);
            this.AbbreviationsTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.AbbreviationsTabPage.Name = "AbbreviationsTabPage";
            this.AbbreviationsTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.AbbreviationsTabPage.Size = new System.Drawing.Size(860, 729);
            this.AbbreviationsTabPage.TabIndex = 2;
            this.AbbreviationsTabPage.Text = "Abbreviations";
            // 
            // AbbreviationsSplitContainer
            // 
            this.AbbreviationsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AbbreviationsSplitContainer.Location = new System.Drawing.Point(4, 4);
            this.AbbreviationsSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.AbbreviationsSplitContainer.Name = "AbbreviationsSplitContainer";
            // 
            // AbbreviationsSplitContainer.Panel1
            // 
            this.AbbreviationsSplitContainer.Panel1.Controls.Add(this.UnitAbbreviationsFlowLayoutPanel);
            // 
            // AbbreviationsSplitContainer.Panel2
            // 
            this.AbbreviationsSplitContainer.Panel2.Controls.Add(this.PricingAbbreviationsFlowLayoutPanel);
            this.AbbreviationsSplitContainer.Size = new System.Drawing.Size(852, 721);
            this.AbbreviationsSplitContainer.SplitterDistance = 425;
            this.AbbreviationsSplitContainer.SplitterWidth = 5;
            this.AbbreviationsSplitContainer.TabIndex = 1;
            // 
            // UnitAbbreviationsFlowLayoutPanel
            // 
            this.UnitAbbreviationsFlowLayoutPanel.Controls.Add(this.label8);
            this.UnitAbbreviationsFlowLayoutPanel.Controls.Add(this.UnitAbbreviationsDataGridView);
            this.UnitAbbreviationsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UnitAbbreviationsFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.UnitAbbreviationsFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.UnitAbbreviationsFlowLayoutPanel.Name = "UnitAbbreviationsFlowLayoutPanel";
            this.UnitAbbreviationsFlowLayoutPanel.Size = new System.Drawing.Size(425, 721);
            this.UnitAbbreviationsFlowLayoutPanel.TabIndex = 2;
            this.UnitAbbreviationsFlowLayoutPanel.Resize += new System.EventHandler(this.GridOwningLayoutPanel_Resize);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 0);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(403, 34);
            this.label8.TabIndex = 0;
            this.label8.Text = "Abbreviations that appear in BaseUnit.txt or WallUnit.txt, along with their frequ" +
    "ency:";
            // 
            // PricingAbbreviationsFlowLayoutPanel
            // 
            this.PricingAbbreviationsFlowLayoutPanel.Controls.Add(this.label9);
            this.PricingAbbreviationsFlowLayoutPanel.Controls.Add(this.PricingAbbreviationsDataGridView);
            this.PricingAbbreviationsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PricingAbbreviationsFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.PricingAbbreviationsFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.PricingAbbreviationsFlowLayoutPanel.Name = "PricingAbbreviationsFlowLayoutPanel";
            this.PricingAbbreviationsFlowLayoutPanel.Size = new System.Drawing.Size(422, 721);
            this.PricingAbbreviationsFlowLayoutPanel.TabIndex = 2;
            this.PricingAbbreviationsFlowLayoutPanel.Resize += new System.EventHandler(this.GridOwningLayoutPanel_Resize);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(4, 0);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(396, 34);
            this.label9.TabIndex = 0;
            this.label9.Text = "Abbreviations that appear in current pricing definitions, along with their freque" +
    "ncy:";
            // 
            // PricingAbbreviationsDataGridView
            // 
            this.PricingAbbreviationsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PricingAbbreviationsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PricingAbbreviations,
            this.PricingAbbreviationCounts});
            this.PricingAbbreviationsDataGridView.Location = new System.Drawing.Point(0, 38);
            this.PricingAbbreviationsDataGridView.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.PricingAbbreviationsDataGridView.Name = "PricingAbbreviationsDataGridView";
            this.PricingAbbreviationsDataGridView.RowHeadersVisible = false;
            this.PricingAbbreviationsDataGridView.Size = new System.Drawing.Size(420, 683);
            this.PricingAbbreviationsDataGridView.TabIndex = 1;
            // 
            // PricingAbbreviations
            // 
            this.PricingAbbreviations.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PricingAbbreviations.HeaderText = "Abbreviation";
            this.PricingAbbreviations.Name = "PricingAbbreviations";
            // 
            // PricingAbbreviationCounts
            // 
            this.PricingAbbreviationCounts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PricingAbbreviationCounts.HeaderText = "Count";
            this.PricingAbbreviationCounts.Name = "PricingAbbreviationCounts";
            this.PricingAbbreviationCounts.Width = 74;
            // 
            // UnitWordsDataGridView
            // 
            this.UnitWordsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.UnitWordsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Word,
            this.WordBoth,
            this.WordBase,
            this.WordWall});
            this.UnitWordsDataGridView.Location = new System.Drawing.Point(0, 38);
            this.UnitWordsDataGridView.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.UnitWordsDataGridView.Name = "UnitWordsDataGridView";
            this.UnitWordsDataGridView.RowHeadersVisible = false;
            this.UnitWordsDataGridView.Size = new System.Drawing.Size(424, 683);
            this.UnitWordsDataGridView.TabIndex = 2;
            // 
            // UnitAbbreviationsDataGridView
            // 
            this.UnitAbbreviationsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.UnitAbbreviationsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Abbreviation,
            this.AbbreviationBoth,
            this.AbbreviationBase,
            this.AbbreviationWall});
            this.UnitAbbreviationsDataGridView.Location = new System.Drawing.Point(0, 38);
            this.UnitAbbreviationsDataGridView.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.UnitAbbreviationsDataGridView.Name = "UnitAbbreviationsDataGridView";
            this.UnitAbbreviationsDataGridView.RowHeadersVisible = false;
            this.UnitAbbreviationsDataGridView.Size = new System.Drawing.Size(424, 683);
            this.UnitAbbreviationsDataGridView.TabIndex = 3;
            // 
            // Abbreviation
            // 
            this.Abbreviation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Abbreviation.HeaderText = "Abbreviation";
            this.Abbreviation.Name = "Abbreviation";
            // 
            // AbbreviationBoth
            // 
            this.AbbreviationBoth.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.AbbreviationBoth.HeaderText = "Both";
            this.AbbreviationBoth.Name = "AbbreviationBoth";
            this.AbbreviationBoth.Width = 66;
            // 
            // AbbreviationBase
            // 
            this.AbbreviationBase.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.AbbreviationBase.HeaderText = "Base";
            this.AbbreviationBase.Name = "AbbreviationBase";
            this.AbbreviationBase.Width = 69;
            // 
            // AbbreviationWall
            // 
            this.AbbreviationWall.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.AbbreviationWall.HeaderText = "Wall";
            this.AbbreviationWall.Name = "AbbreviationWall";
            this.AbbreviationWall.Width = 64;
            // 
            // Word
            // 
            this.Word.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Word.HeaderText = "Word";
            this.Word.Name = "Word";
            // 
            // WordBoth
            // 
            this.WordBoth.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.WordBoth.HeaderText = "Both";
            this.WordBoth.Name = "WordBoth";
            this.WordBoth.Width = 66;
            // 
            // WordBase
            // 
            this.WordBase.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.WordBase.HeaderText = "Base";
            this.WordBase.Name = "WordBase";
            this.WordBase.Width = 69;
            // 
            // WordWall
            // 
            this.WordWall.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.WordWall.HeaderText = "Wall";
            this.WordWall.Name = "WordWall";
            this.WordWall.Width = 64;
            // 
            // Phrase
            // 
            this.Phrase.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Phrase.HeaderText = "Phrase";
            this.Phrase.Name = "Phrase";
            // 
            // PhraseBoth
            // 
            this.PhraseBoth.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PhraseBoth.HeaderText = "Both";
            this.PhraseBoth.Name = "PhraseBoth";
            this.PhraseBoth.Width = 66;
            // 
            // PhraseBase
            // 
            this.PhraseBase.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PhraseBase.HeaderText = "Base";
            this.PhraseBase.Name = "PhraseBase";
            this.PhraseBase.Width = 69;
            // 
            // PhraseWall
            // 
            this.PhraseWall.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PhraseWall.HeaderText = "Wall";
            this.PhraseWall.Name = "PhraseWall";
            this.PhraseWall.Width = 64;
            // 
            // DefinitionsAnalysisForm
            // 
            this.AcceptButton = this.CloseButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(900, 823);
            this.Controls.Add(this.TabControl);
            this.Controls.Add(this.CloseButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DefinitionsAnalysisForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Definitions Analysis";
            this.TabControl.ResumeLayout(false);
            this.DistinguishingWordsTabPage.ResumeLayout(false);
            this.DistinguishingWordsFromCommonWordsSplitContainer.Panel1.ResumeLayout(false);
            this.DistinguishingWordsFromCommonWordsSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DistinguishingWordsFromCommonWordsSplitContainer)).EndInit();
            this.DistinguishingWordsFromCommonWordsSplitContainer.ResumeLayout(false);
            this.DistinguishingWordsSplitContainer.Panel1.ResumeLayout(false);
            this.DistinguishingWordsSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DistinguishingWordsSplitContainer)).EndInit();
            this.DistinguishingWordsSplitContainer.ResumeLayout(false);
            this.BaseUnitWordsLayoutPanel.ResumeLayout(false);
            this.BaseUnitWordsLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BaseUnitWordsDataGridView)).EndInit();
            this.WallUnitWordsLayoutPanel.ResumeLayout(false);
            this.WallUnitWordsLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WallUnitWordsDataGridView)).EndInit();
            this.BaseAndWallUnitsWordsFlowLayoutPanel.ResumeLayout(false);
            this.BaseAndWallUnitsWordsFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BaseAndWallUnitsWordsDataGridView)).EndInit();
            this.PhrasesTabPage.ResumeLayout(false);
            this.PhrasesSplitContainer.Panel1.ResumeLayout(false);
            this.PhrasesSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PhrasesSplitContainer)).EndInit();
            this.PhrasesSplitContainer.ResumeLayout(false);
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.ResumeLayout(false);
            this.BaseAndWallUnitPhrasesFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BaseAndWallUnitPhrasesDataGridView)).EndInit();
            this.PricingPhrasesflowLayoutPanel.ResumeLayout(false);
            this.PricingPhrasesflowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PricingPhrasesDataGridView)).EndInit();
            this.WordsTabPage.ResumeLayout(false);
            this.WordsSplitContainer.Panel1.ResumeLayout(false);
            this.WordsSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WordsSplitContainer)).EndInit();
            this.WordsSplitContainer.ResumeLayout(false);
            this.UnitWordsFlowLayoutPanel.ResumeLayout(false);
            this.UnitWordsFlowLayoutPanel.PerformLayout();
            this.PricingWordsFlowLayoutPanel.ResumeLayout(false);
            this.PricingWordsFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PricingWordsDataGridView)).EndInit();
            this.AbbreviationsTabPage.ResumeLayout(false);
            this.AbbreviationsSplitContainer.Panel1.ResumeLayout(false);
            this.AbbreviationsSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AbbreviationsSplitContainer)).EndInit();
            this.AbbreviationsSplitContainer.ResumeLayout(false);
            this.UnitAbbreviationsFlowLayoutPanel.ResumeLayout(false);
            this.UnitAbbreviationsFlowLayoutPanel.PerformLayout();
            this.PricingAbbreviationsFlowLayoutPanel.ResumeLayout(false);
            this.PricingAbbreviationsFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PricingAbbreviationsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitWordsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitAbbreviationsDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
