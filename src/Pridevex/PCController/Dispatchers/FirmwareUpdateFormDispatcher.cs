/*
 * Hooks the firmware update form's load, its target list selection and its get, browse, update and
 * cancel buttons to FirmwareUpdateFormActions. Drop removes the same six handlers, so a view bound
 * once and dropped once carries none afterwards.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires FirmwareUpdateForm to FirmwareUpdateFormActions.
    /// </summary>
    public class FirmwareUpdateFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            FirmwareUpdateForm f = (FirmwareUpdateForm)view;
            FirmwareUpdateFormActions a = actions.FirmwareUpdateFormActions;
            f.Load += a.OnFormLoad;
            // SelectedIndexChanged is raised for selections set in code as well as by the user, so
            // this handler also runs when the selection is changed programmatically.
            f.FirmwareTargetsListBox.SelectedIndexChanged += a.OnFirmwareTargetsListBoxSelectedIndexChanged;
            f.GetButton.Click += a.OnGetButtonClick;
            f.BrowseButton.Click += a.OnBrowseButtonClick;
            f.UpdateButton.Click += a.OnUpdateButtonClick;
            f.FwuCancelButton.Click += a.OnCancelButtonClick;
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            FirmwareUpdateForm f = (FirmwareUpdateForm)view;
            FirmwareUpdateFormActions a = actions.FirmwareUpdateFormActions;
            f.Load -= a.OnFormLoad;
            f.FirmwareTargetsListBox.SelectedIndexChanged -= a.OnFirmwareTargetsListBoxSelectedIndexChanged;
            f.GetButton.Click -= a.OnGetButtonClick;
            f.BrowseButton.Click -= a.OnBrowseButtonClick;
            f.UpdateButton.Click -= a.OnUpdateButtonClick;
            f.FwuCancelButton.Click -= a.OnCancelButtonClick;
        }
    }
}
