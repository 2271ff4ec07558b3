/*
 * Lets the user decide, for each indexed element of a generic property, whether to keep, remove or
 * replace its definition. Init must run before the form is used: it sets the custom property
 * filter, builds the working instruction set and selects the first filter mode, which raises the
 * filter combo's event and fills the property list. Choosing a property rebuilds a grid of rows,
 * each with the displayed index, the default definition, a copy button and an editable override
 * combo. Every edit writes an instruction into _overrideInstructions, keyed by the selected
 * property and the row index held in the combo's Tag. CollectOverrideInstructions then hands back
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelsaRix.UnitProperties;
using WelsaRix.UserInterface.ControlHelpers;

namespace WelsaRix.UserInterface.Forms
{
    // Internal form that allows configuration of the overrides for generic properties
    internal partial class GenericPropertyOveridesConfigForm : Form
    {
        /// <summary>
        /// Non-null placeholders so the form has working objects before Init runs; Init replaces
        /// both.
        /// </summary>
        private CombinedGenericPropertyOverrides _combinedOverrides = new CombinedGenericPropertyOverrides();
        private PropertyOverrideInstructions _overrideInstructions = new PropertyOverrideInstructions();
        /// <summary>
        /// Stays null until Init; FillPropertyCombobox and BuildOverridesGrid dereference it when
        /// the filter mode is 0 or 1.
        /// </summary>
        private CustomPropertyFilter _customPropertyFilter;

        public GenericPropertyOveridesConfigForm()
        {
            // The filter combo starts with no selection, so no properties or rows are shown until
            // Init selects a filter mode.
            InitializeComponent();
        }

        // Initialises the form from a given set of property overrides and a set of instructions
        public void Init(CombinedGenericPropertyOverrides overrides, PropertyOverrideInstructions initialSettings,
            CustomPropertyFilter customPropertyFilter)
        {
            _combinedOverrides = new CombinedGenericPropertyOverrides(overrides);
            _customPropertyFilter = customPropertyFilter;
            // Starts from the instruction set the overrides produce; only the changed entries from
            // initialSettings are laid over it below.
            _overrideInstructions = _combinedOverrides.InitialiseOverrideInstructions();

            foreach (string property in initialSettings.GetPropertiesThatReferToChanges())
            {
                foreach (int index in initialSettings.GetIndexesThatReferToChanges(property))
                {
                    PropertyOverrideInstruction instruction = initialSettings.GetInstruction(property, index);
                    // Each changed instruction replaces the default for the same property and
                    // index.
                    _overrideInstructions.SetInstruction(property, index, instruction);
                }
            }

            // Index 0 is "Hide". On a first call the index moves from -1 to 0, which raises
            // SelectedIndexChanged and fills the property list.
            CustomPropertyFilterComboBox.SelectedIndex = 0;
        }

        // Fills the drop down box with the names of the properties
        private void FillPropertyCombobox()
        {
            string[] properties = _combinedOverrides.GetProperties();
            string[] allowedProperties = null;

            // Filter items are "Hide", "Protect" and "Allow". Hide drops whole properties whose
            // class is always handled by custom controls; Protect and Allow keep every property
            // and differ only per index in BuildOverridesGrid.
            switch (CustomPropertyFilterComboBox.SelectedIndex)
            {
                case 0:
                    allowedProperties = properties.Where(p => !_customPropertyFilter.IsPropertyClassAlwaysHandledByCustomControls(p)).ToArray();
                    break;
                case 1:
                case 2:
                    allowedProperties = properties;
                    break;
            }

            // allowedProperties is still null when no filter mode is selected (index -1); either
            // way the list and grid are emptied.
            if (allowedProperties == null || !allowedProperties.Any())
            {
                PropertyComboBox.Items.Clear();
                FlowLayoutPanel.Controls.Clear();
                return;
            }

            // Remembered so the same property can be reselected after the list is refilled.
            string oldSelection = PropertyComboBox.SelectedItem?.ToString();
            object[] propertyObjects = allowedProperties.Cast<object>().ToArray();
            object[] existingPropertyObjects = PropertyComboBox.Items.Cast<object>().ToArray();
            // Only change the items if they are different, to avoid pointless changes of the selected item or index
            if (existingPropertyObjects.Length == propertyObjects.Length &&
                existingPropertyObjects.Union(allowedProperties).Count() == existingPropertyObjects.Length)
            {
                // The list is unchanged, but the grid is rebuilt because the new filter mode can
                // change which rows appear and which are disabled.
                if (oldSelection != null)
                    BuildOverridesGrid(oldSelection);
                return;
            }

            // Clear resets the selection to none, and the handler would then call ToString on a
            // null SelectedItem; detaching it avoids that and avoids building grids mid-refill.
            PropertyComboBox.SelectedIndexChanged -= PropertyComboBox_SelectedIndexChanged;
            PropertyComboBox.Items.Clear();
            PropertyComboBox.Items.AddRange(propertyObjects);
            PropertyComboBox.SelectedIndexChanged += PropertyComboBox_SelectedIndexChanged;

            // Selecting the first item raises the handler and builds its grid.
            if (PropertyComboBox.Items.Count > 0)
                PropertyComboBox.SelectedIndex = 0;
            // If the previously shown property is in the new list it becomes selected again,
            // rebuilding the grid for it.
            if (oldSelection != null)
                PropertyComboBox.SelectedItem = oldSelection;
        }

        // Collects the set of overrides as the user has configured them
        public PropertyOverrideInstructions CollectOverrideInstructions()
        {
            // Returns a new instructions object built from the working set rather than the field
            // itself.
            return new PropertyOverrideInstructions(_overrideInstructions);
        }

        // Builds the grid from a supplied property name
        private void BuildOverridesGrid(string property)
        {
            FlowLayoutPanel.Controls.Clear();

            int[] indexes = _combinedOverrides.GetPropertyIndexes(property);

            // Layout is suspended so adding many rows does not relayout the panel after each one.
            FlowLayoutPanel.SuspendLayout();

            foreach (int index in indexes)
            {
                bool protectedProperty = false;

                // Per-index filtering: Hide skips indexes handled by custom controls, Protect
                // shows them with disabled controls, Allow shows every index editable.
                switch (CustomPropertyFilterComboBox.SelectedIndex)
                {
                    case 0:
                        if (_customPropertyFilter.IsPropertyHandledByCustomControls(property, index))
                            continue;
                        break;
                    case 1:
                        if (_customPropertyFilter.IsPropertyHandledByCustomControls(property, index))
                            protectedProperty = true;
                        break;
                    case 2:
                        break;
                }

                BuildOverrideGridRow(index,
                    _combinedOverrides.GetPropertyIndexDefaultDefinition(property, index),
                    _combinedOverrides.GetPropertyIndexOverrideDefinitions(property, index),
                    _overrideInstructions.GetInstruction(property, index),
                    protectedProperty);
            }

            FlowLayoutPanel.ResumeLayout(false);
            FlowLayoutPanel.PerformLayout();
        }

        // Populates the given row of the grid with the entries related to the indexed element of the parameter
        private void BuildOverrideGridRow(int index,
            string defaultDefinition,
            string[] overrideDefinitions,
            PropertyOverrideInstruction overrideInstruction,
            bool protectedProperty)
        {
            // Displays the index one-based, so element 0 is shown as 1.
            TextBox indexEntry = new TextBox
            {
                BackColor = System.Drawing.SystemColors.Window,
                Dock = DockStyle.Fill,
                Location = new System.Drawing.Point(0, 0),
                Margin = new Padding(0),
                Name = "IndexTextBox" + index,
                ReadOnly = true,
                Size = new System.Drawing.Size(30, 20),
                TabIndex = 3,
                TextAlign = HorizontalAlignment.Right,
                Text = (index + 1).ToString()
            };

            TextBox defaultDefinitionEntry = new TextBox
            {
                BackColor = System.Drawing.SystemColors.Window,
                Dock = DockStyle.Fill,
                Location = new System.Drawing.Point(30, 0),
                Margin = new Padding(0),
                Name = "DefaultDefinitionTextBox" + index,
                ReadOnly = true,
                Size = new System.Drawing.Size(180, 20),
                TabIndex = 1,
                Text = defaultDefinition
            };

            // The Tag carries the element index, which both event handlers read to know which
            // instruction to update.
            ComboBox definitionComboBox = new ComboBox
            {
                Dock = DockStyle.Fill,
                Enabled = !protectedProperty,
                FormattingEnabled = true,
                Location = new System.Drawing.Point(240, 0),
                Margin = new Padding(0),
                Name = "OverrideComboBox" + index,
                Size = new System.Drawing.Size(180, 21),
                TabIndex = 4,
                Tag = index
            };

            // Only offer the option to retain no change if there is more than one replacement option
            if (overrideDefinitions.Length > 1)
                definitionComboBox.Items.Add(new NoChangeOptionType());
            // Only offer the option to nullify the definition if there is at least one NULL reference in the options
            if (overrideDefinitions.Any(d => d == null))
                definitionComboBox.Items.Add(new NullOptionType());

            // Null entries are represented by the NullOptionType item added above, so only real
            // definitions are added as items.
            object[] existingDefinitions = overrideDefinitions.Where(d => d != null).Cast<object>().ToArray();
            definitionComboBox.Items.AddRange(existingDefinitions);

            // Initial text: a NewOverride shows its override text, a Remove shows empty text, and
            // otherwise the first item is chosen, which is NoChange when there are several
            // options. This happens before TextChanged is attached at 430, so building the row
            // records no instruction.
            if (overrideInstruction.Type == PropertyOverrideInstruction.InstructionType.NewOverride &&
                existingDefinitions.Any())
            {
                // The combo is not a drop-down list, so the override text need not match any item.
                definitionComboBox.Text = overrideInstruction.Override;
            }
            else if (overrideInstruction.Type == PropertyOverrideInstruction.InstructionType.Remove &&
                     existingDefinitions.Any())
            {
                definitionComboBox.Text = "";
            }
            else if (definitionComboBox.Items.Count > 0)
            {
                definitionComboBox.SelectedIndex = 0;
            }

            definitionComboBox.TextChanged += OverrideComboBox_TextChanged;

            // The Tag points at the row's combo so the click handler knows which combo to fill.
            Button definitionCopyButton = new Button
            {
                Dock = DockStyle.Fill,
                Enabled = !protectedProperty,
                Location = new System.Drawing.Point(210, 0),
                Margin = new Padding(0),
                Name = "CopyDefaultButton" + index,
                Size = new System.Drawing.Size(30, 21),
                TabIndex = 1,
                Text = "=>",
                UseVisualStyleBackColor = true,
                Tag = definitionComboBox
            };
            definitionCopyButton.Click += CopyButton_Click;

            // Width matches the panel's client area; FlowLayoutPanel_Resize keeps it in step
            // afterwards.
            TableLayoutPanel indexedRowLayoutPanel = new TableLayoutPanel()
            {
                Location = new System.Drawing.Point(0, 0),
                Margin = new Padding(0),
                MinimumSize = new System.Drawing.Size(0, 20),
                Name = "TableLayoutPanel" + index,
                RowCount = 1,
                Size = new System.Drawing.Size(FlowLayoutPanel.ClientSize.Width, 21),
                TabIndex = 0,
                ColumnCount = 4
            };

            // Same layout as the designer's template row: 30px index, 50% default, 30px button,
            // 50% override.
            indexedRowLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30f));
            indexedRowLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            indexedRowLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30f));
            indexedRowLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));

            indexedRowLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

            indexedRowLayoutPanel.Controls.Add(indexEntry, 0, 0);
            indexedRowLayoutPanel.Controls.Add(defaultDefinitionEntry, 1, 0);
            indexedRowLayoutPanel.Controls.Add(definitionCopyButton, 2, 0);
            indexedRowLayoutPanel.Controls.Add(definitionComboBox, 3, 0);

            FlowLayoutPanel.Controls.Add(indexedRowLayoutPanel);
        }

        // Handles what should happen when the value of the property control combobox is changed
        private void PropertyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Assumes a selection; FillPropertyCombobox detaches this handler while the list is
            // empty.
            string property = PropertyComboBox.SelectedItem.ToString();
            BuildOverridesGrid(property);
        }

        // Handles what should happen when the copy default button is clicked
        private void CopyButton_Click(object sender, EventArgs e)
        {
            // The button's Tag holds the combo, and the combo's Tag holds the element index.
            ComboBox overridesComboBox = (sender as Button)?.Tag as ComboBox;
            object tag = overridesComboBox?.Tag;
            if (tag == null)
                return;

            int index = (int) tag;

            string property = PropertyComboBox.SelectedItem.ToString();

            string defaultValue = _combinedOverrides.GetPropertyIndexDefaultDefinition(property, index);

            // Setting Text raises TextChanged, so copying the default also records an instruction
            // through OverrideComboBox_TextChanged.
            overridesComboBox.Text = defaultValue;
        }

        // Handles what should happen when the value of an override combobox is changed
        private void OverrideComboBox_TextChanged(object sender, EventArgs e)
        {
            if (!(sender is ComboBox overridesComboBox))
                return;

            object tag = overridesComboBox?.Tag;
            if (tag == null)
                return;

            int index = (int) tag;

            // Instructions are keyed by the currently selected property, which matches the rows
            // because the grid is rebuilt whenever the selection changes.
            string property = PropertyComboBox.SelectedItem.ToString();

            PropertyOverrideInstruction instruction;
            // Mapping of trimmed text: empty or the null option text gives Remove; the no-change
            // text gives NoChange; text that does not contain the property name, for example
            // "Color" while the property is "Size", also gives NoChange; anything else becomes a
            // NewOverride holding the trimmed text.
            string text = overridesComboBox.Text.Trim();
            if (text == NullOptionType.Text || text == string.Empty)
                instruction = new PropertyOverrideInstruction(PropertyOverrideInstruction.InstructionType.Remove);
            else if (text == NoChangeOptionType.Text)
                instruction = new PropertyOverrideInstruction(PropertyOverrideInstruction.InstructionType.NoChange);
            else if (!text.Contains(property))
                instruction = new PropertyOverrideInstruction(PropertyOverrideInstruction.InstructionType.NoChange);
            else
                instruction = new PropertyOverrideInstruction(PropertyOverrideInstruction.InstructionType.NewOverride,
                    text);

            // Replaces any earlier instruction for the same property and index.
            _overrideInstructions.SetInstruction(property, index, instruction);
        }

        // When the form is resized the controls need to be resized too, as FlowLayoutPanels don't auto-size children that use percentages
        private void FlowLayoutPanel_Resize(object sender, EventArgs e)
        {
            if (!(sender is FlowLayoutPanel flowLayoutPanel))
                return;

            // Every row is set one pixel narrower than the client area; for example a client width
            // of 498 gives rows 497 wide.
            int width = flowLayoutPanel.ClientSize.Width - 1;
            foreach (Control control in flowLayoutPanel.Controls)
                control.Width = width;
        }

        // If cutom property filter is changed need to update the property list
        private void CustomPropertyFilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new filter mode can change both the set of listed properties and the rows shown
            // for the selected one.
            FillPropertyCombobox();
        }
    }
}
