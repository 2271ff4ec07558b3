/*
 * Hosts a unit preview area that switches between a message text box and up to three preview
 * panes: an OpenGL 3D previewer, a plan picture box and an elevation picture box. The outer split
 * container holds the text box in Panel1 and the previews in Panel2. The panes are nested in two
 * more split containers, and their collapse states and splitter positions are set from the three
 * view check boxes. The constructor creates the previewer and shows a starting message. Init shows
 * a message and stores the two button callbacks. InitialisationFinalisation later initialises the
 * previewer on the UI thread, enables the controls and reveals the chosen views, and
 * ShowFatalMessage replaces everything with a flashing, alarmed message.
 */
using CatalogueBasedPricing.UserInterface.CustomControls;
using CatalogueBasedPricing.UserInterfaceHelperClasses;
using CatalogueBasedPricing.Utilities;
using System;
using System.IO;
using System.Media;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace WelsaRix.UserInterface.Controls
{
	public class UnitPreviewsControl : UserControl
	{
		//--------------------------------------------------------------------------------------------------(private fields)

		private Action _doorButtonAction;
		/// <summary>
		/// Callbacks supplied by Init for the Door and Properties buttons; until Init runs they are
		/// null and clicks do nothing.
		/// </summary>
		private Action _propertiesButtonAction;

		private TableLayoutPanel TableLayoutPanel;
		/// <summary>
		/// Panel1 holds the OpenGL previewer and Panel2 holds PlanFromElevationSplitContainer,
		/// whose Panel1 is the plan picture box and Panel2 the elevation picture box.
		/// </summary>
		private SplitContainer View3DFromRestSplitContainer;
		private SplitContainer PlanFromElevationSplitContainer;
		private PictureBox PlanPictureBox;
		private PictureBox ElevationPictureBox;
		private FlowLayoutPanel ViewTypeControlsFlowLayoutPanel;
		private CheckBox ThreeDCheckBox;
		private CheckBox PlanCheckBox;
		private CheckBox ElevationCheckBox;
		private Button SelectDoorButton;
		private Button PropertiesButton;
		/// <summary>
		/// Panel1 holds the message text box and Panel2 holds the previews; the methods here always
		/// collapse exactly one of the two.
		/// </summary>
		private SplitContainer OuterSplitContainer;
		private TextBox TextBox;

		private System.ComponentModel.IContainer components = null;

		//--------------------------------------------------------------------------------------------------(public properties)

		public OpenGlPreviewerControl OpenGlPreviewerControl { get; }
		/// <summary>
		/// Exposes the picture boxes so images can be set on them; Dispose disposes whatever images
		/// are left in them.
		/// </summary>
		public PictureBox PlanHost => PlanPictureBox;
		public PictureBox ElevationHost => ElevationPictureBox;

		//--------------------------------------------------------------------------------------------------(constructor)

		//--constructor
		public UnitPreviewsControl()
		{
			InitializeComponent();

			ElevationCheckBox.Visible = false; // hide for now until it is implemented

			//OpenGl previewer
			OpenGlPreviewerControl = new OpenGlPreviewerControl();
			// The previewer is added in the constructor after InitializeComponent, so it fills
			// Panel1 of the 3D split container; its get-only property can only be set here.
			View3DFromRestSplitContainer.Panel1.Controls.Add(OpenGlPreviewerControl);
			OpenGlPreviewerControl.Dock = DockStyle.Fill;
			OpenGlPreviewerControl.Location = new System.Drawing.Point(0, 0);
			OpenGlPreviewerControl.Margin = new Padding(0);
			OpenGlPreviewerControl.Name = "OpenGlPreviewerControl";
			OpenGlPreviewerControl.Size = new System.Drawing.Size(431, 429);
			OpenGlPreviewerControl.TabIndex = 0;

			//text box
			TextBox.Text = "Initialising...";
		}

		//--------------------------------------------------------------------------------------------------(public method)

		/// <summary>
		/// Shows 'initialising' or 'loading' message.
		/// </summary>
		public void Init(string initialisationText, Action doorButtonAction, Action propertiesButtonAction)
		{
			// Collapses the previews and shows the message until InitialisationFinalisation
			// reveals them.
			ShowTextOverride(initialisationText);
			_doorButtonAction = doorButtonAction;
			_propertiesButtonAction = propertiesButtonAction;
		}

		public bool InitialisationFinalisation(OpenGlPreviewerInterop openGlPreviewerInterop)
		{

			//run on UI thread
			try
			{
				// All UI changes happen inside one delegate, so a failure in the previewer's Init
				// also skips enabling the controls and revealing the panels.
				ControlUtilities.ThreadSafe(
					this,
					() =>
					{

						//init previewer
						OpenGlPreviewerControl.Init(openGlPreviewerInterop);

						//enable
						ViewTypeControlsFlowLayoutPanel.Enabled = true;  // has 3d selected

						//reveal what was hidden by text box
						ShowPanelsAccordingToControls();

						//clear text
						TextBox.Text = null;
					});
			}
			catch
			{
				// Any exception from the call is turned into a false result; true means every step
				// in the delegate completed.
				return false;
			}

			return true;
		}

		public void ShowTextOverride(string text)
		{
			//disable and display
			OuterSplitContainer.Panel2Collapsed = true;
			OuterSplitContainer.Panel1Collapsed = false; // Mono's split container does not show the other panel itself
			TextBox.Text = text;
		}

		public void ShowFatalMessage(string text)
		{
			//disable and display
			OuterSplitContainer.Panel2Collapsed = true;
			OuterSplitContainer.Panel1Collapsed = false; // Mono's split container does not show the other panel itself
			TextBox.Text = text;

			//put timer into box to make it flash bright red to get attention
			var timer =
				new Timer
				{
					Interval = 500
				};
			// Each 500 ms tick flips the back colour between Window and red, so one full flash
			// cycle takes one second.
			timer.Tick +=
				(s, e) =>
				{
					if (TextBox.BackColor == System.Drawing.SystemColors.Window)
						TextBox.BackColor = System.Drawing.Color.Red;
					else
						TextBox.BackColor = System.Drawing.SystemColors.Window;
				};
			timer.Enabled = true;
			timer.Start();

			//sound the alarm
			var soundPlayer =
				new SoundPlayer
				{
					Stream = (Stream)Properties.Resources.Alarm
				};
			// SoundPlayer.Play returns at once and plays the resource stream in the background.
			soundPlayer.Play();

		}

		//--------------------------------------------------------------------------------------------------(private method)

		/// <summary>
		/// This is called initially, because until the CAD version is known we don't know what type of view is possible
		/// so we don't know what controls to show.  And it is also called on changes to the controls, to respond to
		/// the user's wishes.
		/// </summary>
		private void ShowPanelsAccordingToControls()
		{
			//get current control states
			var threedViewActive = ThreeDCheckBox.Checked;
			// The check box states are the only input, so each handler can call this method and
			// get the same layout for the same states.
			var planViewActive = PlanCheckBox.Checked;
			var elevationViewActive = ElevationCheckBox.Checked;

			//if no views are being shown
			if (!threedViewActive && !planViewActive && !elevationViewActive)
			{
				//show text box and hide previews
				OuterSplitContainer.Panel1Collapsed = false;
				// With no view checked, the text box returns; after initialisation its text was
				// set to null, so it shows empty.
				OuterSplitContainer.Panel2Collapsed = true;
			}
			else
			{ //at least one view is being shown

				//show previews and hide text box
				OuterSplitContainer.Panel1Collapsed = true;
				OuterSplitContainer.Panel2Collapsed = false;

				//show/hide appropriate views
				View3DFromRestSplitContainer.Panel1Collapsed = !threedViewActive;
				// The right side of the 3D container is hidden unless plan or elevation is wanted,
				// letting a lone 3D view fill the width.
				View3DFromRestSplitContainer.Panel2Collapsed = !(planViewActive || elevationViewActive);
				PlanFromElevationSplitContainer.Panel1Collapsed = !planViewActive;
				PlanFromElevationSplitContainer.Panel2Collapsed = !elevationViewActive;

				//get total width
				var totalWidth = OuterSplitContainer.Width;

				//want equal widths so do this
				if (threedViewActive && planViewActive && elevationViewActive)
				{
					// With all three views shown, e.g. width 900 gives the 3D pane 300 and the
					// plan pane 300, leaving the rest for elevation.
					View3DFromRestSplitContainer.SplitterDistance = totalWidth / 3;
					PlanFromElevationSplitContainer.SplitterDistance = totalWidth / 3;
				}
				else if (threedViewActive)
				{
					// With 3D plus plan on width 900, the 3D pane gets 450; the plan splitter
					// keeps its old distance, but with elevation collapsed the plan fills its
					// side.
					View3DFromRestSplitContainer.SplitterDistance = totalWidth / 2;   // Panel2 is hidden so doesn't matter
				}
				else //plan or elevation or both
					PlanFromElevationSplitContainer.SplitterDistance = totalWidth / 2;   // if both are shown they will share this distance equally
			}
		}

		//--------------------------------------------------------------------------------------------------(event handler)

		private void ThreeDCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// All three check box handlers share this layout routine.
			ShowPanelsAccordingToControls();
		}

		private void PlanCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			ShowPanelsAccordingToControls();
		}

		private void ElevationCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			ShowPanelsAccordingToControls();
		}

		//--dispose
		protected override void Dispose(bool disposing)
		{
			// Images in the picture boxes are disposed on every call, whether or not disposing is
			// true; empty boxes are skipped by the null-conditional.
			PlanPictureBox.Image?.Dispose();
			ElevationPictureBox.Image?.Dispose();

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void SelectDoorButton_Click(object sender, EventArgs e)
		{
			// Invokes the callback stored by Init; it is skipped while null.
			_doorButtonAction?.Invoke();
		}
		private void PropertiesButton_Click(object sender, EventArgs e)
		{
			_propertiesButtonAction?.Invoke();
		}

		//--------------------------------------------------------------------------------------------------(designer)

		private void InitializeComponent()
		{
			TableLayoutPanel = new TableLayoutPanel();
			OuterSplitContainer = new SplitContainer();
			TextBox = new TextBox();
			View3DFromRestSplitContainer = new SplitContainer();
			PlanFromElevationSplitContainer = new SplitContainer();
			PlanPictureBox = new PictureBox();
			ElevationPictureBox = new PictureBox();
			ViewTypeControlsFlowLayoutPanel = new FlowLayoutPanel();
			ThreeDCheckBox = new CheckBox();
			PlanCheckBox = new CheckBox();
			ElevationCheckBox = new CheckBox();
			SelectDoorButton = new Button();
			PropertiesButton = new Button();
			TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)OuterSplitContainer).BeginInit();
			OuterSplitContainer.Panel1.SuspendLayout();
			OuterSplitContainer.Panel2.SuspendLayout();
			OuterSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)View3DFromRestSplitContainer).BeginInit();
			View3DFromRestSplitContainer.Panel2.SuspendLayout();
			View3DFromRestSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)PlanFromElevationSplitContainer).BeginInit();
			PlanFromElevationSplitContainer.Panel1.SuspendLayout();
			PlanFromElevationSplitContainer.Panel2.SuspendLayout();
			PlanFromElevationSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)PlanPictureBox).BeginInit();
			((System.ComponentModel.ISupportInitialize)ElevationPictureBox).BeginInit();
			ViewTypeControlsFlowLayoutPanel.SuspendLayout();
			SuspendLayout();
			//
			// TableLayoutPanel
			//
			TableLayoutPanel.ColumnCount = 1;
			TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			TableLayoutPanel.Controls.Add(OuterSplitContainer, 0, 0);
			TableLayoutPanel.Controls.Add(ViewTypeControlsFlowLayoutPanel, 0, 1);
			TableLayoutPanel.Dock = DockStyle.Fill;
			TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			TableLayoutPanel.Margin = new Padding(0);
			TableLayoutPanel.Name = "TableLayoutPanel";
			TableLayoutPanel.RowCount = 2;
			TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			TableLayoutPanel.RowStyles.Add(new RowStyle());
			TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			TableLayoutPanel.Size = new System.Drawing.Size(551, 463);
			TableLayoutPanel.TabIndex = 0;
			//
			// OuterSplitContainer
			//
			OuterSplitContainer.Dock = DockStyle.Fill;
			OuterSplitContainer.Location = new System.Drawing.Point(0, 0);
			OuterSplitContainer.Margin = new Padding(0);
			OuterSplitContainer.Name = "OuterSplitContainer";
			OuterSplitContainer.Panel1.Controls.Add(TextBox);
			OuterSplitContainer.Panel2.Controls.Add(View3DFromRestSplitContainer);
			OuterSplitContainer.Panel2Collapsed = true;
			OuterSplitContainer.Size = new System.Drawing.Size(551, 430);
			OuterSplitContainer.SplitterDistance = 183;
			OuterSplitContainer.TabIndex = 3;
			//
			// TextBox
			//
			TextBox.Dock = DockStyle.Fill;
			TextBox.Location = new System.Drawing.Point(0, 0);
			TextBox.Margin = new Padding(0);
			TextBox.Multiline = true;
			TextBox.Name = "TextBox";
			TextBox.Size = new System.Drawing.Size(551, 430);
			TextBox.TabIndex = 0;
			//
			// View3DFromRestSplitContainer
			//
			View3DFromRestSplitContainer.Dock = DockStyle.Fill;
			View3DFromRestSplitContainer.Location = new System.Drawing.Point(0, 0);
			View3DFromRestSplitContainer.Margin = new Padding(0);
			View3DFromRestSplitContainer.Name = "View3DFromRestSplitContainer";
			View3DFromRestSplitContainer.Panel2.Controls.Add(PlanFromElevationSplitContainer);
			View3DFromRestSplitContainer.Panel2Collapsed = true;
			View3DFromRestSplitContainer.Size = new System.Drawing.Size(96, 100);
			View3DFromRestSplitContainer.SplitterDistance = 71;
			View3DFromRestSplitContainer.TabIndex = 0;
			//
			// PlanFromElevationSplitContainer
			//
			PlanFromElevationSplitContainer.Dock = DockStyle.Fill;
			PlanFromElevationSplitContainer.Location = new System.Drawing.Point(0, 0);
			PlanFromElevationSplitContainer.Margin = new Padding(0);
			PlanFromElevationSplitContainer.Name = "PlanFromElevationSplitContainer";
			PlanFromElevationSplitContainer.Panel1.Controls.Add(PlanPictureBox);
			PlanFromElevationSplitContainer.Panel2.Controls.Add(ElevationPictureBox);
			PlanFromElevationSplitContainer.Size = new System.Drawing.Size(96, 100);
			PlanFromElevationSplitContainer.SplitterDistance = 48;
			PlanFromElevationSplitContainer.TabIndex = 0;
			//
			// PlanPictureBox
			//
			PlanPictureBox.BackColor = System.Drawing.SystemColors.ActiveBorder;
			PlanPictureBox.Dock = DockStyle.Fill;
			PlanPictureBox.Location = new System.Drawing.Point(0, 0);
			PlanPictureBox.Margin = new Padding(0);
			PlanPictureBox.Name = "PlanPictureBox";
			PlanPictureBox.Padding = new Padding(1);
			PlanPictureBox.Size = new System.Drawing.Size(48, 100);
			PlanPictureBox.TabIndex = 0;
			PlanPictureBox.TabStop = false;
			//
			// ElevationPictureBox
			//
			ElevationPictureBox.BackColor = System.Drawing.SystemColors.Window;
			ElevationPictureBox.Dock = DockStyle.Fill;
			ElevationPictureBox.Location = new System.Drawing.Point(0, 0);
			ElevationPictureBox.Margin = new Padding(0);
			ElevationPictureBox.Name = "ElevationPictureBox";
			ElevationPictureBox.Size = new System.Drawing.Size(44, 100);
			ElevationPictureBox.TabIndex = 0;
			ElevationPictureBox.TabStop = false;
			//
			// ViewTypeControlsFlowLayoutPanel
			//
			ViewTypeControlsFlowLayoutPanel.AutoSize = true;
			ViewTypeControlsFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			ViewTypeControlsFlowLayoutPanel.Controls.Add(ThreeDCheckBox);
			ViewTypeControlsFlowLayoutPanel.Controls.Add(PlanCheckBox);
			ViewTypeControlsFlowLayoutPanel.Controls.Add(ElevationCheckBox);
			ViewTypeControlsFlowLayoutPanel.Controls.Add(SelectDoorButton);
			ViewTypeControlsFlowLayoutPanel.Controls.Add(PropertiesButton);
			ViewTypeControlsFlowLayoutPanel.Dock = DockStyle.Fill;
			ViewTypeControlsFlowLayoutPanel.Enabled = false;
			ViewTypeControlsFlowLayoutPanel.Location = new System.Drawing.Point(0, 430);
			ViewTypeControlsFlowLayoutPanel.Margin = new Padding(0);
			ViewTypeControlsFlowLayoutPanel.Name = "ViewTypeControlsFlowLayoutPanel";
			ViewTypeControlsFlowLayoutPanel.Size = new System.Drawing.Size(551, 33);
			ViewTypeControlsFlowLayoutPanel.TabIndex = 1;
			//
			// ThreeDCheckBox
			//
			ThreeDCheckBox.AutoSize = true;
			ThreeDCheckBox.Checked = true;
			ThreeDCheckBox.CheckState = CheckState.Checked;
			ThreeDCheckBox.Location = new System.Drawing.Point(3, 6);
			ThreeDCheckBox.Margin = new Padding(3, 6, 3, 3);
			ThreeDCheckBox.Name = "ThreeDCheckBox";
			ThreeDCheckBox.Size = new System.Drawing.Size(48, 21);
			ThreeDCheckBox.TabIndex = 0;
			ThreeDCheckBox.Text = "3D";
			ThreeDCheckBox.UseVisualStyleBackColor = true;
			ThreeDCheckBox.CheckedChanged += ThreeDCheckBox_CheckedChanged;
			//
			// PlanCheckBox
			//
			PlanCheckBox.AutoSize = true;
			PlanCheckBox.Location = new System.Drawing.Point(57, 6);
			PlanCheckBox.Margin = new Padding(3, 6, 3, 3);
			PlanCheckBox.Name = "PlanCheckBox";
			PlanCheckBox.Size = new System.Drawing.Size(58, 21);
			PlanCheckBox.TabIndex = 1;
			PlanCheckBox.Text = "Plan";
			PlanCheckBox.UseVisualStyleBackColor = true;
			PlanCheckBox.CheckedChanged += PlanCheckBox_CheckedChanged;
			//
			// ElevationCheckBox
			//
			ElevationCheckBox.AutoSize = true;
			ElevationCheckBox.Location = new System.Drawing.Point(121, 6);
			ElevationCheckBox.Margin = new Padding(3, 6, 3, 3);
			ElevationCheckBox.Name = "ElevationCheckBox";
			ElevationCheckBox.Size = new System.Drawing.Size(88, 21);
			ElevationCheckBox.TabIndex = 2;
			ElevationCheckBox.Text = "Elevation";
			ElevationCheckBox.UseVisualStyleBackColor = true;
			ElevationCheckBox.CheckedChanged += ElevationCheckBox_CheckedChanged;
			//
			// SelectDoorButton
			//
			SelectDoorButton.AutoSize = true;
			SelectDoorButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			SelectDoorButton.Location = new System.Drawing.Point(215, 3);
			SelectDoorButton.Name = "SelectDoorButton";
			SelectDoorButton.Size = new System.Drawing.Size(61, 27);
			SelectDoorButton.TabIndex = 0;
			SelectDoorButton.Text = "Door...";
			SelectDoorButton.UseVisualStyleBackColor = true;
			SelectDoorButton.Click += SelectDoorButton_Click;
			//
			// PropertiesButton
			//
			PropertiesButton.AutoSize = true;
			PropertiesButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			PropertiesButton.Location = new System.Drawing.Point(282, 3);
			PropertiesButton.Name = "PropertiesButton";
			PropertiesButton.Size = new System.Drawing.Size(95, 27);
			PropertiesButton.TabIndex = 1;
			PropertiesButton.Text = "Properties...";
			PropertiesButton.UseVisualStyleBackColor = true;
			PropertiesButton.Click += PropertiesButton_Click;
			//
			// UnitPreviewsControl
			//
			AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(TableLayoutPanel);
			Name = "UnitPreviewsControl";
			Size = new System.Drawing.Size(551, 463);
			TableLayoutPanel.ResumeLayout(false);
			TableLayoutPanel.PerformLayout();
			OuterSplitContainer.Panel1.ResumeLayout(false);
			OuterSplitContainer.Panel1.PerformLayout();
			OuterSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)OuterSplitContainer).EndInit();
			OuterSplitContainer.ResumeLayout(false);
			View3DFromRestSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)View3DFromRestSplitContainer).EndInit();
			View3DFromRestSplitContainer.ResumeLayout(false);
			PlanFromElevationSplitContainer.Panel1.ResumeLayout(false);
			PlanFromElevationSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)PlanFromElevationSplitContainer).EndInit();
			PlanFromElevationSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)PlanPictureBox).EndInit();
			((System.ComponentModel.ISupportInitialize)ElevationPictureBox).EndInit();
			ViewTypeControlsFlowLayoutPanel.ResumeLayout(false);
			ViewTypeControlsFlowLayoutPanel.PerformLayout();
			ResumeLayout(false);
		}
	}
}
