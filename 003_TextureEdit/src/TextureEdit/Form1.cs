/*
 * Modal dialog that loads a texture from disk, lets the user flip or rotate it and adjust
 * contrast, brightness, saturation, hue and gamma, and writes the result to a separate save path
 * when it closes. Flips and rotations change the bitmap held in texturePreview directly. The five
 * sliders are only turned into one 5×5 colour matrix plus a gamma value in m_Attributes by
 * NotifyView, and Form1_Paint applies those attributes each time it draws the preview. On close,
 * CloseFunctionality renders the bitmap through the same attributes into a new image and saves it,
 * but only when a texture loaded, a save path is set and m_Modified is true. Callers read
 * m_Modified after the dialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;



using System.Windows.Forms;



namespace TextureEdit
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TrackBar ContrastSlide;
		private System.Windows.Forms.TrackBar BrightnessSlide;
		private System.Windows.Forms.TrackBar SaturationSlide;
		private System.Windows.Forms.TrackBar HueSlide;
		private System.Windows.Forms.TrackBar GammaSlide;
        private System.Windows.Forms.Button XFlipButton;
        private System.Windows.Forms.Button Rotate90Button;
        private System.Windows.Forms.Button YFlipButton;
		private System.Windows.Forms.Button RevertButton;
        private System.Windows.Forms.Splitter splitter1;

		/// <summary>
		/// Working copy of the texture: flips and rotations are baked into it, but colour
		/// adjustments never are, since they live only in m_Attributes until the save renders them.
		/// </summary>
		private Bitmap texturePreview = null;
		/// <summary>
		/// Target rectangle for the preview, copied from the hidden picture box's bounds in
		/// Form1_Load (at 8,8, 256×256), so a texture of any size is stretched to fill it.
		/// </summary>
		private Rectangle rectanglePlaceHolder;
		/// <summary>
		/// Luminance weights for red, green and blue. They sum to 1.0 (0.3086 + 0.6094 + 0.0820),
		/// so a grey pixel keeps its value under the saturation matrix.
		/// </summary>
		private const float lumR = 0.3086f;
		private const float lumG = 0.6094f;
		private const float lumB = 0.0820f;
		/// <summary>
		/// Starts as identity and is replaced once by InitHue with the matrix applied before the
		/// hue rotation; postHue undoes it afterwards.
		/// </summary>
		private float[][] preHue =		new float[][]{ new float[]{1f,0f,0f,0f,0f},
													   new float[]{0f,1f,0f,0f,0f},
													   new float[]{0f,0f,1f,0f,0f},
													   new float[]{0f,0f,0f,1f,0f},
													   new float[]{0f,0f,0f,0f,1f}};

		private float[][] postHue =		new float[][]{ new float[]{1f,0f,0f,0f,0f},
													   new float[]{0f,1f,0f,0f,0f},
													   new float[]{0f,0f,1f,0f,0f},
													   new float[]{0f,0f,0f,1f,0f},
													   new float[]{0f,0f,0f,0f,1f}};
		/// <summary>
		/// Guards InitHue so preHue and postHue are built only once; a second build would compose
		/// onto the already replaced matrices.
		/// </summary>
		private bool initialized = false;
		/// <summary>
		/// Public so LaunchTool can read it after ShowDialog; it also decides whether Revert acts
		/// and whether closing saves. NotifyView sets it, so code that resets the sliders must
		/// clear it afterwards.
		/// </summary>
		public bool m_Modified;

		private ImageAttributes m_Attributes;	// Global declaration
		private string originalTexturePath;
		/// <summary>
		/// Destination file: its extension picks the saved image format, and an empty string turns
		/// saving off.
		/// </summary>
		private string saveAsPath;
		private bool textureExists;	// This stops a NULL texture from crashing the system
		private System.Windows.Forms.HelpProvider helpProvider1;
		private string helpFilePath;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only stores the paths; the file is not opened until Form1_Load, so a bad path shows up
		/// as a message box once the dialog is shown.
		/// </summary>
		public Form1(string oTexturePath, string savePath, string helpPath)
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();
			originalTexturePath = oTexturePath;
			saveAsPath = savePath;
			helpFilePath = helpPath;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.XFlipButton = new System.Windows.Forms.Button();
			this.Rotate90Button = new System.Windows.Forms.Button();
			this.YFlipButton = new System.Windows.Forms.Button();
			this.ContrastSlide = new System.Windows.Forms.TrackBar();
			this.BrightnessSlide = new System.Windows.Forms.TrackBar();
			this.SaturationSlide = new System.Windows.Forms.TrackBar();
			this.HueSlide = new System.Windows.Forms.TrackBar();
			this.GammaSlide = new System.Windows.Forms.TrackBar();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.RevertButton = new System.Windows.Forms.Button();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();

			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ContrastSlide)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BrightnessSlide)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SaturationSlide)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HueSlide)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GammaSlide)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.HighlightText;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(256, 256);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// XFlipButton
			// 
			this.XFlipButton.BackColor = System.Drawing.SystemColors.Control;
			this.XFlipButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.XFlipButton.Image = ((System.Drawing.Image)(resources.GetObject("XFlipButton.Image")));
			this.XFlipButton.Location = new System.Drawing.Point(56, 272);
			this.XFlipButton.Name = "XFlipButton";
			this.XFlipButton.Size = new System.Drawing.Size(24, 24);
			this.XFlipButton.TabIndex = 7;
			this.XFlipButton.UseVisualStyleBackColor = false;
			this.XFlipButton.Click += new System.EventHandler(this.button1_Click);
			// 
			// Rotate90Button
			// 
			this.Rotate90Button.BackColor = System.Drawing.SystemColors.Control;
			this.Rotate90Button.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.Rotate90Button.Image = ((System.Drawing.Image)(resources.GetObject("Rotate90Button.Image")));
			this.Rotate90Button.Location = new System.Drawing.Point(8, 272);
			this.Rotate90Button.Name = "Rotate90Button";
			this.Rotate90Button.Size = new System.Drawing.Size(24, 24);
			this.Rotate90Button.TabIndex = 8;
			this.Rotate90Button.UseVisualStyleBackColor = false;
			this.Rotate90Button.Click += new System.EventHandler(this.button2_Click);
			// 
			// YFlipButton
			// 
			this.YFlipButton.BackColor = System.Drawing.SystemColors.Control;
			this.YFlipButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.YFlipButton.Image = ((System.Drawing.Image)(resources.GetObject("YFlipButton.Image")));
			this.YFlipButton.Location = new System.Drawing.Point(32, 272);
			this.YFlipButton.Name = "YFlipButton";
			this.YFlipButton.Size = new System.Drawing.Size(24, 24);
			this.YFlipButton.TabIndex = 9;
			this.YFlipButton.UseVisualStyleBackColor = false;
			this.YFlipButton.Click += new System.EventHandler(this.button3_Click);
			// 
			// ContrastSlide
			// 
			this.ContrastSlide.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ContrastSlide.Location = new System.Drawing.Point(338, 12);
			this.ContrastSlide.Maximum = 80;
			this.ContrastSlide.Minimum = 4;
			this.ContrastSlide.Name = "ContrastSlide";
			this.ContrastSlide.Size = new System.Drawing.Size(160, 45);
			this.ContrastSlide.TabIndex = 10;
			this.ContrastSlide.TickStyle = System.Windows.Forms.TickStyle.None;
			this.ContrastSlide.Value = 20;
			this.ContrastSlide.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// BrightnessSlide
			// 
			this.BrightnessSlide.Location = new System.Drawing.Point(338, 63);
			this.BrightnessSlide.Maximum = 20;
			this.BrightnessSlide.Minimum = -20;
			this.BrightnessSlide.Name = "BrightnessSlide";
			this.BrightnessSlide.Size = new System.Drawing.Size(160, 45);
			this.BrightnessSlide.TabIndex = 11;
			this.BrightnessSlide.TickStyle = System.Windows.Forms.TickStyle.None;
			this.BrightnessSlide.Scroll += new System.EventHandler(this.BrightnessSlide_Scroll);
			// 
			// SaturationSlide
			// 
			this.SaturationSlide.Location = new System.Drawing.Point(338, 111);
			this.SaturationSlide.Maximum = 60;
			this.SaturationSlide.Name = "SaturationSlide";
			this.SaturationSlide.Size = new System.Drawing.Size(160, 45);
			this.SaturationSlide.TabIndex = 12;
			this.SaturationSlide.TickStyle = System.Windows.Forms.TickStyle.None;
			this.SaturationSlide.Value = 20;
			this.SaturationSlide.Scroll += new System.EventHandler(this.SaturationSlide_Scroll);
			// 
			// HueSlide
			// 
			this.HueSlide.Location = new System.Drawing.Point(338, 159);
			this.HueSlide.Maximum = 45;
			this.HueSlide.Minimum = -45;
			this.HueSlide.Name = "HueSlide";
			this.HueSlide.Size = new System.Drawing.Size(160, 45);
			this.HueSlide.TabIndex = 13;
			this.HueSlide.TickStyle = System.Windows.Forms.TickStyle.None;
			this.HueSlide.Scroll += new System.EventHandler(this.HueSlide_Scroll);
			// 
			// GammaSlide
			// 
			this.GammaSlide.Location = new System.Drawing.Point(338, 207);
			this.GammaSlide.Maximum = 80;
			this.GammaSlide.Minimum = 4;
			this.GammaSlide.Name = "GammaSlide";
			this.GammaSlide.Size = new System.Drawing.Size(160, 45);
			this.GammaSlide.TabIndex = 14;
			this.GammaSlide.TickStyle = System.Windows.Forms.TickStyle.None;
			this.GammaSlide.Value = 20;
			this.GammaSlide.Scroll += new System.EventHandler(this.GammaSlide_Scroll);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(270, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 24);
			this.label1.TabIndex = 15;
			this.label1.Text = "Contrast";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(270, 63);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 24);
			this.label2.TabIndex = 16;
			this.label2.Text = "Brightness";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(270, 111);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 24);
			this.label3.TabIndex = 17;
			this.label3.Text = "Saturation";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(274, 159);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 24);
			this.label4.TabIndex = 18;
			this.label4.Text = "Hue";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(274, 207);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 24);
			this.label5.TabIndex = 19;
			this.label5.Text = "Gamma";
			// 
			// RevertButton
			// 
			this.RevertButton.BackColor = System.Drawing.SystemColors.Control;
			this.RevertButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.RevertButton.Image = ((System.Drawing.Image)(resources.GetObject("RevertButton.Image")));
			this.RevertButton.Location = new System.Drawing.Point(240, 272);
			this.RevertButton.Name = "RevertButton";
			this.RevertButton.Size = new System.Drawing.Size(24, 24);
			this.RevertButton.TabIndex = 20;
			this.RevertButton.UseVisualStyleBackColor = false;
			this.RevertButton.Click += new System.EventHandler(this.button4_Click_1);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 304);
			this.splitter1.TabIndex = 21;
			this.splitter1.TabStop = false;
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(3, 302);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(515, 2);
			this.statusBar1.TabIndex = 23;
			this.statusBar1.Text = "statusBar1";
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
			this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button1.Location = new System.Drawing.Point(293, 264);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(115, 32);
			this.button1.TabIndex = 25;
			this.button1.Text = "Ok";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// button2
			// 
			this.button2.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button2.Location = new System.Drawing.Point(414, 264);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(98, 32);
			this.button2.TabIndex = 26;
			this.button2.Text = "Cancel";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click_1);

			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoSize = true;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(518, 304);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.RevertButton);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.GammaSlide);
			this.Controls.Add(this.HueSlide);
			this.Controls.Add(this.SaturationSlide);
			this.Controls.Add(this.BrightnessSlide);
			this.Controls.Add(this.ContrastSlide);
			this.Controls.Add(this.YFlipButton);
			this.Controls.Add(this.Rotate90Button);
			this.Controls.Add(this.XFlipButton);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Modify Texture";
			this.Closing += new CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ContrastSlide)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BrightnessSlide)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SaturationSlide)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HueSlide)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GammaSlide)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

	
		}
		#endregion
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		/// 
	[STAThread]
		static void Main(string[] Args) 
		{
		}

		private void Form1_Load(object sender, System.EventArgs e)
			{	

				//// Stop black areas appearing when graphics are blitted to form
				this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

					// Stays false if loading fails below, which keeps CloseFunctionality from
					// saving.
					textureExists = false;
					// The picture box is never shown; the form paints the texture itself inside
					// its bounds, so only the box's position and size matter.
					pictureBox1.Hide();
					rectanglePlaceHolder = pictureBox1.Bounds;

					try
					{
						if (System.IO.File.Exists(originalTexturePath))
							texturePreview = new Bitmap(originalTexturePath);
						else
						{
                            MessageBox.Show("Texture does not exist!", originalTexturePath);
							Close();
							return;
						}
					}
					catch	
					{
						// The catch checks existence again to tell an unreadable file from a
						// missing one, and shows a message only for the unreadable case before
						// closing.
						if (System.IO.File.Exists(originalTexturePath))
						{
							MessageBox.Show("Texture could not be loaded!", originalTexturePath);
							Close();
							return;
						}
						else
						{
							Close();
							Close();
							
							return;
						}
						
					}
					

					#region Help Code
					// F1 opens the help file at this dialog's topic page; HelpNamespace joins
					// helpFilePath with the help file name.
					helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
					helpProvider1.SetShowHelp(this, true);
					helpProvider1.SetHelpKeyword(this, @"html\TextureEditDialog.htm");
					helpProvider1.SetHelpString(this, @"html\TextureEditDialog.htm");
					helpProvider1.HelpNamespace  = @helpFilePath+"\\Zenberel Help.chm";
					#endregion

				textureExists =true;
					m_Modified = false;
					// Fresh attributes with no matrix or gamma, so the first paint shows the
					// texture unchanged until a slider moves.
					m_Attributes = new ImageAttributes();

					/// Proper updating of form everytime the form is made visible (no more black borders)
					this.UpdateStyles();

					#region Tooltips Code
					ToolTip AssignTooltips = new ToolTip();

					// Set up the delays for the ToolTip.
					AssignTooltips.AutoPopDelay = 5000;
					AssignTooltips.InitialDelay = 50;
					AssignTooltips.ReshowDelay = 500;
					// Force the ToolTip text to be displayed whether or not the form is active.
					AssignTooltips.ShowAlways = true;
					// Set up the ToolTip text for the trackbar.
					AssignTooltips.SetToolTip(this.RevertButton, "Restore image to original version. The image will not be saved to the user directory when exiting, until changes are made.");
					AssignTooltips.SetToolTip(this.XFlipButton, "Flip the image horizontally");
					AssignTooltips.SetToolTip(this.YFlipButton, "Flip the image vertically");
					AssignTooltips.SetToolTip(this.Rotate90Button, "Rotate 90 degrees clockwise");
					AssignTooltips.SetToolTip(this.ContrastSlide, "Drag the slider to alter the contrast");
					AssignTooltips.SetToolTip(this.BrightnessSlide, "Drag the slider to alter the brightness");
					AssignTooltips.SetToolTip(this.SaturationSlide, "Drag the slider to alter the saturation");
					AssignTooltips.SetToolTip(this.HueSlide, "Drag the slider to alter the colour/hue");
					AssignTooltips.SetToolTip(this.GammaSlide, "Drag the slider to apply gamma to the image");
					AssignTooltips.SetToolTip(this.button1, "Save changes to User directory");
					AssignTooltips.SetToolTip(this.button2, "Ignore changes, no saving will take place");
					#endregion
				}

		/// <summary>
		/// XFlipButton handler: mirrors left to right. The clone is flipped in place and becomes
		/// the new preview, and the slider adjustments still apply when Invalidate triggers
		/// Form1_Paint.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			#region Texture Flipping/Rotation Code
			(texturePreview = (Bitmap)texturePreview.Clone()).RotateFlip(RotateFlipType.RotateNoneFlipX);
			// Tells program that it was modified (so revert button acts appropriately)
			m_Modified = true;
			this.Invalidate();
			#endregion

		}

		/// <summary>
		/// YFlipButton handler: rotating 180° and then mirroring horizontally amounts to a vertical
		/// flip.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			#region Texture Flipping/Rotation Code
			(texturePreview = (Bitmap)texturePreview.Clone()).RotateFlip(RotateFlipType.Rotate180FlipX);
			m_Modified = true;
			this.Invalidate();
			#endregion
		}

		/// <summary>
		/// Rotate90Button handler: turns the image 90° clockwise, so a 128×64 texture becomes
		/// 64×128. The preview still stretches it into the square placeholder, and the save uses
		/// the new size.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			#region Texture Flipping/Rotation Code
			(texturePreview = (Bitmap)texturePreview.Clone()).RotateFlip(RotateFlipType.Rotate90FlipNone);
			m_Modified = true;
			this.Invalidate();
			#endregion

		}

		#region Methods for setting texture colors
		/// <summary>
		/// Returns an identity 5×5 matrix with two extra entries in column x. With GDI+ row-vector
		/// colours, output channel x gains d1 times input channel y1 plus d2 times input channel y2
		/// (0 = red, 1 = green, 2 = blue).
		/// </summary>
		float[][] ShearColour(int x, int y1, float d1, int y2, float d2) 
		{
			float[][] m = new float[5][];
			for ( int i = 0; i < 5; i++ ) 
			{
				m[i] = new float[5];
				m[i][i] = 1.0f;
			}
			m[y1][x] = d1;
			m[y2][x] = d2;
			return m;
		}

		float[][] ShearRed(float green, float blue) 
		{
			return ShearColour( 0, 1, green, 2, blue );
		}

		float[][] ShearGreen(float red, float blue) 
		{
			return ShearColour (1, 0, red, 2, blue );
		}

		/// <summary>
		/// Adds the red channel scaled by the first argument and the green channel scaled by the
		/// second to blue. Red and green pass through, so negating both arguments gives the inverse
		/// shear.
		/// </summary>
		float[][] ShearBlue(float red, float green) 
		{
			return ShearColour (2, 0, red, 1, green );
		}

		/// <summary>
		/// Builds a rotation by fAngle degrees in the plane of channels x and y, with the other
		/// rows left as identity. The constant is π/180, so 90 becomes about 1.5708 radians.
		/// </summary>
		float[][] RotateColour(float fAngle, int x, int y) 
		{
			fAngle *= 1.7453292e-2f;
			float[][] m = new float[5][];
			for ( int i = 0; i < 5; i++ ) 
			{
				m[i] = new float[5];
				m[i][i] = 1.0f;
			}
			m[x][x] = m[y][y] = (float)System.Math.Cos(fAngle);
			float fSin = (float)System.Math.Sin(fAngle);
			m[y][x] = fSin;
			m[x][y] = -fSin;
			return m;
		}

		/// <summary>
		/// RotateRed turns the green–blue plane, RotateGreen the red–blue plane and RotateBlue the
		/// red–green plane.
		/// </summary>
		float[][] RotateRed(float fAngle) 
		{
			return RotateColour( fAngle, 2, 1);
		}
		float[][] RotateGreen(float fAngle) 
		{
			return RotateColour( fAngle, 0, 2 );
		}

		float[][] RotateBlue(float fAngle) 
		{
			return RotateColour(fAngle, 1, 0);
		}
		/// <summary>
		/// Returns thismatrix × matrix, which for row-vector colours applies thismatrix first. Only
		/// the first four columns are summed, so column 4 of the result stays zero; row 4 still
		/// carries offsets such as brightness.
		/// </summary>
		float[][] MultiplyMatrices (float[][] thismatrix, float[][] matrix) 
		{
			float[][] a = matrix;
			float[][] b = thismatrix;
			float[][] m = new float[5][];
			for ( int x = 0; x < 5; x++ )
			{
				m[x] = new float[5];
				for ( int y = 0; y < 4; y++ )
				{
					float sum = 0.0f;
					for ( int z = 0; z < 5; z++ )
						sum += b[x][z] * a[z][y];
					m[x][y] = sum;
				}
			}
			return m;
		}

		/// <summary>
		/// Applies m to the row vector (r, g, b, a) with an implied fifth component of 1, so row 4
		/// of m is added as an offset.
		/// </summary>
		float[] TransformVector(float[][] m, float[] v) 
		{
			float[] d = new float[4];
			for ( int j = 0; j < 4; j++) 
			{
				d[j] = m[4][j];
				for ( int i = 0; i < 4; i++)
					d[j] += v[i] * m[i][j];
			}
			return d;
		}

		#endregion

		/// <summary>
		/// Method for initialising array of values used for gauging Hue (color)
		/// </summary>
		private void InitHue() 
		{										// Calculate initial transformation matrices
			float whiteAngle = 35.0f;
			if( !initialized ) 
			{
				initialized = true;
				// The pre-matrix turns 45° about red and then −35° about green.
				float[][] hue = RotateRed( 45f );
				float[][] pre_hue = MultiplyMatrices(hue, preHue);
				float[][] blue = RotateGreen( -whiteAngle );
				float[][] pre_blue = MultiplyMatrices(pre_hue, blue);
				// The luminance weights are pushed through both rotations, and the red and green
				// results divided by the blue result give the amounts for ShearBlue; vv[2] must be
				// non-zero.
				float[] v = new float[] { lumR, lumG, lumB, 1 };
				float[] vv = TransformVector(pre_blue, v);
				float x = vv[0] / vv[2];
				float y = vv[1] / vv[2];
				float[][] shear_blue = ShearBlue ( x, y );
				float[][] pre_shear_blue = MultiplyMatrices(pre_blue, shear_blue);
				preHue = pre_shear_blue;
				// postHue applies the inverse steps in reverse order (shear back, +35° about
				// green, −45° about red), so with no hue rotation preHue × postHue gives back the
				// identity in the colour part.
				float[][] shear_blue2 = ShearBlue ( -x, -y );
				float[][] post_hue2 = MultiplyMatrices(shear_blue2, postHue);
				float[][] blue3 = RotateGreen ( whiteAngle );
				float[][] post_blue3 = MultiplyMatrices(post_hue2, blue3);
				float[][] hue4 = RotateRed ( -45f );
				float[][] post_hue4 = MultiplyMatrices(post_blue3, hue4);
				postHue = post_hue4;
			}
		}

		/// <summary>
		/// Rebuilds the colour adjustments from the sliders, marks the texture
		/// as modified and redraws the preview.
		/// </summary>
		private void NotifyView() 
		{
			m_Modified = true;

			#region Code for converting sliders to usable values
			// Contrast multiplies R, G and B by Value × 0.05: the slider's 4–80 range gives
			// 0.2–4.0, and the default 20 gives 1.0 (no change). Alpha is untouched.
			float[][] cont =	new float[][]{ new float[]{ContrastSlide.Value*0.05f,0,0,0,0},
											new float[]{0,ContrastSlide.Value*0.05f,0,0,0},
											new float[]{0,0,ContrastSlide.Value*0.05f,0,0},
											new float[]{0,0,0,1f,0},
											new float[]{0,0,0,0,1}};

			// Brightness sits in the offset row: −20…20 maps to −1.0…+1.0 added to each colour
			// channel, with 0 at the default.
			float[][] bright =	new float[][]{ new float[]{1,0,0,0,0},
											  new float[]{0,1,0,0,0},
											  new float[]{0,0,1,0,0},
											  new float[]{0,0,0,1,0},
											  new float[]{BrightnessSlide.Value*0.05f,BrightnessSlide.Value*0.05f,BrightnessSlide.Value*0.05f,0,1}};
			
			// Saturation 0–60 gives s = 0–3.0. At the default 20, s = 1 and t = 0, so sat is the
			// identity. At s = 0 every channel becomes the grey 0.3086 R + 0.6094 G + 0.0820 B,
			// and s > 1 pushes colours away from it.
			float s = SaturationSlide.Value * 0.05f;
			float t = 1.0f - s;
			float u = lumR * t;
			float v = lumG * t;
			float w = lumB * t;

			float[][] sat =		new float[][]{ new float[]{u+s ,u ,u,0,0},
											   new float[]{v ,v+s,v,0,0},
											   new float[]{w ,w ,w+s,0,0},
											   new float[]{0,0,0,1,0},
											   new float[]{0,0,0,0,1}};


			// Contrast is applied first, then brightness, then saturation, and finally the hue
			// rotation wrapped between preHue and postHue.
			float[][] m1 = MultiplyMatrices (cont, bright);
			float[][] m2 = MultiplyMatrices (m1, sat);
			// Must run before preHue and postHue are read, since both are identity until it does.
			InitHue();
			float[][] m3 = MultiplyMatrices (m2, preHue);
			// Hue values −45…45 times 4 give a rotation of −180°…+180° about the blue axis of the
			// transformed space.
			float[][] hue = RotateBlue(HueSlide.Value * 4.0f);
			float[][] m4 = MultiplyMatrices (m3, hue);
			float[][] m5 = MultiplyMatrices (m4, postHue);
			ColorMatrix cm = new ColorMatrix(m5);
			// A new ImageAttributes replaces the old one on each call. Gamma is Value × 0.05, so
			// 4–80 maps to 0.2–4.0, with 1.0 at the default 20.
			m_Attributes = new ImageAttributes();
			m_Attributes.SetGamma(GammaSlide.Value * 0.05f );
			m_Attributes.SetColorMatrix ( cm, ColorMatrixFlag.Default, ColorAdjustType.Default );
		
			#endregion

			#region Forces Update
			// Force update of view
			this.Invalidate();
			#endregion
		}
		/// <summary>
		/// Returns f2 × f1 across all five columns: column j of f1 is copied into col, and
		/// product[i][j] sums f2[i][k] × f1[k][j].
		/// </summary>
		private float[][] Multiply (float[][] f1, float[][] f2) 
		{
			float[][] product = new float[5][];
			for ( int y = 0; y < 5; y++ ) 
				product[y] = new float[5];

			int n = 5;

			float[] col = new float[5];
			for ( int j = 0; j < 5; j++ ) 
			{
				for ( int k = 0; k < 5; k++ ) 
				{
					col[k] = f1[k][j];
				}
				for ( int i = 0; i < 5; i++ ) 
				{
					float[] row_i = f2[i];
					float t = 0;
					for ( int k = 0; k < n; k++ ) 
					{
						t += row_i[k]*col[k];
					}
					product[i][j] = t;
				}
			}
			return product;
		}
		private void trackBar4_Scroll(object sender, System.EventArgs e)
		{
			NotifyView();
		}

		private void trackBar2_Scroll_1(object sender, System.EventArgs e)
		{
			NotifyView();
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			NotifyView();
		}

		private void ContrastSpin_SelectedItemChanged(object sender, System.EventArgs e)
		{
			NotifyView();
		}

		/// <summary>
		/// Each slider handler rebuilds the whole colour matrix from all five current values.
		/// </summary>
		private void BrightnessSlide_Scroll(object sender, System.EventArgs e)
		{
			NotifyView();
		}

		private void SaturationSlide_Scroll(object sender, System.EventArgs e)
		{
			NotifyView();
		}

		private void HueSlide_Scroll(object sender, System.EventArgs e)
		{
			NotifyView();
		}

		private void GammaSlide_Scroll(object sender, System.EventArgs e)
		{
			NotifyView();
		}

		/// <summary>
		/// Handler for ContrastSlide's Scroll event.
		/// </summary>
		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			NotifyView();
		}
		/// <summary>
		/// Values match the identity settings worked out in NotifyView: contrast, saturation and
		/// gamma at 1.0, brightness and hue at 0.
		/// </summary>
		private void SetNeutral()
		{
			// Used for Revert Button. Resets sliders to neutral position
			ContrastSlide.Value = 20;
			BrightnessSlide.Value = 0;
			SaturationSlide.Value = 20;
			HueSlide.Value = 0;
			GammaSlide.Value = 20;
			// Assigning Value does not raise Scroll, so NotifyView is called directly; this also
			// sets m_Modified.
			NotifyView();
		}

		/// <summary>
		/// Draws the preview stretched into the placeholder through m_Attributes, so slider changes
		/// show without touching the bitmap, then outlines it with a 1-pixel black border.
		/// </summary>
		private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.DrawImage( texturePreview, rectanglePlaceHolder, 0, 0, texturePreview.Width, texturePreview.Height, GraphicsUnit.Pixel, m_Attributes );
			Pen blackPen = new Pen(Color.Black, 1);
			g.DrawRectangle(blackPen, rectanglePlaceHolder);
		}

		/// <summary>
		/// RevertButton handler: reloads the file to drop flips and rotations, then resets the
		/// sliders. m_Modified is cleared after SetNeutral because NotifyView sets it, so a later
		/// close skips saving.
		/// </summary>
		private void button4_Click_1(object sender, System.EventArgs e)
		{
			if(m_Modified)
			{
				texturePreview = new Bitmap(originalTexturePath);
				SetNeutral();
				m_Modified = false;
			}
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Runs from the Closing event on every close path. A missing save path, an unloaded
		/// texture or no modification means nothing is written. A null saveAsPath throws on Length
		/// and ends in the outer catch's message.
		/// </summary>
		protected void CloseFunctionality()
		{
			try
			{
				// Checks if save path is set and returns if it wasn't, preventing
				// exception (plus the file is already on disk so shouldb'nt need resaving anyway.

				if(saveAsPath.Length == 0) return;

				// Checks if texture file exists and retorns if it doesn't
				if(!textureExists) return;

				// Checks if texture has been modified and returns if it wasn't (no need to
				// re-adding file to disk.

				if(!m_Modified)	return;


				// Drawing through m_Attributes onto a new 24-bit RGB bitmap of the same size bakes
				// in the colour matrix and gamma; any alpha channel is dropped from the saved
				// file.
				Bitmap bm = new Bitmap(texturePreview.Width, texturePreview.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				if (texturePreview.HorizontalResolution > 0 && texturePreview.VerticalResolution > 0)
					bm.SetResolution(texturePreview.HorizontalResolution, texturePreview.VerticalResolution);
				Graphics g = Graphics.FromImage(bm);
				Rectangle r = new Rectangle(0, 0, texturePreview.Width, texturePreview.Height);


				g.DrawImage( texturePreview, r, 0, 0, texturePreview.Width, texturePreview.Height, GraphicsUnit.Pixel, m_Attributes );
				// Code to ensure directory exists
				#region newsavecode
				string directoryName = "";
				string extension ="";
				System.Drawing.Imaging.ImageFormat KindofImage;
				try
				{
					// Creates the destination folder if it is missing. A failure only shows a
					// message and saving continues, so bm.Save then fails and lands in the outer
					// catch.
					directoryName = Path.GetDirectoryName(saveAsPath);
					bool direxists = Directory.Exists(directoryName);
					if(!Directory.Exists(directoryName))
						Directory.CreateDirectory(directoryName);
				}
				catch(Exception e)
				{
					MessageBox.Show(this, "Something stopped TextureEdit.exe checking if a directory exists", e.ToString( ));
				}
				#endregion
				// The extension is compared in lower case, so "Rock.JPG" saves as JPEG. .jpeg,
				// .png, .gif and .bmp map the same way, and any other extension falls back to BMP
				// under the given file name.
				extension = Path.GetExtension(saveAsPath);
				extension = extension.ToLower();
				KindofImage = System.Drawing.Imaging.ImageFormat.Bmp;
				if(extension.CompareTo(".jpg")==0)
				{	KindofImage = System.Drawing.Imaging.ImageFormat.Jpeg;}
				else if(extension.CompareTo(".jpeg")==0)
				{	KindofImage = System.Drawing.Imaging.ImageFormat.Jpeg;}
				else if(extension.CompareTo(".png")==0)
					KindofImage = System.Drawing.Imaging.ImageFormat.Png;
				else if(extension.CompareTo(".gif")==0)
					KindofImage = System.Drawing.Imaging.ImageFormat.Gif;
				else if(extension.CompareTo(".bmp")==0)
					KindofImage = System.Drawing.Imaging.ImageFormat.Bmp;
				 bm.Save(saveAsPath, KindofImage);
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("Could not save the file", "saveAsPath");
			}


		}

		/// <summary>
		/// e.Cancel is never set, so the dialog closes even when saving fails.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
				CloseFunctionality();
		}

		/// <summary>
		/// Ok just closes; CloseFunctionality then saves if anything was modified.
		/// </summary>
		private void button1_Click_1(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Cancel resets the sliders and then clears m_Modified, so CloseFunctionality skips saving
		/// and LaunchTool returns false. Flips stay in texturePreview but are neither saved nor
		/// reported.
		/// </summary>
		private void button2_Click_1(object sender, System.EventArgs e)
		{
				if(m_Modified)
				{
					SetNeutral();
					m_Modified = false;
				}
				Close();
		}

		} // End of form1 Class





	}// End of namespace
