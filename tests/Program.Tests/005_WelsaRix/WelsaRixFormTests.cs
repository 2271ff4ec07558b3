using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests.WelsaRix
{
    public class WelsaRixFormTests
    {
        private static readonly Assembly WelsaRixAssembly = Assembly.Load("WelsaRix");

        [Fact]
        public void WindowOpensWithTheRoomSystemsUnitDefinitionsLoaded()
        {
            var formType = WelsaRixAssembly.GetType("WelsaRix.UserInterface.Forms.WelsaRixForm", true);
            var form = (Form)Activator.CreateInstance(formType, true);
            object baseUnits = null, wallUnits = null;
            var timer = new Timer { Interval = 500 };
            var ticks = 0;
            timer.Tick += (sender, e) =>
            {
                ticks++;
                // Answer the start-up dialogs: the room system choice (the stand-in's Kitchen is preselected) and any notices.
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal).ToArray())
                    dialog.DialogResult = dialog.GetType().Name == "SingleListSelectItemForm" ? DialogResult.OK : DialogResult.Cancel;
                baseUnits = formType.GetField("_baseUnitDefinitions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                wallUnits = formType.GetField("_wallUnitDefinitions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                if (((Array)baseUnits).Length > 0 || ticks > 40)
                {
                    timer.Stop();
                    form.Close();
                }
            };
            timer.Start();
            Application.Run(form);
            // the window's background timers must not post to it once it has gone
            foreach (var poller in new[] { "_updateContolsScheduler", "_articadBlackBoxLaunchFailurePoller" })
                ((System.Threading.Timer)formType.GetField(poller, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Dispose();

            var ttypes = ((Array)baseUnits).Cast<object>().Select(definition => definition.GetType().GetField("Ttype").GetValue(definition)).ToArray();
            Assert.Equal(new object[] { "1000", "1001", "1010", "1020", "1030" }, ttypes);
            Assert.Equal(3, ((Array)wallUnits).Length);
        }
    }
}
