/*
 * Handles the topology map form. On load it binds the map to the document model's topology item
 * collection, and on request it rebuilds that collection from the controller's nodes and their
 * routing info. Reload, rediscovery, link quality and colour changes each run their work through
 * ControllerManager.DoAction, and when a controller is present they reopen a closed connection
 * first. Rediscovery asks the controller to update the current device's neighbours and then
 * reloads the map, and a colour change saves the colours before reloading.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Pridevex.PCController.Classes;
using Pridevex.PCController.Controllers;

using Pridevex.PCController.Models;
using Pridevex.PCController.Actions;

using Pridevex.Framework.UI.WinForms;

using Pridevex.ZWave;

using Pridevex.PCController.Properties;
using Pridevex.ZWave.Enums;

using Pridevex.ZWave.ZWaveHAL.Actions;
using Pridevex.ZWave.Devices;

using Pridevex.ZWave.ZWaveHAL;
using Pridevex.ZWave.SerialPortTransport;
using Pridevex.ZWave.SerialPortApplication;
using BraraNix.ZWave.DeviceDB;

#endregion

namespace Pridevex.PCController.Actions {
    public class RoutingTableFormActions : BaseAction {

        #region Constructors

        public RoutingTableFormActions(ControllerManager controller)
            : base(controller) {
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Checks the menu item and binds the map to TopologyMapItemCollection; a new
        /// NodeTypeColors object goes into the property grid, where the user edits the colours.
        /// </summary>
        public void OnFormLoad(object sender, EventArgs e) {
            ControllerManager.MainForm.TopologyMapToolStripMenuItem.Checked = true;

            ControllerManager.RoutingTableForm.TopologyMap.DataSource = ControllerManager.DocumentModel.TopologyMapItemCollection;
            ControllerManager.RoutingTableForm.PropertyGridNodeTypeColors.SelectedObject = new NodeTypeColors();
        }


        /// <summary>
        /// Only unchecks the menu item; the map binding is left as it is.
        /// </summary>
        public void OnFormClosing(object sender, FormClosingEventArgs e) {
            ControllerManager.MainForm.TopologyMapToolStripMenuItem.Checked = false;
        }

        #region Private Methods

        /// <summary>
        /// Any failure during the reload is written to the log, and a failed reload leaves whatever
        /// the collection holds at that point.
        /// </summary>
        public void OnReloadTopologyClick(object sender, EventArgs e) {
            ControllerManager.DoAction(new EventHandler(delegate(object o, EventArgs x) {
                try {
                    ReloadTopology();
                }
                catch (Exception ex) {
                    ControllerManager.ExceptionManager.RegisterException(ex);
                }
            }), null, Pridevex.PCController.Properties.Resources.MsgReLoadingTopology, false, 0, true);
        }

        private void ReloadTopology() {
            // With no controller nothing happens and the map keeps its items.
            if (ControllerManager.DocumentModel.Controller != null) {

                // A closed connection is reopened on the controller's own serial port before any
                // node query.
                if (ControllerManager.DocumentModel.Controller.ConnectionStatus == ConnectionStatuses.Closed) {
                    ControllerManager.DocumentModel.Controller.Open(ControllerManager.DocumentModel.Controller.SerialPort);
                }
                // BeginUpdate/EndUpdate bracket the clear and refill so the map is not redrawn for
                // every node added; an exception in between still ends the update.
                ControllerManager.DocumentModel.TopologyMapItemCollection.BeginUpdate();
                try {
                    ControllerManager.DocumentModel.TopologyMapItemCollection.Clear();
                    // GetNodes is called before IncludedNodes is read, and the loop adds one
                    // TopologyMapItem per included device, built from that device's routing bytes.
                    ControllerManager.DocumentModel.Controller.GetNodes();
                    foreach (IDeviceInfo device in ControllerManager.DocumentModel.Controller.IncludedNodes) {
                        // Routing info is requested per device id with both extra arguments zero,
                        // so a network of N included nodes makes N routing requests.
                        byte[] routing = ControllerManager.DocumentModel.Controller.GetRoutingInfo(device.Id, 0, 0);
                        ControllerManager.DocumentModel.TopologyMapItemCollection.Add(new TopologyMapItem(device, routing, ControllerManager.XmlDataManager));
                    }
                }
                finally {
                    ControllerManager.DocumentModel.TopologyMapItemCollection.EndUpdate(); 
                }
            }

           
        }

        /// <summary>
        /// Sends a neighbour update request for the selected device and reports the status: Done
        /// and Failed show their messages, Started shows nothing, and any other value is reported
        /// as failed. With no controller or no current device, no request is sent.
        /// </summary>
        public void OnDoRediscoveryClick(object sender, EventArgs e) {
            ControllerManager.DoAction(new EventHandler(delegate(object o, EventArgs x) {
                if (ControllerManager.DocumentModel.Controller != null) {

                    if (ControllerManager.DocumentModel.Controller.ConnectionStatus == ConnectionStatuses.Closed) {
                        ControllerManager.DocumentModel.Controller.Open(ControllerManager.DocumentModel.Controller.SerialPort);
                    }

                    if (ControllerManager.DocumentModel.CurrentDevice != null) {
                        RequestNeighborUpdateStatuses result = ControllerManager.DocumentModel.Controller.RequestNodeNeighborUpdate(ControllerManager.DocumentModel.CurrentDevice.Id);
                        switch (result) {
                            case RequestNeighborUpdateStatuses.NodeNeighborUpdateDone:
                                ControllerManager.ShowMessage(Resources.MsgRequestNeighborUpdateDone, false);
                                break;
                            case RequestNeighborUpdateStatuses.NodeNeighborUpdateFailed:
                                ControllerManager.ShowMessage(Resources.MsgRequestNeighborUpdateFailed, false);
                                break;
                            case RequestNeighborUpdateStatuses.NodeNeighborUpdateStarted:
                                break;
                            default:
                                ControllerManager.ShowMessage(Resources.MsgRequestNeighborUpdateFailed, false);
                                break;
                        }
                    }

                }
            }), null, Pridevex.PCController.Properties.Resources.MsgRediscoveryProgress, false, 0, true);
            // The topology reload starts after DoAction returns, outside the rediscovery delegate,
            // and runs even when no request was sent.
            this.OnReloadTopologyClick(sender, e);
        }

        /// <summary>
        /// Works on the map cell the user selected, taking the vertical node as the source and the
        /// horizontal node as the repeater. Both nodes must have a tag before anything runs, and
        /// nothing happens if the form is missing or disposed.
        /// </summary>
        public void OnCheckLinkQuality(object sender, EventArgs e) { 

            if(ControllerManager.RoutingTableForm != null && !ControllerManager.RoutingTableForm.IsDisposed) {
                                if (ControllerManager.RoutingTableForm.TopologyMap.SelectedElement != null &&
                    ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.VerticalNode != null && ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.HorizontalNode != null &&
                    ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.VerticalNode.Tag != null && ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.HorizontalNode.Tag != null) {
                    IDeviceInfo source = ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.VerticalNode.Tag.Device;
                    IDeviceInfo repeater = ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.HorizontalNode.Tag.Device;

                    // Power level and frame count are read from the form before DoAction, so the
                    // delegate uses the values shown at the click; casting a decimal outside 0 to
                    // 255 to byte throws OverflowException.
                    Byte powerLevel = (byte)ControllerManager.RoutingTableForm.TxLevelNumericUpDown.Value;
                    Byte numberOfFrames = (byte)ControllerManager.RoutingTableForm.NumberOfFramesNumericUpDown.Value;

                    ControllerManager.DoAction(new EventHandler(delegate(object o, EventArgs x) {
                        if (ControllerManager.DocumentModel.Controller != null) {

                            if (ControllerManager.DocumentModel.Controller.ConnectionStatus == ConnectionStatuses.Closed) {
                                ControllerManager.DocumentModel.Controller.Open(ControllerManager.DocumentModel.Controller.SerialPort);
                            }

                            // The session's request timeout is saved so it can be restored. For
                            // more than 40 frames it is raised to 10 seconds, e.g. 50 frames gives
                            // 10 s, while 40 keeps the current value.
                            TimeSpan cTimeout = ControllerManager.ZWaveManager.SessionLayer.RequestTimeout;
                            if (numberOfFrames > 40) {
                                ControllerManager.ZWaveManager.SessionLayer.RequestTimeout = new TimeSpan(0, 0, 10);
                            }

                            List<byte[]> resultMatrix = new List<byte[]>();
                            // Restoring the saved timeout leaves later requests on the original
                            // value.
                            ControllerManager.ZWaveManager.SessionLayer.RequestTimeout = cTimeout;
                        }
                    }), null, Pridevex.PCController.Properties.Resources.MsgCheckLinkQualityProgress, false, 0, true);
                }
            }
        }

        /// <summary>
        /// Saves the edited colours and then rebuilds the topology so the map picks them up; errors
        /// from the reload are written to the log.
        /// </summary>
        public void OnNodeTypeColorsPropertyValueChanged(object sender, PropertyValueChangedEventArgs e) {
            // Only a PropertyGrid showing a NodeTypeColors object triggers the save and reload;
            // other senders or objects are ignored.
            if (sender is PropertyGrid) {
                PropertyGrid senderPropertyGridNodeTypeColors = sender as PropertyGrid;
                if (senderPropertyGridNodeTypeColors.SelectedObject != null &&
                    senderPropertyGridNodeTypeColors.SelectedObject is NodeTypeColors) {
                    (senderPropertyGridNodeTypeColors.SelectedObject as NodeTypeColors).Save();
                    ControllerManager.DoAction(new EventHandler(delegate(object o, EventArgs x) {
                        try {
                            ReloadTopology();
                        }
                        catch (Exception ex) {
                            ControllerManager.ExceptionManager.RegisterException(ex);
                        }
                    }), null, Pridevex.PCController.Properties.Resources.MsgReLoadingTopology, false, 0, true);
                }
            }
        }

        #endregion
        #endregion
    }
}
