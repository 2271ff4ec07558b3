/*
 * Pairs a record grid with a read-only text box below it that lists the manufacturer's code string
 * of each selected record, one per line. Init fills the grid and stores the unit definitions and
 * price flag that the text box needs later. When the inner grid reports a selection change, the
 * handler rebuilds the text box from the selected records and then raises this control's own event
 * with the same arguments. Record updates and selection queries are passed straight through to the
 * grid.
 */
using WelsaRix.Doors;
using WelsaRix.ProjectData;
using WelsaRix.Units;
using System;
using System.Linq;
using System.Windows.Forms;

namespace WelsaRix.UserInterface.Controls
{
    /// <summary>
    /// The grid fills the upper panel of a horizontal split container and the code text box fills
    /// the lower one; both are created in InitializeComponent.
    /// </summary>
    internal class GridControlWithArticadCodesTextBox : UserControl
    {
        //items
        private UnitDefinition[] _baseUnitDefinitions;
        /// <summary>
        /// These fields are stored by Init and read again on every selection change to build the
        /// code strings; they stay null until Init has run.
        /// </summary>
        private UnitDefinition[] _wallUnitDefinitions;
        private DoorArrangementDefinition[] _doorArrangementDefinitions;
        /// <summary>
        /// Passed unchanged as the price flag to every record's code string each time the text box
        /// is rebuilt.
        /// </summary>
        private bool _includePriceProperty;

        //controls
        private SplitContainer SplitContainer;
        private TextBox SelectedItemsDefinitionsTextBox;
        private GridControl _gridControl;

        private System.ComponentModel.IContainer components = null;

        //--------------------------------------------------------------------------------------------------(public properties)

        public bool MultiSelectRecords
        {
            get
            {
                // Forwards to the inner grid; the designer sets it to true, so several records can
                // be selected and listed at once.
                return _gridControl.MultiSelectRecords;
            }
            set
            {
                _gridControl.MultiSelectRecords = value;
            }
        }

        //--delegates
        public delegate void ItemSelectionChange(object sender, GridControl.ItemSelectionChangeEventArgs args);

        //--events
        public event ItemSelectionChange OnItemselectionChange;
        //--------------------------------------------------------------------------------------------------(constructor)

        //--constructor
        public GridControlWithArticadCodesTextBox()
        {
            InitializeComponent();
        }

        //--------------------------------------------------------------------------------------------------(public method)

        public void Init(ProjectDatabaseRecord[] records, UnitDefinition[] baseUnitDefinitions, UnitDefinition[] wallUnitDefinitions, DoorArrangementDefinition[] doorArrangementDefinitions, bool includePriceProperty)
        {
            //init columns and data
            _gridControl.InitColumns();
            // Columns are set up before the data is loaded into the grid.
            _gridControl.InitData(records, false, true);

            //save for use when updating the text box
            _baseUnitDefinitions = baseUnitDefinitions;
            _wallUnitDefinitions = wallUnitDefinitions;
            _doorArrangementDefinitions = doorArrangementDefinitions;
            _includePriceProperty = includePriceProperty;
        }

        public void UpdateRecord(ProjectDatabaseRecord record)
        {
            // Forwards to the grid; the text box is not rebuilt here, only on the next selection
            // change.
            _gridControl.UpdateRecord(record);
        }

        public void UpdateRecords(ProjectDatabaseRecord[] records)
		{
            // Forwards to the grid with the second argument fixed to false.
            _gridControl.UpdateRecords(records, false);
        }
        public ProjectDatabaseRecord[] GetSelectedRecords()
        {
            // Returns whatever the inner grid reports as selected; this control keeps no selection
            // of its own.
            return _gridControl.GetSelectedRecords();
        }
        //--------------------------------------------------------------------------------------------------(private methods)

