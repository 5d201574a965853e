/*
 * Hooks the command class form's load event, both combo box selection changes and the send button
 * to the matching CommandClassFormActions handlers. Drop removes exactly the handlers Bind added,
 * so a view that is dropped and bound again gets each handler once.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires CommandClassForm to CommandClassFormActions.
    /// </summary>
    public class CommandClassFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            CommandClassForm f = (CommandClassForm)view;
            CommandClassFormActions a = actions.CommandClassFormActions;
            f.Load += a.OnFormLoad;
            f.vcCommandClassesComboBox.SelectedIndexChanged += a.OnCommandClassesSelectedIndexChanged;
            f.vcCommandNameComboBox.SelectedIndexChanged += a.OnCommandNameSelectedIndexChanged;
            f.vcSendButton.Click += a.OnCommandSendClick;
        }

        /// <summary>
        /// Removing a handler that was never added does nothing, so calling Drop before Bind leaves
        /// the events unchanged.
        /// </summary>
        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            CommandClassForm f = (CommandClassForm)view;
            CommandClassFormActions a = actions.CommandClassFormActions;
            f.Load -= a.OnFormLoad;
            f.vcCommandClassesComboBox.SelectedIndexChanged -= a.OnCommandClassesSelectedIndexChanged;
            f.vcCommandNameComboBox.SelectedIndexChanged -= a.OnCommandNameSelectedIndexChanged;
            f.vcSendButton.Click -= a.OnCommandSendClick;
        }
    }
}
