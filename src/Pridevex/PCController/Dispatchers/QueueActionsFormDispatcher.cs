/*
 * Fulfils the dispatcher interface for the queue actions view with empty Bind and Drop methods.
 * The view gets no handlers, and all arguments, even null ones, are ignored.
 */
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// QueueActionsFormActions has no handlers, so nothing is wired.
    /// </summary>
    public class QueueActionsFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
        }
    }
}
