using System;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.Properties;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;

namespace Pridevex.PCController.Actions
{
    /// <summary>
    /// Controller view actions: reset, the controller's own SUC/SIS network role, and save or load of
    /// the discovered command classes. The command classes of the controller's stores live in the
    /// document model's external storage buffer, which is kept per port in the CommandClassesStore
    /// setting.
    /// </summary>
    public class ControllerFormActions : BaseAction
    {
        private const byte FuncIdSetSucNodeId = 0x54;

        public ControllerFormActions(ControllerManager controller)
            : base(controller)
        {
        }

        /// <summary>Writes the controller's stores to the buffer and keeps the buffer under the controller's port.</summary>
        public void OnSaveCClassesToDeviceMemory(object sender, EventArgs e)
        {
            IController controller = ControllerManager.DocumentModel.Controller;
            if (controller == null)
                return;
            controller.CommandClassesStore.Save();
            controller.RoleTypesStore.Save();
            Settings.Default.CommandClassesStore = StoragePerPort.StoreData(Settings.Default.CommandClassesStore, controller.SerialPort, ControllerManager.DocumentModel.ExternalCommandClassesStorage);
            Settings.Default.Save();
        }

        /// <summary>Takes the buffer kept under the controller's port, if any, and reads the controller's stores from it.</summary>
        public void OnLoadCClassesFromDeviceMemory(object sender, EventArgs e)
        {
            IController controller = ControllerManager.DocumentModel.Controller;
            if (controller == null)
                return;
            if (StoragePerPort.GetData(Settings.Default.CommandClassesStore, controller.SerialPort, ref ControllerManager.DocumentModel.ExternalCommandClassesStorage))
            {
                controller.CommandClassesStore.Load();
                controller.RoleTypesStore.Load();
            }
        }

        /// <summary>Resets the controller to its factory state, then sets the model up again from it.</summary>
        public void OnResetControllerClick(object sender, EventArgs e)
        {
            IController controller = ControllerManager.DocumentModel.Controller;
            if (controller == null)
                return;
            ControllerManager.DoAction(new Action(controller.SetDefault), new object[0], Resources.MsgResetController, false, 0, true);
            ControllerManager.DocumentModel.SetUpController(controller);
            ControllerManager.Actions.CommonActions.SetUpController();
        }

        /// <summary>Chooses the role that the assign click gives the controller.</summary>
        public void EnableSucSis(ControllerRoles role)
        {
            ControllerManager.ControllerForm.controllerViewControl.vcSucRadioButton.Checked = role == ControllerRoles.SUC;
            ControllerManager.ControllerForm.controllerViewControl.vcSisRadioButton.Checked = role == ControllerRoles.SIS;
        }

        /// <summary>Makes the controller itself the SUC or the SIS, as the radio buttons choose.</summary>
        public void OnAssignNetworkRoleOptionClick(object sender, EventArgs e)
        {
            if (ControllerManager.ControllerForm.controllerViewControl.vcSisRadioButton.Checked)
                SetNetworkRole(1);
            else if (ControllerManager.ControllerForm.controllerViewControl.vcSucRadioButton.Checked)
                SetNetworkRole(0);
        }

        /// <summary>Takes the SUC/SIS role away from the controller.</summary>
        public void OnNoneNetworkRoleOptionClick(object sender, EventArgs e)
        {
            SetNetworkRole(2);
        }

        /// <summary>role 0 SUC, 1 SIS, 2 none (NodesViewActions.SetSucNodeId on the controller's own node).</summary>
        private void SetNetworkRole(byte role)
        {
            IController controller = ControllerManager.DocumentModel.Controller;
            if (controller == null)
                return;
            IDeviceInfo self = controller.IncludedNodes.Find(device => device.Id == controller.Id);
            ControllerManager.DoAction(new Pridevex.Framework.ProcedureCaller<IController, IDeviceInfo, byte>(ControllerManager.Actions.NodeFormActions.NodesHAL.SetSucNodeId),
                new object[] { controller, self, role }, Resources.MsgAssignNetworkOption, false, FuncIdSetSucNodeId, true);
            ControllerManager.Actions.CommonActions.SetUpController();
        }

        /// <summary>The controller's own data (role, home id, nodes) changed: log it and refresh the views.</summary>
        public void ControllerUpdated()
        {
            ControllerManager.LogManager.LogMessage(Resources.MsgControllerUpdate);
            ControllerManager.DocumentModel.SetDocumentModelStateChanged();
        }
    }
}
