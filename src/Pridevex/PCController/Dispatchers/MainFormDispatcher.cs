/*
 * Connects MainForm's load and disposal, its key handling, every menu item and the command queue
 * status label to MainFormActions, one handler per event. Drop removes each of them in the same
 * order. The document model parameter is never read in either method.
 */
using Pridevex.PCController.Actions;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Interfaces;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.Dispatchers
{
    /// <summary>
    /// Wires MainForm to MainFormActions. Bind runs before the DocumentModel exists, so only the
    /// main form actions are touched. OnFormClosing runs when the form really closes and is
    /// disposed (Exit, or the host ending), not when MainForm's own closing handler only hides it;
    /// Mono raises no FormClosed for the close that Application.Exit makes.
    /// </summary>
    public class MainFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            MainForm f = (MainForm)view;
            MainFormActions a = actions.MainFormActions;
            // Load is raised once, before the form is first shown, so OnFormLoad sees the form
            // fully built but not yet visible.
            f.Load += a.OnFormLoad;
            // The handler named for closing receives Disposed's plain EventArgs, so it has no
            // Cancel flag and cannot keep the form open.
            f.Disposed += a.OnFormClosing;
            // Exit goes through this menu handler; the form's own close box is not wired here.
            f.ExitToolStripMenuItem.Click += a.OnExitToolStripMenuItemClick;
            // Unless KeyPreview is set, the form's KeyUp is raised only while the form itself has
            // focus, not for keys typed into a focused child control.
            f.KeyUp += a.OnKeyUp;
            f.ERTTToolStripMenuItem.Click += a.OnErttClick;
            f.TopologyMapToolStripMenuItem.Click += a.OnTopologyMapToolStripMenuItemClick;
            f.PollToolStripMenuItem.Click += a.OnPollToolStripMenuItemClick;
            f.FirmwareUpdateToolStripMenuItem.Click += a.OnFirmwareUpdateToolStripMenuItemClick;
            f.LocalFirmwareUpdateToolStripMenuItem.Click += a.OnLocalFirmwareUpdateToolStripMenuItemClick;
            f.AboutToolStripMenuItem.Click += a.OnAboutToolStripMenuItemClick;
            f.IndexToolStripMenuItem.Click += a.OnIndexToolStripMenuItemClick;
            f.SearchToolStripMenuItem.Click += a.OnSearchToolStripMenuItemClick;
            f.ContentsToolStripMenuItem.Click += a.OnContentsToolStripMenuItemClick;
            f.AssociationsToolStripMenuItem.Click += a.OnAssociationsToolStripMenuItemClick;
            f.CmdClassToolStripMenuItem.Click += a.OnCmdClassToolStripMenuItemClick;
            f.ControllerToolStripMenuItem.Click += a.OnControllerToolStripMenuItemClick;
            f.NodeToolStripMenuItem.Click += a.OnNodeToolStripMenuItemClick;
            f.SetupRouteToolStripMenuItem.Click += a.OnSetupRouteToolStripMenuItemClick;
            f.LogToolStripMenuItem.Click += a.OnLogToolStripMenuItemClick;
            f.SettingsToolStripMenuItem.Click += a.OnSettingsToolStripMenuItemClick;
            f.SecurityTestSchemaToolStripMenuItem.Click += a.OnSecurityTestSchemaClick;
            f.CommandQueueStatusLabel.Click += a.OnCommandQueueStatusLabelClick;
        }

        /// <summary>
        /// Drop lists the same twenty-two subscriptions as Bind; a handler added in one and not
        /// removed in the other would keep MainFormActions reachable from the form.
        /// </summary>
        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            MainForm f = (MainForm)view;
            MainFormActions a = actions.MainFormActions;
            f.Load -= a.OnFormLoad;
            // Detaching Disposed matters only if Drop runs before the form is disposed, since
            // after disposal the event has already fired.
            f.Disposed -= a.OnFormClosing;
            f.ExitToolStripMenuItem.Click -= a.OnExitToolStripMenuItemClick;
            f.KeyUp -= a.OnKeyUp;
            f.ERTTToolStripMenuItem.Click -= a.OnErttClick;
            f.TopologyMapToolStripMenuItem.Click -= a.OnTopologyMapToolStripMenuItemClick;
            f.PollToolStripMenuItem.Click -= a.OnPollToolStripMenuItemClick;
            f.FirmwareUpdateToolStripMenuItem.Click -= a.OnFirmwareUpdateToolStripMenuItemClick;
            f.LocalFirmwareUpdateToolStripMenuItem.Click -= a.OnLocalFirmwareUpdateToolStripMenuItemClick;
            f.AboutToolStripMenuItem.Click -= a.OnAboutToolStripMenuItemClick;
            f.IndexToolStripMenuItem.Click -= a.OnIndexToolStripMenuItemClick;
            f.SearchToolStripMenuItem.Click -= a.OnSearchToolStripMenuItemClick;
            f.ContentsToolStripMenuItem.Click -= a.OnContentsToolStripMenuItemClick;
            f.AssociationsToolStripMenuItem.Click -= a.OnAssociationsToolStripMenuItemClick;
            f.CmdClassToolStripMenuItem.Click -= a.OnCmdClassToolStripMenuItemClick;
            f.ControllerToolStripMenuItem.Click -= a.OnControllerToolStripMenuItemClick;
            f.NodeToolStripMenuItem.Click -= a.OnNodeToolStripMenuItemClick;
            f.SetupRouteToolStripMenuItem.Click -= a.OnSetupRouteToolStripMenuItemClick;
            f.LogToolStripMenuItem.Click -= a.OnLogToolStripMenuItemClick;
            f.SettingsToolStripMenuItem.Click -= a.OnSettingsToolStripMenuItemClick;
            f.SecurityTestSchemaToolStripMenuItem.Click -= a.OnSecurityTestSchemaClick;
            f.CommandQueueStatusLabel.Click -= a.OnCommandQueueStatusLabelClick;
        }
    }
}
