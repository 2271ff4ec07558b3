/*
 * Drives a single control that shows one attribute of a property and lets the user change it: its
 * level, whether it is locked, whether it must have a value, or whether it is hidden. A null
 * setting stands for the mixed or unchanged case. The constructor fixes the attribute type and its
 * menu labels. GetUserSelection opens a context menu below the control, and picking an item stores
 * the mapped value in _setting and calls the supplied selection action. ConfigureControlAppearance
 * writes a setting into _setting and redraws the control's text, colour or image and its tooltip,
 * running each UI change on the control's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WelsaRix.Properties;

namespace WelsaRix.UnitProperties
{
    class PropertyAttributeImageManager
    {
        public enum AttributeType
        {
            Level,
            Locked,
            MustHaveValue,
            Hidden
        }

        private readonly AttributeType _type;
        private readonly Control _control;
        private readonly ToolTip _toolTip;
        private readonly string _title;
        private string _setting;
        /// <summary>
        /// Captured at construction so a Level control can return from the yellow mixed colour to
        /// its starting colour.
        /// </summary>
        private readonly Color _originalBackgroundColour;
        private readonly Action<object, EventArgs> _selectionAction;
        /// <summary>
        /// Maps menu labels to stored values; the No Change label maps to null, the same value that
        /// marks a mixed setting.
        /// </summary>
        private readonly Dictionary<string, string> _options;
        private readonly string _noChangeText = "No Change";

        public PropertyAttributeImageManager(AttributeType type, Control control, ToolTip toolTip, string title, Action<object, EventArgs> selectionAction)
        {
            _type = type;
            _control = control;
            _toolTip = toolTip;
            _title = title;
            _originalBackgroundColour = _control.BackColor;
            _selectionAction = selectionAction;

            _setting = null;

            switch (type)
            {
                case AttributeType.Level:
                    _options = new Dictionary<string, string>
                    {
                        {_noChangeText, null},
                        {"Base Level", "0"},
                        {"Level 1", "1"},
                        {"Level 2", "2"},
                        {"Level 3", "3"},
                        {"Level 4", "4"},
                        {"Level 5", "5"},
                        {"Level 6", "6"},
                        {"Level 7", "7"},
                        {"Level 8", "8"},
                        {"Level 9", "9"},
                    };
                    break;
                case AttributeType.Locked:
                    _options = new Dictionary<string, string>
                    {
                        {_noChangeText, null},
                        {"Locked", "Yes"},
                        {"Not Locked", "No"},
                    };
                    break;
                case AttributeType.MustHaveValue:
                    _options = new Dictionary<string, string>
                    {
                        {_noChangeText, null},
                        {"Must Have Value", "Yes"},
                        {"Does Not Have To Have Value", "No"},
                    };
                    break;
                case AttributeType.Hidden:
                    _options = new Dictionary<string, string>
                    {
                        {_noChangeText, null},
                        {"Hidden", "Yes"},
                        {"Not Hidden", "No"},
                    };
                    break;
                // Reached only for values outside the four declared members, such as a cast
                // integer.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        public string GetSetting() { return _setting; }

        /// <summary>
        /// The item whose value equals _setting, ignoring case, is shown checked; with a null
        /// setting that is the No Change item, because null?.ToLowerInvariant() stays null. Each
        /// dictionary holds distinct values, so at most one item matches. The menu opens at the
        /// control's lower-left corner, just below it.
        /// </summary>
        public void GetUserSelection()
        {
            var options = _options
                .Select(option =>
                    new MenuItem(option.Key, MenuItemSelected))
                .ToArray();

            var contextMenu = new ContextMenu(options);

            var optionToCheck = options.SingleOrDefault(item => _options[item.Text]?.ToLowerInvariant() == _setting?.ToLowerInvariant());
            if (optionToCheck != null)
                optionToCheck.Checked = true;

            contextMenu.Show(_control, new Point(0, _control.Size.Height));
        }

        /// <summary>
        /// Only labels present in _options are accepted. The stored setting changes but the control
        /// is not redrawn here, and the selection action receives the control, not the menu item,
        /// as sender.
        /// </summary>
        private void MenuItemSelected(object sender, EventArgs e)
        {
            if (!(sender is MenuItem menuItem)) return;

            var text = menuItem.Text;
            if (!_options.ContainsKey(text)) return;

            _setting = _options[text];
            _selectionAction.Invoke(_control, e);
        }

        public void ConfigureControlAppearance()
        {
            ConfigureControlAppearance(_setting);
        }

        /// <summary>
        /// Level controls show the setting as text, or "L" on yellow when it is null. The other
        /// types change only a PictureBox's image, so for any other control only the tooltip is
        /// updated. Image choice compares with exactly "Yes", so for instance "yes" gets the
        /// unlocked, not-needed or visible image.
        /// </summary>
        public void ConfigureControlAppearance(string setting)
        {
            var pictureBox = _control as PictureBox;

            _setting = setting;
            switch (_type)
            {
                case AttributeType.Level:
                    if (setting == null)
                        ThreadSafe(() =>
                        {
                            _control.Text = "L";
                            _control.BackColor = Color.Yellow;
                        });
                    else
                        ThreadSafe(() =>
                        {
                            _control.Text = setting;
                            _control.BackColor = _originalBackgroundColour;
                        });
                    break;
                case AttributeType.Locked:
                    if (pictureBox != null)
                    {
                        if (setting == null)
                            ThreadSafe(() =>
                            {
                                pictureBox.Image = Resources.MixedLock;
                            });
                        else
                            ThreadSafe(() =>
                            {
                                pictureBox.Image = setting == "Yes" ? Resources.Locked : Resources.NotLocked;
                            });
                    }
                    break;
                case AttributeType.MustHaveValue:
                    if (pictureBox != null)
                    {
                        if (setting == null)
                            ThreadSafe(() =>
                            {
                                pictureBox.Image = Resources.ValueMixedNecessity;
                            });
                        else
                            ThreadSafe(() =>
                            {
                                pictureBox.Image = setting == "Yes" ? Resources.ValueNecessary : Resources.ValueNotNecessary;
                            });
                    }
                    break;
                case AttributeType.Hidden:
                    if (pictureBox != null)
                    {
                        if (setting == null)
                            ThreadSafe(() =>
                            {
                                pictureBox.Image = Resources.MixedVisibility;
                            });
                        else
                            ThreadSafe(() =>
                            {
                                pictureBox.Image = setting == "Yes" ? Resources.NotVisible : Resources.Visible;
                            });
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            SetToolTipMessage();
        }

        /// <summary>
        /// Builds the tooltip from the title and the current setting, e.g. title "Colour" with
        /// Level setting "3" gives "Property "Colour" is removed to Level 3.", while "0" gives the
        /// base Level wording.
        /// </summary>
        public void SetToolTipMessage()
        {
            var sb = new StringBuilder("Property \"" + _title + "\" ");

            switch (_type)
            {
                case AttributeType.Level:
                    if (_setting == null)
                        sb.Append("has more than one Level setting among the selected units.");
                    else
                        sb.Append(_setting == "0" ? "is at the base Level." : "is removed to Level " + _setting + ".");
                    break;
                case AttributeType.Locked:
                    if (_setting == null)
                        sb.Append("is Locked for some units but not for others.");
                    else
                        sb.Append(_setting == "Yes" ? "is Locked." : "is not Locked.");
                    break;
                case AttributeType.MustHaveValue:
                    if (_setting == null)
                        sb.Append("must have a value set by user for some units but not for others.");
                    else
                        sb.Append(_setting == "Yes" ? "must have a value set by user." : "does not need a value set by user.");
                    break;
                case AttributeType.Hidden:
                    if (_setting == null)
                        sb.Append("is Hidden for some units but not for others.");
                    else
                        sb.Append(_setting == "Yes" ? "is Hidden." : "is not Hidden.");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            ThreadSafe(() =>
            {
                _toolTip.SetToolTip(_control, sb.ToString());
            });
        }

        /// <summary>
        /// Invoke blocks the calling thread until the UI thread has run the action, so the change
        /// is in place when ThreadSafe returns.
        /// </summary>
        private void ThreadSafe(Action action)
        {
            if (_control.InvokeRequired)
                _control.Invoke(new MethodInvoker(action.Invoke));
            else
                action.Invoke();
        }
    }
}
