/*
 * A Windows Forms control that pairs a button with a label to show and edit generic property
 * overrides for one unit definition. Init must run first. It rebuilds the combined overrides from
 * the definition, merges each supplied override set into them, resets the pending instructions and
 * shows the combined state in the label. The button opens a modal dialog seeded with the combined
 * overrides, the pending instructions and a property filter. On OK, the returned instructions
 * replace the pending ones, the label shows the before and proposed text, and the change event
 * fires. CollectOverrideInstructions returns whatever is pending.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelsaRix.Units;
using WelsaRix.UnitProperties;
using WelsaRix.UserInterface.Forms;

namespace WelsaRix.UserInterface.Controls
{
    internal class GenericPropertyOverridesControl : UserControl
    {
        /// <summary>
        /// This one instance lives as long as the control. Each Init re-initialises it rather than
        /// replacing it.
        /// </summary>
        private readonly CombinedGenericPropertyOverrides _combinedOverrides = new CombinedGenericPropertyOverrides();

        /// <summary>
        /// Replaced by a fresh instance on every Init and by the dialog's result on every OK.
        /// Collecting before any dialog OK returns a freshly constructed set.
        /// </summary>
        private PropertyOverrideInstructions _overrideInstructions = new PropertyOverrideInstructions();

        /// <summary>
        /// Stays null until Init runs.
        /// </summary>
        private CustomPropertyFilter _customPropertyFilter;

        private Button Button;
        private Label Label;
        private ToolTip ToolTip;
        private TableLayoutPanel TableLayoutPanel;
        private System.ComponentModel.IContainer components = null;

        public delegate void GenericPropertyOverridesChanged(object sender, EventArgs e);

        [System.ComponentModel.Description("Occurs when any property overrides in the jurisdiction of this control have changed.")]
        public event GenericPropertyOverridesChanged OnGenericPropertyOverridesChanged;

        public GenericPropertyOverridesControl()
        {
            InitializeComponent();
            ToolTip.SetToolTip(Button, "Enables configuration of all properties in a more generic way.");
        }

        public void Init(UnitDefinition unitDefinition, GenericPropertyOverrides[] overrides)
        {
            _combinedOverrides.Init(unitDefinition);
            _customPropertyFilter = new CustomPropertyFilter(unitDefinition);
            _overrideInstructions = new PropertyOverrideInstructions();

            try
            {
                // Any exception stops the remaining sets from merging and is shown in a message
                // box. Init still finishes, so the label shows the partly merged state.
                if (overrides != null)
                    foreach (var propertyOverrides in overrides)
                        propertyOverrides.AddOverridesToCombinedOverrides(_combinedOverrides);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error Initialising Property Override Control", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The button is disabled if either argument is null. For example, a valid definition
            // with null overrides still leaves the button disabled.
            Button.Enabled = overrides != null && unitDefinition != null;
            Label.Text = _combinedOverrides.ToString();
        }

        public PropertyOverrideInstructions CollectOverrideInstructions()
        {
            return _overrideInstructions;
        }

        private void Button_Click(object sender, EventArgs e)
        {
            using (var genericPropertyOverridesConfigure = new GenericPropertyOveridesConfigForm())
            {
                genericPropertyOverridesConfigure.Init(_combinedOverrides, _overrideInstructions, _customPropertyFilter);
                // Cancel leaves the pending instructions, the label and the event untouched.
                if (genericPropertyOverridesConfigure.ShowDialog(this) == DialogResult.OK)
                {
                    _overrideInstructions = genericPropertyOverridesConfigure.CollectOverrideInstructions();
                    Label.Text = "Before: " + _combinedOverrides?.ToString() + ";  Proposed Changes: " + _overrideInstructions?.ToString();
                    OnGenericPropertyOverridesChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns the tooltip, so disposing it releases the tooltip too.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Button = new Button();
            this.Label = new Label();
            this.ToolTip = new ToolTip(this.components);
            this.TableLayoutPanel = new TableLayoutPanel();
            this.TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button
            // 
            this.Button.AutoSize = true;
            this.Button.Dock = DockStyle.Fill;
            this.Button.Location = new Point(0, 0);
            this.Button.Margin = new Padding(0);
            this.Button.Name = "Button";
            this.Button.Size = new Size(133, 27);
            this.Button.TabIndex = 0;
            this.Button.Text = "Generic Props...";
            this.Button.UseVisualStyleBackColor = true;
            this.Button.Click += new EventHandler(this.Button_Click);
            // 
            // Label
            // 
            this.Label.AutoEllipsis = true;
            this.Label.Dock = DockStyle.Fill;
            this.Label.Location = new Point(137, 0);
            this.Label.Margin = new Padding(4, 0, 0, 0);
            this.Label.Name = "Label";
            this.Label.Size = new Size(419, 27);
            this.Label.TabIndex = 1;
            this.Label.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.AutoSize = true;
            this.TableLayoutPanel.ColumnCount = 2;
            this.TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanel.Controls.Add(this.Label, 1, 0);
            this.TableLayoutPanel.Controls.Add(this.Button, 0, 0);
            this.TableLayoutPanel.Dock = DockStyle.Fill;
            this.TableLayoutPanel.Location = new Point(0, 0);
            this.TableLayoutPanel.Margin = new Padding(0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 1;
            this.TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanel.Size = new Size(556, 27);
            this.TableLayoutPanel.TabIndex = 2;
            // 
            // GenericPropertyOverridesControl
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.TableLayoutPanel);
            this.Margin = new Padding(4);
            this.Name = "GenericPropertyOverridesControl";
            this.Size = new Size(556, 27);
            this.TableLayoutPanel.ResumeLayout(false);
            this.TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
