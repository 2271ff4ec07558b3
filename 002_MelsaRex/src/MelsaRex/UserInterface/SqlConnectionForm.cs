/*
 * Shows a fixed-size dialog that asks for a SQL Server address, the login mode, a user name and
 * password, and a database name. The constructor fills every control except the password from
 * Settings.Default, and the OK button's Click handler writes those same four values back. The
 * password can only be read through the Password property. Opening the database list asks the
 * server typed in the form for its databases, using the login entered at that moment.
 */
using System;
using System.Windows.Forms;
using MelsaRex.Properties;
using MelsaRex.SqlServer;

namespace MelsaRex.UserInterface
{
    /// <summary>Asks for the SQL Server, the login and the name of the database to build. All but the password
    /// are kept in the settings.</summary>
    public class SqlConnectionForm : Form
    {
        private readonly TextBox _serverTextBox = new TextBox { Name = "ServerTextBox" };
        private readonly RadioButton _windowsAuthenticationRadioButton = new RadioButton { Name = "WindowsAuthenticationRadioButton", Text = "Windows authentication", AutoSize = true };
        private readonly RadioButton _sqlServerAuthenticationRadioButton = new RadioButton { Name = "SqlServerAuthenticationRadioButton", Text = "SQL Server authentication", AutoSize = true };
        private readonly TextBox _userNameTextBox = new TextBox { Name = "UserNameTextBox" };
        private readonly TextBox _passwordTextBox = new TextBox { Name = "PasswordTextBox", UseSystemPasswordChar = true };
        private readonly ComboBox _databaseNameComboBox = new ComboBox { Name = "DatabaseNameComboBox" };
        /// <summary>
        /// Because DialogResult is set, a click closes the modal dialog with OK and also raises
        /// Click, so OkButton_Click saves the settings on that same click. Enter does the same
        /// through AcceptButton, while Cancel or Escape closes without saving.
        /// </summary>
        private readonly Button _okButton = new Button { Name = "OkButton", Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button _cancelButton = new Button { Name = "CancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel };

        public SqlConnectionForm()
        {
            Text = "SQL Server Connection";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(380, 250);
            AcceptButton = _okButton;
            CancelButton = _cancelButton;

            AddRow("Server:", _serverTextBox, 12);
            _windowsAuthenticationRadioButton.Location = new System.Drawing.Point(110, 44);
            _sqlServerAuthenticationRadioButton.Location = new System.Drawing.Point(110, 68);
            Controls.Add(_windowsAuthenticationRadioButton);
            Controls.Add(_sqlServerAuthenticationRadioButton);
            AddRow("User name:", _userNameTextBox, 100);
            AddRow("Password:", _passwordTextBox, 132);
            AddRow("Database name:", _databaseNameComboBox, 164);
            _okButton.Location = new System.Drawing.Point(200, 210);
            _cancelButton.Location = new System.Drawing.Point(290, 210);
            Controls.Add(_okButton);
            Controls.Add(_cancelButton);

            _serverTextBox.Text = Settings.Default.SqlServerUrl;
            _windowsAuthenticationRadioButton.Checked = Settings.Default.SqlServerWindowsAuthentication;
            _sqlServerAuthenticationRadioButton.Checked = !Settings.Default.SqlServerWindowsAuthentication;
            _userNameTextBox.Text = Settings.Default.SqlServerUserName;
            _databaseNameComboBox.Text = Settings.Default.SqlServerDatabaseName;

            // One handler is enough: the radios share the form as their container, so checking
            // either one unchecks the other and raises CheckedChanged on the SQL Server button.
            _sqlServerAuthenticationRadioButton.CheckedChanged += (sender, e) => UpdateLoginControls();
            _databaseNameComboBox.DropDown += DatabaseNameComboBox_DropDown;
            _okButton.Click += OkButton_Click;
            // The Checked values above were set before the handler was attached, so the enabled
            // state is applied once here.
            UpdateLoginControls();
        }

        /// <summary>The password of the SQL Server login; it is not kept.</summary>
        public string Password => _passwordTextBox.Text;

        /// <summary>
        /// Places the label at x 12, three pixels lower so its text lines up with the control's,
        /// and places the control at x 110 with width 255.
        /// </summary>
        private void AddRow(string label, Control control, int top)
        {
            Controls.Add(new Label { Text = label, Location = new System.Drawing.Point(12, top + 3), AutoSize = true });
            control.Location = new System.Drawing.Point(110, top);
            control.Width = 255;
            Controls.Add(control);
        }

        private void UpdateLoginControls()
        {
            _userNameTextBox.Enabled = _passwordTextBox.Enabled = _sqlServerAuthenticationRadioButton.Checked;
        }

        // The databases already on the server, to pick one to overwrite.
        private void DatabaseNameComboBox_DropDown(object sender, EventArgs e)
        {
            _databaseNameComboBox.Items.Clear();
            // The list is rebuilt each time it opens, so it follows the current server and login.
            // Windows authentication passes a null user name, while the password text is passed
            // either way.
            _databaseNameComboBox.Items.AddRange(SqlServerConnector.GetDbNames(_serverTextBox.Text, _sqlServerAuthenticationRadioButton.Checked ? _userNameTextBox.Text : null, Password));
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            Settings.Default.SqlServerUrl = _serverTextBox.Text;
            Settings.Default.SqlServerWindowsAuthentication = _windowsAuthenticationRadioButton.Checked;
            // The user name is saved even when Windows authentication is chosen, so it is still
            // there if the user switches back.
            Settings.Default.SqlServerUserName = _userNameTextBox.Text;
            Settings.Default.SqlServerDatabaseName = _databaseNameComboBox.Text;
        }
    }
}
