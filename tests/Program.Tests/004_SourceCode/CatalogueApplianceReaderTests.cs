/*
 * Tests drive the reader's main form and its catalogue classes, each against its own temporary
 * folder, made in the constructor and deleted in Dispose. The form's private fields and handlers
 * are reached by reflection: Field reads a field, Call invokes a method, and Status returns the
 * status lines. Run calls a handler on the test thread while a WinForms timer answers each new
 * dialog with the next queued action. It then pumps messages until the job reports done and fails
 * if any answer went unused. Later tests call ApplianceCatalogueCreator directly and read the
 * built files back, partly through the WelsaRix loader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CatalogueApplianceReader.Forms;
using CatalogueBasedPricing.CatalogueProcessing;
using CatalogueBasedPricing.DataEncryption;
using Xunit;

namespace Program.Tests.CatalogueApplianceReading
{
    /// <summary>
    /// The Catalogue Appliance Reader's jobs on a copy of its sample (the Kitchen room folder and the SHD reference folder).
    /// </summary>
    public class CatalogueApplianceReaderTests : IDisposable
    {
        /// <summary>
        /// Output folder of the test assembly, holding the Kitchen and SHD_DATA samples and
        /// WelsaRix.exe.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Named from a new Guid, and xUnit makes a new instance per test, so each test gets its
        /// own folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "car-" + Guid.NewGuid().ToString("N"));
        readonly string room, shdData;
        readonly MainForm form;

        public CatalogueApplianceReaderTests()
        {
            room = Path.Combine(folder, "kitchen");
            shdData = Path.Combine(folder, "SHD_DATA");
            CopyFolder(Path.Combine(Bin, "Kitchen"), room);
            CopyFolder(Path.Combine(Bin, "SHD_DATA"), shdData);
            form = new MainForm();
            // The working room path is set by reflection before Show, so the form works on the
            // copy and not on the sample in the output folder.
            typeof(MainForm).GetField("_workingRoomPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, room);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            // Deletes the whole temporary folder, including any output a test wrote under it.
            Directory.Delete(folder, true);
        }

        static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // The relative path is cut from the source path, skipping the separator after it;
                // subfolders are recreated under the target.
                var target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        T Field<T>(string name) => (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        object Call(string name, params object[] args) => typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        /// <summary>
        /// Read again on each access, so it reflects lines added since the last read.
        /// </summary>
        string[] Status => Field<ListBox>("StatusList").Items.Cast<string>().ToArray();

        static IEnumerable<Control> AllControls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        /// <summary>
        /// Clicks the first button whose text equals the given text once the '&amp;' mnemonic marks
        /// are removed, e.g. "&amp;OK" matches "OK".
        /// </summary>
        static Action<Form> Press(string buttonText) => f => AllControls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText).PerformClick();

        /// <summary>
        /// Runs a job, answering the dialogs it opens in turn, and pumps messages until it is done.
        /// </summary>
        void Run(Action job, Func<bool> done, params Action<Form>[] dialogs)
        {
            // Answers are used in order, one per dialog; answered stops a dialog that stays open
            // from taking a second answer.
            var answers = new Queue<Action<Form>>(dialogs);
            var answered = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The main form is never answered, and dialogs are taken only while answers
                    // remain.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().ToArray())
                        if (dialog != form && dialog.Visible && answers.Count > 0 && answered.Add(dialog))
                            answers.Dequeue()(dialog);
                };
                timer.Start();
                // The job runs on this thread, so the timer still ticks inside the message loop of
                // any modal dialog the job opens.
                job();
                var watch = Stopwatch.StartNew();
                // After the job returns, pumps messages until done() is true or 60 seconds pass;
                // done is checked again below, so a timeout fails the test.
                while (!done() && watch.Elapsed < TimeSpan.FromSeconds(60))
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            // Every queued answer must have been used.
            Assert.Empty(answers);
            Assert.True(done(), "the job did not finish");
        }

        /// <summary>The catalogue chooser, ticking the given catalogues; the first time after the two licence messages of the materials stand-in.</summary>
        void SelectCatalogues(List<string> offered, bool first, params string[] chosen)
        {
            Action<Form> choose = f =>
            {
                var list = AllControls(f).OfType<CheckedListBox>().Single();
                offered.AddRange(list.Items.Cast<string>());
                // IndexOf gives -1 for a title that is not offered, and SetItemChecked then
                // throws.
                foreach (var title in chosen) list.SetItemChecked(list.Items.IndexOf(title), true);
                Press("OK")(f);
            };
            // done is always true here because the dialogs are answered while the handler call is
            // still running.
            Run(() => Call("OnSelectCatalogues", null, EventArgs.Empty), () => true, first ? new[] { Press("OK"), Press("OK"), choose } : new[] { choose });
        }

        /// <summary>
        /// Reads the room's Appliances.txt through WelsaRix's private static loader, invoked by
        /// reflection.
        /// </summary>
        object LoadApplianceDefinitionsAs005Does()
        {
            var helper = Assembly.LoadFrom(Path.Combine(Bin, "WelsaRix.exe")).GetType("WelsaRix.UserInterface.ControlHelpers.ApplianceUiHelper");
            return helper.GetMethod("LoadApplianceDefinitions", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Path.Combine(room, "Appliances.txt") });
        }

        static string[] Definitions(object allDefinitions, string fileName)
        {
            // GetApplianceDefinitions takes the catalogue name; definitions are compared by their
            // ToString text.
            var definitions = (IEnumerable)allDefinitions.GetType().GetMethod("GetApplianceDefinitions").Invoke(allDefinitions, new object[] { fileName });
            return definitions.Cast<object>().Select(d => d.ToString()).ToArray();
        }

        [Fact]
        public void SelectCatalogues_OffersTheCataloguesOfTheRoomAndListsTheChosenOnes()
        {
            var offered = new List<string>();
            // Both catalogues of the room are offered in this order; only the ticked one enters
            // CatalogueList and enables the build.
            SelectCatalogues(offered, true, "Spuelform");

            Assert.Equal(new[] { "Nordherd", "Spuelform" }, offered);
            Assert.Equal(new[] { "Spuelform" }, Field<ListBox>("CatalogueList").Items.Cast<string>());
            Assert.True(Field<Button>("BuildButton").Enabled);

            offered.Clear();
            // The second call offers only Nordherd and shows no licence messages before the
            // chooser.
            SelectCatalogues(offered, false, "Nordherd");
            Assert.Equal(new[] { "Nordherd" }, offered);
        }

        [Fact]
        public void Build_WritesAppFilesGraphicsReportAndApplCod_And005ReadsThem()
        {
            SelectCatalogues(new List<string>(), true, "Nordherd", "Spuelform");
            var build = Field<Button>("BuildButton");
            // The build counts as finished once the Build button is enabled again.
            Run(() => Call("OnBuildClick", null, EventArgs.Empty), () => build.Enabled);

            // One line per appliance; the G450 refrigerator gives two lines, Left and Right, and
            // APPL.COD gets one "name,file" line per catalogue.
            Assert.Equal(new[] { "NH-B600 Einbaubackofen, 1", "NH-K600 Kochfeld Glaskeramik, 1", "NH-G450 Einbaukühlschrank Left", "NH-G450 Einbaukühlschrank Right",
                "NH-S600 Geschirrspüler vollintegriert, 3", "NH-D900 Dunstabzugshaube" }, File.ReadAllLines(Path.Combine(room, "Nordherd.APP")));
            Assert.Equal(new[] { "Nordherd,Nordherd.APP", "Spuelform,Spuelform.APP" }, File.ReadAllLines(Path.Combine(room, "APPL.COD")));

            var graphics = Path.Combine(room, "New3D", "SHD", "Nordherd");
            // The Left and Right files differ in the steel box position: x 19.9 in the left file
            // and 516.3 in the right.
            var left = File.ReadAllLines(Path.Combine(graphics, "NH-G450_L.grd"));
            var right = File.ReadAllLines(Path.Combine(graphics, "NH-G450_R.grd"));
            Assert.Contains("BOX 0 23.7 0 556 521.3 1770 Appliance White", left);
            Assert.Contains("BOX 19.9 0 900 19.9 23.7 400 Appliance Steel", left);
            Assert.Contains("BOX 516.3 0 900 19.9 23.7 400 Appliance Steel", right);
            Assert.Contains("TAP 278 470 1770", right);
            Assert.True(File.Exists(Path.Combine(graphics, "NH-G450_L.png")));
            // NH-D900 gets no graphics file; this is reported in the status list, which is also
            // written line for line to the processing report.
            Assert.False(File.Exists(Path.Combine(graphics, "NH-D900.grd")));
            Assert.Contains(Status, l => l.StartsWith("No graphics for NH-D900"));
            Assert.Equal(Status, File.ReadAllLines(Path.Combine(room, "Catalogue Appliance Reader Processing.txt")));

            // Read back with the WelsaRix loader: Spuelform's two sinks give four definitions,
            // Left and Right each, all in group G2.
            var definitions = LoadApplianceDefinitionsAs005Does();
            Assert.Equal(new[] { "0 [SF-E100 Einbauspüle 1 Becken Left] [G2]", "1 [SF-E100 Einbauspüle 1 Becken Right] [G2]",
                "2 [SF-E150 Einbauspüle 1 5 Becken Left] [G2]", "3 [SF-E150 Einbauspüle 1 5 Becken Right] [G2]" }, Definitions(definitions, "Spuelform"));
            Assert.Equal(6, Definitions(definitions, "Nordherd").Length);
        }

        [Fact]
        public void Encrypt_All_EncryptsEachEnglishAppFileWithTheFeatureNumber()
        {
            // Points the encryption at the temporary reference copy; cleared afterwards so later
            // tests do not inherit it.
            Environment.SetEnvironmentVariable("SHD_DATA", shdData);
            try
            {
                // The only dialog is answered No; Run fails if it never appears.
                Run(() => Call("OnEncryptFile", null, EventArgs.Empty), () => true, Press("No"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("SHD_DATA", null);
            }

            var catalogue = Path.Combine(shdData, "Appliance Catalogues", "Nordherd");
            var errors = new List<string>();
            // Decrypting NORDHERD.APP with "101" must give back the English file, apart from empty
            // lines, and report no errors.
            Assert.Equal(File.ReadAllLines(Path.Combine(catalogue, "English App File", "Nordherd.APP")),
                FileEncryptionProcessor.ReadAndDecryptTextFileLines(Path.Combine(catalogue, "English App File Encrypted", "NORDHERD.APP"), "101", errors).Where(l => l != ""));
            Assert.Empty(errors);
        }

        [Fact]
        public void Materials_WritesSupplementalMaterialsTexturesAndCopiesTheCatalogue()
        {
            // One app file and one graphics file give the materials step something to copy.
            File.WriteAllText(Path.Combine(room, "Nordherd.APP"), "NH-B600 Einbaubackofen, 1");
            var graphics = Path.Combine(room, "New3D", "SHD", "Nordherd");
            Directory.CreateDirectory(graphics);
            File.WriteAllText(Path.Combine(graphics, "NH-B600.grd"), "BOX 0 0 0 1 1 1");
            var output = Path.Combine(folder, "out");
            var report = new List<string>();

            // Called directly with the materials files, the output folder, a report list and a
            // progress sink.
            Call("MaterialsProcess", new[] { Path.Combine(room, "Nordherd.materials") }, output, report, new Progress<int>());

            var materials = Path.Combine(output, "Nordherd", "Materials Files");
            var selections = File.ReadAllText(Path.Combine(materials, "Nordherd.Supplemental.MaterialsSelections"));
            var library = File.ReadAllText(Path.Combine(materials, "Nordherd.Supplemental.MaterialsLibrary"));
            // The selections and library hold Nordherd's materials but not the sink catalogue's
            // Sink Steel or steel-satin; only the one texture is copied.
            Assert.Contains("<Context>Appliance Glass</Context>", selections);
            Assert.DoesNotContain("Sink Steel", selections);
            Assert.Contains("<GlobalId>white-gloss</GlobalId>", library);
            Assert.DoesNotContain("steel-satin", library);
            Assert.Equal(new[] { "steel_brushed.jpg" }, Directory.GetFiles(Path.Combine(materials, "Textures")).Select(Path.GetFileName));
            // The catalogue itself is copied too: the app file under German App File and the
            // graphics under Processed Graphics.
            Assert.True(File.Exists(Path.Combine(output, "Nordherd", "German App File", "Nordherd.app")));
            Assert.True(File.Exists(Path.Combine(output, "Nordherd", "Processed Graphics", "NH-B600.grd")));
        }

        [Fact]
        public void Materials_OfTwoFilesKeepsEachFilesMaterialsApart()
        {
            File.WriteAllText(Path.Combine(room, "Nordherd.APP"), "NH-B600 Einbaubackofen, 1");
            File.WriteAllText(Path.Combine(room, "Spuelform.APP"), "SP-500 Spuele, 1");
            var output = Path.Combine(folder, "out");

            // Both files go through one call, and Spuelform's output must hold none of Nordherd's
            // materials.
            Call("MaterialsProcess", new[] { Path.Combine(room, "Nordherd.materials"), Path.Combine(room, "Spuelform.materials") }, output, new List<string>(), new Progress<int>());

            var materials = Path.Combine(output, "Spuelform", "Materials Files");
            var selections = File.ReadAllText(Path.Combine(materials, "Spuelform.Supplemental.MaterialsSelections"));
            Assert.Contains("<Context>Sink Steel</Context>", selections);
            Assert.DoesNotContain("Appliance Glass", selections);
            Assert.DoesNotContain("white-gloss", File.ReadAllText(Path.Combine(materials, "Spuelform.Supplemental.MaterialsLibrary")));
        }

        [Fact]
        public void Refresh_CopiesReferenceGraphicsAndReportsTheMissing()
        {
            // The refresh writes into this dev folder, found through ARTICAD_DEV_DATA_DIR; both
            // variables and the current directory are restored in finally.
            var devData = Path.Combine(folder, "dev");
            CopyFolder(room, Path.Combine(devData, "kitchen"));
            var currentDirectory = Environment.CurrentDirectory;
            Environment.SetEnvironmentVariable("SHD_DATA", shdData);
            Environment.SetEnvironmentVariable("ARTICAD_DEV_DATA_DIR", devData);
            try
            {
                Environment.CurrentDirectory = Bin;
                // Done once any status line appears; its one dialog is answered OK.
                Run(() => Call("OnRefresh", null, EventArgs.Empty), () => Status.Length > 0, Press("OK"));
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
                Environment.SetEnvironmentVariable("SHD_DATA", null);
                Environment.SetEnvironmentVariable("ARTICAD_DEV_DATA_DIR", null);
            }

            var nordherd = Path.Combine(devData, "kitchen", "Catalogues", "Nordherd", "Graphics");
            // Reference graphics marked "Stand 2" replace the room's files, and a file missing
            // from the reference is reported with its full path.
            Assert.Contains("Stand 2", File.ReadAllText(Path.Combine(nordherd, "2000", "griff.grd")));
            Assert.Contains("Stand 2", File.ReadAllText(Path.Combine(nordherd, "1001", "B600.grd")));
            Assert.Contains(Status, l => l.StartsWith($"File {Path.Combine(nordherd, "1002", "G450.grd")} not in "));
            Assert.Contains("Copying catalogue Spuelform...", Status);
        }

        [Fact]
        public void ClearAndCopy_ActOnTheStatusList()
        {
            var status = Field<ListBox>("StatusList");
            status.Items.AddRange(new object[] { "first", "second" });

            // Copy puts each status line, each followed by a new line, on the clipboard; Clear
            // then empties the list.
            Call("OnCopyStatus", null, EventArgs.Empty);
            Assert.Equal("first" + Environment.NewLine + "second" + Environment.NewLine, Clipboard.GetText());

            Call("OnClearStatus", null, EventArgs.Empty);
            Assert.Empty(status.Items);
        }

        [Fact]
        public void ApplCod_GetsOnlyTheMissingEntries_WithTheKeyWhenEncrypted()
        {
            var cod = Path.Combine(room, "APPL.COD");
            File.WriteAllLines(cod, new[] { "NORDHERD,NORDHERD.APP" });

            // Only Spuelform is appended, as the upper-case NORDHERD line already matches; with
            // the encrypted flag, "205" is added as a third field.
            Call("UpdateApplCodFile", new[] { "Nordherd", "Spuelform" }, true, "205");

            Assert.Equal(new[] { "NORDHERD,NORDHERD.APP", "Spuelform,Spuelform.APP,205" }, File.ReadAllLines(cod));
        }

        /// <summary>
        /// Maps each catalogue name to its folder in the room copy; Leer's folder exists only when
        /// a test creates it.
        /// </summary>
        ApplianceCatalogueCreator Creator() => new ApplianceCatalogueCreator(new Dictionary<string, string>
        {
            ["Nordherd"] = Path.Combine(room, "Catalogues", "Nordherd"),
            ["Spuelform"] = Path.Combine(room, "Catalogues", "Spuelform"),
            ["Leer"] = Path.Combine(room, "Catalogues", "Leer")
        });

        [Fact]
        public void Options_UnitNameHandsFilterConversionAndEncryption()
        {
            var report = new List<string>();
            // With filter "g4" only the refrigerator is kept and no New3D folder is written; the
            // test writes APPL.COD with "77" as the third field, as UpdateApplCodFile does for
            // encrypted files.
            Assert.True(Creator().BuildApplianceCatalogues(room, "New3D\\SHD", new[] { "Nordherd" }, true, false, false, true, true, false, true, false,
                true, "77", "g4", null, report));
            File.WriteAllLines(Path.Combine(room, "APPL.COD"), new[] { "Nordherd,Nordherd.APP,77" });

            Assert.False(Directory.Exists(Path.Combine(room, "New3D")));
            Assert.Equal(new[] { "0 [Einbaukühlschrank] [No Group]" }, Definitions(LoadApplianceDefinitionsAs005Does(), "Nordherd"));

            report.Clear();
            // With filter "K600" only NH-K600.grd is written, and these options leave out TAP
            // lines.
            Assert.True(Creator().BuildApplianceCatalogues(room, "New3D\\SHD", new[] { "Nordherd" }, true, true, true, true, false, false, false, false,
                false, "", "K600", null, report));
            var graphics = Path.Combine(room, "New3D", "SHD", "Nordherd");
            Assert.Equal(new[] { "NH-K600.grd" }, Directory.GetFiles(graphics).Select(Path.GetFileName));
            Assert.DoesNotContain(File.ReadAllLines(Path.Combine(graphics, "NH-K600.grd")), l => l.StartsWith("TAP"));

            report.Clear();
            File.WriteAllText(Path.Combine(graphics, "NH-K600.grd"), "kept");
            // With the first flag false, an existing graphics file is kept and reported as
            // skipped.
            Creator().BuildApplianceCatalogues(room, "New3D\\SHD", new[] { "Nordherd" }, false, true, true, true, false, false, false, false, false, "", "K600", null, report);
            Assert.Equal("kept", File.ReadAllText(Path.Combine(graphics, "NH-K600.grd")));
            Assert.Contains($"Skipping existing {Path.Combine(graphics, "NH-K600.grd")}", report);
        }

        [Fact]
        public void CatalogueWithoutAppliances_IsReported_AndTheBuildDoesNotCount()
        {
            // Leer's article file holds only its header row, so the catalogue has no appliances.
            Directory.CreateDirectory(Path.Combine(room, "Catalogues", "Leer"));
            File.WriteAllText(Path.Combine(room, "Catalogues", "Leer", "17_Artikel.txt"), "Typ\tBezeichnung\tBreite\tHoehe\tTiefe\tGruppe\tArtikel\tGrafik\tAnschlag\n");
            var report = new List<string>();

            // The build returns false because of the empty catalogue, yet it still writes
            // Spuelform's four lines.
            Assert.False(Creator().BuildApplianceCatalogues(room, "New3D", new[] { "Leer", "Spuelform" }, true, false, true, true, true, true, true, false, false, "", "", null, report));

            Assert.Contains("Catalogue Leer has no appliances, no appliance file written", report);
            Assert.False(File.Exists(Path.Combine(room, "Leer.APP")));
            Assert.Equal(4, File.ReadAllLines(Path.Combine(room, "Spuelform.APP")).Length);
        }
    }
}
