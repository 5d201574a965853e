namespace Pridevex.PCController.Actions {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Pridevex.Framework;
    using Pridevex.PCController.Classes;
    using Pridevex.PCController.Controllers;
    using Pridevex.PCController.Layout;
    using Pridevex.PCController.Properties;
    using Pridevex.PCController.UI;
    using Pridevex.ZWave;
    using Pridevex.ZWave.Devices;
    using Pridevex.ZWave.Enums;
    using Pridevex.ZWave.SerialPortTransport;
    using Pridevex.ZWave.ZWaveHAL;

    /// <summary>
    /// Class implementing the actions to be excuted in MainForm.
    /// </summary>
    public class MainFormActions
        : BaseAction {
        private ControllerManager _controllerManager;
        private int LOCAL_FIRMWARE_FRAGMENT_SIZE = 128;

        /// <summary>
        /// Constructor
        /// </summary>
        public MainFormActions(ControllerManager controller)
            : base(controller) {
            _controllerManager = controller;
        }

        /// <summary>
        /// Eventhandler: if ControllerChanged then update status labels etc.
        /// </summary>
        /// <param name="sender">The DocumentModel</param>
        /// <param name="e">Arguments</param>
        private void DocumentModel_ControllerChanged(Object sender, EventArgs e) {
            _controllerManager.MainForm.LabelStatusText = "";
            if (_controllerManager.DocumentModel.Controller != null) {
                _controllerManager.MainForm.LabelHomeIdText = Tools.GetHex(_controllerManager.DocumentModel.Controller.HomeId);
                _controllerManager.MainForm.LabelNodeIdText = _controllerManager.DocumentModel.Controller.Id.ToString("000");
                // Local firmware update is enabled only while a controller is present, because the
                // update writes through that controller.
                _controllerManager.MainForm.LocalFirmwareUpdateToolStripMenuItem.Enabled = true;
            }
            else {
                _controllerManager.MainForm.LabelHomeIdText = "";
                _controllerManager.MainForm.LabelNodeIdText = "";
                _controllerManager.MainForm.LocalFirmwareUpdateToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Eventhandler: Perform desired operations whhen mainform is loaded
        /// </summary>
        /// <param name="sender">MainForm</param>
        /// <param name="e">Arguments</param>
        public void OnFormLoad(Object sender, EventArgs e) {
            _controllerManager.DocumentModel.ControllerChanged += DocumentModel_ControllerChanged;
            Settings.Default.Reload();
            // Settings are reloaded before the layout is restored, so the layout and the later
            // controller lookup see the persisted values.
            LayoutManager.OnLoad(_controllerManager, new WeifenLuo.WinFormsUI.Docking.DeserializeDockContent(this.DeserializeDockContent));
            _controllerManager.MainForm.HomeCenterGetController();
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when mainform is closing
        /// </summary>
        /// <param name="sender">MainForm</param>
        /// <param name="e">Arguments</param>
        public void OnFormClosing(Object sender, EventArgs e) {
            // Close WQERTT form
            if (ControllerManager.ErttForm != null) {
                ControllerManager.ErttForm.Close();
            }

            // Close the controller, if connected
            if (ControllerManager.DocumentModel.Controller != null) {
                // Only a Connected controller is closed here. Other states are left as they are.
                if (ControllerManager.DocumentModel.Controller.ConnectionStatus == ConnectionStatuses.Connected) {
                    ControllerManager.DocumentModel.Controller.Close();
                }
            }

            // Store discovered command classes information
            if (ControllerManager.DocumentModel.ExternalCommandClassesStorage != null && Settings.Default.LastUsedDevice != null) {
                Settings.Default.CommandClassesStore = StoragePerPort.StoreData(Settings.Default.CommandClassesStore, Settings.Default.LastUsedDevice, ControllerManager.DocumentModel.ExternalCommandClassesStorage);
            }

            // Close EntryPointHal if opened
            ControllerManager.Actions.CommonActions.FinalizeEntryPointHAL();
        }

        /// <summary>
        /// Eventhandler: Perform desired operations if a key have been released
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event Arguments</param>
        public void OnKeyUp(Object sender, KeyEventArgs e) {
            // Ctrl+E opens the ERTT view by the same call as its menu item.
            if (e.Control && e.KeyCode == Keys.E) {
                //Toggle ERTT
                ControllerManager.ShowView(typeof(ErttForm), true);
            }
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when ERTT menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnErttClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(ErttForm), true);
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Topology Map menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnTopologyMapToolStripMenuItemClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(RoutingTableForm), _controllerManager.MainForm.TopologyMapToolStripMenuItem.Checked);
        }


        /// <summary>
        /// Eventhandler: Perform desired operations when Poll menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnPollToolStripMenuItemClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(PollForm), _controllerManager.MainForm.PollToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when FirmwareUpdate menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnFirmwareUpdateToolStripMenuItemClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(FirmwareUpdateForm), _controllerManager.MainForm.FirmwareUpdateToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Local Firmware Update menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnLocalFirmwareUpdateToolStripMenuItemClick(Object sender, EventArgs e) {
            string fileName = ControllerManager.Actions.CommonActions.BrowseFile();
            // A cancelled browse or a missing file does nothing. The existing connection is left
            // untouched.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName)) {
                ControllerManager.DoAction(new Action<IController, string>(this.OnLocalFirmwareUpdate), new object[] { ControllerManager.DocumentModel.Controller, fileName }, "Please wait until the Local Firmware Update completed...");
                IController controller = null;
                ControllerManager.DoAction(new EventHandler((x, y) => {
                    for (int i = 0; i < 5; i++) {
                        controller = ControllerManager.Actions.CommonActions.DetectDevice(Settings.Default.LastUsedDevice, Settings.Default.LastUsedDevice.StartsWith("socket:///"));
                        ControllerManager.ChangeProgressInfo(string.Format("Connecting to device...\nattempt {0} of 5...", (i + 1).ToString()));
                        if (controller != null) {
                            break;
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                }), null, Resources.MsgSettingsDetectInterface);
                // Only a device reporting a controller library is set up again. Otherwise, local
                // firmware update is disabled and the no-controller message is shown.
                if (controller != null && IsControllerLibrary(controller.Version.Library)) {
                    ControllerManager.DocumentModel.SetUpController(controller);
                    ControllerManager.Actions.CommonActions.SetUpController();
                    ControllerManager.MainForm.LocalFirmwareUpdateToolStripMenuItem.Enabled = true;
                }
                else {
                    ControllerManager.MainForm.LocalFirmwareUpdateToolStripMenuItem.Enabled = false;
                    ControllerManager.ShowMessage(Resources.MsgNoControllerDevice, false);
                }
                // The state-changed notification is raised on both outcomes, so the views refresh
                // even when reconnect failed.
                ControllerManager.DocumentModel.SetDocumentModelStateChanged();
            }
        }

        /// <summary>
        /// Local Firmware Update action to be passed as parameter to Progress Bar frame
        /// </summary>
        public void OnLocalFirmwareUpdate(IController controller, string fileName) {
            // The update runs only on a controller whose status is Opened. Any other state makes
            // this a silent no-op, so the reconnect loop in the click handler still runs
            // afterwards.
            if (controller != null && controller.ConnectionStatus == ConnectionStatuses.Opened) {
                if (controller.FirmwareUpdateNvmInit()) {
                    ControllerManager.LogManager.LogMessage("Local Firmware Update started...");

                    // Reset the Firmware update NVM Offset
                    controller.FirmwareUpdateNvmSetNewImage(false);

                    // Read the new firmware file
                    SortedList<short, List<byte>> fileData = HexFileHelper.ReadIntelHexFile(fileName, 0xFF);
                    // The parsed hex records are flattened into a fixed 131072-byte image, and
                    // gaps are filled with 0xFF. The output from GenerateOutput therefore always
                    // has the same packet count (1024 at 128 bytes each), however small the hex
                    // file is.
                    byte[] totalBytes = HexFileHelper.GetBytes(fileData, 131072, 0xFF);

                    // Generate output
                    List<byte[]> output = GenerateOutput(totalBytes, 0);

                    // Send the new firmware file in 128 bytes fragment (fragment size is configurable)
                    int inOffset = 0;
                    for (int i = 0; i < output.Count; i++) {
                        ControllerManager.ChangeProgressInfo("Please wait until the Local Firmware Update completed...\n" + string.Format("packet# {0} of {1} written...", (i + 1).ToString(), output.Count));
                        try {
                            // The length is cast to short. That holds as long as a fragment stays
                            // below 32768 bytes.
                            controller.FirmwareUpdateNvmWrite(inOffset, (short)output[i].Length, output[i]);
                        }
                        catch (Exception ex) {
                            ControllerManager.LogManager.LogMessage("Local Firmware Update failed: " + ex.Message);
                            ControllerManager.DocumentModel.Controller.Close();
                            ControllerManager.DocumentModel.Controller.Dispose();
                            ControllerManager.DocumentModel.Controller = null;

                            // Empty Devices list, because all changes has been discarded

                            ControllerManager.DocumentModel.Devices.Clear();
                            // Empty PollDevices list, because all changes has been discarded
                            ControllerManager.DocumentModel.PollDevices.Clear();
                            // Empty AssociativeDevices list, because all changes has been discarded
                            ControllerManager.DocumentModel.AssociativeDevices.Clear();
                            // Empty AssociativeGroup list, because all changes has been discarded
                            ControllerManager.DocumentModel.AssociativeGroups.Clear();
                            // Empty Routes list, because all changes has been discarded
                            ControllerManager.DocumentModel.RoutesCollection.ClearRoutes();
                            return;
                        }
                        inOffset = inOffset + LOCAL_FIRMWARE_FRAGMENT_SIZE;
                    }
                    // Commit the update
                    controller.FirmwareUpdateNvmSetNewImage(true);

                    controller.SoftReset();
                    // This gives the reset time to take effect before the port is closed. The
                    // bootloader can take over only once the PC no longer holds the port.
                    System.Threading.Thread.Sleep(500);
                    ControllerManager.LogManager.LogMessage("Local Firmware Update completed... Please wait some time for Bootloader to take over...");
                    //Close port to allow bootloader to take over
                    ControllerManager.DocumentModel.Controller.Close();
                    ControllerManager.DocumentModel.Controller.Dispose();
                    ControllerManager.DocumentModel.Controller = null;
                    ControllerManager.ChangeProgressInfo("Disconnecting...");

                    // Empty Devices list, because all changes has been discarded
                    ControllerManager.DocumentModel.Devices.Clear();
                    // Empty PollDevices list, because all changes has been discarded
                    ControllerManager.DocumentModel.PollDevices.Clear();
                    // Empty AssociativeDevices list, because all changes has been discarded
                    ControllerManager.DocumentModel.AssociativeDevices.Clear();
                    // Empty AssociativeGroup list, because all changes has been discarded
                    ControllerManager.DocumentModel.AssociativeGroups.Clear();
                    // Empty Routes list, because all changes has been discarded
                    ControllerManager.DocumentModel.RoutesCollection.ClearRoutes();
                    // This lets the device restart before the caller begins reconnect attempts.
                    System.Threading.Thread.Sleep(1500);
                }
            }
        }

        /// <summary>
        /// Generate firmware output
        /// </summary>
        private List<byte[]> GenerateOutput(byte[] data, int fragmentSize) {
            if (fragmentSize != 0)
                LOCAL_FIRMWARE_FRAGMENT_SIZE = fragmentSize;

            List<byte[]> result = new List<byte[]>();

            // An image no longer than one fragment is returned as the single input array itself,
            // not as a copy.
            if (data.Length > LOCAL_FIRMWARE_FRAGMENT_SIZE) {
                for (int i = 0; i < data.Length; i += LOCAL_FIRMWARE_FRAGMENT_SIZE) {
                    byte[] fragment = new byte[LOCAL_FIRMWARE_FRAGMENT_SIZE];

                    // Each full step copies exactly LOCAL_FIRMWARE_FRAGMENT_SIZE bytes. The tail
                    // branch also catches the exact last full block (i == Length - size), so only
                    // the last fragment can be shorter. With 131072 bytes and size 128, this gives
                    // 1024 fragments, all 128 bytes long.
                    if (i < data.Length - LOCAL_FIRMWARE_FRAGMENT_SIZE) {
                        Buffer.BlockCopy(data, i, fragment, 0, LOCAL_FIRMWARE_FRAGMENT_SIZE);
                    }
                    else {
                        fragment = new byte[data.Length - i];
                        Buffer.BlockCopy(data, i, fragment, 0, fragment.Length);
                    }
                    result.Add(fragment);
                }
            }
            else {
                result.Add(data);
            }

            return result;
        }

        /// <summary>
        /// Method deserializes dock content
        /// </summary>
        /// <param name="stringId">Dock content to deserialize</param>
        /// <returns>If success IDockContent, else null</returns>
        private WeifenLuo.WinFormsUI.Docking.IDockContent DeserializeDockContent(String stringId) {
            // Any id that matches none of these types yields null. The layout loader then gets no
            // content for that id. Each created form is also stored on ControllerManager, so later
            // ShowView calls find the restored instance.
            WeifenLuo.WinFormsUI.Docking.IDockContent winFormControl = null;

            if (stringId == typeof(NodeForm).FullName) {
                ControllerManager.NodeForm = new NodeForm();
                winFormControl = ControllerManager.NodeForm;
            }
            else if (stringId == typeof(ControllerForm).FullName) {
                ControllerManager.ControllerForm = new ControllerForm();
                winFormControl = ControllerManager.ControllerForm;
            }
            else if (stringId == typeof(CommandClassForm).FullName) {
                ControllerManager.CommandClassForm = new CommandClassForm();
                winFormControl = ControllerManager.CommandClassForm;
            }
            else if (stringId == typeof(AssociationsForm).FullName) {
                ControllerManager.AssociationsForm = new AssociationsForm();
                winFormControl = ControllerManager.AssociationsForm;
            }
            else if (stringId == typeof(SetupRouteForm).FullName) {
                ControllerManager.SetupRouteForm = new SetupRouteForm();
                winFormControl = ControllerManager.SetupRouteForm;
            }
            else if (stringId == typeof(LogForm).FullName) {
                ControllerManager.LogForm = new LogForm();
                winFormControl = ControllerManager.LogForm;
            }
            else if (stringId == typeof(FirmwareUpdateForm).FullName) {
                ControllerManager.FirmwareUpdateForm = new FirmwareUpdateForm();
                winFormControl = ControllerManager.FirmwareUpdateForm;
            }
            return winFormControl;
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when About ap menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnAboutToolStripMenuItemClick(Object sender, EventArgs e) {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Index menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnIndexToolStripMenuItemClick(Object sender, EventArgs e) {
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Search menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnSearchToolStripMenuItemClick(Object sender, EventArgs e) {
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Contents menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnContentsToolStripMenuItemClick(Object sender, EventArgs e) {
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Association menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnAssociationsToolStripMenuItemClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(AssociationsForm), _controllerManager.MainForm.AssociationsToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Command Classes menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnCmdClassToolStripMenuItemClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(CommandClassForm), _controllerManager.MainForm.CmdClassToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Contoller menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnControllerToolStripMenuItemClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(ControllerForm), _controllerManager.MainForm.ControllerToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Node menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnNodeToolStripMenuItemClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(NodeForm), _controllerManager.MainForm.NodeToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Setup Route menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnSetupRouteToolStripMenuItemClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(SetupRouteForm), _controllerManager.MainForm.SetupRouteToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Log menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnLogToolStripMenuItemClick(Object sender, EventArgs e) {
            ControllerManager.ShowView(typeof(LogForm), _controllerManager.MainForm.LogToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Exit menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnExitToolStripMenuItemClick(Object sender, EventArgs e) {
            Application.Exit();
        }

        /// <summary>
        /// Eventhandler: Perform desired operations when Settings menu item is clicked
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnSettingsToolStripMenuItemClick(Object sender, EventArgs e) {
            IController device = null;
            SettingsForm settingsForm = new SettingsForm();

            settingsForm.OnLoadInterfaces += new EventHandler(this.SettingsOnLoadInterfaces);
            settingsForm.OnDetectInterface += new EventHandler(this.SettingsOnDetectInterface);
            if (!string.IsNullOrEmpty(Settings.Default.LastUsedDevice) && Settings.Default.LastUsedDevice.StartsWith("socket:///")) {
                settingsForm.UriTextBox.Text = Settings.Default.LastUsedDevice;
                settingsForm.CbIsRemoteSerialApi.Checked = true;
            }
            else {
                settingsForm.UriTextBox.Text = "";
                settingsForm.CbIsRemoteSerialApi.Checked = false;
            }

            settingsForm.DelayToggleBasicGetNumericUpDown.Value = Settings.Default.DelayToggleBasicGet;

            if (settingsForm.ShowDialog(this.ControllerManager.MainForm) == DialogResult.OK) {
                Settings.Default.DelayToggleBasicGet = (int)settingsForm.DelayToggleBasicGetNumericUpDown.Value;
                // The command class data of the current port is saved before the connection is
                // replaced. This way it is kept for when that port is chosen again.
                if (this.ControllerManager.DocumentModel.ExternalCommandClassesStorage != null && Settings.Default.LastUsedDevice != null) {
                    Settings.Default.CommandClassesStore = StoragePerPort.StoreData(Settings.Default.CommandClassesStore, Settings.Default.LastUsedDevice, this.ControllerManager.DocumentModel.ExternalCommandClassesStorage);
                }
                // The HAL and the current controller are released before detection, so the port
                // can be opened again by DetectDevice.
                ControllerManager.Actions.CommonActions.FinalizeEntryPointHAL();
                if (this.ControllerManager.DocumentModel.Controller != null) {
                    this.ControllerManager.DocumentModel.Controller.Close();
                    this.ControllerManager.DocumentModel.Controller.Dispose();
                    this.ControllerManager.DocumentModel.Controller = null;
                }
                ControllerManager.DoAction(new EventHandler((x, y) => {
                    try {
                        if (this.ControllerManager.DocumentModel.Controller != null) {
                            this.ControllerManager.DocumentModel.Controller.Close();
                        }
                        if (settingsForm.SelectedDeviceId == null && !String.IsNullOrEmpty(settingsForm.UriTextBox.Text) && settingsForm.UriTextBox.Text.Contains("socket:///")) {
                            device = this.ControllerManager.Actions.CommonActions.DetectDevice(settingsForm.UriTextBox.Text, settingsForm.CbIsRemoteSerialApi.Checked);
                        }
                        else if (settingsForm.SelectedDeviceId != null) {
                            device = this.ControllerManager.Actions.CommonActions.DetectDevice(settingsForm.SelectedDeviceId, false);
                        }
                        else if (settingsForm.InterfacesListBox.SelectedItem != null && settingsForm.InterfacesListBox.SelectedItem.ToString().Contains(@"\\?\usb#vid_")) {
                            device = this.ControllerManager.Actions.CommonActions.DetectDevice(settingsForm.InterfacesListBox.SelectedItem.ToString(), false);
                        }
                        // The menu item state is set through Invoke, so it is changed on the main
                        // form's thread.
                        if (device != null)
                            this.ControllerManager.MainForm.Invoke(new EventHandler((sd, er) => { this.ControllerManager.MainForm.LocalFirmwareUpdateToolStripMenuItem.Enabled = true; }));
                        else
                            this.ControllerManager.MainForm.Invoke(new EventHandler((sd, er) => { this.ControllerManager.MainForm.LocalFirmwareUpdateToolStripMenuItem.Enabled = false; }));
                    }
                    catch (Exception exc) {
                        throw exc;
                    }
                }), null, Resources.MsgSettingsDetectInterface);

                // The device is remembered only when it reports a controller library. Any other
                // result clears LastUsedDevice, so the next start does not reuse it.
                if (device != null && IsControllerLibrary(device.Version.Library)) {
                    Settings.Default.LastUsedDevice = device.SerialPort;
                    // commandClassesStore was cleared if it was opened in another session.
                    if (!StoragePerPort.GetData(Settings.Default.CommandClassesStore, Settings.Default.LastUsedDevice, ref ControllerManager.DocumentModel.ExternalCommandClassesStorage)) {
                        ControllerManager.DocumentModel.ExternalCommandClassesStorage = new byte[2000];
                    }
                    this.ControllerManager.DocumentModel.SetUpController(device);
                    ControllerManager.Actions.CommonActions.SetUpController();
                }
                else {
                    if (device != null) {
                        Settings.Default.LastUsedDevice = null;
                        MessageBox.Show(Resources.MsgNoControllerLibrary, Resources.CaptionZWaveController);
                    }
                    else {
                        Settings.Default.LastUsedDevice = null;
                        MessageBox.Show(Resources.MsgNoControllerDevice, Resources.CaptionZWaveController);
                    }
                }
            }
        }

        /// <summary>
        /// Eventhandler: Performs desired action when OnSecurityTestSchemaClick event occurs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSecurityTestSchemaClick(Object sender, EventArgs e) {
        }

        /// <summary>
        /// Eventhandler: Perform desired operations 
        /// </summary>
        /// <param name="sender">The Menu item</param>
        /// <param name="e">Event Arguments</param>
        public void OnCommandQueueStatusLabelClick(Object sender, EventArgs e) {
            // Show a frame with the queue
            if (ControllerManager.FramesToSend.Count > 0) {
                ControllerManager.QueueActionsForm = new QueueActionsForm();

                ControllerManager.QueueActionsForm.TreeViewActions.Nodes.Clear();

                foreach (byte nodeId in ControllerManager.FramesToSend.Keys) {
                    // The node id is zero-padded to 3 digits, for example 7 becomes 007.
                    TreeNode node = ControllerManager.QueueActionsForm.TreeViewActions.Nodes.Add("Non-listening Node: " + nodeId.ToString().PadLeft(3, '0'));

                    // Pass the queue as parameter to the treenode
                    Queue<QueueAction> queue = ControllerManager.FramesToSend[nodeId];
                    // Each node item carries its whole queue, and each child item carries its own
                    // QueueAction. This lets the dialog act on a queue or on a single action.
                    node.Tag = queue;

                    foreach (QueueAction frame in queue) {
                        TreeNode frameNode = node.Nodes.Add("Action: " + frame.ActionName);
                        frameNode.Tag = frame;
                    }
                }

                ControllerManager.QueueActionsForm.ShowDialog(ControllerManager.MainForm);
            }
        }

        /// <summary>
        /// Save settings
        /// </summary>
        /// <param name="serialPortName"></param>
        public void SaveSettings(string serialPortName) {
            // The device is saved at once, so it is used on the next start.
            Settings.Default.LastUsedDevice = serialPortName;
            Settings.Default.Save();
        }

        /// <summary>
        /// Detect devices and refresh device list in setting form
        /// </summary>
        private void SettingsOnDetectInterface(Object sender, EventArgs e) {
            // Only COM ports from the serial device list are probed. The current controller is
            // closed first, so its port can be opened for probing.
            if (sender is SettingsForm) {
                SettingsForm settingsForm = sender as SettingsForm;
                IController device = null;
                SortedList<string, IController> detectedControllers = new SortedList<string, IController>();
                ControllerManager.DoAction(new EventHandler((x, y) => {
                    try {
                        if (ControllerManager.DocumentModel.Controller != null) {
                            ControllerManager.DocumentModel.Controller.Close();
                        }
                        List<Win32PnPEntityClass> serialDevices = ComputerSystemHardwareHelper.GetWin32PnPEntityClassSerialPortDevices();

                        foreach (Win32PnPEntityClass item in serialDevices) {
                            if (item.DeviceID.StartsWith("COM")) {
                                device = this.ControllerManager.Actions.CommonActions.DetectDevice(item.DeviceID, false);
                                if (device != null) {
                                    detectedControllers.Add(item.DeviceID, device);
                                }
                            }
                        }
                    }
                    catch (Exception exc) {
                        throw exc;
                    }
                }), null, Resources.MsgSettingsDetectInterface);

                // Detected controllers are passed by port id, so each list entry can show whether
                // a controller answered on it.
                this.LoadInterfaces(settingsForm, detectedControllers);
            }
        }

        /// <summary>
        /// Get hardware com devices and show them in a listbox
        /// </summary>
        private void SettingsOnLoadInterfaces(Object sender, EventArgs e) {
            if (sender is SettingsForm) {
                SettingsForm settingsForm = sender as SettingsForm;
                this.LoadInterfaces(settingsForm, new SortedList<string, IController>());
            }
        }

        /// <summary>
        /// The list is rebuilt from scratch. The entry whose id matches the open controller's port
        /// is preselected. USB port names are always appended after the serial entries, even when
        /// no serial device exists.
        /// </summary>
        private void LoadInterfaces(SettingsForm form, SortedList<string, IController> detectedControllers) {
            List<Win32PnPEntityClass> serialDevices = ComputerSystemHardwareHelper.GetWin32PnPEntityClassSerialPortDevices();

            form.InterfacesListBox.Items.Clear();
            form.InterfacesListBox.Enabled = true;
            form.NoCommInterfacesLabel.Text = "";
            if (serialDevices != null && serialDevices.Count > 0) {
                foreach (Win32PnPEntityClass item in serialDevices) {
                    IController controller = null;
                    if (detectedControllers.ContainsKey(item.DeviceID)) {
                        controller = detectedControllers[item.DeviceID];
                    }
                    // An entry with no detected controller gets a null controller.
                    int index = form.InterfacesListBox.Items.Add(new DeviceWrapper(item, controller));
                    if (ControllerManager.DocumentModel.Controller != null && ControllerManager.DocumentModel.Controller.SerialPort == item.DeviceID) {
                        form.InterfacesListBox.SelectedIndex = index;
                    }
                }
            }
            else {
                form.InterfacesListBox.Enabled = false;
                form.NoCommInterfacesLabel.Text = Resources.MsgNoCommInterfaces;
            }
            form.InterfacesListBox.Items.AddRange(UsbPort.GetPortNames());
        }
    }
}
