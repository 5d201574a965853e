/*
 * Connects the node view's load and closing events, clicks on grid cell content, its toolbar
 * buttons and two menu items to the handlers of the NodeFormActions object taken from the action
 * collection. It also subscribes the same object to the document model's state-change event. Drop
 * removes exactly the subscriptions Bind adds, so each Bind is meant to be followed by one Drop
 * with the same view, actions and model before the handlers are wired again.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires NodeForm to NodeFormActions and the DocumentModel state.
    /// </summary>
    public class NodeFormDispatcher : IViewDispatcher
    {
        /// <summary>
        /// The view must be a NodeForm, or the cast below throws InvalidCastException before
        /// anything is wired. Calling Bind twice without a Drop in between adds every handler
        /// twice, so each click would run its action twice.
        /// </summary>
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            NodeForm f = (NodeForm)view;
            NodeFormActions a = actions.NodeFormActions;
            f.Load += a.OnFormLoad;
            f.FormClosing += a.OnFormClosing;
            // This is the only subscription on an object other than the form. It keeps the actions
            // object referenced from the model, and model state changes reach the handler, until
            // Drop removes it.
            documentModel.DocumentModelStateChanged += a.OnDocumentModelStateChanged;
            // CellContentClick fires only for clicks on a cell's content, such as the text or a
            // button inside it, not for clicks anywhere in the row.
            f.nodeGridViewControl.nodesGridView.CellContentClick += a.CellContentClick;
            f.vcAddNodeToolStripButton.Click += a.OnAddNodeClick;
            f.vcAddNodeNetworkWideToolStripButton.Click += a.OnNetworkWideInclusionClick;
            f.vcRemoveNodeToolStripButton.Click += a.OnRemoveNodeClick;
            f.vcRemoveFailedNodeToolStripButton.Click += a.OnRemoveFailedNodeClick;
            f.vcIsFailedNodeToolStripButton.Click += a.OnIsFailedNodeClick;
            f.vcReplaceFailedNodeToolStripButton.Click += a.OnReplaceFailedNodeClick;
            f.vcSetOnToolStripButton.Click += a.OnSetOnClick;
            f.vcSetOffToolStripButton.Click += a.OnSetOffClick;
            f.vcSetAllOnToolStripButton.Click += a.OnSetAllOnClick;
            f.vcSetAllOffToolStripButton.Click += a.OnSetAllOffClick;
            f.vcBasicToggleToolStripButton.Click += a.OnBasicToggleToolStripButtonClick;
            f.vcNodeInfoToolStripButton.Click += a.OnNodeInfoClick;
            f.vcRequestNodeNeighborUpdateToolStripButton.Click += a.OnRequestNodeNeighborUpdateClick;
            f.vcSetWakeUpIntervalToolStripButton.Click += a.OnSetWakeUpIntervalClick;
            f.vcNopToolStripButton.Click += a.OnNopToolStripButtonClick;
            f.vcSetSucToolStripMenuItem.Click += a.OnSetSucToolStripMenuItemClick;
            f.vcSetSisToolStripMenuItem.Click += a.OnSetSisToolStripMenuItemClick;
        }

        /// <summary>
        /// Undoes Bind handler for handler. Removing a handler that was never added does nothing,
        /// so a Drop without a prior Bind fails only if the cast fails.
        /// </summary>
        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            NodeForm f = (NodeForm)view;
            NodeFormActions a = actions.NodeFormActions;
            f.Load -= a.OnFormLoad;
            f.FormClosing -= a.OnFormClosing;
            // This must be the same model instance that was given to Bind. Removing the handler
            // from another model leaves the first one still calling it.
            documentModel.DocumentModelStateChanged -= a.OnDocumentModelStateChanged;
            f.nodeGridViewControl.nodesGridView.CellContentClick -= a.CellContentClick;
            f.vcAddNodeToolStripButton.Click -= a.OnAddNodeClick;
            f.vcAddNodeNetworkWideToolStripButton.Click -= a.OnNetworkWideInclusionClick;
            f.vcRemoveNodeToolStripButton.Click -= a.OnRemoveNodeClick;
            f.vcRemoveFailedNodeToolStripButton.Click -= a.OnRemoveFailedNodeClick;
            f.vcIsFailedNodeToolStripButton.Click -= a.OnIsFailedNodeClick;
            f.vcReplaceFailedNodeToolStripButton.Click -= a.OnReplaceFailedNodeClick;
            f.vcSetOnToolStripButton.Click -= a.OnSetOnClick;
            f.vcSetOffToolStripButton.Click -= a.OnSetOffClick;
            f.vcSetAllOnToolStripButton.Click -= a.OnSetAllOnClick;
            f.vcSetAllOffToolStripButton.Click -= a.OnSetAllOffClick;
            f.vcBasicToggleToolStripButton.Click -= a.OnBasicToggleToolStripButtonClick;
            f.vcNodeInfoToolStripButton.Click -= a.OnNodeInfoClick;
            f.vcRequestNodeNeighborUpdateToolStripButton.Click -= a.OnRequestNodeNeighborUpdateClick;
            f.vcSetWakeUpIntervalToolStripButton.Click -= a.OnSetWakeUpIntervalClick;
            f.vcNopToolStripButton.Click -= a.OnNopToolStripButtonClick;
            f.vcSetSucToolStripMenuItem.Click -= a.OnSetSucToolStripMenuItemClick;
            f.vcSetSisToolStripMenuItem.Click -= a.OnSetSisToolStripMenuItemClick;
        }
    }
}
