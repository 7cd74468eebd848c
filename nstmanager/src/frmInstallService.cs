/*
 * Collects the settings for installing a service tier, a web service, or both from one executable
 * folder, and hands each one as an NSTService to NSTServiceController.InstallNSTService. The three
 * type radio buttons drive SetEnabled, which switches the group boxes on and off. Edits to the
 * name boxes fill the display names and, in combined mode, derive the web service name. The
 * Install click checks the inputs, installs the service tier before the web service, and reports
 * the outcome through DialogResult before closing.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using nstmanager.nstservices;

namespace nstmanager
{
    public partial class frmInstallService : Form
    {
        /// <summary>
        /// Stays null unless the caller assigns it, and is passed unchanged to every
        /// InstallNSTService call.
        /// </summary>
        public NSTServiceCollection collection = null;

        public frmInstallService()
        {
            InitializeComponent();
        }

        private void frmInstallService_Load(object sender, EventArgs e)
        {
            // The designer only sets placeholder captions, so the real captions are filled from
            // STRINGS here.
            rbServiceTierOnly.Text = STRINGS.InstallType1;
            rbServiceWebTier.Text = STRINGS.InstallType2;
            rbWebserviceOnly.Text = STRINGS.InstallType3;

            cbST_NetTcpPortSharing.Text = STRINGS.NetTcpPortSharing;
            cbWS_NetTcpPortSharing.Text = STRINGS.NetTcpPortSharing;

            rbServiceTierOnly.Checked = true;

            Text = STRINGS.InstallCaption;

            // Called explicitly so the group states do not depend on the Checked assignment above
            // having raised a CheckedChanged event.
            SetEnabled();
        }

        /// <summary>
        /// Enables the group boxes that match the selected install type. The executable group stays
        /// enabled for all three types. If no button is checked, nothing changes.
        /// </summary>
        private void SetEnabled()
        {
            if (rbServiceTierOnly.Checked)
            {
                grbServiceTier.Enabled = true;
                grbWebService.Enabled = false;
                grbExecutablePath.Enabled = true;
            }
            else if (rbServiceWebTier.Checked)
            {
                grbServiceTier.Enabled = true;
                grbWebService.Enabled = true;
                grbExecutablePath.Enabled = true;
            }
            else if (rbWebserviceOnly.Checked)
            {
                grbServiceTier.Enabled = false;
                grbWebService.Enabled = true;
                grbExecutablePath.Enabled = true;
            }
        }

        /// <summary>
        /// SetEnabled reads all three buttons, so whichever button raises the event, the call
        /// reflects the current selection.
        /// </summary>
        private void rbServiceTierOnly_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabled();
        }

        private void rbServiceWebTier_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabled();
        }

        private void rbWebserviceOnly_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabled();
        }

        /// <summary>
        /// Close runs only when the user answers Yes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(STRINGS.CancelInstallConfirmation, STRINGS.Question,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Close();
            }
        }

        /// <summary>
        /// In combined mode the web service name is derived from this one: typing "NAV1" sets it to
        /// "NAV1_WS", and clearing this box clears it. Writing that box raises its own TextChanged,
        /// which refreshes the web display name. The service tier display name is rebuilt in every
        /// mode as the STRINGS prefix, a space, then the name.
        /// </summary>
        private void txtServiceTierName_TextChanged(object sender, EventArgs e)
        {
            if (rbServiceWebTier.Checked)
            {
                if (txtServiceTierName.Text != String.Empty)
                {
                    txtWebServiceName.Text = String.Format("{0}_WS", txtServiceTierName.Text);
                }
                else
                {
                    txtWebServiceName.Text = String.Empty;
                }
            }
            txtServiceTierDisplayName.Text = String.Format("{0} {1}",
                STRINGS.MicrosoftDynamicsNAV, txtServiceTierName.Text);
        }

        /// <summary>
        /// A folder is copied into the read-only path box only when it passes
        /// ValidateExecutablePath. Otherwise an error is shown and the previous path is kept.
        /// </summary>
        private void btnBrowseExecPath_Click(object sender, EventArgs e)
        {
            DialogResult result = BrowseExecPathDlg.ShowDialog();

            if (result == DialogResult.OK)
            {
                if (!ValidateExecutablePath(BrowseExecPathDlg.SelectedPath))
                {
                    MessageBox.Show(String.Format(STRINGS.ExecutableNotFound, 
                        STRINGS.DefaultServiceTierExecutable, BrowseExecPathDlg.SelectedPath), 
                        STRINGS.ExecutableNotFound, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                txtExecutablePath.Text = BrowseExecPathDlg.SelectedPath;
            }
        }

        /// <summary>
        /// Joins the folder and the default executable file name with a backslash and checks that
        /// the file exists. For example, "C:\Svc" is checked as "C:\Svc\" followed by that name.
        /// </summary>
        private bool ValidateExecutablePath(string Path)
        {
            if (!System.IO.File.Exists(String.Format(@"{0}\{1}",
                Path, STRINGS.DefaultServiceTierExecutable)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The checks run in order: executable path, then whichever names the selected type needs.
        /// The first failure shows an error and returns without closing the form.
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            string[] retMessages = null;

            if (txtExecutablePath.Text == String.Empty)
            {
                MessageBox.Show(STRINGS.ExecutablePathEmpty, STRINGS.Exception,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (rbServiceTierOnly.Checked || rbServiceWebTier.Checked)
            {
                if (txtServiceTierName.Text == String.Empty)
                {
                    MessageBox.Show(STRINGS.ServiceTierNameEmpty, STRINGS.Exception,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            if (rbServiceWebTier.Checked || rbWebserviceOnly.Checked)
            {
                if (txtWebServiceName.Text == String.Empty)
                {
                    MessageBox.Show(STRINGS.WebServiceNameEmpty, STRINGS.Exception,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            
            // The service tier is installed with HTTP false and the web service with HTTP true.
            // Both are set to AutoStart and use the same executable path.
            if (rbServiceTierOnly.Checked || rbServiceWebTier.Checked)
            {
                NSTService serviceTierInstance = new NSTService();
                
                serviceTierInstance.Name = txtServiceTierName.Text;
                serviceTierInstance.DisplayName = txtServiceTierDisplayName.Text;
                serviceTierInstance.ExecutablePath = txtExecutablePath.Text;
                serviceTierInstance.BootFlag = ServiceBootFlag.AutoStart;
                serviceTierInstance.NetTcpPortSharing = cbST_NetTcpPortSharing.Checked;
                serviceTierInstance.HTTP = false;

                // A non-null retMessages means the install failed. Its messages are joined one per
                // line into the error text.
                NSTServiceController.InstallNSTService(serviceTierInstance, false, collection, false, out retMessages);
                if (retMessages != null)
                {
                    StringBuilder retMessage = new StringBuilder();

                    foreach (string msg in retMessages)
                    {
                        retMessage.Append(msg);
                        retMessage.Append(Environment.NewLine);
                    }

                    MessageBox.Show(String.Format(STRINGS.CouldNotInstall, 
                        serviceTierInstance.Name, retMessage.ToString()),
                        STRINGS.Exception, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // Abort is set instead of returning, so the final Close still runs; the web
                    // service step below is skipped.
                    DialogResult = DialogResult.Abort;
                }

                serviceTierInstance.AssociatedService();
            }
  
            // A service tier install that set Abort above leaves the combined type without its
            // web service.
            if ((rbServiceWebTier.Checked || rbWebserviceOnly.Checked) && DialogResult != DialogResult.Abort)
            {
                NSTService webserviceInstance = new NSTService();

                webserviceInstance.Name = txtWebServiceName.Text;
                webserviceInstance.DisplayName = txtWebserviceDisplayName.Text;
                webserviceInstance.ExecutablePath = txtExecutablePath.Text;
                webserviceInstance.BootFlag = ServiceBootFlag.AutoStart;
                webserviceInstance.NetTcpPortSharing = cbWS_NetTcpPortSharing.Checked;
                webserviceInstance.HTTP = true;

                NSTServiceController.InstallNSTService(webserviceInstance, false, collection, false, out retMessages);
                if (retMessages != null)
                {
                    StringBuilder retMessage = new StringBuilder();

                    foreach (string msg in retMessages)
                    {
                        retMessage.Append(msg);
                        retMessage.Append(Environment.NewLine);
                    }

                    MessageBox.Show(String.Format(STRINGS.CouldNotInstall,
                        webserviceInstance.Name, retMessage.ToString()),
                        STRINGS.Exception, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    DialogResult = DialogResult.Abort;
                }

                webserviceInstance.AssociatedService();
            }

            // DialogResult becomes OK only when no install set Abort. Every path that reaches this
            // point closes the form, so the caller reads the outcome from DialogResult.
            if (DialogResult != DialogResult.Abort)
            {
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        /// <summary>
        /// The web display name gets the same prefix as the service tier display name. This also
        /// runs when the service tier handler writes the web service name.
        /// </summary>
        private void txtWebServiceName_TextChanged(object sender, EventArgs e)
        {
            txtWebserviceDisplayName.Text = String.Format("{0} {1}",
                STRINGS.MicrosoftDynamicsNAV, txtWebServiceName.Text);

        }
    }
}
