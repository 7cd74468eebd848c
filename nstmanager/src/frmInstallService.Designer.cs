using System.Windows.Forms;

namespace nstmanager
{
    partial class frmInstallService
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInstallService));
            this.grbType = new System.Windows.Forms.GroupBox();
            this.rbWebserviceOnly = new System.Windows.Forms.RadioButton();
            this.rbServiceWebTier = new System.Windows.Forms.RadioButton();
            this.rbServiceTierOnly = new System.Windows.Forms.RadioButton();
            this.grbServiceTier = new System.Windows.Forms.GroupBox();
            this.txtServiceTierDisplayName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbST_NetTcpPortSharing = new System.Windows.Forms.CheckBox();
            this.txtServiceTierName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.grbWebService = new System.Windows.Forms.GroupBox();
            this.txtWebserviceDisplayName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbWS_NetTcpPortSharing = new System.Windows.Forms.CheckBox();
            this.txtWebServiceName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grbExecutablePath = new System.Windows.Forms.GroupBox();
            this.btnBrowseExecPath = new System.Windows.Forms.Button();
            this.txtExecutablePath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.BrowseExecPathDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.grbType.SuspendLayout();
            this.grbServiceTier.SuspendLayout();
            this.grbWebService.SuspendLayout();
            this.grbExecutablePath.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbType
            // 
            this.grbType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.grbType.Controls.Add(this.rbWebserviceOnly);
            this.grbType.Controls.Add(this.rbServiceWebTier);
            this.grbType.Controls.Add(this.rbServiceTierOnly);
            this.grbType.Location = new System.Drawing.Point(12, 12);
            this.grbType.Name = "grbType";
            this.grbType.Size = new System.Drawing.Size(370, 88);
            this.grbType.TabIndex = 0;
            this.grbType.TabStop = false;
            this.grbType.Text = "Type";
            // 
            // rbWebserviceOnly
            // 
            this.rbWebserviceOnly.AutoSize = true;
            this.rbWebserviceOnly.Location = new System.Drawing.Point(6, 65);
            this.rbWebserviceOnly.Name = "rbWebserviceOnly";
            this.rbWebserviceOnly.Size = new System.Drawing.Size(94, 17);
            this.rbWebserviceOnly.TabIndex = 2;
            this.rbWebserviceOnly.TabStop = true;
            this.rbWebserviceOnly.Text = "radioButton3";
            this.rbWebserviceOnly.UseVisualStyleBackColor = true;
            this.rbWebserviceOnly.CheckedChanged += new System.EventHandler(this.rbWebserviceOnly_CheckedChanged);
            // 
            // rbServiceWebTier
            // 
            this.rbServiceWebTier.AutoSize = true;
            this.rbServiceWebTier.Location = new System.Drawing.Point(6, 42);
            this.rbServiceWebTier.Name = "rbServiceWebTier";
            this.rbServiceWebTier.Size = new System.Drawing.Size(94, 17);
            this.rbServiceWebTier.TabIndex = 1;
            this.rbServiceWebTier.TabStop = true;
            this.rbServiceWebTier.Text = "radioButton2";
            this.rbServiceWebTier.UseVisualStyleBackColor = true;
            this.rbServiceWebTier.CheckedChanged += new System.EventHandler(this.rbServiceWebTier_CheckedChanged);
            // 
            // rbServiceTierOnly
            // 
            this.rbServiceTierOnly.AutoSize = true;
            this.rbServiceTierOnly.Location = new System.Drawing.Point(6, 19);
            this.rbServiceTierOnly.Name = "rbServiceTierOnly";
            this.rbServiceTierOnly.Size = new System.Drawing.Size(94, 17);
            this.rbServiceTierOnly.TabIndex = 0;
            this.rbServiceTierOnly.TabStop = true;
            this.rbServiceTierOnly.Text = "radioButton1";
            this.rbServiceTierOnly.UseVisualStyleBackColor = true;
            this.rbServiceTierOnly.CheckedChanged += new System.EventHandler(this.rbServiceTierOnly_CheckedChanged);
            // 
            // grbServiceTier
            // 
            this.grbServiceTier.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.grbServiceTier.Controls.Add(this.txtServiceTierDisplayName);
            this.grbServiceTier.Controls.Add(this.label4);
            this.grbServiceTier.Controls.Add(this.cbST_NetTcpPortSharing);
            this.grbServiceTier.Controls.Add(this.txtServiceTierName);
            this.grbServiceTier.Controls.Add(this.label1);
            this.grbServiceTier.Location = new System.Drawing.Point(12, 106);
            this.grbServiceTier.Name = "grbServiceTier";
            this.grbServiceTier.Size = new System.Drawing.Size(370, 133);
            this.grbServiceTier.TabIndex = 1;
            this.grbServiceTier.TabStop = false;
            this.grbServiceTier.Text = "Service Tier";
            this.txtServiceTierDisplayName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.txtServiceTierDisplayName.Location = new System.Drawing.Point(9, 71);
            this.txtServiceTierDisplayName.Name = "txtServiceTierDisplayName";
            this.txtServiceTierDisplayName.Size = new System.Drawing.Size(355, 22);
            this.txtServiceTierDisplayName.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Display Name";
            // 
            // cbST_NetTcpPortSharing
            // 
            this.cbST_NetTcpPortSharing.AutoSize = true;
            this.cbST_NetTcpPortSharing.Checked = true;
            this.cbST_NetTcpPortSharing.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbST_NetTcpPortSharing.Location = new System.Drawing.Point(9, 97);
            this.cbST_NetTcpPortSharing.Name = "cbST_NetTcpPortSharing";
            this.cbST_NetTcpPortSharing.Size = new System.Drawing.Size(80, 17);
            this.cbST_NetTcpPortSharing.TabIndex = 5;
            this.cbST_NetTcpPortSharing.Text = "checkBox1";
            this.cbST_NetTcpPortSharing.UseVisualStyleBackColor = true;
            // 
            // txtServiceTierName
            // 
            this.txtServiceTierName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.txtServiceTierName.Location = new System.Drawing.Point(9, 32);
            this.txtServiceTierName.Name = "txtServiceTierName";
            this.txtServiceTierName.Size = new System.Drawing.Size(355, 22);
            this.txtServiceTierName.TabIndex = 1;
            this.txtServiceTierName.TextChanged += new System.EventHandler(this.txtServiceTierName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // grbWebService
            // 
            this.grbWebService.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.grbWebService.Controls.Add(this.txtWebserviceDisplayName);
            this.grbWebService.Controls.Add(this.label5);
            this.grbWebService.Controls.Add(this.cbWS_NetTcpPortSharing);
            this.grbWebService.Controls.Add(this.txtWebServiceName);
            this.grbWebService.Controls.Add(this.label2);
            this.grbWebService.Location = new System.Drawing.Point(12, 245);
            this.grbWebService.Name = "grbWebService";
            this.grbWebService.Size = new System.Drawing.Size(370, 133);
            this.grbWebService.TabIndex = 2;
            this.grbWebService.TabStop = false;
            this.grbWebService.Text = "Web Service";
            this.txtWebserviceDisplayName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.txtWebserviceDisplayName.Location = new System.Drawing.Point(9, 75);
            this.txtWebserviceDisplayName.Name = "txtWebserviceDisplayName";
            this.txtWebserviceDisplayName.Size = new System.Drawing.Size(355, 22);
            this.txtWebserviceDisplayName.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 59);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Display Name";
            // 
            // cbWS_NetTcpPortSharing
            // 
            this.cbWS_NetTcpPortSharing.AutoSize = true;
            this.cbWS_NetTcpPortSharing.Checked = true;
            this.cbWS_NetTcpPortSharing.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWS_NetTcpPortSharing.Location = new System.Drawing.Point(6, 101);
            this.cbWS_NetTcpPortSharing.Name = "cbWS_NetTcpPortSharing";
            this.cbWS_NetTcpPortSharing.Size = new System.Drawing.Size(80, 17);
            this.cbWS_NetTcpPortSharing.TabIndex = 6;
            this.cbWS_NetTcpPortSharing.Text = "checkBox1";
            this.cbWS_NetTcpPortSharing.UseVisualStyleBackColor = true;
            // 
            // txtWebServiceName
            // 
            this.txtWebServiceName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.txtWebServiceName.Location = new System.Drawing.Point(9, 34);
            this.txtWebServiceName.Name = "txtWebServiceName";
            this.txtWebServiceName.Size = new System.Drawing.Size(355, 22);
            this.txtWebServiceName.TabIndex = 3;
            this.txtWebServiceName.TextChanged += new System.EventHandler(this.txtWebServiceName_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Name";
            // 
            // grbExecutablePath
            // 
            this.grbExecutablePath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.grbExecutablePath.Controls.Add(this.btnBrowseExecPath);
            this.grbExecutablePath.Controls.Add(this.txtExecutablePath);
            this.grbExecutablePath.Controls.Add(this.label3);
            this.grbExecutablePath.Location = new System.Drawing.Point(12, 384);
            this.grbExecutablePath.Name = "grbExecutablePath";
            this.grbExecutablePath.Size = new System.Drawing.Size(370, 66);
            this.grbExecutablePath.TabIndex = 3;
            this.grbExecutablePath.TabStop = false;
            this.grbExecutablePath.Text = "Executable";
            // 
            // btnBrowseExecPath
            // 
            this.btnBrowseExecPath.Location = new System.Drawing.Point(332, 33);
            this.btnBrowseExecPath.Name = "btnBrowseExecPath";
            this.btnBrowseExecPath.Size = new System.Drawing.Size(32, 20);
            this.btnBrowseExecPath.TabIndex = 6;
            this.btnBrowseExecPath.Text = "...";
            this.btnBrowseExecPath.UseVisualStyleBackColor = true;
            this.btnBrowseExecPath.Click += new System.EventHandler(this.btnBrowseExecPath_Click);
            // 
            // txtExecutablePath
            // 
            this.txtExecutablePath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.txtExecutablePath.Location = new System.Drawing.Point(9, 33);
            this.txtExecutablePath.Name = "txtExecutablePath";
            this.txtExecutablePath.ReadOnly = true;
            this.txtExecutablePath.Size = new System.Drawing.Size(317, 22);
            this.txtExecutablePath.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Executable Path";
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(307, 459);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(75, 23);
            this.btnInstall.TabIndex = 4;
            this.btnInstall.Text = "&Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(226, 459);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmInstallService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 490);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.grbExecutablePath);
            this.Controls.Add(this.grbWebService);
            this.Controls.Add(this.grbServiceTier);
            this.Controls.Add(this.grbType);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmInstallService";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmInstallService";
            this.Load += new System.EventHandler(this.frmInstallService_Load);
            this.grbType.ResumeLayout(false);
            this.grbType.PerformLayout();
            this.grbServiceTier.ResumeLayout(false);
            this.grbServiceTier.PerformLayout();
            this.grbWebService.ResumeLayout(false);
            this.grbWebService.PerformLayout();
            this.grbExecutablePath.ResumeLayout(false);
            this.grbExecutablePath.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private GroupBox grbType;
        private RadioButton rbWebserviceOnly;
        private RadioButton rbServiceWebTier;
        private RadioButton rbServiceTierOnly;
        private GroupBox grbServiceTier;
        private TextBox txtServiceTierName;
        private Label label1;
        private CheckBox cbST_NetTcpPortSharing;
        private GroupBox grbWebService;
        private CheckBox cbWS_NetTcpPortSharing;
        private TextBox txtWebServiceName;
        private Label label2;
        private GroupBox grbExecutablePath;
        private Button btnBrowseExecPath;
        private TextBox txtExecutablePath;
        private Label label3;
        private Button btnInstall;
        private Button btnCancel;
        private FolderBrowserDialog BrowseExecPathDlg;
        private TextBox txtServiceTierDisplayName;
        private Label label4;
        private TextBox txtWebserviceDisplayName;
        private Label label5;



    }
}
