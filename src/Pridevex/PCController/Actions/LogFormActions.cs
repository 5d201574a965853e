/*
 * Feeds a log window from the controller's log managers. Each PollTimerTick pulls pending text and
 * a queue of packets. The text is appended to a text box, and the packets become six-column rows
 * of a data table whose columns BindData creates when the form loads. The text is trimmed once it
 * reaches 10000 characters, and the table is cleared past 500 rows and refilled from a rolling
 * buffer of recent packets. Closing the form only hides it, and a list-change handler can mirror a
 * ZWave log source into the same table and raise LogReceive.
 */
using System;
using System.Windows.Forms;
using Pridevex.PCController.Classes;
using Pridevex.PCController.Controllers;
using Pridevex.ZWave.Logging;
using System.ComponentModel;
using Pridevex.ZWave.CommandClasses;
using System.Data;
using System.Collections;
using System.Collections.Generic;

namespace Pridevex.PCController.Actions
{
    public class LogFormActions : BaseAction
    {
        /// <summary>
        /// Rolling buffer of row arrays for the latest packets, capped at 100. The refill in
        /// WritePackets dequeues every entry, so the buffer is empty afterwards and rebuilds from
        /// later packets.
        /// </summary>
        private Queue<object[]> recentPackets = new Queue<object[]>(100);

        public LogFormActions(ControllerManager controller)
            : base(controller)
        {
        }

        public void OnFormLoad(object sender, EventArgs e)
        {
            // Columns must exist before packets arrive, because WritePackets adds rows only when
            // the table has at least six columns. This should run once per table, since DataTable
            // rejects a second column with the same name.
            BindData();
            OnDocumentModelStateChanged();
        }

        public delegate void LogReceiveHandler(object sender, ListChangedEventArgs e);
        public event LogReceiveHandler LogReceive;

        /// <summary>
        /// Raises LogReceive only when it has subscribers; LogDataSource_ListChanged passes the
        /// source list as sender.
        /// </summary>
        protected void OnLogReceive(object sender, ListChangedEventArgs e)
        {
            if (LogReceive != null)
            {
                LogReceive(sender, e);
            }
        }

        #region Event Handlers
        public void PollTimerTick()
        {
            // Text is written before packets on each tick; both writers do nothing while the form
            // is null or disposed.
            WriteMessage(ControllerManager.LogManager.Get());
            WritePackets(ControllerManager.LogPacketManager.Get());
        }

        private void WriteMessage(string message)
        {
            if (ControllerManager.LogForm != null && !ControllerManager.LogForm.IsDisposed)
            {
                // A message over 10000 characters replaces the whole box instead of being
                // appended.
                if (message.Length > 10000)
                {
                    ControllerManager.LogForm.txtLog.Text = message;
                } //if
                else
                {
                    // Once the box holds 10000 or more characters, the first 7000 are dropped
                    // before appending. For example, 10500 characters keep the last 3500 followed
                    // by the new message.
                    if (ControllerManager.LogForm.txtLog.Text.Length >= 10000)
                    {
                        ControllerManager.LogForm.txtLog.Text = ControllerManager.LogForm.txtLog.Text.Substring(7000) + message;
                    } //if
                    else
                        ControllerManager.LogForm.txtLog.AppendText(message);
                } //else
            }//if
        }//EventHandler

        public void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            ControllerManager.MainForm.LogToolStripMenuItem.Checked = false;
            ControllerManager.LogForm.Hide();
            // Cancelling the close keeps the form alive so the menu can show it again. A disposed
            // form would make the IsDisposed checks skip all further output.
            e.Cancel = true;
        }

        public void OnDocumentModelStateChanged(object sender, System.EventArgs e)
        {
            OnDocumentModelStateChanged();
        }

        delegate void OnDocumentModelStateChangedDelegate();
        private void OnDocumentModelStateChanged()
        {
            if (ControllerManager.LogForm != null && !ControllerManager.LogForm.IsDisposed)
            {
                if (ControllerManager.LogForm.InvokeRequired)
                {
                    // Called off the UI thread, this re-posts the same method to the form's thread
                    // with BeginInvoke, so the caller does not wait.
                    ControllerManager.LogForm.BeginInvoke(new OnDocumentModelStateChangedDelegate(OnDocumentModelStateChanged));
                } 
                else
                {
                }
            }
        }
        #endregion

