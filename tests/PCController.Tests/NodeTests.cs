/*
 * Drives the node view of a running PC Controller against a simulated stick described by the Net
 * XML. Each test presses toolbar buttons, then checks the grid, the document model and the
 * simulated nodes. Helpers select a node the way the main form does, click a button, read status
 * labels, and abort a progress dialog from a 50 ms timer once a condition holds. Every timer and
 * dialog handler here is set up before the click that opens its dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.Properties;
using Pridevex.PCController.UI;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Stick;
using Xunit;

namespace PCController.Tests
{
    public class NodeTests
    {
        /// <summary>
        /// Controller 1; 2 a listening binary switch (Z-Wave Plus, associations), 3 a sleeping sensor, 5 a listening
        /// dimmer, 6 and 7 FLiRS locks (1000 / 250 ms). Three nodes wait to join (a sensor, a switch, a dimmer);
        /// node 2's button is pressed for removal.
        /// </summary>
        const string Net = @"<ZWaveStick>
  <Port Name='COM3' DeviceId='COM3' Caption='Z-Wave USB Stick (COM3)'/>
  <Controller NodeId='1' HomeId='C0FFEE01' Library='LIB_CONTROLLER' Generic='02' Specific='01' CommandClasses='20' Neighbours='2 3 5 6 7'/>
  <Network>
    <Node Id='2' Generic='10' Specific='01' CommandClasses='25 27 85 5E' Neighbours='1'/>
    <Node Id='3' Generic='20' Specific='01' Listening='false' WakeUpInterval='3600' CommandClasses='30 84 85' Neighbours='1'/>
    <Node Id='5' Generic='11' Specific='01' CommandClasses='26 27' Neighbours='1'/>
    <Node Id='6' Generic='40' Specific='03' Listening='false' Flirs='1000' CommandClasses='62 85' Neighbours='1'/>
    <Node Id='7' Generic='40' Specific='03' Listening='false' Flirs='250' CommandClasses='62' Neighbours='1'/>
  </Network>
  <Waiting>
    <Node Generic='20' Specific='01' CommandClasses='30 85 5E' Neighbours='1'/>
    <Node Generic='10' Specific='01' CommandClasses='25 27' Neighbours='1'/>
    <Node Generic='11' Specific='01' CommandClasses='26' Neighbours='1'/>
  </Waiting>
  <Excluding><Node Id='2'/></Excluding>
</ZWaveStick>";

        /// <summary>
        /// Starts a controller on the Net network and connects it. The first test calls Ui.Start
        /// directly instead, because it connects through the settings dialog's detect path.
        /// </summary>
        static ControllerManager Connected()
        {
            ControllerManager m = Ui.Start(Net);
            Ui.Connect(m);
            return m;
        }

        /// <summary>Whether a message box holding message showed; the next check starts afresh.</summary>
        static bool Shown(string message)
        {
            bool shown = Ui.Shown(message, 1000);
            Ui.Messages.Clear();
            return shown;
        }

        static byte[] GridIds(ControllerManager m)
        {
            // Ids come from the device bound to each row, in the grid's current order, so callers
            // that compare whole lists sort them first.
            return m.NodeForm.nodeGridViewControl.nodesGridView.Rows.Cast<DataGridViewRow>().Select(r => ((IDeviceInfo)r.DataBoundItem).Id).ToArray();
        }

        static DataGridViewRow Row(ControllerManager m, byte id)
        {
            // First throws when no row is bound to id, so a missing node fails the test here
            // rather than returning null.
            return m.NodeForm.nodeGridViewControl.nodesGridView.Rows.Cast<DataGridViewRow>().First(r => ((IDeviceInfo)r.DataBoundItem).Id == id);
        }

        /// <summary>Makes the node the current device and selects its row, as MainForm's node automation does.</summary>
        static void Select(ControllerManager m, byte id)
        {
            // The position is the device's index in Devices, and the grid row selection is set to
            // match it.
            m.DocumentModel.DevicesCurrencyManager.Position = m.DocumentModel.Devices.IndexOf(m.DocumentModel.FindDeviceById(id));
            Row(m, id).Selected = true;
            // Failing here stops a test before a button can act on a node other than the one
            // intended.
            Assert.Equal(id, m.DocumentModel.CurrentDevice.Id);
        }

        static void Click(ToolStripItem button)
        {
            button.PerformClick();
            Ui.Pump(200);
        }

        static string Status(ControllerManager m, string label)
        {
            // Items[label] looks the item up by its Name, for example tsslHome or tssCommandQueue.
            // An unknown name gives null, and reading Text then throws.
            return m.MainForm.StatusStripMain.Items[label].Text;
        }

        /// <summary>Presses Abort on the progress dialog once it shows and when holds.</summary>
        static void AbortWhen(Func<bool> when)
        {
            // A Windows Forms timer ticks on the UI thread, so it can find and click the dialog
            // between messages while the progress dialog is shown.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only a visible ProgressForm counts, and when is evaluated only once one is
                // found. Until both hold, the tick just returns and the timer keeps going.
                ProgressForm p = Application.OpenForms.OfType<ProgressForm>().FirstOrDefault(f => f.Visible);
                if (p == null || !when()) return;
                // Disposing first stops further ticks, so Abort is pressed once even if the
                // condition stays true.
                timer.Dispose();
                ((Button)p.Controls.Find("cmdAbort", true)[0]).PerformClick();
            };
            // The timer has to be running before the Click that opens the dialog, and each caller
            // arms it that way.
            timer.Start();
        }

        static void ConnectUri(ControllerManager m, string uri)
        {
            // The lambda empties the interface selection, types the URI, ticks the remote Serial
            // API box and accepts. It is passed before the settings handler below opens the
            // dialog.
            Ui.When<SettingsForm>(f => { f.InterfacesListBox.SelectedIndex = -1; f.UriTextBox.Text = uri; f.CbIsRemoteSerialApi.Checked = true; f.AcceptButton.PerformClick(); });
            m.Actions.MainFormActions.OnSettingsToolStripMenuItemClick(null, null);
            Ui.Pump(200);
        }

        [Fact]
        public void ConnectDetectsTheStickLoadsTheNodesAndKeepsThePortAndItsStore()
        {
            ControllerManager m = Ui.Start(Net);
            // Node 3 is awake only for this first connect; setting AwakeUntil below puts it back
            // to sleep before the reconnect.
            ZWaveStick.Current.Wake(3);
            string listed = null;
            Ui.When<SettingsForm>(f =>
            {
                ((Button)f.Controls.Find("detectButton", true)[0]).PerformClick();
                // The entries are joined with | so that one Contains check below can find the
                // stick's caption and library among them.
                listed = string.Join("|", f.InterfacesListBox.Items.Cast<object>());
                f.InterfacesListBox.SelectedIndex = 0;
                f.AcceptButton.PerformClick();
            });
            m.Actions.MainFormActions.OnSettingsToolStripMenuItemClick(null, null);
            Ui.Pump(300);
            Assert.Contains("Z-Wave USB Stick (COM3): LIB_CONTROLLER", listed);
            // Sorted so the check does not depend on row order. Id 4 is absent because the XML
            // defines no node 4.
            Assert.Equal(new byte[] { 1, 2, 3, 5, 6, 7 }, GridIds(m).OrderBy(id => id));
            Assert.Equal("Home Id: C0 FF EE 01", Status(m, "tsslHome"));
            Assert.Equal("Controller Node Id: 001", Status(m, "tsslNode"));
            Assert.Equal("COM3", Settings.Default.LastUsedDevice);

            // The sleeping node 3 told its classes while awake; on the next connect they come back from the port's store.
            ZWaveStick.Current.Node(3).AwakeUntil = DateTime.MinValue;
            Ui.Connect(m);
            Assert.Equal(new byte[] { 0x30, 0x84, 0x85 }, m.DocumentModel.FindDeviceById(3).SupportedCommandClasses);

            ConnectUri(m, "socket:///COM3");
            Assert.Equal("socket:///COM3", Settings.Default.LastUsedDevice);
            Assert.Equal(6, m.DocumentModel.Devices.Count);

            ConnectUri(m, "socket:///10.0.0.9:4901");
            Assert.Null(Settings.Default.LastUsedDevice);
            Assert.True(Shown(Resources.MsgNoControllerDevice));
        }

        [Fact]
        public void NodeViewAddsReplacesRemovesAndCancelsNodes()
        {
            // One network is changed step by step, so each step depends on the ones before. Id 4
            // is added, 5 replaced, 6 removed and re-added, and 2 removed, which leaves 1, 3, 4,
            // 5, 6, 7 at the end.
            ControllerManager m = Connected();
            ZWaveStick stick = ZWaveStick.Current;
            NodeForm f = m.NodeForm;
            Pridevex.PCController.Models.DocumentModel model = m.DocumentModel;

            // The sensor, first in the waiting list, joins under id 4, the gap between 3 and 5.
            // The asserts check it reaches the grid, the stick, the source routes and the
            // associative devices.
            Click(f.vcAddNodeToolStripButton);
            Assert.Contains((byte)4, GridIds(m));
            Assert.NotNull(stick.Node(4));
            Assert.Contains(model.RoutesCollection.SourceRoutes, r => r.Device.Id == 4);
            Assert.Contains(model.AssociativeDevices, d => d.Id == 4);

            // A dead dimmer is marked failed, then replaced by the next waiting node (a switch) under its id.
            stick.Node(5).Dead = true;
            Select(m, 5);
            // Checking a dead node colours its row LightCoral, and replacing it brings back the
            // default Color.Empty.
            Click(f.vcIsFailedNodeToolStripButton);
            Assert.Equal(System.Drawing.Color.LightCoral, Row(m, 5).DefaultCellStyle.BackColor);
            Click(f.vcReplaceFailedNodeToolStripButton);
            Assert.Equal(System.Drawing.Color.Empty, Row(m, 5).DefaultCellStyle.BackColor);
            Assert.Equal(0x10, model.FindDeviceById(5).Generic);
            Assert.Contains(model.RoutesCollection.DestinationRoutes, r => r.Device.Id == 5);

            stick.Node(6).Dead = true;
            Select(m, 6);
            // Removing the failed node drops it from both the stick and the grid, which frees id 6
            // for the network-wide add below.
            Click(f.vcRemoveFailedNodeToolStripButton);
            Assert.Null(stick.Node(6));
            Assert.DoesNotContain((byte)6, GridIds(m));

            // Network-wide inclusion runs until Cancel; the last waiting node takes the freed id 6.
            AbortWhen(() => GridIds(m).Contains((byte)6));
            Click(f.vcAddNodeNetworkWideToolStripButton);
            Assert.Contains((byte)6, GridIds(m));

            // Removal drops every record of node 2.
            Assert.True(model.PollDevices.Any(p => p.Id == 2) && model.AssociativeDevices.Any(d => d.Id == 2) && model.RoutesCollection.SourceRoutes.Any(r => r.Device.Id == 2) && model.RoutesCollection.DestinationRoutes.Any(r => r.Device.Id == 2));
            // The assertion above proves node 2 had an entry in all four lists. The one after the
            // removal therefore shows each list was cleared, not that it was never filled.
            Click(f.vcRemoveNodeToolStripButton);
            Assert.Null(stick.Node(2));
            Assert.DoesNotContain((byte)2, GridIds(m));
            Assert.False(model.PollDevices.Any(p => p.Id == 2) || model.AssociativeDevices.Any(d => d.Id == 2) || model.RoutesCollection.SourceRoutes.Any(r => r.Device.Id == 2) || model.RoutesCollection.DestinationRoutes.Any(r => r.Device.Id == 2));

            // Cancel stops an add and a remove that wait for a button (20 s) at once: no button is pressed now.
            stick.Waiting.Clear();
            string sent = null;
            // Traced keeps the function name of the last frame put to the stick. The abort
            // conditions wait until the add or remove request has gone out, so Cancel hits an
            // operation that is running.
            stick.Traced += p => { if (p.IsPut) sent = p.ApplicationString; };
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            AbortWhen(() => sent == "FUNC_ID_ZW_ADD_NODE_TO_NETWORK");
            Click(f.vcAddNodeToolStripButton);
            AbortWhen(() => sent == "FUNC_ID_ZW_REMOVE_NODE_FROM_NETWORK");
            Click(f.vcRemoveNodeToolStripButton);
            // Both operations finishing in under 5 s, against the 20 s each would wait, shows
            // Cancel ended them at once.
            Assert.True(watch.ElapsedMilliseconds < 5000);
            Assert.Equal(new byte[] { 1, 3, 4, 5, 6, 7 }, GridIds(m).OrderBy(id => id));
        }

        [Fact]
        public void NodeViewSendsItsCommandsToTheNodes()
        {
            ControllerManager m = Connected();
            ZWaveStick stick = ZWaveStick.Current;
            NodeForm f = m.NodeForm;

            Select(m, 5);
            // Node info fills the tree. walk collects every node's text depth-first, parents
            // before children, so tree[0] is the top node.
            Click(f.vcNodeInfoToolStripButton);
            List<string> tree = new List<string>();
            Action<TreeNodeCollection> walk = null;
            walk = nodes => { foreach (TreeNode n in nodes) { tree.Add(n.Text); walk(n.Nodes); } };
            walk(f.vcNodeInfoTreeView.Nodes);
            Assert.StartsWith("Id: 5;", tree[0]);
            Assert.Contains("Command classes: 26 27", tree);

            // Levels trace the buttons: Set On gives node 5 0xFF, Set All Off takes it to 0, and
            // Set All On gives 0xFF to node 2 and node 5. Set Off on node 2 then leaves node 5 at
            // 0xFF, so Set Off acts only on the selected node.
            Click(f.vcSetOnToolStripButton);
            Assert.Equal(0xFF, stick.Node(5).Level);
            Click(f.vcSetAllOffToolStripButton);
            Assert.Equal(0, stick.Node(5).Level);
            Click(f.vcSetAllOnToolStripButton);
            Assert.Equal(0xFF, stick.Node(2).Level);
            Select(m, 2);
            Click(f.vcSetOffToolStripButton);
            Assert.Equal(new[] { 0, 0xFF }, new[] { stick.Node(2).Level, stick.Node(5).Level }.Select(l => (int)l));

            // The toggle test flips node 2's BASIC value until it is finished.
            Click(f.vcBasicToggleToolStripButton);
            // IsOpen stays true while the toggle task runs, and a second click of the same button
            // ends it.
            Assert.True(m.CustomLoader.Instance.BasicGetToggleTestTask.IsOpen);
            Assert.True(Ui.Pump(3000, () => stick.Node(2).Level == 0xFF));
            Click(f.vcBasicToggleToolStripButton);
            Assert.False(m.CustomLoader.Instance.BasicGetToggleTestTask.IsOpen);

            // NOP to a typed id that no node holds fails.
            f.vcNopIDToolStripNumericTextBox.Text = "9";
            Click(f.vcNopToolStripButton);
            Assert.True(Shown(Resources.ErrNopSendFail));

            // The simulated node 5 gains neighbour 2, so the update counts only if the stick's
            // routing entry for 5 holds 2 afterwards.
            stick.Node(5).Neighbours.Add(2);
            Select(m, 5);
            Click(f.vcRequestNodeNeighborUpdateToolStripButton);
            Assert.Contains((byte)2, stick.Routing[5]);
            Assert.True(Shown("Request Neighbors Update Done"));
            Assert.True(Ui.Pump(500, () => m.MainForm.Enabled), "the message left the windows disabled");

            Select(m, 1);
            // Set SUC on node 1 makes it SUC without SIS, and Set SIS then raises the SIS flag.
            // Node 1 is selected again before the second menu item.
            Click(f.vcSetSucToolStripMenuItem);
            Assert.Equal(new object[] { (byte)1, false }, new object[] { stick.SucNodeId, stick.SucIsSis });
            Select(m, 1);
            Click(f.vcSetSisToolStripMenuItem);
            Assert.True(stick.SucIsSis);

            // The queue-override cell makes the sleeping node 3 be asked at once instead of queued.
            Select(m, 3);
            // Column 3 is the queue-override cell. The click goes straight to the actions handler
            // with node 3's row index.
            m.Actions.NodeFormActions.CellContentClick(null, new DataGridViewCellEventArgs(3, Row(m, 3).Index));
            Assert.True(m.DocumentModel.FindDeviceById(3).IsCommandQueueOverrided);
            Click(f.vcNodeInfoToolStripButton);
            // FramesToSend stays empty because the request went out at once. Node 3 is asleep in
            // this test, so it does not answer.
            Assert.Empty(m.FramesToSend);
            Assert.True(Shown("Node 3 did not answer"));

            // On / Off runs without a progress dialog: its failure is shown too, and the next action runs.
            m.DocumentModel.Controller.Close();
            Select(m, 5);
            Click(f.vcSetOffToolStripButton);
            Assert.True(Shown("The port of the controller is not open."));
            m.DocumentModel.Controller.Open("COM3");
            Click(f.vcSetOffToolStripButton);
            Assert.Equal(0, stick.Node(5).Level);
        }

        [Fact]
        public void CommandsForASleepingNodeWaitInTheQueueUntilItWakes()
        {
            ControllerManager m = Connected();
            NodeForm f = m.NodeForm;
            Select(m, 3);
            // Node 3 is asleep, so the node info, the interval and the NOP below are queued
            // instead of sent.
            Click(f.vcNodeInfoToolStripButton);
            // A text that is no number sets nothing.
            f.vcWakeUpIntervalToolStripTextBox.Text = "ten";
            Click(f.vcSetWakeUpIntervalToolStripButton);
            f.vcWakeUpIntervalToolStripTextBox.Text = "600";
            Click(f.vcSetWakeUpIntervalToolStripButton);
            f.vcNopIDToolStripNumericTextBox.Text = "3";
            Click(f.vcNopToolStripButton);
            // Three actions, not four: node info, interval 600 and NOP. The rejected text queued
            // nothing.
            Assert.Equal("CommandQueue: 3 actions queued.", Status(m, "tssCommandQueue"));

            List<string> tree = null;
            // The lambda flattens the queue form's tree two levels deep, each parent followed by
            // its children, then closes the form.
            Ui.When<QueueActionsForm>(q => { tree = q.TreeViewActions.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n.Text }.Concat(n.Nodes.Cast<TreeNode>().Select(c => c.Text))).ToList(); q.Close(); });
            m.MainForm.CommandQueueStatusLabel.PerformClick();
            Assert.Equal(new[] { "Non-listening Node: 003", "Action: Request Node Information", "Action: Set Wake Up Interval", "Action: NOP" }, tree);

            // The node wakes while an add node waits for a button: its commands run once that action has ended.
            ZWaveStick.Current.Waiting.Clear();
            System.Diagnostics.Stopwatch awake = null;
            AbortWhen(() =>
            {
                // The node is woken on the first tick that finds the dialog. Wake's true result
                // starts the stopwatch, and Abort comes once 1 s has passed.
                if (awake == null && ZWaveStick.Current.Wake(3)) awake = System.Diagnostics.Stopwatch.StartNew();
                return awake.ElapsedMilliseconds > 1000;
            });
            Click(f.vcAddNodeToolStripButton);
            // The counter reaching 0 and node 3's frame list emptying are awaited for up to 5 s
            // after the aborted add.
            Assert.True(Ui.Pump(5000, () => Status(m, "tssCommandQueue") == "CommandQueue: 0 actions queued." && m.FramesToSend[3].Count == 0));
            Assert.Equal(600, ZWaveStick.Current.Node(3).WakeUpInterval);
            Assert.Equal(new byte[] { 0x30, 0x84, 0x85 }, m.DocumentModel.FindDeviceById(3).SupportedCommandClasses);
        }

        [Fact]
        public void ListeningAndFlirsNodesArePolledAndSentToAtOnceSleepingNodesQueued()
        {
            ControllerManager m = Connected();
            // Nodes 2, 5, 6 and 7 are polled: the listening nodes and the FLiRS locks, but neither
            // the sleeping sensor 3 nor controller 1.
            Assert.Equal(new byte[] { 2, 5, 6, 7 }, m.DocumentModel.PollDevices.Select(p => p.Id));
            foreach (byte id in new byte[] { 6, 7, 3 })
            {
                Select(m, id);
                Click(m.NodeForm.vcNopToolStripButton);
            }
            // Only node 3 has an entry in FramesToSend: the NOPs to FLiRS locks 6 and 7 went out
            // at once, while the sleeping node's NOP was queued. No message box showed.
            Assert.Equal(new byte[] { 3 }, m.FramesToSend.Keys);
            Assert.Empty(Ui.Messages);
        }
    }
}
