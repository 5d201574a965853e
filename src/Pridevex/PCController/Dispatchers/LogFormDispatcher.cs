/*
 * Ties the log form's load and closing events to LogFormActions and also subscribes the actions to
 * the document model's state changes, which no other dispatcher here does; Drop undoes all three.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires LogForm to LogFormActions and the DocumentModel state.
    /// </summary>
    public class LogFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            LogForm f = (LogForm)view;
            LogFormActions a = actions.LogFormActions;
            f.Load += a.OnFormLoad;
            f.FormClosing += a.OnFormClosing;
            // The model holds this subscription until Drop removes it; without Drop the actions
            // keep receiving state changes after the form is gone.
            documentModel.DocumentModelStateChanged += a.OnDocumentModelStateChanged;
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            LogForm f = (LogForm)view;
            LogFormActions a = actions.LogFormActions;
            f.Load -= a.OnFormLoad;
            f.FormClosing -= a.OnFormClosing;
            documentModel.DocumentModelStateChanged -= a.OnDocumentModelStateChanged;
        }
    }
}
