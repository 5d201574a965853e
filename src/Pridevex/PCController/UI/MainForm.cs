using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Drawing;
using System.Management;
using System.Diagnostics;
using System.Threading;
using Pridevex.ZWave;
using Pridevex.Framework;
using Pridevex.Framework.UI.Windows;
using Pridevex.ZWave.ZWaveHAL;
using Pridevex.ZWave.ZWaveHAL.Actions;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Controllers;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using BraraNix.ZWave.DeviceDB;
using System.IO.Ports;
using WeifenLuo.WinFormsUI.Docking;

namespace Pridevex.PCController.UI
{
    public class MainForm : Form, IView
    {
        #region Fields

        /// <summary>
        /// Shared entry point to the document model, the other docked forms and the action classes.
        /// The constructor sets it once, and every method here reaches the network and the other
        /// views through it.
        /// </summary>
        ControllerManager _controllerManager;
        /// <summary>
        /// Backing value of the DockStyle property below. It only stores the value and does not
        /// touch the form's own Dock setting.
        /// </summary>
        public DockStyle mDockStyle = DockStyle.None;
        /// <summary>
        /// Result holder for HomeCenterAddDevice. That method clears it, adds one entry keyed by
        /// the new node's LivingNodeInfo with the chosen device-database item as the value, and
        /// returns this same instance, so each call replaces the previous result in place.
        /// </summary>
        public ListDictionary HomeCenterDevice = new ListDictionary();
        /// <summary>
        /// Device database read from BraraNix\deviceDB.xml in the startup folder when the form is
        /// created. HomeCenterAddDevice passes it to the add-device dialog.
        /// </summary>
        public LivingDevice LivingDevices = new LivingDevice(Application.StartupPath + @"\BraraNix\deviceDB.xml");

        #endregion

        #region Ctr

        /// <summary>
        /// Keeps the manager that every later call uses. DoubleBuffered is set before the designer
        /// builds the controls. The dock panel theme is applied after InitializeComponent because
        /// dockPanelMain only exists once that method has run. The designer settings place the form
        /// off-screen at x = -10000, minimized and kept out of the taskbar.
        /// </summary>
        public MainForm(ControllerManager controllerManager)
        {
            this._controllerManager = controllerManager;
            this.DoubleBuffered = true;
            InitializeComponent();
            dockPanelMain.Theme = new PlainTheme();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the form itself as the IView container. The read-only properties after it hand
        /// out designer-created controls whose fields are private, so code outside this form can
        /// enable, check or attach handlers to them.
        /// </summary>
        public Form ViewContainer
        {
            get { return this; }
        }

        public MenuStrip MenuMain
        {
            get { return menuMain; }
        }

        public DockPanel DockPanelMain
        {
            get { return dockPanelMain; }
        }

        public StatusStrip StatusStripMain
        {
            get { return statusStripMain; }
        }

        public ToolStripMenuItem NodeToolStripMenuItem
        {
            get { return nodeToolStripMenuItem; }
        }

        public ToolStripMenuItem FirmwareUpdateToolStripMenuItem
        {
            get { return firmwareUpdateToolStripMenuItem; }
        }

        public ToolStripMenuItem LocalFirmwareUpdateToolStripMenuItem
        {
            get { return localFirmwareUpdateToolStripMenuItem; }
        }

        public ToolStripMenuItem ControllerToolStripMenuItem
        {
            get { return controllerToolStripMenuItem; }
        }

        public ToolStripMenuItem CmdClassToolStripMenuItem
        {
            get { return cmdClassToolStripMenuItem; }
        }

        public ToolStripMenuItem AssociationsToolStripMenuItem
        {
            get { return associationsToolStripMenuItem; }
        }

        public ToolStripMenuItem SetupRouteToolStripMenuItem
        {
            get { return setupRouteToolStripMenuItem; }
        }

        public ToolStripMenuItem SettingsToolStripMenuItem
        {
            get { return settingsToolStripMenuItem; }
        }

        public ToolStripMenuItem ExitToolStripMenuItem
        {
            get { return exitToolStripMenuItem; }
        }

        public ToolStripMenuItem HelpToolStripMenuItem
        {
            get { return helpToolStripMenuItem; }
        }

        public ToolStripMenuItem IndexToolStripMenuItem
        {
            get { return indexToolStripMenuItem; }
        }

        public ToolStripMenuItem ContentsToolStripMenuItem
        {
            get { return contentsToolStripMenuItem; }
        }

        public ToolStripMenuItem SearchToolStripMenuItem
        {
            get { return searchToolStripMenuItem; }
        }

        public ToolStripMenuItem AboutToolStripMenuItem
        {
            get { return aboutToolStripMenuItem; }
        }

        public ToolStripMenuItem LogToolStripMenuItem
        {
            get { return logToolStripMenuItem; }
        }

        public ToolStripMenuItem SecurityTestSchemaToolStripMenuItem
        {
            get { return securityTestSchemaToolStripMenuItem; }
        }

        public ToolStripMenuItem ERTTToolStripMenuItem
        {
            get { return eRTTToolStripMenuItem; }
        }

        /// <summary>
        /// Reads and writes mDockStyle only. Form has no member of this name to override, so
        /// setting it changes no layout by itself.
        /// </summary>
        public DockStyle DockStyle
        {
            get { return mDockStyle; }
            set { mDockStyle = value; }
        }

        /// <summary>
        /// Write-only setter that puts a fixed prefix before the value. Like the other label
        /// setters, it may be called from any thread, because UpdateLabelText posts the change to
        /// the UI thread when needed.
        /// </summary>
        public string LabelHomeIdText
        {
            set { UpdateLabelText(this.tsslHome, "Home Id: " + value); }
        }

        /// <summary>
        /// For a value of "1" the label reads "Controller Node Id: 1".
        /// </summary>
        public string LabelNodeIdText
        {
            set { UpdateLabelText(this.tsslNode, "Controller Node Id: " + value); }
        }

        public string LabelStatusText
        {
            set { UpdateLabelText(this.tsslStatus, "Status: " + value); }
        }

        /// <summary>
        /// The value is placed inside a sentence: "3" shows "CommandQueue: 3 actions queued.", in
        /// the same form as the label's initial designer text.
        /// </summary>
        public string LabelCommandQueue
        {
            set { UpdateLabelText(this.tssCommandQueue, string.Format("CommandQueue: {0} actions queued.", value)); }
        }

        /// <summary>
        /// Gives the raw label and bypasses UpdateLabelText, so a caller must be on the UI thread
        /// before touching it.
        /// </summary>
        public ToolStripStatusLabel CommandQueueStatusLabel
        {
            get { return this.tssCommandQueue; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Delegate types that match the two UpdateLabelText overloads, so BeginInvoke can call the
        /// same overload back on the UI thread.
        /// </summary>
        private delegate void ToolStripItemDelegate(ToolStripItem label, string text);
        private delegate void LabelDelegate(Label label, string text);

        /// <summary>
        /// Sets a status-strip item's text from any thread. Off the UI thread, it posts a call to
        /// itself with BeginInvoke and returns at once, so the text changes later, when the UI
        /// thread handles the message. On the UI thread it writes the text directly. The posted
        /// call finds InvokeRequired false, so the recursion is at most one level deep. BeginInvoke
        /// needs the form's window handle to exist already.
        /// </summary>
        private void UpdateLabelText(ToolStripItem label, string text)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ToolStripItemDelegate(UpdateLabelText), label, text);
            }
            else
            {
                label.Text = text;
            }
        }