        /// <summary>
        /// Refresh the text box to report the manufacturers' codes of items whose code combinations make it on the list. 
        /// List may not have constant order, but order is the same for both calls.
        /// </summary>
        private void UpdateManufacturersCodesTextBox(ProjectDatabaseRecord[] records, bool includePriceProperty)
        {
            // Each record becomes one line, e.g. three selected records give three lines joined by
            // Environment.NewLine, and an empty selection clears the box.
            SelectedItemsDefinitionsTextBox.Text = string.Join(Environment.NewLine, records.Select(r => r.GetManufacturersCodeString(_baseUnitDefinitions, _wallUnitDefinitions, includePriceProperty)));
        }

        //--------------------------------------------------------------------------------------------------(event handler and top-level action method)

        /// <summary>
        /// Update the text box.
        /// </summary>
        private void GridControl_OnItemselectionChange(object sender, GridControl.ItemSelectionChangeEventArgs args)
        {
            // The text box is refreshed before subscribers are notified, so handlers that read it
            // see the new codes.
            UpdateManufacturersCodesTextBox(args.SelectedRecords, _includePriceProperty);
            // The sender passed on is the inner grid, not this control; with no subscribers the
            // null-conditional call does nothing.
            OnItemselectionChange?.Invoke(sender, args);
        }

        //--dispose
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal of the component container, followed by base disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //--------------------------------------------------------------------------------------------------(designer)

        private void InitializeComponent()
        {
            SplitContainer = new SplitContainer();
            _gridControl = new GridControl();
            SelectedItemsDefinitionsTextBox = new TextBox();
            ((System.ComponentModel.ISupportInitialize)SplitContainer).BeginInit();
            SplitContainer.Panel1.SuspendLayout();
            SplitContainer.Panel2.SuspendLayout();
            SplitContainer.SuspendLayout();
            SuspendLayout();
            //
            // SplitContainer
            //
            SplitContainer.Dock = DockStyle.Fill;
            SplitContainer.Location = new System.Drawing.Point(0, 0);
            SplitContainer.Margin = new Padding(0);
            SplitContainer.Name = "SplitContainer";
            SplitContainer.Orientation = Orientation.Horizontal;
            SplitContainer.Panel1.Controls.Add(_gridControl);
            SplitContainer.Panel2.Controls.Add(SelectedItemsDefinitionsTextBox);
            SplitContainer.Size = new System.Drawing.Size(825, 487);
            SplitContainer.SplitterDistance = 408;
            SplitContainer.TabIndex = 0;
            //
            // GridControl
            //
            _gridControl.Dock = DockStyle.Fill;
            _gridControl.Location = new System.Drawing.Point(0, 0);
            _gridControl.Margin = new Padding(0);
            _gridControl.MultiSelectRecords = true;
            _gridControl.Name = "GridControl";
            _gridControl.Size = new System.Drawing.Size(825, 408);
            _gridControl.TabIndex = 0;
            _gridControl.OnItemselectionChange += GridControl_OnItemselectionChange;
            //
            // SelectedItemsDefinitionsTextBox
            //
            SelectedItemsDefinitionsTextBox.BackColor = System.Drawing.SystemColors.Window;
            SelectedItemsDefinitionsTextBox.Dock = DockStyle.Fill;
            SelectedItemsDefinitionsTextBox.Location = new System.Drawing.Point(0, 0);
            SelectedItemsDefinitionsTextBox.Margin = new Padding(0);
            SelectedItemsDefinitionsTextBox.Multiline = true;
            SelectedItemsDefinitionsTextBox.Name = "SelectedItemsDefinitionsTextBox";
            SelectedItemsDefinitionsTextBox.ReadOnly = true;
            SelectedItemsDefinitionsTextBox.ScrollBars = ScrollBars.Both;
            SelectedItemsDefinitionsTextBox.Size = new System.Drawing.Size(825, 75);
            SelectedItemsDefinitionsTextBox.TabIndex = 13;
            SelectedItemsDefinitionsTextBox.WordWrap = false;
            //
            // GridControlWithArticadCodesTextBox
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(SplitContainer);
            Margin = new Padding(0);
            Name = "GridControlWithArticadCodesTextBox";
            Size = new System.Drawing.Size(825, 487);
            SplitContainer.Panel1.ResumeLayout(false);
            SplitContainer.Panel2.ResumeLayout(false);
            SplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)SplitContainer).EndInit();
            SplitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
