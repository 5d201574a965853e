/*
 * Drives a firmware update form for the current device: it asks the device for its firmware update
 * meta data, shows the reply, then reads an Intel hex file, computes its checksum and sends it to
 * the device. Results from ControllerHAL reach the handlers subscribed in the constructor, and
 * these apply their changes to the form through BeginInvoke. The version recorded by the most
 * recent meta data reply (2 or 3) chooses which update routine the Update button runs and which
 * controls EnableControls shows. After a completed update, FwUpdateCompleteTime and WaitTime let
 * PollTimerTick probe the device later to see whether it restarted. isCanceled, set by Cancel and
 * cleared by each Update click, stops these follow-up sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pridevex.PCController.Classes;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.ZWaveXml.Classes;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.ZWaveXml.Generated;
using Pridevex.ZWave.ZWaveHAL.Actions;
using Pridevex.ZWave.ZWaveHAL.Actions.Trace;
using Pridevex.Framework;
using Pridevex.PCController.Controllers;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace Pridevex.PCController.Actions
{
    /// <summary>
    /// Holds the state of one update session; the constructor wires the HAL events, so the form's
    /// actions rely on one instance living for the whole session.
    /// </summary>
    public class FirmwareUpdateFormActions : BaseAction
    {        
        /// <summary>
        /// Taken from the controller's custom loader and also assigned to the base ActionsHAL, so
        /// both names refer to the same object.
        /// </summary>
        private ControllerViewActions ControllerHAL;
        /// <summary>
        /// Starts at 2 and is overwritten by whichever meta data reply arrives last; only 2 and 3
        /// lead to an update in OnUpdateButtonClick.
        /// </summary>
        private byte fwUpdateCmdClassVersion = 2;
        /// <summary>
        /// While true, the completion handler skips its follow-up send and PollTimerTick does
        /// nothing.
        /// </summary>
        private bool isCanceled = false;

        /// <summary>
        /// DateTime.MinValue means no poll is pending; any other value is the moment from which
        /// WaitTime is counted.
        /// </summary>
        public DateTime FwUpdateCompleteTime = DateTime.MinValue;

        /// <summary>
        /// Seconds PollTimerTick waits after FwUpdateCompleteTime; copied from the completion
        /// report and reset to 5 after a failed probe.
        /// </summary>
        public int WaitTime = 0;
        
        /// <summary>
        /// Passed as the duration argument of the form's ShowMessage for the queued-request notice.
        /// </summary>
        private int msgInterval = 3000;

        /// <summary>
        /// The HAL is initialized with the manager's log, exception and XML data managers before
        /// the five handlers are attached.
        /// </summary>
        public FirmwareUpdateFormActions(ControllerManager controller)
            : base(controller)
        {
            ControllerHAL = controller.CustomLoader.ControllerViewActions;
            ControllerHAL.Initialize(controller.LogManager, controller.ExceptionManager, controller.XmlDataManager);

            ControllerHAL.FirmwareMetaDataGetActionCompleted += new EventHandler<FirmwareMDGetEventArgs>(ControllerHAL_FirmwareMetaDataGetActionCompleted);
            ControllerHAL.FirmwareMetaDataGetV3ActionCompleted += new EventHandler<FirmwareMDGetV3EventArgs>(ControllerHAL_FirmwareMetaDataGetV3ActionCompleted);

            ControllerHAL.FirmwareMetaDataUpdateProgressChanged += new EventHandler<FirmwareMDUpdateProgressChangedEventArgs>(ControllerHAL_FirmwareMetaDataUpdateProgressChanged);
            ControllerHAL.FirmwareMetaDataUpdateCompleted += new EventHandler<FirmwareMDUpdateCompletedEventArgs>(ControllerHAL_FirmwareMetaDataUpdateCompleted);

            ControllerHAL.FirmwareMetaDataErrorReceived += new EventHandler<FirmwareMetaDataErrorReceivedEventArgs>(ControllerHAL_FirmwareMetaDataErrorReceived);

            this.ActionsHAL = ControllerHAL;
        }

        /// <summary>
        /// The field starts at 2, so a fresh instance shows the version 2 controls until a reply
        /// reports version 3.
        /// </summary>
        public void OnFormLoad(object sender, EventArgs e)
        {
            this.ControllerManager.FirmwareUpdateForm.EnableControls(fwUpdateCmdClassVersion);
        }
        /// <summary>
        /// Copies the chosen target's firmware id, as hex, into the update id box, so the id sent
        /// by UpdateV2 or UpdateV3 follows the list selection unless the user edits it.
        /// </summary>
        public void OnFirmwareTargetsListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.SelectedItem != null && ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.SelectedItem is FirmwareIdWrapper)
            {
                FirmwareIdWrapper fw = ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.SelectedItem as FirmwareIdWrapper;
                ControllerManager.FirmwareUpdateForm.FirmwareIdUpdateTextBox.Text = Tools.GetHex(fw.FirmwareId);
            }
        }

        /// <summary>
        /// Pairs a target number with its firmware id; ToString gives the list box text, "Target 1
        /// -&gt; Firmware Id:" followed by the id in hex. Target 0 holds the id from the main
        /// reply, and targets 1 and up come from the reply's FirmwareIds in order.
        /// </summary>
        private class FirmwareIdWrapper
        {
            public FirmwareIdWrapper(int firmwareTarget, byte[] firmwareId)
            {
                this.FirmwareTarget = firmwareTarget;
                this.FirmwareId = firmwareId;
            }

            public int FirmwareTarget { get; set; }
            public byte[] FirmwareId { get; set; }

            public override string ToString()
            {
                return "Target " + FirmwareTarget.ToString() + " -> Firmware Id:" + Tools.GetHex(FirmwareId);
            }
        }


        #region FIRMWARE METADATA GET

        /// <summary>
        /// The version is set to 3 before the form check, so the next Update click runs UpdateV3
        /// even when the form itself is not refreshed.
        /// </summary>
        void ControllerHAL_FirmwareMetaDataGetV3ActionCompleted(object sender, FirmwareMDGetV3EventArgs e)
        {
            fwUpdateCmdClassVersion = 3;
            if (ControllerManager.FirmwareUpdateForm != null && !ControllerManager.FirmwareUpdateForm.IsDisposed)
            {
                this.ControllerManager.FirmwareUpdateForm.BeginInvoke(new EventHandler(delegate(object x, EventArgs y)
                {
                    ControllerManager.FirmwareUpdateForm.LabelInfo.Text = "Command Class Firmware Update Meta Data: supported version 3";
                    ControllerManager.FirmwareUpdateForm.LabelInfo.ForeColor = Color.Black;
                    ControllerManager.FirmwareUpdateForm.LabelInfo.Visible = true;

                    ControllerManager.FirmwareUpdateForm.CurrentFwGroupBox1.Visible = true;

                    ControllerManager.FirmwareUpdateForm.ManufacturerIdTextBox.Text = Tools.GetHex(e.ManufacturerId);
                    ControllerManager.FirmwareUpdateForm.FirmwareIdTextBox.Text = Tools.GetHex(e.FirmwareId);
                    ControllerManager.FirmwareUpdateForm.ChecksumTextBox.Text = Tools.GetHex(e.Checksum);

                    // The check box and the label both mirror the reply's upgradable flag.
                    ControllerManager.FirmwareUpdateForm.FwUpgradableCheckBox1.Checked = e.FirmwareUpgradable;
                    if (e.FirmwareUpgradable)
                    {
                        ControllerManager.FirmwareUpdateForm.FwUpgradableLabel.Text = "Firmware Upgradable: Yes";
                    }
                    else if (!e.FirmwareUpgradable)
                    {
                        ControllerManager.FirmwareUpdateForm.FwUpgradableLabel.Text = "Firmware Upgradable: No";
                    }
                    else
                    {
                        ControllerManager.FirmwareUpdateForm.FwUpgradableLabel.Text = "Firmware Upgradable: <none>";
                    }

                    ControllerManager.FirmwareUpdateForm.NumOfTargetsTextBox.Text = Tools.GetHex(e.NumOfFirmwareTargets);
                    // The two bytes are read big-endian: bytes 0x00 and 0x28 give 0x0028, shown as
                    // 40.
                    ControllerManager.FirmwareUpdateForm.MaxFragmentSizeTextBox.Text = ((e.MaxFragmentSize[0] << 8) + (e.MaxFragmentSize[1])).ToString();

                    // The spin box is changed only when the reported size lies within its own
                    // range; otherwise it keeps its previous value, which UpdateV3 sends as the
                    // fragment size.
                    if (e.MaxFragmentSize != null && e.MaxFragmentSize.Length == 2)
                    {
                        int maxSize = ((e.MaxFragmentSize[0] << 8) + (e.MaxFragmentSize[1]));
                        if ((maxSize <= ControllerManager.FirmwareUpdateForm.FragmentSizeNumericUpDown.Maximum) && (maxSize >= ControllerManager.FirmwareUpdateForm.FragmentSizeNumericUpDown.Minimum))
                        {
                            ControllerManager.FirmwareUpdateForm.FragmentSizeNumericUpDown.Value = (e.MaxFragmentSize[0] << 8) + (e.MaxFragmentSize[1]);
                        }
                    }

                    // The target list is rebuilt from scratch; target 0 comes from the main
                    // firmware id and is selected, so UpdateV3 uses it unless the user picks
                    // another.
                    ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.Items.Clear();
                    FirmwareIdWrapper fw = new FirmwareIdWrapper(0, e.FirmwareId);
                    ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.Items.Add(fw);
                    ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.SelectedIndex = 0;

                    // Each extra id becomes a list entry numbered i + 1 and is also joined into
                    // the ids text box; two extra ids give entries Target 1 and Target 2 and two
                    // hex values separated by ", ".
                    if (e.FirmwareIds != null)
                    {
                        string[] hexFirmwareIds = new string[e.FirmwareIds.Count];
                        for (int i = 0; i < e.FirmwareIds.Count; i++)
                        {
                            hexFirmwareIds[i] = Tools.GetHex(e.FirmwareIds[i]);
                            fw = new FirmwareIdWrapper(i + 1, e.FirmwareIds[i]);
                            ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.Items.Add(fw);
                        }

                        ControllerManager.FirmwareUpdateForm.FirmwareIdsTextBox.Text = string.Join(", ", hexFirmwareIds);
                    }

                    ControllerManager.FirmwareUpdateForm.FwUpdateGroupBox.Visible = true;
                    ControllerManager.FirmwareUpdateForm.EnableControls(fwUpdateCmdClassVersion);

                }));
            }

        }

        /// <summary>
        /// Copies the reported range and position to the progress bar on the form's thread.
        /// </summary>
        private void ControllerHAL_FirmwareMetaDataUpdateProgressChanged(object sender, FirmwareMDUpdateProgressChangedEventArgs e)
        {
            if (ControllerManager.FirmwareUpdateForm != null && !ControllerManager.FirmwareUpdateForm.IsDisposed)
            {
                ControllerManager.FirmwareUpdateForm.BeginInvoke(new EventHandler(delegate(object x, EventArgs y)
                {
                    // Minimum and Maximum are set before Value so that the new value is checked
                    // against the new range rather than the old one.
                    this.ControllerManager.FirmwareUpdateForm.FwuProgressBar.Minimum = e.Minimum;
                    this.ControllerManager.FirmwareUpdateForm.FwuProgressBar.Maximum = e.Maximum;
                    this.ControllerManager.FirmwareUpdateForm.FwuProgressBar.Value = e.Current;

                }));

            }
        }

        /// <summary>
        /// WaitTime is stored for every completion, even when no poll is scheduled.
        /// </summary>
        private void ControllerHAL_FirmwareMetaDataUpdateCompleted(object sender, FirmwareMDUpdateCompletedEventArgs e)
        {
            WaitTime = e.WaitTime;
            // Only a wait from 1 to 65534 schedules a follow-up; 0 and 65535 clear any pending
            // poll.
            if ((e.WaitTime > 0) && (e.WaitTime != 65535))
            {
                // A node that is listening, has its command queue overridden or has either FLiRS
                // security flag set gets a timestamp, so PollTimerTick probes it once WaitTime
                // seconds have passed.
                if ((ControllerManager.DocumentModel.CurrentDevice.IsListening || ControllerManager.DocumentModel.CurrentDevice.IsCommandQueueOverrided || (ControllerManager.DocumentModel.CurrentDevice.Security & NodeFormActions.SecurityFlirs1000ms) != 0) || (ControllerManager.DocumentModel.CurrentDevice.Security & NodeFormActions.SecurityFlirs250ms) != 0)
                {
                    FwUpdateCompleteTime = DateTime.Now;
                }
                else
                {
                    // For any other node no poll is scheduled; instead a one-byte zero payload is
                    // passed to SendDataWrapper in delaying mode, unless the user has canceled.
                    FwUpdateCompleteTime = DateTime.MinValue;

                    if (!isCanceled)
                    {
                        ControllerHAL.SendDataWrapper(ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.CurrentDevice, new byte[1], SubstituteModes.Delaying);
                    }
                }
            }
            else
            {
                FwUpdateCompleteTime = DateTime.MinValue;
            }

            // Re-enabling here also restores the Update button that UpdateV2 or UpdateV3 disabled,
            // and the Cancel button that OnCancelButtonClick disabled.
            if (ControllerManager.FirmwareUpdateForm != null && !ControllerManager.FirmwareUpdateForm.IsDisposed)
            {
                this.ControllerManager.FirmwareUpdateForm.BeginInvoke(new EventHandler(delegate(object y, EventArgs x)
                {
                    this.ControllerManager.FirmwareUpdateForm.UpdateButton.Enabled = true;
                    this.ControllerManager.FirmwareUpdateForm.FwuCancelButton.Enabled = true;
                }));

            }
            // The status is shown as two hex digits before the message: status 3 gives "[0x03] "
            // followed by the text.
            ControllerManager.ShowMessage("[0x" + e.Status.ToString("X2")  + "] " + e.Message, false);
        }

        /// <summary>
        /// Errors pass true to ShowMessage, while completion reports pass false.
        /// </summary>
        private void ControllerHAL_FirmwareMetaDataErrorReceived(object sender, FirmwareMetaDataErrorReceivedEventArgs e)
        {
            ControllerManager.ShowMessage(e.Message, true);
        }

        /// <summary>
        /// Fills the same fields as the version 3 handler but without the upgradable flag, fragment
        /// size or extra targets, so the list holds only target 0.
        /// </summary>
        private void ControllerHAL_FirmwareMetaDataGetActionCompleted(object sender, FirmwareMDGetEventArgs e)
        {
            fwUpdateCmdClassVersion = 2;
            if (ControllerManager.FirmwareUpdateForm != null && !ControllerManager.FirmwareUpdateForm.IsDisposed)
            {
                this.ControllerManager.FirmwareUpdateForm.BeginInvoke(new EventHandler(delegate(object x, EventArgs y)
                {
                    ControllerManager.FirmwareUpdateForm.LabelInfo.Text = "Command Class Firmware Update Meta Data: supported version 2";
                    ControllerManager.FirmwareUpdateForm.LabelInfo.ForeColor = Color.Black;
                    ControllerManager.FirmwareUpdateForm.LabelInfo.Visible = true;

                    ControllerManager.FirmwareUpdateForm.CurrentFwGroupBox1.Visible = true;

                    ControllerManager.FirmwareUpdateForm.ManufacturerIdTextBox.Text = Tools.GetHex(e.ManufacturerId);
                    ControllerManager.FirmwareUpdateForm.FirmwareIdTextBox.Text = Tools.GetHex(e.FirmwareId);
                    ControllerManager.FirmwareUpdateForm.ChecksumTextBox.Text = Tools.GetHex(e.Checksum);

                    ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.Items.Clear();
                    FirmwareIdWrapper fw = new FirmwareIdWrapper(0, e.FirmwareId);
                    ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.Items.Add(fw);
                    ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.SelectedIndex = 0;

                    ControllerManager.FirmwareUpdateForm.FwUpdateGroupBox.Visible = true;

                    ControllerManager.FirmwareUpdateForm.EnableControls(fwUpdateCmdClassVersion);


                }));
            }
        }

        /// <summary>
        /// Does nothing when the device's supported command classes are null; otherwise it looks
        /// for the firmware update command class id among them.
        /// </summary>
        public void GetFirmwareUpdateMdInfo()
        {
            if (ControllerManager.DocumentModel.CurrentDevice.SupportedCommandClasses != null)
            {
                bool firmwareUpdateExists = false;
                foreach (byte cc in ControllerManager.DocumentModel.CurrentDevice.SupportedCommandClasses)
                {
                    if (cc == COMMAND_CLASS_FIRMWARE_UPDATE_MD_V2.ID)
                    {
                        firmwareUpdateExists = true;
                        break;
                    }
                }

                // The label is first set to "not supported" with the update group hidden; a reply
                // handler queued later on the form's thread overwrites these fields when the
                // device answers.
                ControllerManager.FirmwareUpdateForm.BeginInvoke(new EventHandler(delegate(object e, EventArgs x) {

                    ControllerManager.FirmwareUpdateForm.LabelInfo.Text = "Command Class Firmware Update Meta Data: is not supported";
                    ControllerManager.FirmwareUpdateForm.LabelInfo.ForeColor = Color.Red;
                    ControllerManager.FirmwareUpdateForm.LabelInfo.Visible = true;
                    ControllerManager.FirmwareUpdateForm.FwUpdateGroupBox.Visible = false;


                }));

                if (firmwareUpdateExists)
                {
                    // The reply arrives through one of the two Get handlers, and that handler sets
                    // the command class version.
                    ControllerManager.DoAction(new ProcedureCaller<IController, IDeviceInfo>(ControllerHAL.FirmwareMetaDataGetAction), new object[] { ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.CurrentDevice }, Properties.Resources.MsgFirmwareMetaDataGet, true, 0, true);

                    // A node that is not listening, not queue-overridden and has neither FLiRS
                    // flag gets a notice that the request was queued for it.
                    if (!((ControllerManager.DocumentModel.CurrentDevice.IsListening || ControllerManager.DocumentModel.CurrentDevice.IsCommandQueueOverrided || (ControllerManager.DocumentModel.CurrentDevice.Security & NodeFormActions.SecurityFlirs1000ms) != 0) || (ControllerManager.DocumentModel.CurrentDevice.Security & NodeFormActions.SecurityFlirs250ms) != 0))
                    {
                        ControllerManager.FirmwareUpdateForm.ShowMessage(string.Format("Selected Node is non-listenong. Request added to command queue for Node {0}.", ControllerManager.DocumentModel.CurrentDevice.Id), msgInterval);
                    }
                }
            }
        }

        public void OnGetButtonClick(object sender, EventArgs e)
        {
        
           GetFirmwareUpdateMdInfo();
        }

        #endregion


        #region FIRMWARE UPDATE

        /// <summary>
        /// If the dialog is canceled, path stays empty, so File.Exists is false, no checksum is
        /// computed and the file name box is cleared.
        /// </summary>
        public void OnBrowseButtonClick(object sender, EventArgs e)
        {
            if (ControllerManager.FirmwareUpdateForm != null && !ControllerManager.FirmwareUpdateForm.IsDisposed)
            {
                String path = "";
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Filter = "Intel hex files (*.hex)|*.hex|All files (*.*)|*.*";
                    openFileDialog.FilterIndex = 1;

                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        path = openFileDialog.FileName;
                    }
                }

                if (File.Exists(path))
                {
                    // Reads the hex file with 0xFF as fill, flattens it to one byte array and
                    // shows the CRC of that array. UpdateV2 and UpdateV3 repeat these steps, so
                    // for the same file the checksum they send matches the one shown here.
                    SortedList<short, List<byte>> intelHex = HexFileHelper.ReadIntelHexFile(path, 0xFF);
                    byte[] blob = HexFileHelper.GetBytes(intelHex, 0xFF);
                    ushort crc = ControllerHAL.CalcCrc16(new List<byte>(blob));

                    ControllerManager.FirmwareUpdateForm.ChecksumUpdateTextBox.Text = Tools.ToHexString(crc);
                                                 
                }

                ControllerManager.FirmwareUpdateForm.FileNameTextBox.Text = path;
            }
        }        

        /// <summary>
        /// isCanceled is cleared first so that an earlier cancel does not suppress this run's
        /// follow-up. A version other than 2 or 3 starts no update, although the queue notice below
        /// can still appear.
        /// </summary>
        public void OnUpdateButtonClick(object sender, EventArgs e)
        {
            this.isCanceled = false;
            if (ControllerManager.FirmwareUpdateForm != null && !ControllerManager.FirmwareUpdateForm.IsDisposed)
            {
                if (fwUpdateCmdClassVersion == 2)
                {
                    UpdateV2();
                }
                else if (fwUpdateCmdClassVersion == 3)
                {
                    UpdateV3();
                }

                if (!((ControllerManager.DocumentModel.CurrentDevice.IsListening || ControllerManager.DocumentModel.CurrentDevice.IsCommandQueueOverrided || (ControllerManager.DocumentModel.CurrentDevice.Security & NodeFormActions.SecurityFlirs1000ms) != 0) || (ControllerManager.DocumentModel.CurrentDevice.Security & NodeFormActions.SecurityFlirs250ms) != 0))
                {
                    ControllerManager.FirmwareUpdateForm.ShowMessage(string.Format("Selected Node is non-listenong. Request added to command queue for Node {0}.", ControllerManager.DocumentModel.CurrentDevice.Id), msgInterval);
                }

            }
        }

        /// <summary>
        /// Requires a file name that exists and an id text of at least five characters, as in "XX
        /// XX".
        /// </summary>
        private void UpdateV2()
        {
            bool inputValid = !string.IsNullOrEmpty(ControllerManager.FirmwareUpdateForm.FileNameTextBox.Text)
                        && !string.IsNullOrEmpty(ControllerManager.FirmwareUpdateForm.FirmwareIdUpdateTextBox.Text)
                        && ControllerManager.FirmwareUpdateForm.FirmwareIdUpdateTextBox.Text.Length >= 5 //5 = XX XX
                        && File.Exists(ControllerManager.FirmwareUpdateForm.FileNameTextBox.Text);
            if (inputValid)
            {
                // The Update button is disabled before parsing. If the id is not 2 bytes, nothing
                // is sent and it is enabled again; else the completion handler enables it again.
                ControllerManager.FirmwareUpdateForm.UpdateButton.Enabled = false;


                // Spaces are removed before parsing: "01 02" becomes "0102" and then two bytes.
                // The manufacturer id is checked only by the length test below.
                byte[] manufacturerId = Tools.FromHexString(ControllerManager.FirmwareUpdateForm.ManufacturerIdTextBox.Text.Replace(" ", ""));
                byte[] fwId = Tools.FromHexString(ControllerManager.FirmwareUpdateForm.FirmwareIdUpdateTextBox.Text.Replace(" ", ""));

                if (manufacturerId.Length == 2 && fwId.Length == 2)
                {
                    SortedList<short, List<byte>> intelHex = HexFileHelper.ReadIntelHexFile(ControllerManager.FirmwareUpdateForm.FileNameTextBox.Text, 0xFF);
                    byte[] blob = HexFileHelper.GetBytes(intelHex, 0xFF);
                    ushort crc = ControllerHAL.CalcCrc16(new List<byte>(blob));

                    ControllerManager.FirmwareUpdateForm.ChecksumUpdateTextBox.Text = Tools.ToHexString(crc);

                    // Arguments follow the order blob, manufacturer id bytes, firmware id bytes,
                    // then the CRC high byte and low byte: CRC 0x1A2B gives 0x1A and 0x2B.
                    ControllerManager.DoAction(new ProcedureCaller<IController, IDeviceInfo, byte[], byte, byte, byte, byte, byte, byte>(ControllerHAL.FirmwareMetaDataUpdateAction),
                        new object[] { ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.CurrentDevice, blob, manufacturerId[0], manufacturerId[1], fwId[0], fwId[1], (byte)(crc >> 8), (byte)(crc & 0xff)            },
                        Properties.Resources.MsgFirmwareMetaDataUpdate, true, 0, true);
                }
                else
                {
                    ControllerManager.FirmwareUpdateForm.UpdateButton.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Unlike UpdateV2, this also requires a manufacturer id text of at least five characters
        /// and a selected target.
        /// </summary>
        private void UpdateV3()
        {
            bool inputValid = !string.IsNullOrEmpty(ControllerManager.FirmwareUpdateForm.FileNameTextBox.Text)
                        && !string.IsNullOrEmpty(ControllerManager.FirmwareUpdateForm.FirmwareIdUpdateTextBox.Text)
                        && !string.IsNullOrEmpty(ControllerManager.FirmwareUpdateForm.ManufacturerIdTextBox.Text)
                        && ControllerManager.FirmwareUpdateForm.ManufacturerIdTextBox.Text.Length >= 5 //5 = XX XX
                        && ControllerManager.FirmwareUpdateForm.FirmwareIdUpdateTextBox.Text.Length >= 5 //5 = XX XX
                        && File.Exists(ControllerManager.FirmwareUpdateForm.FileNameTextBox.Text);
            if (inputValid)
            {
                ControllerManager.FirmwareUpdateForm.UpdateButton.Enabled = false;

                byte[] manufacturerId = Tools.FromHexString(ControllerManager.FirmwareUpdateForm.ManufacturerIdTextBox.Text.Replace(" ", ""));
                byte[] fwId = Tools.FromHexString(ControllerManager.FirmwareUpdateForm.FirmwareIdUpdateTextBox.Text.Replace(" ", ""));

                // The target number comes from the list selection. The id sent is whatever is in
                // the text box, which the selection handler normally fills.
                FirmwareIdWrapper selectedFw = (FirmwareIdWrapper)ControllerManager.FirmwareUpdateForm.FirmwareTargetsListBox.SelectedItem;

                if (manufacturerId.Length == 2 && fwId.Length == 2 && selectedFw != null)
                {
                    SortedList<short, List<byte>> intelHex = HexFileHelper.ReadIntelHexFile(ControllerManager.FirmwareUpdateForm.FileNameTextBox.Text, 0xFF);
                    byte[] blob = HexFileHelper.GetBytes(intelHex, 0xFF);
                    ushort crc = ControllerHAL.CalcCrc16(new List<byte>(blob));
                    ControllerManager.FirmwareUpdateForm.ChecksumUpdateTextBox.Text = Tools.ToHexString(crc);

                    // Adds the target number as one byte and the fragment size split big-endian: a
                    // size of 40 gives 0x00 and 0x28.
                    ControllerManager.DoAction(new ProcedureCaller<IController, IDeviceInfo, byte[], byte, byte, byte, byte, byte, byte, byte, byte, byte>(ControllerHAL.FirmwareMetaDataUpdateV3Action),
                        new object[] { ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.CurrentDevice, blob, manufacturerId[0], manufacturerId[1], fwId[0], fwId[1], (byte)(crc >> 8), (byte)(crc & 0xff), (byte)selectedFw.FirmwareTarget, (byte)(((int)ControllerManager.FirmwareUpdateForm.FragmentSizeNumericUpDown.Value) >> 8), (byte)((int)ControllerManager.FirmwareUpdateForm.FragmentSizeNumericUpDown.Value) },
                        Properties.Resources.MsgFirmwareMetaDataUpdate, true, 0, true);
                }
                else
                {
                    ControllerManager.FirmwareUpdateForm.UpdateButton.Enabled = true;
                }
            }
        }


        /// <summary>
        /// isCanceled is set before the HAL is asked to cancel, so a completion report handled
        /// after this point skips the wake-up send and stops polling. The completion handler
        /// enables the Cancel button again.
        /// </summary>
        public void OnCancelButtonClick(object sender, EventArgs e)
        {
            isCanceled = true;
            ControllerHAL.FirmwareMetaDataUpdateCancel();
            ControllerManager.FirmwareUpdateForm.BeginInvoke(new EventHandler(delegate(object y, EventArgs x)
            {
                ControllerManager.FirmwareUpdateForm.FwuCancelButton.Enabled = false;
            }));
        }

        /// <summary>
        /// Does nothing unless a poll is pending and WaitTime seconds have passed since
        /// FwUpdateCompleteTime. For example, with WaitTime 30, ticks in the first 30 seconds do
        /// nothing.
        /// </summary>
        public void PollTimerTick()
        {
            if (ControllerHAL != null && !isCanceled)
            {

                if (FwUpdateCompleteTime != DateTime.MinValue)
                {
                    if ((DateTime.Now - FwUpdateCompleteTime).TotalSeconds >= WaitTime)
                    {
                        // The probe is one zero byte sent to the node id in delaying mode.
                        // TransmitComplete_OK logs the restart and clears the pending poll.
                        TransmitStatuses status = ControllerHAL.SendCommand(ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.CurrentDevice.Id, new byte[] { 0 }, SubstituteModes.Delaying);

                        if (status == TransmitStatuses.TransmitComplete_OK)
                        {
                            ControllerManager.LogManager.LogMessage("Firmware Update Completed. The device restarted.");
                            FwUpdateCompleteTime = DateTime.MinValue;
                        }
                        else
                        {
                            // On any other status the clock restarts with a 5 second wait, so
                            // probing repeats every 5 seconds until a probe succeeds or the user
                            // cancels.
                            FwUpdateCompleteTime = DateTime.Now;
                            WaitTime = 5;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
