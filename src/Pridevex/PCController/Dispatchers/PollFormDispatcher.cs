/*
 * Wires the poll view's load and closing events and its start and stop buttons to the
 * PollFormActions handlers from the action collection. Drop removes the same four subscriptions.
 * Nothing is attached to the document model here.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires PollForm to PollFormActions.
    /// </summary>
    public class PollFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            // Throws InvalidCastException if the view is not a PollForm.
            PollForm f = (PollForm)view;
            PollFormActions a = actions.PollFormActions;
            f.Load += a.OnFormLoad;
            f.FormClosing += a.OnFormClosing;
            f.StartButton.Click += a.OnStartClick;
            f.StopButton.Click += a.OnStopClick;
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            PollForm f = (PollForm)view;
            PollFormActions a = actions.PollFormActions;
            f.Load -= a.OnFormLoad;
            f.FormClosing -= a.OnFormClosing;
            f.StartButton.Click -= a.OnStartClick;
            f.StopButton.Click -= a.OnStopClick;
        }
    }
}
