/*
 * Connects the reliability test form's controls to an ErttManager. Loading the form fills the
 * test-command list and creates the manager once. The start button either builds the node list,
 * grid rows and transmit options and starts a run, or stops a run already in progress. When
 * transmission is controlled by the module, results arrive through the controller's
 * SerialApiTestEvent and are passed to the manager. PollTimerTick copies the manager's counters
 * and per-node results back to the form, matching grid rows by the node id stored in each row's
 * Tag. OnFormLoad must run before OnStartClick, because OnStartClick uses the manager without a
 * null check.
 */
using System;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Controllers;
using System.Windows.Forms;
using Pridevex;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave;
using Pridevex.ZWave.ZWaveHAL;
using Pridevex.ZWave.Events;
using System.Collections.Generic;


namespace Pridevex.PCController.Actions
{
    public class ErttFormActions : BaseAction
    {
        /// <summary>
        /// Created in OnFormLoad only if still null and then reused; the event handler and
        /// PollTimerTick check it for null, but OnStartClick does not.
        /// </summary>
        private ErttManager ErttManager;

        public ErttFormActions(Pridevex.PCController.Controllers.ControllerManager controller) : base(controller) 
        {
        }

        public void OnFormLoad(object sender, EventArgs e)
        {
            ControllerManager.ErttForm.RetransmissionCheckBox.Checked = true;

            // Clearing first stops repeated loads from duplicating entries. The order of the items
            // matters, because OnStartClick sends SelectedIndex + 1 as the command byte, so the
            // first item is sent as 1 and the eighth as 8.
            ControllerManager.ErttForm.CbTestCmd.Items.Clear();
            ControllerManager.ErttForm.CbTestCmd.Items.Add("sendData ");
            ControllerManager.ErttForm.CbTestCmd.Items.Add("sendDataMeta ");
            ControllerManager.ErttForm.CbTestCmd.Items.Add("sendData with Basic Set toggle ON/OFF between rounds ");
            ControllerManager.ErttForm.CbTestCmd.Items.Add("sendDataMeta with Basic Set toggle ON/OFF between rounds ");
            ControllerManager.ErttForm.CbTestCmd.Items.Add("sendData with one group result frame (serial) at every round end ");
            ControllerManager.ErttForm.CbTestCmd.Items.Add("sendDataMeta with one group result frame (serial) at every round end ");
            ControllerManager.ErttForm.CbTestCmd.Items.Add("sendData with Basic Set toggle ON/OFF and one group result frame (serial) between rounds ");
            ControllerManager.ErttForm.CbTestCmd.Items.Add("sendDataMeta with Basic Set toggle ON/OFF and one group result frame (serial) between rounds ");
            // Preselects the third entry, which OnStartClick sends as command 3.
            ControllerManager.ErttForm.CbTestCmd.SelectedIndex = 2;

            // Sets whether the module-controlled group is available from the connected controller,
            // before the manager is created.
            OnControllerChanged();
            if (ErttManager == null)
                ErttManager = new ErttManager(ControllerManager, ControllerManager.ExceptionManager);
        }

        public void TxControlledByModuleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The delay, payload length and command controls apply only when the module drives
            // transmission, so their Enabled state follows this checkbox.
            ControllerManager.ErttForm.TxDelayNumericUpDown.Enabled = ControllerManager.ErttForm.TxControlledByModuleCheckBox.Checked;
            ControllerManager.ErttForm.PLengthNumericUpDown2.Enabled = ControllerManager.ErttForm.TxControlledByModuleCheckBox.Checked;
            ControllerManager.ErttForm.CbTestCmd.Enabled = ControllerManager.ErttForm.TxControlledByModuleCheckBox.Checked;
        }

