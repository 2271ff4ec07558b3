/*
 * Lets the user choose the paths of eight data files and stores them in the application settings.
 * The constructor fills each text box from the saved settings. Each Browse handler opens a file
 * dialog that starts at the last saved path for its field, not at what is currently typed in the
 * box, and writes the chosen path into that box. When the form closes with OK, the FormClosing
 * handler checks the entries in a fixed order. If any check fails, the dialog stays open. If all
 * pass, the eight values are written back to the settings and saved, so the next instance of the
 * form shows them.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace WelsaRix.UserInterface.Forms
{
    public partial class SystemFilesSelectionForm : Form
    {
        /// <summary>
        /// InitializeComponent must run first because it creates the text boxes assigned below. The
        /// values loaded here are whatever FormClosing last saved, so a fresh install shows the
        /// settings' defaults.
        /// </summary>
        public SystemFilesSelectionForm()
        {
            InitializeComponent();

            BaseUnitFileTextBox.Text = Properties.Settings.Default.LastBaseUnitFile;
            UserBaseUnitFileTextBox.Text = Properties.Settings.Default.LastUserBaseUnitFile;
            WallUnitFileTextBox.Text = Properties.Settings.Default.LastWallUnitFile;
            UserWallUnitFileTextBox.Text = Properties.Settings.Default.LastUserWallUnitFile;
            DoorArrangementFileTextBox.Text = Properties.Settings.Default.LastDoorArrangementFile;
            CustomDoorArrangementFileTextBox.Text = Properties.Settings.Default.InternalCustomDoorArrangementFileName;
            ApplianceDefinitionsFileTextBox.Text = Properties.Settings.Default.LastApplianceDefinitionsFile;
            ApplianceGroupsFileTextBox.Text = Properties.Settings.Default.LastApplianceGroupsFile;
        }

        /// <summary>
        /// Validation stops at the first failing entry: it shows one error box, sets e.Cancel so
        /// the form stays open for correction, and returns before anything is saved. Settings
        /// change only when every check passes, so a partly valid set is never persisted.
        /// </summary>
        private void SystemFilesSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The OK button's DialogResult is set to OK in the designer, so only that button
            // reaches the checks below. Cancel or any other way of closing skips validation and
            // leaves the saved settings as they were.
            if (DialogResult != DialogResult.OK)  // check only if OK button pressed
                return;

            string baseUnitFile = BaseUnitFileTextBox.Text;
            // File.Exists returns false, rather than throwing, for an empty or malformed path. A
            // blank required box therefore fails here, and the message shows empty quotes.
            if (!File.Exists(baseUnitFile))
            {
                MessageBox.Show("Base Unit file \"" + baseUnitFile + "\" does not exist!", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            string userBaseUnitFile = UserBaseUnitFileTextBox.Text;
            // An empty user file means "not used" and passes without a file check; that empty
            // string is then saved at the end. A box holding only spaces is not empty, so it goes
            // to File.Exists and fails.
            if ((userBaseUnitFile != string.Empty) && (!File.Exists(userBaseUnitFile)))
            {
                MessageBox.Show("User Base Unit file \"" + userBaseUnitFile + "\" does not exist!", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            string wallUnitFile = WallUnitFileTextBox.Text;
            if (!File.Exists(wallUnitFile))
            {
                MessageBox.Show("Wall Unit file \"" + wallUnitFile + "\" does not exist!", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            string userWallUnitFile = UserWallUnitFileTextBox.Text;
            if ((userWallUnitFile != string.Empty) && (!File.Exists(userWallUnitFile)))
            {
                MessageBox.Show("User Wall Unit file \"" + userWallUnitFile + "\" does not exist!", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            // The door arrangement file is required, and the user base and wall unit checks above
            // run before it. For example, if both the user base unit box and the door arrangement
            // box are bad, only the user base unit error appears on the first OK.
            string doorArrangementFile = DoorArrangementFileTextBox.Text;
            if (!File.Exists(doorArrangementFile))
            {
                MessageBox.Show("Door Arrangement file \"" + doorArrangementFile + "\" does not exist!", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            string customDoorArrangementFileName = CustomDoorArrangementFileTextBox.Text;
            // Unlike the other fields, this one is only checked for being non-empty, not for
            // existing on disk. A bare name such as one typed by hand is accepted and stored
            // exactly as entered.
            if (string.IsNullOrEmpty(customDoorArrangementFileName))
            {
                MessageBox.Show("Custom Door Arrangement file name \"" + customDoorArrangementFileName + "\" is not defined!", "File Name Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            string appliancesDefinitionsFile = ApplianceDefinitionsFileTextBox.Text;
            if (!File.Exists(appliancesDefinitionsFile))
            {
                MessageBox.Show("Appliances definition file \"" + appliancesDefinitionsFile + "\" does not exist!", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            string applianceGroupsFile = ApplianceGroupsFileTextBox.Text;
            if (!File.Exists(applianceGroupsFile))
            {
                MessageBox.Show("Appliance groups definition file \"" + applianceGroupsFile + "\" does not exist!", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            // Reached only when every check above passed. All eight values are assigned before the
            // single Save call, so they are persisted together.
            Properties.Settings.Default.LastBaseUnitFile = baseUnitFile;
            Properties.Settings.Default.LastUserBaseUnitFile = userBaseUnitFile;
            Properties.Settings.Default.LastWallUnitFile = wallUnitFile;
            Properties.Settings.Default.LastUserWallUnitFile = userWallUnitFile;
            Properties.Settings.Default.LastDoorArrangementFile = doorArrangementFile;
            Properties.Settings.Default.InternalCustomDoorArrangementFileName = customDoorArrangementFileName;
            Properties.Settings.Default.LastApplianceDefinitionsFile = appliancesDefinitionsFile;
            Properties.Settings.Default.LastApplianceGroupsFile = applianceGroupsFile;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Every Browse handler follows this pattern. The dialog is seeded from the saved setting
        /// for its field, and on OK the full selected path replaces the box text; on Cancel the box
        /// is left unchanged. The using block disposes the dialog after each click. The first
        /// filter entry lists only the exact expected file name, and the other entries widen it.
        /// </summary>
        private void BaseUnitFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog()
            {
                Title = "Select Base Unit Definitions File",
                Filter = "Base Unit Definitions Files|BaseUnit.txt" +
                         "|All Text Files (*.txt)|*.txt" +
                         "|All files (*.*)|*.*",
                CheckFileExists = true, Multiselect = false
            })
            {
                // The saved name is preselected only while that file still exists.
                // InitialDirectory below supplies its folder; for example, a saved
                // "C:\Data\BaseUnit.txt" gives FileName "BaseUnit.txt" and InitialDirectory
                // "C:\Data".
                if (File.Exists(Properties.Settings.Default.LastBaseUnitFile))
                    openFileDialog.FileName = Path.GetFileName(Properties.Settings.Default.LastBaseUnitFile);
                // An over-long saved path raises PathTooLongException, and a malformed one raises
                // ArgumentException. Both are swallowed, so the dialog simply opens in its own
                // default folder.
                try  // suppress exception: Empty path is not legal.
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.LastBaseUnitFile);
                }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    BaseUnitFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Same flow as the base unit handler, but it reads and fills the optional user entry. It
        /// also uses the same "BaseUnit.txt" first filter, so a user file with a different name
        /// shows up only under the wider filters.
        /// </summary>
        private void UserBaseUnitFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog()
            {
                Title = "Select User Base Unit Definitions File",
                Filter = "Base Unit Definitions Files|BaseUnit.txt" +
                         "|All Text Files (*.txt)|*.txt" +
                         "|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false
            })
            {
                if (File.Exists(Properties.Settings.Default.LastUserBaseUnitFile))
                    openFileDialog.FileName = Path.GetFileName(Properties.Settings.Default.LastUserBaseUnitFile);
                try  // suppress exception: Empty path is not legal.
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.LastUserBaseUnitFile);
                }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    UserBaseUnitFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Same flow, driven by the saved wall unit path; the first filter matches "WallUnit.txt"
        /// only.
        /// </summary>
        private void WallUnitFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog()
            {
                Title = "Select Wall Unit Definitions File",
                Filter = "Wall Unit Definitions Files|WallUnit.txt" +
                         "|All Text Files (*.txt)|*.txt" +
                         "|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false
            })
            {
                if (File.Exists(Properties.Settings.Default.LastWallUnitFile))
                    openFileDialog.FileName = Path.GetFileName(Properties.Settings.Default.LastWallUnitFile);
                try  // suppress exception: Empty path is not legal.
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.LastWallUnitFile);
                }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    WallUnitFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Same flow for the optional user wall unit entry. Picking a file here makes the entry
        /// non-empty, so the closing check will then require it to exist.
        /// </summary>
        private void UserWallUnitFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog()
            {
                Title = "Select User Wall Unit Definitions File",
                Filter = "Wall Unit Definitions Files|WallUnit.txt" +
                         "|All Text Files (*.txt)|*.txt" +
                         "|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false
            })
            {
                if (File.Exists(Properties.Settings.Default.LastUserWallUnitFile))
                    openFileDialog.FileName = Path.GetFileName(Properties.Settings.Default.LastUserWallUnitFile);
                try  // suppress exception: Empty path is not legal.
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.LastUserWallUnitFile);
                }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    UserWallUnitFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Same flow for the required door arrangement file, with the narrowest filter matching
        /// "DOOR_ARR.COD" and a wider one for any .cod file.
        /// </summary>
        private void DoorArrangementFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog()
            {
                Title = "Select Door Arrangement Definitions File",
                Filter = "Door Arrangement Definitions Files|DOOR_ARR.COD" +
                         "|All COD Files (*.cod)|*.cod" +
                         "|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false
            })
            {
                if (File.Exists(Properties.Settings.Default.LastDoorArrangementFile))
                    openFileDialog.FileName = Path.GetFileName(Properties.Settings.Default.LastDoorArrangementFile);
                try  // suppress exception: Empty path is not legal.
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.LastDoorArrangementFile);
                }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    DoorArrangementFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Seeded from the custom door arrangement name setting. If that value has no folder part,
        /// GetDirectoryName returns an empty string and the dialog opens in its default folder. A
        /// file picked here fills the box with a full path, although the closing check accepts any
        /// non-empty text.
        /// </summary>
        private void CustomDoorArrangementFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog()
            {
                Title = "Select Custom Door Arrangement Definitions File",
                Filter = "Custom Door Arrangement Definitions Files (*.COD)|*.COD" +
                         "|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false
            })
            {
                if (File.Exists(Properties.Settings.Default.InternalCustomDoorArrangementFileName))
                    openFileDialog.FileName = Path.GetFileName(Properties.Settings.Default.InternalCustomDoorArrangementFileName);
                try  // suppress exception: Empty path is not legal.
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.InternalCustomDoorArrangementFileName);
                }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    CustomDoorArrangementFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Same flow for the appliance definitions file; the first filter matches "DATAPL.APP"
        /// only, and the closing check requires the chosen file to exist.
        /// </summary>
        private void ApplianceDefinitionsFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog()
            {
                Title = "Select Appliance Definitions File",
                Filter = "Appliance Definitions Files|DATAPL.APP" +
                         "|All APP Files (*.app)|*.app" +
                         "|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false
            })
            {
                if (File.Exists(Properties.Settings.Default.LastApplianceDefinitionsFile))
                    openFileDialog.FileName = Path.GetFileName(Properties.Settings.Default.LastApplianceDefinitionsFile);
                try  // suppress exception: Empty path is not legal.
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.LastApplianceDefinitionsFile);
                }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    ApplianceDefinitionsFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Same flow for the appliance groups file, which is the last entry checked on closing; the
        /// first filter matches "APPLTYPE.COD" only.
        /// </summary>
        private void ApplianceGroupsFileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog()
            {
                Title = "Select Appliance Groups File",
                Filter = "Appliance Groups Files|APPLTYPE.COD" +
                         "|All COD Files (*.cod)|*.cod" +
                         "|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false
            })
            {
                if (File.Exists(Properties.Settings.Default.LastApplianceGroupsFile))
                    openFileDialog.FileName = Path.GetFileName(Properties.Settings.Default.LastApplianceGroupsFile);
                try  // suppress exception: Empty path is not legal.
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.LastApplianceGroupsFile);
                }
                catch (ArgumentException) { }
                catch (PathTooLongException) { }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    ApplianceGroupsFileTextBox.Text = openFileDialog.FileName;
            }
        }
    }
}
