using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace nstmanager.Tests
{
    /// <summary>
    /// One registry, event log and server folder of the tests' own for the whole run.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "nstmanager-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string ServerFolder = NewServerFolder("server");
        public static readonly string ClientFolder = Path.Combine(Root, "client");
        public static readonly string ClientArguments = Path.Combine(ClientFolder, "args.txt");
        public static readonly stubs.TdsServer SqlServer = new stubs.TdsServer(0, Path.Combine(Root, "databases"));

        static TestEnvironment()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Table("Demo", "$ndo$dbproperty", "databaseversionno", "60200");
            Table("Demo", "Company", "Name", "CRONUS International Ltd.", "CRONUS Test");
            Table("Single", "$ndo$dbproperty", "databaseversionno", "60200");
            Table("Single", "Company", "Name", "Only Company");
            SqlServer.Start();
            File.WriteAllText(Path.Combine(Root, "ntlm-users"), "TESTS:tester:unchecked\n");
            Environment.SetEnvironmentVariable("NTLM_USER_FILE", Path.Combine(Root, "ntlm-users"));

            Directory.CreateDirectory(ClientFolder);
            string client = Path.Combine(ClientFolder, "Microsoft.Dynamics.Nav.Client.exe");
            File.WriteAllText(client, "#!/bin/sh\nprintf '%s\\n' \"$*\" >> \"$(dirname \"$0\")/args.txt\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + client).WaitForExit();

            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "home"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Root, "eventlog"));
        }

        public static void Init() { }

        /// <summary>
        /// A folder of its own holding the server executable's placeholder.
        /// </summary>
        public static string NewServerFolder(string name)
        {
            string folder = Path.Combine(Root, name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Microsoft.Dynamics.Nav.Server.exe"), "placeholder");
            return folder;
        }

        public static System.Configuration.ApplicationSettingsBase Settings
        {
            get { return (System.Configuration.ApplicationSettingsBase)typeof(frmMain).Assembly.GetType("nstmanager.settings").GetProperty("Default").GetValue(null); }
        }

        private static void Table(string database, string table, params string[] lines)
        {
            Directory.CreateDirectory(Path.Combine(Root, "databases", database));
            File.WriteAllLines(Path.Combine(Root, "databases", database, table), lines);
        }

        /// <summary>
        /// The SQL Server stand-in's address, as a tier's DatabaseServer setting names it.
        /// </summary>
        public static string DatabaseServer { get { return "127.0.0.1," + SqlServer.Port; } }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// An internal resource text of the program, as its resource class gives it.
        /// </summary>
        public static string Text(Type resourceClass, string name)
        {
            return (string)resourceClass.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public static Type TextConst { get { return typeof(nstservices.NSTService).Assembly.GetType("nstmanager.nstservices.NSTTextConst"); } }
        public static Type Strings { get { return typeof(frmMain).Assembly.GetType("nstmanager.STRINGS"); } }
    }

    /// <summary>
    /// Answers every modal dialog that opens while it lives, so no test waits on one: a message box
    /// gets the given answer and its text is kept; any other dialog is handed to the given action.
    /// </summary>
    public sealed class DialogAnswerer : IDisposable
    {
        private readonly Timer _timer = new Timer();
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();

        public DialogAnswerer(DialogResult messageBoxAnswer, Action<Form> otherDialogs = null)
        {
            _timer.Interval = 50;
            _timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || !_answered.Add(form))
                    {
                        continue;
                    }
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add(TestEnvironment.Field<string>(form, "msgbox_text"));
                        form.DialogResult = messageBoxAnswer;
                    }
                    else if (otherDialogs != null)
                    {
                        // Run after this tick, so that message boxes the dialog shows are answered too.
                        form.BeginInvoke(otherDialogs, form);
                    }
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
