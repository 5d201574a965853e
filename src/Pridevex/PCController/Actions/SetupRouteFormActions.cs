/*
 * Handles the route setup form, where a source and a destination node are picked from two list
 * views bound to the same RoutesCollection. OnDocumentModelStateChanged enables the buttons and
 * lists from the controller and the current selections, and the Assign and Delete buttons both go
 * through ProcessReturnRoute. A node that is listening, has its command queue overridden or has
 * either FLiRS security flag set gets the change at once inside DoAction. Any other node gets it
 * wrapped in a QueueAction on that node's command queue. The form is hidden instead of closed, so
 * one instance is reused.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using Pridevex.PCController.Classes;
using Pridevex.PCController.Controllers;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.ZWaveHAL;
using Pridevex.PCController.Properties;

#endregion

namespace Pridevex.PCController.Actions {
    public class SetupRouteFormActions : BaseAction {

        #region Constructors

        public SetupRouteFormActions(ControllerManager controller)
            : base(controller) {
        } 

        #endregion

        #region Public Methods
        /// <summary>
        /// Both list views share RoutesCollection, which holds the selected source and destination;
        /// the button states are set once here and again whenever OnDocumentModelStateChanged is
        /// called.
        /// </summary>
        public void OnFormLoad(object sender, EventArgs e) {
            ControllerManager.SetupRouteForm.vcSourceListView.DataSource = ControllerManager.DocumentModel.RoutesCollection;
            ControllerManager.SetupRouteForm.vcDestinationListView.DataSource = ControllerManager.DocumentModel.RoutesCollection;

            OnDocumentModelStateChanged();
        }

        /// <summary>
        /// Cancelling the close and hiding the form keeps it and its bindings for the next time it
        /// is shown; the menu item is unchecked to match.
        /// </summary>
        public void OnFormClosing(object sender, FormClosingEventArgs e) {
            ControllerManager.MainForm.SetupRouteToolStripMenuItem.Checked = false;
            ControllerManager.SetupRouteForm.Hide();
            e.Cancel = true;
        }

        public void OnDocumentModelStateChanged(object sender, EventArgs e) {
            OnDocumentModelStateChanged();
        }

        #region Private Methods

        /// <summary>
        /// Does nothing once the form is gone or disposed. Called from another thread, it re-posts
        /// itself to the form with BeginInvoke and returns at once. Assign and Delete need a
        /// controller plus both a source and a destination selection, and the two lists need only a
        /// controller.
        /// </summary>
        private void OnDocumentModelStateChanged() {
            if (ControllerManager.SetupRouteForm != null && !ControllerManager.SetupRouteForm.IsDisposed) {
                if (ControllerManager.SetupRouteForm.InvokeRequired) {
                    ControllerManager.SetupRouteForm.BeginInvoke(new OnDocumentModelStateChangedDelegate(OnDocumentModelStateChanged));
                } else {
                    ControllerManager.SetupRouteForm.vcAssignToolStripButton.Enabled =
                        ControllerManager.DocumentModel.Controller != null &&
                        ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute != null &&
                        ControllerManager.DocumentModel.RoutesCollection.SelectedDestinationRoute != null;
                    ControllerManager.SetupRouteForm.vcDeleteToolStripButton.Enabled =
                        ControllerManager.DocumentModel.Controller != null &&
                        ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute != null &&
                        ControllerManager.DocumentModel.RoutesCollection.SelectedDestinationRoute != null;
                    ControllerManager.SetupRouteForm.vcSourceListView.Enabled = (ControllerManager.DocumentModel.Controller != null);
                    ControllerManager.SetupRouteForm.vcDestinationListView.Enabled = (ControllerManager.DocumentModel.Controller != null);
                }
            }
        }
        #endregion

        #region Events


        public void OnAssignButtonClick(object sender, EventArgs e) {
            ProcessReturnRoute(true);
        }

        public void OnDeleteButtonClick(object sender, EventArgs e) {
            ProcessReturnRoute(false);
        }

        private void ProcessReturnRoute(bool isAssign) {
            // Assigning needs both selections; deleting, below, needs only a source.
            if (isAssign) {
                if (ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute != null && ControllerManager.DocumentModel.RoutesCollection.SelectedDestinationRoute != null) {
                    ControllerManager.DoAction(new EventHandler(delegate(object o, EventArgs x) {
                        IController controller = ControllerManager.DocumentModel.Controller;
                        try {
                            IDeviceInfo deviceSource = ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute.Device;
                            // A listening node, a node with its command queue overridden, or one
                            // with either FLiRS security flag set gets the change immediately; any
                            // other node gets it through the command queue.
                            if (deviceSource.IsListening || deviceSource.IsCommandQueueOverrided || (deviceSource.Security & NodeFormActions.SecurityFlirs1000ms) != 0 || (deviceSource.Security & NodeFormActions.SecurityFlirs250ms) != 0) {
                                AssignReturnRoute(controller, deviceSource.Id, ControllerManager.DocumentModel.RoutesCollection.SelectedDestinationRoute.Device.Id);
                            }
                            else {
                                // The QueueAction is stored under the source node's id and a log
                                // line records it; the "Assign Return Route" text names the
                                // command in the queue and in the log.
                                QueueAction action = new QueueAction(new AssignReturnRouteDelegate(AssignReturnRoute), new object[] {controller, deviceSource.Id, ControllerManager.DocumentModel.RoutesCollection.SelectedDestinationRoute.Device.Id}, Pridevex.PCController.Properties.Resources.MsgAssignReturnRoute, false, 0, "Assign Return Route", 0);
                                ControllerManager.AddQueueCommand(this.ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute.Device.Id, action);
                                ControllerManager.LogManager.LogMessage(String.Format("{0} added to command queue for Node {1}.", "Assign Return Route", ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute.Device.Id));
                            }
                        }
                        catch (Exception ex) {
                            throw ex;
                        }
                    }), null, Pridevex.PCController.Properties.Resources.MsgAssignReturnRoute, false, 0, true);
                }
            } else {
                if (ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute != null) {
                    ControllerManager.DoAction(new EventHandler(delegate(object o, EventArgs x) {
                        IController controller = ControllerManager.DocumentModel.Controller;
                        try {
                            IDeviceInfo deviceSource = ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute.Device;
                            if (deviceSource.IsListening || deviceSource.IsCommandQueueOverrided || (deviceSource.Security & NodeFormActions.SecurityFlirs1000ms) != 0 || (deviceSource.Security & NodeFormActions.SecurityFlirs250ms) != 0) {
                                RemoveReturnRoute(controller, deviceSource.Id);
                            }
                            else {
                                // Removal is queued the same way, with only the controller and the
                                // source id as arguments.
                                QueueAction action = new QueueAction(new RemoveReturnRouteDelegate(RemoveReturnRoute), new object[] { controller, deviceSource.Id }, Pridevex.PCController.Properties.Resources.MsgAssignReturnRoute, false, 0, "Remove Return Route", 0);
                                ControllerManager.AddQueueCommand(this.ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute.Device.Id, action);
                                ControllerManager.LogManager.LogMessage(String.Format("{0} added to command queue for Node {1}.", "Remove Return Route", ControllerManager.DocumentModel.RoutesCollection.SelectedSourceRoute.Device.Id));
                            }
                        }
                        catch (Exception ex) {
                            throw ex;
                        }
                    }), null, Pridevex.PCController.Properties.Resources.MsgAssignReturnRoute, false, 0, true);
                }
            }
        }

        /// <summary>
        /// Reopens a closed connection before deleting the source node's return routes. Any failure
        /// is registered with the exception manager and not thrown, so neither a queued nor a
        /// direct removal raises to its caller.
        /// </summary>
        private void RemoveReturnRoute(IController controller, byte sourceId) {
            try {
                if (controller.ConnectionStatus == ConnectionStatuses.Closed) {
                    controller.Open(controller.SerialPort);
                }
                controller.DeleteReturnRoute(sourceId);
            } catch(Exception ex) {
                ControllerManager.ExceptionManager.RegisterException(ex);
            }
        }

        /// <summary>
        /// The old return routes are deleted before assigning, so the node ends up with the new
        /// destination route only; the ids are those selected when the command was given, also
        /// for a queued call that runs later.
        /// </summary>
        private void AssignReturnRoute(IController controller, byte sourceId, byte destinationId) {
            // Unlike RemoveReturnRoute, this opens no connection and catches nothing, so a failure
            // in either call reaches the caller; if the delete throws, no assignment is made.
            controller.DeleteReturnRoute(sourceId);
            controller.AssignReturnRoute(
                sourceId,
                destinationId);
        }
        #endregion

        #region Delegates

        /// <summary>
        /// BeginInvoke target that lets OnDocumentModelStateChanged call itself on the form's
        /// thread.
        /// </summary>
        private delegate void OnDocumentModelStateChangedDelegate();
        /// <summary>
        /// These two delegate types match AssignReturnRoute and RemoveReturnRoute so the methods
        /// can be wrapped in a QueueAction with an argument array.
        /// </summary>
        private delegate void AssignReturnRouteDelegate(IController controller, byte sourceId, byte destinationId);
        private delegate void RemoveReturnRouteDelegate(IController controller, byte sourceId);
        #endregion
    }
}
#endregion