        private void BindData()
        {
            DataColumn isPutColumn = new DataColumn("IsPut", typeof(bool));
            DataColumn isRequestColumn = new DataColumn("IsRequest", typeof(bool));
            DataColumn timeColumn = new DataColumn("Time", typeof(DateTime));
            DataColumn applicationStringColumn = new DataColumn("ApplicationString", typeof(string));
            DataColumn parameterStringColumn = new DataColumn("ParameterString", typeof(string));
            // Rows.Add(object[]) fills columns by position, so this column order must match the
            // value order in WritePackets and LogDataSource_ListChanged.
            DataColumn payloadColumn = new DataColumn("Payload", typeof(byte[]));

            ControllerManager.LogForm.logViewControl.DataTable.Columns.Add(isPutColumn);
            ControllerManager.LogForm.logViewControl.DataTable.Columns.Add(isRequestColumn);
            ControllerManager.LogForm.logViewControl.DataTable.Columns.Add(timeColumn);
            ControllerManager.LogForm.logViewControl.DataTable.Columns.Add(applicationStringColumn);
            ControllerManager.LogForm.logViewControl.DataTable.Columns.Add(parameterStringColumn);
            ControllerManager.LogForm.logViewControl.DataTable.Columns.Add(payloadColumn);            
        }

        private void WritePackets(Queue<LogPacket> logPackets)
        {
            if (ControllerManager.LogForm != null && !ControllerManager.LogForm.IsDisposed)
            {
                // Past 500 rows the table is cleared and refilled with up to 100 buffered rows
                // before the new ones are added. For example, 501 rows plus 3 new packets leave at
                // most 103 rows.
                if (ControllerManager.LogForm.logViewControl.DataTable.Rows.Count > 500)
                {
                    ControllerManager.LogForm.logViewControl.DataTable.Rows.Clear();
                    while (recentPackets.Count > 0)
                        ControllerManager.LogForm.logViewControl.DataTable.Rows.Add(recentPackets.Dequeue());
                }
                // Add new rows.
                while (logPackets.Count > 0)
                {
                    LogPacket logPacket = logPackets.Dequeue();
                    // Values are listed in the same order as the columns from BindData.
                    object[] packetData = { logPacket.IsPut, logPacket.IsRequest, logPacket.Time, logPacket.ApplicationString, logPacket.ParameterString, logPacket.Payload };
                    {
                        // Keep the last 100 packets to refill the table after it is cleared
                        if (recentPackets.Count == 100) 
                        {
                            // Drops the oldest entry so the buffer never exceeds 100 rows.
                            recentPackets.Dequeue();
                        }
                        recentPackets.Enqueue(packetData);
                    }
                    // Every packet enters the buffer, but a row is added only while the form
                    // exists and BindData has added the six columns.
                    if (ControllerManager.LogForm != null && !ControllerManager.LogForm.IsDisposed &&
                        ControllerManager.LogForm.logViewControl.DataTable != null &&
                        ControllerManager.LogForm.logViewControl.DataTable.Columns.Count >= 6)
                    {
                        ControllerManager.LogForm.logViewControl.DataTable.Rows.Add(packetData);
                    }
                }
            }
        }
        #region Logging Event Handler

        /// <summary>
        /// Mirrors ZWaveManager.LogDataSource into the table; only ItemAdded and Reset act, and
        /// every other change type is ignored.
        /// </summary>
        private void LogDataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // The new item is read at e.NewIndex in the source list and copied into a row
                    // in column order.
                    ControllerManager.LogForm.logViewControl.DataTable.Rows.Add(new object[] { ControllerManager.ZWaveManager.LogDataSource[e.NewIndex].IsPut,
                                                                                                ControllerManager.ZWaveManager.LogDataSource[e.NewIndex].IsRequest,
                                                                                                ControllerManager.ZWaveManager.LogDataSource[e.NewIndex].Time,
                                                                                                ControllerManager.ZWaveManager.LogDataSource[e.NewIndex].ApplicationString,
                                                                                                ControllerManager.ZWaveManager.LogDataSource[e.NewIndex].ParameterString,
                                                                                                ControllerManager.ZWaveManager.LogDataSource[e.NewIndex].Payload });
                    // Subscribers are notified only after the row has been added.
                    OnLogReceive(ControllerManager.ZWaveManager.LogDataSource, e);
                    break;
                case ListChangedType.ItemChanged:
                    break;
                case ListChangedType.ItemDeleted:
                    break;                
                case ListChangedType.ItemMoved:
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                    break;
                case ListChangedType.PropertyDescriptorChanged:
                    break;
                case ListChangedType.PropertyDescriptorDeleted:
                    break;
                case ListChangedType.Reset:
                    // A reset clears the table and rebuilds it from every packet in the source
                    // list.
                    ControllerManager.LogForm.logViewControl.DataTable.Rows.Clear();
                    foreach (LogPacket packet in ControllerManager.ZWaveManager.LogDataSource)
                    {
                        ControllerManager.LogForm.logViewControl.DataTable.Rows.Add(new object[] { packet.IsPut,
                                     packet.IsRequest,
                                     packet.Time,
                                      packet.ApplicationString,
                                     packet.ParameterString,
                                     packet.Payload });
                    }
                    break;
            }
        }

        #endregion
    }
}
