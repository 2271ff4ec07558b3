/*
 * Drives the catalogue editor's main window from xUnit tests through reflection and simulated
 * clicks, and checks smaller editing rules directly on the editor's types. EditorSession.Run
 * creates the form, starts a WinForms timer and enters Application.Run. Each tick answers newly
 * opened modal dialogs from a queue of one-shot answers. Once the form is visible and its unit
 * definitions are loaded, the tick posts the project setup and the test script onto the message
 * loop. A script must register an answer before the click that opens the dialog, because the click
 * blocks until the dialog closes. Script failures are stored and rethrown after the loop ends,
 * together with the text of any dialog no answer expected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests.WelsaRix
{
    /// <summary>
    /// Runs the Catalogue Editor's window with a project reverse-engineered from the sample codes files, and drives it
    /// through its menus, buttons and dialogs.
    /// </summary>
    internal sealed class EditorSession
    {
        /// <summary>
        /// Static and non-public members are included so that private fields, properties and
        /// handlers of the editor's forms can be read, written and invoked.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Loaded by name once per test run and shared by every session and rule test, so static
        /// settings changed in one test remain visible to later tests.
        /// </summary>
        internal static readonly Assembly WelsaRix = Assembly.Load("WelsaRix");
        /// <summary>
        /// Resolved beside the test assembly's own location, so the sample codes files must sit in
        /// Data/005_WelsaRix under the test output folder.
        /// </summary>
        internal static readonly string DataFolder = Path.Combine(Path.GetDirectoryName(typeof(EditorSession).Assembly.Location), "Data", "005_WelsaRix");

        /// <summary>
        /// Created through Activator with nonPublic set to true, so the form's parameterless
        /// constructor need not be public.
        /// </summary>
        internal readonly Form Form;
        /// <summary>
        /// Collects one line per dialog that no registered answer matched; Run adds these lines to
        /// its failure text so an unexpected prompt shows up in the test output.
        /// </summary>
        internal readonly List<string> Messages = new List<string>();
        /// <summary>
        /// One-shot answers keyed by dialog class name. AnswerDialogs uses the first entry whose
        /// key matches and then removes it, so two answers for the same class handle two successive
        /// dialogs in the order they were registered.
        /// </summary>
        private readonly List<KeyValuePair<string, Action<Form>>> _answers = new List<KeyValuePair<string, Action<Form>>>();
        /// <summary>
        /// Dialogs already handled. Because the timer ticks every 100 ms while a dialog stays open,
        /// without this set the same dialog would be answered again on every tick.
        /// </summary>
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        /// <summary>
        /// Holds the first exception raised on the UI thread. It is rethrown only after
        /// Application.Run returns, so the window is still stopped and closed when a script fails.
        /// </summary>
        private Exception _failure;
        /// <summary>
        /// Set once, when the setup and script are posted. It also decides whether an unanswered
        /// SingleListSelectItemForm is accepted automatically.
        /// </summary>
        private bool _started;

        private EditorSession()
        {
            Form = (Form)Activator.CreateInstance(WelsaRix.GetType("WelsaRix.UserInterface.Forms.WelsaRixForm", true), true);
        }

        /// <summary>
        /// Opens the window, makes a project from the sample codes files (File, New, Reverse Engineer from Codes Files), runs the script and closes the window.
        /// </summary>
        internal static EditorSession Run(Action<EditorSession> script)
        {
            // The WinForms timer raises Tick on the UI thread, and it also does so while a modal
            // dialog runs its own message loop. This is what lets AnswerDialogs reach dialogs that
            // a blocked click has opened.
            var session = new EditorSession();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            var ticks = 0;
            timer.Tick += (sender, e) =>
            {
                // Counts ticks so that the start check gives up after 600 ticks at 100 ms, about
                // 60 seconds. Dialog answering continues after that point.
                ticks++;
                session.AnswerDialogs();
                // Dialogs are answered before this check, so prompts that appear while the window
                // is loading, or while the script runs, are still handled.
                if (session._started || ticks > 600) return;
                // The script waits until the form is shown and its base unit definitions array is
                // non-empty. Get throws if the field does not exist, and that would surface from
                // the tick.
                if (((Array)session.Get("_baseUnitDefinitions")).Length == 0 || !session.Form.Visible) return;
                // Set before posting so that later ticks, including those raised by Wait's
                // DoEvents inside the script, do not start the script a second time.
                session._started = true;
                // Posted with BeginInvoke, so the tick handler returns first and the setup and
                // script then run from the window's own message loop.
                session.Form.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        // Both answers are registered before the menu click, because the click
                        // opens the selection dialog and does not return until that dialog is
                        // closed.
                        session.Answer("ReverseEngineerFilesSelectionForm", dialog =>
                        {
                            SetField(dialog, "BaseUnitCodesFileTextBox", "Text", Path.Combine(DataFolder, "Sample.BuCodes"));
                            SetField(dialog, "WallUnitCodesFileTextBox", "Text", Path.Combine(DataFolder, "Sample.WuCodes"));
                            dialog.DialogResult = DialogResult.OK;
                        });
                        // Answers one information box, presumably the one the reverse-engineering
                        // step opens after it runs.
                        session.Answer("InfoBoxForm", dialog => dialog.DialogResult = DialogResult.OK);
                        session.Click("ReverseEngineerFromCodesFilesToolStripMenuItem");
                        // Gives posted grid and panel updates time to finish before the script
                        // inspects the project.
                        session.Wait(300);
                        script(session);
                    }
                    catch (Exception ex)
                    {
                        // Caught instead of thrown so that the cleanup below still stops the
                        // timers and closes the form. Otherwise Application.Run would never
                        // return.
                        session._failure = ex;
                    }
                    // the window's background timers must not post to it once it has gone
                    foreach (var poller in new[] { "_updateContolsScheduler", "_articadBlackBoxLaunchFailurePoller" })
                        ((System.Threading.Timer)session.Get(poller)).Change(Timeout.Infinite, Timeout.Infinite);
                    // Lets any callbacks already posted by those timers run while the form still
                    // exists.
                    session.Wait(200);
                    // The project is marked unchanged, so closing the form after the script's
                    // edits finds nothing unsaved.
                    session.Set("_dataIsDirty", false);
                    // The tick timer is stopped before Close, so no tick can run against a closing
                    // form.
                    timer.Stop();
                    session.Form.Close();
                }));
            };
            timer.Start();
            // Blocks until the form closes. The whole session, including the script, runs on this
            // thread inside this loop.
            Application.Run(session.Form);
            timer.Dispose();
            foreach (var poller in new[] { "_updateContolsScheduler", "_articadBlackBoxLaunchFailurePoller" })
                ((System.Threading.Timer)session.Get(poller)).Dispose();
            if (session._failure != null)
                throw new Exception(session._failure + Environment.NewLine + string.Join(Environment.NewLine, session.Messages), session._failure);
            // Reached when the form closed without the script ever starting, for example if the
            // start condition was not met within the tick limit and the window was closed another
            // way.
            Assert.True(session._started, "the window did not start: " + string.Join(Environment.NewLine, session.Messages));
            return session;
        }

        /// <summary>
        /// The next dialog of this type (by class name) is answered by the action; message boxes not expected are answered No/Cancel and noted.
        /// </summary>
        internal void Answer(string dialogTypeName, Action<Form> action) => _answers.Add(new KeyValuePair<string, Action<Form>>(dialogTypeName, action));

        /// <summary>
        /// Runs on every tick. Each modal, visible form other than the main window is handled
        /// exactly once: by a registered answer, by the startup rule for SingleListSelectItemForm,
        /// or by a default refusal that is logged.
        /// </summary>
        private void AnswerDialogs()
        {
            // Takes a snapshot with ToArray, because setting DialogResult closes dialogs and so
            // changes Application.OpenForms while the loop runs.
            foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Modal && f.Visible && !_answered.Contains(f)).ToArray())
            {
                var typeName = dialog.GetType().Name;
                // When nothing matches, FirstOrDefault yields a default pair whose Value is null,
                // and the check below relies on that.
                var answer = _answers.FirstOrDefault(a => a.Key == typeName);
                // The dialog is recorded before its answer runs, so ticks raised while the posted
                // answer is still working skip it.
                _answered.Add(dialog);
                if (answer.Value != null)
                {
                    // Removed so that this answer is spent; a second dialog of the same class
                    // needs its own registration.
                    _answers.Remove(answer);
                    // answered from the message loop, not from this timer, so that the answer may open dialogs of its own
                    dialog.BeginInvoke((Action)(() =>
                    {
                        // A failing answer keeps only the first failure and cancels the dialog, so
                        // the blocked click returns and the script can finish.
                        try { answer.Value(dialog); }
                        catch (Exception ex) { _failure = _failure ?? ex; dialog.DialogResult = DialogResult.Cancel; }
                    }));
                }
                else if (typeName == "SingleListSelectItemForm" && !_started)
                    dialog.DialogResult = DialogResult.OK; // the room system: the stand-in's Kitchen is preselected
                else
                {
                    // msgbox_text is read when the dialog class has such a field; otherwise an
                    // empty string is logged.
                    var text = dialog.GetType().GetField("msgbox_text", Members)?.GetValue(dialog) ?? "";
                    Messages.Add($"[{typeName}] {dialog.Text}: {text}");
                    // Message boxes get No and other dialogs get Cancel. A script that needs Yes
                    // must register it, as the filter test does before removing its rows.
                    dialog.DialogResult = typeName == "MessageBoxForm" ? DialogResult.No : DialogResult.Cancel;
                }
            }
        }

        /// <summary>Lets the window work (timers, posted updates) for a while.</summary>
        internal void Wait(int milliseconds)
        {
            // Pumps messages instead of sleeping outright, so timers, posted updates and dialog
            // answering all keep running during the wait. The 20 ms sleep keeps the loop from
            // spinning.
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal object Get(string name) => Get(Form, name);
        /// <summary>
        /// Unlike Get, this looks only at fields declared on the form's own runtime type and does
        /// not search base classes.
        /// </summary>
        internal void Set(string name, object value) => Form.GetType().GetField(name, Members).SetValue(Form, value);
        internal T Control<T>(string name) => (T)Get(name);

        /// <summary>
        /// Walks from the runtime type up through its base types, checking the field before the
        /// property at each level. This is needed because reflection does not return private fields
        /// declared on a base class.
        /// </summary>
        internal static object Get(object target, string name)
        {
            var type = target.GetType();
            while (type != null)
            {
                var field = type.GetField(name, Members);
                if (field != null) return field.GetValue(target);
                var property = type.GetProperty(name, Members);
                if (property != null) return property.GetValue(target);
                type = type.BaseType;
            }
            // The exception names the target's runtime type and the member that was asked for.
            throw new MissingMemberException(target.GetType().Name, name);
        }

        /// <summary>
        /// The control is found with Get, including base classes and private fields. The property
        /// on it, however, is looked up with default flags, so only public properties can be set
        /// this way.
        /// </summary>
        internal static void SetField(object target, string control, string property, object value)
        {
            var item = Get(target, control);
            item.GetType().GetProperty(property).SetValue(item, value);
        }

        /// <summary>Clicks a menu item or button of the window.</summary>
        internal void Click(string name)
        {
            // Menu and toolbar items are clicked through ToolStripItem. Anything else is cast to
            // Button, so other control types throw InvalidCastException.
            var item = Get(name);
            if (item is ToolStripItem menuItem) menuItem.PerformClick();
            else ((Button)item).PerformClick();
            // The wait lets posted follow-up work finish, and lets the dialogs the click opened be
            // answered and closed.
            Wait(200);
        }

        /// <summary>
        /// GetAllRecords is called again on every access, so Records reflects additions, removals
        /// and reordering made since the last read.
        /// </summary>
        internal object[] Records => ((Array)Get("_codesDatabase").GetType().GetMethod("GetAllRecords").Invoke(Get("_codesDatabase"), null)).Cast<object>().ToArray();

        /// <summary>
        /// Single throws both when no record has the code and when two records share it, so it also
        /// checks that codes are unique.
        /// </summary>
        internal object Record(string code) => Records.Single(r => (string)Get(r, "Code") == code);

        /// <summary>
        /// Returns null when the member's value is null, and otherwise its ToString text; for
        /// example, an enum value gives its name.
        /// </summary>
        internal static string Field(object record, string name) => Get(record, name)?.ToString();

        /// <summary>Clicks a button of a dialog, found by its field name or its text.</summary>
        internal static void ClickButton(Form dialog, string nameOrText) => ClickButton(dialog, dialog, nameOrText);

        /// <summary>
        /// The button is looked up three ways in turn: a field with that name on the control, then
        /// a child control with that Name, then any nested button whose text matches exactly. First
        /// throws if none of them finds a button. The dialog argument is used only when no control
        /// is given.
        /// </summary>
        internal static void ClickButton(Form dialog, Control dialogOrControl, string nameOrText)
        {
            dialogOrControl = dialogOrControl ?? dialog;
            var button = dialogOrControl.GetType().GetField(nameOrText, Members)?.GetValue(dialogOrControl) as Button
                         ?? dialogOrControl.Controls.Find(nameOrText, true).OfType<Button>().FirstOrDefault()
                         ?? AllControls(dialogOrControl).OfType<Button>().First(b => b.Text == nameOrText);
            button.PerformClick();
        }

        /// <summary>
        /// Recursive, depth-first, and listing each control before its children, so every nested
        /// control of any depth appears once.
        /// </summary>
        internal static IEnumerable<Control> AllControls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>Answers an open or save file dialog with this file, as if typed and confirmed.</summary>
        internal static void AnswerFileDialog(Form dialog, string filePath)
        {
            // The dialog form's owner field holds the file dialog object. Its file name box is
            // filled in, and the open/save handler declared on the owner's base type is invoked
            // directly, in place of pressing the button.
            var fileDialog = Get(dialog, "owner");
            ((ComboBox)Get(fileDialog, "fileNameComboBox")).Text = filePath;
            fileDialog.GetType().BaseType.GetMethod("OnClickOpenSaveButton", Members).Invoke(fileDialog, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// The grid lives inside the window's grid control, so it is reached with two reflective
        /// lookups.
        /// </summary>
        internal DataGridView Grid => (DataGridView)Get(Get("_gridControl"), "TelmerixDataGridView");

        /// <summary>Selects the grid rows of these codes, as a user does, and waits for the edit panel to follow.</summary>
        internal void Select(params string[] codes)
        {
            // Clearing first means the selection becomes exactly the listed codes. Each row's Tag
            // must be a record with a Code member.
            Grid.ClearSelection();
            foreach (DataGridViewRow row in Grid.Rows)
                if (codes.Contains((string)Get(row.Tag, "Code"))) row.Selected = true;
            // Half a second for the edit panel and definitions text to follow the new selection.
            Wait(500);
        }
    }

    public class EditingJobsTests
    {
        /// <summary>
        /// Short helpers: Code reads a record's code, and Def reads one field of the record with a
        /// given code, fresh from the database.
        /// </summary>
        private static string Code(object record) => EditorSession.Field(record, "Code");
        private static string Def(EditorSession s, string code, string field) => EditorSession.Field(s.Record(code), field);

        [Fact]
        public void SelectedRowsFillTheEditPanelAndUpdateSelectedWritesThem()
        {
            EditorSession.Run(s =>
            {
                // With one row selected, the panel shows that record's own values and previews it.
                s.Select("B500");
                Assert.Equal("500", s.Control<ComboBox>("WidthComboBox").Text);
                Assert.Equal(new[] { "Yes", "Yes" }, new[] { "PlinthComboBox", "WorktopComboBox" }.Select(c => s.Control<ComboBox>(c).Text));
                Assert.StartsWith("B500,1000,title=\"Base Unit 500 One Door\"", s.Control<TextBox>("SelectedItemsDefinitionsTextBox").Text);
                Assert.Same(s.Record("B500"), s.Get("_lastPreviewedRecord"));
                s.Control<ComboBox>("DepthComboBox").Text = "570";
                // Previewing changes only the previewed copy: the preview shows 570 while the
                // stored record keeps 560.
                s.Click("PreviewProposedChangeButton");
                Assert.Equal("570", EditorSession.Field(s.Get("_lastPreviewedRecord"), "DepthDefinition"));
                Assert.Equal("560", Def(s, "B500", "DepthDefinition"));

                s.Select("B500", "B600");
                // The two rows have different widths, 500 and 600, so the width box shows the
                // mixed value marker rather than either width.
                Assert.Equal("[No Change]", s.Control<ComboBox>("WidthComboBox").Text);
                Assert.StartsWith("1000 ", s.Control<ComboBox>("TtypeComboBox").Text);
                // The update button stays disabled until some control differs from the selection's
                // current values. Typing a depth enables it.
                Assert.False(s.Control<Button>("UpdateSelectedButton").Enabled);
                s.Control<ComboBox>("DepthComboBox").Text = "580";
                Assert.Contains("=> B500,1000,title=\"Base Unit 500 One Door\", wid=500, dep=580", s.Control<TextBox>("SelectedItemsDefinitionsTextBox").Text);
                s.Click("UpdateSelectedButton");
                // Only the changed depth is written to both rows. Each row keeps its own width,
                // and B600 keeps its single D1 door arrangement.
                Assert.Equal(new[] { "580", "580" }, new[] { Def(s, "B500", "DepthDefinition"), Def(s, "B600", "DepthDefinition") });
                Assert.Equal(new[] { "500", "600" }, new[] { Def(s, "B500", "WidthDefinition"), Def(s, "B600", "WidthDefinition") });
                Assert.Equal("D1", ((System.Collections.IList)EditorSession.Get(s.Record("B600"), "DoorArrangementPropertyDefinitions")).Cast<object>().Select(d => EditorSession.Field(d, "DoorArrangementId")).Single());
                // After a stored edit the window title ends with the edited marker.
                Assert.EndsWith("[Edited]", s.Form.Text);
            });
        }

        [Fact]
        public void UndoAndRedoTheLastEdit()
        {
            EditorSession.Run(s =>
            {
                s.Select("W500");
                s.Control<ComboBox>("TitleComboBox").Text = "Wall Unit Renamed";
                s.Click("UpdateSelectedButton");
                Assert.Equal("Wall Unit Renamed", Def(s, "W500", "Title"));
                // Undo puts back the previous title. Redo is enabled afterwards and reapplies the
                // renamed title.
                s.Click("MenuUndo");
                Assert.Equal("Wall Unit 500 One Door", Def(s, "W500", "Title"));
                s.Wait(500); // the undone row is selected again and the edit panel reloaded
                Assert.Equal("Wall Unit 500 One Door", s.Control<ComboBox>("TitleComboBox").Text);
                Assert.True(s.Control<ToolStripMenuItem>("MenuRedo").Enabled);
                s.Click("MenuRedo");
                Assert.Equal("Wall Unit Renamed", Def(s, "W500", "Title"));
            });
        }

        [Fact]
        public void CopyPasteAndSelectAll()
        {
            EditorSession.Run(s =>
            {
                s.Select("W500");
                // The copy and paste menu texts include the code of the copied unit.
                Assert.Equal("&Copy Selected Unit: W500", s.Control<ToolStripMenuItem>("MenuCopySelectedUnits").Text);
                s.Click("MenuCopySelectedUnits");
                Assert.Equal("&Paste Unit Settings: W500", s.Control<ToolStripMenuItem>("MenuPasteSettings").Text);
                s.Select("W1000");
                s.Click("MenuPasteSettings");
                // the settings, not the code, title and sizes
                Assert.Equal(new[] { "W1000", "2000", "1000", "Wall Unit 1000 Two Doors" }, new[] { "Code", "Ttype", "WidthDefinition", "Title" }.Select(f => Def(s, "W1000", f)));
                s.Click("MenuSelectAllUnits");
                s.Wait(300);
                // Select all selects every record in the project, so the selection count equals
                // the record count.
                Assert.Equal(s.Records.Length, ((Array)s.Get("CurrentlySelectedRecords")).Length);
            });
        }

        [Fact]
        public void AutoFillGivesBlankSilosAndTtypesTheirBestMatch()
        {
            EditorSession.Run(s =>
            {
                // XB450 starts with a blank Ttype. W500's silo is set to undefined, so auto fill
                // has a blank silo to fill.
                Assert.Equal("", Def(s, "XB450", "Ttype"));
                s.Select("W500");
                s.Control<ComboBox>("SiloComboBox").SelectedItem = s.Get("UndefinedSiloOptionType");
                s.Click("UpdateSelectedButton");
                Assert.Equal("Undefined", Def(s, "W500", "Silo"));
                // Key words decide the silo: titles containing base go to base units and titles
                // containing wall go to wall units.
                s.Answer("ConfigureAutoFillDataForm", dialog =>
                {
                    ((TextBox)EditorSession.Get(dialog, "BaseUnitKeyWordsTextBox")).Text = "base";
                    ((TextBox)EditorSession.Get(dialog, "WallUnitKeyWordsTextBox")).Text = "wall";
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("MenuConfigureAutofillData");

                s.Click("MenuAutoFillAllBlankSilosAndTtypes");
                // Auto fill gives XB450 Ttype 1001 and W500 the WallUnits silo, and leaves fields
                // that were already set, such as B500's width, alone.
                Assert.Equal("1001", Def(s, "XB450", "Ttype"));
                Assert.Equal("WallUnits", Def(s, "W500", "Silo"));
                Assert.Equal("500", Def(s, "B500", "WidthDefinition"));
            });
        }

        [Fact]
        public void ConfigureAutoFillExportsAndImportsItsSettingsAndAnalysesTheDefinitions()
        {
            // The settings file goes in the temp folder and is deleted first, so the save below
            // has to create it.
            var file = Path.Combine(Path.GetTempPath(), "WelsaRixTest.TELMERIXAutoFill");
            File.Delete(file);
            EditorSession.Run(s =>
            {
                Form analysis = null;
                s.Answer("ConfigureAutoFillDataForm", dialog =>
                {
                    var keyWords = (TextBox)EditorSession.Get(dialog, "TtypeKeyWordsTextBox");
                    keyWords.Text = "door" + Environment.NewLine + "drawer";
                    // The file dialog answer is registered inside the configuration dialog's own
                    // answer. This works because answers run from the message loop and may
                    // therefore open further dialogs.
                    s.Answer("DialogForm", fileDialog => EditorSession.AnswerFileDialog(fileDialog, file));
                    EditorSession.ClickButton(dialog, "SaveSettingsButton");
                    // The saved settings hold each key word line as its own Text element, in
                    // order.
                    Assert.Contains("<TtypeKeyWords><Text>door</Text><Text>drawer</Text></TtypeKeyWords>", File.ReadAllText(file));
                    keyWords.Text = "";
                    s.Answer("DialogForm", fileDialog => EditorSession.AnswerFileDialog(fileDialog, file));
                    // Loading restores the two lines that the text box was cleared of just before.
                    EditorSession.ClickButton(dialog, "LoadSettingsButton");
                    Assert.Equal("door" + Environment.NewLine + "drawer", keyWords.Text);
                    EditorSession.ClickButton(dialog, "AnalyseDefinitionsButton");
                    // The analysis form is still open after the click returns, so it is found in
                    // OpenForms rather than answered as a modal dialog.
                    analysis = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "DefinitionsAnalysisForm");
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("MenuConfigureAutofillData");
                Assert.NotNull(analysis);
                Assert.Contains(EditorSession.AllControls(analysis).OfType<DataGridView>(), grid => grid.Rows.Count > 0);
                // Accepting the dialog stores its key words, one array entry per line of the text
                // box.
                Assert.Equal(new[] { "door", "drawer" }, EditorSession.Get(s.Get("_autoFillConfigurationData"), "TtypeKeyWords"));
            });
        }

        [Fact]
        public void GenericPropertyOverrideIsSetThenAbsorbed()
        {
            EditorSession.Run(s =>
            {
                s.Select("B500");
                s.Answer("GenericPropertyOveridesConfigForm", dialog =>
                {
                    ((ComboBox)EditorSession.Get(dialog, "CustomPropertyFilterComboBox")).SelectedIndex = 2;
                    ((ComboBox)EditorSession.Get(dialog, "PropertyComboBox")).SelectedItem = "door";
                    // Row 0's override box holds the override text for the first door property.
                    dialog.Controls.Find("OverrideComboBox0", true).Cast<ComboBox>().Single().Text = "door +Door D2";
                    dialog.DialogResult = DialogResult.OK;
                });
                ((Button)EditorSession.Get(s.Get("GenericPropertyOverridesControl"), "Button")).PerformClick();
                s.Wait(200);
                s.Click("UpdateSelectedButton");
                var overrides = EditorSession.Get(s.Record("B500"), "GenericPropertyOverrides");
                // The override is stored on the record for property door, index 0.
                Assert.Equal("door +Door D2", overrides.GetType().GetMethod("GetPropertyIndexOverride").Invoke(overrides, new object[] { "door", 0 }));

                s.Answer("InfoQuestionBoxForm", dialog => dialog.DialogResult = DialogResult.OK);
                // Absorbing is confirmed through the question box answered above. It moves the
                // override into the definition itself, leaving no overridden indexes while the
                // definitions text keeps the door setting.
                s.Click("MenuAbsorbGenericProperties");
                overrides = EditorSession.Get(s.Record("B500"), "GenericPropertyOverrides");
                Assert.Empty((int[])overrides.GetType().GetMethod("GetPropertyIndexes").Invoke(overrides, new object[] { "door" }));
                Assert.Contains("door +Door D2", s.Control<TextBox>("SelectedItemsDefinitionsTextBox").Text);
            });
        }

        [Fact]
        public void DuplicateLeftAndRightAndRestoreOriginal()
        {
            EditorSession.Run(s =>
            {
                s.Select("B500");
                // The duplicate's new code comes from the text input dialog, and the copy keeps
                // B500's width.
                s.Answer("SingleLineTextInputForm", dialog =>
                {
                    ((TextBox)EditorSession.Get(dialog, "_inputTextBox")).Text = "B500X";
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("DuplicateButton");
                Assert.Equal("500", Def(s, "B500X", "WidthDefinition"));

                // B1000 as the project's first unit (reverse engineering puts the units in no set order)
                var units = (System.Collections.IList)EditorSession.Get(s.Get("_codesDatabase"), "_records");
                var b1000 = s.Record("B1000");
                units.Remove(b1000);
                units.Insert(0, b1000);
                s.Select("B1000");
                s.Answer("UnitLeftRightDuplicatorForm", dialog =>
                {
                    ((TextBox)EditorSession.Get(dialog, "_leftCodeSuffix")).Text = "L";
                    ((TextBox)EditorSession.Get(dialog, "_rightCodeSuffix")).Text = "R";
                    dialog.DialogResult = DialogResult.OK;
                });
                // Making left and right versions replaces B1000 by B1000L and B1000R, whose door
                // settings carry L and R hinging respectively.
                s.Click("MakeLeftAndRightButton");
                Assert.DoesNotContain(s.Records, r => Code(r) == "B1000");
                s.Select("B1000L");
                Assert.Contains("door +Doors L D2", s.Control<TextBox>("SelectedItemsDefinitionsTextBox").Text);
                s.Select("B1000R");
                Assert.Contains("door +Doors R D2", s.Control<TextBox>("SelectedItemsDefinitionsTextBox").Text);
                // One undo removes both new versions and puts the original back, so only B1000
                // starts with that code afterwards.
                s.Click("MenuUndo"); // the original comes back, the two versions go
                Assert.Equal(new[] { "B1000" }, s.Records.Select(Code).Where(c => c.StartsWith("B1000")));

                s.Select("B600");
                s.Control<ComboBox>("WidthComboBox").Text = "650";
                s.Click("UpdateSelectedButton");
                Assert.Equal("650", Def(s, "B600", "WidthDefinition"));
                // Restore original takes B600 back to the width it had when the project was made,
                // undoing the stored 650.
                s.Click("RestoreOriginalButton");
                Assert.Equal("600", Def(s, "B600", "WidthDefinition"));
            });
        }

        [Fact]
        public void SearchTtypeAndCategoriesAndChooseAPriceRecord()
        {
            EditorSession.Run(s =>
            {
                s.Select("B500");
                s.Answer("ListSearchForm", dialog =>
                {
                    // The search dialog's result is set directly to the base unit definition whose
                    // Ttype is 1001, as if the user had picked it.
                    var items = (Array)s.Get("_baseUnitDefinitions");
                    dialog.GetType().GetProperty("SelectedItem").SetValue(dialog, items.Cast<object>().Single(d => EditorSession.Field(d, "Ttype") == "1001"));
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("TtypeSearchButton");
                Assert.StartsWith("1001 ", s.Control<ComboBox>("TtypeComboBox").Text);

                s.Answer("CategoriesSelectionForm", dialog =>
                {
                    ((TextBox)EditorSession.Get(dialog, "_newCategoryTextBox")).Text = "Doors";
                    // Each category is typed and then added with the button whose text is Add, so
                    // both categories end up in the list in that order.
                    EditorSession.ClickButton(dialog, "Add");
                    ((TextBox)EditorSession.Get(dialog, "_newCategoryTextBox")).Text = "Cupboards";
                    EditorSession.ClickButton(dialog, "Add");
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("CategorySearchAddButton");
                s.Click("UpdateSelectedButton");
                Assert.Equal("1001", Def(s, "B500", "Ttype"));
                // Categories are stored as comma-joined text in the order they were added.
                Assert.Equal("Doors,Cupboards", Def(s, "B500", "CategoriesText"));

                s.Answer("ItemCategoriesSorterForm", dialog =>
                {
                    var list = (ListBox)EditorSession.Get(dialog, "_baseUnitListBox");
                    list.SelectedItem = "Doors";
                    // Moving Doors down below Cupboards becomes the base unit silo's category sort
                    // order.
                    EditorSession.ClickButton(dialog, "Move Down");
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("CategorySortButton");
                var database = s.Get("_codesDatabase");
                Assert.Equal(new[] { "Cupboards", "Doors" }, database.GetType().GetMethod("GetCategories").Invoke(database, new object[] { Enum.Parse(EditorSession.WelsaRix.GetType("WelsaRix.Units.UnitSilo+SiloType"), "BaseUnits") }));

                s.Answer("SelectItemsFromListForm", dialog =>
                {
                    var list = (CheckedListBox)EditorSession.Get(dialog, "_checkedListBox");
                    // Every listed unpriced unit is checked, so a pricing record is created for
                    // each, including B500.
                    for (var i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, true);
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("MenuCreatePricingRecordsForUnpricedUnits");
                s.Select("B600");
                object chosen = null;
                s.Answer("ListSearchForm", dialog =>
                {
                    var records = ((System.Collections.IEnumerable)EditorSession.Get(EditorSession.Get(database, "PricingDataSource"), "AllRecords")).Cast<object>().ToArray();
                    // The first pricing record whose text mentions B500 is chosen for B600, and
                    // B600 must then hold that same object.
                    chosen = records.First(r => r.ToString().Contains("B500"));
                    dialog.GetType().GetProperty("SelectedItem").SetValue(dialog, chosen);
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("PriceButton");
                Assert.NotNull(chosen);
                Assert.Same(chosen, EditorSession.Get(s.Record("B600"), "PriceRecord"));
            });
        }

        [Fact]
        public void DoorArrangementsAreSearchedAndSelectedThroughArtiCad()
        {
            EditorSession.Run(s =>
            {
                s.Select("W500");
                s.Answer("DoorArrangmentListSearchForm", dialog =>
                {
                    ((RadioButton)EditorSession.Get(dialog, "AnywhereRadioButton")).Checked = true;
                    ((TextBox)EditorSession.Get(dialog, "SearchForTextBox")).Text = "pair";
                    var hits = (ListBox)EditorSession.Get(dialog, "SearchHitsListBox");
                    Assert.Single(hits.Items);
                    hits.SelectedIndex = 0;
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("DoorArrangementSearchButton");
                s.Click("UpdateSelectedButton");
                Assert.True(s.Control<TextBox>("SelectedItemsDefinitionsTextBox").Text.Contains("door +Door D2"), s.Control<TextBox>("SelectedItemsDefinitionsTextBox").Text);
                // ArtiCAD's own chooser (the stand-in chooses nothing): the arrangement stays as it is
                Assert.True(s.Control<Button>("SelectDoorArrangmentButton").Enabled);
                s.Click("SelectDoorArrangmentButton");
                Assert.StartsWith("D2 ", s.Control<ComboBox>("DoorArrangementsComboBox").Text);
            });
        }

        [Fact]
        public void AppliancesAreConfiguredAndSelected()
        {
            EditorSession.Run(s =>
            {
                // SK1000 starts with the single bowl inset sink in appliance group 2.
                s.Select("SK1000");
                var appliances = s.Control<ComboBox>("AppliancesComboBox");
                Assert.Contains("Inset Sink Single Bowl", appliances.Text);
                Assert.Equal("2", s.Control<ComboBox>("ApplianceGroupsComboBox").Text);
                // A different sink is chosen. Configuring it and updating must write the appliance
                // text with group G2 kept.
                appliances.SelectedItem = appliances.Items.Cast<object>().Single(a => a.ToString().Contains("One And Half"));
                s.Answer("AppliancePropertyConfigurationForm", dialog =>
                {
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("AppliancesConfigureButton");
                s.Click("UpdateSelectedButton");
                var text = s.Control<TextBox>("SelectedItemsDefinitionsTextBox").Text;
                Assert.True(text.Contains("appl +Sink 3 G2"), text + " groups: " + s.Control<ComboBox>("ApplianceGroupsComboBox").Text);
            });
        }

        [Fact]
        public void GridColumnsFiltersLayoutFontAndPreviewWindow()
        {
            // The settings object is static and shared by every test, so each setting changed
            // below is either toggled back or replaced with a value computed from the current one.
            var settings = EditorSession.WelsaRix.GetType("WelsaRix.Properties.Settings").GetProperty("Default").GetValue(null);
            EditorSession.Run(s =>
            {
                s.Answer("GridColumnChooserForm", dialog =>
                {
                    var chooser = (Control)EditorSession.Get(dialog, "MultipleOptionChooserControl");
                    var list = (ListBox)EditorSession.Get(chooser, "_selectedListBox");
                    list.SelectedItem = list.Items.Cast<object>().Single(c => c.ToString() == "Comments");
                    // No form is given, so the remove button is looked up on the chooser control
                    // itself.
                    EditorSession.ClickButton(null, chooser, "< Remove");
                    dialog.DialogResult = DialogResult.OK; // and not kept in the profile (the question is answered No)
                });
                s.Click("MenuSelectGridColumns");
                Assert.DoesNotContain(s.Grid.Columns.Cast<DataGridViewColumn>(), c => c.Visible && c.HeaderText == "Comments");
                // Accepting the chooser unchanged brings back the profile's column list, Comments
                // included.
                s.Answer("GridColumnChooserForm", dialog => dialog.DialogResult = DialogResult.OK); // the profile's columns again
                s.Click("MenuSelectGridColumns");
                Assert.Contains(s.Grid.Columns.Cast<DataGridViewColumn>(), c => c.Visible && c.HeaderText == "Comments");

                // The other mode is chosen so the change can be seen whatever the stored mode is.
                // For example, DisplayedCells gives AllCells, and any other mode gives
                // DisplayedCells.
                var mode = (DataGridViewAutoSizeColumnMode)EditorSession.Get(settings, "GridColumnAutoSizeMode") == DataGridViewAutoSizeColumnMode.DisplayedCells
                    ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.DisplayedCells;
                s.Answer("SingleListSelectItemForm", dialog =>
                {
                    ((ListBox)EditorSession.Get(dialog, "_listBox")).SelectedItem = mode;
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("MenuSelectGridColumnAutoSizeMode");
                Assert.Equal(mode, EditorSession.Get(settings, "GridColumnAutoSizeMode"));
                Assert.Contains(s.Grid.Columns.Cast<DataGridViewColumn>(), c => c.Visible && c.AutoSizeMode == mode);

                var horizontal = (bool)EditorSession.Get(settings, "UseHorizontalConfiguration");
                s.Click("MenuFlipOrientation");
                Assert.Equal(!horizontal, EditorSession.Get(settings, "UseHorizontalConfiguration"));
                // When the stored setting was horizontal, the split container becomes vertical,
                // and the other way round.
                Assert.Equal(horizontal ? Orientation.Vertical : Orientation.Horizontal, s.Control<SplitContainer>("TopFromBottomSplitContainer").Orientation);
                // Flipped back and then reset, so the layout is as before for later tests.
                s.Click("MenuFlipOrientation");
                s.Click("MenuResetLayout");

                // The size is toggled: 10 gives 9, and anything else gives 10. Either way the
                // window's font must end up at the new size.
                var size = ((System.Drawing.Font)EditorSession.Get(settings, "DefaultFont")).Size == 10f ? 9f : 10f;
                s.Answer("DialogForm", dialog =>
                {
                    var fontDialog = (FontDialog)EditorSession.Get(dialog, "owner");
                    fontDialog.Font = new System.Drawing.Font(fontDialog.Font.FontFamily, size);
                    dialog.DialogResult = DialogResult.OK;
                });
                s.Click("MenuDefaultFont");
                Assert.Equal(size, s.Form.Font.Size);

                // Detaching moves the previews control into a separate visible form. A second
                // click puts it back on the main window.
                s.Click("MenuDetachPreviewWindow");
                var external = (Form)s.Get("_externalPreviewForm");
                Assert.True(external.Visible);
                Assert.Same(external, s.Control<Control>("UnitPreviewsControl").FindForm());
                s.Click("MenuDetachPreviewWindow");
                Assert.Same(s.Form, s.Control<Control>("UnitPreviewsControl").FindForm());
            });
        }

        [Fact]
        public void FiltersAreAppliedAndSavedInTheProject()
        {
            // The project file goes in the temp folder and is deleted first, so its content can
            // only come from this save.
            var project = Path.Combine(Path.GetTempPath(), "WelsaRixFilters.acp");
            File.Delete(project);
            EditorSession.Run(s =>
            {
                var filter = (Control)EditorSession.Get(s.Get("_gridControl"), "_filter");
                EditorSession.ClickButton((Form)null, filter, "AddButton");
                // The newly added filter row is the last row of the filter grid.
                var row = ((DataGridView)EditorSession.Get(filter, "FiltersGridView")).Rows.Cast<DataGridViewRow>().Last();
                row.Cells["FieldColumn"].Value = "Code";
                row.Cells["CriteriaColumn"].Value = "starts with";
                row.Cells["DataColumn"].Value = "W";
                // A second row gets a criterion but an empty field. Activating all filters must
                // ignore it rather than hide everything.
                EditorSession.ClickButton((Form)null, filter, "AddButton"); // a row whose field was clicked but not chosen
                row = ((DataGridView)EditorSession.Get(filter, "FiltersGridView")).Rows.Cast<DataGridViewRow>().Last();
                row.Cells["FieldColumn"].Value = "";
                row.Cells["CriteriaColumn"].Value = "starts with";
                EditorSession.ClickButton((Form)null, filter, "ActivateAllButton");
                // Only codes starting with W remain. Ordinal order puts W1000 before W500 because
                // 1 comes before 5.
                Assert.Equal(new[] { "W1000", "W500" }, s.Grid.Rows.Cast<DataGridViewRow>().Select(r => Code(r.Tag)).OrderBy(c => c));

                // Saving filters with the project is switched on only when it is off, since the
                // click toggles it.
                if (!s.Control<ToolStripMenuItem>("MenuSaveFiltersWithProject").Checked) s.Click("MenuSaveFiltersWithProject");
                s.Answer("DialogForm", dialog => EditorSession.AnswerFileDialog(dialog, project));
                s.Click("MenuSaveProjectAs");

                // the filters are kept for the next run too: remove them
                var filters = (DataGridView)EditorSession.Get(filter, "FiltersGridView");
                filters.SelectAll();
                // Removing filters asks for confirmation; Yes is registered here, because an
                // unanswered message box gets No.
                s.Answer("MessageBoxForm", dialog => dialog.DialogResult = DialogResult.Yes);
                EditorSession.ClickButton((Form)null, filter, "RemoveButton");
                s.Wait(300);
                Assert.Equal(0, filters.Rows.Count);
                // With no filters left, every record is shown in the grid again.
                Assert.Equal(s.Records.Length, s.Grid.Rows.Count);
            });
            // Read after the session ends: the saved project must hold the W filter on the Code
            // field.
            var saved = File.ReadAllText(project);
            Assert.Contains("<Field>Code</Field>", saved);
            Assert.Contains("<Data>W</Data>", saved);
        }
    }

    /// <summary>The rules the editing jobs rest on.</summary>
    public class EditingRulesTests
    {
        private static readonly Assembly WelsaRix = EditorSession.WelsaRix;
        /// <summary>
        /// Instances are created through non-public constructors where necessary, without any
        /// window.
        /// </summary>
        private static object New(string type) => Activator.CreateInstance(WelsaRix.GetType(type, true), true);
        /// <summary>
        /// Writes a field when one with that name exists, and otherwise a public property.
        /// </summary>
        private static void Set(object target, string name, object value)
        {
            var field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) field.SetValue(target, value);
            else target.GetType().GetProperty(name).SetValue(target, value);
        }
        /// <summary>
        /// Only public methods are found, because GetMethod is used with default flags.
        /// </summary>
        private static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method).Invoke(target, args);
        private static object Silo(string name) => Enum.Parse(WelsaRix.GetType("WelsaRix.Units.UnitSilo+SiloType"), name);
        /// <summary>
        /// The mixed value marker that the editor puts in combo boxes when the selected records
        /// differ.
        /// </summary>
        private static object NoChange => WelsaRix.GetType("WelsaRix.UserInterface.ControlHelpers.GenericOptions").GetField("NoChangeOption").GetValue(null);
        private static object NullOption => WelsaRix.GetType("WelsaRix.UserInterface.ControlHelpers.GenericOptions").GetField("NullOption").GetValue(null);

        /// <summary>
        /// Builds a base unit record with the given code, Ttype and title.
        /// </summary>
        private static object Record(string code, string ttype, string title)
        {
            var record = New("WelsaRix.ProjectData.ProjectDatabaseRecord");
            Set(record, "Code", code);
            Set(record, "Ttype", ttype);
            Set(record, "Title", title);
            Set(record, "Silo", Silo("BaseUnits"));
            return record;
        }

        private static object Definition(string ttype, string description)
        {
            var definition = New("WelsaRix.Units.UnitDefinition");
            Set(definition, "Ttype", ttype);
            Set(definition, "DescriptionWithoutSet", description);
            return definition;
        }

        /// <summary>
        /// Invokes a private static helper of the main form. The updated field is read back from
        /// args[0], where reflection stores the new value of a by-ref parameter.
        /// </summary>
        private static string Update(string method, string field, Control control)
        {
            var args = new object[] { field, control };
            WelsaRix.GetType("WelsaRix.UserInterface.Forms.WelsaRixForm").GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
            return (string)args[0];
        }

        [Fact]
        public void MixedValueControlsLeaveEachRecordsOwnValue()
        {
            var comboBox = new ComboBox();
            comboBox.Items.AddRange(new[] { NoChange, NullOption, "600" });
            comboBox.SelectedItem = NoChange;
            // The no-change marker leaves the record's value, 500, as it was for both list kinds.
            Assert.Equal("500", Update("UpdateFieldAsPerVariableListComboBox", "500", comboBox));
            Assert.Equal("500", Update("UpdateFieldAsPerFixedListComboBox", "500", comboBox));
            comboBox.SelectedItem = NullOption;
            // The null option clears the value, so Yes becomes an empty string.
            Assert.Equal("", Update("UpdateFieldAsPerFixedListComboBox", "Yes", comboBox));
            comboBox.SelectedItem = "600";
            Assert.Equal("600", Update("UpdateFieldAsPerVariableListComboBox", "500", comboBox));

            var checkBox = new CheckBox { ThreeState = true, CheckState = CheckState.Indeterminate };
            // An indeterminate check box keeps the record's value; Checked writes Yes.
            Assert.Equal("No", Update("UpdateFieldAsPerTristateCheckbox", "No", checkBox));
            checkBox.CheckState = CheckState.Checked;
            Assert.Equal("Yes", Update("UpdateFieldAsPerTristateCheckbox", "No", checkBox));
        }

        [Fact]
        public void UndoRecordSwapsTheRecordsBackAndForth()
        {
            var record = Record("B500", "1000", "Before");
            // The undo record is built from a one-element array holding the record before the
            // title change.
            var undo = Activator.CreateInstance(WelsaRix.GetType("WelsaRix.ProjectData.UndoRecord"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { Array.CreateInstance(record.GetType(), 1).Also(a => a.SetValue(record, 0)) }, null);
            Set(record, "Title", "After");
            // Each call swaps the saved and current values: the first call gives Before, the
            // second gives After again.
            Call(undo, "PerformUndoOnChangedRecords");
            Assert.Equal("Before", EditorSession.Field(record, "Title"));
            Call(undo, "PerformUndoOnChangedRecords");
            Assert.Equal("After", EditorSession.Field(record, "Title"));
            Assert.True((bool)Call(undo, "ContainsNoNewOrDeletedRecords"));
        }

        [Fact]
        public void AutoFillScoresTheUnitWhoseDescriptionMatchesBestAndCopesWithARepeatedKeyPhrase()
        {
            var configuration = New("WelsaRix.ProjectData.AutoFillConfigurationData");
            Set(configuration, "TtypeKeyPhrases", new[] { "pull out" });
            Set(configuration, "TtypeKeyWords", new[] { "door", "doors", "larder" });
            Set(configuration, "InsignificantWords", new[] { "unit", "with" });
            Set(configuration, "InsignificantWordsPreceededByNumbers", new[] { "mm" });
            Set(configuration, "RogueWords", new string[0]);
            Set(configuration, "AbbreviationExpansionsPersistData", "");
            // Every field whose name starts with SignificanceOf gets the same weight of 0.5, so no
            // single kind of match outweighs the others.
            foreach (var field in configuration.GetType().GetFields().Where(f => f.Name.StartsWith("SignificanceOf")))
                field.SetValue(configuration, 0.5);

            var words = (string[])Call(configuration, "PrepareDefinitionForAutoFillComparison", "Pull Out Larder with pull out baskets");
            var keyPhrases = (Dictionary<string, int>)Call(configuration, "FindKeyPhrases", new object[] { words });
            // The key phrase occurs twice in the text, yet it yields a single entry, with value 0.
            Assert.Equal(0, keyPhrases["pull out"]);

            var definitions = Array.CreateInstance(WelsaRix.GetType("WelsaRix.Units.UnitDefinition"), 3);
            definitions.SetValue(Definition("1000", "Base Unit One Door"), 0);
            definitions.SetValue(Definition("1001", "Base Unit Two Doors"), 1);
            definitions.SetValue(Definition("1040", "Pull Out Larder Unit"), 2);
            foreach (var definition in definitions) Call(definition, "ParseDescription", configuration);
            // With the 600mm, with and unit words ignored, the larder title matches definition
            // 1040, while the two doors title matches 1001.
            var best = Call(Record("PL600", "", "600mm Pull Out Larder with pull out baskets"), "GetBestTtype", configuration, definitions);
            Assert.Equal("1040", EditorSession.Field(EditorSession.Get(best, "Item1"), "Ttype"));
            best = Call(Record("B1000", "", "Base Unit 1000 Two Doors"), "GetBestTtype", configuration, definitions);
            Assert.Equal("1001", EditorSession.Field(EditorSession.Get(best, "Item1"), "Ttype"));
        }

        [Fact]
        public void LeftAndRightVersionsGetTheirOwnCodesHingesAndAlternativeTtype()
        {
            var original = Record("B1000", "1001", "Two Doors");
            var door = New("WelsaRix.Doors.DoorArrangementPropertyDefinition");
            Set(door, "DoorArrangementId", "D2");
            ((System.Collections.IList)EditorSession.Get(original, "DoorArrangementPropertyDefinitions")).Add(door);
            var definitions = Array.CreateInstance(WelsaRix.GetType("WelsaRix.Units.UnitDefinition"), 2);
            definitions.SetValue(Definition("1001", "Base Unit Two Doors"), 0);
            definitions.SetValue(Definition("1002", "Base Unit Two Doors Mirrored"), 1);
            var records = Array.CreateInstance(original.GetType(), 1);
            records.SetValue(original, 0);

            // Runs once without an alternative definition and once with the mirrored one. A new
            // generator is built each time from the same original record.
            foreach (var alternative in new[] { null, definitions.GetValue(1) })
            {
                var generator = Activator.CreateInstance(WelsaRix.GetType("WelsaRix.ProjectData.LeftAndRightVersionsGenerator"), records, definitions);
                Set(generator, "LeftCodeSuffix", "L");
                Set(generator, "RightCodeSuffix", "R");
                Set(generator, "RightTitlePrefix", "Right ");
                Set(generator, "AlternativeDefinition", alternative);
                Call(generator, "ProcessLeftAndRightVersions");
                var left = ((System.Collections.IDictionary)EditorSession.Get(generator, "LeftHandRecords")).Keys.Cast<object>().Single();
                var right = ((System.Collections.IDictionary)EditorSession.Get(generator, "RightHandRecords")).Keys.Cast<object>().Single();
                // The left version gets suffix L. The right version gets suffix R and the title
                // prefix.
                Assert.Equal(new[] { "B1000L", "B1000R", "Right Two Doors" }, new[] { EditorSession.Field(left, "Code"), EditorSession.Field(right, "Code"), EditorSession.Field(right, "Title") });
                Assert.Equal(new[] { "Left", "Right" }, new[] { left, right }.Select(r => EditorSession.Field(((System.Collections.IList)EditorSession.Get(r, "DoorArrangementPropertyDefinitions"))[0], "DoorHingingType")));
                // Without an alternative both versions keep 1001; with one, the right version
                // takes 1002.
                Assert.Equal(new[] { "1001", alternative == null ? "1001" : "1002" }, new[] { EditorSession.Field(left, "Ttype"), EditorSession.Field(right, "Ttype") });
            }
            // The original record keeps its code, so the generator builds new records rather than
            // renaming it.
            Assert.Equal("B1000", EditorSession.Field(original, "Code"));
        }

        [Fact]
        public void ACustomDoorArrangementIsReadBackAsWritten()
        {
            var custom = New("WelsaRix.Doors.DoorArrangementDefinition");
            Set(custom, "IsCustom", true);
            Set(custom, "ArrangementId", "C1");
            var door = New("WelsaRix.Doors.DoorArrangementPropertyDefinition");
            Set(door, "DoorArrangementId", "C1");
            Set(door, "DoorArrangementDefinition", custom);
            Set(door, "DoorHingingType", Enum.Parse(WelsaRix.GetType("WelsaRix.Doors.DoorHinging+DoorHingingType"), "Left"));
            // named as the catalogue bundle names it
            var settings = WelsaRixWindow.Settings;
            // The file name setting is changed only for GetDefinition and then restored, so the
            // shared settings are left as they were for other tests.
            var fileName = EditorSession.Get(settings, "InternalCustomDoorArrangementFileName");
            Set(settings, "InternalCustomDoorArrangementFileName", "Kitchen Door Arrangements");
            var definition = (string)Call(door, "GetDefinition");
            Set(settings, "InternalCustomDoorArrangementFileName", fileName);

            var read = New("WelsaRix.Doors.DoorArrangementPropertyDefinition");
            var definitions = Array.CreateInstance(custom.GetType(), 1).Also(a => a.SetValue(custom, 0));
            var report = new List<string>();
            // The overload is chosen by its exact parameter types, and problems found while
            // parsing are added to report.
            read.GetType().GetMethod("Parse", new[] { typeof(string), definitions.GetType(), typeof(List<string>) }).Invoke(read, new object[] { definition, definitions, report });
            Assert.Empty(report);
            // An empty report, plus the same id and hinging, means the text round-trips through
            // the custom arrangement list.
            Assert.Equal(new[] { "C1", "Left" }, new[] { EditorSession.Field(read, "DoorArrangementId"), EditorSession.Field(read, "DoorHingingType") });
        }

        [Fact]
        public void CategoriesKeepTheirSortedOrderAndNewOnesFollow()
        {
            var database = New("WelsaRix.ProjectData.ProjectDatabase");
            foreach (var (code, categories) in new[] { ("B1", "Doors,Drawers"), ("B2", "Corner"), ("W1", "Glazed") })
            {
                var record = Record(code, "1000", code);
                Set(record, "CategoriesText", categories);
                if (code.StartsWith("W")) Set(record, "Silo", Silo("WallUnits"));
                Call(database, "AddRecord", record, null);
            }
            // Unused belongs to no record and is dropped. Corner is not in the sort order, so it
            // follows the sorted categories.
            Call(database, "SetCategoriesSortOrder", Silo("BaseUnits"), new[] { "Drawers", "Unused", "Doors" });
            Assert.Equal(new[] { "Drawers", "Doors", "Corner" }, Call(database, "GetCategories", Silo("BaseUnits")));
            // Wall units have their own category list, unaffected by the base unit sort order.
            Assert.Equal(new[] { "Glazed" }, Call(database, "GetCategories", Silo("WallUnits")));
        }
    }

    internal static class ObjectExtensions
    {
        /// <summary>
        /// Runs the action on the value and returns the same value, so an array can be filled
        /// inside an expression.
        /// </summary>
        internal static T Also<T>(this T value, Action<T> action) { action(value); return value; }
    }
}
