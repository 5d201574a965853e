/*
 * Connects the five buttons inside the controller form's embedded controller view to
 * ControllerFormActions: reset, the assign and none network-role options, and device-memory save
 * and load. Drop detaches the same five. No form-level event such as Load is wired here, and the
 * document model argument is unused.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires the buttons of ControllerForm's controller view to ControllerFormActions.
    /// </summary>
    public class ControllerFormDispatcher : IViewDispatcher
    {
        /// <summary>
        /// Bind reaches through f.controllerViewControl, so that child control must already exist
        /// when the view is bound.
        /// </summary>
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            ControllerForm f = (ControllerForm)view;
            ControllerFormActions a = actions.ControllerFormActions;
            f.controllerViewControl.vcResetButton.Click += a.OnResetControllerClick;
            f.controllerViewControl.vcAssignButton.Click += a.OnAssignNetworkRoleOptionClick;
            f.controllerViewControl.vcNoneButton.Click += a.OnNoneNetworkRoleOptionClick;
            f.controllerViewControl.vcSaveButton.Click += a.OnSaveCClassesToDeviceMemory;
            f.controllerViewControl.vcLoadButton.Click += a.OnLoadCClassesFromDeviceMemory;
        }

        /// <summary>
        /// Each line mirrors one in Bind; keep the two lists in step when a button is added.
        /// </summary>
        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            ControllerForm f = (ControllerForm)view;
            ControllerFormActions a = actions.ControllerFormActions;
            f.controllerViewControl.vcResetButton.Click -= a.OnResetControllerClick;
            f.controllerViewControl.vcAssignButton.Click -= a.OnAssignNetworkRoleOptionClick;
            f.controllerViewControl.vcNoneButton.Click -= a.OnNoneNetworkRoleOptionClick;
            f.controllerViewControl.vcSaveButton.Click -= a.OnSaveCClassesToDeviceMemory;
            f.controllerViewControl.vcLoadButton.Click -= a.OnLoadCClassesFromDeviceMemory;
        }
    }
}