        public void OnStartClick(object sender, EventArgs e)
        {
            // The same button starts a run when idle and stops one when running.
            if (!ErttManager.IsRunning)
            {
                if (!ControllerManager.ErttForm.RetransmissionCheckBox.Checked)
                {
                    // Turning retransmission off needs confirmation, and Cancel returns before the
                    // grid or the UART error label is cleared.
                    DialogResult r = MessageBox.Show(ControllerManager.MainForm, "WARNING: By disabling re-transmission you are about to make simulations of your Z-Wave communication\n\n" +
                        "that differs from the way an operational Z-Wave Network functions. \n\n" +
                        "Only serialapi_controller_static_single library must be used in this configuration.\n\n" +
                        "In an ordinary Z-Wave Network\n\n" +
                        "every command is re-transmitted up to 2 times if necessary. Please consult the User's Guide to the\n\n" +
                        "Z-Wave Reliability Test Tool for more information. Press OK to continue\n\n", "Enhanced Reliability Test Tool",MessageBoxButtons.OKCancel);
                    if (r == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // Old results are cleared even if the controller check below fails, which leaves
                // an empty grid and no run.
                ControllerManager.ErttForm.ReportDataGridView.Rows.Clear();
                ControllerManager.ErttForm.UartErrorsLabel.Text = "0";
                if (ControllerManager.DocumentModel != null
                    && ControllerManager.DocumentModel.Controller != null
                    && ControllerManager.DocumentModel.Controller.ConnectionStatus == Pridevex.ZWave.Enums.ConnectionStatuses.Opened)
                {
                    List<IDeviceInfo> devices = ControllerManager.Actions.CommonActions.GetSelectedDevices(true);
                    // When no device is selected, every included node of the controller is tested.
                    if (devices.Count == 0)
                    {
                        devices = ControllerManager.DocumentModel.Controller.IncludedNodes;
                    }
                    byte[] nodeIds= new byte[devices.Count];
                    for(int x = 0; x < nodeIds.Length; x++)
                    {
                        nodeIds[x] = devices[x].Id;
                        // Columns are the node id padded to three digits (node 5 shows as "005"),
                        // the device type, the last state and the error count; the last two start
                        // at 0 and are updated by PollTimerTick.
                        ControllerManager.ErttForm.ReportDataGridView.Rows.Add(new object[]{
                            nodeIds[x].ToString("000"),
                            devices[x].Type,
                            0,
                            0
                        });
                        // The Tag holds the node id as a byte, and PollTimerTick updates only rows
                        // whose Tag is a byte.
                        ControllerManager.ErttForm.ReportDataGridView.Rows[ControllerManager.ErttForm.ReportDataGridView.Rows.Count-1].Tag = nodeIds[x];
                    }
                               
                    // Mode follows the checked Basic Set radio button and stays 0 if none of the
                    // three is checked.
                    int mode = 0;                

                    if (ControllerManager.ErttForm.BasicSetVal0RadioButton.Checked)
                        mode = 0x00;
                    else if (ControllerManager.ErttForm.BasicSetVal255RadioButton.Checked)
                        mode = 0x01;
                    else if (ControllerManager.ErttForm.BasicSetVal0255RadioButton.Checked)
                        mode = 0x02;
                    
                    // Ack is always set. A checked retransmission box adds AutoRoute, otherwise
                    // NoRetransmission is added, and LowPower can be added on top; for example,
                    // retransmission and low power together give Ack | AutoRoute | LowPower.
                    Pridevex.ZWave.Enums.TransmitOptions txOptions = Pridevex.ZWave.Enums.TransmitOptions.Ack;
                    if(ControllerManager.ErttForm.RetransmissionCheckBox.Checked)
                        txOptions |= Pridevex.ZWave.Enums.TransmitOptions.AutoRoute;
                    else
                        txOptions |= Pridevex.ZWave.Enums.TransmitOptions.NoRetransmission;
                    if(ControllerManager.ErttForm.LowPowerCheckBox.Checked)
                        txOptions |= Pridevex.ZWave.Enums.TransmitOptions.LowPower;
                    
                    int iterations = (int)ControllerManager.ErttForm.TestIterationsNumericUpDown.Value;
                    // Run forever replaces the entered iteration count with int.MaxValue.
                    if (ControllerManager.ErttForm.RunForeverCheckBox.Checked)
                        iterations = int.MaxValue;

                    if(ControllerManager.ErttForm.TxControlledByModuleCheckBox.Checked)
                    {
                        // Removing the handler before adding it keeps it subscribed at most once
                        // across repeated starts, because delegates with the same target and
                        // method compare equal.
                        ControllerManager.DocumentModel.Controller.SerialApiTestEvent -= new SerialApiTestEventHandler(Controller_SerialApiTestEvent);
                        ControllerManager.DocumentModel.Controller.SerialApiTestEvent += new SerialApiTestEventHandler(Controller_SerialApiTestEvent);
                    }
                    // The command byte is SelectedIndex + 1, so the default selection gives 3. The
                    // delay and payload length are passed even when the module does not control
                    // transmission.
                    ErttManager.Start(ControllerManager.DocumentModel.Controller, nodeIds, mode, txOptions, iterations,ControllerManager.ErttForm.StopOnErrorCheckBox.Checked,ControllerManager.ErttForm.TxControlledByModuleCheckBox.Checked,
                        (byte)(ControllerManager.ErttForm.CbTestCmd.SelectedIndex+1),(int)ControllerManager.ErttForm.TxDelayNumericUpDown.Value,(int)ControllerManager.ErttForm.PLengthNumericUpDown2.Value);
                    
                }
            }
            else
            {
                // In module-controlled mode, the stop request is a SendZWaveTest call with zero
                // arguments and an empty payload. The manager itself is stopped only in
                // Controller_SerialApiTestEvent, when an event arrives whose TestState is not 2.
                if (ErttManager.IsTxControlledByModule)
                {
                    try
                    {
                        ControllerManager.DocumentModel.Controller.SendZWaveTest(0, 0, 0, 0,
                        Pridevex.ZWave.Enums.TransmitOptions.None, 0, new byte[0]);
                    }
                    catch (Exception ex)
                    {
                        // A failed send is only registered, so the run is not stopped here.
                        ControllerManager.ExceptionManager.RegisterException(ex);
                    }
                }
                else
                {
                    ErttManager.Stop();
                }
            }
        }

        private void Controller_SerialApiTestEvent(ZWave.Events.SerialApiTestEventArgs args)
        {
            if (ErttManager != null)
            {
                // State 2 carries results. A round report passes the failed nodes of the whole
                // round, and any other event passes one node's transmit status.
                if (args.TestState == 2)
                {
                    if (args.IsRoundReport)
                        ErttManager.AddTestResult(args.RoundFailedNodes);
                    else
                        ErttManager.AddTestResult(args.TestNodeId, args.TxStatus);
                }
                else
                {
                    if (ControllerManager.ErttForm != null && !ControllerManager.ErttForm.IsDisposed)
                    {
                        // Stop is queued onto the form's UI thread with BeginInvoke instead of
                        // being called on the event's thread; if the form is closed or disposed,
                        // the stop is skipped.
                        ControllerManager.ErttForm.BeginInvoke((EventHandler)delegate(object x, EventArgs y)
                        {
                            ErttManager.Stop();
                        });
                    }
                }
            }
        }

        public void PollTimerTick()
        {
            if (ErttManager != null)
            {
                // Setup controls and the stop-on-error option stay locked for as long as a run is
                // active.
                ControllerManager.ErttForm.SetupPanel.Enabled = !ErttManager.IsRunning;
                ControllerManager.ErttForm.StopOnErrorCheckBox.Enabled = !ErttManager.IsRunning;

                ControllerManager.ErttForm.UartErrorsLabel.Text = ErttManager.PacketUARTErrors.ToString();
                
                ControllerManager.ErttForm.PacketReceivedLabel.Text = ErttManager.PacketSendSuccess.ToString();
                ControllerManager.ErttForm.PacketSentLabel.Text = ErttManager.PacketsSent.ToString();
                foreach (DataGridViewRow row in ControllerManager.ErttForm.ReportDataGridView.Rows)
                {
                    if (row.Tag != null && row.Tag is byte)
                    {
                        byte nodeId = (byte)row.Tag;
                        TestRes testResult = ErttManager.GetTestRes(nodeId);
                        // Cell 2 shows the node's last state and cell 3 its error count, matching
                        // the columns added in OnStartClick.
                        row.Cells[2].Value = testResult.LastState.ToString();
                        row.Cells[3].Value = testResult.Errors.ToString();
                    }
                }

            }
        }

        public void OnControllerChanged()
        {
            // If the form, document model or an open controller is missing, the group keeps its
            // current state.
            if (ControllerManager.ErttForm != null && ControllerManager.DocumentModel != null &&
                ControllerManager.DocumentModel.Controller != null && ControllerManager.DocumentModel.Controller.ConnectionStatus == Pridevex.ZWave.Enums.ConnectionStatuses.Opened)
            {
                if (ControllerManager.DocumentModel.Controller.IsSupportedSerialApiCommand(0x95))//if Tx frame control / EX. Auto Tx
                    ControllerManager.ErttForm.TxControlGroup(true);
                else
                    ControllerManager.ErttForm.TxControlGroup(false);
            }
        }
    }
}