        /// <summary>
        /// Same marshalling for a plain Label control. It works the same way and returns before the
        /// text changes when it is called from another thread.
        /// </summary>
        private void UpdateLabelText(Label label, string text)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new LabelDelegate(UpdateLabelText), label, text);
            }
            else
            {
                label.Text = text;
            }
        }

        /// <summary>
        /// Runs three controller-form actions in a fixed order: remove a node, then save the
        /// command classes to device memory, then load them back. Each handler receives a null
        /// sender and null event arguments.
        /// </summary>
        public void SetRemoveNode_Click(object sender, EventArgs e)
        {
            _controllerManager.Actions.NodeFormActions.OnRemoveNodeClick(null, null);
            _controllerManager.Actions.ControllerFormActions.OnSaveCClassesToDeviceMemory(null, null);
            _controllerManager.Actions.ControllerFormActions.OnLoadCClassesFromDeviceMemory(null, null);
        }

        /// <summary>
        /// Menu handler for NodeCommands &gt; Save. The Load item's handler below mirrors it.
        /// </summary>
        public void SetSaveToController_Click(object sender, EventArgs e)
        {
            SetControllerSaveData();
        }

        public void SetLoadFromController_Click(object sender, EventArgs e)
        {
            SetControllerLoadData();
        }

        /// <summary>
        /// Moves the devices currency manager to position 1, the second entry of the bound device
        /// list.
        /// </summary>
        public void checkCurrentDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _controllerManager.DocumentModel.DevicesCurrencyManager.Position = 1;
        }

        /// <summary>
        /// Acts only when some grid row is selected. The first cell of the first selected row is
        /// cast to byte, which unboxes it, so that cell must hold a boxed byte or the cast throws
        /// InvalidCastException. The message box blocks until the user confirms, giving time to
        /// press the device's button as the message asks before the neighbor update is requested.
        /// </summary>
        public void SetNeighbor_Click(object sender, EventArgs e)
        {
            if (_controllerManager.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count > 0)
            {
                MessageBox.Show("Please press device button and press ok");
                SetDeviceNegiborhood((byte)_controllerManager.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Cells[0].Value);
            }
        }

        /// <summary>
        /// Fixed test command: adds node 5 to group 1, as the menu text says, through the
        /// two-argument SetDeviceGroup.
        /// </summary>
        public void SetAddToGroup1_Click(object sender, EventArgs e)
        {
            SetDeviceGroup(5, 1);
        }

        public bool HomeCenterCloseZWave { get; set; }

        /// <summary>
        /// Runs the remove-node action through DoAction with the document's controller, a progress
        /// message and the default send timeout, and unboxes the returned object as a byte node id.
        /// A positive id means a node left the network, so every local record of it is purged. The
        /// method returns 0 both when nothing was removed and when the action yields 0.
        /// </summary>
        public byte HomeCenterRemoveNode()
        {
            byte Id = (byte)_controllerManager.DoAction(
                new FunctionCaller<byte, IController>(this._controllerManager.Actions.NodeFormActions.NodesHAL.RemoveNodeAction),
                new object[] { this._controllerManager.DocumentModel.Controller },
                Pridevex.PCController.Properties.Resources.MsgRemoveNode,
                true,
                Pridevex.ZWave.Defaults.DefaultSendTimeoutSec,
                true
                );
            // Clean-up order: first the device list, then the association view. The groups are
            // cleared only when the removed node is the device that view currently shows. After
            // that come the associative device entry and the routes that start at this node and
            // end at it.
            if (Id > 0)
            {
                _controllerManager.DocumentModel.RemoveDevice(Id);
                if (_controllerManager.DocumentModel.CurrentAssociativeDevice != null && _controllerManager.DocumentModel.CurrentAssociativeDevice.Id == Id)
                    _controllerManager.DocumentModel.AssociativeGroups.Clear();
                _controllerManager.DocumentModel.RemoveAssociativeDevice(Id);
                _controllerManager.DocumentModel.RoutesCollection.RemoveSourceRoute(Id);
                _controllerManager.DocumentModel.RoutesCollection.RemoveDestinationRoute(Id);
                return Id;
            }
            return 0;
        }

        /// <summary>
        /// Delegates to the controller form's reset handler. resetAndSUCToolStripMenuItem_Click
        /// calls this before SetControllerSUC.
        /// </summary>
        public void SetControllerReset()
        {
            _controllerManager.Actions.ControllerFormActions.OnResetControllerClick(null, null);
        }

        /// <summary>
        /// Waits the given number of milliseconds while keeping the UI alive. Each pass pumps
        /// pending messages with DoEvents, reads the clock again and sleeps 1 ms. Because the loop
        /// test is &gt;=, a value of 0 still runs at least one pass, while a negative value puts
        /// the end time in the past and returns at once. DoEvents can run other handlers, including
        /// re-entrant clicks, inside the wait. The return value is the time at which the wait
        /// ended.
        /// </summary>
        public static DateTime PauseForMilliSeconds(int MilliSecondsToPauseFor)
        {

            System.DateTime ThisMoment = System.DateTime.Now;
            System.TimeSpan duration = new System.TimeSpan(0, 0, 0, 0, MilliSecondsToPauseFor);
            System.DateTime AfterWards = ThisMoment.Add(duration);

            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = System.DateTime.Now;
                System.Threading.Thread.Sleep(1);
            }

            return DateTime.Now;

        }

        /// <summary>
        /// Makes the controller the SUC in two steps: first the role is enabled through the
        /// controller actions, then the controller form's assign handler runs. The 100 ms pauses
        /// pump messages between the steps and after the last one, so the form has handled the
        /// first change before the second call.
        /// </summary>
        public void SetControllerSUC()
        {
            _controllerManager.Actions.ControllerFormActions.EnableSucSis(ControllerRoles.SUC);
            PauseForMilliSeconds(100);
            this._controllerManager.Actions.ControllerFormActions.OnAssignNetworkRoleOptionClick(null, null);
            PauseForMilliSeconds(100);

        }

        /// <summary>
        /// Checks the SIS radio button on the controller view before calling the assign handler, so
        /// the handler runs with SIS chosen in the view. SetControllerSUC instead passes the role
        /// in code.
        /// </summary>
        public void SetControllerSIS()
        {
            _controllerManager.ControllerForm.controllerViewControl.vcSisRadioButton.Checked = true;
            this._controllerManager.Actions.ControllerFormActions.OnAssignNetworkRoleOptionClick(null, null);
        }

        /// <summary>
        /// Calls the controller form's handler that clears the network role.
        /// </summary>
        public void SetControllerNone()
        {
            this._controllerManager.Actions.ControllerFormActions.OnNoneNetworkRoleOptionClick(null, null);
        }

        /// <summary>
        /// Called by SetSaveToController_Click. It writes the command classes to device memory
        /// through the controller form's handler.
        /// </summary>
        public void SetControllerSaveData()
        {
            _controllerManager.Actions.ControllerFormActions.OnSaveCClassesToDeviceMemory(null, null);
        }

        /// <summary>
        /// Called by the Load menu item and by HomeCenterGetController once a controller has been
        /// set up.
        /// </summary>
        public void SetControllerLoadData()
        {
            _controllerManager.Actions.ControllerFormActions.OnLoadCClassesFromDeviceMemory(null, null);
        }

        /// <summary>
        /// Asks the controller to refresh the neighbor list of NodeID inside DoAction, which shows
        /// the text "Requesting Neighbor Update..." while it runs. A closed connection is first
        /// reopened on the port name the controller already holds. The request is sent only when
        /// the document has a current device, but the node it names is NodeID, not that device.
        /// </summary>
        public void SetDeviceNegiborhood(byte NodeID)
        {
            _controllerManager.DoAction(
            new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    // Without a controller the delegate does nothing and shows no message.
                    if (this._controllerManager.DocumentModel.Controller != null)
                    {
                        if (this._controllerManager.DocumentModel.Controller.ConnectionStatus == ConnectionStatuses.Closed)
                        {
                            this._controllerManager.DocumentModel.Controller.Open(this._controllerManager.DocumentModel.Controller.SerialPort);
                        }

                        if (this._controllerManager.DocumentModel.CurrentDevice != null)
                        {
                            // Done and Failed are reported to the user. Started shows nothing
                            // because the update is still running, and any other status is
                            // reported as a failure.
                            RequestNeighborUpdateStatuses nbrUpdateStatuses =
                                this._controllerManager.DocumentModel.Controller.RequestNodeNeighborUpdate(NodeID);
                            switch (nbrUpdateStatuses)
                            {
                                case RequestNeighborUpdateStatuses.DoneNodeNeighborUpdateStatus:
                                    this._controllerManager.ShowMessage(
                                        "Request Neighbors Update Done", false);
                                    break;
                                case RequestNeighborUpdateStatuses.FailedNodeNeighborUpdateStatus:
                                    this._controllerManager.ShowMessage(
                                        "Request Neighbor Update Failed", false);
                                    break;
                                case RequestNeighborUpdateStatuses.StartedNodeNeighborUpdateStatus:
                                    break;
                                default:
                                    this._controllerManager.ShowMessage(
                                        "Request Neighbor Update Failed", false);
                                    break;
                            }
                        }

                    }

                }), null, "Requesting Neighbor Update...", false, 0, true);
        }

        /// <summary>
        /// Sends a configuration SET to nodeID: parameter number parameterNum, width size in bytes,
        /// and a decimal value, all passed as text. The method docks the command-class form, makes
        /// nodeID the selected row and the current device, and picks the first class whose name
        /// contains "CONFIGURATION" and that class's first command containing "SET". It then builds
        /// the command's parameter collection and overwrites slots 0, 1 and 4 before calling send.
        /// If the row is not found, or no class or command matches, nothing is sent and no error is
        /// raised.
        /// </summary>
        public void SetDevicConfig(byte nodeID, string parameterNum, string size, string value)
        {
            // The command-class form is docked into this window's panel first, because its combo
            // boxes and property grid are read and set below.
            _controllerManager.CommandClassForm.Show(_controllerManager.MainForm.DockPanelMain);

            // Row selection shared by the device methods: select the node's row, move the currency
            // manager to 0 and pump messages, then select the row a second time, so the check
            // below sees the target row after the position change and the events it raises. Cell 0
            // is parsed as the node id, so a non-numeric cell, or one above 255, makes byte.Parse
            // throw.
            _controllerManager.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();

            foreach (DataGridViewRow item1 in _controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            _controllerManager.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();

            foreach (DataGridViewRow item1 in _controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            // Requires exactly one selected row, and with no match the method ends here. Moving
            // the currency manager to that row's index makes the node the current device before
            // the class lists are read.
            if (_controllerManager.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                _controllerManager.DocumentModel.DevicesCurrencyManager.Position = _controllerManager.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                // The device loop only confirms that the node exists in the document model. The
                // first match runs the command search, and the break after it stops the loop.
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in _controllerManager.DocumentModel.Devices)
                {
                    if (byte.Parse(item.Id.ToString()) == nodeID)
                    {
                        Application.DoEvents();
                        // Takes the first class, in combo-box order, whose name contains the text.
                        // Setting SelectedItem and then pumping messages lets the command combo
                        // box refill for that class before its items are read.
                        foreach (Pridevex.ZWave.Application.CommandClass item2 in _controllerManager.CommandClassForm.vcCommandClassesComboBox.Items)
                        {
                            if (item2.Name.Contains("CONFIGURATION"))
                            {
                                _controllerManager.CommandClassForm.vcCommandClassesComboBox.SelectedItem = item2;

                                Application.DoEvents();
                                // Contains("SET") takes the first command whose name has that
                                // text.
                                foreach (Pridevex.ZWave.Application.Command item3 in _controllerManager.CommandClassForm.vcCommandNameComboBox.Items)
                                {
                                    if (item3.Name.Contains("SET"))

                                    {
                                        _controllerManager.CommandClassForm.vcCommandNameComboBox.SelectedItem = item3;

                                        // Builds one value wrapper per parameter definition of the
                                        // chosen command and sorts them, so the indexes below
                                        // address parameters in sorted order. The property grid is
                                        // emptied first and given the new collection afterwards.
                                        ParameterWrapperCollection parameterWrapperCollection = new ParameterWrapperCollection();
                                        _controllerManager.CommandClassForm.vcParametersGrid.SelectedObject = null;
                                        if (_controllerManager.CommandClassForm.vcCommandNameComboBox.SelectedItem != null &&
                                                _controllerManager.CommandClassForm.vcCommandNameComboBox.SelectedItem is Pridevex.ZWave.Application.Command)
                                        {
                                            var command = _controllerManager.CommandClassForm.vcCommandNameComboBox.SelectedItem as Pridevex.ZWave.Application.Command;
                                            if (command.Param != null)
                                                foreach (Pridevex.ZWave.Application.Param item11 in command.Param)
                                                    parameterWrapperCollection.Add(Pridevex.ZWave.Application.ParamValue.CreateParamValue(item11));
                                            // Sort runs only when a command is selected. Every
                                            // index used below assumes this sorted order.
                                            parameterWrapperCollection.Sort();
                                        }

                                        _controllerManager.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                        Application.DoEvents();

                                        // Slot 0 gets the parameter number, slot 1 the size and
                                        // slot 4 the value bytes, and the other slots keep what
                                        // CreateParamValue gave them. byte.Parse ignores
                                        // surrounding white space, so callers passing "101 " get
                                        // 101.
                                        parameterWrapperCollection[0].ByteValueList.Clear();
                                        parameterWrapperCollection[1].ByteValueList.Clear();
                                        parameterWrapperCollection[4].ByteValueList.Clear();

                                        parameterWrapperCollection[0].ByteValueList.Add(byte.Parse(parameterNum));
                                        parameterWrapperCollection[1].ByteValueList.Add(byte.Parse(size));

                                        // The value is written big-endian in exactly size bytes
                                        // through its hex text. For size "2" and value "1111",
                                        // 1111 is 0x457, padded to "0457", which gives bytes 0x04
                                        // and 0x57. A size other than "1", "2" or "4" leaves slot
                                        // 4 empty.
                                        if (size == "1")
                                        {
                                            byte[] v = new byte[1];
                                            // For size 1 the hex text is padded to two digits and
                                            // its first two are parsed. For example, value 100
                                            // becomes "64", one byte 0x64.
                                            string hex = int.Parse(value).ToString("x").PadLeft(2, '0');
                                            v[0] = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                                            parameterWrapperCollection[4].ByteValueList.AddRange(v);
                                        }
                                        else if (size == "2")
                                        {
                                            byte[] v = new byte[2];
                                            string hex = int.Parse(value).ToString("x").PadLeft(4, '0');
                                            v[0] = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                                            v[1] = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                                            parameterWrapperCollection[4].ByteValueList.AddRange(v);
                                        }
                                        else if (size == "4")
                                        {
                                            byte[] v = new byte[4];
                                            // Size 4 example: value 12 becomes "c", padded to
                                            // "0000000c", which gives 0x00, 0x00, 0x00, 0x0C.
                                            string hex = int.Parse(value).ToString("x").PadLeft(8, '0');
                                            v[0] = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);

                                            v[1] = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);

                                            v[2] = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

                                            v[3] = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                                            parameterWrapperCollection[4].ByteValueList.AddRange(v);
                                        }


                                        Application.DoEvents();

                                        // The collection is assigned again so the property grid
                                        // shows the bytes just written, and messages are pumped
                                        // before the send handler runs.
                                        _controllerManager.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                        Application.DoEvents();

                                        // The send handler gets a null sender and null arguments.
                                        // The 1 s sleep then blocks the UI thread, which spaces
                                        // out back-to-back configuration calls such as those in
                                        // HomeCenterAddDevice.
                                        _controllerManager.Actions.CommandClassFormActions.OnCommandSendClick(null, null);

                                        Thread.Sleep(1000);
                                        return;
                                    }
                                }
                                // Reached when the matching class has no matching command. The
                                // search still stops after the first matching class.
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends MULTI_CHANNEL_ASSOCIATION_SET with fixed bytes to nodeID. It uses the same node
        /// selection and class and command choice as SetDevicConfig, so an unknown node or an
        /// unmatched name sends nothing. The first class whose name contains
        /// "MULTI_CHANNEL_ASSOCIATION" is used whatever its version.
        /// </summary>
        public void SetMultiSwitchReturnConfig(byte nodeID, string parameterNum, string size, string value)
        {
            ControllerManager m = _controllerManager;

            m.CommandClassForm.Show(m.MainForm.DockPanelMain);

            // Two-pass row selection as in SetDevicConfig.
            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            m.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                {
                    if (byte.Parse(item.Id.ToString()) == nodeID)
                    {
                        Application.DoEvents();
                        foreach (Pridevex.ZWave.Application.CommandClass item2 in
                            m.CommandClassForm.vcCommandClassesComboBox.Items)
                        {
                            // Takes the first class whose name contains the text, of any version.
                            // SetMultiSwitchReturnConfig_V2 adds a Version == 2 test here.
                            if (item2.Name.Contains("MULTI_CHANNEL_ASSOCIATION"))
                            {
                                m.CommandClassForm.vcCommandClassesComboBox.SelectedItem = item2;

                                Application.DoEvents();
                                foreach (Pridevex.ZWave.Application.Command item3 in
                                    m.CommandClassForm.vcCommandNameComboBox.Items)
                                {
                                    // The command name must contain the full
                                    // MULTI_CHANNEL_ASSOCIATION_SET text.
                                    if (item3.Name.Contains("MULTI_CHANNEL_ASSOCIATION_SET"))

                                    {
                                        Application.DoEvents();
                                        m.CommandClassForm.vcCommandNameComboBox.SelectedItem = item3;


                                        ParameterWrapperCollection pwc = new ParameterWrapperCollection();
                                        // The grid is emptied before the new collection is built
                                        // and assigned.
                                        m.CommandClassForm.vcParametersGrid.SelectedObject = null;
                                        if (m.CommandClassForm.vcCommandNameComboBox.SelectedItem != null &&
                                                m.CommandClassForm.vcCommandNameComboBox.SelectedItem is Pridevex.ZWave.Application.Command)
                                        {
                                            var command = m.CommandClassForm.vcCommandNameComboBox.SelectedItem as Pridevex.ZWave.Application.Command;
                                            if (command.Param != null)
                                                foreach (Pridevex.ZWave.Application.Param param in command.Param)
                                                    pwc.Add(Pridevex.ZWave.Application.ParamValue.CreateParamValue(param));
                                            pwc.Sort();
                                        }

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = pwc;

                                        Application.DoEvents();

                                        // Slots 0 to 3 are cleared, and slots 0 to 2 are refilled
                                        // with fixed bytes, while slot 3 stays empty. Slot 2 takes
                                        // three bytes, and slots 0 and 1 take one each. The bytes
                                        // are the same on every call.
                                        pwc[0].ByteValueList.Clear();
                                        pwc[1].ByteValueList.Clear();
                                        pwc[2].ByteValueList.Clear();
                                        pwc[3].ByteValueList.Clear();


                                        pwc[0].ByteValueList.AddRange(new byte[] { 0x02 });
                                        pwc[1].ByteValueList.AddRange(new byte[] { 0x01 });
                                        pwc[2].ByteValueList.AddRange(new byte[] { 0x00, 0x01, 0x01 });


                                        Application.DoEvents();

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = pwc;

                                        Application.DoEvents();

                                        m.Actions.CommandClassFormActions.OnCommandSendClick(null, null);

                                        // Waits 1 s on the UI thread, then pumps the messages that
                                        // queued up during the sleep.
                                        Thread.Sleep(1000);
                                        Application.DoEvents();

                                        return;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps and bytes as SetMultiSwitchReturnConfig with two differences: the class must
        /// also report Version 2, and slot 0 gets 0x01 instead of 0x02.
        /// </summary>
        public void SetMultiSwitchReturnConfig_V2(byte nodeID, string parameterNum, string size, string value)
        {
            ControllerManager m = _controllerManager;

            m.CommandClassForm.Show(m.MainForm.DockPanelMain);

            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            m.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                {
                    if (byte.Parse(item.Id.ToString()) == nodeID)
                    {
                        Application.DoEvents();
                        foreach (Pridevex.ZWave.Application.CommandClass item2 in
                            m.CommandClassForm.vcCommandClassesComboBox.Items)
                        {
                            // Both the name and the version must match. A node that only lists
                            // another version of this class gets no command.
                            if (item2.Name.Contains("MULTI_CHANNEL_ASSOCIATION") && item2.Version == 2)
                            {
                                m.CommandClassForm.vcCommandClassesComboBox.SelectedItem = item2;

                                Application.DoEvents();
                                foreach (Pridevex.ZWave.Application.Command item3 in
                                    m.CommandClassForm.vcCommandNameComboBox.Items)
                                {
                                    if (item3.Name.Contains("MULTI_CHANNEL_ASSOCIATION_SET"))

                                    {
                                        Application.DoEvents();
                                        m.CommandClassForm.vcCommandNameComboBox.SelectedItem = item3;


                                        ParameterWrapperCollection pwc = new ParameterWrapperCollection();
                                        m.CommandClassForm.vcParametersGrid.SelectedObject = null;
                                        if (m.CommandClassForm.vcCommandNameComboBox.SelectedItem != null &&
                                                m.CommandClassForm.vcCommandNameComboBox.SelectedItem is Pridevex.ZWave.Application.Command)
                                        {
                                            var command = m.CommandClassForm.vcCommandNameComboBox.SelectedItem as Pridevex.ZWave.Application.Command;
                                            if (command.Param != null)
                                                foreach (Pridevex.ZWave.Application.Param param in command.Param)
                                                    pwc.Add(Pridevex.ZWave.Application.ParamValue.CreateParamValue(param));
                                            pwc.Sort();
                                        }

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = pwc;

                                        Application.DoEvents();

                                        pwc[0].ByteValueList.Clear();
                                        pwc[1].ByteValueList.Clear();
                                        pwc[2].ByteValueList.Clear();
                                        pwc[3].ByteValueList.Clear();


                                        // Only this first byte differs from
                                        // SetMultiSwitchReturnConfig.
                                        pwc[0].ByteValueList.AddRange(new byte[] { 0x01 });
                                        pwc[1].ByteValueList.AddRange(new byte[] { 0x01 });
                                        pwc[2].ByteValueList.AddRange(new byte[] { 0x00, 0x01, 0x01 });


                                        Application.DoEvents();

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = pwc;

                                        Application.DoEvents();

                                        m.Actions.CommandClassFormActions.OnCommandSendClick(null, null);

                                        Thread.Sleep(1000);
                                        Application.DoEvents();

                                        return;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Three-argument form: sends an association SET carrying GroupId to node SelectNodeId
        /// after asking the user to press the device button. Before the usual two-pass selection it
        /// selects SelectNodeId's row, then the row whose id is 1, then SelectNodeId again, pumping
        /// messages after each one. The class chosen is the first whose name contains
        /// "ASSOCIATION", and the command is the first containing "SET".
        /// </summary>
        public void SetDeviceGroup(byte nodeID, byte GroupId, byte SelectNodeId)
        {
            ControllerManager m = _controllerManager;
            m.CommandClassForm.Show(m.MainForm.DockPanelMain);

            ///////////////////select node /////////////////
            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == SelectNodeId)
                {
                    item1.Selected = true;
                    // DoEvents after each selection lets the grid raise its selection events
                    // before the next row is chosen.
                    Application.DoEvents();
                    break;
                }
            }
            //hilight node 1
            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                // The row with node id 1 is selected between the two selections of SelectNodeId.
                if (byte.Parse(item1.Cells[0].Value.ToString()) == 1)
                {
                    item1.Selected = true;
                    Application.DoEvents();
                    break;
                }
            }
            //hilight SelectNodeId
            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == SelectNodeId)
                {
                    item1.Selected = true;
                    Application.DoEvents();
                    break;
                }
            }


            m.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == SelectNodeId)
                {
                    item1.Selected = true;
                    Application.DoEvents();
                    break;
                }
            }

            // Requires exactly one selected row. The currency manager then follows it to
            // SelectNodeId.
            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                {
                    if (byte.Parse(item.Id.ToString()) == SelectNodeId)
                    {
                        Application.DoEvents();
                        foreach (Pridevex.ZWave.Application.CommandClass item2 in m.CommandClassForm.vcCommandClassesComboBox.Items)
                        {
                            // Contains("ASSOCIATION") also matches names with a MULTI_CHANNEL
                            // prefix, so the class taken depends on list order. The two-argument
                            // overload narrows the test to "COMMAND_CLASS_ASSOCIATION".
                            if (item2.Name.Contains("ASSOCIATION"))
                            {
                                m.CommandClassForm.vcCommandClassesComboBox.SelectedItem = item2;

                                foreach (Pridevex.ZWave.Application.Command item3
                                    in m.CommandClassForm.vcCommandNameComboBox.Items)
                                {
                                    if (item3.Name.Contains("SET"))
                                    {
                                        m.CommandClassForm.vcCommandNameComboBox.SelectedItem = item3;

                                        Pridevex.ZWave.ZWaveHAL.ParameterWrapperCollection parameterWrapperCollection = new ParameterWrapperCollection();
                                        m.CommandClassForm.vcParametersGrid.SelectedObject = null;
                                        if (m.CommandClassForm.vcCommandNameComboBox.SelectedItem != null &&
                                                m.CommandClassForm.vcCommandNameComboBox.SelectedItem is Pridevex.ZWave.Application.Command)
                                        {
                                            var command = m.CommandClassForm.vcCommandNameComboBox.SelectedItem as Pridevex.ZWave.Application.Command;
                                            if (command.Param != null)
                                                foreach (Pridevex.ZWave.Application.Param item11 in command.Param)
                                                    parameterWrapperCollection.Add(Pridevex.ZWave.Application.ParamValue.CreateParamValue(item11));
                                            parameterWrapperCollection.Sort();
                                        }

                                        // Slot 0 gets the group id and slot 1 the one-byte value
                                        // 1.
                                        byte[] valueBytes = new byte[1];
                                        valueBytes[0] = 1;

                                        parameterWrapperCollection[0].ByteValueList.Add(GroupId);
                                        parameterWrapperCollection[1].ByteValueList.AddRange(valueBytes);

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                        Application.DoEvents();
                                        // MessageBoxOptions.ServiceNotification shows the box on
                                        // the active desktop without an owner window. It blocks
                                        // until OK, so the user presses the device button three
                                        // times before the command is sent.
                                        MessageBox.Show("Push button 3 time then Press OK", "Add Group", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);

                                        m.Actions.CommandClassFormActions.OnCommandSendClick(null, null);

                                        return;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Two-argument form used by HomeCenterAddDevice and the Add-to-Group menu item: sends
        /// ASSOCIATION_SET with GroupId and the one-byte value 1 to nodeID. Class names are matched
        /// on "COMMAND_CLASS_ASSOCIATION" and commands on "ASSOCIATION_SET". After the send the
        /// loops exit through breaks, so the prompt and the send happen at most once per call.
        /// </summary>
        public void SetDeviceGroup(byte nodeID, byte GroupId)
        {
            ControllerManager m = _controllerManager;
            m.CommandClassForm.Show(m.MainForm.DockPanelMain);

            // Same two-pass row selection as SetDevicConfig, with messages pumped after the first
            // match.
            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();

            //hilight NodeId
            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    Application.DoEvents();
                    break;
                }
            }

            m.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                {
                    if (byte.Parse(item.Id.ToString()) == nodeID)
                    {
                        Application.DoEvents();
                        foreach (Pridevex.ZWave.Application.CommandClass item2 in m.CommandClassForm.vcCommandClassesComboBox.Items)
                        {
                            // Debug.Print writes only in builds that define DEBUG, listing each
                            // class name and then each command name examined.
                            System.Diagnostics.Debug.Print(item2.Name);
                            if (item2.Name.Contains("COMMAND_CLASS_ASSOCIATION"))
                            {
                                m.CommandClassForm.vcCommandClassesComboBox.SelectedItem = item2;

                                foreach (Pridevex.ZWave.Application.Command item3
                                    in m.CommandClassForm.vcCommandNameComboBox.Items)
                                {
                                    System.Diagnostics.Debug.Print(item3.Name);
                                    if (item3.Name.Contains("ASSOCIATION_SET"))
                                    {
                                        m.CommandClassForm.vcCommandNameComboBox.SelectedItem = item3;

                                        Pridevex.ZWave.ZWaveHAL.ParameterWrapperCollection parameterWrapperCollection = new ParameterWrapperCollection();
                                        m.CommandClassForm.vcParametersGrid.SelectedObject = null;
                                        if (m.CommandClassForm.vcCommandNameComboBox.SelectedItem != null &&
                                                m.CommandClassForm.vcCommandNameComboBox.SelectedItem is Pridevex.ZWave.Application.Command)
                                        {
                                            var command = m.CommandClassForm.vcCommandNameComboBox.SelectedItem as Pridevex.ZWave.Application.Command;
                                            if (command.Param != null)
                                                foreach (Pridevex.ZWave.Application.Param item11 in command.Param)
                                                    parameterWrapperCollection.Add(Pridevex.ZWave.Application.ParamValue.CreateParamValue(item11));
                                            parameterWrapperCollection.Sort();
                                        }

                                        byte[] valueBytes = new byte[1];
                                        valueBytes[0] = 1;

                                        // Both slots are cleared first, so each holds exactly the
                                        // one byte written below.
                                        parameterWrapperCollection[0].ByteValueList.Clear();
                                        parameterWrapperCollection[1].ByteValueList.Clear();

                                        parameterWrapperCollection[0].ByteValueList.Add(GroupId);
                                        parameterWrapperCollection[1].ByteValueList.AddRange(valueBytes);

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                        Application.DoEvents();
                                        MessageBox.Show("Push button 3 times then Press OK", "Add Group", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);

                                        m.Actions.CommandClassFormActions.OnCommandSendClick(null, null);
                                        // Uses break here, not return. The breaks below end the
                                        // class and device loops with the same effect.
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a node through the node-form action. When that returns a device, the method
        /// prepares the grid and runs a neighbor update for the new node. It returns the added
        /// device, or null when the add produced none, in which case no other step runs.
        /// </summary>
        private IDeviceInfo homeCenterAddNodeAndUpdateNeighborhood()
        {
            IDeviceInfo device = _controllerManager.Actions.NodeFormActions.OnAddNodeClick();
            if (device != null)
            {
                // Every row is deselected, and every row whose column 2 is false gets true in
                // column 3. Column 2 is unboxed as bool, so it must hold a boolean.
                for (int i = 0; i < _controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows.Count; i++)
                {
                    _controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows[i].Selected = false;

                    if ((bool)_controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows[i].Cells[2].Value == false)
                    {
                        _controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows[i].Cells[3].Value = true;
                    }
                }

                // The last grid row is taken to be the new node and selected.
                _controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows[
                            _controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows.Count - 1].Selected = true;

                MessageBox.Show("Push device button 3 times then press ok",
                    "Update Network",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.ServiceNotification);

                // LastAddNodeID, not device.Id, names the node for the neighbor update.
                this.SetDeviceNegiborhood(_controllerManager.Actions.NodeFormActions.LastAddNodeID);
            }
            return device;
        }

        /// <summary>
        /// Add-device wizard for callers outside the form. It returns null when there is no
        /// controller, when the dialog is not confirmed, or when no node was added. Otherwise it
        /// returns HomeCenterDevice holding one entry for the new node. After the add and neighbor
        /// update it prompts twice for the device button and requests node information each time.
        /// It then picks follow-up steps from the selected database item: most entries set an
        /// association group, some also send configuration parameters, and some do nothing more.
        /// Saving command classes to device memory comes last.
        /// </summary>
        public ListDictionary HomeCenterAddDevice(Form ParentsForm, BraraNix.ZWave.DeviceDB.LivingDevice _LivingDevices)
        {
            if (this._controllerManager.DocumentModel.Controller == null)
                return null;

            // The dialog is built on the database passed in as _LivingDevices. TopMost keeps it
            // above other windows while it is open.
            BraraNix.ZWave.DeviceDB.AddDeviceForm AddDevice = new AddDeviceForm(_LivingDevices);
            AddDevice.TopMost = true;
            IDeviceInfo device = null;
            if (AddDevice.ShowDialog(ParentsForm) == DialogResult.OK)
            {
                device = homeCenterAddNodeAndUpdateNeighborhood();
                if (device == null) return null;

                // The new node's row is selected again before node information is requested. The
                // 500 ms pauses keep messages pumping between steps.
                this._controllerManager.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();
                this._controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows[this._controllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows.Count - 1].Selected = true;
                MainForm.PauseForMilliSeconds(500);


                MessageBox.Show("Push device button 3 times then press ok",
                          "Update Network",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Information,
                          MessageBoxDefaultButton.Button1,
                          MessageBoxOptions.ServiceNotification);
                // Node information is requested twice, each time after its own prompt.
                this._controllerManager.Actions.NodeFormActions.OnNodeInfoClick(null, null);
                MainForm.PauseForMilliSeconds(500);

                MessageBox.Show("Push device button 3 times then press ok",
                         "Update Network",
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Information,
                         MessageBoxDefaultButton.Button1,
                         MessageBoxOptions.ServiceNotification);
                this._controllerManager.Actions.NodeFormActions.OnNodeInfoClick(null, null);
                MainForm.PauseForMilliSeconds(500);

                // Branches are tested in order, so an item whose main type is SWITCH is handled
                // here even if its serial number also appears below. Group is parsed as a byte, so
                // it must be numeric text from 0 to 255.
                if (AddDevice.SelZDeviceItem.MainType == BraraNix.ZWave.DeviceDB.MainTypes.SWITCH)
                {
                    SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                }
                else if (AddDevice.SelZDeviceItem.SN == "DSB04100")
                {
                    SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                }
                else
                    if (AddDevice.SelZDeviceItem.SN == "ZR-1002")
                    {
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-ZM1001" || AddDevice.SelZDeviceItem.SN == "ZE-ZM1101")
                    {
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-AD12610")
                    {
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "AD-1460" || AddDevice.SelZDeviceItem.SN == "ZD-7101" || AddDevice.SelZDeviceItem.SN == "ZD-7433" || AddDevice.SelZDeviceItem.SN == "Z-LED1010")
                    {
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-SM1030" || AddDevice.SelZDeviceItem.SN == "ZE-HSM020" || AddDevice.SelZDeviceItem.SN == "ZD-2105" || AddDevice.SelZDeviceItem.SN == "ZG-8101" || AddDevice.SelZDeviceItem.SN == "ZF-5201" || AddDevice.SelZDeviceItem.SN == "SENSOR")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZD-2112")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-SF6101")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-ST8120")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-SP1030")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-SP8140")
                    {
                        // For this entry parameters 6 and 4 are sent after the group. Their width
                        // depends on the value: 127 or less goes as one byte, above 127 as two.
                        // For example, 200 is sent as size 2, bytes 0x00 0xC8, and 100 as size 1,
                        // byte 0x64.
                        SetDeviceGroup(_controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));

                        if (AddDevice.SelZDeviceItem.Parameter._ParameterDetail[6].value > 127)
                        {
                            SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "6", "2", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[6].value.ToString());
                        }
                        else
                        {
                            SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "6", "1", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[6].value.ToString());
                        }

                        if (AddDevice.SelZDeviceItem.Parameter._ParameterDetail[4].value > 127)
                        {
                            SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "4", "2", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[4].value.ToString());
                        }
                        else
                        {
                            SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "4", "1", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[4].value.ToString());
                        }
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-HSP020")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZSS-1003")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-HAC010")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-SF812010")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-SF6301")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-ST8140")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                        Application.DoEvents();
                        // One dialog instance is shown three times. A form shown with ShowDialog
                        // is hidden, not disposed, when it closes, so it can be opened again. Each
                        // dialog closes before the matching configuration call, and its label
                        // tells the user which of the three steps follows. The sizes and values
                        // for parameters 6, 7 and 8 come from the database item.
                        BraraNix.ZWave.DeviceDB.BraraNixST814 TempBraraNixST814 = new BraraNixST814();
                        TempBraraNixST814.label2.Text = "1/3";
                        TempBraraNixST814.ShowDialog(ParentsForm);
                        SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "6", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[6].size.ToString(), AddDevice.SelZDeviceItem.Parameter._ParameterDetail[6].value.ToString());

                        TempBraraNixST814.label2.Text = "2/3";
                        TempBraraNixST814.ShowDialog(ParentsForm);
                        SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "7", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[7].size.ToString(), AddDevice.SelZDeviceItem.Parameter._ParameterDetail[7].value.ToString());

                        TempBraraNixST814.label2.Text = "3/3";
                        TempBraraNixST814.ShowDialog(ParentsForm);
                        SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "8", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[8].size.ToString(), AddDevice.SelZDeviceItem.Parameter._ParameterDetail[8].value.ToString());
                        Application.DoEvents();
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-ZS5101")
                    {
                        // The user is prompted here and again inside the three-argument
                        // SetDeviceGroup, which selects the new node and sends group 1.
                        MessageBox.Show("Push button 3 time then Press OK", "Add Group", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        Application.DoEvents();
                        SetDeviceGroup(1, 1, _controllerManager.Actions.NodeFormActions.LastAddNodeID);
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZS-1101")
                    {
                        MessageBox.Show("Push button 3 time then Press OK", "Add Group", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        Application.DoEvents();
                        SetDeviceGroup(1, 1, _controllerManager.Actions.NodeFormActions.LastAddNodeID);
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZE-ST8150")
                    {
                        SetDeviceGroup(_controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                        Application.DoEvents();
                        // Same pattern as the three-step branch above, with two steps for
                        // parameters 5 and 6.
                        BraraNix.ZWave.DeviceDB.BraraNixST815 TempBraraNixST815 = new BraraNixST815();
                        TempBraraNixST815.label2.Text = "1/2";
                        TempBraraNixST815.ShowDialog(ParentsForm);
                        SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "5", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[5].size.ToString(), AddDevice.SelZDeviceItem.Parameter._ParameterDetail[5].value.ToString());
                        TempBraraNixST815.label2.Text = "2/2";
                        TempBraraNixST815.ShowDialog(ParentsForm);
                        SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "6", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[6].size.ToString(), AddDevice.SelZDeviceItem.Parameter._ParameterDetail[6].value.ToString());
                        Application.DoEvents();
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "DSB28XXX")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                        // The parameter numbers carry a trailing space that byte.Parse ignores.
                        // Parameter 101 goes as four bytes holding 12 (00 00 00 0C), and parameter
                        // 111 takes its four-byte value from database parameter 8.
                        this.SetDevicConfig(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, "101 ", "4", "12");
                        this.SetDevicConfig(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, "111 ", "4", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[8].value.ToString());
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZM-7261D" || AddDevice.SelZDeviceItem.SN == "ZM-7261")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                        // Parameter 1 is sent as one byte holding the database value.
                        SetDevicConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "1 ", "1", AddDevice.SelZDeviceItem.Parameter._ParameterDetail[1].value.ToString());
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZL-7435")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                        // After the group is set, the fixed multi-channel association bytes are
                        // sent, with empty strings for the three text arguments.
                        SetMultiSwitchReturnConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "", "", "");
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "AN-1960")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                        // Uses the variant that requires class version 2.
                        SetMultiSwitchReturnConfig_V2(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "", "", "");
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZST-100x")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                        SetMultiSwitchReturnConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "", "", "");
                    }
                    else if (AddDevice.SelZDeviceItem.SN == "ZST-1001")
                    {
                        SetDeviceGroup(this._controllerManager.Actions.NodeFormActions.LastAddNodeID, byte.Parse(AddDevice.SelZDeviceItem.Group));
                        SetMultiSwitchReturnConfig(_controllerManager.Actions.NodeFormActions.LastAddNodeID, "", "", "");
                    }
            }

            // With a cancelled dialog, device is still null here, so nothing is recorded or saved.
            if (device == null)
                return null;

            // HomeCenterDevice is cleared and refilled so it holds only the new node. The key
            // records the id and type the network reported, and the database item gets the same
            // node id.
            HomeCenterDevice.Clear();

            BraraNix.ZWave.DeviceDB.LivingNodeInfo node = new BraraNix.ZWave.DeviceDB.LivingNodeInfo();
            node.id = device.Id;
            node.type = device.Type;

            AddDevice.SelZDeviceItem.NodeId = device.Id;
            HomeCenterDevice.Clear();
            HomeCenterDevice.Add(node, AddDevice.SelZDeviceItem);
            // Saving the command classes to device memory runs last, after all association and
            // configuration commands.
            _controllerManager.Actions.ControllerFormActions.OnSaveCClassesToDeviceMemory(null, null);
            return HomeCenterDevice;
        }

        /// <summary>
        /// Sends BASIC SET with Value to device through the command-class form. Value must be from
        /// 0 to 255, since it passes through byte.Parse, which throws OverflowException otherwise.
        /// device must not be null, because its Id is read in the first loop. The selection
        /// sequence runs twice, the second time inside the check on the first, before the command
        /// is chosen.
        /// </summary>
        public void HomeCenterSetListeningNodeValue(IDeviceInfo device, int Value)
        {
            ControllerManager m = _controllerManager;
            m.CommandClassForm.Show(m.MainForm.DockPanelMain);
            #region hilight
            /////////////////////hilight node ////////////////
            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();
            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                // device.Id is compared with each row's parsed id.
                if (byte.Parse(item1.Cells[0].Value.ToString()) == device.Id)
                {
                    item1.Selected = true;
                    break;
                }
            }

            m.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == device.Id)
                {
                    item1.Selected = true;
                    break;
                }
            }
            #endregion
            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {

                // The command-class form is shown and the node selected again inside the
                // single-row check.
                m.CommandClassForm.Show(m.MainForm.DockPanelMain);
                /////////////////////hilight node ////////////////
                m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();
                foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
                {
                    if (byte.Parse(item1.Cells[0].Value.ToString()) == device.Id)
                    {
                        item1.Selected = true;
                        break;
                    }
                }

                m.DocumentModel.DevicesCurrencyManager.Position = 0;
                Application.DoEvents();

                foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
                {
                    if (byte.Parse(item1.Cells[0].Value.ToString()) == device.Id)
                    {
                        item1.Selected = true;
                        break;
                    }
                }
                #region act
                if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
                {
                    m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                    Application.DoEvents();

                    foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                    {
                        if (item.Id.ToString() == device.Id.ToString())

                        {
                            List<IDeviceInfo> NodeList = new List<IDeviceInfo>();
                            NodeList.Add(item);
                        }
                    }

                }
                #endregion
                // The single-row check is made again before the send path.
                if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
                {
                    m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;
                    Application.DoEvents();
                    foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                    {
                        if (byte.Parse(item.Id.ToString()) == device.Id)
                        {
                            Application.DoEvents();
                            foreach (Pridevex.ZWave.Application.CommandClass item2 in m.CommandClassForm.vcCommandClassesComboBox.Items)
                            {
                                // Takes the first class containing "CLASS_BASIC" and its first
                                // command containing "SET".
                                if (item2.Name.Contains("CLASS_BASIC"))
                                {
                                    m.CommandClassForm.vcCommandClassesComboBox.SelectedItem = item2;

                                    Application.DoEvents();
                                    foreach (Pridevex.ZWave.Application.Command item3
                                        in m.CommandClassForm.vcCommandNameComboBox.Items)
                                    {
                                        if (item3.Name.Contains("SET"))
                                        {
                                            m.CommandClassForm.vcCommandNameComboBox.SelectedItem = item3;

                                            ParameterWrapperCollection parameterWrapperCollection = new ParameterWrapperCollection();

                                            m.CommandClassForm.vcParametersGrid.SelectedObject = null;

                                            if (m.CommandClassForm.vcCommandNameComboBox.SelectedItem != null &&
                                                    m.CommandClassForm.vcCommandNameComboBox.SelectedItem is Pridevex.ZWave.Application.Command)
                                            {
                                                var command = m.CommandClassForm.vcCommandNameComboBox.SelectedItem as Pridevex.ZWave.Application.Command;
                                                if (command.Param != null)
                                                    foreach (Pridevex.ZWave.Application.Param item11 in command.Param)
                                                        parameterWrapperCollection.Add(Pridevex.ZWave.Application.ParamValue.CreateParamValue(item11));
                                                parameterWrapperCollection.Sort();
                                            }

                                            m.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                            Application.DoEvents();

                                            // Only slot 0 is replaced, and it holds just the value
                                            // byte.
                                            parameterWrapperCollection[0].ByteValueList.Clear();
                                            parameterWrapperCollection[0].ByteValueList.Add(byte.Parse(Value.ToString()));

                                            Application.DoEvents();

                                            m.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                            Application.DoEvents();

                                            m.Actions.CommandClassFormActions.OnCommandSendClick(null, null);

                                            // Sleeps 20 ms, much shorter than the 1 s used after
                                            // configuration sends, then pumps pending messages.
                                            Thread.Sleep(20);
                                            Application.DoEvents();
                                            return;
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches one of two end points of a multi-channel node. It sends MULTI_CHANNEL_CMD_ENCAP
        /// wrapping a binary switch set, with the same seven slot bytes as
        /// HomeCenterSet3SwitchValue, except that the end point is 1 when IsSwitch1 is true and 2
        /// otherwise. Messages are pumped for every row visited in the selection loops.
        /// </summary>
        public void HomeCenterSet2SwitchValue(byte nodeID, bool IsSwitch1, byte value)
        {
            ControllerManager m = _controllerManager;

            m.CommandClassForm.Show(m.MainForm.DockPanelMain);

            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                // DoEvents on each visited row keeps the UI pumping while the grid is scanned.
                Application.DoEvents();
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            m.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                Application.DoEvents();
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                {
                    if (byte.Parse(item.Id.ToString()) == nodeID)
                    {
                        Application.DoEvents();
                        foreach (Pridevex.ZWave.Application.CommandClass item2 in m.CommandClassForm.vcCommandClassesComboBox.Items)
                        {
                            // The class name must contain "COMMAND_CLASS_MULTI_CHANNEL" but not
                            // "_ASSOCIATION", which skips association classes that share the
                            // prefix.
                            if (item2.Name.Contains("COMMAND_CLASS_MULTI_CHANNEL") && !item2.Name.Contains("_ASSOCIATION"))
                            {
                                m.CommandClassForm.vcCommandClassesComboBox.SelectedItem = item2;

                                Application.DoEvents();
                                foreach (Pridevex.ZWave.Application.Command item3
                                    in m.CommandClassForm.vcCommandNameComboBox.Items)
                                {
                                    // Takes the first command whose name contains
                                    // MULTI_CHANNEL_CMD_ENCAP.
                                    if (item3.Name.Contains("MULTI_CHANNEL_CMD_ENCAP"))
                                    {
                                        m.CommandClassForm.vcCommandNameComboBox.SelectedItem = item3;

                                        Pridevex.ZWave.ZWaveHAL.ParameterWrapperCollection parameterWrapperCollection = new ParameterWrapperCollection();

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = null;

                                        if (m.CommandClassForm.vcCommandNameComboBox.SelectedItem != null &&
                                                m.CommandClassForm.vcCommandNameComboBox.SelectedItem is Pridevex.ZWave.Application.Command)
                                        {
                                            var command = m.CommandClassForm.vcCommandNameComboBox.SelectedItem as Pridevex.ZWave.Application.Command;
                                            if (command.Param != null)
                                                foreach (Pridevex.ZWave.Application.Param item11 in command.Param)
                                                    parameterWrapperCollection.Add(Pridevex.ZWave.Application.ParamValue.CreateParamValue(item11));
                                            parameterWrapperCollection.Sort();
                                        }

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                        Application.DoEvents();

                                        // All seven slots are cleared, and each then gets exactly
                                        // one byte, so the wrapped frame always carries seven
                                        // parameter bytes.
                                        parameterWrapperCollection[0].ByteValueList.Clear();
                                        parameterWrapperCollection[1].ByteValueList.Clear();
                                        parameterWrapperCollection[2].ByteValueList.Clear();
                                        parameterWrapperCollection[3].ByteValueList.Clear();
                                        parameterWrapperCollection[4].ByteValueList.Clear();
                                        parameterWrapperCollection[5].ByteValueList.Clear();
                                        parameterWrapperCollection[6].ByteValueList.Clear();

                                        parameterWrapperCollection[0].ByteValueList.Add(0x00);
                                        parameterWrapperCollection[1].ByteValueList.Add(0x00);
                                        // End-point byte: 1 for the first switch, 2 for the
                                        // second.
                                        if (IsSwitch1)
                                            parameterWrapperCollection[2].ByteValueList.Add(0x01);
                                        else
                                            parameterWrapperCollection[2].ByteValueList.Add(0x02);
                                        parameterWrapperCollection[3].ByteValueList.Add(0x00);
                                        parameterWrapperCollection[4].ByteValueList.Add(0x25);
                                        parameterWrapperCollection[5].ByteValueList.Add(0x01);
                                        // value goes into the last slot unchanged.
                                        parameterWrapperCollection[6].ByteValueList.Add(value);

                                        Application.DoEvents();
                                        m.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                        Application.DoEvents();
                                        m.Actions.CommandClassFormActions.OnCommandSendClick(null, null);
                                        return;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same as HomeCenterSet2SwitchValue except in two ways. The end point comes from
        /// swithchID, so any end-point number can be addressed. The class test does not exclude
        /// names containing _ASSOCIATION, so the first class in list order containing
        /// "COMMAND_CLASS_MULTI_CHANNEL" is taken.
        /// </summary>
        public void HomeCenterSet3SwitchValue(byte nodeID, byte swithchID, byte value)
        {
            ControllerManager m = _controllerManager;

            m.CommandClassForm.Show(m.MainForm.DockPanelMain);

            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            m.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == nodeID)
                {
                    item1.Selected = true;
                    break;
                }
            }

            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                {
                    if (byte.Parse(item.Id.ToString()) == nodeID)
                    {
                        Application.DoEvents();
                        foreach (Pridevex.ZWave.Application.CommandClass item2 in m.CommandClassForm.vcCommandClassesComboBox.Items)
                        {
                            if (item2.Name.Contains("COMMAND_CLASS_MULTI_CHANNEL"))
                            {
                                m.CommandClassForm.vcCommandClassesComboBox.SelectedItem = item2;

                                Application.DoEvents();
                                foreach (Pridevex.ZWave.Application.Command item3
                                    in m.CommandClassForm.vcCommandNameComboBox.Items)
                                {
                                    if (item3.Name.Contains("MULTI_CHANNEL_CMD_ENCAP"))
                                    {
                                        m.CommandClassForm.vcCommandNameComboBox.SelectedItem = item3;

                                        Pridevex.ZWave.ZWaveHAL.ParameterWrapperCollection parameterWrapperCollection = new ParameterWrapperCollection();

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = null;

                                        if (m.CommandClassForm.vcCommandNameComboBox.SelectedItem != null &&
                                                m.CommandClassForm.vcCommandNameComboBox.SelectedItem is Pridevex.ZWave.Application.Command)
                                        {
                                            var command = m.CommandClassForm.vcCommandNameComboBox.SelectedItem as Pridevex.ZWave.Application.Command;
                                            if (command.Param != null)
                                                foreach (Pridevex.ZWave.Application.Param item11 in command.Param)
                                                    parameterWrapperCollection.Add(Pridevex.ZWave.Application.ParamValue.CreateParamValue(item11));
                                            parameterWrapperCollection.Sort();
                                        }

                                        m.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                        Application.DoEvents();

                                        // Each slot is cleared and then holds exactly one byte.
                                        // Slots 0 and 1 get 0x00, and slot 6 gets the caller's
                                        // value.
                                        parameterWrapperCollection[0].ByteValueList.Clear();
                                        parameterWrapperCollection[1].ByteValueList.Clear();
                                        parameterWrapperCollection[2].ByteValueList.Clear();
                                        parameterWrapperCollection[3].ByteValueList.Clear();
                                        parameterWrapperCollection[4].ByteValueList.Clear();
                                        parameterWrapperCollection[5].ByteValueList.Clear();
                                        parameterWrapperCollection[6].ByteValueList.Clear();

                                        parameterWrapperCollection[0].ByteValueList.Add(0x00);
                                        parameterWrapperCollection[1].ByteValueList.Add(0x00);
                                        parameterWrapperCollection[2].ByteValueList.Add(swithchID);// Source end point
                                        parameterWrapperCollection[3].ByteValueList.Add(0x00);// reserved
                                        parameterWrapperCollection[4].ByteValueList.Add(0x25);// COMMAND_CLASS_SWITCH_BINARY 
                                        parameterWrapperCollection[5].ByteValueList.Add(0x01);// COMMAND_BINARY_SWITCH_SET
                                        parameterWrapperCollection[6].ByteValueList.Add(value);

                                        Application.DoEvents();
                                        m.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                        Application.DoEvents();
                                        m.Actions.CommandClassFormActions.OnCommandSendClick(null, null);
                                        return;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes data to a new file in the LogFiles folder under the current directory, named by
        /// the local time down to milliseconds. Two calls in the same millisecond write the same
        /// file, the second replacing the first. File.WriteAllText throws if the LogFiles folder
        /// does not exist.
        /// </summary>
        public void Log(string data)
        {
            System.IO.File.WriteAllText("LogFiles\\" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt", data);
        }

        /// <summary>
        /// Switches NodeId on or off through SendBasicSetOnOff instead of the command-class form,
        /// after the usual row selection. The local string Log collects a trace, and each this.Log
        /// call writes the whole trace so far to a new file, so the newest file holds the complete
        /// sequence.
        /// </summary>
        public void HomeCenterSetNodeOnOff(bool On_Off, byte NodeId)
        {
            string Log = "HomeCenterSetNodeOnOff";
            ControllerManager m = _controllerManager;

            m.CommandClassForm.Show(m.MainForm.DockPanelMain);

            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == NodeId)
                {
                    // Each trace line is appended with a CRLF before the file is written.
                    Log += "\r\nitem1.Selected:" + NodeId.ToString();
                    this.Log(Log);
                    item1.Selected = true;
                    break;
                }
            }

            m.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();
            Log += "\r\nDoEvents";
            this.Log(Log);
            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == NodeId)
                {
                    Log += "\r\nitem1.Selected:" + NodeId.ToString();
                    this.Log(Log);
                    item1.Selected = true;
                    break;
                }
            }

            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                // Every device whose id text equals NodeId's text gets its own one-item list and
                // its own SendBasicSetOnOff call.
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                {
                    if (item.Id.ToString() == NodeId.ToString())

                    {
                        List<IDeviceInfo> NodeList = new List<IDeviceInfo>();
                        NodeList.Add(item);
                        Log += "\r\nitem1.SendBasicSetOnOff:" + item.Id.ToString();
                        this.Log(Log);
                        m.Actions.NodeFormActions.SendBasicSetOnOff(On_Off, NodeList);
                    }
                }
            }

        }

        /// <summary>
        /// Sends BASIC GET to device through the command-class form. device must not be null,
        /// because its Id is read at once. The Get Listening Status menu item passes the current
        /// device.
        /// </summary>
        public void HomeCenterGetListeningNodeStatus(IDeviceInfo device)
        {
            ControllerManager m = _controllerManager;
            m.CommandClassForm.Show(m.MainForm.DockPanelMain);
            #region hilight node

            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == device.Id)
                {
                    item1.Selected = true;
                    break;
                }
            }

            m.DocumentModel.DevicesCurrencyManager.Position = 0;
            Application.DoEvents();

            foreach (DataGridViewRow item1 in m.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                if (byte.Parse(item1.Cells[0].Value.ToString()) == device.Id)
                {
                    item1.Selected = true;
                    break;
                }
            }
            #endregion

            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                {
                    if (item.Id.ToString() == device.Id.ToString())

                    {
                        List<IDeviceInfo> NodeList = new List<IDeviceInfo>();
                        NodeList.Add(item);
                    }
                }

            }


            // The single-row check is made again before the GET is built.
            if (m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows.Count == 1)
            {
                m.DocumentModel.DevicesCurrencyManager.Position = m.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows[0].Index;

                Application.DoEvents();
                foreach (Pridevex.ZWave.Devices.IDeviceInfo item in m.DocumentModel.Devices)
                {
                    if (byte.Parse(item.Id.ToString()) == device.Id)
                    {
                        Application.DoEvents();
                        foreach (Pridevex.ZWave.Application.CommandClass item2 in m.CommandClassForm.vcCommandClassesComboBox.Items)
                        {
                            if (item2.Name.Contains("CLASS_BASIC"))
                            {
                                m.CommandClassForm.vcCommandClassesComboBox.SelectedItem = item2;

                                Application.DoEvents();
                                foreach (Pridevex.ZWave.Application.Command item3
                                    in m.CommandClassForm.vcCommandNameComboBox.Items)
                                {
                                    // Contains("GET") takes the first command whose name has that
                                    // text.
                                    if (item3.Name.Contains("GET"))
                                    {
                                        m.CommandClassForm.vcCommandNameComboBox.SelectedItem = item3;

                                        // This GET gets no parameters: an empty collection is put
                                        // in the grid before sending.
                                        ParameterWrapperCollection parameterWrapperCollection = new ParameterWrapperCollection();

                                        Application.DoEvents();
                                        m.CommandClassForm.vcParametersGrid.SelectedObject = parameterWrapperCollection;

                                        Application.DoEvents();
                                        m.Actions.CommandClassFormActions.OnCommandSendClick(null, null);
                                        // Sleeps 1 s on the UI thread after the send.
                                        Thread.Sleep(1000);
                                        return;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Handler for SettingsForm.OnLoadInterfaces, and other senders are ignored. It lists ports
        /// with an empty detection result, so no entry gets a controller attached.
        /// </summary>
        public void SettingsOnLoadInterfaces(object sender, EventArgs e)
        {
            if (sender is SettingsForm)
            {
                SettingsForm form = sender as SettingsForm;
                this.LoadInterfaces(form, new SortedList<string, IController>());
            }
        }

        /// <summary>
        /// Fills the settings form's interface list. Each serial-port device from the hardware
        /// helper is wrapped with the controller detected on it when detectedControllers holds its
        /// DeviceID. The entry for the port the current controller uses is selected. With no
        /// devices the list is disabled and a message is shown. Port names from
        /// UsbPort.GetPortNames are appended as plain strings in every case, so the list can mix
        /// wrappers and strings.
        /// </summary>
        public void LoadInterfaces(SettingsForm form,
            SortedList<string, Pridevex.ZWave.Devices.IController> detectedControllers)
        {
            List<Pridevex.Framework.Win32PnPEntityClass> devices =
    ComputerSystemHardwareHelper.GetWin32PnPEntityClassSerialPortDevices();
            form.InterfacesListBox.Items.Clear();
            form.InterfacesListBox.Enabled = true;
            form.NoCommInterfacesLabel.Text = "";
            // Null and empty results both take the else branch.
            if (devices != null && devices.Count > 0)
            {
                foreach (Pridevex.Framework.Win32PnPEntityClass device in devices)
                {
                    Pridevex.ZWave.Devices.IController controller = null;
                    if (detectedControllers.ContainsKey(device.DeviceID))
                        controller = detectedControllers[device.DeviceID];

                    // Add returns the new item's index, which is used to select it.
                    int index = form.InterfacesListBox.Items.Add(new Pridevex.PCController.Classes.DeviceWrapper(device, controller));

                    // The current controller's SerialPort is compared with the device's DeviceID.
                    if (_controllerManager.DocumentModel.Controller != null &&
                        this._controllerManager.DocumentModel.Controller.SerialPort == device.DeviceID)
                    {
                        form.InterfacesListBox.SelectedIndex = index;
                    }
                }
            }
            else
            {
                form.InterfacesListBox.Enabled = false;
                form.NoCommInterfacesLabel.Text = Pridevex.PCController.Properties.Resources.MsgNoCommInterfaces;
            }

            form.InterfacesListBox.Items.AddRange(Pridevex.ZWave.SerialPortTransport.UsbPort.GetPortNames());
        }

        /// <summary>
        /// Handler for SettingsForm.OnDetectInterface. Inside DoAction it closes the current
        /// controller, probes each serial-port device with DetectDevice and collects every device
        /// that answered, keyed by DeviceID. It then rebuilds the list with LoadInterfaces.
        /// SortedList.Add throws if two devices share a DeviceID. Exceptions from probing are
        /// thrown again from the delegate.
        /// </summary>
        private void SettingsOnDetectInterface(object sender, EventArgs e)
        {
            if (sender is SettingsForm)
            {
                SettingsForm form = sender as SettingsForm;
                IController controller = null;
                SortedList<string, IController> detectedControllers = new SortedList<string, IController>();

                this._controllerManager.DoAction(
                new EventHandler(
                    delegate(object sendr, EventArgs args)
                    {
                        try
                        {
                            if (this._controllerManager.DocumentModel.Controller != null)
                            {
                                // The current controller is closed before any port is probed.
                                this._controllerManager.DocumentModel.Controller.Close();
                            }

                            List<Win32PnPEntityClass> devices =
    ComputerSystemHardwareHelper.GetWin32PnPEntityClassSerialPortDevices();
                            // Each device is probed in turn, and a probe that returns null is
                            // skipped.
                            foreach (Win32PnPEntityClass device in devices)
                            {
                                controller =
                                    this._controllerManager.Actions.CommonActions.DetectDevice(device.DeviceID, false);
                                if (controller != null)
                                {
                                    detectedControllers.Add(device.DeviceID, controller);
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            throw exception;
                        }
                    }),
                    null,
                        Pridevex.PCController.Properties.Resources.MsgSettingsDetectInterface);

                // Called after DoAction, with the controllers the delegate collected.
                this._controllerManager.MainForm.LoadInterfaces(form, detectedControllers);
            }
        }

        /// <summary>
        /// Queries the WMI class Win32_SerialPort for each port's DeviceID, such as COM3, and its
        /// Caption text. ToString is called on both values, so a port that reports null for either
        /// throws NullReferenceException.
        /// </summary>
        private List<ComPort> GetWmiSerialPorts()
        {
            List<ComPort> ports = new List<ComPort>();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT DeviceID,Caption FROM WIN32_SerialPort");
            ManagementObjectCollection collection = searcher.Get();
            foreach (ManagementObject mo in collection)
            {
                var com = new ComPort()
                {
                    name = mo.GetPropertyValue("DeviceID").ToString(),
                    description = mo.GetPropertyValue("Caption").ToString()
                };
                ports.Add(com);
            }
            return ports;
        }

        /// <summary>
        /// Merges the WMI ports with SerialPort.GetPortNames. Names already present are skipped,
        /// and the rest are added with the name as their description. For example, if WMI lists
        /// COM3 with its caption and GetPortNames gives COM3 and COM7, then COM7 is added as (COM7,
        /// COM7). The comparison is case-sensitive. Ports known only by name have just that name
        /// for the description filter in HomeCenterGetController.
        /// </summary>
        private List<ComPort> GetAllPorts()
        {
            List<ComPort> ports = GetWmiSerialPorts();

            //get other virtual serial ports
            String[] theSerialPortNames = SerialPort.GetPortNames();
            foreach (var port in theSerialPortNames)
            {
                // Exists runs a linear search over the list for each name.
                if (!ports.Exists(x => x.name == port))
                {
                    ports.Add(new ComPort(port, port));
                }
            }

            return ports;
        }

        /// <summary>
        /// Looks for a controller stick by port description. It sets up the first port that answers
        /// with a controller library and then returns. Every exception is swallowed, and the
        /// progress form's IsHide is set to false whatever happens, once DoAction has created it.
        /// </summary>
        public void HomeCenterGetController()
        {
            try

            #region
            {
                //檢查有沒有upzb connect
                #region
                IController LocalController = null;
                // A fresh SettingsForm holds the chosen port in SelectedDeviceId for the detect
                // delegate. Removing each handler before adding it keeps exactly one subscription
                // of each.
                SettingsForm _form = new SettingsForm();
                _form.OnLoadInterfaces -= new EventHandler(SettingsOnLoadInterfaces);
                _form.OnLoadInterfaces += new EventHandler(SettingsOnLoadInterfaces);
                _form.OnDetectInterface -= new EventHandler(SettingsOnDetectInterface);
                _form.OnDetectInterface += new EventHandler(SettingsOnDetectInterface);

                // The entry-point HAL is finalized before any port is probed, and the 100 ms sleep
                // follows.
                this._controllerManager.Actions.CommonActions.FinalizeEntryPointHAL();

                try
                {
                    Thread.Sleep(100);

                    var portInfos = this.GetAllPorts();
                    foreach (var portInfo in portInfos)
                    {
                        // The description test is case-insensitive through ToUpper. Only ports
                        // whose description contains one of the two tested texts are probed, in
                        // the order GetAllPorts returns them.
                        if (portInfo.description.ToUpper().Contains("UZB") || portInfo.description.ToUpper().Contains("CP210X"))
                        {
                            _form.SelectedDeviceId = portInfo.name;
                            // Detection runs inside DoAction with the detect-interface message.
                            // Any exception from DetectDevice is swallowed inside the delegate,
                            // and LocalController then keeps the value it had before.
                            this._controllerManager.DoAction(new EventHandler(delegate(object sender, EventArgs e)
                            {
                                try
                                {
                                    LocalController =
                                        this._controllerManager.Actions.CommonActions.DetectDevice(_form.SelectedDeviceId,
                                            false);
                                }
                                catch (Exception)
                                {
                                }
                            }), null, Pridevex.PCController.Properties.Resources.MsgSettingsDetectInterface, true);

                            // A controller counts only if its library version passes
                            // IsControllerLibrary. On success the document and actions are set up,
                            // the port is saved to settings, first-loading mode ends, data is
                            // loaded, the local firmware update item is enabled, and a model-state
                            // change is raised. The return then skips the remaining ports, and
                            // finally still runs.
                            if (LocalController != null &&
                                this._controllerManager.Actions.MainFormActions.IsControllerLibrary(LocalController.Version.Library))
                            {
                                try
                                {
                                    this._controllerManager.DocumentModel.SetUpController(LocalController);
                                    this._controllerManager.Actions.CommonActions.SetUpController();
                                    this._controllerManager.Actions.MainFormActions.SaveSettings(LocalController.SerialPort);
                                    this._controllerManager.isFirstLoading = false;

                                    this._controllerManager.MainForm.SetControllerLoadData();
                                    this._controllerManager.MainForm.LocalFirmwareUpdateToolStripMenuItem.Enabled = true;
                                    this._controllerManager.DocumentModel.SetDocumentModelStateChanged();
                                    return;
                                }
                                catch (Exception ex)
                                {
                                    // A failed set-up is registered, and the scan moves on to the
                                    // next port.
                                    this._controllerManager.ExceptionManager.RegisterException(ex);
                                }
                            }
                            else if (LocalController != null)
                            {
                                // When the device answered but failed the library check, or when
                                // nothing answered, the saved port is cleared and the scan
                                // continues.
                                _controllerManager.Actions.MainFormActions.SaveSettings("");
                            }
                            else
                            {
                                _controllerManager.Actions.MainFormActions.SaveSettings("");
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                #endregion
            }
            #endregion
            catch (Exception)
            {
            }
            finally
            {
                // progressForm exists only after DoAction has created it. IsHide is reset whether
                // the scan succeeded, failed or threw.
                if (_controllerManager.progressForm != null) _controllerManager.progressForm.IsHide = false;
            }
        }

        /// <summary>
        /// Two more menu items exposed for code outside the form.
        /// </summary>
        public ToolStripMenuItem TopologyMapToolStripMenuItem
        {
            get { return this.topologyMapToolStripMenuItem; }
        }

        public ToolStripMenuItem PollToolStripMenuItem
        {
            get { return this.pollingToolStripMenuItem; }
        }

        #endregion

        #region Events


        /// <summary>
        /// Close raises FormClosing, whose handler cancels the close and hides the form unless
        /// Application.Exit started it.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetControllerReset();
        }

        private void sISToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetControllerSIS();
        }

        private void noneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetControllerNone();
        }

        /// <summary>
        /// Reset runs first, then the SUC role is assigned to the reset controller.
        /// </summary>
        private void resetAndSUCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetControllerReset();
            SetControllerSUC();
        }

        private void sUCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetControllerSUC();
        }

        /// <summary>
        /// Test item: sends parameter 6 to node 6 as size 2 with value 1111, which goes out as
        /// bytes 0x04 0x57.
        /// </summary>
        private void setConfig621030ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetDevicConfig(6, "6", "2", "1111");
        }

        /// <summary>
        /// HomeCenterGetListeningNodeStatus needs a non-null device, so a current device must be
        /// set.
        /// </summary>
        private void getListeningStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HomeCenterGetListeningNodeStatus(_controllerManager.DocumentModel.CurrentDevice);
        }

        /// <summary>
        /// The form's own close (its X button, or Close from the Exit item) is cancelled and the form is
        /// hidden, so the form and the controller it drives stay alive. The close that Application.Exit
        /// makes (the Exit item's dispatcher handler) goes through and ends the program.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason != CloseReason.ApplicationExitCall;
            if (e.Cancel) Hide();
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only for a Dispose call, not for
            // finalization, then lets Form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Port record filled by GetWmiSerialPorts and GetAllPorts. name is the port identifier
        /// compared with SerialPort names, and description is the text HomeCenterGetController
        /// filters on.
        /// </summary>
        private class ComPort
        {
            public string name;
            public string description;

            public ComPort()
            {
            }

            public ComPort(string name, string description)
            {
                this.name = name;
                this.description = description;
            }
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.categoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controllerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdClassToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.associationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupRouteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firmwareUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.localFirmwareUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.eRTTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topologyMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pollingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.securityTestSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controllerSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.assignToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sUCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sISToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeCommandsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetAndSUCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkCurrentDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.neighborToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToGroup1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setConfig621030ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getListeningStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceDBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.securityTestSchemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockPanelMain = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.tsslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslHome = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslNode = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssCommandQueue = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuMain.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.categoriesToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.controllerSetToolStripMenuItem,
            this.setNodeToolStripMenuItem,
            this.deviceDBToolStripMenuItem});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(892, 24);
            this.menuMain.TabIndex = 0;
            this.menuMain.Text = "menuStrip1";
            // 
            // categoriesToolStripMenuItem
            // 
            this.categoriesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nodeToolStripMenuItem,
            this.controllerToolStripMenuItem,
            this.cmdClassToolStripMenuItem,
            this.associationsToolStripMenuItem,
            this.setupRouteToolStripMenuItem,
            this.logToolStripMenuItem,
            this.firmwareUpdateToolStripMenuItem,
            this.localFirmwareUpdateToolStripMenuItem,
            this.toolStripMenuItem1,
            this.settingsToolStripMenuItem,
            this.toolStripMenuItem4,
            this.eRTTToolStripMenuItem,
            this.topologyMapToolStripMenuItem,
            this.pollingToolStripMenuItem,
            this.securityTestSeparator,
            this.exitToolStripMenuItem});
            this.categoriesToolStripMenuItem.Name = "categoriesToolStripMenuItem";
            this.categoriesToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.categoriesToolStripMenuItem.Text = "Categories";
            // 
            // nodeToolStripMenuItem
            // 
            this.nodeToolStripMenuItem.Checked = true;
            this.nodeToolStripMenuItem.CheckOnClick = true;
            this.nodeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.nodeToolStripMenuItem.Name = "nodeToolStripMenuItem";
            this.nodeToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.nodeToolStripMenuItem.Text = "Node";
            // 
            // controllerToolStripMenuItem
            // 
            this.controllerToolStripMenuItem.Checked = true;
            this.controllerToolStripMenuItem.CheckOnClick = true;
            this.controllerToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.controllerToolStripMenuItem.Name = "controllerToolStripMenuItem";
            this.controllerToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.controllerToolStripMenuItem.Text = "Controller";
            // 
            // cmdClassToolStripMenuItem
            // 
            this.cmdClassToolStripMenuItem.Checked = true;
            this.cmdClassToolStripMenuItem.CheckOnClick = true;
            this.cmdClassToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmdClassToolStripMenuItem.Name = "cmdClassToolStripMenuItem";
            this.cmdClassToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.cmdClassToolStripMenuItem.Text = "Cmd Class";
            // 
            // associationsToolStripMenuItem
            // 
            this.associationsToolStripMenuItem.Checked = true;
            this.associationsToolStripMenuItem.CheckOnClick = true;
            this.associationsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.associationsToolStripMenuItem.Name = "associationsToolStripMenuItem";
            this.associationsToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.associationsToolStripMenuItem.Text = "Associations";
            // 
            // setupRouteToolStripMenuItem
            // 
            this.setupRouteToolStripMenuItem.Checked = true;
            this.setupRouteToolStripMenuItem.CheckOnClick = true;
            this.setupRouteToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setupRouteToolStripMenuItem.Name = "setupRouteToolStripMenuItem";
            this.setupRouteToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.setupRouteToolStripMenuItem.Text = "Setup Route";
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.Checked = true;
            this.logToolStripMenuItem.CheckOnClick = true;
            this.logToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.logToolStripMenuItem.Text = "Log";
            // 
            // firmwareUpdateToolStripMenuItem
            // 
            this.firmwareUpdateToolStripMenuItem.CheckOnClick = true;
            this.firmwareUpdateToolStripMenuItem.Name = "firmwareUpdateToolStripMenuItem";
            this.firmwareUpdateToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.firmwareUpdateToolStripMenuItem.Text = "OTA Firmware Update";
            // 
            // localFirmwareUpdateToolStripMenuItem
            // 
            this.localFirmwareUpdateToolStripMenuItem.Name = "localFirmwareUpdateToolStripMenuItem";
            this.localFirmwareUpdateToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.localFirmwareUpdateToolStripMenuItem.Text = "Local Firmware Update";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(201, 6);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(201, 6);
            // 
            // eRTTToolStripMenuItem
            // 
            this.eRTTToolStripMenuItem.Name = "eRTTToolStripMenuItem";
            this.eRTTToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.eRTTToolStripMenuItem.Text = "ERTT";
            // 
            // topologyMapToolStripMenuItem
            // 
            this.topologyMapToolStripMenuItem.CheckOnClick = true;
            this.topologyMapToolStripMenuItem.Name = "topologyMapToolStripMenuItem";
            this.topologyMapToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.topologyMapToolStripMenuItem.Text = "Topology Map";
            // 
            // pollingToolStripMenuItem
            // 
            this.pollingToolStripMenuItem.CheckOnClick = true;
            this.pollingToolStripMenuItem.Name = "pollingToolStripMenuItem";
            this.pollingToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.pollingToolStripMenuItem.Text = "Polling";
            // 
            // securityTestSeparator
            // 
            this.securityTestSeparator.Name = "securityTestSeparator";
            this.securityTestSeparator.Size = new System.Drawing.Size(201, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.indexToolStripMenuItem,
            this.contentsToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.toolStripMenuItem3,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            this.indexToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.indexToolStripMenuItem.Text = "Index";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.contentsToolStripMenuItem.Text = "Contents";
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.searchToolStripMenuItem.Text = "Search";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(121, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // controllerSetToolStripMenuItem
            // 
            this.controllerSetToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem,
            this.assignToolStripMenuItem,
            this.nodeCommandsToolStripMenuItem,
            this.resetAndSUCToolStripMenuItem});
            this.controllerSetToolStripMenuItem.Name = "controllerSetToolStripMenuItem";
            this.controllerSetToolStripMenuItem.Size = new System.Drawing.Size(96, 20);
            this.controllerSetToolStripMenuItem.Text = "Set Controller";
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.resetToolStripMenuItem.Text = "Reset";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // assignToolStripMenuItem
            // 
            this.assignToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sUCToolStripMenuItem,
            this.sISToolStripMenuItem,
            this.noneToolStripMenuItem});
            this.assignToolStripMenuItem.Name = "assignToolStripMenuItem";
            this.assignToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.assignToolStripMenuItem.Text = "Assign";
            // 
            // sUCToolStripMenuItem
            // 
            this.sUCToolStripMenuItem.Name = "sUCToolStripMenuItem";
            this.sUCToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.sUCToolStripMenuItem.Text = "SUC";
            this.sUCToolStripMenuItem.Click += new System.EventHandler(this.sUCToolStripMenuItem_Click);
            // 
            // sISToolStripMenuItem
            // 
            this.sISToolStripMenuItem.Name = "sISToolStripMenuItem";
            this.sISToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.sISToolStripMenuItem.Text = "SIS";
            this.sISToolStripMenuItem.Click += new System.EventHandler(this.sISToolStripMenuItem_Click);
            // 
            // noneToolStripMenuItem
            // 
            this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
            this.noneToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.noneToolStripMenuItem.Text = "None";
            this.noneToolStripMenuItem.Click += new System.EventHandler(this.noneToolStripMenuItem_Click);
            // 
            // nodeCommandsToolStripMenuItem
            // 
            this.nodeCommandsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.loadToolStripMenuItem});
            this.nodeCommandsToolStripMenuItem.Name = "nodeCommandsToolStripMenuItem";
            this.nodeCommandsToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.nodeCommandsToolStripMenuItem.Text = "NodeCommands";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SetSaveToController_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.loadToolStripMenuItem.Text = "Load";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.SetLoadFromController_Click);
            // 
            // resetAndSUCToolStripMenuItem
            // 
            this.resetAndSUCToolStripMenuItem.Name = "resetAndSUCToolStripMenuItem";
            this.resetAndSUCToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.resetAndSUCToolStripMenuItem.Text = "Reset and SUC";
            this.resetAndSUCToolStripMenuItem.Click += new System.EventHandler(this.resetAndSUCToolStripMenuItem_Click);
            // 
            // setNodeToolStripMenuItem
            // 
            this.setNodeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeToolStripMenuItem,
            this.checkCurrentDeviceToolStripMenuItem,
            this.neighborToolStripMenuItem,
            this.addToGroup1ToolStripMenuItem,
            this.setConfig621030ToolStripMenuItem,
            this.getListeningStatusToolStripMenuItem});
            this.setNodeToolStripMenuItem.Name = "setNodeToolStripMenuItem";
            this.setNodeToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.setNodeToolStripMenuItem.Text = "Set Node";
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.removeToolStripMenuItem.Text = "Remove Node";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.SetRemoveNode_Click);
            // 
            // checkCurrentDeviceToolStripMenuItem
            // 
            this.checkCurrentDeviceToolStripMenuItem.Name = "checkCurrentDeviceToolStripMenuItem";
            this.checkCurrentDeviceToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.checkCurrentDeviceToolStripMenuItem.Text = "CheckCurrentDevice";
            this.checkCurrentDeviceToolStripMenuItem.Click += new System.EventHandler(this.checkCurrentDeviceToolStripMenuItem_Click);
            // 
            // neighborToolStripMenuItem
            // 
            this.neighborToolStripMenuItem.Name = "neighborToolStripMenuItem";
            this.neighborToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.neighborToolStripMenuItem.Text = "Neighbor";
            this.neighborToolStripMenuItem.Click += new System.EventHandler(this.SetNeighbor_Click);
            // 
            // addToGroup1ToolStripMenuItem
            // 
            this.addToGroup1ToolStripMenuItem.Name = "addToGroup1ToolStripMenuItem";
            this.addToGroup1ToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.addToGroup1ToolStripMenuItem.Text = "Add to Group(node 5 ->1)";
            this.addToGroup1ToolStripMenuItem.Click += new System.EventHandler(this.SetAddToGroup1_Click);
            // 
            // setConfig621030ToolStripMenuItem
            // 
            this.setConfig621030ToolStripMenuItem.Name = "setConfig621030ToolStripMenuItem";
            this.setConfig621030ToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.setConfig621030ToolStripMenuItem.Text = "set Config 6 /  2 / 1030";
            this.setConfig621030ToolStripMenuItem.Click += new System.EventHandler(this.setConfig621030ToolStripMenuItem_Click);
            // 
            // getListeningStatusToolStripMenuItem
            // 
            this.getListeningStatusToolStripMenuItem.Name = "getListeningStatusToolStripMenuItem";
            this.getListeningStatusToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.getListeningStatusToolStripMenuItem.Text = "Get Listening Status";
            this.getListeningStatusToolStripMenuItem.Click += new System.EventHandler(this.getListeningStatusToolStripMenuItem_Click);
            // 
            // deviceDBToolStripMenuItem
            // 
            this.deviceDBToolStripMenuItem.Name = "deviceDBToolStripMenuItem";
            this.deviceDBToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.deviceDBToolStripMenuItem.Text = "DeviceDB";
            // 
            // securityTestSchemaToolStripMenuItem
            // 
            this.securityTestSchemaToolStripMenuItem.Name = "securityTestSchemaToolStripMenuItem";
            this.securityTestSchemaToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.securityTestSchemaToolStripMenuItem.Text = "Security Test Schema";
            // 
            // dockPanelMain
            // 
            this.dockPanelMain.ActiveAutoHideContent = null;
            this.dockPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanelMain.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanelMain.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.dockPanelMain.Location = new System.Drawing.Point(0, 24);
            this.dockPanelMain.Name = "dockPanelMain";
            this.dockPanelMain.Size = new System.Drawing.Size(892, 575);
            this.dockPanelMain.TabIndex = 10;
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslStatus,
            this.tsslHome,
            this.tsslNode,
            this.tssCommandQueue});
            this.statusStripMain.Location = new System.Drawing.Point(0, 599);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStripMain.Size = new System.Drawing.Size(892, 22);
            this.statusStripMain.SizingGrip = false;
            this.statusStripMain.TabIndex = 9;
            this.statusStripMain.Text = "statusStrip1";
            // 
            // tsslStatus
            // 
            this.tsslStatus.Name = "tsslStatus";
            this.tsslStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // tsslHome
            // 
            this.tsslHome.Name = "tsslHome";
            this.tsslHome.Size = new System.Drawing.Size(0, 17);
            // 
            // tsslNode
            // 
            this.tsslNode.Name = "tsslNode";
            this.tsslNode.Size = new System.Drawing.Size(0, 17);
            // 
            // tssCommandQueue
            // 
            this.tssCommandQueue.Name = "tssCommandQueue";
            this.tssCommandQueue.Size = new System.Drawing.Size(211, 17);
            this.tssCommandQueue.Text = "CommandQueue: 0 actions queued.";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(892, 621);
            this.Controls.Add(this.dockPanelMain);
            this.Controls.Add(this.statusStripMain);
            this.Controls.Add(this.menuMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(-10000, 0);
            this.MainMenuStrip = this.menuMain;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Z-Wave PC Controller";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Designer-created controls. The properties near the top expose the private ones, and the
        /// public fields below give direct access to the Set Controller, Set Node and DeviceDB
        /// menus and their items.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuMain;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanelMain;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripMenuItem categoriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem controllerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cmdClassToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem associationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupRouteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator securityTestSeparator;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel tsslStatus;
        private System.Windows.Forms.ToolStripStatusLabel tsslHome;
        private System.Windows.Forms.ToolStripStatusLabel tsslNode;
        private System.Windows.Forms.ToolStripStatusLabel tssCommandQueue;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem securityTestSchemaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eRTTToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem controllerSetToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem setNodeToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem deviceDBToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem assignToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem nodeCommandsToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem checkCurrentDeviceToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem neighborToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem addToGroup1ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem sUCToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem sISToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetAndSUCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setConfig621030ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getListeningStatusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem topologyMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem firmwareUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pollingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem localFirmwareUpdateToolStripMenuItem;

        #endregion
    }
}
