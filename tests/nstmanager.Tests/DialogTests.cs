/*
 * Opens each dialog by calling frmMain's private menu handlers through TestEnvironment.Call,
 * inside a DialogAnswerer whose action gets the opened form, fills its fields and presses a
 * button. Settings are checked after Reload, and the event log test writes its own entries before
 * opening the log window.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using nstmanager.ui;
using Xunit;

namespace nstmanager.Tests
{
    /// <summary>
    /// The main window's other dialogs: settings, about and the event log.
    /// </summary>
    public class DialogTests
    {
        public DialogTests() { TestEnvironment.Init(); }

        /// <summary>
        /// Opens settings from the menu, types folder into the R2 client box and presses the named
        /// button. Reload then rereads the stored settings, so the asserts see what the dialog
        /// saved.
        /// </summary>
        private static void EditSettings(frmMain main, string folder, string button)
        {
            using (new DialogAnswerer(DialogResult.OK, form =>
            {
                TestEnvironment.Field<TextBox>(form, "txtR2ClientFolder").Text = folder;
                TestEnvironment.Field<Button>(form, button).PerformClick();
            }))
            {
                TestEnvironment.Call(main, "toolStripMenuItem2_Click", null, EventArgs.Empty);
            }
            TestEnvironment.Settings.Reload();
        }

        [Fact]
        public void TheSettingsDialogKeepsTheClientFoldersOnOkOnly()
        {
            using (frmMain main = new frmMain())
            {
                EditSettings(main, "/opt/r2", "btnOK");
                Assert.Equal("/opt/r2", TestEnvironment.Settings["NAV2009R2_RTCClientFolder"]);
                // Cancel must leave the folder saved by the earlier OK untouched.
                EditSettings(main, "/opt/other", "btnCancel");
                Assert.Equal("/opt/r2", TestEnvironment.Settings["NAV2009R2_RTCClientFolder"]);
            }
        }

        [Fact]
        public void AboutShowsTheProgramsName()
        {
            string shown = null;
            using (frmMain main = new frmMain())
            using (new DialogAnswerer(DialogResult.OK, form =>
            {
                shown = TestEnvironment.Field<Label>(form, "lblProduct").Text;
                TestEnvironment.Field<Button>(form, "btnOK").PerformClick();
            }))
            {
                TestEnvironment.Call(main, "aboutToolStripMenuItem_Click", null, EventArgs.Empty);
            }
            // Only the start is checked, since the label text goes on after the name.
            Assert.StartsWith("NST Manager ", shown);
        }

        [Fact]
        public void TheEventLogListsOnlyTheServersEntries()
        {
            // Both sources are registered under Application if missing, so WriteEntry can log
            // under each. The second source's entry must not appear in the dialog.
            foreach (string source in new[] { "MicrosoftDynamicsNavServer", "SomeOtherSource" })
            {
                if (!EventLog.SourceExists(source))
                {
                    EventLog.CreateEventSource(source, "Application");
                }
            }
            EventLog.WriteEntry("MicrosoftDynamicsNavServer", "Server started", EventLogEntryType.Warning);
            EventLog.WriteEntry("SomeOtherSource", "Unrelated");

            using (frmMain main = new frmMain())
            {
                TestEnvironment.Call(main, "showEventLogToolStripMenuItem_Click", null, EventArgs.Empty);
                using (ApplicationEventLogDialog dialog = Application.OpenForms.OfType<ApplicationEventLogDialog>().Single())
                {
                    // Single fails if the unrelated entry is listed too. Sub-items 0, 2 and 3 hold
                    // type, source and message; sub-item 1 is not checked.
                    ListViewItem entry = TestEnvironment.Field<ListView>(dialog, "lvEntries").Items.Cast<ListViewItem>().Single();
                    Assert.Equal(new[] { "Warning", "MicrosoftDynamicsNavServer", "Server started" },
                        new[] { entry.SubItems[0].Text, entry.SubItems[2].Text, entry.SubItems[3].Text });
                }
            }
        }
    }
}
