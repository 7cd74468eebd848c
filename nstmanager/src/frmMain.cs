/*
 * Shows the services that NSTServiceController reports for this computer in a tree, and lets the
 * user start, stop, restart, install and uninstall them and load or save their settings through
 * two property grids. Each service node's Tag holds that service's index in nstServices, and the
 * computer root's Tag holds -1. Every handler reads that index from the selected node or from a
 * tray menu item's Tag, so FillTreeView must rebuild the tree and the collection together. Unsaved
 * grid edits are tracked in settingsChanged, and BeforeSelect resolves them before the selection
 * moves. When the window is minimized it is hidden behind a tray icon, whose context menu is
 * rebuilt from the current service states.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;

using nstmanager.nstservices;
using nstmanager.ui;

namespace nstmanager
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Loaded by FillTreeView. Node and tray-item Tags are indexes into it, so it is only
        /// replaced together with a full tree rebuild.
        /// </summary>
        private NSTServiceCollection nstServices;
        /// <summary>
        /// Set by any edit in pgSettings. Cleared when settings are saved or loaded, or after
        /// BeforeSelect has asked about them, so a pending edit is raised at most once.
        /// </summary>
        private bool settingsChanged = false;
        /// <summary>
        /// True only while notifyIcon1_DoubleClick calls Show(), so that frmMain_Resize can tell a
        /// restore from a real minimize.
        /// </summary>
        private bool restoringFromTray = false;

        /// <summary>
        /// Builds the controls and, if the user chose to start minimized, opens straight into the
        /// tray with no taskbar button.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            // The tray icon is switched on here because the form starts hidden, which leaves the
            // icon as the only way back to the window.
            if (settings.Default.MinimizedOnStartup)
            {
                ShowInTaskbar = false;
                Visible = false;
                WindowState = FormWindowState.Minimized;
                notifyIcon1.Visible = true;
            }
        }

        /// <summary>
        /// Loads the service tree, then assigns every icon in code. The tree images and the toolbar
        /// and menu pictures come from the ui resources rather than from the designer.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // The tree is filled before the image list gets its images. Nodes store only image
            // indexes, so they show the right icons once the list is populated.
            FillTreeView();

            // The order of these adds fixes the indexes used elsewhere: 0 is the computer, 1 is
            // running and 2 is stopped, as SetTreeNodeImage and FillTreeView expect.
            imgTreeview.Images.Add(ui.treeview_images.computer);
            imgTreeview.Images.Add(ui.treeview_images.running);
            imgTreeview.Images.Add(ui.treeview_images.stopped);

            tsbStart.Image = ui.toolstrip_images.start;
            tsbStop.Image = ui.toolstrip_images.stop;
            tsbRestart.Image = ui.toolstrip_images.restart;
            tsbInstallService.Image = ui.toolstrip_images.install;
            tsbDeleteService.Image = ui.toolstrip_images.delete;
            tsbRefreshList.Image = ui.toolstrip_images.refresh;

            // Context menu positions are 0 Start, 1 Stop, 2 Restart, 3 separator, 4 Save, 5 Load,
            // 6 separator, 7 Run RTC Client. Index 3 is skipped because it is the separator.
            cnmTreeView.Items[0].Image = ui.toolstrip_images.start;
            cnmTreeView.Items[1].Image = ui.toolstrip_images.stop;
            cnmTreeView.Items[2].Image = ui.toolstrip_images.restart;
            cnmTreeView.Items[4].Image = ui.toolstrip_images.save;

            RefreshtoolStripMenuItem.Image = ui.toolstrip_images.refresh;
            startToolStripMenuItem.Image = ui.toolstrip_images.start;
            stopToolStripMenuItem.Image = ui.toolstrip_images.stop;
            restartToolStripMenuItem.Image = ui.toolstrip_images.restart;
            installServiceToolStripMenuItem.Image = ui.toolstrip_images.install;
            deleteServiceToolStripMenuItem.Image = ui.toolstrip_images.delete;
            saveSettingsToolStripMenuItem.Image = ui.toolstrip_images.save;
            runRTCClientToolStripMenuItem.Image = ui.toolstrip_images.application;

            // Nothing is selected yet, so every service-specific button starts disabled.
            SetToolbarButtonState(ServiceAction.None);
            MOStoolStripMenuItem.Checked = settings.Default.MinimizedOnStartup;
        }

        /// <summary>
        /// Action names the state the selected service is in after that action, not the button that
        /// was pressed. Start and Restart mean running, so Stop and Restart are enabled; Stop means
        /// stopped, so only Start is enabled. The install button is never touched, so it stays
        /// enabled in every state.
        /// </summary>
        private void SetToolbarButtonState(ServiceAction Action)
        {
            switch (Action)
            {
                // No service is selected, for example when the computer node is selected, so
                // delete is disabled as well.
                case ServiceAction.None:
                    tsbStart.Enabled = false;
                    tsbStop.Enabled = false;
                    tsbRestart.Enabled = false;
                    tsbDeleteService.Enabled = false;
                    break;

                case ServiceAction.Start:
                case ServiceAction.Restart:
                    tsbStart.Enabled = false;
                    tsbStop.Enabled = true;
                    tsbRestart.Enabled = true;
                    tsbDeleteService.Enabled = true;
                    break;

                case ServiceAction.Stop:
                    tsbStart.Enabled = true;
                    tsbStop.Enabled = false;
                    tsbRestart.Enabled = false;
                    tsbDeleteService.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Asks the controller for the services and rebuilds the tree as one computer node with one
        /// child per service. Only after that is the new collection stored. On failure it shows the
        /// controller's messages and keeps the old tree and collection.
        /// </summary>
        private void FillTreeView()
        {
            string[] Message;

            // A null result means loading failed, and Message then carries the reasons to show.
            NSTServiceCollection Services = NSTServiceController.GetNSTServices(out Message);
            if(Services != null)
            {
                // The old nodes are removed only once a new collection has been loaded. When
                // loading fails, the previous tree stays on screen with the collection its tags
                // index.
                trvServices.Nodes.Clear();
                trvServices.BeginUpdate();

                // The root is tagged -1 so that every "Tag > -1" check treats it as "no service".
                TreeNode ComputerNode = trvServices.Nodes.Add(Environment.MachineName);
                ComputerNode.Tag = -1;
                ComputerNode.ImageIndex = 0;
                ComputerNode.SelectedImageIndex = 0;

                TreeNode NSTNode;
                foreach(NSTService sv in Services)
                {
                    NSTNode = ComputerNode.Nodes.Add(sv.DisplayName);

                    if (sv.HTTP)
                    {
                        // A service whose HTTP flag is set is labelled as a web service so it can
                        // be told apart from a client service with a similar display name.
                        NSTNode.Text += " (Web Service)";
                    }

                    // The node stores the service's position in the new collection, which is the
                    // index every later lookup into nstServices uses.
                    NSTNode.Tag = Services.IndexOf(sv);
                    SetTreeNodeImage(sv.Status, NSTNode);
                }

                // The new collection is taken only after this selection, so that BeforeSelect
                // still finds the edited service under the old node's tag.
                trvServices.SelectedNode = ComputerNode;
                nstServices = Services;
                // Selecting the root leaves no service selected, so the toolbar is reset to match.
                SetToolbarButtonState(ServiceAction.None);

                trvServices.EndUpdate();
                trvServices.ExpandAll();
            }
            else
            {
                // The error box appears only when there is at least one message. With an empty
                // list the failure passes silently and the old tree stays.
                if(Message.Length > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach(string str in Message)
                    {
                        sb.AppendLine(str);
                    }
                    MessageBox.Show(
                        string.Format(STRINGS.ErrorLoadingServices, sb.ToString()), 
                        STRINGS.Exception, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Refreshes the status icons of every service node under Parent from the services' current
        /// Status, recursing into children. A null Parent starts at the tree's roots. For the usual
        /// tree, the root (Tag -1) keeps its computer icon and the call recurses once to update
        /// each service child.
        /// </summary>
        private void UpdateTreeNodeImages(TreeNode Parent)
        {
            if(Parent == null)
            {
                foreach(TreeNode tn in trvServices.Nodes)
                {
                    // Only service nodes are looked up. Looking up the root would index
                    // nstServices with -1.
                    if((int)tn.Tag > -1)
                    {
                        SetTreeNodeImage(nstServices[(int)tn.Tag].Status, tn);
                    }
                    if(tn.Nodes.Count > 0)
                    {
                        UpdateTreeNodeImages(tn);
                    }
                }
            }
            else
            {
                foreach(TreeNode tn in Parent.Nodes)
                {
                    if((int)tn.Tag > -1)
                    {
                        SetTreeNodeImage(nstServices[(int)tn.Tag].Status, tn);
                    }
                    if(tn.Nodes.Count > 0)
                    {
                        UpdateTreeNodeImages(tn);
                    }
                }
            }
        }

        /// <summary>
        /// Running shows image 1. Every other status, including pending states and Paused, shows
        /// the stopped image 2.
        /// </summary>
        private void SetTreeNodeImage(ServiceControllerStatus Status, TreeNode Node)
        {
            if(Status == ServiceControllerStatus.Running)
            {
                Node.ImageIndex = 1;
                Node.SelectedImageIndex = 1;
            }
            else
            {
                Node.ImageIndex = 2;
                Node.SelectedImageIndex = 2;
            }
        }

        /// <summary>
        /// Opens the install dialog modally and reloads the tree only when the dialog closes with
        /// OK.
        /// </summary>
        private void InstallService()
        {
            frmInstallService frm = new frmInstallService();
            // The dialog receives the current collection, so it can see the services that are
            // already installed.
            frm.collection = nstServices;
            if(frm.ShowDialog() == DialogResult.OK)
            {
                FillTreeView();
            }
        }

        /// <summary>
        /// Uninstalls the selected service after a Yes/No confirmation. On success the tree is
        /// reloaded, because the removed service shifts the indexes in every Tag.
        /// </summary>
        private void UninstallService()
        {
            string Error = string.Empty;
            if(trvServices.SelectedNode != null && (int)trvServices.SelectedNode.Tag > -1)
            {
                NSTService sv = nstServices[(int)trvServices.SelectedNode.Tag];
                if(MessageBox.Show(
                    string.Format(STRINGS.UninstallConfirmation, sv.DisplayName),
                    STRINGS.Question,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if(!NSTServiceController.UninstallNSTService(sv, out Error, nstServices))
                    {
                        MessageBox.Show(
                            string.Format(STRINGS.ErrorUninstallService, sv.DisplayName, Error),
                            STRINGS.Exception,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    else
                    {
                        FillTreeView();
                    }
                }
            }
        }

        /// <summary>
        /// Saves or loads the settings of the service behind Node. When Confirmation is true the
        /// user is asked first, otherwise the action runs at once, as BeforeSelect needs. Errors
        /// are shown in a message box rather than passed to the caller. The computer node and a
        /// null node do nothing.
        /// </summary>
        private void ExecuteSettingsAction(SettingsAction Action, TreeNode Node, bool Confirmation)
        {
            if (Node != null && (int)Node.Tag > -1)
            {
                switch (Action)
                {
                    case SettingsAction.Save:
                        try
                        {
                            // If the user answers No, nothing is saved, but the restart notice
                            // below and the clearing of settingsChanged still take place.
                            if (Confirmation)
                            {
                                if (MessageBox.Show(
                                    string.Format(STRINGS.SaveConfirmation, nstServices[(int)Node.Tag].DisplayName),
                                    STRINGS.Question,
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    nstServices[(int)Node.Tag].Properties.Save();
                                }
                            }
                            else
                            {
                                nstServices[(int)Node.Tag].Properties.Save();
                            }

                            // A running service needs a restart before saved settings take effect,
                            // so the user is told so.
                            if(nstServices[(int)Node.Tag].Status == ServiceControllerStatus.Running)
                            {
                                MessageBox.Show(
                                    STRINGS.SaveAffectRestart,
                                    STRINGS.Information,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(
                                string.Format(STRINGS.ExceptionSaveSettings, nstServices[(int)Node.Tag].DisplayName, ex.Message),
                                STRINGS.Exception,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                        // The flag is cleared even when saving threw, so the same edit is not
                        // offered again on the next selection change.
                        settingsChanged = false;
                        break;

                    case SettingsAction.Load:
                        try
                        {
                            if (Confirmation)
                            {
                                if (MessageBox.Show(
                                    string.Format(STRINGS.LoadConfirmation, nstServices[(int)Node.Tag].DisplayName),
                                    STRINGS.Question,
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    nstServices[(int)Node.Tag].Properties.Load();
                                }
                            }
                            else
                            {
                                nstServices[(int)Node.Tag].Properties.Load();
                            }

                            // The grid is refreshed so that it shows the values just read back,
                            // replacing any edits the user had typed.
                            pgSettings.Refresh();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(
                                string.Format(STRINGS.ExceptionLoadSettings, nstServices[(int)Node.Tag].DisplayName, ex.Message),
                                STRINGS.Exception,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                        settingsChanged = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the selected service in the upper grid and its settings object in the lower grid.
        /// Selecting the root or nothing empties both grids.
        /// </summary>
        private void trvServices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                if ((int)e.Node.Tag >= 0)
                {
                    pgService.SelectedObject = nstServices[(int)e.Node.Tag];
                    pgSettings.SelectedObject = nstServices[(int)e.Node.Tag].Properties;
                    // The settings are read fresh on every selection, so the lower grid reflects
                    // the stored values rather than edits left over from an earlier visit.
                    nstServices[(int)e.Node.Tag].Properties.Load();
                }
                else
                {
                    pgService.SelectedObject = null;
                    pgSettings.SelectedObject = null;
                }
            }
            else
            {
                pgService.SelectedObject = null;
                pgSettings.SelectedObject = null;
            }
        }

        /// <summary>
        /// Left clicks select the node under the cursor and set the toolbar from that service's
        /// status. Right clicks on a service select it, enable the context menu items to match its
        /// status and show the menu at the cursor. Right clicks on the root or on empty space show
        /// no menu.
        /// </summary>
        private void trvServices_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode Node = trvServices.GetNodeAt(e.Location);
                if (Node != null)
                {
                    trvServices.SelectedNode = Node;

                    // The node is selected in code before this check, so SelectedNode is the
                    // clicked node here.
                    if (trvServices.SelectedNode != null && (int)trvServices.SelectedNode.Tag > -1)
                    {
                        NSTService sv = nstServices[(int)trvServices.SelectedNode.Tag];
                        // Only Stopped and Running change the toolbar. A pending state such as
                        // StartPending leaves the buttons as they were.
                        switch (sv.Status)
                        {
                            case ServiceControllerStatus.Stopped:
                                SetToolbarButtonState(ServiceAction.Stop);
                                break;

                            case ServiceControllerStatus.Running:
                                SetToolbarButtonState(ServiceAction.Start);
                                break;
                        }
                    }
                    else
                    {
                        SetToolbarButtonState(ServiceAction.None);
                    }
                }
                else
                {
                    SetToolbarButtonState(ServiceAction.None);
                }
            }

            if (e.Button == MouseButtons.Right)
            {
                TreeNode Node = trvServices.GetNodeAt(e.Location);
                // The context menu is not attached to the tree in the designer. It is shown here
                // only for service nodes, which is why the root never gets one.
                if(Node != null && (int)Node.Tag > -1)
                {
                    trvServices.SelectedNode = Node;

                    NSTService sv = nstServices[(int)Node.Tag];
                    switch (sv.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            cnmTreeView.Items[0].Enabled = true;
                            cnmTreeView.Items[1].Enabled = false;
                            cnmTreeView.Items[2].Enabled = false;
                            // The RTC client item is enabled only while its service runs, in the
                            // same way as Stop and Restart.
                            runRTCClientToolStripMenuItem.Enabled = false;
                            break;

                        case ServiceControllerStatus.Running:
                            cnmTreeView.Items[0].Enabled = false;
                            cnmTreeView.Items[1].Enabled = true;
                            cnmTreeView.Items[2].Enabled = true;
                            runRTCClientToolStripMenuItem.Enabled = true;
                            break;
                    }

                    cnmTreeView.Show(trvServices, e.Location);
                }
            }
        }

        /// <summary>
        /// Runs Start, Stop or Restart on the selected service. On failure it shows the error text
        /// from that call. On success it updates the node's icon, the toolbar and both grids. It
        /// returns false when no service is selected or the call failed.
        /// </summary>
        private bool ExecuteServiceAction(ServiceAction Action, object sender, EventArgs e)
        {
            string Error = string.Empty;
            bool Success = false;
            if(trvServices.SelectedNode != null && (int)trvServices.SelectedNode.Tag > -1)
            {
                switch (Action)
                {
                    case ServiceAction.Start:
                        Success = nstServices[(int)trvServices.SelectedNode.Tag].Start(out Error);
                        break;

                    case ServiceAction.Stop:
                        Success = nstServices[(int)trvServices.SelectedNode.Tag].Stop(out Error);
                        break;

                    case ServiceAction.Restart:
                        Success = nstServices[(int)trvServices.SelectedNode.Tag].Restart(out Error);
                        break;
                }
                
                // Error is whatever the service method returned through its out parameter, so the
                // box shows that method's own message.
                if(!Success)
                {
                    MessageBox.Show(
                        Error,
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    // The icon is taken from the service's Status after the call rather than
                    // assumed from Action. A service that settles in a pending state therefore
                    // shows the stopped image.
                    SetTreeNodeImage(nstServices[(int)trvServices.SelectedNode.Tag].Status, trvServices.SelectedNode);
                    SetToolbarButtonState(Action);
                    pgService.Refresh();
                    pgSettings.Refresh();
                }
            }
            return Success;
        }

        /// <summary>
        /// Reports the outcome of a tray menu action as a balloon from the tray icon. It then
        /// brings the tray menu, the tree icons and the toolbar up to date, since the action
        /// bypassed the tree.
        /// </summary>
        private void MenuItemAfterAction(ServiceAction Action, bool Success, string DisplayName)
        {
            notifyIcon1.BalloonTipTitle = STRINGS.BalloonTitle;
            switch (Action)
            {
                case ServiceAction.Start:
                    if(Success)
                    {
                        // The first argument is the balloon timeout in milliseconds. The text
                        // names the service through DisplayName.
                        notifyIcon1.ShowBalloonTip(5, STRINGS.BalloonTitle, string.Format(STRINGS.ServiceStarted, DisplayName), ToolTipIcon.Info);
                    }
                    else
                    {
                        notifyIcon1.ShowBalloonTip(5, STRINGS.BalloonTitle, string.Format(STRINGS.ServiceStartFailed, DisplayName), ToolTipIcon.Error);
                    }
                    break;
                case ServiceAction.Stop:
                    if(Success)
                    {
                        notifyIcon1.ShowBalloonTip(5, STRINGS.BalloonTitle, string.Format(STRINGS.ServiceStopped, DisplayName), ToolTipIcon.Info);
                    }
                    else
                    {
                        notifyIcon1.ShowBalloonTip(5, STRINGS.BalloonTitle, string.Format(STRINGS.ServiceStopFailed, DisplayName), ToolTipIcon.Error);
                    }
                    break;
                case ServiceAction.Restart:
                    if(Success)
                    {
                        notifyIcon1.ShowBalloonTip(5, STRINGS.BalloonTitle, string.Format(STRINGS.ServiceRestarted, DisplayName), ToolTipIcon.Info);
                    }
                    else
                    {
                        notifyIcon1.ShowBalloonTip(5, STRINGS.BalloonTitle, string.Format(STRINGS.ServiceRestartFailed, DisplayName), ToolTipIcon.Error);
                    }
                    break;
            }

            // The tray menu is built from the services' states at build time, so it is rebuilt
            // here to swap the Start and Stop entries of the service that changed.
            BuildNotifyContextMenu();
            UpdateTreeNodeImages(null);

            // The toolbar follows the selected service, which the tray action may have changed.
            if (trvServices.SelectedNode != null && (int)trvServices.SelectedNode.Tag > -1)
            {
                // A Running service maps to the Start state (Stop and Restart enabled). Any other
                // status maps to the Stop state (Start enabled).
                SetToolbarButtonState(nstServices[(int)trvServices.SelectedNode.Tag].Status == ServiceControllerStatus.Running ? ServiceAction.Start : ServiceAction.Stop);
            }
        }

        /// <summary>
        /// Rebuilds the tray menu from scratch. In order it holds Install, a separator, an entry
        /// that restores the window, then one submenu per service if there are any, then a
        /// separator and Exit. For three services where only the second runs, that gives Install,
        /// separator, NST Manager, separator, a Start-only submenu, a submenu with Stop, Restart
        /// and Run RTC Client, another Start-only submenu, separator, Exit.
        /// </summary>
        private void BuildNotifyContextMenu()
        {
            int ServiceIndex = 0;
            ToolStripMenuItem ServiceMenu = null;
            ToolStripMenuItem ServiceItem = null;
            ToolStripMenuItem StopServiceMenuItem = null;
            ToolStripMenuItem RestartServiceMenuItem = null;
            ToolStripMenuItem StartServiceMenuItem = null;
            ToolStripMenuItem RunClientMenuItem = null;

            // Clearing first keeps repeated rebuilds, on each minimize and after each tray action,
            // from adding duplicate entries.
            cnmNotifyIcon.Items.Clear();

            ServiceItem = new ToolStripMenuItem(STRINGS.InstallService);
            ServiceItem.Image = ui.toolstrip_images.install;
            ServiceItem.Click += new EventHandler(tsbInstallService_Click);
            cnmNotifyIcon.Items.Add(ServiceItem);

            cnmNotifyIcon.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem NSTMenu = new ToolStripMenuItem(STRINGS.NSTManager);
            NSTMenu.Image = ui.toolstrip_images.monitor;
            // This entry reuses the double-click handler, so choosing it restores the window
            // exactly as double-clicking the icon does.
            NSTMenu.Click += new EventHandler(notifyIcon1_DoubleClick);
            cnmNotifyIcon.Items.Add(NSTMenu);

            // If no collection has been loaded yet, loading is tried here. A failed load leaves
            // nstServices null, and the services section is then left out.
            if (nstServices == null)
            {
                FillTreeView();
            }

            if (nstServices != null && nstServices.Count > 0)
            {
                // ################### Services #######################
                cnmNotifyIcon.Items.Add(new ToolStripSeparator());
                foreach (NSTService sv in nstServices)
                {
                    ServiceMenu = new ToolStripMenuItem(sv.DisplayName);
                    // ServiceIndex counts services in enumeration order, matching the positions
                    // FillTreeView stores in node Tags. The Start, Stop, Restart and Run handlers
                    // read it back from their own Tag.
                    ServiceMenu.Tag = ServiceIndex;
                    if (sv.Status == ServiceControllerStatus.Running)
                    {
                        ServiceMenu.Image = ui.treeview_images.running;

                        StopServiceMenuItem = new ToolStripMenuItem(STRINGS.StopMenuItem);
                        StopServiceMenuItem.Image = ui.toolstrip_images.stop;
                        StopServiceMenuItem.Tag = ServiceIndex;
                        StopServiceMenuItem.Click += MenuItemStop;
                        
                        RestartServiceMenuItem = new ToolStripMenuItem(STRINGS.RestartMenuItem);
                        RestartServiceMenuItem.Image = ui.toolstrip_images.restart;
                        RestartServiceMenuItem.Tag = ServiceIndex;
                        RestartServiceMenuItem.Click += MenuItemRestart;

                        RunClientMenuItem = new ToolStripMenuItem(STRINGS.RunRtcClient);
                        RunClientMenuItem.Image = ui.toolstrip_images.application;
                        RunClientMenuItem.Tag = ServiceIndex;
                        RunClientMenuItem.Click += new EventHandler(runTrayContextMenuRtcClient);

                        ServiceMenu.DropDownItems.Add(StopServiceMenuItem);
                        ServiceMenu.DropDownItems.Add(RestartServiceMenuItem);
                        ServiceMenu.DropDownItems.Add(RunClientMenuItem);
                    }
                    else
                    {
                        ServiceMenu.Image = ui.treeview_images.stopped;

                        StartServiceMenuItem = new ToolStripMenuItem(STRINGS.StartMenuItem);
                        StartServiceMenuItem.Image = ui.toolstrip_images.start;
                        StartServiceMenuItem.Tag = ServiceIndex;
                        StartServiceMenuItem.Click += MenuItemStart;

                        ServiceMenu.DropDownItems.Add(StartServiceMenuItem);
                    }

                    cnmNotifyIcon.Items.Add(ServiceMenu);
                    ServiceIndex++;
                }
            }

                // #################### Exit Button #####################
                ToolStripSeparator tss = new ToolStripSeparator();
                // The Exit section is added whether or not any services are listed, so the tray
                // menu can always close the program.
                cnmNotifyIcon.Items.Add(tss);

                ToolStripMenuItem exitMenuItem = new ToolStripMenuItem("Exit");
                exitMenuItem.Click += new EventHandler(exitToolStripMenuItem_Click);
                cnmNotifyIcon.Items.Add(exitMenuItem);
        }

        private void RunRtcClient(NSTService nstService)
        {
        }

        // ############################# Menu Events ############################
        #region Tree View Menu Events
        private void tsmStart_Click(object sender, EventArgs e)
        {
            ExecuteServiceAction(ServiceAction.Start, sender, e);
        }

        private void tsmStop_Click(object sender, EventArgs e)
        {
            ExecuteServiceAction(ServiceAction.Stop, sender, e);
        }

        private void tsmRestart_Click(object sender, EventArgs e)
        {
            ExecuteServiceAction(ServiceAction.Restart, sender, e);
        }

        #endregion

        #region File Menu Events

        /// <summary>
        /// Quits the whole application from the File menu or from the tray menu's Exit entry.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray icon is hidden before the exit so it is not left behind in the notification
            // area.
            notifyIcon1.Visible = false;
            Application.Exit();
        }
        #endregion

        #region Toolstrip Events

        /// <summary>
        /// The toolbar buttons pass the tree as sender. On success the button state is set to match
        /// the action just performed.
        /// </summary>
        private void tsbStart_Click(object sender, EventArgs e)
        {
            if (ExecuteServiceAction(ServiceAction.Start, trvServices, e))
            {
                SetToolbarButtonState(ServiceAction.Start);
            }
        }

        private void tsbStop_Click(object sender, EventArgs e)
        {
            if (ExecuteServiceAction(ServiceAction.Stop, trvServices, e))
            {
                SetToolbarButtonState(ServiceAction.Stop);
            }
        }

        private void tsbRestart_Click(object sender, EventArgs e)
        {
            if (ExecuteServiceAction(ServiceAction.Restart, trvServices, e))
            {
                SetToolbarButtonState(ServiceAction.Restart);
            }
        }

        #endregion

        #region Service Menu Events

        /// <summary>
        /// Runs when the Service menu is clicked, before its items are used. It enables Start,
        /// Stop, Restart, Delete, Save and Load from the selected service's status, and disables
        /// all of them when no service is selected. Install is never changed, so it stays
        /// available.
        /// </summary>
        private void serviceStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (trvServices.SelectedNode != null && (int)trvServices.SelectedNode.Tag > -1)
            {
                NSTService sv = nstServices[(int)trvServices.SelectedNode.Tag];
                switch (sv.Status)
                {
                    // Only Stopped and Running change Start, Stop and Restart. In a pending state
                    // these three keep their previous enabled state.
                    case ServiceControllerStatus.Stopped:
                        startToolStripMenuItem.Enabled = true;
                        stopToolStripMenuItem.Enabled = false;
                        restartToolStripMenuItem.Enabled = false;
                        break;

                    case ServiceControllerStatus.Running:
                        startToolStripMenuItem.Enabled = false;
                        stopToolStripMenuItem.Enabled = true;
                        restartToolStripMenuItem.Enabled = true;
                        break;
                }
                saveSettingsToolStripMenuItem.Enabled = true;
                loadtoolStripMenuItem.Enabled = true;
                deleteServiceToolStripMenuItem.Enabled = true;
            }
            else
            {
                startToolStripMenuItem.Enabled = false;
                stopToolStripMenuItem.Enabled = false;
                restartToolStripMenuItem.Enabled = false;
                deleteServiceToolStripMenuItem.Enabled = false;
                saveSettingsToolStripMenuItem.Enabled = false;
                loadtoolStripMenuItem.Enabled = false;
            }
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteServiceAction(ServiceAction.Start, trvServices, e);
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteServiceAction(ServiceAction.Stop, trvServices, e);
        }

        private void restartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteServiceAction(ServiceAction.Restart, trvServices, e);
        }

        #endregion

        #region Install Events

        private void tsbInstallService_Click(object sender, EventArgs e)
        {
            InstallService();
        }

        #endregion

        #region Property Grid Events

        /// <summary>
        /// Before the selection moves, any unsaved edits in pgSettings are settled for the node
        /// that is still selected. Yes saves them without a second prompt and No reloads the stored
        /// values, throwing the edits away. The move to the new node is never cancelled.
        /// </summary>
        private void trvServices_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (settingsChanged)
            {
                // SelectedNode is still the old node here, because BeforeSelect runs before the
                // selection changes.
                int Index = trvServices.SelectedNode != null ? (int)trvServices.SelectedNode.Tag : -1;
                if (Index > -1)
                {
                    NSTService sv = nstServices[Index];
                    switch (MessageBox.Show(
                        string.Format(STRINGS.SettingsChanged, nstServices[Index].DisplayName),
                        STRINGS.Question,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question))
                    {
                        case DialogResult.Yes:
                            ExecuteSettingsAction(SettingsAction.Save, trvServices.SelectedNode, false);
                            break;

                        case DialogResult.No:
                            ExecuteSettingsAction(SettingsAction.Load, trvServices.SelectedNode, false);
                            break;
                    }
                }
                // The flag is cleared here as well, so a pending edit does not prompt again when
                // no service was selected.
                settingsChanged = false;
            }
        }

        /// <summary>
        /// Any edit to a setting marks it as unsaved. Only saving, loading or changing the
        /// selection clears the mark.
        /// </summary>
        private void pgSettings_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            settingsChanged = true;
        }
        #endregion

        #region Help Events
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }
        #endregion

        #region Settings Events Events
        private void saveSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteSettingsAction(SettingsAction.Save, trvServices.SelectedNode, true);
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteSettingsAction(SettingsAction.Save, trvServices.SelectedNode, true);
        }

        private void loadSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteSettingsAction(SettingsAction.Load, trvServices.SelectedNode, true);
        }

        #endregion
        #region Uninstall Events

        private void tsbDeleteService_Click(object sender, EventArgs e)
        {
            UninstallService();
        }

        private void deleteServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UninstallService();
        }

        #endregion
        #region Misc Events
        private void tsbRefreshList_Click(object sender, EventArgs e)
        {
            FillTreeView();
        }

        private void RefreshtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            FillTreeView();
        }
        #endregion

        private void installServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InstallService();
        }

        private void loadtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteSettingsAction(SettingsAction.Load, trvServices.SelectedNode, true);
        }

        /// <summary>
        /// Minimizing hides the window into the tray and rebuilds the tray menu with the current
        /// states. Returning to Normal removes the tray icon and restores the taskbar button.
        /// Maximized changes neither.
        /// </summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            switch (WindowState)
            {
                // Skipping this case while restoringFromTray is set stops a restore from hiding
                // the window again as soon as Show() raises Resize.
                case FormWindowState.Minimized:
                    // Mono raises Resize, still Minimized, from the Show() that restores the form.
                    if (restoringFromTray)
                    {
                        break;
                    }
                    BuildNotifyContextMenu();
                    Hide();
                    notifyIcon1.Visible = true;
                    break;

                case FormWindowState.Normal:
                    notifyIcon1.Visible = false;
                    ShowInTaskbar = true;
                    break;
            }
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            notifyIcon1.Visible = false;
        }

        /// <summary>
        /// Restores the window from the tray. It is also the click handler of the tray menu's
        /// manager entry.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Show() is called only for a minimized form, because minimizing also hid it. The flag
            // around Show() lets frmMain_Resize ignore the Resize that the call raises.
            if (WindowState == FormWindowState.Minimized)
            {
                restoringFromTray = true;
                Show();
                restoringFromTray = false;
            }
            ShowInTaskbar = true;
            // Setting Normal raises Resize with Normal, and that handler hides the tray icon.
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Tray menu handler. The service index comes from the clicked item's Tag, set in
        /// BuildNotifyContextMenu. The balloon reports only whether the call succeeded.
        /// </summary>
        private void MenuItemStart(object sender, EventArgs e)
        {
            string Error;
            bool Success = nstServices[(int)(sender as ToolStripMenuItem).Tag].Start(out Error);
            MenuItemAfterAction(ServiceAction.Start, Success, nstServices[(int)(sender as ToolStripMenuItem).Tag].DisplayName);
        }

        private void MenuItemStop(object sender, EventArgs e)
        {
            string Error;
            bool Success = nstServices[(int)(sender as ToolStripMenuItem).Tag].Stop(out Error);
            MenuItemAfterAction(ServiceAction.Stop, Success, nstServices[(int)(sender as ToolStripMenuItem).Tag].DisplayName);
        }

        private void MenuItemRestart(object sender, EventArgs e)
        {
            string Error;
            bool Success = nstServices[(int)(sender as ToolStripMenuItem).Tag].Restart(out Error);
            MenuItemAfterAction(ServiceAction.Restart, Success, nstServices[(int)(sender as ToolStripMenuItem).Tag].DisplayName);
        }

        /// <summary>
        /// Persists the "minimize on startup" choice as soon as it is toggled. The constructor
        /// reads it on the next launch.
        /// </summary>
        private void MOStoolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            settings.Default.MinimizedOnStartup = MOStoolStripMenuItem.Checked;
            settings.Default.Save();
        }

        /// <summary>
        /// Opens a non-modal event log viewer filtered to this program's event source.
        /// </summary>
        private void showEventLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ApplicationEventLogDialog elDialog = new ApplicationEventLogDialog();
            elDialog.SourceFilter = STRINGS.SourceFilter;
            elDialog.Show();
        }

        /// <summary>
        /// Starts the RTC client for the selected service. The client folder comes from the
        /// settings entry that matches the service's database version. For an unknown version it
        /// shows an error and returns without starting anything. Any exception raised on the way is
        /// shown in a message box.
        /// </summary>
        private void runRTCClientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ClientFolder = string.Empty;

            try
            {
                if(trvServices.SelectedNode != null && (int)trvServices.SelectedNode.Tag > -1)
                {
                    switch (nstServices[(int)trvServices.SelectedNode.Tag].DatabaseVersion)
                    {
                        case NSTDatabaseVersion.NAV2009SP1:
                            ClientFolder = settings.Default.NAV2009SP1_RTCClientFolder;
                            break;

                        case NSTDatabaseVersion.NAV2009R2:
                            ClientFolder = settings.Default.NAV2009R2_RTCClientFolder;
                            break;

                        // An unknown version has no client folder in the settings, so the method
                        // stops here.
                        case NSTDatabaseVersion.UNKNOWN:
                            MessageBox.Show(
                                STRINGS.CannotRunRtc,
                                STRINGS.Exception,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                    }

                    nstServices[(int)trvServices.SelectedNode.Tag].RunRtcClient(ClientFolder, string.Empty, true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format(STRINGS.CouldNotRunRtcClient, ex.Message),
                    STRINGS.Exception,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The tray menu counterpart of runRTCClientToolStripMenuItem_Click. The service is found
        /// by the clicked item's Tag rather than by the tree selection, and the folder is chosen by
        /// version in the same way.
        /// </summary>
        private void runTrayContextMenuRtcClient(object sender, EventArgs e)
        {
            string ClientFolder = string.Empty;

            try
            {
                if ((int)(sender as ToolStripMenuItem).Tag > -1)
                {
                    switch (nstServices[(int)(sender as ToolStripMenuItem).Tag].DatabaseVersion)
                    {
                        case NSTDatabaseVersion.NAV2009SP1:
                            ClientFolder = settings.Default.NAV2009SP1_RTCClientFolder;
                            break;

                        case NSTDatabaseVersion.NAV2009R2:
                            ClientFolder = settings.Default.NAV2009R2_RTCClientFolder;
                            break;

                        case NSTDatabaseVersion.UNKNOWN:
                            MessageBox.Show(
                                STRINGS.CannotRunRtc,
                                STRINGS.Exception,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                    }

                    nstServices[(int)(sender as ToolStripMenuItem).Tag].RunRtcClient(ClientFolder, string.Empty, true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format(STRINGS.CouldNotRunRtcClient, ex.Message),
                    STRINGS.Exception,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the settings dialog modally, centred on the main window. This is where the client
        /// folders used above are kept.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            frmSettings myOwnForm = new frmSettings();
            myOwnForm.StartPosition = FormStartPosition.CenterParent;
            myOwnForm.ShowDialog();
        }

        private void cnmNotifyIcon_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// The tree is fully expanded each time the window gains focus, so services added or
        /// reloaded while it was away are visible.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            trvServices.ExpandAll();
        }
    }
}
