/*
 * Hooks the ERTT form's load, its module transmit check box and its start button to
 * ErttFormActions, and Drop undoes the same three subscriptions; the document model is not used.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires ErttForm to ErttFormActions; the one start button starts and stops the test.
    /// </summary>
    public class ErttFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            ErttForm f = (ErttForm)view;
            ErttFormActions a = actions.ErttFormActions;
            f.Load += a.OnFormLoad;
            // CheckedChanged is raised on every check and every uncheck, so the handler runs on
            // both transitions.
            f.TxControlledByModuleCheckBox.CheckedChanged += a.TxControlledByModuleCheckBox_CheckedChanged;
            f.StartButton.Click += a.OnStartClick;
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            ErttForm f = (ErttForm)view;
            ErttFormActions a = actions.ErttFormActions;
            f.Load -= a.OnFormLoad;
            f.TxControlledByModuleCheckBox.CheckedChanged -= a.TxControlledByModuleCheckBox_CheckedChanged;
            f.StartButton.Click -= a.OnStartClick;
        }
    }
}
