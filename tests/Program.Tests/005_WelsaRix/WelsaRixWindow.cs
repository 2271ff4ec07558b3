using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Program.Tests.WelsaRix
{
    /// <summary>
    /// Opens the Catalogue Editor's window as the program starts it (answering the room system choice), runs a job on its
    /// thread and answers the dialogs the job opens, in order, the way a user would.
    /// </summary>
    internal sealed class WelsaRixWindow
    {
        /// <summary>
        /// Static and instance members of any access, so the form's private fields and methods can
        /// be reached.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        public static readonly Assembly Assembly = Assembly.Load("WelsaRix");
        public static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "005_WelsaRix");

        public readonly Form Form;
        private int _shown;
        /// <summary>
        /// Ticks each answered dialog has stayed up; after 15 (about 3 s at 200 ms) it is
        /// cancelled.
        /// </summary>
        private readonly Dictionary<Form, int> _waiting = new Dictionary<Form, int>();
        /// <summary>
        /// Only the head of the queue is tried against a dialog, so answers are used strictly in
        /// order and a later answer never skips ahead.
        /// </summary>
        private readonly Queue<Tuple<Func<Form, bool>, Action<Form>>> _answers = new Queue<Tuple<Func<Form, bool>, Action<Form>>>();

        /// <summary>The title and text of each dialog that came up, in order.</summary>
        public readonly List<string> Dialogs = new List<string>();

        private WelsaRixWindow(Form form)
        {
            Form = form;
        }

        /// <summary>
        /// Starts the window, runs the job once the room system's files are loaded, then closes the window without saving.
        /// </summary>
        public static WelsaRixWindow Run(Action<WelsaRixWindow> job, Action<WelsaRixWindow> startUpAnswers = null)
        {
            // The true argument lets a non-public constructor be used.
            var form = (Form)Activator.CreateInstance(Assembly.GetType("WelsaRix.UserInterface.Forms.WelsaRixForm", true), true);
            var window = new WelsaRixWindow(form);
            // Start-up answers are queued before the message loop runs, so dialogs opened while
            // the form loads find them.
            startUpAnswers?.Invoke(window);
            Exception failure = null;
            // These timers tick on the UI thread; the answerer keeps ticking while a job's modal
            // dialog is up, since that dialog runs its own message loop.
            var answerer = new Timer { Interval = 200 };
            answerer.Tick += (sender, e) => window.AnswerDialogs();
            var driver = new Timer { Interval = 300 };
            var ticks = 0;
            driver.Tick += (sender, e) =>
            {
                // The job starts once definitions are loaded, or after 60 ticks (about 18 s at 300
                // ms) regardless, so a failed load cannot hang the test. A null field counts as
                // not loaded.
                if (((Array)window.Get("_baseUnitDefinitions"))?.Length > 0 || ++ticks > 60)
                {
                    // Stopped first, so the job never runs twice when it pumps messages itself
                    // (Wait, modal dialogs) and the timer ticks again.
                    driver.Stop();
                    try
                    {
                        job(window);
                    }
                    catch (Exception exception)
                    {
                        // A member called through reflection wraps the real exception; the inner
                        // one carries the useful message.
                        failure = exception is TargetInvocationException ? exception.InnerException : exception;
                    }
                    // Let the edit panel's pending update (it follows a selection change) run before the window goes.
                    Wait(400);
                    // Marked not dirty so the close goes on without saving the job's edits.
                    window.Set("_dataIsDirty", false);
                    // The window's timers (the edit panel's update after closing empties the grid, the ArtiCAD start-up poller
                    // of the first seconds) must not come after the window has gone.
                    form.FormClosed += (s, a) =>
                    {
                        ((System.Threading.Timer)window.Get("_updateContolsScheduler")).Dispose();
                        ((System.Threading.Timer)window.Get("_articadBlackBoxLaunchFailurePoller")).Dispose();
                    };
                    form.Close();
                }
            };
            answerer.Start();
            // The driver starts only once the form is shown, so the job never runs before the
            // window is on screen.
            form.Shown += (sender, e) => driver.Start();
            try
            {
                // Blocks until the form closes; the job and every answer run inside this loop.
                Application.Run(form);
            }
            catch (Exception exception)
            {
                failure = exception;
            }
            answerer.Stop();
            // A queued answer left over means an expected dialog never came, and that fails the
            // test even when the job itself passed.
            if (failure == null && window._answers.Count > 0) failure = new Exception(window._answers.Count + " answers were not asked for");
            // The dialog log goes into the message, so a failure shows what the window asked along
            // the way.
            if (failure != null) throw new Exception("The job failed: " + failure.Message + Environment.NewLine + string.Join(Environment.NewLine, window.Dialogs), failure);
            return window;
        }

        /// <summary>The program's user settings (WelsaRix.Properties.Settings.Default).</summary>
        public static object Settings => Assembly.GetType("WelsaRix.Properties.Settings", true).GetProperty("Default").GetValue(null);

        public object Get(string name) => Get(Form, name);
        public void Set(string name, object value) => Set(Form, name, value);
        public object Call(string method, params object[] arguments) => Call(Form, method, arguments);

        public static object Get(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                // Base types are walked because a base class's private members are not found
                // through the derived type. At each level a field wins over a property of the same
                // name.
                var field = type.GetField(name, Any);
                if (field != null) return field.GetValue(target);
                var property = type.GetProperty(name, Any);
                if (property != null) return property.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static void Set(object target, string name, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, Any);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
                var property = type.GetProperty(name, Any);
                if (property != null)
                {
                    property.SetValue(target, value);
                    return;
                }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static object Call(object target, string method, params object[] arguments) =>
            target.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == arguments.Length).Invoke(target, arguments);

        /// <summary>Clicks a menu item of the window, named by its field.</summary>
        public void Click(string menuItem) => ((ToolStripMenuItem)Get(menuItem)).PerformClick();

        /// <summary>The project's units (the records of its project database), none when there is no project.</summary>
        public object[] Records => Get("_codesDatabase") is object database ? ((Array)Call(database, "GetAllRecords")).Cast<object>().ToArray() : new object[0];

        /// <summary>
        /// A null value gives an empty string.
        /// </summary>
        public static string Text(object record, string name) => Convert.ToString(Get(record, name));

        // --- answers, taken in order: each handles the next dialog that comes up ---

        /// <summary>Queues an answer: the next dialog that matches gets the action.</summary>
        public WelsaRixWindow Answer(Func<Form, bool> matches, Action<Form> action)
        {
            _answers.Enqueue(Tuple.Create(matches, action));
            return this;
        }

        /// <summary>Answers a file dialog with the path (the file name box filled in, then Open or Save).</summary>
        public WelsaRixWindow File(string path) => Answer(form => form.GetType().Name == "DialogForm", form =>
        {
            // The dialog form holds its FileDialog in the owner field; the name box and button are
            // fields of that FileDialog.
            var dialog = (FileDialog)form.GetType().GetField("owner", Any).GetValue(form);
            ((ComboBox)Get(dialog, "fileNameComboBox")).Text = path;
            ((Button)Get(dialog, "openSaveButton")).PerformClick();
        });

        /// <summary>Answers a dialog of the given type (by class name) after filling it in, closing it with OK.</summary>
        public WelsaRixWindow Dialog(string typeName, Action<Form> fill = null, DialogResult result = DialogResult.OK) => Answer(form => form.GetType().Name == typeName, form =>
        {
            fill?.Invoke(form);
            form.DialogResult = result;
        });

        /// <summary>Answers a message box by its button.</summary>
        public WelsaRixWindow Message(DialogResult result) => Dialog("MessageBoxForm", null, result);

        private void AnswerDialogs()
        {
            // When WELSARIX_TEST_DIALOGS is set, the dialogs logged since the last tick are
            // written to standard error.
            if (Environment.GetEnvironmentVariable("WELSARIX_TEST_DIALOGS") != null && Dialogs.Count > _shown) Console.Error.WriteLine(string.Join(Environment.NewLine, Dialogs.Skip(_shown)));
            _shown = Dialogs.Count;
            // Non-modal forms count only when they are file dialog forms. The list is taken as an
            // array first, so the loop does not run over the live collection.
            foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Visible && (f.Modal || f.GetType().Name == "DialogForm")).ToArray())
            {
                // A dialog that stays up after its answer (it refused it) is closed after a while, so that the job goes on.
                if (dialog.Tag as string == "answered" && (!_waiting.ContainsKey(dialog) || ++_waiting[dialog] < 15)) continue;
                if (dialog.Tag as string == "answered")
                {
                    Dialogs.Add(dialog.GetType().Name + ": " + dialog.Text + ": refused its answer and was cancelled");
                    dialog.DialogResult = DialogResult.Cancel;
                    _waiting.Remove(dialog);
                    continue;
                }
                var text = dialog.GetType().Name + ": " + dialog.Text;
                if (dialog.GetType().Name == "MessageBoxForm") text += ": " + Get(dialog, "msgbox_text");
                // Text of read-only boxes is logged too, so report text shows in the dialog list.
                foreach (var box in Controls(dialog).OfType<TextBoxBase>().Where(t => t.ReadOnly)) text += ": " + box.Text;
                Dialogs.Add(text);
                dialog.Tag = "answered";
                // The tick count for a refused answer starts here.
                _waiting[dialog] = 0;
                Action<Form> action;
                // The room system choice is always accepted with OK and does not use up a queued
                // answer.
                if (dialog.GetType().Name == "SingleListSelectItemForm" && dialog.Text == "Room System Selection")
                    action = f => f.DialogResult = DialogResult.OK;
                else if (_answers.Count > 0 && _answers.Peek().Item1(dialog))
                    action = _answers.Dequeue().Item2;
                // Unasked-for dialogs (notices and reports) are read and closed.
                else if (dialog.GetType().Name == "DialogForm")
                    action = f => ((Button)Get(f.GetType().GetField("owner", Any).GetValue(f), "cancelButton")).PerformClick();
                else
                    action = f => f.DialogResult = DialogResult.Cancel;
                // Answered after this tick, so that a dialog the answer opens is answered in its turn.
                dialog.BeginInvoke(new Action(() => action(dialog)));
            }
        }

        /// <summary>The first control of the given type (by class name) inside the parent.</summary>
        public static Control Find(Control parent, string typeName) => Controls(parent).First(c => c.GetType().Name == typeName);

        /// <summary>
        /// Depth-first, each control before its descendants, so Find returns the first match in
        /// that order.
        /// </summary>
        private static IEnumerable<Control> Controls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        /// <summary>Lets the window run for a while.</summary>
        public static void Wait(int milliseconds)
        {
            // DoEvents keeps the window and its timers running through the wait, so dialogs are
            // still answered; a timer tick can run inside this call.
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public static string TempFolder()
        {
            // Eight characters of a GUID give each call its own folder; nothing here deletes it.
            var folder = Path.Combine(Path.GetTempPath(), "WelsaRixTests", Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
