/*
 * Drives the controller, command class and associations views of a started and connected
 * controller manager, and checks each effect both in the view and in the simulated stick
 * (ZWaveStick.Current) or the document model. StartConnected makes the manager, Click activates a
 * button's form and pumps after clicking, and SetInGrid, Choose and OpenCommandClassView fill the
 * command class view the way a user would. Each test checks the stick only after a Click or
 * Ui.Pump, because the handlers' work and the stick's answers arrive through the message loop.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.Controls;
using Pridevex.PCController.Models;
using Pridevex.PCController.UI;
using Pridevex.ZWave.Application;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Stick;
using Xunit;

namespace PCController.Tests
{
    /// <summary>The controller view, the command class view and the associations view, from the start.</summary>
    public class ControllerViewTests
    {
        /// <summary>
        /// Passes networkXml through to Ui.Start unchanged, so null gets whatever network Ui.Start
        /// uses by default; the manager returned is already connected to the stick.
        /// </summary>
        private static ControllerManager StartConnected(string networkXml = null)
        {
            ControllerManager manager = Ui.Start(networkXml);
            Ui.Connect(manager);
            return manager;
        }

        private static void Click(Button button)
        {
            // The button's own form is activated before PerformClick, through DockContent.Activate
            // when the form is a docked view, because the views are docked windows rather than
            // plain forms.
            Form form = button.FindForm();
            if (form is WeifenLuo.WinFormsUI.Docking.DockContent view) view.Activate(); else form.Activate();
            button.PerformClick();
            // Pumps after the click so the handler and any stick traffic have run before the
            // caller asserts on their results.
            Ui.Pump(300);
        }

        [Fact]
        public void ControllerViewResetsAssignsRolesAndSavesAndLoadsCommandClasses()
        {
            ControllerManager manager = StartConnected();
            DocumentModel model = manager.DocumentModel;
            ZWaveStick stick = ZWaveStick.Current;
            ControllerViewControl view = manager.ControllerForm.controllerViewControl;

            // Checking the SIS radio button before Assign makes the stick record node 1 as SUC
            // with the SIS flag, and the model adds the NodeIdServerPresent bit to RealPrimary.
            view.vcSisRadioButton.Checked = true;
            Click(view.vcAssignButton);
            Assert.True(stick.SucNodeId == 1 && stick.SucIsSis);
            Assert.Equal(NetworkRoleBits.RealPrimary | NetworkRoleBits.NodeIdServerPresent, model.Controller.NetworkRole);
            // None takes the role away: the stick's SUC id drops to 0 and only RealPrimary remains
            // in the role.
            Click(view.vcNoneButton);
            Assert.Equal(0, stick.SucNodeId);
            Assert.Equal(NetworkRoleBits.RealPrimary, model.Controller.NetworkRole);
            // Choosing SUC through the actions, not the radio button, shows that Assign reads the
            // chosen role; this time the SIS flag must be clear.
            manager.Actions.ControllerFormActions.EnableSucSis(ControllerRoles.SUC);
            Click(view.vcAssignButton);
            Assert.True(stick.SucNodeId == 1 && !stick.SucIsSis);

            // Save keeps the buffer under the port; a fresh buffer gets node 2's classes back from it on load.
            Click(view.vcSaveButton);
            // Replacing the storage with 2000 zero bytes proves that Load fills the buffer from
            // the port rather than reusing the array that Save wrote.
            model.ExternalCommandClassesStorage = new byte[2000];
            Click(view.vcLoadButton);
            // The two leading bytes precede the eight bytes that CommandClassesStore.Get(2) must
            // return, which the assertion two lines down compares through record.Skip(2).
            byte[] record = { 2, 8, 0x25, 0x27, 0x70, 0x85, 0x72, 0x86, 0x7A, 0x5E };
            // Searches every start offset where the 10-byte record fits wholly inside the
            // 2000-byte buffer: 2000 - 10 = 1990 offsets, 0 to 1989.
            Assert.Contains(Enumerable.Range(0, 1990), i => model.ExternalCommandClassesStorage.Skip(i).Take(record.Length).SequenceEqual(record));
            Assert.Equal(record.Skip(2), model.Controller.CommandClassesStore.Get(2));

            // Reset must give the controller a home id other than the fixture's and copy the
            // stick's new id into the model and the status strip; afterwards only node 1 is left,
            // both in the model's devices and in the stick's node table.
            Click(view.vcResetButton);
            Assert.NotEqual(new byte[] { 0xE3, 0xA1, 0xF0, 0x04 }, model.Controller.HomeId);
            Assert.Equal(stick.HomeId, model.Controller.HomeId);
            Assert.Equal("Home Id: " + Pridevex.Framework.Tools.GetHex(stick.HomeId), manager.MainForm.StatusStripMain.Items["tsslHome"].Text);
            Assert.Equal(new byte[] { 1 }, model.Devices.Select(d => d.Id));
            Assert.Equal(new byte[] { 1 }, stick.Nodes.Keys);
        }

        [Fact]
        public void RoleBitsEnableAddAndRemove()
        {
            // Node 5, another controller, is the SUC: only the SUC adds and removes, until this controller takes the role
            // or the SUC is a SIS.
            string xml = System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ZWaveStick.xml"))
                .Replace("SucNodeId=\"0\"", "SucNodeId=\"5\"")
                .Replace("</Network>", "<Node Id=\"5\" Basic=\"01\" Generic=\"02\" Specific=\"01\" Listening=\"true\" CommandClasses=\"72 86\" Neighbours=\"1\"/></Network>");
            // With node 5 as SUC and not SIS, the controller's role is RealPrimary plus
            // SuccessorID, and all three add/remove buttons of the node view are disabled.
            ControllerManager manager = StartConnected(xml);
            NodeForm nodes = manager.NodeForm;
            // Reads the enabled state of the add, network-wide add and remove buttons as an array
            // in that order, so each assertion compares all three at once.
            System.Func<bool[]> buttons = () => new[] { nodes.vcAddNodeToolStripButton.Enabled, nodes.vcAddNodeNetworkWideToolStripButton.Enabled, nodes.vcRemoveNodeToolStripButton.Enabled };
            Assert.Equal(NetworkRoleBits.RealPrimary | NetworkRoleBits.SuccessorID, manager.DocumentModel.Controller.NetworkRole);
            Assert.Equal(new[] { false, false, false }, buttons());

            ZWaveStick.Current.SucIsSis = true; // node 5 has become the SIS; None makes the controller read its role again
            Click(manager.ControllerForm.controllerViewControl.vcNoneButton);
            // Once node 5 is SIS, rereading the role sets the SucPending bit, and that bit alone
            // enables adding and removing nodes again.
            Assert.True((manager.DocumentModel.Controller.NetworkRole & NetworkRoleBits.SucPending) != 0);
            Assert.Equal(new[] { true, true, true }, buttons());

            ZWaveStick.Current.SucIsSis = false;
            manager.Actions.ControllerFormActions.EnableSucSis(ControllerRoles.SUC);
            // After the controller assigns the SUC role to itself, the stick holds node 1 as SUC
            // and the three buttons stay enabled.
            Click(manager.ControllerForm.controllerViewControl.vcAssignButton);
            Assert.Equal(1, ZWaveStick.Current.SucNodeId);
            Assert.Equal(new[] { true, true, true }, buttons());
        }

        /// <summary>Sets a parameter in the grid as typing it does: through the property the grid shows under that label.</summary>
        private static void SetInGrid(PropertyGrid grid, string label, string hex)
        {
            // Climbs from the selected item to the root so that every category and nested property
            // is searched, not only the siblings of the selection.
            GridItem item = grid.SelectedGridItem;
            while (item.Parent != null) item = item.Parent;
            List<GridItem> items = new List<GridItem>();
            System.Action<GridItem> walk = null;
            // The lambda is declared as null first so that it can call itself; the walk is depth
            // first, so when several items share a label the first one in that order is set.
            walk = g => { items.Add(g); foreach (GridItem c in g.GridItems) walk(c); };
            walk(item);
            // Only items with a PropertyDescriptor can be set, which skips category headers of the
            // same name; the hex text goes to the property as typed, and First throws if no item
            // has that label.
            items.First(g => g.Label == label && g.PropertyDescriptor != null).PropertyDescriptor.SetValue(grid.SelectedObject, hex);
            grid.Refresh();
        }

        private static void Choose(ComboBox combo, string name)
        {
            // Matches an item either as a CommandClass or as a Command by Name, so the same helper
            // serves both combo boxes; First throws when the name is not listed.
            combo.SelectedItem = combo.Items.Cast<object>().First(o => (o as CommandClass)?.Name == name || (o as Command)?.Name == name);
            Ui.Pump(100);
        }

        private static CommandClassForm OpenCommandClassView(ControllerManager manager, byte currentNode)
        {
            // Calls the menu handler directly with null sender and arguments, so the handler must
            // not depend on them.
            manager.Actions.MainFormActions.OnCmdClassToolStripMenuItemClick(null, null);
            Ui.Pump(300);
            // Moves the currency manager to the given node's index in Devices, which makes it the
            // node that the view sends to; the node must be in Devices.
            manager.DocumentModel.DevicesCurrencyManager.Position = manager.DocumentModel.Devices.ToList().FindIndex(d => d.Id == currentNode);
            manager.CommandClassForm.Activate();
            return manager.CommandClassForm;
        }

        [Fact]
        public void CommandClassViewSendsTheChosenCommandToTheCurrentNode()
        {
            ControllerManager manager = StartConnected();
            CommandClassForm view = OpenCommandClassView(manager, 2);
            // The class combo lists exactly the command classes of the loaded ZWaveDefinition, in
            // the same order.
            Assert.Equal(manager.XmlDataManager.ZWaveDefinition.CommandClasses, view.vcCommandClassesComboBox.Items.Cast<CommandClass>());

            Choose(view.vcCommandClassesComboBox, "COMMAND_CLASS_BASIC");
            Assert.Equal(new[] { "BASIC_SET", "BASIC_GET", "BASIC_REPORT" }, view.vcCommandNameComboBox.Items.Cast<Command>().Select(c => c.Name));
            Choose(view.vcCommandNameComboBox, "BASIC_SET");
            // The grid takes hex text, so "63" reaches node 2 as the level 0x63 that is checked
            // after Send.
            SetInGrid(view.vcParametersGrid, "Value", "63");
            Click(view.vcSendButton);
            Assert.Equal(0x63, ZWaveStick.Current.Node(2).Level);

            Choose(view.vcCommandNameComboBox, "BASIC_GET");
            Click(view.vcSendButton);
            DataTable log = manager.LogForm.logViewControl.DataTable;
            // BASIC_GET is checked through the log rather than the stick: the wait succeeds once a
            // command handler frame arrives whose parameter string ends with the expected bytes of
            // node 2's report.
            Assert.True(Ui.Pump(3000, () => log.Rows.Cast<DataRow>().Any(r => (string)r["ApplicationString"] == "FUNC_ID_APPLICATION_COMMAND_HANDLER" && ((string)r["ParameterString"]).EndsWith("02 03 20 03 63"))));
        }

        [Fact]
        public void ParameterBytesAreBuiltFromTheGridInDefinitionOrder()
        {
            // CONFIGURATION_SET: number, then one byte packed from the size and default bit fields, then the value bytes.
            ControllerManager manager = StartConnected();
            CommandClassForm view = OpenCommandClassView(manager, 2);
            Choose(view.vcCommandClassesComboBox, "COMMAND_CLASS_CONFIGURATION");
            Choose(view.vcCommandNameComboBox, "CONFIGURATION_SET");
            // The fields are set in the order value, size, number, which differs from the
            // definition order, so the result shows that the bytes are built in definition order
            // whatever order the grid is filled in.
            SetInGrid(view.vcParametersGrid, "Configuration value", "00 05");
            SetInGrid(view.vcParametersGrid, "Size", "02");
            SetInGrid(view.vcParametersGrid, "Parameter number", "02");
            Click(view.vcSendButton);
            // The stick stores the value bytes under the parameter number 2 that was set in the
            // grid.
            Assert.Equal(new byte[] { 0x00, 0x05 }, ZWaveStick.Current.Node(2).Config[2]);

            // Setting Default and sending again changes what node 2 stores under parameter 2, so
            // the packed size/default byte is rebuilt from the grid on each send.
            SetInGrid(view.vcParametersGrid, "Default", "01");
            Click(view.vcSendButton);
            Assert.Equal(new byte[] { 0x01, 0x2C }, ZWaveStick.Current.Node(2).Config[2]);
        }

        [Fact]
        public void AssociationsViewShowsTheAssociativeDevicesAndTheGroupsOfTheSelectedOne()
        {
            ControllerManager manager = StartConnected();
            DocumentModel model = manager.DocumentModel;
            manager.Actions.MainFormActions.OnAssociationsToolStripMenuItemClick(null, null);
            Ui.Pump(300);
            AssociationsForm view = manager.AssociationsForm;
            view.Activate();
            // Only nodes 2 and 4 count as associative devices in the default network; the first
            // cell holds each node id as a byte.
            Assert.Equal(new object[] { (byte)2, (byte)4 }, view.vcAssociativeDevicesGridView.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

            // Moving the grid's current cell to the second row is enough to make node 4 the
            // model's current associative device.
            view.vcAssociativeDevicesGridView.CurrentCell = view.vcAssociativeDevicesGridView.Rows[1].Cells[0];
            Assert.Equal(4, model.CurrentAssociativeDevice.Id);
            // Groups created through the model and added to AssociativeGroups appear in the list
            // box once the loop is pumped, and selecting one updates CurrentAssociativeGroup.
            AssociativeGroup group1 = model.CreateAssociativeGroup(), group2 = model.CreateAssociativeGroup();
            model.AssociativeGroups.Add(group1);
            model.AssociativeGroups.Add(group2);
            Ui.Pump(100);
            Assert.Equal(new[] { group1, group2 }, view.vcAssociativeGroupsListBox.Items.Cast<AssociativeGroup>());
            view.vcAssociativeGroupsListBox.SelectedIndex = 1;
            Assert.Same(group2, model.CurrentAssociativeGroup);

            // Node 4 leaves the network: its groups go with it.
            manager.Actions.NodeFormActions.RemoveControllerNode(4);
            Ui.Pump(100);
            // After node 4 is removed, its groups leave the list box and the grid keeps a single
            // device row.
            Assert.Empty(view.vcAssociativeGroupsListBox.Items);
            Assert.Equal(1, view.vcAssociativeDevicesGridView.Rows.Count);
        }
    }
}
