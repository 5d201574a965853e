using System;
using System.Threading;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Controllers;

namespace Pridevex.PCController.Actions
{
    public class AssociationsFormActions : BaseAction
    {
        public AssociationsFormActions(ControllerManager controller)
            : base(controller)
        {
        }

        /// <summary>
        /// Binds the two lists of the view to the document model. The view takes the main form's
        /// binding context, so its selection moves the model's currency managers (current
        /// associative device and group).
        /// </summary>
        public void OnFormLoad(object sender, EventArgs e)
        {
            ControllerManager.AssociationsForm.BindingContext = ControllerManager.MainForm.BindingContext;
            ControllerManager.DocumentModel.AssociativeDevices.Ctx = SynchronizationContext.Current;
            ControllerManager.DocumentModel.AssociativeGroups.Ctx = SynchronizationContext.Current;
            ControllerManager.AssociationsForm.vcAssociativeDevicesGridView.DataSource = ControllerManager.DocumentModel.AssociativeDevices;
            ControllerManager.AssociationsForm.vcAssociativeGroupsListBox.DataSource = ControllerManager.DocumentModel.AssociativeGroups;
        }
    }
}
