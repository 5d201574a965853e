/*
 * Drives the polling form by binding a grid to the document model's poll device list, starting and
 * stopping a PollManager over that list, and keeping each device's counters from the poll results.
 * PollManager calls NodePollCallback for a node, which sends a request through PollHAL and passes
 * the result to OnNodePolled on the UI thread. The grid can be edited only while polling is
 * stopped, so poll and report times never change under a running poll. Closing the form also stops
 * polling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.ComponentModel;

using Pridevex.PCController.Classes;
using Pridevex.PCController.Properties;

using Pridevex.PCController.Controllers;

using Pridevex.Framework;

using Pridevex.ZWave.Devices;
using Pridevex.ZWave.ZWaveHAL;

using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Actions;
using Pridevex.ZWave.ZWaveHAL.Polling;
using Pridevex.ZWave.ZWaveHAL.Actions;
using Pridevex.ZWave.ZWaveXml.Generated;
using Pridevex.PCController.Interfaces;
using Pridevex.ZWave;

namespace Pridevex.PCController.Actions {
    public class PollFormActions : BaseAction {

        #region Private fields
        /// <summary>
        /// Poll action layer taken from the controller's custom loader; it also becomes the base
        /// class's ActionsHAL.
        /// </summary>
        private PollViewActions PollHAL;

        /// <summary>
        /// One PollManager per instance, started and stopped by the button handlers and the closing
        /// handler.
        /// </summary>
        private PollManager PollManager;
        #endregion

        #region Constructor


        public PollFormActions(ControllerManager controller)
            : base(controller) {

            PollManager = new PollManager();

            // PollHAL gets the controller's log, exception and XML data managers before it is
            // exposed as ActionsHAL or used for requests.
            PollHAL = controller.CustomLoader.PollViewActions;
            PollHAL.Initialize(controller.LogManager, controller.ExceptionManager, controller.XmlDataManager);
            ActionsHAL = PollHAL;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs for one node per poll. It sends the two Basic command class byte pairs to node.Id
        /// with the ACK, auto-route and explore transmit options, and the last argument is
        /// ReportTime in milliseconds, e.g. a report time of 5 s gives 5000.
        /// </summary>
        private void NodePollCallback(PollDeviceInfo node) {
           Tools._writeDebugDiagnosticMessage("start poll node: " + string.Format("{0:00}", node.Id));
           DateTime start = Tools.CurrentDateTime;
           ActionResult result = PollHAL.RequestData(ControllerManager.DocumentModel.Controller, node.Id, new byte[] { COMMAND_CLASS_BASIC.ID, 0x02 }, new byte[] { COMMAND_CLASS_BASIC.ID, 0x03 }, TransmitOptions.TRANSMIT_OPTION_ACK | TransmitOptions.TRANSMIT_OPTION_AUTO_ROUTE | TransmitOptions.TRANSMIT_OPTION_EXPLORE, node.ReportTime * 1000);
           Tools._writeDebugDiagnosticMessage("stop poll node: " + string.Format("{0:00}", node.Id));
            // The callback may run off the UI thread; in that case the result is posted to the
            // main form with BeginInvoke, so counters and grid change only on the UI thread and
            // this method does not wait for that update.
            if (ControllerManager.MainForm.InvokeRequired) {
                ControllerManager.MainForm.BeginInvoke(new ProcedureCaller<ActionResult, PollDeviceInfo>(OnNodePolled), new object[] { result, node });
            } else {
                OnNodePolled(result, node);
            }
        }

        /// <summary>
        /// Updates a node's counters from one poll result: Requests always rises by one and
        /// MaxCommandTime keeps the largest CommandTimeMs seen. A timeout adds a missing report and
        /// an error adds a failure. For example, results of 120 ms then 80 ms leave MaxCommandTime
        /// at 120; any other state counts only as a request.
        /// </summary>
        private void OnNodePolled(ActionResult result, PollDeviceInfo node) {
            node.Requests++;
            node.MaxCommandTime = Math.Max(node.MaxCommandTime, result.CommandTimeMs);
            switch (result.State) {
                case ActionStates.Complete:
                    break;
                case ActionStates.CompleteWithTimeout:
                    node.MissingReports++;
                    break;
                case ActionStates.Error:
                    node.Failures++;
                    break;
            }
            // Repaints the grid so the changed counters show.
            ControllerManager.PollForm.PollDataGridView.Refresh();
        }
        #endregion

        #region Events


        public void OnFormLoad(object sender, EventArgs e) {
            ControllerManager.MainForm.PollToolStripMenuItem.Checked = true;

            #region Grid columns Initialize

            DataGridViewColumn colId = new DataGridViewTextBoxColumn();
            DataGridViewColumn colType = new DataGridViewTextBoxColumn();
            DataGridViewColumn colPollTime = new DataGridViewTextBoxColumn();
            DataGridViewColumn colReportTime = new DataGridViewTextBoxColumn();
            DataGridViewColumn colRequests = new DataGridViewTextBoxColumn();
            DataGridViewColumn colFailures = new DataGridViewTextBoxColumn();
            DataGridViewColumn colMissingReports = new DataGridViewTextBoxColumn();
            DataGridViewColumn colMaxCommandTime = new DataGridViewTextBoxColumn();

            // Each DataPropertyName must match a property of the bound items, because the grid
            // does not generate its own columns.
            colId.Name = "colId";
            colId.HeaderText = "Id";
            colId.DataPropertyName = "Id";
            colId.ReadOnly = true;
            colId.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;

            colType.Name = "colType";
            colType.HeaderText = "Type";
            colType.DataPropertyName = "Type";
            colType.MinimumWidth = 150;
            colType.FillWeight = 150;
            colType.ReadOnly = true;
            colType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // PollTime and ReportTime are the only columns not set ReadOnly, so they are the only
            // values the user can type in; the others show identity and counters.
            colPollTime.Name = "colPollTime";
            colPollTime.HeaderText = "Poll Time, sec.";
            colPollTime.DataPropertyName = "PollTime";
            colPollTime.MinimumWidth = 120;
            colPollTime.FillWeight = 120;
            colPollTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            colReportTime.Name = "colReportTime";
            colReportTime.HeaderText = "Report Time, sec.";
            colReportTime.DataPropertyName = "ReportTime";
            colReportTime.MinimumWidth = 130;
            colReportTime.FillWeight = 130;
            colReportTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            colRequests.Name = "colRequests";
            colRequests.HeaderText = "Requests";
            colRequests.DataPropertyName = "Requests";
            colRequests.MinimumWidth = 80;
            colRequests.FillWeight = 80;
            colRequests.ReadOnly = true;
            colRequests.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            colFailures.Name = "colFailures";
            colFailures.HeaderText = "Failures";
            colFailures.DataPropertyName = "Failures";
            colFailures.MinimumWidth = 80;
            colFailures.FillWeight = 80;
            colFailures.ReadOnly = true;
            colFailures.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            colMissingReports.Name = "colMissingReports";
            colMissingReports.HeaderText = "Missing Reports";
            colMissingReports.DataPropertyName = "MissingReports";
            colMissingReports.MinimumWidth = 150;
            colMissingReports.FillWeight = 150;
            colMissingReports.ReadOnly = true;
            colMissingReports.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            colMaxCommandTime.Name = "colMaxCommandTime";
            colMaxCommandTime.HeaderText = "Max Command Time, ms.";
            colMaxCommandTime.DataPropertyName = "MaxCommandTime";
            colMaxCommandTime.MinimumWidth = 190;
            colMaxCommandTime.FillWeight = 190;
            colMaxCommandTime.ReadOnly = true;
            colMaxCommandTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            #endregion

            ControllerManager.PollForm.PollDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // With AutoGenerateColumns off, only the eight columns added below appear, whatever
            // other properties the items have.
            ControllerManager.PollForm.PollDataGridView.AutoGenerateColumns = false;

            ControllerManager.PollForm.PollDataGridView.Columns.AddRange(new DataGridViewColumn[] { colId, colType, colPollTime, colReportTime, colRequests, colFailures, colMissingReports, colMaxCommandTime});
            ControllerManager.PollForm.PollDataGridView.ReadOnly = false;
            // The handler sets ThrowException to false for every data error, such as a cell value
            // that cannot be converted to the bound property, so the grid raises no exception for
            // it.
            ControllerManager.PollForm.PollDataGridView.DataError += new DataGridViewDataErrorEventHandler(PollDataGridView_DataError);

            BindData();

            ControllerManager.PollForm.StopButton.Enabled = false;
        }

        private void PollDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            e.ThrowException = false;
        }

        private void BindData() {
            // Ctx is set to the calling thread's SynchronizationContext before binding; BindData
            // is called from OnFormLoad, so that is the UI thread's context.
            ControllerManager.DocumentModel.PollDevices.Ctx = System.Threading.SynchronizationContext.Current;
            ControllerManager.PollForm.PollDataGridView.DataSource = ControllerManager.DocumentModel.PollDevices;
        }

        /// <summary>
        /// Polling is stopped whenever the form closes, not only through the Stop button.
        /// </summary>
        public void OnFormClosing(object sender, FormClosingEventArgs e) {
            PollManager.Stop();
            ControllerManager.MainForm.PollToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Start returns false when no node qualifies, which the message describes as Poll Time and
        /// Report Time both above zero; the buttons and grid then stay as they were. On success the
        /// grid is locked and only Stop is enabled.
        /// </summary>
        public void OnStartClick(object sender, EventArgs e) {
            if (PollManager.Start(ControllerManager.DocumentModel.PollDevices, NodePollCallback)) {
                ControllerManager.PollForm.PollDataGridView.ReadOnly = true;
                ControllerManager.PollForm.StopButton.Enabled = true;
                ControllerManager.PollForm.StartButton.Enabled = false;
            } else {
                ControllerManager.ShowMessage("At least one node should have Poll Time and Report Time more than zero. Double click on cell to enter value.", false);
            }
        }

        /// <summary>
        /// Reverses OnStartClick: the grid becomes editable again and only Start is enabled, then
        /// polling is stopped.
        /// </summary>
        public void OnStopClick(object sender, EventArgs e) {
            ControllerManager.PollForm.PollDataGridView.ReadOnly = false;
            ControllerManager.PollForm.StopButton.Enabled = false;
            ControllerManager.PollForm.StartButton.Enabled = true;

            PollManager.Stop();
        }
        #endregion
    }

}
