/*
 * Dialog for three client folder paths kept in the application settings. The constructor copies
 * the saved values into text boxes. OK writes all three back and saves them, while Cancel, Escape
 * or closing the window saves nothing. Each folder row is a label, a text box and a browse button
 * built in code. Each button keeps its text box in Tag, so one click handler serves all three
 * rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace nstmanager
{
    /// <summary>
    /// File > Settings: the folders of the classic and RTC clients. OK saves them, Cancel leaves
    /// them as they were.
    /// </summary>
    public class frmSettings : Form
    {
        private TextBox txtClassicClientFolder;
        private TextBox txtSP1ClientFolder;
        private TextBox txtR2ClientFolder;
        private FolderBrowserDialog BrowseFolderDlg;
        private Button btnOK;
        private Button btnCancel;

        public frmSettings()
        {
            InitializeComponent();
            txtClassicClientFolder.Text = settings.Default.ClassicClientFolder;
            txtSP1ClientFolder.Text = settings.Default.NAV2009SP1_RTCClientFolder;
            txtR2ClientFolder.Text = settings.Default.NAV2009R2_RTCClientFolder;
        }

        /// <summary>
        /// Runs on a click or on Enter, since the AcceptButton performs the click, before the form
        /// closes with the button's DialogResult OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            settings.Default.ClassicClientFolder = txtClassicClientFolder.Text;
            settings.Default.NAV2009SP1_RTCClientFolder = txtSP1ClientFolder.Text;
            settings.Default.NAV2009R2_RTCClientFolder = txtR2ClientFolder.Text;
            settings.Default.Save();
        }

        /// <summary>
        /// Each browse button fills the text box kept in its Tag.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            TextBox Target = (TextBox)((Button)sender).Tag;
            // The folder dialog opens at the path already typed. If browsing is cancelled, the
            // text box keeps its text.
            BrowseFolderDlg.SelectedPath = Target.Text;
            if (BrowseFolderDlg.ShowDialog() == DialogResult.OK)
            {
                Target.Text = BrowseFolderDlg.SelectedPath;
            }
        }

        /// <summary>
        /// Lays out a row from Top: the label sits at Top, and the text box and button sit 16
        /// pixels lower. Top 56 puts the box at y 72; the rows are placed 44 pixels apart.
        /// </summary>
        private TextBox AddFolderRow(string Caption, int Top)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, Top);
            label.Text = Caption;

            TextBox text = new TextBox();
            text.Location = new Point(12, Top + 16);
            text.Size = new Size(320, 22);

            Button browse = new Button();
            browse.Location = new Point(338, Top + 16);
            browse.Size = new Size(32, 20);
            browse.Text = "...";
            browse.Tag = text;
            browse.Click += new EventHandler(btnBrowse_Click);

            this.Controls.Add(label);
            this.Controls.Add(text);
            this.Controls.Add(browse);
            return text;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BrowseFolderDlg = new FolderBrowserDialog();
            this.txtClassicClientFolder = AddFolderRow("Classic client folder", 12);
            this.txtSP1ClientFolder = AddFolderRow("NAV 2009 SP1 RTC client folder", 56);
            this.txtR2ClientFolder = AddFolderRow("NAV 2009 R2 RTC client folder", 100);

            this.btnOK = new Button();
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(214, 150);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel = new Button();
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(295, 150);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "&Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(382, 185);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
