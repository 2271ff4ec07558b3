/*
 * Starts an editor session and, inside its job, checks the loaded unit definitions, that the
 * grid's rows match the project's records, and, after a wait, the launch failure report in the
 * preview panel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests.WelsaRix
{
    public class WelsaRixFormTests
    {
        [Fact]
        public void WindowOpensWithTheRoomSystemsUnitDefinitionsLoadedAndTheGridShowsTheProjectsUnits()
        {
            // a first start: the grid's columns come from the first-time column selection
            EditorSession.Run(s =>
            {
                // Keeps the definitions in array order, so the next assertion checks their order
                // as well as their values.
                var ttypes = ((Array)s.Get("_baseUnitDefinitions")).Cast<object>().Select(definition => EditorSession.Field(definition, "Ttype")).ToArray();
                Assert.Equal(new[] { "1000", "1001", "1010", "1020", "1030" }, ttypes);
                Assert.Equal(3, ((Array)s.Get("_wallUnitDefinitions")).Length);

                Assert.Contains(s.Grid.Columns.Cast<DataGridViewColumn>(), column => column.HeaderText == "Code");
                // Both sides are sorted, so row order doesn't matter; rows with a null Tag are
                // left out.
                Assert.Equal(s.Records.Select(r => EditorSession.Field(r, "Code")).OrderBy(c => c),
                    s.Grid.Rows.Cast<DataGridViewRow>().Where(row => row.Tag != null).Select(row => EditorSession.Field(row.Tag, "Code")).OrderBy(c => c));

                // ArtiCAD's start finds no licence here: its report shows in the preview panel
                s.Wait(5000);
                var report = (TextBox)EditorSession.Get(s.Get("UnitPreviewsControl"), "TextBox");
                Assert.True(report.Visible);
                Assert.Equal("There was a problem with launching ArtiCAD:" + Environment.NewLine + "JALNETIX Reader reports system unlicensed.", report.Text);
            });
        }
    }
}
