/*
 * Supplies the action object for the queue actions form; it only hands the controller manager to
 * BaseAction and adds no handlers of its own.
 */
#region Using Directives

using System.Windows.Forms;

using Pridevex.PCController.Classes;
using Pridevex.PCController.Controllers;

#endregion

namespace Pridevex.PCController.Actions {
    public class QueueActionsFormActions : BaseAction {

        #region Constructors

        public QueueActionsFormActions(ControllerManager controller)
            : base(controller) {
        } 

        #endregion

    }

}
