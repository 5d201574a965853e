/*
 * Checks the program's start and end: the default docked layout and that every view opens docked
 * in the main panel. It also checks that closing the main window only hides it while Exit disposes
 * it and closes the controller connection, and it checks the About box's title and product name.
 */
using System.Linq;
using System.Windows.Forms;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.UI;
using Pridevex.ZWave.Enums;
using Xunit;

namespace PCController.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheDefaultLayoutAndEveryViewMenuOpensItsView()
        {
            ControllerManager manager = Ui.Start();
            MainForm main = manager.MainForm;
            // At least three docked contents, with the node, controller and log views visible by
            // default.
            Assert.True(main.DockPanelMain.Contents.Count >= 3);
            Assert.True(manager.NodeForm.Visible && manager.ControllerForm.Visible && manager.LogForm.Visible);

            main.PollToolStripMenuItem.PerformClick();
            main.TopologyMapToolStripMenuItem.PerformClick();
            main.FirmwareUpdateToolStripMenuItem.PerformClick();
            manager.Actions.MainFormActions.OnErttClick(null, null);
            manager.Actions.MainFormActions.OnAssociationsToolStripMenuItemClick(null, null);
            manager.Actions.MainFormActions.OnCmdClassToolStripMenuItemClick(null, null);
            manager.Actions.MainFormActions.OnSetupRouteToolStripMenuItemClick(null, null);
            Ui.Pump(200);
            // Views are opened both through menu items and through action handlers. Each must be
            // shown in the main dock panel, and the failure message names the view or says null.
            WeifenLuo.WinFormsUI.Docking.DockContent[] views = { manager.PollForm, manager.RoutingTableForm, manager.FirmwareUpdateForm, manager.ErttForm, manager.AssociationsForm, manager.CommandClassForm, manager.SetupRouteForm };
            Assert.All(views, v => Assert.True(v != null && !v.IsHidden && v.DockPanel == main.DockPanelMain, v == null ? "null" : v.Name));
        }

        [Fact]
        public void ExitEndsTheProgramWhereClosingTheWindowOnlyHidesIt()
        {
            // Exit asks every open window to close, those of the programs that earlier tests started too.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            ControllerManager manager = Ui.Start();
            Ui.Connect(manager);
            MainForm main = manager.MainForm;
            main.Close();
            Ui.Pump(200);
            // Close leaves the window hidden but not disposed, and the connection below stays
            // open.
            Assert.False(main.Visible || main.IsDisposed);
            Assert.Equal(ConnectionStatuses.Opened, manager.DocumentModel.Controller.ConnectionStatus);

            // Exit closes the window for good: the program lets its controller go.
            main.Show();
            main.ExitToolStripMenuItem.PerformClick();
            Ui.Pump(200);
            Assert.True(main.IsDisposed);
            Assert.Equal(ConnectionStatuses.Closed, manager.DocumentModel.Controller.ConnectionStatus);
        }

        [Fact]
        public void AboutBoxNamesTheProduct()
        {
            ControllerManager manager = Ui.Start();
            string title = null;
            // The handler is given before the menu click so that it can read the About box's title
            // and then close it.
            Ui.When<AboutBox>(box => { title = box.Text; box.Close(); });
            manager.MainForm.AboutToolStripMenuItem.PerformClick();
            Assert.Equal("About Z-Wave PC Controller", title);
            Assert.Equal("Z-Wave PC Controller", AboutBox.AssemblyProduct);
        }
    }
}
