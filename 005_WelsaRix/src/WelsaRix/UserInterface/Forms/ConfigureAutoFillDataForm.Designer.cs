namespace WelsaRix.UserInterface.Forms
{
	partial class ConfigureAutoFillDataForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureAutoFillDataForm));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.TtypeTabControl = new System.Windows.Forms.TabControl();
            this.RelativeWeightingsTabPage = new System.Windows.Forms.TabPage();
            this.ThresholdReportLabel = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.PotentialMatchAcceptanceThresholdTrackBar = new System.Windows.Forms.TrackBar();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.SignificanceOfNumMatchingRogueWordsTrackBar = new System.Windows.Forms.TrackBar();
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar = new System.Windows.Forms.TrackBar();
            this.SignificanceOfNumMismatchingKeyWordsTrackBar = new System.Windows.Forms.TrackBar();
            this.SignificanceOfNumOrdinaryMatchesTrackBar = new System.Windows.Forms.TrackBar();
            this.SignificanceOfNumMatchingKeyWordsTrackBar = new System.Windows.Forms.TrackBar();
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar = new System.Windows.Forms.TrackBar();
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar = new System.Windows.Forms.TrackBar();
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar = new System.Windows.Forms.TrackBar();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.SignificanceOfMatchingKeyPhrasesTrackBar = new System.Windows.Forms.TrackBar();
            this.TtypeKeyWordsTabPage = new System.Windows.Forms.TabPage();
            this.TTypeKeyWordsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.TtypeKeyPhrasesTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.TtypeKeyWordsTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.AbbreviationsTabPage = new System.Windows.Forms.TabPage();
            this.AbbreviationsTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.InsignificantWordsTabPage = new System.Windows.Forms.TabPage();
            this.InsignificantWordsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.InsignificantWordsTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.InsignificantNumericalWordsTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.RogueWordsTabPage = new System.Windows.Forms.TabPage();
            this.RogueWordsTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.BaseUnitsFromWallUnitsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.BaseUnitKeyWordsTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.WallUnitKeyWordsTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.SiloTabPage = new System.Windows.Forms.TabPage();
            this.TtypeTabPage = new System.Windows.Forms.TabPage();
            this.SaveSettingsButton = new System.Windows.Forms.Button();
            this.LoadSettingsButton = new System.Windows.Forms.Button();
            this.AnalyseDefinitionsButton = new System.Windows.Forms.Button();
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.BaseUnitTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.WallUnitTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.RelativeWeighingsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.KeyPhrasesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.KeyWordsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.AbbreviationsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.InsignificantWordsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.NumericalInsignificantWordsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.RogueWordsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TtypeTabControl.SuspendLayout();
            this.RelativeWeightingsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PotentialMatchAcceptanceThresholdTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumMatchingRogueWordsTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumMismatchingKeyWordsTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumOrdinaryMatchesTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumMatchingKeyWordsTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfKeyPhrasesBeingNearStartTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfMatchingKeyPhrasesTrackBar)).BeginInit();
            this.TtypeKeyWordsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TTypeKeyWordsSplitContainer)).BeginInit();
            this.TTypeKeyWordsSplitContainer.Panel1.SuspendLayout();
            this.TTypeKeyWordsSplitContainer.Panel2.SuspendLayout();
            this.TTypeKeyWordsSplitContainer.SuspendLayout();
            this.AbbreviationsTabPage.SuspendLayout();
            this.InsignificantWordsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InsignificantWordsSplitContainer)).BeginInit();
            this.InsignificantWordsSplitContainer.Panel1.SuspendLayout();
            this.InsignificantWordsSplitContainer.Panel2.SuspendLayout();
            this.InsignificantWordsSplitContainer.SuspendLayout();
            this.RogueWordsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BaseUnitsFromWallUnitsSplitContainer)).BeginInit();
            this.BaseUnitsFromWallUnitsSplitContainer.Panel1.SuspendLayout();
            this.BaseUnitsFromWallUnitsSplitContainer.Panel2.SuspendLayout();
            this.BaseUnitsFromWallUnitsSplitContainer.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.SiloTabPage.SuspendLayout();
            this.TtypeTabPage.SuspendLayout();
            this.TableLayoutPanel.SuspendLayout();
            this.BaseUnitTableLayoutPanel.SuspendLayout();
            this.WallUnitTableLayoutPanel.SuspendLayout();
            this.RelativeWeighingsTableLayoutPanel.SuspendLayout();
            this.KeyPhrasesTableLayoutPanel.SuspendLayout();
            this.KeyWordsTableLayoutPanel.SuspendLayout();
            this.AbbreviationsTableLayoutPanel.SuspendLayout();
            this.InsignificantWordsTableLayoutPanel.SuspendLayout();
            this.NumericalInsignificantWordsTableLayoutPanel.SuspendLayout();
            this.RogueWordsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.AutoSize = true;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.okButton.Location = new System.Drawing.Point(895, 581);
            this.okButton.Margin = new System.Windows.Forms.Padding(0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(100, 28);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.AutoSize = true;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cancelButton.Location = new System.Drawing.Point(999, 581);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 28);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // TtypeTabControl
            // 
            this.TtypeTabControl.Controls.Add(this.RelativeWeightingsTabPage);
            this.TtypeTabControl.Controls.Add(this.TtypeKeyWordsTabPage);
            this.TtypeTabControl.Controls.Add(this.AbbreviationsTabPage);
            this.TtypeTabControl.Controls.Add(this.InsignificantWordsTabPage);
            this.TtypeTabControl.Controls.Add(this.RogueWordsTabPage);
            this.TtypeTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TtypeTabControl.Location = new System.Drawing.Point(0, 0);
            this.TtypeTabControl.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.TtypeTabControl.Name = "TtypeTabControl";
            this.TtypeTabControl.SelectedIndex = 0;
            this.TtypeTabControl.Size = new System.Drawing.Size(1079, 530);
            this.TtypeTabControl.TabIndex = 12;
            // 
            // RelativeWeightingsTabPage
            // 
            this.RelativeWeightingsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.RelativeWeightingsTabPage.Controls.Add(this.RelativeWeighingsTableLayoutPanel);
            this.RelativeWeightingsTabPage.Location = new System.Drawing.Point(4, 25);
            this.RelativeWeightingsTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.RelativeWeightingsTabPage.Name = "RelativeWeightingsTabPage";
            this.RelativeWeightingsTabPage.Size = new System.Drawing.Size(1071, 501);
            this.RelativeWeightingsTabPage.TabIndex = 5;
            this.RelativeWeightingsTabPage.Text = "Relative Weightings";
            // 
            // ThresholdReportLabel
            // 
            this.ThresholdReportLabel.AutoEllipsis = true;
            this.ThresholdReportLabel.AutoSize = true;
            this.RelativeWeighingsTableLayoutPanel.SetColumnSpan(this.ThresholdReportLabel, 2);
            this.ThresholdReportLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ThresholdReportLabel.Location = new System.Drawing.Point(0, 70);
            this.ThresholdReportLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.ThresholdReportLabel.Name = "ThresholdReportLabel";
            this.ThresholdReportLabel.Size = new System.Drawing.Size(1071, 17);
            this.ThresholdReportLabel.TabIndex = 31;
            this.ThresholdReportLabel.Text = "Threshold Report";
            this.ThresholdReportLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.RelativeWeighingsTableLayoutPanel.SetColumnSpan(this.label20, 2);
            this.label20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(0, 6);
            this.label20.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(1071, 17);
            this.label20.TabIndex = 30;
            this.label20.Text = "Threshold for Accepting a Potential Match:";
            // 
            // PotentialMatchAcceptanceThresholdTrackBar
            // 
            this.PotentialMatchAcceptanceThresholdTrackBar.AutoSize = false;
            this.RelativeWeighingsTableLayoutPanel.SetColumnSpan(this.PotentialMatchAcceptanceThresholdTrackBar, 2);
            this.PotentialMatchAcceptanceThresholdTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PotentialMatchAcceptanceThresholdTrackBar.LargeChange = 10;
            this.PotentialMatchAcceptanceThresholdTrackBar.Location = new System.Drawing.Point(140, 29);
            this.PotentialMatchAcceptanceThresholdTrackBar.Margin = new System.Windows.Forms.Padding(140, 6, 140, 4);
            this.PotentialMatchAcceptanceThresholdTrackBar.Maximum = 100;
            this.PotentialMatchAcceptanceThresholdTrackBar.Name = "PotentialMatchAcceptanceThresholdTrackBar";
            this.PotentialMatchAcceptanceThresholdTrackBar.Size = new System.Drawing.Size(791, 37);
            this.PotentialMatchAcceptanceThresholdTrackBar.TabIndex = 28;
            this.PotentialMatchAcceptanceThresholdTrackBar.TickFrequency = 0;
            this.PotentialMatchAcceptanceThresholdTrackBar.Scroll += new System.EventHandler(this.PotentialMatchAcceptanceThresholdTrackBar_Scroll);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label19.Location = new System.Drawing.Point(0, 463);
            this.label19.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(369, 68);
            this.label19.TabIndex = 27;
            this.label19.Text = "Number of Matching Rogue Words:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label18.Location = new System.Drawing.Point(0, 424);
            this.label18.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(369, 31);
            this.label18.TabIndex = 26;
            this.label18.Text = "Number of Unmatched Ordinary Words:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label17.Location = new System.Drawing.Point(0, 385);
            this.label17.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(369, 31);
            this.label17.TabIndex = 25;
            this.label17.Text = "Number of Mismatching Key Words:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label16.Location = new System.Drawing.Point(0, 321);
            this.label16.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(369, 31);
            this.label16.TabIndex = 24;
            this.label16.Text = "Number of Ordinary Matching Words:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.Location = new System.Drawing.Point(0, 282);
            this.label15.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(369, 31);
            this.label15.TabIndex = 23;
            this.label15.Text = "Number of Matching Key Words:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Location = new System.Drawing.Point(0, 243);
            this.label14.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(369, 31);
            this.label14.TabIndex = 22;
            this.label14.Text = "Number of Matching Key Phrases Over Two Words Long:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(0, 204);
            this.label13.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(369, 31);
            this.label13.TabIndex = 21;
            this.label13.Text = "Number of Words in Best Matching Key Phrase:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(0, 165);
            this.label12.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(369, 31);
            this.label12.TabIndex = 20;
            this.label12.Text = "Position of Matching Key Phrases:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SignificanceOfNumMatchingRogueWordsTrackBar
            // 
            this.SignificanceOfNumMatchingRogueWordsTrackBar.AutoSize = false;
            this.SignificanceOfNumMatchingRogueWordsTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignificanceOfNumMatchingRogueWordsTrackBar.LargeChange = 10;
            this.SignificanceOfNumMatchingRogueWordsTrackBar.Location = new System.Drawing.Point(369, 457);
            this.SignificanceOfNumMatchingRogueWordsTrackBar.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SignificanceOfNumMatchingRogueWordsTrackBar.Maximum = 100;
            this.SignificanceOfNumMatchingRogueWordsTrackBar.Name = "SignificanceOfNumMatchingRogueWordsTrackBar";
            this.SignificanceOfNumMatchingRogueWordsTrackBar.Size = new System.Drawing.Size(702, 74);
            this.SignificanceOfNumMatchingRogueWordsTrackBar.TabIndex = 19;
            this.SignificanceOfNumMatchingRogueWordsTrackBar.TickFrequency = 0;
            // 
            // SignificanceOfNumUnmatchedOrdinaryWordsTrackBar
            // 
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.AutoSize = false;
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.LargeChange = 10;
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Location = new System.Drawing.Point(369, 418);
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Maximum = 100;
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Name = "SignificanceOfNumUnmatchedOrdinaryWordsTrackBar";
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.Size = new System.Drawing.Size(702, 37);
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.TabIndex = 18;
            this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar.TickFrequency = 0;
            // 
            // SignificanceOfNumMismatchingKeyWordsTrackBar
            // 
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.AutoSize = false;
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.LargeChange = 10;
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.Location = new System.Drawing.Point(369, 379);
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.Maximum = 100;
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.Name = "SignificanceOfNumMismatchingKeyWordsTrackBar";
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.Size = new System.Drawing.Size(702, 37);
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.TabIndex = 17;
            this.SignificanceOfNumMismatchingKeyWordsTrackBar.TickFrequency = 0;
            // 
            // SignificanceOfNumOrdinaryMatchesTrackBar
            // 
            this.SignificanceOfNumOrdinaryMatchesTrackBar.AutoSize = false;
            this.SignificanceOfNumOrdinaryMatchesTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignificanceOfNumOrdinaryMatchesTrackBar.LargeChange = 10;
            this.SignificanceOfNumOrdinaryMatchesTrackBar.Location = new System.Drawing.Point(369, 315);
            this.SignificanceOfNumOrdinaryMatchesTrackBar.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SignificanceOfNumOrdinaryMatchesTrackBar.Maximum = 100;
            this.SignificanceOfNumOrdinaryMatchesTrackBar.Name = "SignificanceOfNumOrdinaryMatchesTrackBar";
            this.SignificanceOfNumOrdinaryMatchesTrackBar.Size = new System.Drawing.Size(702, 37);
            this.SignificanceOfNumOrdinaryMatchesTrackBar.TabIndex = 16;
            this.SignificanceOfNumOrdinaryMatchesTrackBar.TickFrequency = 0;
            // 
            // SignificanceOfNumMatchingKeyWordsTrackBar
            // 
            this.SignificanceOfNumMatchingKeyWordsTrackBar.AutoSize = false;
            this.SignificanceOfNumMatchingKeyWordsTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignificanceOfNumMatchingKeyWordsTrackBar.LargeChange = 10;
            this.SignificanceOfNumMatchingKeyWordsTrackBar.Location = new System.Drawing.Point(369, 276);
            this.SignificanceOfNumMatchingKeyWordsTrackBar.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SignificanceOfNumMatchingKeyWordsTrackBar.Maximum = 100;
            this.SignificanceOfNumMatchingKeyWordsTrackBar.Name = "SignificanceOfNumMatchingKeyWordsTrackBar";
            this.SignificanceOfNumMatchingKeyWordsTrackBar.Size = new System.Drawing.Size(702, 37);
            this.SignificanceOfNumMatchingKeyWordsTrackBar.TabIndex = 15;
            this.SignificanceOfNumMatchingKeyWordsTrackBar.TickFrequency = 0;
            // 
            // SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar
            // 
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.AutoSize = false;
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.LargeChange = 10;
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Location = new System.Drawing.Point(369, 237);
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Maximum = 100;
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Name = "SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar";
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.Size = new System.Drawing.Size(702, 37);
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.TabIndex = 14;
            this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar.TickFrequency = 0;
            // 
            // SignificanceOfNumWordsInBestMatchingPhraseTrackBar
            // 
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.AutoSize = false;
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.LargeChange = 10;
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Location = new System.Drawing.Point(369, 198);
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Maximum = 100;
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Name = "SignificanceOfNumWordsInBestMatchingPhraseTrackBar";
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.Size = new System.Drawing.Size(702, 37);
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.TabIndex = 13;
            this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar.TickFrequency = 0;
            // 
            // SignificanceOfKeyPhrasesBeingNearStartTrackBar
            // 
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.AutoSize = false;
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.LargeChange = 10;
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.Location = new System.Drawing.Point(369, 159);
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.Maximum = 100;
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.Name = "SignificanceOfKeyPhrasesBeingNearStartTrackBar";
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.Size = new System.Drawing.Size(702, 37);
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.TabIndex = 12;
            this.SignificanceOfKeyPhrasesBeingNearStartTrackBar.TickFrequency = 0;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.RelativeWeighingsTableLayoutPanel.SetColumnSpan(this.label11, 2);
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(0, 358);
            this.label11.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(1071, 17);
            this.label11.TabIndex = 11;
            this.label11.Text = "Factors Having a Negative Influence on a Potential Match:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.RelativeWeighingsTableLayoutPanel.SetColumnSpan(this.label10, 2);
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(0, 99);
            this.label10.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(1071, 17);
            this.label10.TabIndex = 10;
            this.label10.Text = "Factors Having a Positive Influence on a Potential Match:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(0, 126);
            this.label9.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(369, 31);
            this.label9.TabIndex = 1;
            this.label9.Text = "Matching Key Phrases:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SignificanceOfMatchingKeyPhrasesTrackBar
            // 
            this.SignificanceOfMatchingKeyPhrasesTrackBar.AutoSize = false;
            this.SignificanceOfMatchingKeyPhrasesTrackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignificanceOfMatchingKeyPhrasesTrackBar.LargeChange = 10;
            this.SignificanceOfMatchingKeyPhrasesTrackBar.Location = new System.Drawing.Point(369, 120);
            this.SignificanceOfMatchingKeyPhrasesTrackBar.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.SignificanceOfMatchingKeyPhrasesTrackBar.Maximum = 100;
            this.SignificanceOfMatchingKeyPhrasesTrackBar.Name = "SignificanceOfMatchingKeyPhrasesTrackBar";
            this.SignificanceOfMatchingKeyPhrasesTrackBar.Size = new System.Drawing.Size(702, 37);
            this.SignificanceOfMatchingKeyPhrasesTrackBar.TabIndex = 0;
            this.SignificanceOfMatchingKeyPhrasesTrackBar.TickFrequency = 0;
            // 
            // TtypeKeyWordsTabPage
            // 
            this.TtypeKeyWordsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.TtypeKeyWordsTabPage.Controls.Add(this.TTypeKeyWordsSplitContainer);
            this.TtypeKeyWordsTabPage.Location = new System.Drawing.Point(4, 25);
            this.TtypeKeyWordsTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TtypeKeyWordsTabPage.Name = "TtypeKeyWordsTabPage";
            this.TtypeKeyWordsTabPage.Size = new System.Drawing.Size(1071, 501);
            this.TtypeKeyWordsTabPage.TabIndex = 2;
            this.TtypeKeyWordsTabPage.Text = "Key Words";
            // 
            // TTypeKeyWordsSplitContainer
            // 
            this.TTypeKeyWordsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TTypeKeyWordsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.TTypeKeyWordsSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.TTypeKeyWordsSplitContainer.Name = "TTypeKeyWordsSplitContainer";
            this.TTypeKeyWordsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // TTypeKeyWordsSplitContainer.Panel1
            // 
            this.TTypeKeyWordsSplitContainer.Panel1.Controls.Add(this.KeyPhrasesTableLayoutPanel);
            // 
            // TTypeKeyWordsSplitContainer.Panel2
            // 
            this.TTypeKeyWordsSplitContainer.Panel2.Controls.Add(this.KeyWordsTableLayoutPanel);
            this.TTypeKeyWordsSplitContainer.Size = new System.Drawing.Size(1071, 501);
            this.TTypeKeyWordsSplitContainer.SplitterDistance = 247;
            this.TTypeKeyWordsSplitContainer.SplitterWidth = 5;
            this.TTypeKeyWordsSplitContainer.TabIndex = 3;
            // 
            // TtypeKeyPhrasesTextBox
            // 
            this.TtypeKeyPhrasesTextBox.AcceptsReturn = true;
            this.TtypeKeyPhrasesTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TtypeKeyPhrasesTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TtypeKeyPhrasesTextBox.Location = new System.Drawing.Point(0, 25);
            this.TtypeKeyPhrasesTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.TtypeKeyPhrasesTextBox.Multiline = true;
            this.TtypeKeyPhrasesTextBox.Name = "TtypeKeyPhrasesTextBox";
            this.TtypeKeyPhrasesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TtypeKeyPhrasesTextBox.Size = new System.Drawing.Size(1071, 222);
            this.TtypeKeyPhrasesTextBox.TabIndex = 1;
            this.TtypeKeyPhrasesTextBox.WordWrap = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(0, 6);
            this.label7.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(1071, 17);
            this.label7.TabIndex = 0;
            this.label7.Text = "Define Key Phrases in Ttype Descriptions:";
            // 
            // TtypeKeyWordsTextBox
            // 
            this.TtypeKeyWordsTextBox.AcceptsReturn = true;
            this.TtypeKeyWordsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TtypeKeyWordsTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TtypeKeyWordsTextBox.Location = new System.Drawing.Point(0, 25);
            this.TtypeKeyWordsTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.TtypeKeyWordsTextBox.Multiline = true;
            this.TtypeKeyWordsTextBox.Name = "TtypeKeyWordsTextBox";
            this.TtypeKeyWordsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TtypeKeyWordsTextBox.Size = new System.Drawing.Size(1071, 224);
            this.TtypeKeyWordsTextBox.TabIndex = 2;
            this.TtypeKeyWordsTextBox.WordWrap = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(0, 6);
            this.label8.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(263, 17);
            this.label8.TabIndex = 1;
            this.label8.Text = "Define Key Words in Ttype Descriptions:";
            // 
            // AbbreviationsTabPage
            // 
            this.AbbreviationsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.AbbreviationsTabPage.Controls.Add(this.AbbreviationsTableLayoutPanel);
            this.AbbreviationsTabPage.Location = new System.Drawing.Point(4, 25);
            this.AbbreviationsTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.AbbreviationsTabPage.Name = "AbbreviationsTabPage";
            this.AbbreviationsTabPage.Size = new System.Drawing.Size(1071, 501);
            this.AbbreviationsTabPage.TabIndex = 3;
            this.AbbreviationsTabPage.Text = "Abbreviations";
            // 
            // AbbreviationsTextBox
            // 
            this.AbbreviationsTextBox.AcceptsReturn = true;
            this.AbbreviationsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AbbreviationsTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AbbreviationsTextBox.Location = new System.Drawing.Point(0, 25);
            this.AbbreviationsTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.AbbreviationsTextBox.Multiline = true;
            this.AbbreviationsTextBox.Name = "AbbreviationsTextBox";
            this.AbbreviationsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.AbbreviationsTextBox.Size = new System.Drawing.Size(1071, 476);
            this.AbbreviationsTextBox.TabIndex = 4;
            this.AbbreviationsTextBox.WordWrap = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(0, 6);
            this.label4.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(1071, 17);
            this.label4.TabIndex = 3;
            this.label4.Text = "Define Abbreviations:";
            // 
            // InsignificantWordsTabPage
            // 
            this.InsignificantWordsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.InsignificantWordsTabPage.Controls.Add(this.InsignificantWordsSplitContainer);
            this.InsignificantWordsTabPage.Location = new System.Drawing.Point(4, 25);
            this.InsignificantWordsTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.InsignificantWordsTabPage.Name = "InsignificantWordsTabPage";
            this.InsignificantWordsTabPage.Size = new System.Drawing.Size(1071, 501);
            this.InsignificantWordsTabPage.TabIndex = 4;
            this.InsignificantWordsTabPage.Text = "Insignificant Words";
            // 
            // InsignificantWordsSplitContainer
            // 
            this.InsignificantWordsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InsignificantWordsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.InsignificantWordsSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.InsignificantWordsSplitContainer.Name = "InsignificantWordsSplitContainer";
            this.InsignificantWordsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // InsignificantWordsSplitContainer.Panel1
            // 
            this.InsignificantWordsSplitContainer.Panel1.Controls.Add(this.InsignificantWordsTableLayoutPanel);
            // 
            // InsignificantWordsSplitContainer.Panel2
            // 
            this.InsignificantWordsSplitContainer.Panel2.Controls.Add(this.NumericalInsignificantWordsTableLayoutPanel);
            this.InsignificantWordsSplitContainer.Size = new System.Drawing.Size(1071, 501);
            this.InsignificantWordsSplitContainer.SplitterDistance = 247;
            this.InsignificantWordsSplitContainer.SplitterWidth = 5;
            this.InsignificantWordsSplitContainer.TabIndex = 2;
            // 
            // InsignificantWordsTextBox
            // 
            this.InsignificantWordsTextBox.AcceptsReturn = true;
            this.InsignificantWordsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InsignificantWordsTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InsignificantWordsTextBox.Location = new System.Drawing.Point(0, 25);
            this.InsignificantWordsTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.InsignificantWordsTextBox.Multiline = true;
            this.InsignificantWordsTextBox.Name = "InsignificantWordsTextBox";
            this.InsignificantWordsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.InsignificantWordsTextBox.Size = new System.Drawing.Size(1071, 222);
            this.InsignificantWordsTextBox.TabIndex = 1;
            this.InsignificantWordsTextBox.WordWrap = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(0, 6);
            this.label5.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(1071, 17);
            this.label5.TabIndex = 0;
            this.label5.Text = "Define Insignificant Words:";
            // 
            // InsignificantNumericalWordsTextBox
            // 
            this.InsignificantNumericalWordsTextBox.AcceptsReturn = true;
            this.InsignificantNumericalWordsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InsignificantNumericalWordsTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InsignificantNumericalWordsTextBox.Location = new System.Drawing.Point(0, 25);
            this.InsignificantNumericalWordsTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.InsignificantNumericalWordsTextBox.Multiline = true;
            this.InsignificantNumericalWordsTextBox.Name = "InsignificantNumericalWordsTextBox";
            this.InsignificantNumericalWordsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.InsignificantNumericalWordsTextBox.Size = new System.Drawing.Size(1071, 224);
            this.InsignificantNumericalWordsTextBox.TabIndex = 2;
            this.InsignificantNumericalWordsTextBox.WordWrap = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(0, 6);
            this.label6.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(1071, 17);
            this.label6.TabIndex = 1;
            this.label6.Text = "Define Words that are Insignificant when Preceeded by a Number:";
            // 
            // RogueWordsTabPage
            // 
            this.RogueWordsTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.RogueWordsTabPage.Controls.Add(this.RogueWordsTableLayoutPanel);
            this.RogueWordsTabPage.Location = new System.Drawing.Point(4, 25);
            this.RogueWordsTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.RogueWordsTabPage.Name = "RogueWordsTabPage";
            this.RogueWordsTabPage.Size = new System.Drawing.Size(1071, 501);
            this.RogueWordsTabPage.TabIndex = 6;
            this.RogueWordsTabPage.Text = "Rogue Words";
            // 
            // RogueWordsTextBox
            // 
            this.RogueWordsTextBox.AcceptsReturn = true;
            this.RogueWordsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RogueWordsTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RogueWordsTextBox.Location = new System.Drawing.Point(0, 25);
            this.RogueWordsTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.RogueWordsTextBox.Multiline = true;
            this.RogueWordsTextBox.Name = "RogueWordsTextBox";
            this.RogueWordsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.RogueWordsTextBox.Size = new System.Drawing.Size(1071, 476);
            this.RogueWordsTextBox.TabIndex = 6;
            this.RogueWordsTextBox.WordWrap = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(0, 6);
            this.label3.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(1071, 17);
            this.label3.TabIndex = 5;
            this.label3.Text = "Define Words Which Will Negatively Affect a Potential Match:";
            // 
            // BaseUnitsFromWallUnitsSplitContainer
            // 
            this.BaseUnitsFromWallUnitsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseUnitsFromWallUnitsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.BaseUnitsFromWallUnitsSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.BaseUnitsFromWallUnitsSplitContainer.Name = "BaseUnitsFromWallUnitsSplitContainer";
            this.BaseUnitsFromWallUnitsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // BaseUnitsFromWallUnitsSplitContainer.Panel1
            // 
            this.BaseUnitsFromWallUnitsSplitContainer.Panel1.Controls.Add(this.BaseUnitTableLayoutPanel);
            // 
            // BaseUnitsFromWallUnitsSplitContainer.Panel2
            // 
            this.BaseUnitsFromWallUnitsSplitContainer.Panel2.Controls.Add(this.WallUnitTableLayoutPanel);
            this.BaseUnitsFromWallUnitsSplitContainer.Size = new System.Drawing.Size(1079, 530);
            this.BaseUnitsFromWallUnitsSplitContainer.SplitterDistance = 261;
            this.BaseUnitsFromWallUnitsSplitContainer.SplitterWidth = 5;
            this.BaseUnitsFromWallUnitsSplitContainer.TabIndex = 1;
            // 
            // BaseUnitKeyWordsTextBox
            // 
            this.BaseUnitKeyWordsTextBox.AcceptsReturn = true;
            this.BaseUnitKeyWordsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BaseUnitKeyWordsTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BaseUnitKeyWordsTextBox.Location = new System.Drawing.Point(0, 25);
            this.BaseUnitKeyWordsTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.BaseUnitKeyWordsTextBox.Multiline = true;
            this.BaseUnitKeyWordsTextBox.Name = "BaseUnitKeyWordsTextBox";
            this.BaseUnitKeyWordsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.BaseUnitKeyWordsTextBox.Size = new System.Drawing.Size(1079, 228);
            this.BaseUnitKeyWordsTextBox.TabIndex = 1;
            this.BaseUnitKeyWordsTextBox.WordWrap = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1079, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Define Key Words and Phrases found in pricing item descriptions that uniquely iden" +
    "tify Base Units:";
            // 
            // WallUnitKeyWordsTextBox
            // 
            this.WallUnitKeyWordsTextBox.AcceptsReturn = true;
            this.WallUnitKeyWordsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WallUnitKeyWordsTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WallUnitKeyWordsTextBox.Location = new System.Drawing.Point(0, 25);
            this.WallUnitKeyWordsTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.WallUnitKeyWordsTextBox.Multiline = true;
            this.WallUnitKeyWordsTextBox.Name = "WallUnitKeyWordsTextBox";
            this.WallUnitKeyWordsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.WallUnitKeyWordsTextBox.Size = new System.Drawing.Size(1079, 239);
            this.WallUnitKeyWordsTextBox.TabIndex = 2;
            this.WallUnitKeyWordsTextBox.WordWrap = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 4);
            this.label2.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(1079, 17);
            this.label2.TabIndex = 1;
            this.label2.Text = "Define Key Words and Phrases found in pricing item descriptions that uniquely iden" +
    "tify Wall Units:";
            // 
            // TabControl
            // 
            this.TableLayoutPanel.SetColumnSpan(this.TabControl, 6);
            this.TabControl.Controls.Add(this.SiloTabPage);
            this.TabControl.Controls.Add(this.TtypeTabPage);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(12, 12);
            this.TabControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.TabControl.Name = "TabControl";
            this.TabControl.Padding = new System.Drawing.Point(0, 0);
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(1087, 559);
            this.TabControl.TabIndex = 13;
            // 
            // SiloTabPage
            // 
            this.SiloTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.SiloTabPage.Controls.Add(this.BaseUnitsFromWallUnitsSplitContainer);
            this.SiloTabPage.Location = new System.Drawing.Point(4, 25);
            this.SiloTabPage.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.SiloTabPage.Name = "SiloTabPage";
            this.SiloTabPage.Size = new System.Drawing.Size(1079, 530);
            this.SiloTabPage.TabIndex = 0;
            this.SiloTabPage.Text = "Silo Auto-Fill Settings";
            // 
            // TtypeTabPage
            // 
            this.TtypeTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.TtypeTabPage.Controls.Add(this.TtypeTabControl);
            this.TtypeTabPage.Location = new System.Drawing.Point(4, 25);
            this.TtypeTabPage.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.TtypeTabPage.Name = "TtypeTabPage";
            this.TtypeTabPage.Size = new System.Drawing.Size(1079, 530);
            this.TtypeTabPage.TabIndex = 1;
            this.TtypeTabPage.Text = "Ttype Auto-Fill Settings";
            // 
            // SaveSettingsButton
            // 
            this.SaveSettingsButton.AutoSize = true;
            this.SaveSettingsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SaveSettingsButton.Location = new System.Drawing.Point(12, 581);
            this.SaveSettingsButton.Margin = new System.Windows.Forms.Padding(0);
            this.SaveSettingsButton.Name = "SaveSettingsButton";
            this.SaveSettingsButton.Size = new System.Drawing.Size(160, 28);
            this.SaveSettingsButton.TabIndex = 14;
            this.SaveSettingsButton.Text = "Save Settings...";
            this.SaveSettingsButton.UseVisualStyleBackColor = true;
            this.SaveSettingsButton.Click += new System.EventHandler(this.SaveSettingsButton_Click);
            // 
            // LoadSettingsButton
            // 
            this.LoadSettingsButton.AutoSize = true;
            this.LoadSettingsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoadSettingsButton.Location = new System.Drawing.Point(176, 581);
            this.LoadSettingsButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.LoadSettingsButton.Name = "LoadSettingsButton";
            this.LoadSettingsButton.Size = new System.Drawing.Size(160, 28);
            this.LoadSettingsButton.TabIndex = 15;
            this.LoadSettingsButton.Text = "Load Settings...";
            this.LoadSettingsButton.UseVisualStyleBackColor = true;
            this.LoadSettingsButton.Click += new System.EventHandler(this.LoadSettingsButton_Click);
            // 
            // AnalyseDefinitionsButton
            // 
            this.AnalyseDefinitionsButton.AutoSize = true;
            this.AnalyseDefinitionsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AnalyseDefinitionsButton.Location = new System.Drawing.Point(340, 581);
            this.AnalyseDefinitionsButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.AnalyseDefinitionsButton.Name = "AnalyseDefinitionsButton";
            this.AnalyseDefinitionsButton.Size = new System.Drawing.Size(215, 28);
            this.AnalyseDefinitionsButton.TabIndex = 16;
            this.AnalyseDefinitionsButton.Text = "Analyse Definitions...";
            this.AnalyseDefinitionsButton.UseVisualStyleBackColor = true;
            this.AnalyseDefinitionsButton.Click += new System.EventHandler(this.AnalyseDefinitionsButton_Click);
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.ColumnCount = 8;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.Controls.Add(this.TabControl, 1, 1);
            this.TableLayoutPanel.Controls.Add(this.SaveSettingsButton, 1, 2);
            this.TableLayoutPanel.Controls.Add(this.LoadSettingsButton, 2, 2);
            this.TableLayoutPanel.Controls.Add(this.AnalyseDefinitionsButton, 3, 2);
            this.TableLayoutPanel.Controls.Add(this.cancelButton, 6, 2);
            this.TableLayoutPanel.Controls.Add(this.okButton, 5, 2);
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 4;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.TableLayoutPanel.Size = new System.Drawing.Size(1111, 621);
            this.TableLayoutPanel.TabIndex = 17;
            // 
            // BaseUnitTableLayoutPanel
            // 
            this.BaseUnitTableLayoutPanel.ColumnCount = 1;
            this.BaseUnitTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.BaseUnitTableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.BaseUnitTableLayoutPanel.Controls.Add(this.BaseUnitKeyWordsTextBox, 0, 1);
            this.BaseUnitTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseUnitTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.BaseUnitTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BaseUnitTableLayoutPanel.Name = "BaseUnitTableLayoutPanel";
            this.BaseUnitTableLayoutPanel.RowCount = 2;
            this.BaseUnitTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.BaseUnitTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.BaseUnitTableLayoutPanel.Size = new System.Drawing.Size(1079, 261);
            this.BaseUnitTableLayoutPanel.TabIndex = 2;
            // 
            // WallUnitTableLayoutPanel
            // 
            this.WallUnitTableLayoutPanel.ColumnCount = 1;
            this.WallUnitTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.WallUnitTableLayoutPanel.Controls.Add(this.label2, 0, 0);
            this.WallUnitTableLayoutPanel.Controls.Add(this.WallUnitKeyWordsTextBox, 0, 1);
            this.WallUnitTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WallUnitTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.WallUnitTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.WallUnitTableLayoutPanel.Name = "WallUnitTableLayoutPanel";
            this.WallUnitTableLayoutPanel.RowCount = 2;
            this.WallUnitTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.WallUnitTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.WallUnitTableLayoutPanel.Size = new System.Drawing.Size(1079, 264);
            this.WallUnitTableLayoutPanel.TabIndex = 3;
            // 
            // RelativeWeighingsTableLayoutPanel
            // 
            this.RelativeWeighingsTableLayoutPanel.AutoSize = true;
            this.RelativeWeighingsTableLayoutPanel.ColumnCount = 2;
            this.RelativeWeighingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.RelativeWeighingsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label20, 0, 0);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.SignificanceOfNumMatchingRogueWordsTrackBar, 1, 13);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label19, 0, 13);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.ThresholdReportLabel, 0, 2);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label18, 0, 12);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar, 1, 12);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.PotentialMatchAcceptanceThresholdTrackBar, 0, 1);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label17, 0, 11);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label10, 0, 3);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.SignificanceOfNumMismatchingKeyWordsTrackBar, 1, 11);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label16, 0, 9);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label9, 0, 4);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label15, 0, 8);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label11, 0, 10);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.SignificanceOfNumOrdinaryMatchesTrackBar, 1, 9);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.SignificanceOfMatchingKeyPhrasesTrackBar, 1, 4);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label14, 0, 7);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label12, 0, 5);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.SignificanceOfNumMatchingKeyWordsTrackBar, 1, 8);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.label13, 0, 6);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.SignificanceOfKeyPhrasesBeingNearStartTrackBar, 1, 5);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar, 1, 6);
            this.RelativeWeighingsTableLayoutPanel.Controls.Add(this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar, 1, 7);
            this.RelativeWeighingsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RelativeWeighingsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.RelativeWeighingsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RelativeWeighingsTableLayoutPanel.Name = "RelativeWeighingsTableLayoutPanel";
            this.RelativeWeighingsTableLayoutPanel.RowCount = 14;
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RelativeWeighingsTableLayoutPanel.Size = new System.Drawing.Size(1071, 501);
            this.RelativeWeighingsTableLayoutPanel.TabIndex = 32;
            // 
            // KeyPhrasesTableLayoutPanel
            // 
            this.KeyPhrasesTableLayoutPanel.AutoSize = true;
            this.KeyPhrasesTableLayoutPanel.ColumnCount = 1;
            this.KeyPhrasesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.KeyPhrasesTableLayoutPanel.Controls.Add(this.label7, 0, 0);
            this.KeyPhrasesTableLayoutPanel.Controls.Add(this.TtypeKeyPhrasesTextBox, 0, 1);
            this.KeyPhrasesTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeyPhrasesTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.KeyPhrasesTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.KeyPhrasesTableLayoutPanel.Name = "KeyPhrasesTableLayoutPanel";
            this.KeyPhrasesTableLayoutPanel.RowCount = 2;
            this.KeyPhrasesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.KeyPhrasesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.KeyPhrasesTableLayoutPanel.Size = new System.Drawing.Size(1071, 247);
            this.KeyPhrasesTableLayoutPanel.TabIndex = 2;
            // 
            // KeyWordsTableLayoutPanel
            // 
            this.KeyWordsTableLayoutPanel.AutoSize = true;
            this.KeyWordsTableLayoutPanel.ColumnCount = 1;
            this.KeyWordsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.KeyWordsTableLayoutPanel.Controls.Add(this.TtypeKeyWordsTextBox, 0, 1);
            this.KeyWordsTableLayoutPanel.Controls.Add(this.label8, 0, 0);
            this.KeyWordsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeyWordsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.KeyWordsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.KeyWordsTableLayoutPanel.Name = "KeyWordsTableLayoutPanel";
            this.KeyWordsTableLayoutPanel.RowCount = 2;
            this.KeyWordsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.KeyWordsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.KeyWordsTableLayoutPanel.Size = new System.Drawing.Size(1071, 249);
            this.KeyWordsTableLayoutPanel.TabIndex = 3;
            // 
            // AbbreviationsTableLayoutPanel
            // 
            this.AbbreviationsTableLayoutPanel.AutoSize = true;
            this.AbbreviationsTableLayoutPanel.ColumnCount = 1;
            this.AbbreviationsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.AbbreviationsTableLayoutPanel.Controls.Add(this.AbbreviationsTextBox, 0, 1);
            this.AbbreviationsTableLayoutPanel.Controls.Add(this.label4, 0, 0);
            this.AbbreviationsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AbbreviationsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.AbbreviationsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.AbbreviationsTableLayoutPanel.Name = "AbbreviationsTableLayoutPanel";
            this.AbbreviationsTableLayoutPanel.RowCount = 2;
            this.AbbreviationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.AbbreviationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.AbbreviationsTableLayoutPanel.Size = new System.Drawing.Size(1071, 501);
            this.AbbreviationsTableLayoutPanel.TabIndex = 5;
            // 
            // InsignificantWordsTableLayoutPanel
            // 
            this.InsignificantWordsTableLayoutPanel.AutoSize = true;
            this.InsignificantWordsTableLayoutPanel.ColumnCount = 1;
            this.InsignificantWordsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.InsignificantWordsTableLayoutPanel.Controls.Add(this.InsignificantWordsTextBox, 0, 1);
            this.InsignificantWordsTableLayoutPanel.Controls.Add(this.label5, 0, 0);
            this.InsignificantWordsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InsignificantWordsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.InsignificantWordsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.InsignificantWordsTableLayoutPanel.Name = "InsignificantWordsTableLayoutPanel";
            this.InsignificantWordsTableLayoutPanel.RowCount = 2;
            this.InsignificantWordsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.InsignificantWordsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.InsignificantWordsTableLayoutPanel.Size = new System.Drawing.Size(1071, 247);
            this.InsignificantWordsTableLayoutPanel.TabIndex = 3;
            // 
            // NumericalInsignificantWordsTableLayoutPanel
            // 
            this.NumericalInsignificantWordsTableLayoutPanel.AutoSize = true;
            this.NumericalInsignificantWordsTableLayoutPanel.ColumnCount = 1;
            this.NumericalInsignificantWordsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.NumericalInsignificantWordsTableLayoutPanel.Controls.Add(this.InsignificantNumericalWordsTextBox, 0, 1);
            this.NumericalInsignificantWordsTableLayoutPanel.Controls.Add(this.label6, 0, 0);
            this.NumericalInsignificantWordsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericalInsignificantWordsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.NumericalInsignificantWordsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.NumericalInsignificantWordsTableLayoutPanel.Name = "NumericalInsignificantWordsTableLayoutPanel";
            this.NumericalInsignificantWordsTableLayoutPanel.RowCount = 2;
            this.NumericalInsignificantWordsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.NumericalInsignificantWordsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.NumericalInsignificantWordsTableLayoutPanel.Size = new System.Drawing.Size(1071, 249);
            this.NumericalInsignificantWordsTableLayoutPanel.TabIndex = 3;
            // 
            // RogueWordsTableLayoutPanel
            // 
            this.RogueWordsTableLayoutPanel.ColumnCount = 1;
            this.RogueWordsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.RogueWordsTableLayoutPanel.Controls.Add(this.RogueWordsTextBox, 0, 1);
            this.RogueWordsTableLayoutPanel.Controls.Add(this.label3, 0, 0);
            this.RogueWordsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RogueWordsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.RogueWordsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RogueWordsTableLayoutPanel.Name = "RogueWordsTableLayoutPanel";
            this.RogueWordsTableLayoutPanel.RowCount = 2;
            this.RogueWordsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RogueWordsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.RogueWordsTableLayoutPanel.Size = new System.Drawing.Size(1071, 501);
            this.RogueWordsTableLayoutPanel.TabIndex = 7;
            // 
            // ConfigureAutoFillDataForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(1111, 621);
            this.Controls.Add(this.TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ConfigureAutoFillDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Auto-Fill Data";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigureAutoFillDataForm_FormClosing);
            this.TtypeTabControl.ResumeLayout(false);
            this.RelativeWeightingsTabPage.ResumeLayout(false);
            this.RelativeWeightingsTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PotentialMatchAcceptanceThresholdTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumMatchingRogueWordsTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumUnmatchedOrdinaryWordsTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumMismatchingKeyWordsTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumOrdinaryMatchesTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumMatchingKeyWordsTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfNumWordsInBestMatchingPhraseTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfKeyPhrasesBeingNearStartTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SignificanceOfMatchingKeyPhrasesTrackBar)).EndInit();
            this.TtypeKeyWordsTabPage.ResumeLayout(false);
            this.TTypeKeyWordsSplitContainer.Panel1.ResumeLayout(false);
            this.TTypeKeyWordsSplitContainer.Panel1.PerformLayout();
            this.TTypeKeyWordsSplitContainer.Panel2.ResumeLayout(false);
            this.TTypeKeyWordsSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TTypeKeyWordsSplitContainer)).EndInit();
            this.TTypeKeyWordsSplitContainer.ResumeLayout(false);
            this.AbbreviationsTabPage.ResumeLayout(false);
            this.AbbreviationsTabPage.PerformLayout();
            this.InsignificantWordsTabPage.ResumeLayout(false);
            this.InsignificantWordsSplitContainer.Panel1.ResumeLayout(false);
            this.InsignificantWordsSplitContainer.Panel1.PerformLayout();
            this.InsignificantWordsSplitContainer.Panel2.ResumeLayout(false);
            this.InsignificantWordsSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InsignificantWordsSplitContainer)).EndInit();
            this.InsignificantWordsSplitContainer.ResumeLayout(false);
            this.RogueWordsTabPage.ResumeLayout(false);
            this.BaseUnitsFromWallUnitsSplitContainer.Panel1.ResumeLayout(false);
            this.BaseUnitsFromWallUnitsSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BaseUnitsFromWallUnitsSplitContainer)).EndInit();
            this.BaseUnitsFromWallUnitsSplitContainer.ResumeLayout(false);
            this.TabControl.ResumeLayout(false);
            this.SiloTabPage.ResumeLayout(false);
            this.TtypeTabPage.ResumeLayout(false);
            this.TableLayoutPanel.ResumeLayout(false);
            this.TableLayoutPanel.PerformLayout();
            this.BaseUnitTableLayoutPanel.ResumeLayout(false);
            this.BaseUnitTableLayoutPanel.PerformLayout();
            this.WallUnitTableLayoutPanel.ResumeLayout(false);
            this.WallUnitTableLayoutPanel.PerformLayout();
            this.RelativeWeighingsTableLayoutPanel.ResumeLayout(false);
            this.RelativeWeighingsTableLayoutPanel.PerformLayout();
            this.KeyPhrasesTableLayoutPanel.ResumeLayout(false);
            this.KeyPhrasesTableLayoutPanel.PerformLayout();
            this.KeyWordsTableLayoutPanel.ResumeLayout(false);
            this.KeyWordsTableLayoutPanel.PerformLayout();
            this.AbbreviationsTableLayoutPanel.ResumeLayout(false);
            this.AbbreviationsTableLayoutPanel.PerformLayout();
            this.InsignificantWordsTableLayoutPanel.ResumeLayout(false);
            this.InsignificantWordsTableLayoutPanel.PerformLayout();
            this.NumericalInsignificantWordsTableLayoutPanel.ResumeLayout(false);
            this.NumericalInsignificantWordsTableLayoutPanel.PerformLayout();
            this.RogueWordsTableLayoutPanel.ResumeLayout(false);
            this.RogueWordsTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabControl TtypeTabControl;
        private System.Windows.Forms.SplitContainer BaseUnitsFromWallUnitsSplitContainer;
        private System.Windows.Forms.TextBox BaseUnitKeyWordsTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox WallUnitKeyWordsTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage TtypeKeyWordsTabPage;
        private System.Windows.Forms.TabPage AbbreviationsTabPage;
        private System.Windows.Forms.TabPage InsignificantWordsTabPage;
        private System.Windows.Forms.TextBox AbbreviationsTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.SplitContainer InsignificantWordsSplitContainer;
        private System.Windows.Forms.TextBox InsignificantWordsTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox InsignificantNumericalWordsTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.SplitContainer TTypeKeyWordsSplitContainer;
        private System.Windows.Forms.TextBox TtypeKeyPhrasesTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox TtypeKeyWordsTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TabPage RelativeWeightingsTabPage;
        private System.Windows.Forms.TabPage RogueWordsTabPage;
        private System.Windows.Forms.TextBox RogueWordsTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabControl TabControl;
        private System.Windows.Forms.TabPage SiloTabPage;
        private System.Windows.Forms.TabPage TtypeTabPage;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TrackBar SignificanceOfNumMatchingRogueWordsTrackBar;
        private System.Windows.Forms.TrackBar SignificanceOfNumUnmatchedOrdinaryWordsTrackBar;
        private System.Windows.Forms.TrackBar SignificanceOfNumMismatchingKeyWordsTrackBar;
        private System.Windows.Forms.TrackBar SignificanceOfNumOrdinaryMatchesTrackBar;
        private System.Windows.Forms.TrackBar SignificanceOfNumMatchingKeyWordsTrackBar;
        private System.Windows.Forms.TrackBar SignificanceOfNumMatchingPhrasesOverTwoWordsTrackBar;
        private System.Windows.Forms.TrackBar SignificanceOfNumWordsInBestMatchingPhraseTrackBar;
        private System.Windows.Forms.TrackBar SignificanceOfKeyPhrasesBeingNearStartTrackBar;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TrackBar SignificanceOfMatchingKeyPhrasesTrackBar;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TrackBar PotentialMatchAcceptanceThresholdTrackBar;
        private System.Windows.Forms.Label ThresholdReportLabel;
        private System.Windows.Forms.Button SaveSettingsButton;
        private System.Windows.Forms.Button LoadSettingsButton;
        private System.Windows.Forms.Button AnalyseDefinitionsButton;
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel BaseUnitTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel WallUnitTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel RelativeWeighingsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel KeyPhrasesTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel KeyWordsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel AbbreviationsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel InsignificantWordsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel NumericalInsignificantWordsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel RogueWordsTableLayoutPanel;
    }
}
