/*
 * Attaches the associations actions' load handler to the form in Bind and detaches the same
 * handler in Drop; the form and the actions come from the arguments, and the document model is not
 * used.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires AssociationsForm to AssociationsFormActions.
    /// </summary>
    public class AssociationsFormDispatcher : IViewDispatcher
    {
        /// <summary>
        /// The cast throws if the view is not an AssociationsForm.
        /// </summary>
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            AssociationsForm f = (AssociationsForm)view;
            AssociationsFormActions a = actions.AssociationsFormActions;
            f.Load += a.OnFormLoad;
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            AssociationsForm f = (AssociationsForm)view;
            AssociationsFormActions a = actions.AssociationsFormActions;
            f.Load -= a.OnFormLoad;
        }
    }
}
