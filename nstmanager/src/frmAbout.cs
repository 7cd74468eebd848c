/*
 * Shows the product name with Application.ProductVersion. The single button is both the accept and
 * the cancel button, so Enter and Escape close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace nstmanager
{
    /// <summary>
    /// Help > About: the program's name and version.
    /// </summary>
    public class frmAbout : Form
    {
        private Label lblProduct;
        private Button btnOK;

        public frmAbout()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();

            this.lblProduct.Location = new Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new Size(256, 40);
            this.lblProduct.Text = String.Format("{0} {1}", STRINGS.NSTManager, Application.ProductVersion);

            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(193, 60);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "&OK";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(280, 95);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}
