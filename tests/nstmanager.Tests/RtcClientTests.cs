/*
 * Installs a tier through NSTServiceController and opens a frmMain with it selected, then drives
 * Run RTC Client from the menu and the tray through TestEnvironment. Each client launch adds a
 * line to the file at TestEnvironment.ClientArguments, so a test counts the lines before acting
 * and polls for the new one, since a launch can land after the handler returns. Companies and the
 * database version come from the databases at TestEnvironment.DatabaseServer. Errors are checked
 * as the message texts DialogAnswerer collects.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using nstmanager.nstservices;
using Xunit;

namespace nstmanager.Tests
{
    /// <summary>
    /// The database version, the companies and Run RTC Client, against the SQL Server stand-in.
    /// </summary>
    public class RtcClientTests
    {
        public RtcClientTests() { TestEnvironment.Init(); }

        private static void SetClientFolder(string folder)
        {
            // Save stores the folder where the main window later looks for the client executable.
            TestEnvironment.Settings["NAV2009R2_RTCClientFolder"] = folder;
            TestEnvironment.Settings.Save();
        }

        /// <summary>
        /// A main window whose tier, installed with its database settings, is selected and running.
        /// </summary>
        private static frmMain MainWithRunningTier(string name, string databaseServer, string database)
        {
            string folder = TestEnvironment.NewServerFolder(name);
            NSTService draft = new NSTService();
            draft.Name = name;
            draft.DisplayName = "NAV " + name;
            draft.ExecutablePath = folder;
            // Database server and name go into the draft before install, so the tier the window
            // later reads points at the chosen database.
            draft.Properties.DatabaseServer = databaseServer;
            draft.Properties.DatabaseName = database;
            draft.Properties.ServerInstance = name;
            string[] errors;
            // Install must succeed here, or every test built on this window would fail later for
            // an unclear reason.
            Assert.True(NSTServiceController.InstallNSTService(draft, true, null, false, out errors));

            frmMain main = new frmMain();
            main.Show();
            // Selecting the node loads the tier into the window, which is what reads its database
            // version in the first test.
            TestEnvironment.Field<TreeView>(main, "trvServices").SelectedNode = ServiceTierTests.Node(main, "NAV " + name);
            return main;
        }

        private static string[] ClientRuns()
        {
            // A missing file means no run yet, so counts start at zero.
            return File.Exists(TestEnvironment.ClientArguments) ? File.ReadAllLines(TestEnvironment.ClientArguments) : new string[0];
        }

        private static string NextClientRun(int runsBefore)
        {
            // Polls every 100 ms for up to 100 rounds, about ten seconds, until there are more
            // lines than runsBefore. It returns the one new line, null if none came in time, and
            // throws if more than one came.
            for (int wait = 0; wait < 100 && ClientRuns().Length == runsBefore; wait++)
            {
                Thread.Sleep(100);
            }
            return ClientRuns().Skip(runsBefore).SingleOrDefault();
        }

        [Fact]
        public void SelectingATierReadsItsDatabaseVersion()
        {
            using (frmMain main = MainWithRunningTier("Versioned", TestEnvironment.DatabaseServer, "Demo"))
            {
                NSTService shown = (NSTService)TestEnvironment.Field<PropertyGrid>(main, "pgService").SelectedObject;
                Assert.Equal(NSTDatabaseVersion.NAV2009R2, shown.DatabaseVersion);
            }
        }

        [Fact]
        public void RunRtcClientOpensTheChosenCompanyAndCancelOpensNone()
        {
            SetClientFolder(TestEnvironment.ClientFolder);
            using (frmMain main = MainWithRunningTier("Runner", TestEnvironment.DatabaseServer, "Demo"))
            {
                int runs = ClientRuns().Length;
                using (new DialogAnswerer(DialogResult.OK, form =>
                {
                    // Demo holds two companies; index 1 is CRONUS Test, the name that ends the URL
                    // below.
                    Assert.Equal(2, TestEnvironment.Field<ListBox>(form, "lstCompanies").Items.Count);
                    TestEnvironment.Field<ListBox>(form, "lstCompanies").SelectedIndex = 1;
                    TestEnvironment.Field<Button>(form, "btnOK").PerformClick();
                }))
                {
                    TestEnvironment.Call(main, "runRTCClientToolStripMenuItem_Click", null, EventArgs.Empty);
                }
                Assert.Equal("DynamicsNAV://localhost/Runner/CRONUS Test/", NextClientRun(runs));

                // Cancel must launch nothing. There is no new line to poll for, so a fixed
                // half-second sleep gives a late run time to show before the count is checked.
                using (new DialogAnswerer(DialogResult.OK, form => TestEnvironment.Field<Button>(form, "btnCancel").PerformClick()))
                {
                    TestEnvironment.Call(main, "runRTCClientToolStripMenuItem_Click", null, EventArgs.Empty);
                }
                Thread.Sleep(500);
                Assert.Equal(runs + 1, ClientRuns().Length);
            }
        }

        [Fact]
        public void TheTrayRunsTheClientForTheOnlyCompanyDirectly()
        {
            SetClientFolder(TestEnvironment.ClientFolder);
            using (frmMain main = MainWithRunningTier("TrayRunner", TestEnvironment.DatabaseServer, "Single"))
            using (DialogAnswerer answers = new DialogAnswerer(DialogResult.OK, form => form.DialogResult = DialogResult.Cancel))
            {
                int runs = ClientRuns().Length;
                TestEnvironment.Call(main, "BuildNotifyContextMenu");
                ToolStripMenuItem tier = TestEnvironment.Field<ContextMenuStrip>(main, "cnmNotifyIcon").Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "NAV TrayRunner");
                // Index 2 is the last of the three items a running tier's tray submenu holds.
                tier.DropDownItems[2].PerformClick();

                Assert.Equal("DynamicsNAV://localhost/TrayRunner/Only Company/", NextClientRun(runs));
                Assert.Empty(answers.Messages);
            }
        }

        [Fact]
        public void AnUnknownVersionAndAFolderWithoutTheClientAreReported()
        {
            // Port 0 makes the OS pick a free port. Stopping the listener leaves nothing there, so
            // the Down tier's database server cannot be reached and its version stays unknown.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            // Root holds no client executable, so the NoClient tier gets as far as the launch and
            // fails with NSTCouldNotLocateRtcClient formatted with Root.
            SetClientFolder(TestEnvironment.Root);
            using (frmMain down = MainWithRunningTier("Down", "127.0.0.1," + closedPort, "Demo"))
            using (frmMain up = MainWithRunningTier("NoClient", TestEnvironment.DatabaseServer, "Demo"))
            using (DialogAnswerer answers = new DialogAnswerer(DialogResult.OK))
            {
                TestEnvironment.Call(down, "runRTCClientToolStripMenuItem_Click", null, EventArgs.Empty);
                TestEnvironment.Call(up, "runRTCClientToolStripMenuItem_Click", null, EventArgs.Empty);

                // The expected second message nests the NSTErrors text inside the
                // CouldNotRunRtcClient format. The two messages come in the order the windows were
                // asked: Down first, then NoClient.
                string missing = String.Format(TestEnvironment.Text(typeof(NSTService).Assembly.GetType("nstmanager.nstservices.NSTErrors"), "NSTCouldNotLocateRtcClient"), TestEnvironment.Root);
                Assert.Equal(new[]
                {
                    TestEnvironment.Text(TestEnvironment.Strings, "CannotRunRtc"),
                    String.Format(TestEnvironment.Text(TestEnvironment.Strings, "CouldNotRunRtcClient"), missing)
                }, answers.Messages);
            }
        }

        [Fact]
        public void TheClassicClientUrlTakesTheFirstCompanyWhenNoneIsGiven()
        {
            // No company is given, so the formatter takes Demo's first company and reports it
            // through Company. The path is joined to finsql.exe with a backslash even for a
            // Unix-style folder.
            NSTClientURLFormatter formatter = new NSTClientURLFormatter("/opt/classic", TestEnvironment.DatabaseServer, "Demo", true, "", "", "", "Classic");
            Assert.Equal("\"/opt/classic\\finsql.exe\" servername=" + TestEnvironment.DatabaseServer + ", database=Demo, company=CRONUS International Ltd.",
                formatter.GetClassicClientUrl());
            Assert.Equal("CRONUS International Ltd.", formatter.Company);
        }
    }
}
