using System.Collections.Generic;
using System.Windows.Forms;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.Models;
using Pridevex.ZWave;
using Pridevex.ZWave.Devices;

namespace Pridevex.PCController.Actions
{
    /// <summary>
    /// Actions shared by several views: opening a controller, setting the views up for the current
    /// controller, the selected nodes of the node view and the firmware file dialog.
    /// </summary>
    public class CommonActions : BaseAction
    {
        /// <summary>
        /// The controllers opened by DetectDevice since the last FinalizeEntryPointHAL.
        /// </summary>
        private List<IController> mDetectedControllers = new List<IController>();

        public CommonActions(ControllerManager controller)
            : base(controller)
        {
        }

        /// <summary>
        /// Opens the controller on a port name, a device id (USB interface path) or a socket:/// URI
        /// (remote serial API). Returns null when no controller answers there.
        /// </summary>
        public IController DetectDevice(string deviceId, bool isRemoteSerialApi)
        {
            IController controller = ZWaveManager.DetectController(deviceId);
            if (controller != null)
                mDetectedControllers.Add(controller);
            return controller;
        }

        /// <summary>
        /// Closes every controller that DetectDevice opened, so their ports are free again.
        /// </summary>
        public void FinalizeEntryPointHAL()
        {
            foreach (IController controller in mDetectedControllers)
            {
                controller.Close();
                controller.Dispose();
            }
            mDetectedControllers.Clear();
        }

        /// <summary>
        /// Sets the program up for DocumentModel.Controller: the HAL view actions report to the
        /// current managers, the node lists are refilled from the controller's nodes, the ERTT view
        /// learns what the controller supports, and the views are told of the new state.
        /// </summary>
        public void SetUpController()
        {
            DocumentModel model = ControllerManager.DocumentModel;
            ControllerManager.CustomLoader.NodesViewActions.Initialize(ControllerManager.LogManager, ControllerManager.ExceptionManager, ControllerManager.XmlDataManager);
            ControllerManager.CustomLoader.ControllerViewActions.Initialize(ControllerManager.LogManager, ControllerManager.ExceptionManager, ControllerManager.XmlDataManager);
            ControllerManager.CustomLoader.PollViewActions.Initialize(ControllerManager.LogManager, ControllerManager.ExceptionManager, ControllerManager.XmlDataManager);

            model.Devices.Clear();
            model.PollDevices.Clear();
            model.AssociativeDevices.Clear();
            model.AssociativeGroups.Clear();
            model.RoutesCollection.ClearRoutes();
            if (model.Controller != null)
            {
                foreach (IDeviceInfo device in model.Controller.GetNodes())
                    ControllerManager.Actions.NodeFormActions.AddControllerNode(device);
            }

            ControllerManager.Actions.ErttFormActions.OnControllerChanged();
            model.SetDocumentModelStateChanged();
        }

        /// <summary>
        /// The devices of the selected rows of the node view, in row order. With excludeController
        /// the controller's own node is left out (tests run against the other nodes).
        /// </summary>
        public List<IDeviceInfo> GetSelectedDevices(bool excludeController)
        {
            List<IDeviceInfo> devices = new List<IDeviceInfo>();
            foreach (DataGridViewRow row in ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.Rows)
            {
                IDeviceInfo device = row.DataBoundItem as IDeviceInfo;
                if (row.Selected && device != null && !(excludeController && ControllerManager.DocumentModel.Controller != null && device.Id == ControllerManager.DocumentModel.Controller.Id))
                    devices.Add(device);
            }
            return devices;
        }

        /// <summary>
        /// Asks for an Intel hex file; null when the dialog is cancelled.
        /// </summary>
        public string BrowseFile()
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Intel hex files (*.hex)|*.hex|All files (*.*)|*.*";
                return openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileName : null;
            }
        }
    }
}
