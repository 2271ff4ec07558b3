/*
 * Exercises the tag helpers and the remote message handler as a caller would. The tag tests run a
 * helper call that blocks in a modal dialog, work that dialog's controls from a timer tick, and
 * read the returned XML. Drive must start its timer before the blocking call, because that is the
 * only way the test can act while the call waits. Tags flattens a tag list to "id:name" strings,
 * so each result compares as one ordered array.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using PriviBex.Forms;
using PriviBex.Public_Access;
using Xunit;

namespace Program.Tests.PublicAccess011
{
    public class PriviBexTests
    {
        /// <summary>
        /// Three tags with ids 1 to 3. The expected arrays below keep this order.
        /// </summary>
        private const string Available =
            "<AvailableTags><Tag><Id>1</Id><Name>Oak</Name></Tag><Tag><Id>2</Id><Name>Ash</Name></Tag><Tag><Id>3</Id><Name>Elm</Name></Tag></AvailableTags>";

        // Calls the job and, once its dialog (of the type named) shows, acts on it from the dialog's own
        // message loop; a failure inside closes the dialog and is rethrown here.
        private static T Drive<T>(string formTypeName, Action<Form> action, Func<T> job)
        {
            Exception failure = null;
            bool shown = false;
            // This is the Windows Forms timer, so Tick runs on the UI thread. It is pumped by the
            // modal dialog's own message loop while job() is still blocked. It polls every 100 ms.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The type is matched by name, so a string such as "MessageBoxForm" works too.
                // Requiring Visible skips a form that exists but has not been shown yet.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formTypeName && f.Visible);
                if (form == null)
                    return;
                // Stopping first makes the action run once, even if the dialog stays open over
                // later ticks.
                timer.Stop();
                shown = true;
                // The action is expected to close the dialog. On failure the catch closes it
                // instead, so job() returns and the test does not hang.
                try { action(form); }
                catch (Exception ex) { failure = ex; form.Close(); }
            };
            timer.Start();
            T result = job();
            // Disposing here also stops a timer that never found its form.
            timer.Dispose();
            if (failure != null)
                throw failure;
            // A job that returned without ever showing the dialog fails here.
            Assert.True(shown, formTypeName + " was not shown");
            return result;
        }

        /// <summary>
        /// The search covers nested containers. An unknown name throws IndexOutOfRangeException.
        /// </summary>
        private static T Get<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        private static string[] Tags(string xml, string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // For example, <Tag><Id>2</Id><Name>Ash</Name></Tag> becomes "2:Ash", and an empty Id
            // gives ":Birch".
            return doc.SelectNodes(path + "/Tag").Cast<XmlNode>().Select(t => t["Id"].InnerText + ":" + t["Name"].InnerText).ToArray();
        }

        [Fact]
        public void ProcessRemoteMessage_IsRefusedByTheSignatureCheck()
        {
            XmlDocument response = new XmlDocument();
            response.LoadXml(new InteropManager().ProcessRemoteMessage("<Requests><Request><Command>Test</Command></Request></Requests>"));

            Assert.Equal("Error", response.SelectSingleNode("Response/Result").InnerText);
            Assert.Equal("Unsigned", response.SelectSingleNode("Response/Error").InnerText);
        }

        [Fact]
        public void SelectActiveTags_ReturnsTheTickedTags()
        {
            string xml = Drive(nameof(SelectItemTagsForm), form =>
            {
                CheckedListBox list = Get<CheckedListBox>(form, "TagsListBox");
                // Only id 1 is preselected. With allowCreate false, the create button is expected
                // to be hidden.
                Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(list.GetItemChecked));
                Assert.False(Get<Button>(form, "CreateButton").Visible);
                list.SetItemChecked(2, true);
                Get<Button>(form, "OkButton").PerformClick();
            }, () => TagsHelper.SelectActiveTags(Available, "<ActiveTags><Tag><Id>1</Id><Name>Oak</Name></Tag></ActiveTags>", "Pick", false));

            // Ticking Elm adds id 3 to the preselected Oak.
            Assert.Equal(new[] { "1:Oak", "3:Elm" }, Tags(xml, "ActiveTags"));
        }

        [Fact]
        public void SelectActiveTags_NormalisesThePreselectedTagsToTheAvailableOnes()
        {
            // Matched by id or, failing that, by name in any case; unknown, empty and repeated tags are dropped.
            const string preselected = "<ActiveTags><Tag><Name>ash</Name></Tag><Tag><Id>9</Id><Name>Pine</Name></Tag>" +
                                       "<Tag><Id>3</Id><Name>Old name</Name></Tag><Tag><Id>2</Id><Name>Ash</Name></Tag><Tag><Id>1</Id></Tag><Tag><Name> </Name></Tag></ActiveTags>";
            // Trace: "ash" matches id 2 by name, id 9 is dropped, id 3 gives Elm, the repeated id
            // 2 and the blank name are dropped, and id 1 gives Oak.
            string xml = Drive(nameof(SelectItemTagsForm), form => Get<Button>(form, "OkButton").PerformClick(), () => TagsHelper.SelectActiveTags(Available, preselected, "Pick", false));

            Assert.Equal(new[] { "1:Oak", "2:Ash", "3:Elm" }, Tags(xml, "ActiveTags"));
        }

        [Fact]
        public void SelectActiveTags_AllowCreate_ReturnsTheCreatedTagAsAvailableAndActive()
        {
            string xml = Drive(nameof(SelectItemTagsForm), form =>
            {
                // The surrounding spaces are expected to be trimmed.
                Get<TextBox>(form, "NewTagTextBox").Text = " Birch ";
                Get<Button>(form, "CreateButton").PerformClick();
                // This matches the existing Oak, so no new tag is made and Oak becomes active
                // instead.
                Get<TextBox>(form, "NewTagTextBox").Text = "OAK";
                Get<Button>(form, "CreateButton").PerformClick();
                Get<Button>(form, "OkButton").PerformClick();
            }, () => TagsHelper.SelectActiveTags(Available, "<ActiveTags/>", "Pick", true));

            // With allowCreate true, both lists come back under a Tags root, and the new tag has
            // no id.
            Assert.Equal(new[] { "1:Oak", "2:Ash", "3:Elm", ":Birch" }, Tags(xml, "Tags/AvailableTags"));
            Assert.Equal(new[] { "1:Oak", ":Birch" }, Tags(xml, "Tags/ActiveTags"));
        }

        [Fact]
        public void SelectActiveTags_Cancel_ReturnsEmpty()
        {
            // Cancelling gives "", which differs from the null returned for unreadable input.
            Assert.Equal("", Drive(nameof(SelectItemTagsForm), form => Get<Button>(form, "CancelButton").PerformClick(),
                () => TagsHelper.SelectActiveTags(Available, "<ActiveTags/>", "Pick", true)));
        }

        [Fact]
        public void SelectActiveTags_UnparseableInput_ShowsTheProblemAndReturnsNull()
        {
            // The active list is never closed, so parsing fails. Closing the message box lets the
            // call return.
            Assert.Null(Drive("MessageBoxForm", form => form.Close(), () => TagsHelper.SelectActiveTags(Available, "<ActiveTags>", "Pick", false)));
        }

        [Fact]
        public void ManageTags_AddsRenamesAndRemovesTags()
        {
            string xml = Drive(nameof(ManageTagsForm), form =>
            {
                ListBox list = Get<ListBox>(form, "TagsListBox");
                TextBox name = Get<TextBox>(form, "NameTextBox");
                // Index 0 is Oak, and Oak is what gets renamed.
                list.SelectedIndex = 0;
                name.Text = "Ash";
                Get<Button>(form, "RenameButton").PerformClick(); // refused: the name is taken
                name.Text = "Red oak";
                Get<Button>(form, "RenameButton").PerformClick();
                // After the rename, index 1 is Ash, which is removed.
                list.SelectedIndex = 1;
                Get<Button>(form, "RemoveButton").PerformClick();
                name.Text = "Yew";
                Get<Button>(form, "AddButton").PerformClick();
                Get<Button>(form, "OkButton").PerformClick();
            }, () => TagsHelper.ManageTags(Available));

            Assert.Equal(new[] { "1:Red oak", "3:Elm", ":Yew" }, Tags(xml, "AvailableTags"));
        }
    }
}
