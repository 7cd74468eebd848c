/*
 * Modal dialog that lists company names in a list box. The caller sets Companies, shows the form,
 * and on OK reads SelectedCompany. Enter and Escape act as the OK and Cancel buttons, which close
 * the form with their DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace nstmanager.ui
{
    /// <summary>
    /// Lets the user pick one of the companies of a database before the RTC client is run.
    /// </summary>
    public class frmCompanySelect : Form
    {
        private ListBox lstCompanies;
        private Button btnOK;
        private Button btnCancel;

        public frmCompanySelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The companies to choose from; the first one is selected.
        /// </summary>
        public String[] Companies
        {
            set
            {
                lstCompanies.Items.Clear();
                lstCompanies.Items.AddRange(value);
                if (lstCompanies.Items.Count > 0)
                {
                    lstCompanies.SelectedIndex = 0;
                }
            }
        }

        public String SelectedCompany
        {
            get
            {
                // Null when Companies was empty or never set, since then nothing was ever
                // selected.
                return (String)lstCompanies.SelectedItem;
            }
        }

        private void InitializeComponent()
        {
            this.lstCompanies = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lstCompanies.Location = new Point(12, 12);
            this.lstCompanies.Name = "lstCompanies";
            this.lstCompanies.Size = new Size(260, 160);

            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(116, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "&OK";

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "&Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 215);
            this.Controls.Add(this.lstCompanies);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompanySelect";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Company";
            this.ResumeLayout(false);
        }
    }
}
