/*
 * Exercises the diagnostic views against the six-node network in Net: the log view and its
 * hide-on-close behaviour, the ERTT reliability test run by the program or by the module, and the
 * poll view with its counters. OpenErtt opens the ERTT form through its keyboard shortcut, RunErtt
 * starts a run and waits until the setup panel is enabled again, and Report flattens the report
 * grid into strings so that whole runs can be compared at once. Each test starts its own manager
 * from Net and connects before using a view.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.UI;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Logging;
using Pridevex.ZWave.Logging.LogPackets;
using Pridevex.ZWave.Stick;
using Pridevex.ZWave.ZWaveHAL.Polling;
using Xunit;

namespace PCController.Tests
{
    /// <summary>The log view, the ERTT reliability test and the poll view.</summary>
    public class DiagnosticsTests
    {
        /// <summary>
        /// Controller 1; 2 a listening switch; 3 a sleeping sensor; 4 a listening switch that is dead (answers nothing);
        /// 5 a listening secondary controller (no BASIC); 6 a FLiRS lock.
        /// </summary>
        const string Net = @"<ZWaveStick>
  <Port Name='COM3' DeviceId='COM3' Caption='Z-Wave USB Stick (COM3)'/>
  <Controller NodeId='1' HomeId='C0FFEE02' Library='LIB_CONTROLLER' Generic='02' Specific='01' CommandClasses='20' Neighbours='2 3 4 5 6'/>
  <Network>
    <Node Id='2' Generic='10' Specific='01' CommandClasses='25' Neighbours='1'/>
    <Node Id='3' Generic='20' Specific='01' Listening='false' WakeUpInterval='3600' CommandClasses='30 84' Neighbours='1'/>
    <Node Id='4' Generic='10' Specific='01' CommandClasses='25' Neighbours='1' Dead='true'/>
    <Node Id='5' Generic='02' Specific='01' Basic='02' CommandClasses='72' Neighbours='1'/>
    <Node Id='6' Generic='40' Specific='03' Listening='false' Flirs='1000' CommandClasses='62' Neighbours='1'/>
  </Network>
</ZWaveStick>";

        static ErttForm OpenErtt(ControllerManager m)
        {
            // Sends Ctrl+E to the main form's key-up handler, which is the shortcut that opens the
            // ERTT view.
            m.Actions.MainFormActions.OnKeyUp(m.MainForm, new KeyEventArgs(Keys.Control | Keys.E));
            Ui.Pump(200);
            return m.ErttForm;
        }

        /// <summary>Start, then wait for the run to end (the timer enables the setup panel again).</summary>
        static void RunErtt(ErttForm f)
        {
            // The extra pump before waiting gives the run time to disable the setup panel, so the
            // wait does not end on the panel's state from before the run.
            f.StartButton.PerformClick();
            Ui.Pump(300);
            Assert.True(Ui.Pump(10000, () => f.SetupPanel.Enabled), "the run did not end");
            Ui.Pump(300);
        }

        static string[] Report(ErttForm f)
        {
            // Joins columns 0, 2 and 3 of each row (node, state, failure count); column 1, the
            // device type, is compared on its own by the test that needs it.
            return f.ReportDataGridView.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells[0].Value, r.Cells[2].Value, r.Cells[3].Value)).ToArray();
        }

        [Fact]
        public void LogViewShowsTheLoggedMessagesAndEveryFrameAndClosingHidesIt()
        {
            List<LogPacket> traced = new List<LogPacket>();
            // The list is filled by the Traced handler and read by the wait condition, so both
            // sides take the same lock.
            LogPacketDelegate count = p => { lock (traced) traced.Add(p); };
            ControllerManager m = Ui.Start(Net);
            // The handler is attached before Connect so that every frame of the connect sequence
            // is counted, and each frame is expected to give one log row.
            ZWaveStick.Current.Traced += count;
            try
            {
                Ui.Connect(m);
                LogForm log = m.LogForm;
                // Waits until the table has exactly one row per traced packet.
                Assert.True(Ui.Pump(2000, () => { lock (traced) return log.logViewControl.DataTable.Rows.Count == traced.Count; }));
                Assert.Contains("Node added to the network...", log.txtLog.Text);
                DataTable table = log.logViewControl.DataTable;
                LogPacket last = traced.Last();
                DataRow row = table.Rows[table.Rows.Count - 1];
                // The columns of a row are IsPut, IsRequest, Time, ApplicationString,
                // ParameterString and Payload, in that order.
                Assert.Equal(new object[] { last.IsPut, last.IsRequest, last.Time, last.ApplicationString, last.ParameterString, last.Payload }, row.ItemArray);
                DataGridView grid = log.logViewControl.vcLogGridView;
                Assert.Equal(table.Rows.Count, grid.Rows.Count);
                Assert.Contains(traced, p => p.IsPut && p.ApplicationString == "FUNC_ID_ZW_GET_VERSION");
                // The grid shows the payload as the text that ZWaveStick.Hex makes of the bytes.
                Assert.Equal(ZWaveStick.Hex(last.Payload), grid.Rows[grid.Rows.Count - 1].Cells["Payload"].FormattedValue);
            }
            finally
            {
                // Detached in finally so that the stick shared through ZWaveStick.Current stops
                // calling this handler even when an assertion fails.
                ZWaveStick.Current.Traced -= count;
            }

            // Closing the log view only hides it: the form is not disposed, the menu item is
            // unchecked, and clicking the item shows the same form again and checks it.
            m.LogForm.Close();
            Ui.Pump(200);
            Assert.True(m.LogForm.IsHidden && !m.LogForm.IsDisposed);
            Assert.False(m.MainForm.LogToolStripMenuItem.Checked);
            m.MainForm.LogToolStripMenuItem.PerformClick();
            Ui.Pump(200);
            Assert.True(m.LogForm.Visible && m.MainForm.LogToolStripMenuItem.Checked);
        }

        [Fact]
        public void ErttRunsBasicSetOnTheChosenOrAllNodesAndCountsWhatTheyAnswer()
        {
            ControllerManager m = Ui.Start(Net);
            Ui.Connect(m);
            // Reload Topology reads the nodes again: they keep the types that the program gave them.
            m.MainForm.TopologyMapToolStripMenuItem.PerformClick();
            Ui.Pump(200);
            m.RoutingTableForm.ReloadTopologyToolStripMenuItem.PerformClick();
            Ui.Pump(500);
            ErttForm f = OpenErtt(m);
            f.TestIterationsNumericUpDown.Value = 3;
            f.BasicSetVal255RadioButton.Checked = true;

            // No node chosen: every included node; the controller and the asleep, dead and no-BASIC nodes fail
            // (the controller's own id is no destination, the others do not acknowledge).
            m.NodeForm.nodeGridViewControl.nodesGridView.ClearSelection();
            RunErtt(f);
            // Three iterations over six nodes: 6 × 3 = 18 frames sent; the three answering nodes
            // give 3 × 3 = 9 received, and each failing node counts 3 failures.
            Assert.Equal(new[] { "001 STATE_FAIL 3", "002 STATE_RX_RESPONSE 0", "003 STATE_FAIL 3", "004 STATE_FAIL 3", "005 STATE_RX_RESPONSE 0", "006 STATE_RX_RESPONSE 0" }, Report(f));
            Assert.Equal(m.DocumentModel.Devices.Select(d => d.Type), f.ReportDataGridView.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
            Assert.Equal("18", f.PacketSentLabel.Text);
            Assert.Equal("9", f.PacketReceivedLabel.Text);
            // The 255 option sets node 2's level to 0xFF.
            Assert.Equal(0xFF, ZWaveStick.Current.Node(2).Level);

            // Retransmission off asks first: Cancel leaves the test unstarted and the report as it was.
            f.RetransmissionCheckBox.Checked = false;
            f.BasicSetVal0RadioButton.Checked = true;
            // Ui.Answer sets the reply to the confirmation that turning retransmission off brings
            // up; with Cancel the report keeps its six rows and the sent count stays 18.
            Ui.Answer = "Cancel";
            f.StartButton.PerformClick();
            Assert.True(Ui.Shown("re-transmission"));
            Ui.Pump(300);
            Assert.Equal(6, f.ReportDataGridView.Rows.Count);
            Assert.Equal("18", f.PacketSentLabel.Text);

            // OK, with node 2 chosen: only node 2, set to 0.
            DataGridView nodes = m.NodeForm.nodeGridViewControl.nodesGridView;
            // With one row selected, only that node is tested: three frames, and the 0 option sets
            // its level to 0x00.
            nodes.Rows.Cast<DataGridViewRow>().First(r => ((IDeviceInfo)r.DataBoundItem).Id == 2).Selected = true;
            Ui.Answer = "OK";
            RunErtt(f);
            Assert.Equal(new[] { "002 STATE_RX_RESPONSE 0" }, Report(f));
            Assert.Equal("3", f.PacketSentLabel.Text);
            Assert.Equal(0x00, ZWaveStick.Current.Node(2).Level);

            // Run forever: Start again stops it.
            f.RetransmissionCheckBox.Checked = true;
            f.RunForeverCheckBox.Checked = true;
            // With run forever, a second Start stops the run and enables the setup panel; the sent
            // count then stays the same over a further pump, and it is above 3 because the run
            // went on past one round.
            f.StartButton.PerformClick();
            Ui.Pump(500);
            Assert.False(f.SetupPanel.Enabled);
            f.StartButton.PerformClick();
            Ui.Pump(400);
            Assert.True(f.SetupPanel.Enabled);
            string sent = f.PacketSentLabel.Text;
            Ui.Pump(400);
            Assert.Equal(sent, f.PacketSentLabel.Text);
            Assert.True(int.Parse(sent) > 3);
        }

        [Fact]
        public void ErttCountsModuleReportsAsItsOwnRunAndStopsOnTheFirstError()
        {
            ControllerManager m = Ui.Start(Net);
            Ui.Connect(m);
            ErttForm f = OpenErtt(m);
            // Four iterations: 6 × 4 = 24 sent and 3 × 4 = 12 received, with a failure count of 4
            // for each failing node.
            f.TestIterationsNumericUpDown.Value = 4;
            DataGridView nodes = m.NodeForm.nodeGridViewControl.nodesGridView;

            // The module's test: per-frame reports (command 1) and round reports (command 3) count alike.
            Assert.True(f.TxControlledByModuleCheckBox.Enabled);
            f.TxControlledByModuleCheckBox.Checked = true;
            // Indexes 0 and 2 of the command combo are the two module commands named in the
            // comment above; both must give the same report.
            foreach (int command in new[] { 0, 2 })
            {
                f.CbTestCmd.SelectedIndex = command;
                nodes.ClearSelection();
                RunErtt(f);
                Assert.Equal(new[] { "001 STATE_FAIL 4", "002 STATE_RX_RESPONSE 0", "003 STATE_FAIL 4", "004 STATE_FAIL 4", "005 STATE_RX_RESPONSE 0", "006 STATE_RX_RESPONSE 0" }, Report(f));
                Assert.Equal("24", f.PacketSentLabel.Text);
                Assert.Equal("12", f.PacketReceivedLabel.Text);
            }

            // Run by ErttManager on node 4 (dead) with stop on error: the first failure ends the run.
            f.TxControlledByModuleCheckBox.Checked = false;
            f.StopOnErrorCheckBox.Checked = true;
            // With stop on error on and dead node 4 chosen, the first failure ends the run: one
            // frame sent, none received, one failure.
            nodes.Rows.Cast<DataGridViewRow>().First(r => ((IDeviceInfo)r.DataBoundItem).Id == 4).Selected = true;
            RunErtt(f);
            Assert.Equal(new[] { "004 STATE_FAIL 1" }, Report(f));
            Assert.Equal("1", f.PacketSentLabel.Text);
            Assert.Equal("0", f.PacketReceivedLabel.Text);
        }

        [Fact]
        public void PollViewPollsTheNodesGivenTimesUntilStopped()
        {
            ControllerManager m = Ui.Start(Net);
            Ui.Connect(m);
            m.MainForm.PollToolStripMenuItem.PerformClick();
            Ui.Pump(200);
            PollForm f = m.PollForm;
            DataGridView grid = f.PollDataGridView;
            // The poll grid lists nodes 2, 4, 5 and 6; the controller and the sleeping node 3 are
            // absent.
            Assert.Equal(new byte[] { 2, 4, 5, 6 }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((PollDeviceInfo)r.DataBoundItem).Id).ToArray());

            // With every poll and report time at zero, Start only shows the warning and leaves the
            // buttons as they were.
            f.StartButton.PerformClick();
            Assert.True(Ui.Shown("At least one node should have Poll Time and Report Time more than zero"));
            Assert.True(f.StartButton.Enabled && !f.StopButton.Enabled);

            grid.Rows[0].Cells["colPollTime"].Value = 1;
            grid.Rows[0].Cells["colReportTime"].Value = 1;
            f.StartButton.PerformClick();
            // While polling, Start is disabled, Stop is enabled and the grid is read-only.
            Assert.True(!f.StartButton.Enabled && f.StopButton.Enabled && grid.ReadOnly);
            Assert.True(Ui.Pump(3000, () => (int)grid.Rows[0].Cells["colRequests"].Value >= 2));
            f.StopButton.PerformClick();
            Ui.Pump(300);
            // The request count read after Stop must not move over a further pump, which shows
            // that polling really ended; node 2 had no failures or missing reports, and node 4,
            // whose times stayed zero, was never polled.
            int requests = (int)grid.Rows[0].Cells["colRequests"].Value;
            Ui.Pump(1300);
            Assert.Equal(requests, (int)grid.Rows[0].Cells["colRequests"].Value);
            Assert.Equal(0, (int)grid.Rows[0].Cells["colFailures"].Value + (int)grid.Rows[0].Cells["colMissingReports"].Value);
            Assert.Equal(0, (int)grid.Rows[1].Cells["colRequests"].Value);
            Assert.True(f.StartButton.Enabled && !grid.ReadOnly);
        }

        [Fact]
        public void PollCountsFailuresAndMissingReportsByWhatTheNodeAnswers()
        {
            ControllerManager m = Ui.Start(Net);
            Ui.Connect(m);
            m.MainForm.PollToolStripMenuItem.PerformClick();
            Ui.Pump(200);
            // Node 6 keeps zero times, so it is left out of polling and ends with zero requests.
            foreach (PollDeviceInfo d in m.DocumentModel.PollDevices.Where(d => d.Id != 6))
            {
                d.PollTime = 1;
                d.ReportTime = 1;
            }
            m.PollForm.StartButton.PerformClick();
            // The array is in grid order, so p[0] to p[3] are nodes 2, 4, 5 and 6.
            PollDeviceInfo[] p = m.DocumentModel.PollDevices.ToArray();
            Assert.True(Ui.Pump(6000, () => p.Take(3).All(d => d.Requests >= 2)));
            m.PollForm.StopButton.PerformClick();
            Ui.Pump(300);
            // node 2 answers its report, dead node 4 acknowledges nothing, controller 5 acknowledges but has no BASIC report
            Assert.Equal(new[] { 0, p[1].Requests, 0, 0 }, p.Select(d => d.Failures));
            Assert.Equal(new[] { 0, 0, p[2].Requests, 0 }, p.Select(d => d.MissingReports));
            // The longest command time of node 5 is at least 900, while node 2's stays below 900.
            Assert.True(p[2].MaxCommandTime >= 900 && p[0].MaxCommandTime < 900);
            Assert.Equal(0, p[3].Requests);
        }
    }
}
