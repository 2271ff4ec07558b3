/*
 * Windows Forms tool that sets up the catalogue pricing and materials interop managers, lets the
 * user pick appliance catalogues, and runs the slow jobs (catalogue build, materials export,
 * graphics refresh) on background tasks. Init runs at most once per form, guarded by a flag;
 * catalogue selection and the single-file open call it, and it enables the build button and
 * options box. Each background job reports percentages through a Progress created on the UI
 * thread, so the bar updates safely. Once the await returns, the handler shows the job's report
 * lines in the status list. _catalogues builds up across selections and feeds both the build and
 * the APPL.COD update that follows a successful build.
 */
using ArticadInterop;
using CatalogueBasedPricing;
using CatalogueBasedPricing.CatalogueProcessing;
using CatalogueBasedPricing.DataEncryption;
using CatalogueBasedPricing.PublicAccess;
using Materials_Library;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

using System.Windows.Forms;
using System.Xml.Linq;

namespace CatalogueApplianceReader.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Created by Init and given the materials manager; driven by XML request strings through
        /// ProcessRemoteMessage, and also the factory for ApplianceCatalogueCreator.
        /// </summary>
        private CataloguePricingInteropManager _cataloguePricing;
        /// <summary>
        /// Created by Init and passed to native code as a GC handle pointer, then to the pricing
        /// manager, before its own Init call.
        /// </summary>
        private MaterialsInteropManager _materialsManager;
        /// <summary>
        /// Catalogue titles chosen so far, one copy each; selections only add titles and nothing
        /// here removes them.
        /// </summary>
        private List<string> _catalogues;
        /// <summary>
        /// Shared report lines. Init creates the list, a build clears it and a refresh replaces it.
        /// It is written on worker threads and read on the UI thread only after the task is
        /// awaited.
        /// </summary>
        private List<string> _report;
        /// <summary>
        /// Both folder paths are looked up once in the constructor and stay fixed for the form's
        /// lifetime.
        /// </summary>
        private readonly string _systemFolderPath;
        private readonly string _workingRoomPath;
        private readonly ToolTip _tooltip;
        /// <summary>
        /// Set only at the end of Init, so a second Init call does nothing.
        /// </summary>
        private bool _initialised = false;
        public MainForm()
        {
            InitializeComponent();

            // Selects the shower room system before the two folder lookups that follow.
            FolderLocationFinder.InitialiseArticadDLL(FolderLocationFinder.RoomSystem.ShowerRoom);
            _systemFolderPath = FolderLocationFinder.GetSystemDirectory();
            _workingRoomPath = FolderLocationFinder.GetRoomWorkingDirectory();

            // Delays are in milliseconds: a tip stays 5 s, appears after 1 s, and reappears after
            // 0.5 s when moving between controls. The same instance is shown and hidden by hand
            // for the text boxes in OnTextEnter and OnTextLeave.
            _tooltip = new ToolTip()
            {
                AutoPopDelay = 5000,
                InitialDelay = 1000,
                ReshowDelay = 500,
                IsBalloon = true
            };

            _tooltip.SetToolTip(CopyOver, "Overwrite graphics files rather than skipping if they already exist");
            _tooltip.SetToolTip(IncludeUnitName, "Include Unit Code in generated .APP file (helps identify appliance)");
            _tooltip.SetToolTip(GenerateTapPoints, "Add an extra tap point to roughly locate taps for sinks, doesn't cause issues with other appliances");
            _tooltip.SetToolTip(GenerateGraphics, "Generate the 3D graphics file used in rendering (can be disabled by Do Conversion option)");
            _tooltip.SetToolTip(GenerateLeftAndRight, "For appliances that allow it, generate left and right versions");
            _tooltip.SetToolTip(GeneratePlan, "Generate the plan graphics used in plan view (can be disabled by Do Conversion option)");
            _tooltip.SetToolTip(DoConversion, "Enable generate 3D graphics, generate plan graphics conversion, generate tap point and overwrite");
            _tooltip.SetToolTip(LimitRun, "Reduce number of appliances processed to 150, useful for testing in debug as generating thumbnails can be very slow");
            _tooltip.SetToolTip(Encryption, "Encrypt app file (generally not done as the output is German and needs translation)");

            _tooltip.SetToolTip(BuildButton, "Build appliance catalogue");
            _tooltip.SetToolTip(EncryptFile, "Encrypt appliance files with license feature no.");

            _tooltip.SetToolTip(MaterialsButton, "Generate appliance materials files and copy textures for installer");
            _tooltip.SetToolTip(RefreshButton, "Refresh the ArtiCAD data catalogues with Basis Plus/Basis Plus Appliance graphics");

            _tooltip.SetToolTip(SelectCataloguesButton, "Choose which appliance catalogues to convert (this can be slow to start the first time)");

            _tooltip.SetToolTip(ClearButton, "Clear the status list");
            _tooltip.SetToolTip(CopyStatusButton, "Copy status to clipboard");

            _tooltip.SetToolTip(textFilter, "DO NOT USE: Used for testing");
            _tooltip.SetToolTip(buttonOpen, "DO NOT USE: open GRD file and process");
        }

        /// <summary>
        /// Brings up the native room data, the materials manager and the pricing manager in a fixed
        /// order. The pricing manager needs the materials manager instance, and its setup commands
        /// follow the materials manager's Init.
        /// </summary>
        private void Init()
        {
            if (!_initialised)
            {
                // The wait cursor is put back only at the end of the block.
                Cursor.Current = Cursors.WaitCursor;

                // Initialise using interop
                ArtiCADInterop.InitRoomSystemData();

                _report = new List<string> ();

                try
                {
                    // A Test request probes licensing. An "Unlicensed" reply or a constructor
                    // failure is shown to the user, but setup carries on.
                    _materialsManager = new MaterialsInteropManager();                   
                    string response = _materialsManager.ProcessRemoteMessage(@"<Request><Command>Test</Command></Request>");
                    if (response.Contains("Unlicensed"))
                    {
                        MessageBox.Show("1) Materials Manager reports system unlicensed", "ArtiCAD Licensing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        MessageBox.Show("2) Materials Manager reports system unlicensed", "ArtiCAD Licensing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Could not initialise Materials Manager:{Environment.NewLine}{ex.Message}", "Materials Library.dll Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // A normal GC handle keeps the managed manager reachable while native code holds
                // the pointer. The IntPtr is the handle value, not an object address.
                GCHandle gch = GCHandle.Alloc(_materialsManager);
                IntPtr pMatMgr = GCHandle.ToIntPtr(gch);
                ArtiCADInterop.SetMaterialsManager(pMatMgr);

                _cataloguePricing = new CataloguePricingInteropManager();
                _cataloguePricing.Init(_materialsManager);

                // Receives element names the materials manager does not recognise; the list is not
                // read afterwards here.
                List<string> unknownElementNames = new List<string>();

                _materialsManager.Init(
                    _systemFolderPath,
                    _workingRoomPath,
                    "textures",
                    "User",
                    Path.Combine(_workingRoomPath, "Default.MaterialsSelections"),
                    Path.Combine(_workingRoomPath, "Users.MaterialsSelection"),
                    Path.Combine(_workingRoomPath, "Custom.MaterialsLibrary"),
                    Path.Combine(_workingRoomPath, "Catalogues", "SHD"),
                    false,
                    unknownElementNames);

                _catalogues = new List<string>();

                // Setup commands go in sequence: data init, then default pricing data, then
                // catalogue file specs, then the remaining databases. Their replies are not
                // checked.
                string request = "<Request><Command>InitData</Command></Request>";
                string response2 = _cataloguePricing.ProcessRemoteMessage(request);

                // Paths are inserted as plain text into the XML. For a working room path C:\Room
                // the pricing folder becomes C:\Room\pricing.
                request = $"<Request><Command>SetDefaultPricingData</Command><Data><PricingFolder>{Path.Combine(_workingRoomPath, "pricing")}</PricingFolder><DefaultPricingFactorsFileName>DefaultPricingFactors.PricingFactors</DefaultPricingFactorsFileName></Data></Request>";
                response2 = _cataloguePricing.ProcessRemoteMessage(request);

                // The catalogue folder and its SHD subfolder are both rooted in the working room
                // path, together with fixed alternates and default-parameter file names.
                request = $"<Request><Command>SetCatalogueFileSpecs</Command><Data>" +
                    $"<Folder>{Path.Combine(_workingRoomPath, "Catalogues")}</Folder>" +
                    $"<ShdFolder>{Path.Combine(_workingRoomPath, "Catalogues", "SHD")}</ShdFolder>" +
                    "<ColourLinklternatesFile>Colour Link Alternates.txt</ColourLinklternatesFile>" +
                    "<DltAlternatesFile>DLT Alternates.txt</DltAlternatesFile>" +
                    "<ShdDefaultParametersFileName>Default Parameters.txt</ShdDefaultParametersFileName>" +
                    "</Data></Request>";
                response2 = _cataloguePricing.ProcessRemoteMessage(request);

                request = "<Request><Command>SetupNonJalnetixDatabases</Command></Request>";
                response2 = _cataloguePricing.ProcessRemoteMessage(request);

                // Building becomes possible only from here on, once every setup step above has
                // run.
                BuildButton.Enabled = true;
                OptionsBox.Enabled = true;
                _initialised = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Calls Init first, so the first selection also pays for the whole setup.
        /// </summary>
        private void OnSelectCatalogues(object sender, EventArgs e)
        {
            Init();

            // Passes the titles already chosen. A null result returns without touching the list or
            // the list box.
            CatalogueDataExport dataExport = _cataloguePricing.SelectCatalogues(_catalogues.ToArray(), false, out bool initiateLqsUpdate, owner: null);

            if (dataExport == null)
            {
                return;
            }

            // The export is XML with Catalogue elements, each holding a Title. An entry without a
            // Title would throw here.
            XElement root = XElement.Parse(dataExport.CataloguesXmlData);
            IEnumerable<XElement> locations = root.Elements("Catalogue");
            foreach (XElement location in locations)
            {
                XElement title = location.Element("Title");

                // _catalogues skips a title it already holds, but the list box below gets every
                // returned title, so a repeated selection shows it again.
                if (!_catalogues.Contains(title.Value))
                    _catalogues.Add(title.Value);

                CatalogueList.Items.Add(title.Value);
            }
        }

        /// <summary>
        /// async void handler. The button is disabled for the whole run so a second build cannot
        /// start while the worker is still using _report.
        /// </summary>
        private async void OnBuildClick(object sender, EventArgs e)
        {
            BuildButton.Enabled = false;
            // Progress is built on the UI thread, so its callback runs there and can set the bar
            // directly.
            var progress = new Progress<int>(p =>
            {
                ConversionProgress.Value = p;
            });
            // After the await, execution is back on the UI thread, so the list and bar updates
            // below are allowed.
            await Task.Run(() => ProcessCatalogues(progress));

            // Report results
            StatusList.Items.Clear();

            foreach (string line in _report)
            {
                StatusList.Items.Add(line);
            }
            // The report is also saved in the working room folder, replacing the previous build's
            // file.
            string filename = Path.Combine(_workingRoomPath, "Catalogue Appliance Reader Processing.txt");
            File.WriteAllLines(filename, _report);

            ConversionProgress.Value = 0;
            BuildButton.Enabled = true;
        }

        /// <summary>
        /// Runs on a worker thread and reads the option controls' current values as arguments. The
        /// creator writes its progress and messages into _report.
        /// </summary>
        private void ProcessCatalogues(IProgress<int> progress)
        {
            _report.Clear();
            ApplianceCatalogueCreator creator = _cataloguePricing.CreateApplianceCatalogueCreator();
            if (creator.BuildApplianceCatalogues(
                _workingRoomPath, 
                GraphicsFolder.Text, 
                _catalogues.ToArray(), 
                CopyOver.Checked, 
                DoConversion.Checked, 
                IncludeUnitName.Checked, 
                GenerateGraphics.Checked, 
                GeneratePlan.Checked, 
                GenerateLeftAndRight.Checked, 
                GenerateTapPoints.Checked, 
                LimitRun.Checked,
                Encryption.Checked,
                KeyTextBox.Text,
                textFilter.Text,
                progress, 
                _report))
            {
                // APPL.COD is only updated when BuildApplianceCatalogues returns true.
                UpdateApplCodFile(_catalogues.ToArray(), Encryption.Checked, KeyTextBox.Text);
            }
        }

        /// <summary>
        /// Appends an APPL.COD line for each catalogue not listed yet; existing lines are kept
        /// unchanged and in order.
        /// </summary>
        private void UpdateApplCodFile(string[] catalogues, bool encrypted, string key)
        {
            string codFile = Path.Combine(_workingRoomPath, "APPL.COD");
            // The file must already exist; ReadAllLines throws if it is missing.
            string[] lines = File.ReadAllLines(codFile);
            List<string> entries = new List<string>(lines);

            bool fileModified = false;
            foreach (string catalogue in catalogues)
            {
                bool foundEntry = false;
                foreach(string cod in entries)
                {
                    // The first comma-separated field is the catalogue name, compared
                    // case-insensitively. A line "oven,OVEN.APP" matches catalogue "Oven".
                    string[] parts = cod.Split(',');
                    // Lines appended earlier in this loop are searched too, so a name repeated in
                    // the array is added once.
                    if (parts[0].ToLower() == catalogue.ToLower())
                    {
                        foundEntry = true;
                        break;
                    }
                }

                if (!foundEntry)
                {
                    // With encryption on, the key is a third field. Catalogue "Oven" with key 12
                    // becomes "Oven,Oven.APP,12"; without encryption it becomes "Oven,Oven.APP".
                    if (encrypted)
                        entries.Add($"{catalogue},{catalogue}.APP,{key}");
                    else
                        entries.Add($"{catalogue},{catalogue}.APP");
                    fileModified = true;
                }
            }

            // The file is rewritten only when at least one line was added.
            if (fileModified)
                File.WriteAllLines(codFile, entries);
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Yes encrypts chosen .APP files into a chosen folder. No walks every catalogue under
        /// SHD_DATA. Cancel does nothing. In both modes the key comes from KeyTextBox.
        /// </summary>
        private void OnEncryptFile(object sender, EventArgs e)
        {
            // Collects the encryptor's messages for this run only.
            List<string> report = new List<string> ();

            DialogResult choice = MessageBox.Show($"Do you wish to encrypt one .APP file (Yes) or all of them (No)", "Encrypt", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            switch (choice)
            {
                case DialogResult.Yes:
                    using (OpenFileDialog fileDialog = new OpenFileDialog())
                    {
                        fileDialog.CheckFileExists = true;
                        fileDialog.CheckPathExists = true;
                        fileDialog.Title = "Select files to be encrypted";
                        fileDialog.Multiselect = true;
                        fileDialog.DefaultExt = ".app";
                        fileDialog.Filter = "Appliance catalogues (*.app)|*.app;*.APP||";

                        // Process input if the user clicked OK.
                        if (fileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Now ask for output
                            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
                            {
                                folderDialog.Description = "Select folder to output encrypted files";
                                if (folderDialog.ShowDialog() == DialogResult.OK)
                                {
                                    string outputFolder = folderDialog.SelectedPath;

                                    // The first failed file shows an error and stops the loop, so
                                    // the files after it are not encrypted.
                                    foreach (string inputFile in fileDialog.FileNames)
                                    {
                                        string filename = Path.GetFileName(inputFile);
                                        // The output keeps the input file name but upper-cased;
                                        // for example, oven.app becomes OVEN.APP in the output
                                        // folder.
                                        string destinationPath = Path.Combine(outputFolder, filename.ToUpper());

                                        // Encryption is upper case only
                                        if (!FileEncryptionProcessor.EncryptTextFile(
                                            inputFile,
                                            destinationPath,
                                            KeyTextBox.Text,
                                            report))
                                        {
                                            MessageBox.Show($"Failed to encrypt appliance catalogues", "Catalogue Appliance Reader", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                case DialogResult.No:

                    // Without SHD_DATA the No option ends silently.
                    string shdData = Environment.GetEnvironmentVariable("SHD_DATA");
                    if (shdData != null)
                        shdData = Path.Combine(shdData, "Appliance Catalogues");
                    else
                        break;

                    // Each subfolder of SHD_DATA\Appliance Catalogues is one catalogue, with
                    // English App File and English App File Encrypted subfolders.
                    string[] subFolders = Directory.GetDirectories(shdData);
                    foreach (string subFolder in subFolders)
                    {
                        string filename = Path.GetFileName(subFolder);

                        // A subfolder without English App File throws here, while an empty one is
                        // skipped.
                        string[] existingFiles = Directory.GetFiles(Path.Combine(subFolder, "English App File"));
                        if (existingFiles.Length == 0)
                        {
                            continue;
                        }
                        // Only the first file listed in English App File is encrypted.
                        filename = Path.GetFileName(existingFiles[0]);

                        string filePath = Path.Combine(subFolder, "English App File", filename);
                        // The encrypted copy goes to the sibling folder under the upper-cased
                        // name. That folder is one of those MaterialsProcess creates.
                        string encryptedFilePath = Path.Combine(subFolder, "English App File Encrypted", filename.ToUpper());

                        if (!FileEncryptionProcessor.EncryptTextFile(
                                filePath,
                                encryptedFilePath,
                                KeyTextBox.Text,
                                report))
                        {
                            // As in the Yes path, one failure ends the whole run.
                            MessageBox.Show($"Failed to encrypt appliance catalogues", "Catalogue Appliance Reader", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                    }
                    break;

                case DialogResult.Cancel:
                    break;
            }
        }

        /// <summary>
        /// Picks .materials files and an output folder, then exports per-catalogue materials,
        /// textures and graphics on a worker thread.
        /// </summary>
        private async void OnMaterialsUpdate(object sender, EventArgs e)
        {
            string shdData = Environment.GetEnvironmentVariable("SHD_DATA");
            // When SHD_DATA is set, the folder picker starts in its Appliance Catalogues folder.
            if (shdData != null)
                shdData = Path.Combine(shdData, "Appliance Catalogues");

            List<string> report = new List<string>();
            StatusList.Items.Clear();

            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.CheckFileExists = true;
                fileDialog.Title = "Materials files";
                fileDialog.Multiselect = true;
                fileDialog.DefaultExt = ".Materials";
                fileDialog.Filter = "Appliance materials file (*.materials)|*.materials";

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Now ask for output
                    using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
                    {
                        folderDialog.Description = "Select folder to output appliance files";
                        folderDialog.SelectedPath = shdData;
                        if (folderDialog.ShowDialog() == DialogResult.OK)
                        {
                            string outputFolder = folderDialog.SelectedPath;

                            var progress = new Progress<int>(p =>
                            {
                                ConversionProgress.Value = p;
                            });
                            // The await sits inside both using blocks, so the file dialog is not
                            // yet disposed while the worker reads its FileNames.
                            await Task.Run(() => MaterialsProcess(fileDialog.FileNames, outputFolder, report, progress));
                        }
                    }
                }
            }

            // Runs even when a dialog was cancelled, so the completion line appears after a cancel
            // too.
            foreach (string line in report)
                StatusList.Items.Add(line);

            StatusList.Items.Add("Materials processing complete");

            ConversionProgress.Value = 0;
        }

        /// <summary>
        /// The source selections, library and textures come from the working room's Catalogues\SHD
        /// folder. The graphics input is the GraphicsFolder text under the working room.
        /// </summary>
        private void MaterialsProcess(string[] filenames, string outputFolder, List<string> report, IProgress<int> progress)
        {
            string materialsSelectionFilename = Path.Combine(_workingRoomPath, "Catalogues", "SHD", "SHD.MaterialsSelections");
            string materialsLibraryFilename = Path.Combine(_workingRoomPath, "Catalogues", "SHD", "SHD Materials.MaterialsLibrary");
            string materialsTexturesFolder = Path.Combine(_workingRoomPath, "Catalogues", "SHD", "Textures");
            // Backslashes in the typed folder are turned into the platform separator. On Windows,
            // kitchen\Graphics stays kitchen\Graphics.
            string graphicsFolder = Path.Combine(_workingRoomPath, GraphicsFolder.Text.Replace('\\', Path.DirectorySeparatorChar));

            // Context to material GlobalId, and GlobalId to library entry; both lookups are built
            // once and shared by every input file.
            Dictionary<string, string> materialsSelections = ParseMaterialsSelections(materialsSelectionFilename);
            Dictionary<string, XElement> materialsLibrary = ParseMaterialsLibrary(materialsLibraryFilename, out string libraryGlobalId, out string libraryNiceName);

            // Each .materials file names one catalogue, taken from its name without extension. Its
            // output goes to <output>\<name> and its graphics come from <graphics>\<name>.
            foreach (string filename in filenames)
            {
                // Reset to start
                Dictionary<string, string> outputSelections = new Dictionary<string, string>();
                List<XElement> libraryOutput = new List<XElement>();

                string filenameNoPath = Path.GetFileNameWithoutExtension(filename);

                List<string> libraryTextures = new List<string>();

                string inputGraphicsFolder = Path.Combine(graphicsFolder, filenameNoPath);
                string outputCatalogueFolder = Path.Combine(outputFolder, filenameNoPath);

                Directory.CreateDirectory(outputCatalogueFolder);

                string outputMaterialsFolder = Path.Combine(outputCatalogueFolder, "Materials Files");
                Directory.CreateDirectory(outputMaterialsFolder);

                string outputTexturesFolder = Path.Combine(outputMaterialsFolder, "Textures");
                Directory.CreateDirectory(outputTexturesFolder);

                string outputConvertedFolder = Path.Combine(outputCatalogueFolder, "Processed Graphics");
                // Create twice to deal with encrypted version
                Directory.CreateDirectory(Path.Combine(outputCatalogueFolder, "English App File"));
                Directory.CreateDirectory(Path.Combine(outputCatalogueFolder, "English App File Encrypted"));
                string germanAppFolder = Path.Combine(outputCatalogueFolder, "German App File");
                Directory.CreateDirectory(germanAppFolder);

                Directory.CreateDirectory(outputConvertedFolder);

                // Some inputs
                string[] materialsFiles = File.ReadAllLines(filename);

                // Copy over APP file (German language in most cases, needs translating)
                FileInfo appInfo = new FileInfo(Path.Combine(_workingRoomPath, filenameNoPath + ".APP"));
                // The catalogue's .APP file from the working room must exist. It is copied with a
                // lower-case extension and overwrites an earlier copy.
                appInfo.CopyTo(Path.Combine(germanAppFolder, filenameNoPath + ".app"), true);

                int progressSoFar = 0;
                // Process each entry
                foreach (string materialID in materialsFiles)
                {
                    // A line is skipped when its context is not selected from the base materials
                    // library, when the chosen material is not in the library, or when the context
                    // was already handled for this file.
                    if (!materialsSelections.ContainsKey(materialID))
                    {
                        continue;
                    }

                    string materialGlobalID = materialsSelections[materialID];

                    if (!materialsLibrary.ContainsKey(materialGlobalID))
                    {
                        continue;
                    }
                    if (outputSelections.ContainsKey(materialID))
                    {
                        continue;
                    }

                    outputSelections.Add(materialID, materialGlobalID);

                    XElement librayEntry = materialsLibrary[materialGlobalID];
                    libraryOutput.Add(librayEntry);

                    ExtractTexture(librayEntry, libraryTextures);

                    progressSoFar++;
                    // Progress counts only accepted lines against all lines. With 40 lines, the
                    // 10th accepted reports 25, and skipped lines keep the value below 100.
                    int progressPercent = (int)(progressSoFar * 100.0f / materialsFiles.Length);
                    progress.Report(progressPercent);
                }
                // Output names add .Supplemental to the input name, so oven.materials gives
                // oven.Supplemental.MaterialsSelections and oven.Supplemental.MaterialsLibrary.
                string outputSelectionsFilename = Path.GetFileNameWithoutExtension(filename) + ".Supplemental.MaterialsSelections";
                GenerateMaterialsSelectionsFile(Path.Combine(outputMaterialsFolder, outputSelectionsFilename), outputSelections);

                string outputLibraryFilename = Path.GetFileNameWithoutExtension(filename) + ".Supplemental.MaterialsLibrary";
                GenerateMaterialsLibraryFile(Path.Combine(outputMaterialsFolder, outputLibraryFilename), libraryOutput, libraryGlobalId, libraryNiceName);

                foreach (string textureFilename in libraryTextures)
                {
                    string inputTexture = Path.Combine(materialsTexturesFolder, textureFilename);
                    string outputTexture = Path.Combine(outputTexturesFolder, textureFilename);

                    // Textures missing from the source folder are skipped without a report line.
                    if (!File.Exists(inputTexture))
                        continue;

                    // An existing texture is deleted and reported before the copy. A copy failure
                    // is reported, and the loop moves on to the next texture.
                    if (File.Exists(outputTexture))
                    {
                        report.Add($"Overwriting {outputTexture}");
                        File.Delete(outputTexture);
                    }
                    try
                    {
                        File.Copy(inputTexture, outputTexture);
                    }
                    catch (Exception ex)
                    {
                        report.Add($"Failed to copy texture {textureFilename}: {ex.Message}");
                    }
                }

                // Copies the catalogue's graphics recursively and overwrites existing files. A
                // missing source folder is only reported.
                DirectoryCopy(inputGraphicsFolder, outputConvertedFolder, true, true, report);
            }            
        }

        /// <summary>
        /// Needs both environment variables and an explicit OK before copying. The report replaces
        /// the status list once the worker finishes.
        /// </summary>
        private async void OnRefresh(object sender, EventArgs e)
        {
            string shdData = Environment.GetEnvironmentVariable("SHD_DATA");
            string outputData = Environment.GetEnvironmentVariable("ARTICAD_DEV_DATA_DIR");

            if (shdData == null)
            {
                MessageBox.Show("You do not have SHD_DATA set, shutting down", "Refresh Catalogues", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (outputData == null)
            {
                MessageBox.Show("You do not have ARTICAD_DEV_DATA_DIR set, shutting down", "Refresh Catalogues", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult result = MessageBox.Show("WARNING! This will copy from SHD reference folder to catalogues in ArtiCAD, are you sure you want to do this?", "Refresh Catalogues", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result != DialogResult.OK)
                return;

            var progress = new Progress<int>(p =>
            {
                ConversionProgress.Value = p;
            });

            await Task.Run(() => RefreshProcess(shdData, outputData, progress));

            StatusList.Items.Clear();
            foreach (string line in _report)
                StatusList.Items.Add(line);

            ConversionProgress.Value = 0;
        }

        /// <summary>
        /// Refreshes graphics from the SHD source tree into the dev data catalogues, then
        /// cross-checks them against each catalogue's Artikel list.
        /// </summary>
        private void RefreshProcess(string shdData, string outputData, IProgress<int> progress)
        {
            // A fresh list, so this job also works before Init has run.
            _report = new List<string>();

            // The relative path resolves against the process's current directory. Each line names
            // one catalogue folder.
            string[] catalogues = File.ReadAllLines(Path.Combine("Data", "SourceCatalogues.txt"));
            int progressSoFar = 0;
            foreach (string catalogue in catalogues)
            {
                _report.Add($"Copying catalogue {catalogue}...");

                string sourceFolder = Path.Combine(shdData, "Drawing Group Conversions", "Basis Plus Appliances");
                string twoThousandSourceFolder = Path.Combine(shdData, "Drawing Group Conversions", "Basis Plus", "2000");
                string destFolder = Path.Combine(outputData, "kitchen", "Catalogues", catalogue, "Graphics");
                string artikelPath = Path.Combine(outputData, "kitchen", "Catalogues", catalogue, "17_Artikel.txt");
                // Each catalogue's 17_Artikel.txt must exist, or ReadAllLines throws.
                HashSet<string> artikelList = ScanArtikelFile(artikelPath);
                // Only subfolders already present under the catalogue's Graphics folder are
                // refreshed; new source folders are not added.
                string[] subFolders = Directory.GetDirectories(destFolder);
                foreach (string subFolder in subFolders)
                {
                    string number = Path.GetFileNameWithoutExtension(subFolder);
                    // The folder named 2000 comes from Basis Plus\2000. Every other folder comes
                    // from the same-named folder under Basis Plus Appliances.
                    if (number == "2000")
                    {
                        // Copy over
                        DirectoryCopy(twoThousandSourceFolder, Path.Combine(destFolder, "2000"), true, true, _report);

                        // Then scan
                        CompareDirectory(twoThousandSourceFolder, Path.Combine(destFolder, "2000"), artikelList, _report);
                    }
                    else
                    {
                        // Copy over
                        DirectoryCopy(Path.Combine(sourceFolder, number), Path.Combine(destFolder, number), true, true, _report);

                        // Then scan
                        CompareDirectory(Path.Combine(sourceFolder, number), Path.Combine(destFolder, number), artikelList, _report);
                    }
                }

                progressSoFar++;
                // One step per catalogue. With 4 catalogues, the second reports 50.
                int progressPercent = (int)(progressSoFar * 100.0f / catalogues.Length);
                progress.Report(progressPercent);
            }
        }

        /// <summary>
        /// Builds the set of keys that CompareDirectory checks files against.
        /// </summary>
        private HashSet<string> ScanArtikelFile(string artikelFile)
        {
            HashSet<string> list = new HashSet<string>();

            // Only contains refreshed entries, not model specific data which shouldn't be overwritten
            string[] lines = File.ReadAllLines(artikelFile);
            // Starts at index 1, so the first line is treated as a header and not read.
            for (int l = 1; l < lines.Length; l++)
            {
                // Fields are tab-separated, and the 7th and 8th fields are used. A line with fewer
                // than eight fields throws IndexOutOfRangeException.
                string[] parts = lines[l].Split('\t');
                string artikel = parts[6];
                string graphicsName = parts[7];

                // The key puts the 8th field before the 7th, each trimmed. Fields "A1 " and " G1"
                // give "G1:A1".
                string combined = $"{graphicsName.Trim()}:{artikel.Trim()}";
                if (!list.Contains(combined))
                    list.Add(combined);
            }
            return list;
        }

        /// <summary>
        /// Maps Context to MaterialId for selections from the SHD Base Materials library only.
        /// </summary>
        private Dictionary<string, string> ParseMaterialsSelections(string materialsSelectionFilename)
        {
            Dictionary<string, string> entries = new Dictionary<string, string>();
            XDocument document = XDocument.Load(materialsSelectionFilename);
            IEnumerable<XElement> selections = document.Descendants("Selection");
            foreach (XElement selection in selections)
            {
                // A Selection missing any of these three children throws when its Value is read.
                XElement context = selection.Element("Context");
                XElement libraryId = selection.Element("LibraryId");
                XElement materialId = selection.Element("MaterialId");

                if (libraryId.Value != "SHD Base Materials")
                    continue;

                // A context repeated among matching selections makes Add throw ArgumentException.
                entries.Add(context.Value, materialId.Value);
            }
            return entries;
        }

        /// <summary>
        /// Indexes material library entries by their Material GlobalId and returns the library's
        /// own GlobalId and NiceName for the output files.
        /// </summary>
        private Dictionary<string, XElement> ParseMaterialsLibrary(string materialsLibraryFilename, out string libraryGlobalId, out string libraryNiceName)
        {
            Dictionary<string, XElement> entries = new Dictionary<string, XElement>();
            XDocument document = XDocument.Load(materialsLibraryFilename);
            XElement library = document.Element("MaterialsLibrary");
            // The root must be MaterialsLibrary with GlobalId and NiceName children, or this
            // throws.
            libraryGlobalId = library.Element("GlobalId").Value;
            libraryNiceName = library.Element("NiceName").Value;

            IEnumerable<XElement> libraryEntries = document.Descendants("LibraryEntry");
            foreach (XElement libraryEntry in libraryEntries)
            {
                // Every LibraryEntry needs a Type attribute, and only "material" entries are
                // indexed. A duplicate GlobalId makes Add throw.
                XAttribute entryType = libraryEntry.Attribute("Type");
                if (entryType.Value != "material")
                    continue;

                XElement material = libraryEntry.Element("Material");
                XElement globalIdElement = material.Element("GlobalId");
                entries.Add(globalIdElement.Value, libraryEntry);
            }

            return entries;
        }

        /// <summary>
        /// Writes one Selection per context, all pointing at SHD Base Materials, with empty
        /// finish-variant elements. The file follows the dictionary's order.
        /// </summary>
        private void GenerateMaterialsSelectionsFile(string outputFilename, Dictionary<string, string> selectionsDictionary)
        {
            XElement root = new XElement("Selections");
            foreach (KeyValuePair<string, string> keyValue in selectionsDictionary)
            {
                XElement selection = new XElement("Selection");
                selection.Add(new XElement("NoSelectionMade", "false"));
                selection.Add(new XElement("LibraryId", "SHD Base Materials"));
                selection.Add(new XElement("MaterialId", keyValue.Value));
                selection.Add(new XElement("Context", keyValue.Key));
                selection.Add(new XElement("FinishVariantId"));
                selection.Add(new XElement("FinishVariantName"));
                root.Add(selection);
            }

            XDocument document = new XDocument(root);
            document.Save(outputFilename);
        }

        /// <summary>
        /// Writes a library with the source library's GlobalId and NiceName, so the supplement
        /// carries the same identity.
        /// </summary>
        private void GenerateMaterialsLibraryFile(string outputLibrary, List<XElement> libraryOutput, string libraryGlobalId, string libraryNiceName)
        {
            XElement root = new XElement("MaterialsLibrary",
                new XElement("GlobalId", libraryGlobalId),
                new XElement("NiceName", libraryNiceName));
            foreach (XElement entry in libraryOutput)
            {
                // These entries still belong to the loaded source document, so LINQ to XML adds
                // copies here and leaves the source tree unchanged.
                root.Add(entry);
            }

            XDocument document = new XDocument(root);
            document.Save(outputLibrary);
        }

        /// <summary>
        /// Adds the material's texture name with .jpg appended, once each. TextureFileName "Oak"
        /// adds "Oak.jpg", and a material without that element adds nothing.
        /// </summary>
        private void ExtractTexture(XElement lib, List<string> libraryTextures)
        {
            // A library entry without a Material child throws here.
            XElement material = lib.Element("Material");
            XElement textureFilename = material.Element("TextureFileName");
            if (textureFilename != null)
            {
                string filename = $"{textureFilename.Value}.jpg";
                if (!libraryTextures.Contains(filename))
                    libraryTextures.Add(filename);
            }
        }

        /// <summary>
        /// Runs after DirectoryCopy, so a file reported here is one present in the destination but
        /// not in the source.
        /// </summary>
        private void CompareDirectory(string sourceFolder, string destFolder, HashSet<string> artikelList, List<string> report)
        {
            // Ensure all the things copied over are actually in the Artikel file
            string[] subFiles = Directory.GetFiles(destFolder);
            foreach (string subFile in subFiles)
            {
                string fileNoPath = Path.GetFileName(subFile);

                string sourceFile = Path.Combine(sourceFolder, fileNoPath);
                string[] switchArr = subFile.Split(Path.DirectorySeparatorChar);
                string entryGraphics = Path.GetFileNameWithoutExtension(subFile);
                // The key is the file's parent folder name, then its name without extension.
                // ...\Graphics\123\oven.grd gives "123:oven", matched against ScanArtikelFile's
                // keys.
                string entryArtikel = switchArr[switchArr.Length - 2];
                string combined = $"{entryArtikel.Trim()}:{entryGraphics.Trim()}";

                // Note: Only SOME graphics files are in Artikel for a given catalogue (i.e. they are renamed) so some won't appear here
                if (!artikelList.Contains(combined))
                {
                    continue;
                }

                // Catch files not copied over at the end
                if (!File.Exists(sourceFile))
                    report.Add($"File {subFile} not in {sourceFolder}");
            }
        }

        /// <summary>
        /// Recursive copy that logs every file. A missing source folder is reported and the call
        /// returns without creating the destination.
        /// </summary>
        private void DirectoryCopy(string sourceDir, string destDir, bool copySubDirs, bool overwrite, List<string> report)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDir);

            if (!dir.Exists)
            {
                report.Add($"Source directory does not exist or could not be found: {sourceDir}");
                return;
            }

            DirectoryInfo[] subDirs = dir.GetDirectories();

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string tempPath = Path.Combine(destDir, file.Name);
                report.Add($"Copying {file.Name} to {tempPath}");
                // When overwrite is false, an existing target file makes CopyTo throw IOException.
                file.CopyTo(tempPath, overwrite);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in subDirs)
                {
                    string tempPath = Path.Combine(destDir, subdir.Name);
                    // Recurses with the same flags, so the overwrite choice applies at every
                    // depth.
                    DirectoryCopy(subdir.FullName, tempPath, copySubDirs, overwrite, report);
                }
            }
        }

        private void OnCopyStatus(object sender, EventArgs e)
        {
            StringBuilder status = new StringBuilder();
            // Each status item is read as a string, one per line.
            foreach (string line in StatusList.Items)
            {
                status.AppendLine(line);
            }
            Clipboard.SetText(status.ToString());
        }

        /// <summary>
        /// Shows a hint above the focused text box, chosen by its Tag: "1" for the graphics folder
        /// and "2" for the key. Any other tag shows nothing.
        /// </summary>
        private void OnTextEnter(object sender, EventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox == null)
                return;
            // Offset from the text box's top-left, so the tip appears 50 pixels above it.
            Point popup = new Point(0, -50);
            switch (textbox.Tag.ToString())
            {
                case "1":   // Graphics folder location
                    _tooltip.Show($"Where graphics files will be placed for catalogue (e.g. kitchen/<folder>/appliance_name)", textbox, popup);
                    break;

                case "2":   // Encryption Key
                    _tooltip.Show($"Feature number to use for encryption", textbox, popup);
                    break;
            }

        }

        /// <summary>
        /// Hides the hint that OnTextEnter showed for the same text box.
        /// </summary>
        private void OnTextLeave(object sender, EventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox == null)
                return;

            _tooltip.Hide(textbox);
        }

        private void OnClearStatus(object sender, EventArgs e)
        {
            StatusList.Items.Clear();
        }
        private void OnOpenAndProcess(object sender, EventArgs e)
        {
            // Nothing is initialised when the dialog is cancelled.
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            Init();

            ApplianceCatalogueCreator creator = _cataloguePricing.CreateApplianceCatalogueCreator();
            string inputFilePath = openFileDialog.FileName;
            // The output always goes to output.grd in the temp folder, replacing the previous
            // run's file.
            string outputFilePath = Path.Combine(Path.GetTempPath(), "output.grd");
            // ".." is appended but not resolved. C:\Cat\X\a.grd gives C:\Cat\X\.., which the file
            // system reads as C:\Cat.
            string catalogueFolder = Path.Combine(Path.GetDirectoryName(inputFilePath), "..");

            creator.BuildApplianceFile(inputFilePath, outputFilePath, catalogueFolder, 600, 20, 400);
        }

    }
}
