/*
 * Runs a Windows Forms editor for a part list: it loads header fields and line entries from one
 * XML file, lets the user edit the lines in a grid bound to a DataTable, and writes everything to
 * a second XML file. The constructor takes the file names from the command line. The Load event
 * fills the form through InputData, and the save button writes it back through OutputData before
 * the application exits. Header elements and line attributes that the form has no field for are
 * kept in two dictionaries and written back unchanged. Grid event handlers store an enabled flag
 * in each cell's Style.Tag and set ReadOnly from it, and CellPainting greys out the disabled
 * cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Xml;

namespace SyteNia
{
    public class PartListEditorForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Path of the XML file that InputData reads, taken from the second command-line argument.
        /// </summary>
        private string XmlInFileName;
        /// <summary>
        /// Path that OutputData writes with XmlDocument.Save, which replaces any existing file
        /// there; taken from the third argument.
        /// </summary>
        private string XmlOutFileName;
        private string MDBFilename;
        /// <summary>
        /// One print engine serves the print, preview and page setup buttons, so page settings
        /// chosen there stay in this instance; PrintDocument clears and refills its content before
        /// each print or preview.
        /// </summary>
        private PrintEngine ThePrintEngine = new PrintEngine();
        private System.Windows.Forms.Label CustomerNameLabel;
        private System.Windows.Forms.TextBox CustomerNameTextBox;
        private System.Windows.Forms.TextBox CustomerNumberTextBox;
        private System.Windows.Forms.Label CustomerNumberLabel;
        private System.Windows.Forms.TextBox CustomerOrderNumberTextBox;
        private System.Windows.Forms.Label CustomerOrderNumberLabel;
        private System.Windows.Forms.TextBox SiteNameTextBox;
        private System.Windows.Forms.Label SiteNameLabel;
        private System.Windows.Forms.TextBox EstimateNumberTextBox;
        private System.Windows.Forms.Label EstimateNumberLabel;
        private System.Windows.Forms.TextBox EstimateVersionNumberTextBox;
        private System.Windows.Forms.Label EstimateVersionNumberLabel;
        private System.Windows.Forms.TextBox HouseTypeTextBox;
        private System.Windows.Forms.Label HouseTypeLabel;
        private System.Windows.Forms.TextBox RoomDescriptionTextBox;
        private System.Windows.Forms.Label RoomDescriptionLabel;
        private System.Windows.Forms.Button SaveAndCloseButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Data.DataSet dataSet;
        private System.Data.DataTable dataTable;
        private System.Data.DataColumn seqDataColumn;
        private System.Data.DataColumn qtyDataColumn;
        private System.Data.DataColumn partNumberColumn;
        private System.Data.DataColumn partDescriptionColumn;
        private System.Data.DataColumn widthColumn;
        private System.Data.DataColumn depthColumn;
        private System.Data.DataColumn heightColumn;
        private System.Data.DataColumn drawingNumberColumn;
        /// <summary>
        /// Child elements of Details other than the eight known header fields, keyed by element
        /// name and written back after the known fields; a repeated unknown name makes
        /// Dictionary.Add throw during loading.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> extraHeaderData = new Dictionary<string, string>();
        /// <summary>
        /// Attributes of each line Entry that have no DataTable column, keyed by the line's seq
        /// value as text; OutputData looks them up again by the seq each row has at save time.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Dictionary<string, string>> extraLineEntryData = new Dictionary<string, Dictionary<string, string>>();
        private System.Data.DataTable validationTable;
        private System.Data.DataColumn vPartNumberColumn;
        private System.Data.DataColumn vWidthEnabledColumn;
        private System.Data.DataColumn vDepthEnabledColumn;
        private System.Data.DataColumn vHeightEnabledColumn;
        private System.Data.DataColumn vDrawingNumberEnabledColumn;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Data.DataColumn vDescriptionColumn;
        private System.Data.DataColumn vTopLevelColumn;
        private System.Windows.Forms.Button PageSetupButton;
        private System.Windows.Forms.Button PrintPreviewButton;
        private System.Windows.Forms.Button PrintButton;
        private System.Data.DataColumn priceColumn;
        private System.Data.DataColumn chargedqtyDataColumn;
        private System.Data.DataColumn commentsDataColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn seqDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn qtyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn partnumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn partdescriptionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn widthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn depthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn heightDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn drawingnumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn chargedqtyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn commentsDataGridViewTextBoxColumn;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Expects at least three arguments in the order database file, input XML, output XML; any
        /// arguments after the third are ignored.
        /// </summary>
        public PartListEditorForm(string[] Args)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // With fewer than three arguments, the process ends with exit code 1 inside the
            // constructor, before Application.Run shows the form.
            if (Args.Length >= 3)
            {
                MDBFilename = Args[0];
                XmlInFileName = Args[1];
                XmlOutFileName = Args[2];
            }
            else
            {
                Console.Write("You need to specify the input and output xml filenames");
                MDBFilename = "syteline.mdb";
                XmlInFileName = "testin.xml";
                XmlOutFileName = "testout.xml";
                System.Environment.Exit(1);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only disposes the container when it was set; base.Dispose still runs in every case
            // so the controls are released.
            if (disposing && components != null)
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.CustomerNameLabel = new System.Windows.Forms.Label();
            this.CustomerNameTextBox = new System.Windows.Forms.TextBox();
            this.CustomerNumberTextBox = new System.Windows.Forms.TextBox();
            this.CustomerNumberLabel = new System.Windows.Forms.Label();
            this.CustomerOrderNumberTextBox = new System.Windows.Forms.TextBox();
            this.CustomerOrderNumberLabel = new System.Windows.Forms.Label();
            this.SiteNameTextBox = new System.Windows.Forms.TextBox();
            this.SiteNameLabel = new System.Windows.Forms.Label();
            this.EstimateNumberTextBox = new System.Windows.Forms.TextBox();
            this.EstimateNumberLabel = new System.Windows.Forms.Label();
            this.EstimateVersionNumberTextBox = new System.Windows.Forms.TextBox();
            this.EstimateVersionNumberLabel = new System.Windows.Forms.Label();
            this.HouseTypeTextBox = new System.Windows.Forms.TextBox();
            this.HouseTypeLabel = new System.Windows.Forms.Label();
            this.RoomDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.RoomDescriptionLabel = new System.Windows.Forms.Label();
            this.SaveAndCloseButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.dataTable = new System.Data.DataTable();
            this.seqDataColumn = new System.Data.DataColumn();
            this.qtyDataColumn = new System.Data.DataColumn();
            this.partNumberColumn = new System.Data.DataColumn();
            this.partDescriptionColumn = new System.Data.DataColumn();
            this.widthColumn = new System.Data.DataColumn();
            this.depthColumn = new System.Data.DataColumn();
            this.heightColumn = new System.Data.DataColumn();
            this.drawingNumberColumn = new System.Data.DataColumn();
            this.priceColumn = new System.Data.DataColumn();
            this.chargedqtyDataColumn = new System.Data.DataColumn();
            this.commentsDataColumn = new System.Data.DataColumn();
            this.validationTable = new System.Data.DataTable();
            this.vPartNumberColumn = new System.Data.DataColumn();
            this.vWidthEnabledColumn = new System.Data.DataColumn();
            this.vDepthEnabledColumn = new System.Data.DataColumn();
            this.vHeightEnabledColumn = new System.Data.DataColumn();
            this.vDrawingNumberEnabledColumn = new System.Data.DataColumn();
            this.vDescriptionColumn = new System.Data.DataColumn();
            this.vTopLevelColumn = new System.Data.DataColumn();
            this.dataSet = new System.Data.DataSet();
            this.PrintButton = new System.Windows.Forms.Button();
            this.PageSetupButton = new System.Windows.Forms.Button();
            this.PrintPreviewButton = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.seqDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.qtyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.partnumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.partdescriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.widthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.depthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.heightDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.drawingnumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chargedqtyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commentsDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.validationTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // CustomerNameLabel
            // 
            this.CustomerNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CustomerNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CustomerNameLabel.Location = new System.Drawing.Point(12, 9);
            this.CustomerNameLabel.Name = "CustomerNameLabel";
            this.CustomerNameLabel.Size = new System.Drawing.Size(120, 20);
            this.CustomerNameLabel.TabIndex = 0;
            this.CustomerNameLabel.Text = "Customer Name";
            this.CustomerNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CustomerNameTextBox
            // 
            this.CustomerNameTextBox.Location = new System.Drawing.Point(140, 9);
            this.CustomerNameTextBox.Name = "CustomerNameTextBox";
            this.CustomerNameTextBox.Size = new System.Drawing.Size(184, 20);
            this.CustomerNameTextBox.TabIndex = 1;
            // 
            // CustomerNumberTextBox
            // 
            this.CustomerNumberTextBox.Location = new System.Drawing.Point(140, 41);
            this.CustomerNumberTextBox.Name = "CustomerNumberTextBox";
            this.CustomerNumberTextBox.Size = new System.Drawing.Size(184, 20);
            this.CustomerNumberTextBox.TabIndex = 3;
            // 
            // CustomerNumberLabel
            // 
            this.CustomerNumberLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CustomerNumberLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CustomerNumberLabel.Location = new System.Drawing.Point(12, 41);
            this.CustomerNumberLabel.Name = "CustomerNumberLabel";
            this.CustomerNumberLabel.Size = new System.Drawing.Size(120, 20);
            this.CustomerNumberLabel.TabIndex = 2;
            this.CustomerNumberLabel.Text = "Cust. Numb.";
            this.CustomerNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CustomerOrderNumberTextBox
            // 
            this.CustomerOrderNumberTextBox.Location = new System.Drawing.Point(140, 73);
            this.CustomerOrderNumberTextBox.Name = "CustomerOrderNumberTextBox";
            this.CustomerOrderNumberTextBox.Size = new System.Drawing.Size(184, 20);
            this.CustomerOrderNumberTextBox.TabIndex = 5;
            // 
            // CustomerOrderNumberLabel
            // 
            this.CustomerOrderNumberLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CustomerOrderNumberLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CustomerOrderNumberLabel.Location = new System.Drawing.Point(12, 73);
            this.CustomerOrderNumberLabel.Name = "CustomerOrderNumberLabel";
            this.CustomerOrderNumberLabel.Size = new System.Drawing.Size(120, 20);
            this.CustomerOrderNumberLabel.TabIndex = 4;
            this.CustomerOrderNumberLabel.Text = "Cust. order number";
            this.CustomerOrderNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SiteNameTextBox
            // 
            this.SiteNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SiteNameTextBox.Location = new System.Drawing.Point(740, 9);
            this.SiteNameTextBox.Name = "SiteNameTextBox";
            this.SiteNameTextBox.Size = new System.Drawing.Size(144, 20);
            this.SiteNameTextBox.TabIndex = 7;
            // 
            // SiteNameLabel
            // 
            this.SiteNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SiteNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SiteNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SiteNameLabel.Location = new System.Drawing.Point(572, 9);
            this.SiteNameLabel.Name = "SiteNameLabel";
            this.SiteNameLabel.Size = new System.Drawing.Size(160, 20);
            this.SiteNameLabel.TabIndex = 6;
            this.SiteNameLabel.Text = "Site name";
            this.SiteNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EstimateNumberTextBox
            // 
            this.EstimateNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EstimateNumberTextBox.Location = new System.Drawing.Point(740, 41);
            this.EstimateNumberTextBox.Name = "EstimateNumberTextBox";
            this.EstimateNumberTextBox.Size = new System.Drawing.Size(144, 20);
            this.EstimateNumberTextBox.TabIndex = 9;
            // 
            // EstimateNumberLabel
            // 
            this.EstimateNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EstimateNumberLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EstimateNumberLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.EstimateNumberLabel.Location = new System.Drawing.Point(572, 41);
            this.EstimateNumberLabel.Name = "EstimateNumberLabel";
            this.EstimateNumberLabel.Size = new System.Drawing.Size(160, 20);
            this.EstimateNumberLabel.TabIndex = 8;
            this.EstimateNumberLabel.Text = "Estimate number";
            this.EstimateNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EstimateVersionNumberTextBox
            // 
            this.EstimateVersionNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EstimateVersionNumberTextBox.Location = new System.Drawing.Point(740, 73);
            this.EstimateVersionNumberTextBox.Name = "EstimateVersionNumberTextBox";
            this.EstimateVersionNumberTextBox.Size = new System.Drawing.Size(144, 20);
            this.EstimateVersionNumberTextBox.TabIndex = 11;
            // 
            // EstimateVersionNumberLabel
            // 
            this.EstimateVersionNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EstimateVersionNumberLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EstimateVersionNumberLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.EstimateVersionNumberLabel.Location = new System.Drawing.Point(572, 73);
            this.EstimateVersionNumberLabel.Name = "EstimateVersionNumberLabel";
            this.EstimateVersionNumberLabel.Size = new System.Drawing.Size(160, 20);
            this.EstimateVersionNumberLabel.TabIndex = 10;
            this.EstimateVersionNumberLabel.Text = "Est. vers. number";
            this.EstimateVersionNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HouseTypeTextBox
            // 
            this.HouseTypeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.HouseTypeTextBox.Location = new System.Drawing.Point(740, 105);
            this.HouseTypeTextBox.Name = "HouseTypeTextBox";
            this.HouseTypeTextBox.Size = new System.Drawing.Size(144, 20);
            this.HouseTypeTextBox.TabIndex = 13;
            // 
            // HouseTypeLabel
            // 
            this.HouseTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.HouseTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.HouseTypeLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HouseTypeLabel.Location = new System.Drawing.Point(572, 105);
            this.HouseTypeLabel.Name = "HouseTypeLabel";
            this.HouseTypeLabel.Size = new System.Drawing.Size(160, 20);
            this.HouseTypeLabel.TabIndex = 12;
            this.HouseTypeLabel.Text = "House type";
            this.HouseTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RoomDescriptionTextBox
            // 
            this.RoomDescriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RoomDescriptionTextBox.Location = new System.Drawing.Point(740, 137);
            this.RoomDescriptionTextBox.Name = "RoomDescriptionTextBox";
            this.RoomDescriptionTextBox.Size = new System.Drawing.Size(144, 20);
            this.RoomDescriptionTextBox.TabIndex = 15;
            // 
            // RoomDescriptionLabel
            // 
            this.RoomDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RoomDescriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.RoomDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RoomDescriptionLabel.Location = new System.Drawing.Point(572, 137);
            this.RoomDescriptionLabel.Name = "RoomDescriptionLabel";
            this.RoomDescriptionLabel.Size = new System.Drawing.Size(160, 20);
            this.RoomDescriptionLabel.TabIndex = 14;
            this.RoomDescriptionLabel.Text = "Room description";
            this.RoomDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SaveAndCloseButton
            // 
            this.SaveAndCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveAndCloseButton.Location = new System.Drawing.Point(759, 451);
            this.SaveAndCloseButton.Name = "SaveAndCloseButton";
            this.SaveAndCloseButton.Size = new System.Drawing.Size(128, 38);
            this.SaveAndCloseButton.TabIndex = 16;
            this.SaveAndCloseButton.Text = "Save changes and close form";
            this.SaveAndCloseButton.Click += new System.EventHandler(this.button1_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CloseButton.Location = new System.Drawing.Point(134, 502);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(142, 31);
            this.CloseButton.TabIndex = 17;
            this.CloseButton.Text = "Close form without saving";
            this.CloseButton.Click += new System.EventHandler(this.button2_Click);
            // 
            // dataTable
            // 
            this.dataTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.seqDataColumn,
            this.qtyDataColumn,
            this.partNumberColumn,
            this.partDescriptionColumn,
            this.widthColumn,
            this.depthColumn,
            this.heightColumn,
            this.drawingNumberColumn,
            this.priceColumn,
            this.chargedqtyDataColumn,
            this.commentsDataColumn});
            this.dataTable.TableName = "dataTable";
            // 
            // seqDataColumn
            // 
            this.seqDataColumn.AllowDBNull = false;
            this.seqDataColumn.ColumnName = "seq";
            this.seqDataColumn.DataType = typeof(int);
            this.seqDataColumn.DefaultValue = 1;
            // 
            // qtyDataColumn
            // 
            this.qtyDataColumn.ColumnName = "qty";
            this.qtyDataColumn.DataType = typeof(int);
            this.qtyDataColumn.DefaultValue = 1;
            // 
            // partNumberColumn
            // 
            this.partNumberColumn.ColumnName = "partnumber";
            this.partNumberColumn.DefaultValue = "";
            // 
            // partDescriptionColumn
            // 
            this.partDescriptionColumn.ColumnName = "partdescription";
            this.partDescriptionColumn.DefaultValue = "";
            // 
            // widthColumn
            // 
            this.widthColumn.ColumnName = "width";
            this.widthColumn.DefaultValue = "";
            // 
            // depthColumn
            // 
            this.depthColumn.ColumnName = "depth";
            this.depthColumn.DefaultValue = "";
            // 
            // heightColumn
            // 
            this.heightColumn.ColumnName = "height";
            this.heightColumn.DefaultValue = "";
            // 
            // drawingNumberColumn
            // 
            this.drawingNumberColumn.ColumnName = "drawingnumber";
            this.drawingNumberColumn.DefaultValue = "";
            // 
            // priceColumn
            // 
            this.priceColumn.Caption = "price";
            this.priceColumn.ColumnName = "price";
            // 
            // chargedqtyDataColumn
            // 
            this.chargedqtyDataColumn.ColumnName = "chargedqty";
            this.chargedqtyDataColumn.DataType = typeof(int);
            this.chargedqtyDataColumn.DefaultValue = 1;
            // 
            // commentsDataColumn
            // 
            this.commentsDataColumn.ColumnName = "comments";
            this.commentsDataColumn.MaxLength = 150;
            // 
            // validationTable
            // 
            this.validationTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.vPartNumberColumn,
            this.vWidthEnabledColumn,
            this.vDepthEnabledColumn,
            this.vHeightEnabledColumn,
            this.vDrawingNumberEnabledColumn,
            this.vDescriptionColumn,
            this.vTopLevelColumn});
            this.validationTable.TableName = "validationTable";
            // 
            // vPartNumberColumn
            // 
            this.vPartNumberColumn.ColumnName = "partnumber";
            this.vPartNumberColumn.DefaultValue = "";
            // 
            // vWidthEnabledColumn
            // 
            this.vWidthEnabledColumn.ColumnName = "width";
            this.vWidthEnabledColumn.DataType = typeof(bool);
            // 
            // vDepthEnabledColumn
            // 
            this.vDepthEnabledColumn.ColumnName = "depth";
            this.vDepthEnabledColumn.DataType = typeof(bool);
            // 
            // vHeightEnabledColumn
            // 
            this.vHeightEnabledColumn.ColumnName = "height";
            this.vHeightEnabledColumn.DataType = typeof(bool);
            // 
            // vDrawingNumberEnabledColumn
            // 
            this.vDrawingNumberEnabledColumn.ColumnName = "drawingnumber";
            this.vDrawingNumberEnabledColumn.DataType = typeof(bool);
            // 
            // vDescriptionColumn
            // 
            this.vDescriptionColumn.ColumnName = "description";
            // 
            // vTopLevelColumn
            // 
            this.vTopLevelColumn.ColumnName = "toplevel";
            this.vTopLevelColumn.DataType = typeof(bool);
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "dataSet";
            this.dataSet.Locale = new System.Globalization.CultureInfo("en-GB");
            this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.validationTable,
            this.dataTable});
            // 
            // PrintButton
            // 
            this.PrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PrintButton.Location = new System.Drawing.Point(12, 502);
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Size = new System.Drawing.Size(116, 31);
            this.PrintButton.TabIndex = 20;
            this.PrintButton.Text = "Print";
            this.PrintButton.UseVisualStyleBackColor = true;
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // PageSetupButton
            // 
            this.PageSetupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PageSetupButton.Location = new System.Drawing.Point(12, 428);
            this.PageSetupButton.Name = "PageSetupButton";
            this.PageSetupButton.Size = new System.Drawing.Size(116, 31);
            this.PageSetupButton.TabIndex = 22;
            this.PageSetupButton.Text = "Page Setup";
            this.PageSetupButton.UseVisualStyleBackColor = true;
            this.PageSetupButton.Click += new System.EventHandler(this.PageSetupButton_Click);
            // 
            // PrintPreviewButton
            // 
            this.PrintPreviewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PrintPreviewButton.Location = new System.Drawing.Point(12, 465);
            this.PrintPreviewButton.Name = "PrintPreviewButton";
            this.PrintPreviewButton.Size = new System.Drawing.Size(116, 31);
            this.PrintPreviewButton.TabIndex = 23;
            this.PrintPreviewButton.Text = "Print Preview";
            this.PrintPreviewButton.UseVisualStyleBackColor = true;
            this.PrintPreviewButton.Click += new System.EventHandler(this.PrintPreviewButton_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Lavender;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.seqDataGridViewTextBoxColumn,
            this.qtyDataGridViewTextBoxColumn,
            this.partnumberDataGridViewTextBoxColumn,
            this.partdescriptionDataGridViewTextBoxColumn,
            this.widthDataGridViewTextBoxColumn,
            this.depthDataGridViewTextBoxColumn,
            this.heightDataGridViewTextBoxColumn,
            this.drawingnumberDataGridViewTextBoxColumn,
            this.chargedqtyDataGridViewTextBoxColumn,
            this.commentsDataGridViewTextBoxColumn});
            this.dataGridView1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.dataGridView1.DataMember = "dataTable";
            this.dataGridView1.DataSource = this.dataSet;
            this.dataGridView1.Location = new System.Drawing.Point(12, 176);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(875, 246);
            this.dataGridView1.TabIndex = 19;
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView1_DefaultValuesNeeded);
            this.dataGridView1.NewRowNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView1_NewRowNeeded);
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            this.dataGridView1.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView1_UserDeletedRow);
            // 
            // seqDataGridViewTextBoxColumn
            // 
            this.seqDataGridViewTextBoxColumn.DataPropertyName = "seq";
            this.seqDataGridViewTextBoxColumn.DividerWidth = 2;
            this.seqDataGridViewTextBoxColumn.HeaderText = "Seq.";
            this.seqDataGridViewTextBoxColumn.Name = "seqDataGridViewTextBoxColumn";
            this.seqDataGridViewTextBoxColumn.ReadOnly = true;
            this.seqDataGridViewTextBoxColumn.Width = 50;
            // 
            // qtyDataGridViewTextBoxColumn
            // 
            this.qtyDataGridViewTextBoxColumn.DataPropertyName = "qty";
            this.qtyDataGridViewTextBoxColumn.DividerWidth = 2;
            this.qtyDataGridViewTextBoxColumn.HeaderText = "Qty";
            this.qtyDataGridViewTextBoxColumn.Name = "qtyDataGridViewTextBoxColumn";
            this.qtyDataGridViewTextBoxColumn.Width = 50;
            // 
            // partnumberDataGridViewTextBoxColumn
            // 
            this.partnumberDataGridViewTextBoxColumn.DataPropertyName = "partnumber";
            this.partnumberDataGridViewTextBoxColumn.DividerWidth = 2;
            this.partnumberDataGridViewTextBoxColumn.HeaderText = "PART Number";
            this.partnumberDataGridViewTextBoxColumn.Name = "partnumberDataGridViewTextBoxColumn";
            this.partnumberDataGridViewTextBoxColumn.Width = 150;
            // 
            // partdescriptionDataGridViewTextBoxColumn
            // 
            this.partdescriptionDataGridViewTextBoxColumn.DataPropertyName = "partdescription";
            this.partdescriptionDataGridViewTextBoxColumn.DividerWidth = 2;
            this.partdescriptionDataGridViewTextBoxColumn.HeaderText = "PART Description";
            this.partdescriptionDataGridViewTextBoxColumn.Name = "partdescriptionDataGridViewTextBoxColumn";
            this.partdescriptionDataGridViewTextBoxColumn.Width = 200;
            // 
            // widthDataGridViewTextBoxColumn
            // 
            this.widthDataGridViewTextBoxColumn.DataPropertyName = "width";
            this.widthDataGridViewTextBoxColumn.DividerWidth = 2;
            this.widthDataGridViewTextBoxColumn.HeaderText = "Width mm";
            this.widthDataGridViewTextBoxColumn.Name = "widthDataGridViewTextBoxColumn";
            this.widthDataGridViewTextBoxColumn.Visible = false;
            this.widthDataGridViewTextBoxColumn.Width = 60;
            // 
            // depthDataGridViewTextBoxColumn
            // 
            this.depthDataGridViewTextBoxColumn.DataPropertyName = "depth";
            this.depthDataGridViewTextBoxColumn.DividerWidth = 2;
            this.depthDataGridViewTextBoxColumn.HeaderText = "Depth mm";
            this.depthDataGridViewTextBoxColumn.Name = "depthDataGridViewTextBoxColumn";
            this.depthDataGridViewTextBoxColumn.Visible = false;
            this.depthDataGridViewTextBoxColumn.Width = 60;
            // 
            // heightDataGridViewTextBoxColumn
            // 
            this.heightDataGridViewTextBoxColumn.DataPropertyName = "height";
            this.heightDataGridViewTextBoxColumn.DividerWidth = 2;
            this.heightDataGridViewTextBoxColumn.HeaderText = "Height mm";
            this.heightDataGridViewTextBoxColumn.Name = "heightDataGridViewTextBoxColumn";
            this.heightDataGridViewTextBoxColumn.Visible = false;
            this.heightDataGridViewTextBoxColumn.Width = 60;
            // 
            // drawingnumberDataGridViewTextBoxColumn
            // 
            this.drawingnumberDataGridViewTextBoxColumn.DataPropertyName = "drawingnumber";
            this.drawingnumberDataGridViewTextBoxColumn.DividerWidth = 2;
            this.drawingnumberDataGridViewTextBoxColumn.HeaderText = "Drawing No.";
            this.drawingnumberDataGridViewTextBoxColumn.Name = "drawingnumberDataGridViewTextBoxColumn";
            this.drawingnumberDataGridViewTextBoxColumn.Visible = false;
            this.drawingnumberDataGridViewTextBoxColumn.Width = 120;
            // 
            // chargedqtyDataGridViewTextBoxColumn
            // 
            this.chargedqtyDataGridViewTextBoxColumn.DataPropertyName = "chargedqty";
            this.chargedqtyDataGridViewTextBoxColumn.DividerWidth = 2;
            this.chargedqtyDataGridViewTextBoxColumn.HeaderText = "Charged Qty";
            this.chargedqtyDataGridViewTextBoxColumn.Name = "chargedqtyDataGridViewTextBoxColumn";
            // 
            // commentsDataGridViewTextBoxColumn
            // 
            this.commentsDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.commentsDataGridViewTextBoxColumn.DataPropertyName = "comments";
            this.commentsDataGridViewTextBoxColumn.DividerWidth = 2;
            this.commentsDataGridViewTextBoxColumn.HeaderText = "Comments";
            this.commentsDataGridViewTextBoxColumn.MaxInputLength = 150;
            this.commentsDataGridViewTextBoxColumn.Name = "commentsDataGridViewTextBoxColumn";
            // 
            // PartListEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(899, 545);
            this.Controls.Add(this.PrintPreviewButton);
            this.Controls.Add(this.PageSetupButton);
            this.Controls.Add(this.PrintButton);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.SaveAndCloseButton);
            this.Controls.Add(this.RoomDescriptionTextBox);
            this.Controls.Add(this.HouseTypeTextBox);
            this.Controls.Add(this.EstimateVersionNumberTextBox);
            this.Controls.Add(this.EstimateNumberTextBox);
            this.Controls.Add(this.SiteNameTextBox);
            this.Controls.Add(this.CustomerOrderNumberTextBox);
            this.Controls.Add(this.CustomerNumberTextBox);
            this.Controls.Add(this.CustomerNameTextBox);
            this.Controls.Add(this.RoomDescriptionLabel);
            this.Controls.Add(this.HouseTypeLabel);
            this.Controls.Add(this.EstimateVersionNumberLabel);
            this.Controls.Add(this.EstimateNumberLabel);
            this.Controls.Add(this.SiteNameLabel);
            this.Controls.Add(this.CustomerOrderNumberLabel);
            this.Controls.Add(this.CustomerNumberLabel);
            this.Controls.Add(this.CustomerNameLabel);
            this.Name = "PartListEditorForm";
            this.Text = "Belnevik Syteline PartList Editor";
            this.Load += new System.EventHandler(this.PartListEditorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.validationTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its message loop and for the common
        /// dialogs the print engine opens.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            // The form's constructor may end the process before Run starts when the arguments are
            // missing.
            Application.Run(new PartListEditorForm(Args));
        }
        /// <summary>
        /// Fills the header text boxes and the line DataTable from XmlInFileName; it has no error
        /// handling, so a missing file, malformed XML or a value that fails type conversion throws
        /// out of the Load handler.
        /// </summary>
        private void InputData()
        {
            // Load and parse the xml datastore
            XmlDocument xmlDocument = new XmlDocument();

            xmlDocument.Load(XmlInFileName);
            XmlNode topNode = xmlDocument.DocumentElement;
            // The path is relative to the document element, so Details must be a direct child of
            // the root; without it the text boxes stay empty and only the lines are read.
            XmlNode detailsNode = topNode.SelectSingleNode("Details");
            if (detailsNode != null)
            {
                // Each child is matched by exact, case-sensitive element name; any name that
                // matches none of the eight goes into extraHeaderData with its inner text.
                for (int i = 0; i < detailsNode.ChildNodes.Count; i++)
                {
                    XmlNode child = detailsNode.ChildNodes.Item(i);
                    if (child.Name == "CustomerName")
                    {
                        CustomerNameTextBox.Text = child.InnerText;
                    }
                    else if (child.Name == "CustomerNumber")
                    {
                        CustomerNumberTextBox.Text = child.InnerText;
                    }
                    else if (child.Name == "CustomerOrderNumber")
                    {
                        CustomerOrderNumberTextBox.Text = child.InnerText;
                    }
                    else if (child.Name == "SiteName")
                    {
                        SiteNameTextBox.Text = child.InnerText;
                    }
                    else if (child.Name == "EstimateNumber")
                    {
                        EstimateNumberTextBox.Text = child.InnerText;
                    }
                    else if (child.Name == "EstimateVersionNumber")
                    {
                        EstimateVersionNumberTextBox.Text = child.InnerText;
                    }
                    else if (child.Name == "HouseType")
                    {
                        HouseTypeTextBox.Text = child.InnerText;
                    }
                    else if (child.Name == "RoomDescription")
                    {
                        RoomDescriptionTextBox.Text = child.InnerText;
                    }
                    else
                        extraHeaderData.Add(child.Name, child.InnerText);
                }
            }

            // The RowsAdded handler is detached while the loaded rows are bound, so it neither
            // sets up cell states nor creates extra-data entries for them.
            dataGridView1.RowsAdded -= new DataGridViewRowsAddedEventHandler(dataGridView1_RowsAdded);
            dataGridView1.AllowUserToAddRows = false; // no new-row line while loading: Mono's grid drops a loaded line for it

            XmlNode entryNode;
            // Starts at the first Lines/Entry and then follows NextSibling, so every later sibling
            // is read as a line, whatever its element name.
            for (entryNode = topNode.SelectSingleNode("Lines/Entry");
                 entryNode != null;
                 entryNode = entryNode.NextSibling)
            {
                DataRow dataRow = dataTable.NewRow();
                Dictionary<string, string> extralineentrydata = new Dictionary<string, string>();

                foreach (XmlAttribute itemAttribute in entryNode.Attributes)
                {
                    // Values are assigned as strings and the DataRow converts them to the column
                    // type; seq, qty and chargedqty are int columns, so text such as "2.5" throws.
                    // An attribute that is absent keeps the column default (1 for seq, qty and
                    // chargedqty, "" for the text columns, DBNull for price and comments).
                    if (itemAttribute.Name == "seq")
                        dataRow["seq"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "qty")
                        dataRow["qty"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "partnumber")
                        dataRow["partnumber"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "partdescription")
                        dataRow["partdescription"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "width")
                        dataRow["width"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "depth")
                        dataRow["depth"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "height")
                        dataRow["height"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "drawingnumber")
                        dataRow["drawingnumber"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "price")
                        dataRow["price"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "comments")
                        dataRow["comments"] = itemAttribute.InnerText;
                    else if (itemAttribute.Name == "chargedqty")
                        dataRow["chargedqty"] = itemAttribute.InnerText;
                    else
                        extralineentrydata.Add(itemAttribute.Name, itemAttribute.InnerText);
                }
                // The key is the converted seq, so seq="07" is stored under "7". Two entries with
                // the same seq, or two that both omit it and default to 1, make Add throw.
                extraLineEntryData.Add(dataRow["seq"].ToString(), extralineentrydata);
                dataTable.Rows.Add(dataRow);
            }
            // Adding rows is turned back on before RowsAdded is reattached, so the handler is not
            // yet attached when the grid adds its new-row line.
            dataGridView1.AllowUserToAddRows = true;
            dataGridView1.RowsAdded += new DataGridViewRowsAddedEventHandler(dataGridView1_RowsAdded);

        }
        /// <summary>
        /// Builds a new document with a Data root, one Details element and one Lines element. It
        /// does not copy the input document, so anything outside these parts of the input is not
        /// written.
        /// </summary>
        private void OutputData()
        {
            XmlDocument OutXmlDocument = new XmlDocument();

            XmlNode outTopNode = OutXmlDocument.CreateElement("Data");
            OutXmlDocument.AppendChild(outTopNode);
            XmlNode outDetailsNode = OutXmlDocument.CreateElement("Details");

            outTopNode.AppendChild(outDetailsNode);
            XmlNode outItemNode = null;
            outItemNode = OutXmlDocument.CreateElement("CustomerName");
            outItemNode.AppendChild(OutXmlDocument.CreateTextNode(CustomerNameTextBox.Text));
            outDetailsNode.AppendChild(outItemNode);
            outItemNode = OutXmlDocument.CreateElement("CustomerNumber");
            outItemNode.AppendChild(OutXmlDocument.CreateTextNode(CustomerNumberTextBox.Text));
            outDetailsNode.AppendChild(outItemNode);
            outItemNode = OutXmlDocument.CreateElement("CustomerOrderNumber");
            outItemNode.AppendChild(OutXmlDocument.CreateTextNode(CustomerOrderNumberTextBox.Text));
            outDetailsNode.AppendChild(outItemNode);
            outItemNode = OutXmlDocument.CreateElement("SiteName");
            outItemNode.AppendChild(OutXmlDocument.CreateTextNode(SiteNameTextBox.Text));
            outDetailsNode.AppendChild(outItemNode);
            outItemNode = OutXmlDocument.CreateElement("EstimateNumber");
            outItemNode.AppendChild(OutXmlDocument.CreateTextNode(EstimateNumberTextBox.Text));
            outDetailsNode.AppendChild(outItemNode);
            outItemNode = OutXmlDocument.CreateElement("EstimateVersionNumber");
            outItemNode.AppendChild(OutXmlDocument.CreateTextNode(EstimateVersionNumberTextBox.Text));
            outDetailsNode.AppendChild(outItemNode);
            outItemNode = OutXmlDocument.CreateElement("HouseType");
            outItemNode.AppendChild(OutXmlDocument.CreateTextNode(HouseTypeTextBox.Text));
            outDetailsNode.AppendChild(outItemNode);
            outItemNode = OutXmlDocument.CreateElement("RoomDescription");
            outItemNode.AppendChild(OutXmlDocument.CreateTextNode(RoomDescriptionTextBox.Text));
            outDetailsNode.AppendChild(outItemNode);

            // Extra header elements follow the eight fixed ones in the order the dictionary yields
            // them.
            foreach (KeyValuePair<string, string> item in extraHeaderData)
            {
                outItemNode = OutXmlDocument.CreateElement(item.Key);
                outItemNode.AppendChild(OutXmlDocument.CreateTextNode(item.Value));
                outDetailsNode.AppendChild(outItemNode);
            }


            XmlNode OutLinesNode = OutXmlDocument.CreateElement("Lines");
            outTopNode.AppendChild(OutLinesNode);

            // Writes one Entry per DataTable row, in table order; each standard attribute is
            // always written, even when its value is empty.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                XmlNode outLineEntryNode = OutXmlDocument.CreateElement("Entry");
                XmlAttribute outXmlAttribute = null;
                outXmlAttribute = OutXmlDocument.CreateAttribute("seq");
                outXmlAttribute.Value = dataRow["seq"].ToString();
                outLineEntryNode.Attributes.Append(outXmlAttribute);
                outXmlAttribute = OutXmlDocument.CreateAttribute("qty");
                // A cleared qty reads as DBNull, whose text is empty, so it is saved as "1"; for
                // example a cell emptied by the user produces qty="1".
                string qtyString = dataRow["qty"].ToString();
                qtyString = qtyString.Trim();
                if (qtyString.Length == 0)
                {
                    outXmlAttribute.Value = "1";
                }
                else
                {
                    outXmlAttribute.Value = qtyString;
                }
                outLineEntryNode.Attributes.Append(outXmlAttribute);

                outXmlAttribute = OutXmlDocument.CreateAttribute("partnumber");
                outXmlAttribute.Value = dataRow["partnumber"].ToString();
                outLineEntryNode.Attributes.Append(outXmlAttribute);
                outXmlAttribute = OutXmlDocument.CreateAttribute("partdescription");
                outXmlAttribute.Value = dataRow["partdescription"].ToString();
                outLineEntryNode.Attributes.Append(outXmlAttribute);
                outXmlAttribute = OutXmlDocument.CreateAttribute("width");
                outXmlAttribute.Value = dataRow["width"].ToString();
                outLineEntryNode.Attributes.Append(outXmlAttribute);
                outXmlAttribute = OutXmlDocument.CreateAttribute("depth");
                outXmlAttribute.Value = dataRow["depth"].ToString();
                outLineEntryNode.Attributes.Append(outXmlAttribute);
                outXmlAttribute = OutXmlDocument.CreateAttribute("height");
                outXmlAttribute.Value = dataRow["height"].ToString();
                outLineEntryNode.Attributes.Append(outXmlAttribute);
                outXmlAttribute = OutXmlDocument.CreateAttribute("drawingnumber");
                outXmlAttribute.Value = dataRow["drawingnumber"].ToString();
                outLineEntryNode.Attributes.Append(outXmlAttribute);
                outXmlAttribute = OutXmlDocument.CreateAttribute("price");
                // A price never set in the input or grid is DBNull and is written as an empty
                // attribute.
                outXmlAttribute.Value = dataRow["price"].ToString();
                outLineEntryNode.Attributes.Append(outXmlAttribute);
                outXmlAttribute = OutXmlDocument.CreateAttribute("chargedqty");
                string chargedqtyString = dataRow["chargedqty"].ToString().Trim();
                // Falls back to the column's DefaultValue, which is 1, so an empty charged
                // quantity is saved as "1" just like qty.
                outXmlAttribute.Value = chargedqtyString.Length == 0 ? chargedqtyDataColumn.DefaultValue.ToString() : chargedqtyString;
                outLineEntryNode.Attributes.Append(outXmlAttribute);
                outXmlAttribute = OutXmlDocument.CreateAttribute("comments");
                outXmlAttribute.Value = dataRow["comments"].ToString();
                outLineEntryNode.Attributes.Append(outXmlAttribute);

                Dictionary<string, string> lineDictionary = new Dictionary<string, string>();
                // Matching uses the seq the row has now; after renumbering, a row picks up
                // whatever extras are stored under its new number, and a row with no entry gets
                // only the standard attributes.
                if (extraLineEntryData.TryGetValue(dataRow["seq"].ToString(), out lineDictionary))
                {
                    foreach (KeyValuePair<string, string> item in lineDictionary)
                    {
                        outXmlAttribute = OutXmlDocument.CreateAttribute(item.Key);
                        outXmlAttribute.Value = item.Value;
                        outLineEntryNode.Attributes.Append(outXmlAttribute);
                    }
                }
                OutLinesNode.AppendChild(outLineEntryNode);
            }

            OutXmlDocument.Save(XmlOutFileName);
        }
        /// <summary>
        /// Asks for confirmation; on Yes the output file is written and the application exits, and
        /// on No the form stays open with the edits intact.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            int Count = 1;
            DialogResult dialogResult = DialogResult.Cancel;
            if (Count == 0)
            {
                dialogResult = MessageBox.Show(this, "WARNING: There are invalid entries!" +
                    "\n\nDo you still want to save changes and close this form?", "Data validation error",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                dialogResult = MessageBox.Show(this, "Do you want to saving changes and close this form ?", "Exit confirmation",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question);

            }
            if (dialogResult == DialogResult.Yes)
            {
                // The file is written before Exit; if OutputData throws, Exit is not reached and
                // the form stays open.
                OutputData();
                Application.Exit();
            }
        }
        /// <summary>
        /// Exits without calling OutputData, so the output file is neither created nor changed.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to close this form without saving changes ?", "Exit confirmation",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                Application.Exit();
        }
        /// <summary>
        /// Runs after InitializeComponent has bound the grid to dataSet, so rows added to dataTable
        /// show up in the grid through the binding.
        /// </summary>
        private void PartListEditorForm_Load(object sender, System.EventArgs e)
        {
            InputData();
        }
        /// <summary>
        /// Sets the editable state of one grid row by column name. Each column except qty also gets
        /// a boxed bool in Style.Tag that CellPainting reads; qty gets only ReadOnly, and seq and
        /// partnumber are not touched here.
        /// </summary>
        private void SetupRowStatus(int RowIndex, bool bQtyEnabled, bool bPartDescriptionEnabled,
                                    bool bWidthEnabled, bool bDepthEnabled, bool bHeightEnabled,
                                    bool bDrawingNumberEnabled, bool bChargedQuantitytEnabled, bool bCommentsEnabled)
        {
            // Set the enabled state
            dataGridView1.Rows[RowIndex].Cells["qtyDataGridViewTextBoxColumn"].ReadOnly = !bQtyEnabled;
            // A boxed false turns into the text "False", which is the exact string CellPainting
            // compares against.
            dataGridView1.Rows[RowIndex].Cells["partdescriptionDataGridViewTextBoxColumn"].Style.Tag = bPartDescriptionEnabled;
            dataGridView1.Rows[RowIndex].Cells["partdescriptionDataGridViewTextBoxColumn"].ReadOnly = !bPartDescriptionEnabled;
            dataGridView1.Rows[RowIndex].Cells["widthDataGridViewTextBoxColumn"].Style.Tag = bWidthEnabled;
            dataGridView1.Rows[RowIndex].Cells["widthDataGridViewTextBoxColumn"].ReadOnly = !bWidthEnabled;
            dataGridView1.Rows[RowIndex].Cells["depthDataGridViewTextBoxColumn"].Style.Tag = bDepthEnabled;
            dataGridView1.Rows[RowIndex].Cells["depthDataGridViewTextBoxColumn"].ReadOnly = !bDepthEnabled;
            dataGridView1.Rows[RowIndex].Cells["heightDataGridViewTextBoxColumn"].Style.Tag = bHeightEnabled;
            dataGridView1.Rows[RowIndex].Cells["heightDataGridViewTextBoxColumn"].ReadOnly = !bHeightEnabled;
            dataGridView1.Rows[RowIndex].Cells["drawingnumberDataGridViewTextBoxColumn"].Style.Tag = bDrawingNumberEnabled;
            dataGridView1.Rows[RowIndex].Cells["drawingnumberDataGridViewTextBoxColumn"].ReadOnly = !bDrawingNumberEnabled;
            dataGridView1.Rows[RowIndex].Cells["chargedqtyDataGridViewTextBoxColumn"].Style.Tag = bChargedQuantitytEnabled;
            dataGridView1.Rows[RowIndex].Cells["chargedqtyDataGridViewTextBoxColumn"].ReadOnly = !bChargedQuantitytEnabled;
            dataGridView1.Rows[RowIndex].Cells["commentsDataGridViewTextBoxColumn"].Style.Tag = bCommentsEnabled;
            dataGridView1.Rows[RowIndex].Cells["commentsDataGridViewTextBoxColumn"].ReadOnly = !bCommentsEnabled;
        }
        /// <summary>
        /// Column index 2 is the partnumber column (seq, qty, partnumber are the first three). The
        /// handler never sets e.Cancel, so every edit is accepted. It only clears error text and
        /// resets which cells of the row are editable.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {
                // Skips the grid's new-row line, except when the table has no rows yet.
                if (e.RowIndex != dataGridView1.NewRowIndex || dataTable.Rows.Count == 0)
                {
                    string strNewValue = e.FormattedValue.ToString();
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = string.Empty;
                    dataGridView1.Rows[e.RowIndex].ErrorText = string.Empty;

                    bool bWidthEnabled = false;
                    bool bDepthEnabled = false;
                    bool bHeightEnabled = false;
                    bool bDrawingNumberEnabled = false;
                    // Width, depth, height and drawing number are always passed as false here, so
                    // those cells stay greyed out while description, charged qty and comments
                    // become editable.
                    SetupRowStatus(e.RowIndex, true, true, bWidthEnabled, bDepthEnabled, bHeightEnabled, bDrawingNumberEnabled, true, true);
                    // Repaints the row so CellPainting sees the new Style.Tag values at once.
                    dataGridView1.InvalidateRow(e.RowIndex);
                }
            }
        }
        /// <summary>
        /// Gives a new line the next sequence number and a quantity of 1, then leaves only qty
        /// editable.
        /// </summary>
        private void dataGridView1_NewRowNeeded(object sender, System.Windows.Forms.DataGridViewRowEventArgs e)
        {
            // Set sequence number
            e.Row.Cells["seqDataGridViewTextBoxColumn"].Value = dataGridView1.Rows.Count;
            // The seq column is also read-only in the designer; this keeps the individual cell
            // locked as well.
            e.Row.Cells["seqDataGridViewTextBoxColumn"].ReadOnly = true;

            // Set default qty
            e.Row.Cells["qtyDataGridViewTextBoxColumn"].Value = 1;

            // Description and the four dimension and drawing cells become greyed out, while
            // charged qty and comments are read-only but not greyed, since CellPainting only
            // handles columns 3 to 7.
            SetupRowStatus(e.Row.Index, true, false, false, false, false, false, false, false);
        }
        /// <summary>
        /// Numbers all grid rows from 1 in display order after a user deletion. The keys in
        /// extraLineEntryData are not renumbered, so on save each row gets the extras stored under
        /// its new number.
        /// </summary>
        private void dataGridView1_UserDeletedRow(object sender, System.Windows.Forms.DataGridViewRowEventArgs e)
        {
            // Renumber the seq numbers
            int SeqNum = 1;
            foreach (DataGridViewRow item in dataGridView1.Rows)
            {
                if (item.DataBoundItem != null) // Mono raises this while it adds a line, before the line has its data row
                    item.Cells["seqDataGridViewTextBoxColumn"].Value = SeqNum;
                // The counter advances for every row, including a skipped one, so a line without a
                // data row still uses up a number.
                SeqNum++;
            }
        }
        /// <summary>
        /// Handles only columns 3 to 7 (description, width, depth, height, drawing number); the
        /// ReadOnly state of these cells follows their Tag each time they are painted.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Paint cell gray if it isn't editable
            if (e.ColumnIndex >= 3 && e.ColumnIndex <= 7 && e.RowIndex >= 0)
            {
                DataGridViewCell theCell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (theCell.Style.Tag != null && theCell.Style.Tag.ToString() == "False")
                {
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                    e.Graphics.FillRectangle(SystemBrushes.AppWorkspace, e.CellBounds);
                    // Marking the event handled skips default painting, so a disabled cell shows
                    // only the fill, with no text or border.
                    e.Handled = true;
                    return;
                }
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = false;
            }

        }
        /// <summary>
        /// Fills the new-row line when the user enters it. The values match the DataTable defaults,
        /// with the same seq rule as NewRowNeeded: for three loaded lines plus the new-row line,
        /// Rows.Count is 4 and the new line gets seq 4.
        /// </summary>
        private void dataGridView1_DefaultValuesNeeded(object sender, System.Windows.Forms.DataGridViewRowEventArgs e)
        {
            // Set sequene number
            e.Row.Cells["seqDataGridViewTextBoxColumn"].Value = dataGridView1.Rows.Count;
            e.Row.Cells["seqDataGridViewTextBoxColumn"].ReadOnly = true;
            // Declare some default values
            e.Row.Cells["qtyDataGridViewTextBoxColumn"].Value = 1;
            e.Row.Cells["partnumberDataGridViewTextBoxColumn"].Value = "";
            e.Row.Cells["partdescriptionDataGridViewTextBoxColumn"].Value = "";
            e.Row.Cells["widthDataGridViewTextBoxColumn"].Value = "";
            e.Row.Cells["depthDataGridViewTextBoxColumn"].Value = "";
            e.Row.Cells["heightDataGridViewTextBoxColumn"].Value = "";
            e.Row.Cells["drawingnumberDataGridViewTextBoxColumn"].Value = "";
            e.Row.Cells["chargedqtyDataGridViewTextBoxColumn"].Value = 1;
            e.Row.Cells["commentsDataGridViewTextBoxColumn"].Value = "";

            // A new line starts with only qty editable; CellValidating enables description,
            // charged qty and comments once a part number cell is validated.
            SetupRowStatus(e.Row.Index, true, false, false, false, false, false, false, false);
        }
        private void dataGridView1_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            // Only rows that already have a DataTable row get the enabled layout; the new-row
            // line's index equals Rows.Count of the table and is skipped.
            if (e.RowIndex >= 0 && e.RowIndex < dataTable.Rows.Count)
            {
                string strPartNo = dataTable.Rows[e.RowIndex][2].ToString();

                dataGridView1.Rows[e.RowIndex].ErrorText = string.Empty;
                dataGridView1.Rows[e.RowIndex].Cells["partnumberDataGridViewTextBoxColumn"].ErrorText = string.Empty;

                bool bWidthEnabled = false;
                bool bDepthEnabled = false;
                bool bHeightEnabled = false;
                bool bDrawingNumberEnabled = false;

                SetupRowStatus(e.RowIndex, true, true,
                    bWidthEnabled, bDepthEnabled, bHeightEnabled,
                    bDrawingNumberEnabled, true, true);

                dataGridView1.InvalidateRow(e.RowIndex);
            }
            // Adds an extra attribute time="0" under the zero-based grid row index as text, unless
            // a line already owns that key; index 0 is never given one.
            if (e.RowIndex >= 1)
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("time", "0");
                // The key is the grid index while OutputData looks up by seq, so the entry is
                // written for whichever row has a seq equal to this number.
                string lineKey = e.RowIndex.ToString();
                if (!extraLineEntryData.ContainsKey(lineKey))
                    extraLineEntryData.Add(lineKey, dictionary);
            }
        }

        /// <summary>
        /// Rebuilds the print engine's content from the current text boxes and DataTable; it
        /// returns true in every case.
        /// </summary>
        private bool PrintDocument()
        {
            ThePrintEngine.Clear();

            HeaderInfo HdrInfo = new HeaderInfo();
            HdrInfo.CustomerName = CustomerNameTextBox.Text;
            HdrInfo.CustomerNumber = CustomerNumberTextBox.Text;
            HdrInfo.OrderNumber = CustomerOrderNumberTextBox.Text;
            HdrInfo.SiteName = SiteNameTextBox.Text;
            HdrInfo.EstimateNumber = EstimateNumberTextBox.Text;
            HdrInfo.EstimateVersionNumber = EstimateVersionNumberTextBox.Text;
            HdrInfo.HouseType = HouseTypeTextBox.Text;
            HdrInfo.RoomDescription = RoomDescriptionTextBox.Text;
            ThePrintEngine.AddPrintObject(HdrInfo);

            TableInfo TblInfo = new TableInfo();
            StringTableColumnEntry seqColumn = new StringTableColumnEntry();
            seqColumn.Heading = "Seq";
            seqColumn.LeftPos = 0;
            StringTableColumnEntry qtyColumn = new StringTableColumnEntry();
            qtyColumn.Heading = "Quantity";
            qtyColumn.LeftPos = 32;
            StringTableColumnEntry chargedqtyColumn = new StringTableColumnEntry();
            chargedqtyColumn.Heading = "Charged Qty";
            chargedqtyColumn.LeftPos = 84;
            StringTableColumnEntry partNoColumn = new StringTableColumnEntry();
            partNoColumn.Heading = "Part No";
            partNoColumn.LeftPos = 170;
            StringTableColumnEntry partDescriptionColumn = new StringTableColumnEntry();
            partDescriptionColumn.Heading = "Part Description";
            partDescriptionColumn.LeftPos = 260;
            StringTableColumnEntry widthColumn = new StringTableColumnEntry();
            widthColumn.Heading = "W";
            widthColumn.LeftPos = 470;
            StringTableColumnEntry depthColumn = new StringTableColumnEntry();
            depthColumn.Heading = "D";
            depthColumn.LeftPos = 500;
            StringTableColumnEntry heightColumn = new StringTableColumnEntry();
            heightColumn.Heading = "H";
            heightColumn.LeftPos = 530;
            StringTableColumnEntry drawingNoColumn = new StringTableColumnEntry();
            drawingNoColumn.Heading = "Drawing No";
            drawingNoColumn.LeftPos = 560;
            StringTableColumnEntry commentsColumn = new StringTableColumnEntry();
            commentsColumn.Heading = "Comments";
            commentsColumn.LeftPos = 640;

            // One string per row is added to every column list, so all ten lists have the same
            // length and line up row by row; DBNull values print as empty text.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                seqColumn.Rows.Add(dataRow["seq"].ToString());
                qtyColumn.Rows.Add(dataRow["qty"].ToString());
                partNoColumn.Rows.Add(dataRow["partnumber"].ToString());
                partDescriptionColumn.Rows.Add(dataRow["partdescription"].ToString());
                widthColumn.Rows.Add(dataRow["width"].ToString());
                depthColumn.Rows.Add(dataRow["depth"].ToString());
                heightColumn.Rows.Add(dataRow["height"].ToString());
                drawingNoColumn.Rows.Add(dataRow["drawingnumber"].ToString());
                chargedqtyColumn.Rows.Add(dataRow["chargedqty"].ToString());
                commentsColumn.Rows.Add(dataRow["comments"].ToString());
            }
            TblInfo.AddColumnEntry(seqColumn);
            TblInfo.AddColumnEntry(qtyColumn);
            TblInfo.AddColumnEntry(partNoColumn);
            TblInfo.AddColumnEntry(partDescriptionColumn);
            TblInfo.AddColumnEntry(widthColumn);
            TblInfo.AddColumnEntry(depthColumn);
            TblInfo.AddColumnEntry(heightColumn);
            TblInfo.AddColumnEntry(drawingNoColumn);
            TblInfo.AddColumnEntry(chargedqtyColumn);
            TblInfo.AddColumnEntry(commentsColumn);
            ThePrintEngine.AddPrintObject(TblInfo);
            return true;
        }

        /// <summary>
        /// Content is rebuilt before each print, so unsaved grid edits are included.
        /// </summary>
        private void PrintButton_Click(object sender, EventArgs e)
        {
            PrintDocument();
            ThePrintEngine.ShowPrintDialog();
        }

        private void PrintPreviewButton_Click(object sender, EventArgs e)
        {
            PrintDocument();
            ThePrintEngine.ShowPreview();
        }

        /// <summary>
        /// Does not rebuild the content, so it can run before any print or preview.
        /// </summary>
        private void PageSetupButton_Click(object sender, EventArgs e)
        {
            ThePrintEngine.ShowPageSettings();
        }
    }
}
