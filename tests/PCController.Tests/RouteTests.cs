/*
 * Checks route setup, the topology map and the routes collection, both in a running controller on
 * the Network XML and on their own. Route setup picks a source and a destination in two list
 * views, then reads the simulated node's return routes. Map tests read the cells through
 * reflection on the canvas's non-public Elements list and find a cell by the ids of its row and
 * column nodes. As the tests expect, a cell is blue where the row node hears the column node and
 * red where it does not. It is white against itself and across a node with no neighbour data.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.Controls.Drawing;
using Pridevex.PCController.Models;
using Pridevex.PCController.Properties;
using Pridevex.PCController.UI;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Stick;
using Xunit;

namespace PCController.Tests
{
    public class RouteTests
    {
        /// <summary>Controller 1, binary switch 2, binary sensor 3, multilevel sensor 4 (out of reach), repeater 5 (heard by 2 only).</summary>
        const string Network = @"<ZWaveStick>
  <Port Name='COM3' DeviceId='\\?\usb#zw0' Caption='Z-Wave USB Stick (COM3)'/>
  <Controller NodeId='1' HomeId='C0FFEE01' Library='LIB_CONTROLLER_BRIDGE' Role='Primary' SucNodeId='0' Generic='02' Specific='01' CommandClasses='20 72 86' Neighbours='2 3'/>
  <Network>
    <Node Id='2' Generic='10' Specific='01' Listening='true' CommandClasses='25 72 86' Neighbours='1 3 5'/>
    <Node Id='3' Generic='20' Specific='01' Listening='true' CommandClasses='30 72 86' Neighbours='1 2'/>
    <Node Id='4' Generic='21' Specific='01' Listening='true' CommandClasses='31 72 86' Neighbours=''/>
    <Node Id='5' Generic='0F' Specific='01' Listening='true' CommandClasses='72 86' Neighbours='2'/>
  </Network>
</ZWaveStick>";

        static ControllerManager StartConnected()
        {
            ControllerManager manager = Ui.Start(Network);
            Ui.Connect(manager);
            return manager;
        }

        static void Select(ListView list, byte id)
        {
            // Items are matched by the device held in each item's RouteItem tag, not by their
            // text.
            list.Items.Cast<ListViewItem>().First(i => ((RouteItem)i.Tag).Device.Id == id).Selected = true;
            Ui.Pump(100);
        }

        [Fact]
        public void SetupRouteAssignsAndDeletesTheSourcesReturnRoutes()
        {
            ControllerManager manager = StartConnected();
            SetupRouteForm form = manager.SetupRouteForm;
            form.Activate();
            Ui.Pump(200);
            // Each route list control holds its ListView as its first child control.
            ListView sources = (ListView)form.vcSourceListView.Controls[0], destinations = (ListView)form.vcDestinationListView.Controls[0];
            // Sources are 3 and 4 and destinations 1, 2 and 5, shown as three-digit ids. Assign
            // starts disabled because nothing is chosen.
            Assert.Equal(new[] { "003", "004" }, sources.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(new[] { "001", "002", "005" }, destinations.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.False(form.vcAssignToolStripButton.Enabled);

            Select(sources, 3);
            // A source alone enables neither button; both come on once a destination is also
            // chosen.
            Assert.False(form.vcAssignToolStripButton.Enabled || form.vcDeleteToolStripButton.Enabled);
            Select(destinations, 2);
            Assert.True(form.vcAssignToolStripButton.Enabled && form.vcDeleteToolStripButton.Enabled);
            form.vcAssignToolStripButton.PerformClick();
            Assert.Equal(new byte[] { 2 }, ZWaveStick.Current.Node(3).ReturnRoutes);
            Select(destinations, 5);
            form.vcAssignToolStripButton.PerformClick();
            // Assigning 5 after 2 leaves only 5, so a new assignment replaces the node's return
            // routes. Delete then empties them.
            Assert.Equal(new byte[] { 5 }, ZWaveStick.Current.Node(3).ReturnRoutes);
            form.vcDeleteToolStripButton.PerformClick();
            Assert.Empty(ZWaveStick.Current.Node(3).ReturnRoutes);

            // A sleeping source's route waits in its queue and, when it wakes, goes to the nodes chosen before.
            manager = Ui.Start(Network.Replace("Id='4' Generic='21' Specific='01' Listening='true' CommandClasses='31 72 86' Neighbours=''", "Id='4' Generic='21' Specific='01' Listening='false' CommandClasses='31 72 86' Neighbours='1'"));
            Ui.Connect(manager);
            form = manager.SetupRouteForm;
            form.Activate();
            Ui.Pump(200);
            sources = (ListView)form.vcSourceListView.Controls[0];
            destinations = (ListView)form.vcDestinationListView.Controls[0];
            Select(sources, 4);
            Select(destinations, 2);
            form.vcAssignToolStripButton.PerformClick();
            // The selection moves to 3 and 5 before node 4 wakes. The asserts show the queued
            // route still goes to 2, and node 3 gets nothing because Assign is not pressed again.
            Select(sources, 3);
            Select(destinations, 5);
            ZWaveStick.Current.Wake(4);
            Assert.True(Ui.Pump(3000, () => ZWaveStick.Current.Node(4).ReturnRoutes.Contains(2)));
            Assert.Empty(ZWaveStick.Current.Node(3).ReturnRoutes);
        }

        /// <summary>The cells of the map, as the canvas holds them.</summary>
        static TopologyMapElement[] Cells(TopologyMapControl map)
        {
            // Elements is not public, so it is read by reflection from the canvas, the map's first
            // child control.
            object canvas = map.Controls[0];
            return ((System.Collections.Generic.List<TopologyMapElement>)canvas.GetType().GetProperty("Elements", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(canvas)).ToArray();
        }

        static TopologyMapElement Cell(TopologyMapControl map, byte row, byte column)
        {
            // Single throws unless exactly one cell has that row and column node, so a missing or
            // doubled cell fails the lookup.
            return Cells(map).Single(c => c.VerticalNode.Tag.Device.Id == row && c.HorizontalNode.Tag.Device.Id == column);
        }

        [Fact]
        public void TopologyMapReloadsRediscoversChecksLinksAndRecoloursNodeTypes()
        {
            ControllerManager manager = StartConnected();
            manager.MainForm.TopologyMapToolStripMenuItem.PerformClick();
            Ui.Pump(200);
            RoutingTableForm form = manager.RoutingTableForm;
            form.ReloadTopologyToolStripMenuItem.PerformClick();
            // Five nodes give 5 × 5 = 25 cells once the reload has run.
            Assert.True(Ui.Pump(2000, () => Cells(form.TopologyMap).Length == 25));
            // Traced from the XML: 2 hears 5 and 3 hears 1, so those cells are blue. 1 does not
            // hear 5 and 4 hears nobody, so (1, 5) and (4, 2) are red. Node 2 against itself is
            // white.
            Assert.Equal(Color.Blue, Cell(form.TopologyMap, 2, 5).BackColor);
            Assert.Equal(Color.Blue, Cell(form.TopologyMap, 3, 1).BackColor);
            Assert.Equal(Color.Red, Cell(form.TopologyMap, 1, 5).BackColor);
            Assert.Equal(Color.Red, Cell(form.TopologyMap, 4, 2).BackColor);
            Assert.Equal(Color.White, Cell(form.TopologyMap, 2, 2).BackColor);
            // Cell (2, 3) has switch 2 as its row node and sensor 3 as its column node, so each
            // end takes its generic type's colour from the settings.
            Assert.Equal(Settings.Default.GenericTypeSwitchBinary_NodeColor, Cell(form.TopologyMap, 2, 3).VerticalNode.BackColor);
            Assert.Equal(Settings.Default.GenericTypeSensorBinary_NodeColor, Cell(form.TopologyMap, 2, 3).HorizontalNode.BackColor);

            // Node 4 is moved beside node 2; rediscovery of the current node (4) shows the new link.
            // (Do Rediscovery and the Check Link Quality box are hidden in the form: their handlers are run as wired.)
            ZWaveStick.Current.Node(4).Neighbours.Add(2);
            DataGridView grid = manager.NodeForm.nodeGridViewControl.nodesGridView;
            // The grid's current cell picks node 4. Both directions of the new 4–2 link must then
            // turn blue.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => ((IDeviceInfo)r.DataBoundItem).Id == 4).Cells[0];
            manager.Actions.RoutingTableFormActions.OnDoRediscoveryClick(null, null);
            Assert.True(Ui.Pump(2000, () => Cell(form.TopologyMap, 4, 2).BackColor == Color.Blue && Cell(form.TopologyMap, 2, 4).BackColor == Color.Blue));

            // Check Link Quality acts only on a selected cell: it reopens the closed connection.
            manager.DocumentModel.Controller.Close();
            // With no cell selected, the call leaves the closed connection as it is.
            manager.Actions.RoutingTableFormActions.OnCheckLinkQuality(form.CheckLinkQualityButton, null);
            Assert.Equal(Pridevex.ZWave.Enums.ConnectionStatuses.Closed, manager.DocumentModel.Controller.ConnectionStatus);
            Control canvas = form.TopologyMap.Controls[0];
            canvas.Refresh();
            Rectangle bounds = Cell(form.TopologyMap, 3, 2).Bounds;
            // The click lands 20 pixels inside the cell's bounds and is passed straight to the
            // canvas's non-public OnMouseClick.
            canvas.GetType().GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(canvas, new object[] { new MouseEventArgs(MouseButtons.Left, 1, bounds.X + 20, bounds.Y + 20, 0) });
            Assert.Same(Cell(form.TopologyMap, 3, 2), form.TopologyMap.SelectedElement);
            manager.Actions.RoutingTableFormActions.OnCheckLinkQuality(form.CheckLinkQualityButton, null);
            Assert.Equal(Pridevex.ZWave.Enums.ConnectionStatuses.Opened, manager.DocumentModel.Controller.ConnectionStatus);

            // A colour typed into the grid repaints the map and is saved.
            GridItem item = form.PropertyGridNodeTypeColors.SelectedGridItem;
            while (item.Parent != null) item = item.Parent;
            // Starting from the root, the search looks one level below each category for the
            // Switch Binary entry.
            item = item.GridItems.Cast<GridItem>().SelectMany(g => g.GridItems.Cast<GridItem>()).First(g => g.Label == "Switch Binary");
            object[] args = { Color.Orange, null };
            // SetValue is called by reflection as if the colour were typed into the grid, and its
            // bool result must be true.
            Assert.True((bool)item.GetType().GetMethod("SetValue").Invoke(item, args));
            Assert.True(Ui.Pump(2000, () => Cell(form.TopologyMap, 2, 3).VerticalNode.BackColor == Color.Orange));
            // Reload rereads the stored settings, so seeing Orange here means it was saved. Reset
            // then brings back the defaults for the tests that follow.
            Settings.Default.Reload();
            Assert.Equal(Color.Orange, Settings.Default.GenericTypeSwitchBinary_NodeColor);
            Settings.Default.Reset();

            // A reload that fails half-way (the stick is gone) still ends its update: the map shows the emptied list.
            manager.DocumentModel.Controller.Close();
            // The new simulated stick answers on COM9 with another device id, so the reload cannot
            // reach the stick it was using.
            ZWaveStick.Current = ZWaveStick.Parse(Network.Replace("Name='COM3'", "Name='COM9'").Replace("usb#zw0", "usb#zw9"));
            form.ReloadTopologyToolStripMenuItem.PerformClick();
            Assert.True(Ui.Pump(2000, () => Cells(form.TopologyMap).Length == 0));
        }

        static DeviceInfo Device(byte id, byte generic)
        {
            // Only the generic byte varies between the devices built here. The other bytes, the
            // empty second array and RoleTypes.None are the same for each.
            return new DeviceInfo(id, new byte[] { 0x80, 0, 0, 0x04, generic, 0x01 }, new byte[0], Pridevex.ZWave.Enums.RoleTypes.None);
        }

        [Fact]
        public void NeighbourBitmaskGivesTheCells()
        {
            Pridevex.ZWave.XmlDataManager xml = new Pridevex.ZWave.XmlDataManager();
            TopologyMapItemCollection items = new TopologyMapItemCollection();
            TopologyMapControl map = new TopologyMapControl { DataSource = items };
            // Bit k of byte n is node n * 8 + k + 1: 1 hears 11 and 17, 11 hears 1 and 16, 16 is unknown, 17 hears none.
            items.Add(new TopologyMapItem(Device(1, 0x02), new byte[] { 0x00, 0x04, 0x01 }, xml));
            items.Add(new TopologyMapItem(Device(11, 0x10), new byte[] { 0x01, 0x80 }, xml));
            items.Add(new TopologyMapItem(Device(16, 0x10), null, xml));
            items.Add(new TopologyMapItem(Device(17, 0x20), new byte[0], xml));
            // Four items give 4 × 4 = 16 cells.
            Assert.Equal(16, Cells(map).Length);
            byte[] ids = { 1, 11, 16, 17 };
            // Each string holds the first letter of each cell's colour name across columns 1, 11,
            // 16, 17. Row 16, with null data, is all white, while 17, with an empty array, is red
            // except against itself.
            string[] rows = ids.Select(r => string.Concat(ids.Select(c => Cell(map, r, c).BackColor.Name[0]))).ToArray();
            Assert.Equal(new[] { "WBRB", "BWBR", "WWWW", "RRRW" }, rows);

            // Items added to the map's own collection, with no DataSource assigned, fill it too.
            TopologyMapControl own = new TopologyMapControl();
            // The map's DataSource is usable without ever being assigned, as this Add relies on.
            own.DataSource.Add(new TopologyMapItem(Device(1, 0x02), null, xml));
            Assert.Single(Cells(own));
        }

        [Fact]
        public void NodeColourFollowsTheGenericType()
        {
            // Reset first, so the expected colours are the defaults whatever earlier tests
            // changed.
            Settings.Default.Reset();
            Pridevex.ZWave.XmlDataManager xml = new Pridevex.ZWave.XmlDataManager();
            Assert.Equal(Settings.Default.GenericTypeStaticController_NodeColor, new TopologyMapItem(Device(1, 0x02), null, xml).GetColorByDeviceType());
            Assert.Equal(Settings.Default.GenericTypeSwitchBinary_NodeColor, new TopologyMapItem(Device(2, 0x10), null, xml).GetColorByDeviceType());
            Assert.Equal(Settings.Default.GenericTypeSensorBinary_NodeColor, new TopologyMapItem(Device(3, 0x20), null, xml).GetColorByDeviceType());
            Assert.Equal(Settings.Default.GenericTypeSensorMultilevel_NodeColor, new TopologyMapItem(Device(4, 0x21), null, xml).GetColorByDeviceType());
            // A generic value with no colour of its own falls back to Unknown_NodeColor.
            Assert.Equal(Settings.Default.Unknown_NodeColor, new TopologyMapItem(Device(5, 0x77), null, xml).GetColorByDeviceType());
            // The item built next picks up Teal, so setting a colour on a fresh NodeTypeColors
            // affects items created afterwards. The final Reset restores the default.
            new NodeTypeColors().SensorBinaryNodeColor = Color.Teal;
            Assert.Equal(Color.Teal, new TopologyMapItem(Device(3, 0x20), null, xml).GetColorByDeviceType());
            Settings.Default.Reset();
        }

        [Fact]
        public void RoutesCollectionKeepsEachDeviceOnceOnEachSide()
        {
            RoutesCollection routes = new RoutesCollection();
            int changes = 0;
            routes.RouteCollectionChanged += (s, e) => changes++;
            routes.AddSourceRoute(Device(3, 0x20));
            routes.AddSourceRoute(Device(4, 0x21));
            routes.AddSourceRoute(Device(3, 0x20));
            routes.AddDestinationRoute(Device(2, 0x10));
            routes.AddDestinationRoute(Device(2, 0x10));
            Assert.Equal(new byte[] { 4, 3 }, routes.SourceRoutes.Select(r => r.Device.Id));
            Assert.Equal(new byte[] { 2 }, routes.DestinationRoutes.Select(r => r.Device.Id));
            // Five adds giving 7 changes means each repeated add counts twice: 3 (1), 4 (2), 3
            // again (4), 2 (5), 2 again (7). The expected order 4, 3 shows the repeated source
            // moves to the end.
            Assert.Equal(7, changes);
            routes.RemoveSourceRoute(4);
            // Removing an id not on that side changes nothing: 9 is nowhere and 3 is only a
            // source. The count therefore goes from 7 to 8 for the removal of 4 alone.
            routes.RemoveSourceRoute(9);
            routes.RemoveDestinationRoute(3);
            Assert.Equal(new byte[] { 3 }, routes.SourceRoutes.Select(r => r.Device.Id));
            Assert.Single(routes.DestinationRoutes);
            Assert.Equal(8, changes);
            routes.ClearRoutes();
            Assert.Empty(routes.SourceRoutes.Concat(routes.DestinationRoutes));
        }
    }
}
