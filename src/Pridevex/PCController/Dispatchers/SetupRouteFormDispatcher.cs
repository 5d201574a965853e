/*
 * Connects the route setup view's load and closing events and its assign and delete toolbar
 * buttons to SetupRouteFormActions. It also subscribes the same actions object to the document
 * model's state changes. Drop removes all five of these subscriptions.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires SetupRouteForm to SetupRouteFormActions and the DocumentModel state.
    /// </summary>
    public class SetupRouteFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            SetupRouteForm f = (SetupRouteForm)view;
            SetupRouteFormActions a = actions.SetupRouteFormActions;
            f.Load += a.OnFormLoad;
            f.FormClosing += a.OnFormClosing;
            // This is the one subscription outside the form. If Drop is skipped, the model keeps
            // calling this handler after the form is gone.
            documentModel.DocumentModelStateChanged += a.OnDocumentModelStateChanged;
            f.vcAssignToolStripButton.Click += a.OnAssignButtonClick;
            f.vcDeleteToolStripButton.Click += a.OnDeleteButtonClick;
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            SetupRouteForm f = (SetupRouteForm)view;
            SetupRouteFormActions a = actions.SetupRouteFormActions;
            f.Load -= a.OnFormLoad;
            f.FormClosing -= a.OnFormClosing;
            documentModel.DocumentModelStateChanged -= a.OnDocumentModelStateChanged;
            f.vcAssignToolStripButton.Click -= a.OnAssignButtonClick;
            f.vcDeleteToolStripButton.Click -= a.OnDeleteButtonClick;
        }
    }
}
