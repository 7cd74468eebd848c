/*
 * Drives frmMain end to end. InstallThroughDialog fills in frmInstallService and clicks Install,
 * Node finds a tier's tree node by the end of its text, and Tier maps a node to its NSTService
 * through the node's Tag. The tests then call the window's private toolbar, menu and tray handlers
 * through TestEnvironment. They check tree icons, toolbar buttons, service status, message texts
 * and the CustomSettings.config written to the tier's folder. Several tests open a second frmMain
 * or reload settings to see what lasts across starts.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using nstmanager.nstservices;
using Xunit;

namespace nstmanager.Tests
{
    /// <summary>
    /// The main window's jobs, run through frmMain and its dialogs as the program joins them.
    /// </summary>
    public class ServiceTierTests
    {
        public ServiceTierTests() { TestEnvironment.Init(); }

        /// <summary>
        /// Installs through the main window's install dialog; null names are left empty.
        /// </summary>
        public static DialogAnswerer InstallThroughDialog(frmMain main, string installType, string tierName, string webServiceName, string folder)
        {
            // The answerer must exist before InstallService runs, since the install dialog opens
            // inside that call.
            DialogAnswerer answerer = new DialogAnswerer(DialogResult.OK, form =>
            {
                TestEnvironment.Field<RadioButton>(form, installType).Checked = true;
                // A null tier name types an empty string. A null web service name leaves that box
                // as the dialog derived it from the tier name.
                TestEnvironment.Field<TextBox>(form, "txtServiceTierName").Text = tierName ?? String.Empty;
                if (webServiceName != null)
                {
                    TestEnvironment.Field<TextBox>(form, "txtWebServiceName").Text = webServiceName;
                }
                TestEnvironment.Field<TextBox>(form, "txtExecutablePath").Text = folder;
                TestEnvironment.Field<CheckBox>(form, "cbST_NetTcpPortSharing").Checked = true;
                TestEnvironment.Call(form, "btnInstall_Click", null, EventArgs.Empty);
                // An install that passes closes the dialog. If validation kept it open, the Cancel
                // result closes it, so InstallService returns instead of waiting on a modal form.
                if (form.Visible)
                {
                    form.DialogResult = DialogResult.Cancel;
                }
            });
            TestEnvironment.Call(main, "InstallService");
            // Returned undisposed so callers can read Messages; each caller disposes it through
            // using.
            return answerer;
        }

        public static TreeNode Node(frmMain main, string text)
        {
            // Searches only the children of the first root node and matches by suffix. This tells
            // "NAV Both" from "NAV Both_WS (Web Service)". It returns null when nothing matches.
            return TestEnvironment.Field<TreeView>(main, "trvServices").Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text.EndsWith(text));
        }

        public static NSTService Tier(frmMain main, TreeNode node)
        {
            // The node's Tag is cast to int and used as the tier's index in the window's
            // nstServices collection.
            return TestEnvironment.Field<NSTServiceCollection>(main, "nstServices")[(int)node.Tag];
        }

        [Fact]
        public void InstallListsTheTiersAndWritesTheirSettings()
        {
            string folder = TestEnvironment.NewServerFolder("install");
            using (frmMain main = new frmMain())
            {
                main.Show();
                // One rbServiceWebTier install gives two tiers, Both and Both_WS; the empty using
                // disposes the answerer at once.
                using (InstallThroughDialog(main, "rbServiceWebTier", "Both", null, folder)) { }

                TreeNode tier = Node(main, "NAV Both");
                TreeNode webService = Node(main, "NAV Both_WS (Web Service)");
                Assert.NotNull(tier);
                Assert.NotNull(webService);
                // Image 2 is the icon a stopped tier gets, as the start and stop test shows, with
                // 1 for running.
                Assert.Equal(2, tier.ImageIndex);
                // The name is listed lower-cased, with the non-HTTP prefix.
                Assert.Equal("microsoftdynamicsnavserver$both", Tier(main, tier).Name);
                Assert.True(Tier(main, tier).NetTcpPortSharing);
                Assert.False(Tier(main, tier).HTTP);
                Assert.True(Tier(main, webService).HTTP);
                Assert.Equal(ServiceBootFlag.AutoStart, Tier(main, tier).BootFlag);
                // Install writes CustomSettings.config into the folder given as the executable
                // path.
                Assert.True(File.Exists(Path.Combine(folder, "CustomSettings.config")));

                // A new window lists the tiers afresh, so this shows the install outlives the
                // first window.
                using (frmMain restarted = new frmMain())
                {
                    restarted.Show();
                    Assert.NotNull(Node(restarted, "NAV Both"));
                }
            }
        }

        [Fact]
        public void TheInstallDialogChecksItsFieldsBeforeInstalling()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                // Each refused input yields exactly one message and installs nothing, as the
                // NoFolder check below confirms.
                using (DialogAnswerer answers = InstallThroughDialog(main, "rbServiceTierOnly", "NoFolder", null, String.Empty))
                {
                    Assert.Equal(new[] { TestEnvironment.Text(TestEnvironment.Strings, "ExecutablePathEmpty") }, answers.Messages);
                }
                using (DialogAnswerer answers = InstallThroughDialog(main, "rbServiceTierOnly", null, null, TestEnvironment.ServerFolder))
                {
                    Assert.Equal(new[] { TestEnvironment.Text(TestEnvironment.Strings, "ServiceTierNameEmpty") }, answers.Messages);
                }
                // With rbWebserviceOnly only the web service name is checked, so the empty tier
                // name raises no message.
                using (DialogAnswerer answers = InstallThroughDialog(main, "rbWebserviceOnly", null, String.Empty, TestEnvironment.ServerFolder))
                {
                    Assert.Equal(new[] { TestEnvironment.Text(TestEnvironment.Strings, "WebServiceNameEmpty") }, answers.Messages);
                }
                Assert.Null(Node(main, "NoFolder"));

                using (InstallThroughDialog(main, "rbServiceTierOnly", "Taken", null, TestEnvironment.ServerFolder)) { }
                // Taken already exists, so installing both fails with one message. The web service
                // half, Taken_WS, must not be left installed either.
                using (DialogAnswerer answers = InstallThroughDialog(main, "rbServiceWebTier", "Taken", null, TestEnvironment.ServerFolder))
                {
                    Assert.Single(answers.Messages);
                }
                // Checked against the service list itself rather than the tree.
                Assert.DoesNotContain(ServiceController.GetServices(), s => s.ServiceName == "microsoftdynamicsnavws$taken_ws");

                using (frmInstallService dialog = new frmInstallService())
                using (DialogAnswerer answers = new DialogAnswerer(DialogResult.OK))
                {
                    // Called directly, with a folder lacking the server executable and with one
                    // holding it; the answerer takes any message the failing call shows.
                    Assert.False((bool)TestEnvironment.Call(dialog, "ValidateExecutablePath", TestEnvironment.Root));
                    Assert.True((bool)TestEnvironment.Call(dialog, "ValidateExecutablePath", TestEnvironment.ServerFolder));
                }
            }
        }

        [Fact]
        public void DeleteAsksFirstAndDropsTheTier()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                using (InstallThroughDialog(main, "rbServiceTierOnly", "Doomed", null, TestEnvironment.ServerFolder)) { }
                TreeView tree = TestEnvironment.Field<TreeView>(main, "trvServices");

                tree.SelectedNode = Node(main, "NAV Doomed");
                // Answering No keeps the tier; exactly one question is asked either way.
                using (DialogAnswerer answers = new DialogAnswerer(DialogResult.No))
                {
                    TestEnvironment.Call(main, "tsbDeleteService_Click", null, EventArgs.Empty);
                    Assert.Single(answers.Messages);
                }
                Assert.NotNull(Node(main, "NAV Doomed"));

                tree.SelectedNode = Node(main, "NAV Doomed");
                using (DialogAnswerer answers = new DialogAnswerer(DialogResult.Yes))
                {
                    TestEnvironment.Call(main, "tsbDeleteService_Click", null, EventArgs.Empty);
                    Assert.Single(answers.Messages);
                }
                Assert.Null(Node(main, "NAV Doomed"));
                // Delete removes the service itself, not just the tree node.
                Assert.DoesNotContain(ServiceController.GetServices(), s => s.ServiceName == "microsoftdynamicsnavserver$doomed");
            }
        }

        [Fact]
        public void StartStopAndRestartFollowInTheTreeAndToolbar()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                using (InstallThroughDialog(main, "rbServiceTierOnly", "Switch", null, TestEnvironment.ServerFolder)) { }
                TreeView tree = TestEnvironment.Field<TreeView>(main, "trvServices");
                ToolStripButton start = TestEnvironment.Field<ToolStripButton>(main, "tsbStart");
                ToolStripButton stop = TestEnvironment.Field<ToolStripButton>(main, "tsbStop");
                tree.SelectedNode = Node(main, "NAV Switch");

                // The only message expected while this answerer is open is the refusal to start a
                // running tier.
                using (DialogAnswerer answers = new DialogAnswerer(DialogResult.OK))
                {
                    TestEnvironment.Call(main, "tsbStart_Click", null, EventArgs.Empty);
                    // After a start, icon 1 and only Stop enabled; after a stop, icon 2 and only
                    // Start enabled.
                    Assert.Equal(1, tree.SelectedNode.ImageIndex);
                    Assert.False(start.Enabled);
                    Assert.True(stop.Enabled);

                    TestEnvironment.Call(main, "tsmRestart_Click", null, EventArgs.Empty);
                    Assert.Equal(ServiceControllerStatus.Running, Tier(main, tree.SelectedNode).Status);

                    // The menu's Start on a running tier must report NSTAlreadyStarted.
                    TestEnvironment.Call(main, "startToolStripMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { TestEnvironment.Text(TestEnvironment.TextConst, "NSTAlreadyStarted") }, answers.Messages);

                    TestEnvironment.Call(main, "tsbStop_Click", null, EventArgs.Empty);
                    Assert.Equal(2, tree.SelectedNode.ImageIndex);
                    Assert.True(start.Enabled);
                    Assert.False(stop.Enabled);
                }
            }
        }

        [Fact]
        public void EditedSettingsAreSavedOnThePromptAndLoadedBack()
        {
            string folder = TestEnvironment.NewServerFolder("grid");
            string file = Path.Combine(folder, "CustomSettings.config");
            using (frmMain main = new frmMain())
            {
                main.Show();
                using (InstallThroughDialog(main, "rbServiceTierOnly", "Grid", null, folder)) { }
                TreeView tree = TestEnvironment.Field<TreeView>(main, "trvServices");
                tree.SelectedNode = Node(main, "NAV Grid");
                NSTService tier = Tier(main, tree.SelectedNode);

                tier.Properties.DatabaseName = "Edited";
                // The grid's change handler is called by hand, because setting the property in
                // code does not raise it. This is what marks the tier as edited.
                TestEnvironment.Call(main, "pgSettings_PropertyValueChanged", null, null);
                using (DialogAnswerer answers = new DialogAnswerer(DialogResult.Yes))
                {
                    // Leaving the edited tier by selecting the root asks once whether to save. Yes
                    // writes the new database name to the file.
                    tree.SelectedNode = tree.Nodes[0];
                    Assert.Single(answers.Messages);
                }
                Assert.Contains("value=\"Edited\"", File.ReadAllText(file));

                tree.SelectedNode = Node(main, "NAV Grid");
                tier.Properties.DatabaseName = "Unsaved";
                using (new DialogAnswerer(DialogResult.Yes))
                {
                    // Load rereads the file, so the unsaved value is replaced by the saved Edited;
                    // Yes answers any prompt it raises.
                    TestEnvironment.Call(main, "loadtoolStripMenuItem_Click", null, EventArgs.Empty);
                }
                Assert.Equal("Edited", tier.Properties.DatabaseName);

                tier.Properties.DatabaseName = "Saved";
                using (new DialogAnswerer(DialogResult.Yes))
                {
                    TestEnvironment.Call(main, "saveSettingsToolStripMenuItem_Click", null, EventArgs.Empty);
                }
                Assert.Contains("value=\"Saved\"", File.ReadAllText(file));
            }
        }

        [Fact]
        public void ARefreshAsksForTheEditedTierAndAFailedOneKeepsTheTree()
        {
            string folder = TestEnvironment.NewServerFolder("refresh");
            using (frmMain main = new frmMain())
            {
                main.Show();
                using (InstallThroughDialog(main, "rbServiceTierOnly", "Refresh", null, folder)) { }
                TreeView tree = TestEnvironment.Field<TreeView>(main, "trvServices");
                tree.SelectedNode = Node(main, "NAV Refresh");
                // The edit plus the handler call leave unsaved changes, so the refresh below asks
                // first.
                Tier(main, tree.SelectedNode).Properties.DatabaseName = "Pending";
                TestEnvironment.Call(main, "pgSettings_PropertyValueChanged", null, null);
                using (DialogAnswerer answers = new DialogAnswerer(DialogResult.Yes))
                {
                    TestEnvironment.Call(main, "tsbRefreshList_Click", null, EventArgs.Empty);
                    // The prompt names the tier by its display name.
                    Assert.EndsWith("NAV Refresh have changed. Save them?", answers.Messages.Single());
                }
                Assert.Contains("value=\"Pending\"", File.ReadAllText(Path.Combine(folder, "CustomSettings.config")));

                // A service key that the service control manager stand-in cannot read fails the load.
                string unreadable = Path.Combine(TestEnvironment.Root, "registry", "LocalMachine", "system", "currentcontrolset", "services", new string('x', 230));
                // The directory is placed where the registry keeps the services key under
                // TestEnvironment.Root, with lower-cased path parts. finally removes it, so later
                // loads work again.
                Directory.CreateDirectory(unreadable);
                try
                {
                    using (DialogAnswerer answers = new DialogAnswerer(DialogResult.OK))
                    {
                        TestEnvironment.Call(main, "tsbRefreshList_Click", null, EventArgs.Empty);
                        // The failed refresh shows exactly one message.
                        Assert.Single(answers.Messages);
                    }
                    tree.SelectedNode = Node(main, "NAV Refresh");
                    // The tier listed before the failed refresh is still there, with the Pending
                    // value it had.
                    Assert.Equal("Pending", Tier(main, tree.SelectedNode).Properties.DatabaseName);
                }
                finally
                {
                    Directory.Delete(unreadable);
                }
            }
        }

        [Fact]
        public void TheTrayMenuStartsAndStopsEachTier()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                using (InstallThroughDialog(main, "rbServiceTierOnly", "Tray", null, TestEnvironment.ServerFolder)) { }

                // What minimizing builds; Xvfb has no window manager to minimize the window.
                TestEnvironment.Call(main, "BuildNotifyContextMenu");
                ContextMenuStrip tray = TestEnvironment.Field<ContextMenuStrip>(main, "cnmNotifyIcon");
                // Looked up anew at each use, since the submenu's items change after each click.
                Func<ToolStripMenuItem> trayTier = () => tray.Items.OfType<ToolStripMenuItem>().Single(i => i.Text.EndsWith("NAV Tray"));
                // A stopped tier's submenu holds one item, which starts it; a running tier's holds
                // three, the first of which stops it.
                Assert.Single(trayTier().DropDownItems);

                trayTier().DropDownItems[0].PerformClick();
                Assert.Equal(ServiceControllerStatus.Running, Tier(main, Node(main, "NAV Tray")).Status);
                Assert.Equal(1, Node(main, "NAV Tray").ImageIndex);
                Assert.Equal(3, trayTier().DropDownItems.Count);

                trayTier().DropDownItems[0].PerformClick();
                Assert.Equal(ServiceControllerStatus.Stopped, Tier(main, Node(main, "NAV Tray")).Status);
                // Exit stays the last item of the tray menu.
                Assert.Equal("Exit", tray.Items[tray.Items.Count - 1].Text);
            }
        }

        [Fact]
        public void MinimizeOnStartupIsKeptAcrossStarts()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                // Checking the menu item alone must store the option; the reload and the second
                // window check that it did.
                TestEnvironment.Field<ToolStripMenuItem>(main, "MOStoolStripMenuItem").Checked = true;
            }
            TestEnvironment.Settings.Reload();
            using (frmMain restarted = new frmMain())
            {
                // Checked before Show: with the option on, the new window starts as a tray icon
                // with no taskbar entry.
                Assert.True(TestEnvironment.Field<NotifyIcon>(restarted, "notifyIcon1").Visible);
                Assert.False(restarted.ShowInTaskbar);
                restarted.Show();
                // Unchecked again so later tests start with the option off.
                TestEnvironment.Field<ToolStripMenuItem>(restarted, "MOStoolStripMenuItem").Checked = false;
            }
        }
    }
}
