/*
 * Builds a twelve-row dialog that edits the settings of a LeftAndRightVersionsGenerator. Init
 * copies the generator's prefixes, suffixes, hinging flags and alternative ttype into the
 * controls. CollectSettings copies the control values back. The alternative ttype list starts with
 * a null option, which becomes a null AlternativeDefinition.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelsaRix.ProjectData;
using WelsaRix.Units;
using WelsaRix.UserInterface.ControlHelpers;

namespace WelsaRix.UserInterface.Forms
{
    /// <summary>
    /// Settings for making left and right handed versions of the selected units: the codes' and titles' prefixes and
    /// suffixes, door hinging, and the alternative ttype for one hand.
    /// </summary>
    internal class UnitLeftRightDuplicatorForm : Form
    {
        private readonly TextBox _leftCodePrefix = new TextBox();
        private readonly TextBox _leftCodeSuffix = new TextBox();
        private readonly TextBox _leftTitlePrefix = new TextBox();
        private readonly TextBox _leftTitleSuffix = new TextBox();
        private readonly CheckBox _forceLeftDoorHinging = new CheckBox { Text = "Hinge doors on the left", AutoSize = true };
        private readonly TextBox _rightCodePrefix = new TextBox();
        private readonly TextBox _rightCodeSuffix = new TextBox();
        private readonly TextBox _rightTitlePrefix = new TextBox();
        private readonly TextBox _rightTitleSuffix = new TextBox();
        private readonly CheckBox _forceRightDoorHinging = new CheckBox { Text = "Hinge doors on the right", AutoSize = true };
        private readonly ComboBox _alternativeDefinition = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox _alternativeHand = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private bool _includePriceProperty;

        public UnitLeftRightDuplicatorForm()
        {
            Text = "Make Left and Right Versions";
            // Twelve rows, one for each AddField call below.
            var fields = DialogLayout.Fields(12);
            DialogLayout.AddField(fields, "Left Code Prefix:", _leftCodePrefix);
            DialogLayout.AddField(fields, "Left Code Suffix:", _leftCodeSuffix);
            DialogLayout.AddField(fields, "Left Title Prefix:", _leftTitlePrefix);
            DialogLayout.AddField(fields, "Left Title Suffix:", _leftTitleSuffix);
            DialogLayout.AddField(fields, "", _forceLeftDoorHinging);
            DialogLayout.AddField(fields, "Right Code Prefix:", _rightCodePrefix);
            DialogLayout.AddField(fields, "Right Code Suffix:", _rightCodeSuffix);
            DialogLayout.AddField(fields, "Right Title Prefix:", _rightTitlePrefix);
            DialogLayout.AddField(fields, "Right Title Suffix:", _rightTitleSuffix);
            DialogLayout.AddField(fields, "", _forceRightDoorHinging);
            DialogLayout.AddField(fields, "Alternative Ttype:", _alternativeDefinition);
            DialogLayout.AddField(fields, "Alternative Ttype For:", _alternativeHand);
            // The two hands are added once here, while the ttype list is rebuilt on every Init.
            _alternativeHand.Items.AddRange(new object[] { LeftAndRightVersionsGenerator.Hand.Left, LeftAndRightVersionsGenerator.Hand.Right });
            DialogLayout.Arrange(this, fields, new Size(520, 400));
        }

        public void Init(LeftAndRightVersionsGenerator generator, bool includePriceProperty)
        {
            _includePriceProperty = includePriceProperty;
            _leftCodePrefix.Text = generator.LeftCodePrefix;
            _leftCodeSuffix.Text = generator.LeftCodeSuffix;
            _leftTitlePrefix.Text = generator.LeftTitlePrefix;
            _leftTitleSuffix.Text = generator.LeftTitleSuffix;
            _forceLeftDoorHinging.Checked = generator.ForceLeftDoorHinging;
            _rightCodePrefix.Text = generator.RightCodePrefix;
            _rightCodeSuffix.Text = generator.RightCodeSuffix;
            _rightTitlePrefix.Text = generator.RightTitlePrefix;
            _rightTitleSuffix.Text = generator.RightTitleSuffix;
            _forceRightDoorHinging.Checked = generator.ForceRightDoorHinging;
            _alternativeDefinition.Items.Clear();
            // The null option comes first so that "no alternative ttype" can be chosen;
            // CollectSettings maps it back to null through the as cast.
            _alternativeDefinition.Items.Add(GenericOptions.NullOption);
            _alternativeDefinition.Items.AddRange(generator.UnitDefinitions.Cast<object>().ToArray());
            // The cast to object gives both operands of ?? a common type; a null
            // AlternativeDefinition selects the null option.
            _alternativeDefinition.SelectedItem = (object)generator.AlternativeDefinition ?? GenericOptions.NullOption;
            _alternativeHand.SelectedItem = generator.AlternativeHand;
        }

        public void CollectSettings(LeftAndRightVersionsGenerator generator)
        {
            generator.LeftCodePrefix = _leftCodePrefix.Text;
            generator.LeftCodeSuffix = _leftCodeSuffix.Text;
            generator.LeftTitlePrefix = _leftTitlePrefix.Text;
            generator.LeftTitleSuffix = _leftTitleSuffix.Text;
            generator.ForceLeftDoorHinging = _forceLeftDoorHinging.Checked;
            generator.RightCodePrefix = _rightCodePrefix.Text;
            generator.RightCodeSuffix = _rightCodeSuffix.Text;
            generator.RightTitlePrefix = _rightTitlePrefix.Text;
            generator.RightTitleSuffix = _rightTitleSuffix.Text;
            generator.ForceRightDoorHinging = _forceRightDoorHinging.Checked;
            // Any item that is not a UnitDefinition, the null option included, becomes null.
            generator.AlternativeDefinition = _alternativeDefinition.SelectedItem as UnitDefinition;
            // Unboxes the selected hand. If no hand is selected, SelectedItem is null and the cast
            // throws, so Init must have selected one from the generator first.
            generator.AlternativeHand = (LeftAndRightVersionsGenerator.Hand)_alternativeHand.SelectedItem;
        }
    }
}
