/*
 * Drives the node window of the PC controller: it sets up the node grid and the node info tree,
 * handles the toolbar buttons, and updates the shared DocumentModel as nodes are added, removed or
 * changed. Most handlers pass a NodesViewActions method and its arguments to
 * ControllerManager.DoAction, along with a progress message and a function id, and then fold the
 * result back into DocumentModel. A node that is not listening, not queue-overridden and has
 * neither security flag bit set gets its command queued per node with AddQueueCommand instead of
 * sent at once. OnControllerNodeStatusChanged records failed node ids, and AddControllerNode skips
 * those ids. Button enablement is recomputed on the UI thread whenever the document state or the
 * current device changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pridevex.Framework.UI.Interfaces;
using Pridevex.PCController.Forms;
using Pridevex.ZWave;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Framework;
using Pridevex.ZWave.ZWaveHAL;
using Pridevex.ZWave.ZWaveHAL.Actions;
using Pridevex.ZWave.ZWaveHAL.Controllers;
using Pridevex.ZWave.Events;
using Pridevex.ZWave.CommandClasses;
using Pridevex.ZWave.Application;
using Pridevex.PCController.Controllers;
using Pridevex.ZWave.Association;
using Pridevex.Framework.UI.Controls;
using Pridevex.ZWave.Xml.Application;
using Pridevex.ZWave.Xml.TaskClasses;
using Pridevex.ZWave.Xml.Application.Commands;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Properties;
using Pridevex.ZWave.Xml;
using System.Threading;
using Pridevex.PCController.Controllers.CommandClassesControllers;
using Pridevex.Framework;
namespace Pridevex.PCController.Actions
{
    /// <summary>
    /// Holds the node form's UI logic on top of BaseAction. NodesHAL does the controller work, and
    /// this class keeps the grid, the tree and DocumentModel in step with its results.
    /// </summary>
    public class NodeFormActions : BaseAction
    {
        /// <summary>
        /// Function ids handed to DoAction or QueueAction with each operation. OnAbortAction passes
        /// the same byte to controller.StopRequest.
        /// </summary>
        private const byte FuncIdSendData = 0x13;
        private const byte FuncIdAddNodeToNetwork = 0x4A;
        private const byte FuncIdRemoveNodeFromNetwork = 0x4B;
        private const byte FuncIdSetSucNodeId = 0x54;
        private const byte FuncIdRequestNodeInfo = 0x60;
        /// <summary>
        /// Bits tested in IDeviceInfo.Security. If either bit is set, a request is sent immediately
        /// instead of being queued.
        /// </summary>
        internal const byte SecurityFlirs1000ms = 0x20;
        internal const byte SecurityFlirs250ms = 0x40;

        /// <summary>
        /// Supplied by CustomLoader and set up in the constructor. Every controller operation in
        /// this class goes through it.
        /// </summary>
        public NodesViewActions NodesHAL;
        /// <summary>
        /// Ids reported as Failed by OnControllerNodeStatusChanged. AddControllerNode will not add
        /// a node whose id is in this list. The add handlers clear it before starting.
        /// </summary>
        List<byte> nodesAddedFailedList = new List<byte>();
        /// <summary>
        /// Set only when an add returns a node. A failed or cancelled add leaves the previous value
        /// in place.
        /// </summary>
        public byte LastAddNodeID;

        /// <summary>
        /// The order matters: NodesHAL must be initialized and given its queue callbacks before any
        /// event or action can reach it.
        /// </summary>
        public NodeFormActions(ControllerManager controller)
            : base(controller)
        {
            NodesHAL = controller.CustomLoader.NodesViewActions;
            NodesHAL.Initialize(controller.LogManager, controller.ExceptionManager, controller.XmlDataManager);
            // Lets NodesHAL queue commands for sleeping nodes, or run them, through
            // ControllerManager instead of its own queue.
            NodesHAL.AddQueueCommandCallback = controller.AddQueueCommand;
            NodesHAL.ExecuteQueueCommandCallback = controller.ExecuteQueueCommand;

            // ItemChanged refreshes an existing grid row. NodeAdded routes new devices through
            // AddControllerNode.
            NodesHAL.ItemChanged += NodesHAL_ItemChanged;
            NodesHAL.NodeAdded += NodesHAL_NodeAdded;
            // Exposes the same NodesHAL instance through the base class field.
            ActionsHAL = NodesHAL;
        }

        /// <summary>
        /// NodesHAL raises this for devices it adds on its own. These pass through the same
        /// failed-list and routing checks as user adds.
        /// </summary>
        void NodesHAL_NodeAdded(object sender, NodeEventArgs e)
        {
            AddControllerNode(e.Device);
        }

        /// <summary>
        /// Replaces the sender's entry in DocumentModel.Devices with the updated device object and
        /// keeps the grid selection. Senders that are not IDeviceInfo are ignored.
        /// </summary>
        void NodesHAL_ItemChanged(object sender, EventArgs e)
        {
            int position = -1;
            if (sender != null && sender is IDeviceInfo)
            {
                var device = sender as IDeviceInfo;
                // A device that supports the association command class is removed and then
                // re-added. This keeps AssociativeDevices to one entry per id and stores the
                // newest object.
                if (device.SupportedCommandClasses != null && ControllerManager.DocumentModel.Controller.CommandClassesStore.IsSupported(device.Id,
                               ControllerManager.XmlDataManager.GetCommandClassKey("COMMAND_CLASS_ASSOCIATION")))
                {
                    ControllerManager.DocumentModel.RemoveAssociativeDevice(device.Id);
                    ControllerManager.DocumentModel.AssociativeDevices.Add(device);
                    ControllerManager.DocumentModel.SetDocumentModelStateChanged();
                }

                // position ends as the matching index. With no match it ends at Count-1 (or -1 for
                // an empty list), so the row there is replaced only when its id is the sender's.
                foreach (IDeviceInfo dev in ControllerManager.DocumentModel.Devices)
                {
                    position++;
                    if (dev.Id == device.Id)
                    {
                        break;
                    }
                }
                // The Id check is needed because the loop leaves position at the last index when
                // nothing matched. For example, with ids 1, 2, 3 and sender id 7, position is 2,
                // the id is 3, and nothing is replaced.
                if (position > -1 && ControllerManager.DocumentModel.Devices[position].Id == device.Id)
                {
                    // The indexes of the selected rows are captured before the bound list changes,
                    // so the same rows can be reselected afterwards.
                    DataGridViewSelectedRowCollection rows = this.ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows;
                    List<int> rowIndexes = new List<int>();
                    foreach (DataGridViewRow row in rows)
                    {
                        rowIndexes.Add(row.Index);
                    }
                    // Remove then Insert at the same index keeps the row order. Setting the
                    // currency position afterwards makes the refreshed device current.
                    ControllerManager.DocumentModel.Devices.RemoveAt(position);
                    ControllerManager.DocumentModel.Devices.Insert(position, device);
                    ControllerManager.DocumentModel.DevicesCurrencyManager.Position = (position);
                    // Reapplies the saved selection by row index. Any row not selected before is
                    // deselected.
                    foreach (DataGridViewRow row in ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows)
                    {
                        row.Selected = rowIndexes.Contains(row.Index);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the grid columns by hand, binds the device list, and wires the tree view and the
        /// current-device tracking. It ends by forcing one pass of the button-state update.
        /// </summary>
        public void OnFormLoad(object sender, EventArgs e)
        {
            ControllerManager.NodeForm.nodeGridViewControl.btndSetSUC.Text = "Set SUC/SIS";
            DataGridViewColumn colId = new DataGridViewTextBoxColumn();
            DataGridViewColumn colType = new DataGridViewTextBoxColumn();
            // The image columns take their pictures from the grid control's shared Images list.
            // Listening uses image 0 and Virtual uses image 1 when the value is true.
            DataGridViewBitImageColumn colIsListening = new DataGridViewBitImageColumn();
            DataGridViewCheckBoxColumn colCommandQueueOverrided = new DataGridViewCheckBoxColumn();
            DataGridViewBitImageColumn colIsVirtual = new DataGridViewBitImageColumn();

            colId.Name = "colId";
            colId.HeaderText = "Id";
            colId.DataPropertyName = "Id";
            colId.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;

            colType.Name = "colType";
            colType.HeaderText = "Type";
            colType.DataPropertyName = "Type";
            colType.MinimumWidth = 100;
            colType.FillWeight = 100F;
            colType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            colIsListening.Name = "colIsListening";
            colIsListening.HeaderText = "Listening";
            colIsListening.DataPropertyName = "IsListening";
            colIsListening.Images = ControllerManager.NodeForm.nodeGridViewControl.Images;
            colIsListening.TrueImageIndex = 0;
            colIsListening.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            colIsListening.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colIsListening.MinimumWidth = 30;

            colCommandQueueOverrided.Name = "colCommandQueueOverrided";
            colCommandQueueOverrided.HeaderText = "Queue Overrided";
            colCommandQueueOverrided.DataPropertyName = "CommandQueueOverrided";
            colCommandQueueOverrided.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            colCommandQueueOverrided.HeaderCell.Style.WrapMode = DataGridViewTriState.False;
            // Three-state check box, so the cell can also show an indeterminate state.
            colCommandQueueOverrided.ThreeState = true;
            colCommandQueueOverrided.MinimumWidth = 30;

            colIsVirtual.Name = "colIsVirtual";
            colIsVirtual.HeaderText = "Virtual";
            colIsVirtual.DataPropertyName = "IsVirtual";
            colIsVirtual.Images = ControllerManager.NodeForm.nodeGridViewControl.Images;
            colIsVirtual.TrueImageIndex = 1;
            colIsVirtual.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            colIsVirtual.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colIsVirtual.MinimumWidth = 30;

            ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // With auto-generation off, only the five columns below appear, even though the bound
            // device objects may have more properties.
            ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.AutoGenerateColumns = false;
            // The order here fixes the column indexes: Id 0, Type 1, Listening 2, Queue Overrided
            // 3, Virtual 4. CellContentClick relies on index 3.
            ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.Columns.AddRange(colId, colType, colIsListening, colCommandQueueOverrided, colIsVirtual);

            // Binding comes after the columns are added, so each DataPropertyName maps to its
            // prepared column.
            BindData();

            ControllerManager.NodeForm.vcNodeInfoTreeView.ImageList = ControllerManager.NodeForm.nodeGridViewControl.Images;
            ControllerManager.NodeForm.vcNodeInfoTreeView.DataSource = ControllerManager.DocumentModel.Devices;
            // The tree asks CreatePrefetchedObject to build the node hierarchy for each device
            // object.
            ControllerManager.NodeForm.vcNodeInfoTreeView.CreatePrefetchedObject = CreatePrefetchedObject;
            // Selecting another device reruns the enablement logic, since several buttons need a
            // current device.
            ControllerManager.DocumentModel.DevicesCurrencyManager.CurrentChanged += new EventHandler(DevicesCurrencyManager_CurrentChanged);

            // need to update ui according to the current state
            OnDocumentModelStateChanged();
        }

        /// <summary>
        /// Position changes alter whether the per-node buttons are enabled, so the whole state
        /// update runs again.
        /// </summary>
        private void DevicesCurrencyManager_CurrentChanged(object sender, EventArgs e)
        {
            OnDocumentModelStateChanged();
        }

        /// <summary>
        /// Clicking the Queue Overrided cell flips the override on the current device.
        /// </summary>
        public void CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Index 3 is colCommandQueueOverrided, given the column order set in OnFormLoad.
            if (e.ColumnIndex == 3)
            {
                // The flag is toggled only for non-listening devices. Clicks on a listening
                // device's cell change nothing.
                if (!ControllerManager.DocumentModel.CurrentDevice.IsListening)
                {
                    ControllerManager.DocumentModel.CurrentDevice.CommandQueueOverrided = !ControllerManager.DocumentModel.CurrentDevice.IsCommandQueueOverrided;
                }
            }
        }

        /// <summary>
        /// Called from OnFormLoad, so SynchronizationContext.Current is the form thread's context
        /// at that moment.
        /// </summary>
        private void BindData()
        {
            // Ctx is assigned before the list becomes the grid's DataSource.
            ControllerManager.DocumentModel.Devices.Ctx = SynchronizationContext.Current;
            this.ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.DataSource = ControllerManager.DocumentModel.Devices;
        }

        /// <summary>
        /// Builds the info tree for one device. The root is labelled with id and type. Each decoded
        /// NODE_INFO parameter becomes a child, nested under a group node when the parameter
        /// definition names a group.
        /// </summary>
        private PrefetchedObject CreatePrefetchedObject(object currentObject)
        {
            IDeviceInfo device = (IDeviceInfo)currentObject;
            // Empty when parsing yields nothing, so the tree then holds the root alone.
            List<ParamValue> payloadValues = GetNodeInfoPayloadValues(device);

            PrefetchedObject rootNode = new PrefetchedObject();
            // For example, a device with id 5 and type "Thermostat" gives the root text "Id: 5;
            // Thermostat".
            rootNode.Text = String.Format("Id: {0}; {1}", device.Id, device.Type);
            rootNode.ImageIndex = 2;

            foreach (ParamValue pv in payloadValues)
            {
                PrefetchedObject paramNode = new PrefetchedObject();
                paramNode.ImageIndex = 3;
                // A single text value is shown inline. Several text values show the raw bytes in
                // hex on the parameter node, with one child per text. With no text values, only
                // the hex is shown.
                if (pv.TextValueList.Count == 1)
                {
                    paramNode.Text = String.Format("{0}: {1}", pv.ParamDefinition.Text, pv.TextValueList[0]);
                }
                else if (pv.TextValueList.Count > 1)
                {
                    paramNode.Text = String.Format("{0}: {1}", pv.ParamDefinition.Text, Tools.GetHex(pv.ByteValueList.ToArray()));
                    foreach (string text in pv.TextValueList)
                    {
                        PrefetchedObject textNode = new PrefetchedObject();
                        textNode.Text = text;
                        textNode.ImageIndex = 4;
                        paramNode.Children.Add(textNode);
                    }
                }
                else
                {
                    paramNode.Text = String.Format("{0}: {1}", pv.ParamDefinition.Text, Tools.GetHex(pv.ByteValueList.ToArray()));
                }

                // Grouped parameters share one group node per name. The first parameter with a
                // given group creates the node directly under the root.
                if (!String.IsNullOrEmpty(pv.ParamDefinition.GroupName))
                {
                    // The search covers the whole tree by Text, so a group is matched wherever a
                    // node with that exact text already exists.
                    PrefetchedObject groupNode = FindPrefetchedObject(rootNode, pv.ParamDefinition.GroupName);
                    if (groupNode != null)
                    {
                        groupNode.Children.Add(paramNode);
                    }
                    else
                    {
                        PrefetchedObject newGroupNode = new PrefetchedObject();
                        newGroupNode.ImageIndex = 3;
                        newGroupNode.Text = pv.ParamDefinition.GroupName;
                        newGroupNode.Children.Add(paramNode);
                        rootNode.Children.Add(newGroupNode);
                    }
                }
                else
                {
                    rootNode.Children.Add(paramNode);
                }
            }
            return rootNode;
        }

        /// <summary>
        /// Depth-first search by exact Text. It checks the node itself first, then each child in
        /// order, and returns the first match or null.
        /// </summary>
        PrefetchedObject FindPrefetchedObject(PrefetchedObject node, string name)
        {
            PrefetchedObject foundItem = null;
            if (node.Text == name) return node;

            // A leaf, or a node with a null Children list, ends this branch with null.
            if (node.Children != null && node.Children.Count > 0)
            {
                foreach (PrefetchedObject item in node.Children)
                {
                    foundItem = FindPrefetchedObject(item, name);
                    if (foundItem != null)
                        break;
                }
            }
            return foundItem;
        }

        /// <summary>
        /// Rebuilds a NODE_INFO frame from the device's stored fields and has the XML definitions
        /// decode it into named parameter values.
        /// </summary>
        List<ParamValue> GetNodeInfoPayloadValues(IDeviceInfo device)
        {
            // Both lookups use the command class key 0x01 and the command name as given. Their
            // KeyId bytes begin the payload.
            CommandClass commandClass = ControllerManager.XmlDataManager.FindCommandClass("ZWAVE_CMD_CLASS", 0x01);
            Command command = ControllerManager.XmlDataManager.FindCommand("ZWAVE_CMD_CLASS", 0x01, "NODE_INFO");

            List<byte> commandClassCommandPayload = new List<byte>();

            commandClassCommandPayload.Add(commandClass.KeyId);
            commandClassCommandPayload.Add(command.KeyId);
            // The payload is the two key bytes, then five fixed fields in this order, then every
            // supported command class. With three supported classes, for example, it is 7 + 3 = 10
            // bytes.
            commandClassCommandPayload.AddRange(new byte[] { device.Capability, device.Security, device.Reserved, device.Generic, device.Specific });
            if (device.SupportedCommandClasses != null)
            {
                commandClassCommandPayload.AddRange(device.SupportedCommandClasses);
            }

            CommandClassValue[] cmdClassValues = null;
            // Only the first parsed command is used. Returns an empty list when parsing produces no values.
            ControllerManager.XmlDataManager.ParseApplicationObject(commandClassCommandPayload.ToArray(), ref cmdClassValues);
            if (cmdClassValues != null)
            {
                return cmdClassValues[0].CommandValue.ParamValues;
            }
            return new List<ParamValue>();
        }

        /// <summary>
        /// Closing the node window only hides it. The form object stays alive for later reuse, and
        /// the main menu check mark is cleared to match.
        /// </summary>
        public void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            ControllerManager.MainForm.NodeToolStripMenuItem.Checked = false;
            ControllerManager.NodeForm.Hide();
            // Cancelling the close keeps NodeForm from being disposed, so the references held by
            // ControllerManager stay valid.
            e.Cancel = true;
        }

        /// <summary>
        /// Lets BeginInvoke call the parameterless overload below.
        /// </summary>
        delegate void OnDocumentModelStateChangedDelegate();

        public void OnDocumentModelStateChanged(object sender, EventArgs e)
        {
            OnDocumentModelStateChanged();
        }
        /// <summary>
        /// Recomputes the Enabled and Visible flags of the node form controls from DocumentModel.
        /// Calls from other threads are re-posted to the form's thread. Once the form is disposed,
        /// nothing happens.
        /// </summary>
        private void OnDocumentModelStateChanged()
        {
            // execute inside Forms thread
            if (ControllerManager.NodeForm != null && !ControllerManager.NodeForm.IsDisposed)
            {
                // When called off the UI thread, the method posts itself with BeginInvoke and
                // returns at once. The posted call then passes this check and updates the
                // controls.
                if (ControllerManager.NodeForm.InvokeRequired)
                {
                    ControllerManager.NodeForm.BeginInvoke(new OnDocumentModelStateChangedDelegate(OnDocumentModelStateChanged));
                }
                else
                {
                    ControllerManager.NodeForm.vcSetSucSisToolStripButton.Visible = true;
                    // The add, network-wide add, remove, remove-failed and replace-failed buttons
                    // need a controller whose NetworkRole lacks the SuccessorID bit or has the
                    // SucPending bit. For example, SuccessorID set with SucPending clear disables
                    // all of them.
                    ControllerManager.NodeForm.vcAddNodeToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ((ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SuccessorID) == 0 || (ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SucPending) != 0);
                    ControllerManager.NodeForm.vcAddNodeNetworkWideToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ((ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SuccessorID) == 0 || (ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SucPending) != 0);
                    ControllerManager.NodeForm.vcRemoveNodeToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ((ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SuccessorID) == 0 || (ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SucPending) != 0);
                    ControllerManager.NodeForm.vcNodesListView.Enabled = ControllerManager.DocumentModel.Controller != null;
                    ControllerManager.NodeForm.vcNodeInfoTreeView.Enabled = ControllerManager.DocumentModel.Controller != null;
                    // This and the other per-node buttons also need a current device, meaning
                    // currency Position is above -1.
                    ControllerManager.NodeForm.vcRemoveFailedNodeToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ((ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SuccessorID) == 0 || (ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SucPending) != 0) && ControllerManager.DocumentModel.DevicesCurrencyManager.Position > -1;
                    // Is-failed and Set On/Off need only a controller and a current device, with
                    // no role check.
                    ControllerManager.NodeForm.vcIsFailedNodeToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ControllerManager.DocumentModel.DevicesCurrencyManager.Position > -1;
                    ControllerManager.NodeForm.vcReplaceFailedNodeToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ((ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SuccessorID) == 0 || (ControllerManager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SucPending) != 0) && ControllerManager.DocumentModel.DevicesCurrencyManager.Position > -1;
                    ControllerManager.NodeForm.vcSetAllOffToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null;
                    ControllerManager.NodeForm.vcSetAllOnToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null;
                    ControllerManager.NodeForm.vcSetOffToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ControllerManager.DocumentModel.DevicesCurrencyManager.Position > -1;
                    ControllerManager.NodeForm.vcSetOnToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ControllerManager.DocumentModel.DevicesCurrencyManager.Position > -1;
                    ControllerManager.NodeForm.vcToolStripMain.Enabled = ControllerManager.DocumentModel.Controller != null;
                }
            }
        }

        /// <summary>
        /// Runs the neighbor update inside DoAction with a progress message. The target is the
        /// current device, and the controller's own node is refused.
        /// </summary>
        public void OnRequestNodeNeighborUpdateClick(object sender, EventArgs e)
        {
            ControllerManager.DoAction(new EventHandler(delegate
                {
                    if (ControllerManager.DocumentModel.Controller != null)
                    {
                        // Reopens the controller's serial connection if it was closed before the
                        // request is sent.
                        if (ControllerManager.DocumentModel.Controller.ConnectionStatus == ConnectionStatuses.Closed)
                            ControllerManager.DocumentModel.Controller.Open(ControllerManager.DocumentModel.Controller.SerialPort);

                        // With no current device, or with the controller itself selected, the
                        // request is not sent and the user is told to pick another node.
                        if (ControllerManager.DocumentModel.CurrentDevice != null && (ControllerManager.DocumentModel.CurrentDevice.Id != ControllerManager.DocumentModel.Controller.Id))
                        {
                            var status = ControllerManager.DocumentModel.Controller.RequestNodeNeighborUpdate(ControllerManager.DocumentModel.CurrentDevice.Id);
                            switch (status)
                            {
                                case RequestNeighborUpdateStatuses.Done:
                                    ControllerManager.ShowMessage("Request Neighbors Update Done", false);
                                    break;
                                case RequestNeighborUpdateStatuses.Failed:
                                    ControllerManager.ShowMessage("Request Neighbor Update Failed", false);
                                    break;
                                // Pending shows no message. Every status other than Done and
                                // Pending reports failure.
                                case RequestNeighborUpdateStatuses.Pending:
                                    break;
                                default:
                                    ControllerManager.ShowMessage("Request Neighbor Update Failed", false);
                                    break;
                            }
                        }
                        else
                        {
                            ControllerManager.ShowMessage("Cannot perform 'Request Neighbor Update' to the selected node. Please select another Node in the Node list.", true);
                        }
                    }
                }), null, "Requesting Neighbor Update...", false, 0, true);
        }

        /// <summary>
        /// Event-handler form of the add-node action. It behaves the same as the parameterless
        /// overload but discards the result.
        /// </summary>
        public void OnAddNodeClick(object sender, EventArgs e)
        {
            // Cleared first, so Failed statuses from earlier attempts do not block the node added
            // now.
            nodesAddedFailedList.Clear();
            IDeviceInfo addNode = (IDeviceInfo)ControllerManager.DoAction(new FunctionCaller<IDeviceInfo, IController>(NodesHAL.AddNodeAction),
                                                                 new object[] { ControllerManager.DocumentModel.Controller }, Resources.MsgAddNode, true, FuncIdAddNodeToNetwork, true);

            if (addNode != null)
                LastAddNodeID = addNode.Id;
        }

        /// <summary>
        /// Same add flow as the click handler, but returns the added device, or null when nothing
        /// was added.
        /// </summary>
        public IDeviceInfo OnAddNodeClick()
        {
            nodesAddedFailedList.Clear();
            IDeviceInfo addNode = (IDeviceInfo)ControllerManager.DoAction(new FunctionCaller<IDeviceInfo, IController>(NodesHAL.AddNodeAction),
                                                                 new object[] { ControllerManager.DocumentModel.Controller }, Resources.MsgAddNode, true, FuncIdAddNodeToNetwork, true);

            if (addNode != null)
                LastAddNodeID = addNode.Id;

            return addNode;
        }
        /// <summary>
        /// Starts network-wide inclusion inside DoAction under the add function id, so aborting can
        /// stop it.
        /// </summary>
        public void OnNetworkWideInclusionClick(object sender, EventArgs e)
        {
            ControllerManager.DoAction(new Action<IController>(OnNetworkWideInclusionInner), new object[] { ControllerManager.DocumentModel.Controller }, Resources.MsgAddNodeNWI, true, FuncIdAddNodeToNetwork, true);

        }

        /// <summary>
        /// Calls NetworkWideInclusionAction again and again until the progress dialog is cancelled.
        /// Several nodes can therefore be included in one session.
        /// </summary>
        public void OnNetworkWideInclusionInner(IController controller)
        {
            nodesAddedFailedList.Clear();
            // The flag is reset first. Otherwise a cancel left over from an earlier action would
            // end the loop before the first pass.
            ControllerManager.ProgressActionCanceled = false;
            while (!ControllerManager.ProgressActionCanceled)
            {
                NodesHAL.NetworkWideInclusionAction(ControllerManager.DocumentModel.Controller);
            }
        }

        /// <summary>
        /// Cancel of the progress dialog: the controller stops the request of that function id that
        /// waits for a node, e.g. add (0x4A) or remove (0x4B).
        /// </summary>
        public void OnAbortAction(byte commandType, IController controller)
        {
            controller.StopRequest(commandType);
        }

        /// <summary>
        /// Runs node removal under the remove function id. If the removal returns a non-zero node
        /// id, that node is also purged from the document model.
        /// </summary>
        public void OnRemoveNodeClick(object sender, EventArgs e)
        {
            try
            {
                byte removedNodeId = (byte)ControllerManager.DoAction(new FunctionCaller<byte, IController>(NodesHAL.RemoveNodeAction),
                                                                    new object[] { ControllerManager.DocumentModel.Controller }, Resources.MsgRemoveNode, true, FuncIdRemoveNodeFromNetwork, true);
                // An id of 0 means no node was removed, for example when the user cancels, and the
                // model is left unchanged.
                if (removedNodeId > 0)
                {
                    RemoveControllerNodeInternal(removedNodeId);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Requests node information for the current device. The request is sent immediately or
        /// queued, depending on whether the node can be reached now.
        /// </summary>
        public void OnNodeInfoClick(object sender, EventArgs e)
        {
            IDeviceInfo d = ControllerManager.DocumentModel.CurrentDevice;
            QueueAction operation = new QueueAction(new FunctionCaller<IDeviceInfo, IController, byte, IDeviceInfo>(NodesHAL.NodeInfoAction),
                                                            new object[] { ControllerManager.DocumentModel.Controller, d.Id, d }, Resources.MsgGetNodeReport, true, FuncIdRequestNodeInfo, "Request Node Information", 0);

            // A node counts as reachable if it is listening, has its queue overridden, or has
            // either security flag bit set. Otherwise the request waits in the node's command
            // queue.
            if (d.IsListening || d.IsCommandQueueOverrided || (d.Security & SecurityFlirs1000ms) != 0 || (d.Security & SecurityFlirs250ms) != 0)
            {
                d = (IDeviceInfo)ControllerManager.DoAction(operation);
            }
            else
            {
                // The queued operation runs later through ControllerManager's queue, and the log
                // records that it was queued.
                ControllerManager.AddQueueCommand(d.Id, operation);
                ControllerManager.LogManager.LogMessage(string.Format("{0} added to command queue for Node {1}.", "Request Node Information", d.Id));
            }
        }

        /// <summary>
        /// Sends Basic Set On to the devices selected in the grid.
        /// </summary>
        public void OnSetOnClick(object sender, EventArgs e)
        {
            SendBasicSetOnOff(true, GetSelectedDevices());
        }

        /// <summary>
        /// The false argument is passed as given to CommonActions.GetSelectedDevices. The toggle
        /// handler passes true instead.
        /// </summary>
        private List<IDeviceInfo> GetSelectedDevices()
        {
            return ControllerManager.Actions.CommonActions.GetSelectedDevices(false);
        }

        public void OnSetOffClick(object sender, EventArgs e)
        {
            SendBasicSetOnOff(false, GetSelectedDevices());
        }

        /// <summary>
        /// All On and All Off target every device in DocumentModel.Devices, whatever the grid
        /// selection.
        /// </summary>
        public void OnSetAllOnClick(object sender, EventArgs e)
        {
            SendSwitchOnOff(true);
        }

        public void OnSetAllOffClick(object sender, EventArgs e)
        {
            SendSwitchOnOff(false);
        }

        /// <summary>
        /// Asks the controller to replace the current node, if it has failed. A returned device
        /// loses its failed mark in the grid and is re-added through the normal add path.
        /// </summary>
        public void OnReplaceFailedNodeClick(object sender, EventArgs e)
        {
            if (ControllerManager.DocumentModel.DevicesCurrencyManager.Position > -1)
            {
                // The id is read from the currency manager's Current item, which is guarded by the
                // Position check above.
                byte id = ((IDeviceInfo)ControllerManager.DocumentModel.DevicesCurrencyManager.Current).Id;
                IDeviceInfo failedNode = (IDeviceInfo)ControllerManager.DoAction(new FunctionCaller<IDeviceInfo, IController, byte>(NodesHAL.ReplaceFailedNodeAction), new object[] { ControllerManager.DocumentModel.Controller, id }, Resources.MsgReplaceFailedNode, true, 0, true);
                if (failedNode != null)
                {
                    // The failed mark is cleared before AddControllerNode replaces the device
                    // entry with the same id.
                    ControllerManager.NodeForm.nodeGridViewControl.UnMarkFailedNode(failedNode.Id);
                    AddControllerNode(failedNode);
                }
            }
        }

        /// <summary>
        /// Checks whether the current node has failed. Only a true result marks the row. A false
        /// result leaves any earlier mark in place.
        /// </summary>
        public void OnIsFailedNodeClick(object sender, EventArgs e)
        {
            if (ControllerManager.DocumentModel.DevicesCurrencyManager.Position > -1)
            {
                byte id = ((IDeviceInfo)ControllerManager.DocumentModel.DevicesCurrencyManager.Current).Id;
                bool isFailed = (bool)ControllerManager.DoAction(new FunctionCaller<bool, IController, byte>(NodesHAL.IsFailedNodeAction), new object[] { ControllerManager.DocumentModel.Controller, id }, Resources.MsgIsFailedNode, true, 0, true);
                if (isFailed)
                {
                    ControllerManager.NodeForm.nodeGridViewControl.MarkFailedNode(id);
                }
            }
        }

        /// <summary>
        /// Removes the current node from the controller's failed list. On success it also purges
        /// the node from the document model.
        /// </summary>
        public void OnRemoveFailedNodeClick(object sender, EventArgs e)
        {
            if (ControllerManager.DocumentModel.DevicesCurrencyManager.Position > -1)
            {
                byte id = ((IDeviceInfo)ControllerManager.DocumentModel.DevicesCurrencyManager.Current).Id;
                bool isRemoved = (bool)ControllerManager.DoAction(new FunctionCaller<bool, IController, byte>(NodesHAL.RemoveFailedNodeAction), new object[] { ControllerManager.DocumentModel.Controller, id }, Resources.MsgRemoveFailedNode, true, FuncIdRemoveNodeFromNetwork, true);
                if (isRemoved)
                {
                    RemoveControllerNodeInternal(id);
                }
            }
        }
        /// <summary>
        /// Empty or non-numeric text, and values outside 0 to 279619, are silently ignored.
        /// </summary>
        public void OnSetWakeUpIntervalClick(object sender, EventArgs e)
        {
            int wakeUpInterval;

            // The bound is exclusive, so 279619 is the largest value accepted.
            if (int.TryParse(ControllerManager.NodeForm.vcWakeUpIntervalToolStripTextBox.Text, out wakeUpInterval) && wakeUpInterval >= 0 && wakeUpInterval < 279620)
            {
                // DoAction here only builds the wake-up operation through NodesHAL. The returned
                // QueueAction is queued below instead of being sent now.
                QueueAction operation = (QueueAction)ControllerManager.DoAction(new FunctionCaller<QueueAction, IController, IDeviceInfo, string, int>(NodesHAL.SetWakeUpIntervalAction),
                                                                          new object[] { ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.CurrentDevice, Resources.MsgSetWakeUpInterval, wakeUpInterval }, Resources.MsgSetWakeUpInterval, true, FuncIdSendData, true);
                // A null result means no operation was built, so nothing is queued or logged.
                if (operation != null)
                {
                    // Queued under the current device's id, so it is delivered through that node's
                    // command queue.
                    ControllerManager.AddQueueCommand(ControllerManager.DocumentModel.CurrentDevice.Id, operation);
                    ControllerManager.LogManager.LogMessage(string.Format("{0} added to command queue for Node {1}.", "Set Wake Up Interval", ControllerManager.DocumentModel.CurrentDevice.Id));
                }
            }
        }
        /// <summary>
        /// Starts or finishes the Basic Get toggle test on the selected devices. It passes the
        /// toggle button's checked state and the configured delay. The progress text depends on
        /// whether the test task is already open.
        /// </summary>
        public void OnBasicToggleToolStripButtonClick(object sender, EventArgs e)
        {
            List<IDeviceInfo> items = ControllerManager.Actions.CommonActions.GetSelectedDevices(true);

            ControllerManager.DoAction(
                new ProcedureCaller<IController, IList<IDeviceInfo>, bool, int>(NodesHAL.BasicGetAction),
                new object[] { ControllerManager.DocumentModel.Controller, items, ControllerManager.NodeForm.vcBasicToggleToolStripButton.Checked, Settings.Default.DelayToggleBasicGet }, ControllerManager.CustomLoader.Instance.BasicGetToggleTestTask.IsOpen ? "Finalizing toggle test" : "Starting toggle test", true, 0, true);
        }

        /// <summary>
        /// The SUC and SIS handlers differ only in the last byte they pass to SetSucNodeId: SUC
        /// passes 0 and SIS passes 1.
        /// </summary>
        public void OnSetSucToolStripMenuItemClick(object sender, EventArgs e)
        {
            ControllerManager.DoAction(new ProcedureCaller<IController, IDeviceInfo, byte>(NodesHAL.SetSucNodeId),
                                new object[] { ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.CurrentDevice, (byte)0 }, Resources.MsgEnableSucSis, true, FuncIdSetSucNodeId, true);
            // SetUpController runs after the change, once DoAction has returned.
            ControllerManager.Actions.CommonActions.SetUpController();
        }

        public void OnSetSisToolStripMenuItemClick(object sender, EventArgs e)
        {
            ControllerManager.DoAction(new ProcedureCaller<IController, IDeviceInfo, byte>(NodesHAL.SetSucNodeId),
                                    new object[] { ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.CurrentDevice, (byte)1 }, Resources.MsgEnableSucSis, true, FuncIdSetSucNodeId, true);
            ControllerManager.Actions.CommonActions.SetUpController();
        }

        /// <summary>
        /// Sends a NOP to the node id typed in the box. If the box is empty, unparseable or 0, the
        /// current device is used instead.
        /// </summary>
        public void OnNopToolStripButtonClick(object sender, EventArgs e)
        {
            IDeviceInfo selectedNode = null;
            byte nodeId = 0;
            // byte.TryParse fails for text such as "abc" or "300", and those cases take the
            // fallback path just like "0".
            if (!byte.TryParse(ControllerManager.NodeForm.vcNopIDToolStripNumericTextBox.Text, out nodeId) || nodeId == 0)
            {
                // With no current device, nodeId stays 0 and nothing is sent.
                if (ControllerManager.DocumentModel.DevicesCurrencyManager.Position > -1)
                {
                    nodeId = ControllerManager.DocumentModel.CurrentDevice.Id;
                    selectedNode = ControllerManager.DocumentModel.CurrentDevice;
                }
            }
            else
            {
                // A typed id not found in Devices leaves selectedNode null, and the NOP is still
                // sent.
                foreach (IDeviceInfo device in ControllerManager.DocumentModel.Devices)
                {
                    if (device.Id == nodeId)
                    {
                        selectedNode = device;
                        break;
                    }
                }
            }

            // The operation is built once and then either run immediately or queued, using the
            // same reachability rule as node info.
            if (nodeId > 0)
            {
                QueueAction operation = new QueueAction(new ProcedureCaller<IController, byte, string>(NodesHAL.NopAction),
                                                                        new object[] { ControllerManager.DocumentModel.Controller, nodeId, Resources.ErrNopSendFail }, Resources.MsgSendNop, true, FuncIdSendData, "NOP", 0);
                // An unknown node (null) is sent to immediately, because there is no device whose
                // listening or security state could justify queueing.
                if (selectedNode == null || selectedNode.IsListening || selectedNode.IsCommandQueueOverrided || (selectedNode.Security & SecurityFlirs1000ms) != 0 || (selectedNode.Security & SecurityFlirs250ms) != 0)
                {
                    IDeviceInfo d = (IDeviceInfo)ControllerManager.DoAction(operation);
                }
                else
                {
                    ControllerManager.AddQueueCommand(selectedNode.Id, operation);
                    ControllerManager.LogManager.LogMessage(string.Format("{0} added to command queue for Node {1}.", "NOP", selectedNode.Id));
                }
            }
        }

        /// <summary>
        /// Public entry point for purging a node from the model.
        /// </summary>
        public void RemoveControllerNode(byte removedNodeId)
        {
            RemoveControllerNodeInternal(removedNodeId);
        }

        /// <summary>
        /// Purges every trace of a node id from the model: toggle test, device list, associations
        /// and routes. An id of 0 is ignored.
        /// </summary>
        private void RemoveControllerNodeInternal(byte removedNodeId)
        {
            if (removedNodeId > 0)
            {
                ControllerManager.CustomLoader.Instance.BasicGetToggleTestTask.RemoveNode(removedNodeId);
                ControllerManager.DocumentModel.RemoveDevice(removedNodeId);

                // If the removed node is the one whose association groups are shown, those groups
                // are cleared, so no groups of a missing node stay on display.
                if (ControllerManager.DocumentModel.CurrentAssociativeDevice != null &&
                    ControllerManager.DocumentModel.CurrentAssociativeDevice.Id == removedNodeId)
                    ControllerManager.DocumentModel.AssociativeGroups.Clear();

                ControllerManager.DocumentModel.RemoveAssociativeDevice(removedNodeId);
                ControllerManager.DocumentModel.RoutesCollection.RemoveSourceRoute(removedNodeId);
                ControllerManager.DocumentModel.RoutesCollection.RemoveDestinationRoute(removedNodeId);
            }
        }

        /// <summary>
        /// Brings a device reported by an add or replace into the document model. It derives its
        /// display type and registers it for associations and routes. It logs success or failure
        /// either way.
        /// </summary>
        public void AddControllerNode(IDeviceInfo addedNode)
        {
            if (addedNode != null)
            {
                // Any existing entry with the same id is removed first, so re-adding replaces it
                // and does not duplicate it. This happens even when the id is in the failed list,
                // so the node is then dropped.
                ControllerManager.DocumentModel.RemoveDevice(addedNode.Id);
                if (!nodesAddedFailedList.Contains(addedNode.Id))
                {
                    // An existing Type is kept when the generic class is known. An empty Type
                    // takes the class Text, or Name when Text is empty.
                    GenericDevice generic = ControllerManager.XmlDataManager.FindGenericDevice(addedNode.Generic);
                    if (generic != null)
                    {
                        if (String.IsNullOrEmpty(addedNode.Type))
                        {
                            addedNode.Type = (String.IsNullOrEmpty(generic.Text) ? generic.Name : generic.Text);
                        }
                    }
                    else
                    {
                        // An unknown generic class always overwrites Type with its hex byte after
                        // the "Generic Device:" prefix.
                        addedNode.Type = "Generic Device:" + Tools.GetHex(addedNode.Generic);
                    }

                    // These three role types override whatever Type was set above. Other role
                    // types keep it.
                    switch (addedNode.RoleType)
                    {
                        case RoleTypes.Static_AoS: addedNode.Type = "Switch ON/OFF (Z-Wave+, Role Type: AOS)"; break;
                        case RoleTypes.Always_On_Sensor_SS: addedNode.Type = "Sensor PIR (Z-Wave+, Role Type: RSS)"; break;
                        case RoleTypes.Sleeping_Reporting_Slave_LSS: addedNode.Type = "DoorLock KeyPad (Z-Wave+, Role Type: LSS)"; break;
                        default: break;
                    }

                    ControllerManager.DocumentModel.AddDevice(addedNode);

                    // Only devices that support the association command class join
                    // AssociativeDevices.
                    if (addedNode.SupportedCommandClasses != null && ControllerManager.DocumentModel.Controller.CommandClassesStore.IsSupported(addedNode.Id,
                        ControllerManager.XmlDataManager.GetCommandClassKey("COMMAND_CLASS_ASSOCIATION")))
                    {
                        ControllerManager.DocumentModel.AssociativeDevices.Add(addedNode);
                    }

                    // Binary and multilevel sensors, and any node that supports ZWAVEPLUS_INFO,
                    // become route sources.
                    if (addedNode.Generic == ControllerManager.XmlDataManager.GetGenericDeviceKey("GENERIC_TYPE_SENSOR_BINARY") ||
                        addedNode.Generic == ControllerManager.XmlDataManager.GetGenericDeviceKey("GENERIC_TYPE_SENSOR_MULTILEVEL")
                        || (addedNode.SupportedCommandClasses != null && (Array.IndexOf<byte>(addedNode.SupportedCommandClasses, ControllerManager.XmlDataManager.GetCommandClassKey("COMMAND_CLASS_ZWAVEPLUS_INFO")) > -1)))
                    {
                        ControllerManager.DocumentModel.RoutesCollection.AddSourceRoute(addedNode);
                    }

                    // The destination check is independent of the source check. A switch that
                    // supports ZWAVEPLUS_INFO, for example, is added as both a source and a
                    // destination.
                    if (addedNode.Generic == ControllerManager.XmlDataManager.GetGenericDeviceKey("GENERIC_TYPE_SWITCH_BINARY") ||
                        addedNode.Generic == ControllerManager.XmlDataManager.GetGenericDeviceKey("GENERIC_TYPE_SWITCH_MULTILEVEL") ||
                        addedNode.Generic == ControllerManager.XmlDataManager.GetGenericDeviceKey("GENERIC_TYPE_STATIC_CONTROLLER") ||
                        addedNode.Generic == ControllerManager.XmlDataManager.GetGenericDeviceKey("GENERIC_TYPE_GENERIC_CONTROLLER") ||
                        addedNode.Generic == ControllerManager.XmlDataManager.GetGenericDeviceKey("GENERIC_TYPE_REPEATER_SLAVE") ||
                        addedNode.Generic == ControllerManager.XmlDataManager.GetGenericDeviceKey("GENERIC_TYPE_THERMOSTAT"))
                    {
                        ControllerManager.DocumentModel.RoutesCollection.AddDestinationRoute(addedNode);
                    }
                }
            }
            // A null device or a failed id logs the failure message. Only a device that passed the
            // checks above logs as added.
            if (addedNode != null && !nodesAddedFailedList.Contains(addedNode.Id))
            {
                ControllerManager.LogManager.LogMessage("Node added to the network...");
            }
            else
            {
                ControllerManager.LogManager.LogMessage("Add Node to the network failed...");
            }
        }

        /// <summary>
        /// Sends the switch on or off command to every device in DocumentModel.Devices, with
        /// FuncIdSendData as the abort id.
        /// </summary>
        private void SendSwitchOnOff(bool isOn)
        {
            ControllerManager.DoAction(new ProcedureCaller<IController, IList<IDeviceInfo>, bool>(NodesHAL.SendSwitchOnOffAction),
                               new object[] { ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.Devices, isOn }, Resources.MsgSetOn, true, FuncIdSendData, true);
        }

        /// <summary>
        /// Sends Basic Set to the given devices only. The last DoAction argument is false here,
        /// while the other calls in this class pass true.
        /// </summary>
        public void SendBasicSetOnOff(bool isOn, List<IDeviceInfo> selectedNodes)
        {
            ControllerManager.DoAction(new ProcedureCaller<IController, IList<IDeviceInfo>, bool>(NodesHAL.SendBasicSetOnOffAction),
                               new object[] { ControllerManager.DocumentModel.Controller, selectedNodes, isOn }, Resources.MsgSetOn, true, FuncIdSendData, false);
        }


        /// <summary>
        /// Shows the latest node status in the main form's status label. Only Failed has a further
        /// effect.
        /// </summary>
        public void OnControllerNodeStatusChanged(NodeStatusChangedEventArgs args)
        {
            ControllerManager.MainForm.LabelStatusText = args.Status.ToString();
            switch (args.Status)
            {
                case NodeStatuses.Alive:
                    break;
                case NodeStatuses.Asleep:
                    break;
                case NodeStatuses.Dead:
                    break;
                // The id is logged and recorded, so a later AddControllerNode for this id removes
                // the device and logs the add as failed. The list is not cleared until the next
                // add or inclusion.
                case NodeStatuses.Failed:
                    ControllerManager.LogManager.LogOperationFailure(string.Format("NodesStatuses.Failed received Node:{0}...", args.SourceNodeId));
                    nodesAddedFailedList.Add(args.SourceNodeId);
                    break;
                case NodeStatuses.Added:
                    break;
                case NodeStatuses.Awake:
                    break;
                case NodeStatuses.Removed:
                    break;
                case NodeStatuses.Sleeping:
                    break;
                default:
                    break;
            }
        }


    }
}
