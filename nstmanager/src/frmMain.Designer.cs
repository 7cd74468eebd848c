namespace nstmanager
{
    partial class frmMain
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
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.stsMain = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mnsMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serviceStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.installServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.saveSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MOStoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showEventLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsMain = new System.Windows.Forms.ToolStrip();
            this.tsbStart = new System.Windows.Forms.ToolStripButton();
            this.tsbStop = new System.Windows.Forms.ToolStripButton();
            this.tsbRestart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbInstallService = new System.Windows.Forms.ToolStripButton();
            this.tsbDeleteService = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRefreshList = new System.Windows.Forms.ToolStripButton();
            this.spcMain = new System.Windows.Forms.SplitContainer();
            this.trvServices = new System.Windows.Forms.TreeView();
            this.imgTreeview = new System.Windows.Forms.ImageList(this.components);
            this.spcSub = new System.Windows.Forms.SplitContainer();
            this.pgService = new System.Windows.Forms.PropertyGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.pgSettings = new System.Windows.Forms.PropertyGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.cnmTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmStart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmStop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRestart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.runRTCClientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.cnmNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.stsMain.SuspendLayout();
            this.mnsMain.SuspendLayout();
            this.tlsMain.SuspendLayout();
            this.spcMain.Panel1.SuspendLayout();
            this.spcMain.Panel2.SuspendLayout();
            this.spcMain.SuspendLayout();
            this.spcSub.Panel1.SuspendLayout();
            this.spcSub.Panel2.SuspendLayout();
            this.spcSub.SuspendLayout();
            this.cnmTreeView.SuspendLayout();
            this.SuspendLayout();
            // 
            // stsMain
            // 
            this.stsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel});
            this.stsMain.Location = new System.Drawing.Point(0, 521);
            this.stsMain.Name = "stsMain";
            this.stsMain.Size = new System.Drawing.Size(776, 22);
            this.stsMain.TabIndex = 0;
            this.stsMain.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(10, 17);
            this.StatusLabel.Text = " ";
            // 
            // mnsMain
            // 
            this.mnsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.serviceStripMenuItem1,
            this.toolStripMenuItem1,
            this.helpToolStripMenuItem});
            this.mnsMain.Location = new System.Drawing.Point(0, 0);
            this.mnsMain.Name = "mnsMain";
            this.mnsMain.Size = new System.Drawing.Size(776, 24);
            this.mnsMain.TabIndex = 1;
            this.mnsMain.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefreshtoolStripMenuItem,
            this.toolStripSeparator5,
            this.toolStripMenuItem2,
            this.toolStripSeparator8,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // RefreshtoolStripMenuItem
            // 
            this.RefreshtoolStripMenuItem.Name = "RefreshtoolStripMenuItem";
            this.RefreshtoolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.RefreshtoolStripMenuItem.Text = "&Refresh List";
            this.RefreshtoolStripMenuItem.Click += new System.EventHandler(this.RefreshtoolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(130, 6);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItem2.Text = "&Settings";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(130, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // serviceStripMenuItem1
            // 
            this.serviceStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.restartToolStripMenuItem,
            this.toolStripSeparator2,
            this.installServiceToolStripMenuItem,
            this.deleteServiceToolStripMenuItem,
            this.toolStripSeparator4,
            this.saveSettingsToolStripMenuItem,
            this.loadtoolStripMenuItem});
            this.serviceStripMenuItem1.Name = "serviceStripMenuItem1";
            this.serviceStripMenuItem1.Size = new System.Drawing.Size(54, 20);
            this.serviceStripMenuItem1.Text = "&Service";
            this.serviceStripMenuItem1.Click += new System.EventHandler(this.serviceStripMenuItem1_Click);
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.startToolStripMenuItem.Text = "&Start";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.stopToolStripMenuItem.Text = "S&top";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // restartToolStripMenuItem
            // 
            this.restartToolStripMenuItem.Name = "restartToolStripMenuItem";
            this.restartToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.restartToolStripMenuItem.Text = "&Restart";
            this.restartToolStripMenuItem.Click += new System.EventHandler(this.restartToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // installServiceToolStripMenuItem
            // 
            this.installServiceToolStripMenuItem.Name = "installServiceToolStripMenuItem";
            this.installServiceToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.installServiceToolStripMenuItem.Text = "&Install Service";
            this.installServiceToolStripMenuItem.Click += new System.EventHandler(this.installServiceToolStripMenuItem_Click);
            // 
            // deleteServiceToolStripMenuItem
            // 
            this.deleteServiceToolStripMenuItem.Name = "deleteServiceToolStripMenuItem";
            this.deleteServiceToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.deleteServiceToolStripMenuItem.Text = "&Delete Service";
            this.deleteServiceToolStripMenuItem.Click += new System.EventHandler(this.deleteServiceToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(187, 6);
            // 
            // saveSettingsToolStripMenuItem
            // 
            this.saveSettingsToolStripMenuItem.Name = "saveSettingsToolStripMenuItem";
            this.saveSettingsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveSettingsToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.saveSettingsToolStripMenuItem.Text = "S&ave Settings...";
            this.saveSettingsToolStripMenuItem.Click += new System.EventHandler(this.saveSettingsToolStripMenuItem_Click);
            // 
            // loadtoolStripMenuItem
            // 
            this.loadtoolStripMenuItem.Name = "loadtoolStripMenuItem";
            this.loadtoolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.loadtoolStripMenuItem.Text = "&Load Settings...";
            this.loadtoolStripMenuItem.Click += new System.EventHandler(this.loadtoolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MOStoolStripMenuItem,
            this.showEventLogToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(46, 20);
            this.toolStripMenuItem1.Text = "&Tools";
            // 
            // MOStoolStripMenuItem
            // 
            this.MOStoolStripMenuItem.CheckOnClick = true;
            this.MOStoolStripMenuItem.Name = "MOStoolStripMenuItem";
            this.MOStoolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.MOStoolStripMenuItem.Text = "&Minimize on Startup";
            this.MOStoolStripMenuItem.CheckStateChanged += new System.EventHandler(this.MOStoolStripMenuItem_CheckStateChanged);
            // 
            // showEventLogToolStripMenuItem
            // 
            this.showEventLogToolStripMenuItem.Name = "showEventLogToolStripMenuItem";
            this.showEventLogToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.showEventLogToolStripMenuItem.Text = "&Show Event Log";
            this.showEventLogToolStripMenuItem.Click += new System.EventHandler(this.showEventLogToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // tlsMain
            // 
            this.tlsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbStart,
            this.tsbStop,
            this.tsbRestart,
            this.toolStripSeparator1,
            this.tsbInstallService,
            this.tsbDeleteService,
            this.toolStripSeparator6,
            this.tsbRefreshList});
            this.tlsMain.Location = new System.Drawing.Point(0, 24);
            this.tlsMain.Name = "tlsMain";
            this.tlsMain.Size = new System.Drawing.Size(776, 25);
            this.tlsMain.TabIndex = 2;
            this.tlsMain.Text = "toolStrip1";
            // 
            // tsbStart
            // 
            this.tsbStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbStart.Enabled = false;
            this.tsbStart.Image = ((System.Drawing.Image)(resources.GetObject("tsbStart.Image")));
            this.tsbStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStart.Name = "tsbStart";
            this.tsbStart.Size = new System.Drawing.Size(23, 22);
            this.tsbStart.Text = "&Start";
            this.tsbStart.ToolTipText = "Start service";
            this.tsbStart.Click += new System.EventHandler(this.tsbStart_Click);
            // 
            // tsbStop
            // 
            this.tsbStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbStop.Enabled = false;
            this.tsbStop.Image = ((System.Drawing.Image)(resources.GetObject("tsbStop.Image")));
            this.tsbStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStop.Name = "tsbStop";
            this.tsbStop.Size = new System.Drawing.Size(23, 22);
            this.tsbStop.Text = "Stop";
            this.tsbStop.ToolTipText = "Stop service";
            this.tsbStop.Click += new System.EventHandler(this.tsbStop_Click);
            // 
            // tsbRestart
            // 
            this.tsbRestart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRestart.Enabled = false;
            this.tsbRestart.Image = ((System.Drawing.Image)(resources.GetObject("tsbRestart.Image")));
            this.tsbRestart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRestart.Name = "tsbRestart";
            this.tsbRestart.Size = new System.Drawing.Size(23, 22);
            this.tsbRestart.Text = "Restart";
            this.tsbRestart.ToolTipText = "Restart service";
            this.tsbRestart.Click += new System.EventHandler(this.tsbRestart_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbInstallService
            // 
            this.tsbInstallService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbInstallService.Image = ((System.Drawing.Image)(resources.GetObject("tsbInstallService.Image")));
            this.tsbInstallService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInstallService.Name = "tsbInstallService";
            this.tsbInstallService.Size = new System.Drawing.Size(23, 22);
            this.tsbInstallService.Text = "Install";
            this.tsbInstallService.ToolTipText = "Install service";
            this.tsbInstallService.Click += new System.EventHandler(this.tsbInstallService_Click);
            // 
            // tsbDeleteService
            // 
            this.tsbDeleteService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDeleteService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeleteService.Name = "tsbDeleteService";
            this.tsbDeleteService.Size = new System.Drawing.Size(23, 22);
            this.tsbDeleteService.Text = "Delete";
            this.tsbDeleteService.Click += new System.EventHandler(this.tsbDeleteService_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbRefreshList
            // 
            this.tsbRefreshList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefreshList.Image = ((System.Drawing.Image)(resources.GetObject("tsbRefreshList.Image")));
            this.tsbRefreshList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefreshList.Name = "tsbRefreshList";
            this.tsbRefreshList.Size = new System.Drawing.Size(23, 22);
            this.tsbRefreshList.Text = "Refresh Service Tier List";
            this.tsbRefreshList.Click += new System.EventHandler(this.tsbRefreshList_Click);
            // 
            // spcMain
            // 
            this.spcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcMain.Location = new System.Drawing.Point(0, 49);
            this.spcMain.Name = "spcMain";
            // 
            // spcMain.Panel1
            // 
            this.spcMain.Panel1.Controls.Add(this.trvServices);
            // 
            // spcMain.Panel2
            // 
            this.spcMain.Panel2.Controls.Add(this.spcSub);
            this.spcMain.Size = new System.Drawing.Size(776, 472);
            this.spcMain.SplitterDistance = 321;
            this.spcMain.TabIndex = 3;
            // 
            // trvServices
            // 
            this.trvServices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvServices.FullRowSelect = true;
            this.trvServices.HideSelection = false;
            this.trvServices.ImageIndex = 0;
            this.trvServices.ImageList = this.imgTreeview;
            this.trvServices.Location = new System.Drawing.Point(0, 0);
            this.trvServices.Name = "trvServices";
            this.trvServices.SelectedImageIndex = 0;
            this.trvServices.Size = new System.Drawing.Size(321, 472);
            this.trvServices.TabIndex = 0;
            this.trvServices.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvServices_BeforeSelect);
            this.trvServices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvServices_AfterSelect);
            this.trvServices.MouseClick += new System.Windows.Forms.MouseEventHandler(this.trvServices_MouseClick);
            // 
            // imgTreeview
            // 
            this.imgTreeview.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgTreeview.ImageSize = new System.Drawing.Size(16, 16);
            this.imgTreeview.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // spcSub
            // 
            this.spcSub.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcSub.Location = new System.Drawing.Point(0, 0);
            this.spcSub.Name = "spcSub";
            this.spcSub.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spcSub.Panel1
            // 
            this.spcSub.Panel1.Controls.Add(this.pgService);
            this.spcSub.Panel1.Controls.Add(this.label1);
            // 
            // spcSub.Panel2
            // 
            this.spcSub.Panel2.Controls.Add(this.pgSettings);
            this.spcSub.Panel2.Controls.Add(this.label2);
            this.spcSub.Size = new System.Drawing.Size(451, 472);
            this.spcSub.SplitterDistance = 232;
            this.spcSub.TabIndex = 0;
            // 
            // pgService
            // 
            this.pgService.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgService.Location = new System.Drawing.Point(0, 13);
            this.pgService.Name = "pgService";
            this.pgService.Size = new System.Drawing.Size(451, 219);
            this.pgService.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Service";
            // 
            // pgSettings
            // 
            this.pgSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgSettings.Location = new System.Drawing.Point(0, 13);
            this.pgSettings.Name = "pgSettings";
            this.pgSettings.Size = new System.Drawing.Size(451, 223);
            this.pgSettings.TabIndex = 1;
            this.pgSettings.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgSettings_PropertyValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Settings";
            // 
            // cnmTreeView
            // 
            this.cnmTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmStart,
            this.tsmStop,
            this.tsmRestart,
            this.toolStripSeparator3,
            this.saveToolStripMenuItem,
            this.loadSettingsToolStripMenuItem,
            this.toolStripSeparator7,
            this.runRTCClientToolStripMenuItem});
            this.cnmTreeView.Name = "cnmTreeView";
            this.cnmTreeView.Size = new System.Drawing.Size(191, 148);
            this.cnmTreeView.Text = "&Start";
            // 
            // tsmStart
            // 
            this.tsmStart.Name = "tsmStart";
            this.tsmStart.Size = new System.Drawing.Size(190, 22);
            this.tsmStart.Text = "&Start";
            this.tsmStart.Click += new System.EventHandler(this.tsmStart_Click);
            // 
            // tsmStop
            // 
            this.tsmStop.Name = "tsmStop";
            this.tsmStop.Size = new System.Drawing.Size(190, 22);
            this.tsmStop.Text = "S&top";
            this.tsmStop.Click += new System.EventHandler(this.tsmStop_Click);
            // 
            // tsmRestart
            // 
            this.tsmRestart.Name = "tsmRestart";
            this.tsmRestart.Size = new System.Drawing.Size(190, 22);
            this.tsmRestart.Text = "&Restart";
            this.tsmRestart.Click += new System.EventHandler(this.tsmRestart_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(187, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.saveToolStripMenuItem.Text = "S&ave Settings...";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // loadSettingsToolStripMenuItem
            // 
            this.loadSettingsToolStripMenuItem.Name = "loadSettingsToolStripMenuItem";
            this.loadSettingsToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.loadSettingsToolStripMenuItem.Text = "Loa&d Settings...";
            this.loadSettingsToolStripMenuItem.Click += new System.EventHandler(this.loadSettingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(187, 6);
            // 
            // runRTCClientToolStripMenuItem
            // 
            this.runRTCClientToolStripMenuItem.Name = "runRTCClientToolStripMenuItem";
            this.runRTCClientToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.runRTCClientToolStripMenuItem.Text = "Run RTC Client...";
            this.runRTCClientToolStripMenuItem.Click += new System.EventHandler(this.runRTCClientToolStripMenuItem_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.cnmNotifyIcon;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Navision Service Tier Manager";
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // cnmNotifyIcon
            // 
            this.cnmNotifyIcon.Name = "cnmNotifyIcon";
            this.cnmNotifyIcon.Size = new System.Drawing.Size(61, 4);
            this.cnmNotifyIcon.Opening += new System.ComponentModel.CancelEventHandler(this.cnmNotifyIcon_Opening);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 543);
            this.Controls.Add(this.spcMain);
            this.Controls.Add(this.tlsMain);
            this.Controls.Add(this.stsMain);
            this.Controls.Add(this.mnsMain);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnsMain;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NST Manager";
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.stsMain.ResumeLayout(false);
            this.stsMain.PerformLayout();
            this.mnsMain.ResumeLayout(false);
            this.mnsMain.PerformLayout();
            this.tlsMain.ResumeLayout(false);
            this.tlsMain.PerformLayout();
            this.spcMain.Panel1.ResumeLayout(false);
            this.spcMain.Panel2.ResumeLayout(false);
            this.spcMain.ResumeLayout(false);
            this.spcSub.Panel1.ResumeLayout(false);
            this.spcSub.Panel1.PerformLayout();
            this.spcSub.Panel2.ResumeLayout(false);
            this.spcSub.Panel2.PerformLayout();
            this.spcSub.ResumeLayout(false);
            this.cnmTreeView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip stsMain;
        private System.Windows.Forms.MenuStrip mnsMain;
        private System.Windows.Forms.ToolStrip tlsMain;
        private System.Windows.Forms.SplitContainer spcMain;
        private System.Windows.Forms.TreeView trvServices;
        private System.Windows.Forms.SplitContainer spcSub;
        private System.Windows.Forms.PropertyGrid pgService;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PropertyGrid pgSettings;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ContextMenuStrip cnmTreeView;
        private System.Windows.Forms.ToolStripMenuItem tsmStart;
        private System.Windows.Forms.ToolStripMenuItem tsmStop;
        private System.Windows.Forms.ToolStripMenuItem tsmRestart;
        private System.Windows.Forms.ImageList imgTreeview;
        private System.Windows.Forms.ToolStripButton tsbStart;
        private System.Windows.Forms.ToolStripButton tsbStop;
        private System.Windows.Forms.ToolStripButton tsbRestart;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbInstallService;
        private System.Windows.Forms.ToolStripButton tsbDeleteService;
        private System.Windows.Forms.ToolStripMenuItem serviceStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restartToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem installServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem saveSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbRefreshList;
        private System.Windows.Forms.ToolStripMenuItem RefreshtoolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.ToolStripMenuItem loadtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem showEventLogToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip cnmNotifyIcon;
        private System.Windows.Forms.ToolStripMenuItem MOStoolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem runRTCClientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
    }
}
