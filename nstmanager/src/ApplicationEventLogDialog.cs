/*
 * Dialog that reads the local Application event log when it loads. For each entry whose source
 * equals SourceFilter, it shows the type, time, source and message as one row in detail view.
 * Nothing is read before the Load event fires.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace nstmanager.ui
{
    /// <summary>
    /// Tools > Show Event Log: the Application event log's entries written under SourceFilter.
    /// </summary>
    public class ApplicationEventLogDialog : Form
    {
        private ListView lvEntries;

        public ApplicationEventLogDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The event source whose entries are listed; set before the dialog is shown.
        /// </summary>
        public string SourceFilter { get; set; }

        /// <summary>
        /// The newest entries come first.
        /// </summary>
        private void ApplicationEventLogDialog_Load(object sender, EventArgs e)
        {
            Text = String.Format("Application Event Log - {0}", SourceFilter);
            using (EventLog Log = new EventLog("Application"))
            {
                foreach (EventLogEntry Entry in Log.Entries)
                {
                    // The source match is exact and case-sensitive, since string == compares
                    // ordinally.
                    if (Entry.Source == SourceFilter)
                    {
                        // Entries are enumerated oldest first, so each match is inserted at the
                        // top instead of appended. Matches A, B, C end up listed as C, B, A.
                        lvEntries.Items.Insert(0, new ListViewItem(new string[] {
                            Entry.EntryType.ToString(),
                            Entry.TimeGenerated.ToString(),
                            Entry.Source,
                            Entry.Message }));
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            this.lvEntries = new ListView();
            this.SuspendLayout();

            this.lvEntries.Columns.Add("Type", 80);
            this.lvEntries.Columns.Add("Time", 130);
            this.lvEntries.Columns.Add("Source", 160);
            this.lvEntries.Columns.Add("Message", 400);
            this.lvEntries.Dock = DockStyle.Fill;
            this.lvEntries.FullRowSelect = true;
            this.lvEntries.Name = "lvEntries";
            this.lvEntries.View = View.Details;

            this.ClientSize = new Size(780, 400);
            this.Controls.Add(this.lvEntries);
            this.Name = "ApplicationEventLogDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.ApplicationEventLogDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
