/*
 * Connects the routing table view's load and closing events, two menu items, the link-quality
 * button and the node-type colour property grid to RoutingTableFormActions. Drop removes the same
 * six subscriptions. The document model is accepted but not used.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires RoutingTableForm to RoutingTableFormActions.
    /// </summary>
    public class RoutingTableFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            RoutingTableForm f = (RoutingTableForm)view;
            RoutingTableFormActions a = actions.RoutingTableFormActions;
            f.Load += a.OnFormLoad;
            f.FormClosing += a.OnFormClosing;
            f.ReloadTopologyToolStripMenuItem.Click += a.OnReloadTopologyClick;
            f.DoRediscoveryToolStripMenuItem.Click += a.OnDoRediscoveryClick;
            f.CheckLinkQualityButton.Click += a.OnCheckLinkQuality;
            // PropertyValueChanged fires after the user commits an edit in the grid, so colour
            // changes reach the actions once per edited value and not while typing.
            f.PropertyGridNodeTypeColors.PropertyValueChanged += a.OnNodeTypeColorsPropertyValueChanged;
        }

        /// <summary>
        /// Must receive the same actions instance that was given to Bind. Otherwise the handlers of
        /// the first instance stay attached to the form.
        /// </summary>
        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            RoutingTableForm f = (RoutingTableForm)view;
            RoutingTableFormActions a = actions.RoutingTableFormActions;
            f.Load -= a.OnFormLoad;
            f.FormClosing -= a.OnFormClosing;
            f.ReloadTopologyToolStripMenuItem.Click -= a.OnReloadTopologyClick;
            f.DoRediscoveryToolStripMenuItem.Click -= a.OnDoRediscoveryClick;
            f.CheckLinkQualityButton.Click -= a.OnCheckLinkQuality;
            f.PropertyGridNodeTypeColors.PropertyValueChanged -= a.OnNodeTypeColorsPropertyValueChanged;
        }
    }
}
