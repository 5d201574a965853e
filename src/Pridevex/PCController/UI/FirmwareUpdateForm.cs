/*
 * Lays out the firmware update view: a Get button and info label at the top, then a Current
 * Firmware group and an Update Firmware group that both start hidden, and a message line at the
 * bottom. The controls are public fields, so other code can fill them and read them.
 * EnableControls switches the version 3 fields on or off by command class version. ShowMessage
 * works with messageTimer to show a message that hides itself.
 */
using System;
using System.Windows.Forms;

using Pridevex.PCController.Classes;

namespace Pridevex.PCController.UI
{
	/// <summary>
	/// Over-the-air firmware update view: Get reads the node's firmware meta data into the current
	/// firmware box, then a file is browsed and sent with Update; Cancel stops a running update.
	/// </summary>
	public class FirmwareUpdateForm : Pridevex.PCController.Classes.DockableView
	{
		public System.Windows.Forms.Button GetButton;
		public System.Windows.Forms.Label LabelInfo;
		public System.Windows.Forms.GroupBox CurrentFwGroupBox1;
		private System.Windows.Forms.Label labelManufacturerId;
		public System.Windows.Forms.TextBox ManufacturerIdTextBox;
		private System.Windows.Forms.Label labelFirmwareId;
		public System.Windows.Forms.TextBox FirmwareIdTextBox;
		private System.Windows.Forms.Label labelChecksum;
		public System.Windows.Forms.TextBox ChecksumTextBox;
		/// <summary>
		/// AutoCheck is off, so clicks do not change this box; only code that sets Checked does.
		/// </summary>
		public System.Windows.Forms.CheckBox FwUpgradableCheckBox1;
		public System.Windows.Forms.Label FwUpgradableLabel;
		private System.Windows.Forms.Label labelNumOfTargets;
		public System.Windows.Forms.TextBox NumOfTargetsTextBox;
		private System.Windows.Forms.Label labelMaxFragmentSize;
		public System.Windows.Forms.TextBox MaxFragmentSizeTextBox;
		private System.Windows.Forms.Label labelFirmwareIds;
		public System.Windows.Forms.TextBox FirmwareIdsTextBox;
		public System.Windows.Forms.GroupBox FwUpdateGroupBox;
		private System.Windows.Forms.Label labelTargets;
		public System.Windows.Forms.ListBox FirmwareTargetsListBox;
		private System.Windows.Forms.Label labelFirmwareIdUpdate;
		public System.Windows.Forms.TextBox FirmwareIdUpdateTextBox;
		private System.Windows.Forms.Label labelFragmentSize;
		/// <summary>
		/// Fragment size ranges from 1 to 65535 and defaults to 40.
		/// </summary>
		public System.Windows.Forms.NumericUpDown FragmentSizeNumericUpDown;
		private System.Windows.Forms.Label labelFileName;
		public System.Windows.Forms.TextBox FileNameTextBox;
		public System.Windows.Forms.Button BrowseButton;
		private System.Windows.Forms.Label labelChecksumUpdate;
		public System.Windows.Forms.TextBox ChecksumUpdateTextBox;
		public System.Windows.Forms.Button UpdateButton;
		public System.Windows.Forms.Button FwuCancelButton;
		public System.Windows.Forms.ProgressBar FwuProgressBar;
		private System.Windows.Forms.Label labelMessage;
		/// <summary>
		/// Hides the message label when the duration given to ShowMessage has passed.
		/// </summary>
		private System.Windows.Forms.Timer messageTimer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FirmwareUpdateForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The targets list, the fragment size and the v3 meta data fields apply to Firmware Update
		/// Meta Data version 3 only.
		/// </summary>
		public void EnableControls(byte cmdClassVersion)
		{
			// Any version of 3 or more counts, so 4 enables these controls and 2 disables them;
			// disabled controls stay visible.
			bool isV3 = cmdClassVersion >= 3;
			FirmwareTargetsListBox.Enabled = isV3;
			FragmentSizeNumericUpDown.Enabled = isV3;
			NumOfTargetsTextBox.Enabled = isV3;
			MaxFragmentSizeTextBox.Enabled = isV3;
			FirmwareIdsTextBox.Enabled = isV3;
		}

		/// <summary>
		/// Shows the text under the update box for the given number of milliseconds.
		/// </summary>
		public void ShowMessage(string text, int durationMs)
		{
			// Stopping first restarts the countdown, so a second message shown while one is up
			// stays for its own full duration rather than being hidden by the earlier tick.
			messageTimer.Stop();
			labelMessage.Text = text;
			labelMessage.Visible = true;
			// The timer rejects an interval below 1, so a duration of 0 or less throws here, after
			// the label is already visible.
			messageTimer.Interval = durationMs;
			messageTimer.Start();
		}

		private void messageTimer_Tick(object sender, EventArgs e)
		{
			// Stopping makes the tick one-shot; the text stays in the label and is only hidden.
			messageTimer.Stop();
			labelMessage.Visible = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns messageTimer, which InitializeComponent creates with it, so
			// disposing it also disposes the timer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.GetButton = new System.Windows.Forms.Button();
			this.LabelInfo = new System.Windows.Forms.Label();
			this.CurrentFwGroupBox1 = new System.Windows.Forms.GroupBox();
			this.labelManufacturerId = new System.Windows.Forms.Label();
			this.ManufacturerIdTextBox = new System.Windows.Forms.TextBox();
			this.labelFirmwareId = new System.Windows.Forms.Label();
			this.FirmwareIdTextBox = new System.Windows.Forms.TextBox();
			this.labelChecksum = new System.Windows.Forms.Label();
			this.ChecksumTextBox = new System.Windows.Forms.TextBox();
			this.FwUpgradableCheckBox1 = new System.Windows.Forms.CheckBox();
			this.FwUpgradableLabel = new System.Windows.Forms.Label();
			this.labelNumOfTargets = new System.Windows.Forms.Label();
			this.NumOfTargetsTextBox = new System.Windows.Forms.TextBox();
			this.labelMaxFragmentSize = new System.Windows.Forms.Label();
			this.MaxFragmentSizeTextBox = new System.Windows.Forms.TextBox();
			this.labelFirmwareIds = new System.Windows.Forms.Label();
			this.FirmwareIdsTextBox = new System.Windows.Forms.TextBox();
			this.FwUpdateGroupBox = new System.Windows.Forms.GroupBox();
			this.labelTargets = new System.Windows.Forms.Label();
			this.FirmwareTargetsListBox = new System.Windows.Forms.ListBox();
			this.labelFirmwareIdUpdate = new System.Windows.Forms.Label();
			this.FirmwareIdUpdateTextBox = new System.Windows.Forms.TextBox();
			this.labelFragmentSize = new System.Windows.Forms.Label();
			this.FragmentSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.labelFileName = new System.Windows.Forms.Label();
			this.FileNameTextBox = new System.Windows.Forms.TextBox();
			this.BrowseButton = new System.Windows.Forms.Button();
			this.labelChecksumUpdate = new System.Windows.Forms.Label();
			this.ChecksumUpdateTextBox = new System.Windows.Forms.TextBox();
			this.UpdateButton = new System.Windows.Forms.Button();
			this.FwuCancelButton = new System.Windows.Forms.Button();
			this.FwuProgressBar = new System.Windows.Forms.ProgressBar();
			this.labelMessage = new System.Windows.Forms.Label();
			this.messageTimer = new System.Windows.Forms.Timer(this.components);
			this.CurrentFwGroupBox1.SuspendLayout();
			this.FwUpdateGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FragmentSizeNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// GetButton
			// 
			this.GetButton.Location = new System.Drawing.Point(6, 6);
			this.GetButton.Size = new System.Drawing.Size(110, 23);
			this.GetButton.TabIndex = 0;
			this.GetButton.Text = "Get Meta Data";
			this.GetButton.UseVisualStyleBackColor = true;
			this.GetButton.Name = "GetButton";
			// 
			// LabelInfo
			// 
			this.LabelInfo.AutoSize = true;
			this.LabelInfo.Location = new System.Drawing.Point(126, 11);
			this.LabelInfo.Size = new System.Drawing.Size(10, 13);
			this.LabelInfo.TabIndex = 1;
			this.LabelInfo.Text = "";
			this.LabelInfo.Visible = false;
			this.LabelInfo.Name = "LabelInfo";
			// 
			// CurrentFwGroupBox1
			// 
			this.CurrentFwGroupBox1.Controls.Add(this.labelManufacturerId);
			this.CurrentFwGroupBox1.Controls.Add(this.ManufacturerIdTextBox);
			this.CurrentFwGroupBox1.Controls.Add(this.labelFirmwareId);
			this.CurrentFwGroupBox1.Controls.Add(this.FirmwareIdTextBox);
			this.CurrentFwGroupBox1.Controls.Add(this.labelChecksum);
			this.CurrentFwGroupBox1.Controls.Add(this.ChecksumTextBox);
			this.CurrentFwGroupBox1.Controls.Add(this.FwUpgradableCheckBox1);
			this.CurrentFwGroupBox1.Controls.Add(this.FwUpgradableLabel);
			this.CurrentFwGroupBox1.Controls.Add(this.labelNumOfTargets);
			this.CurrentFwGroupBox1.Controls.Add(this.NumOfTargetsTextBox);
			this.CurrentFwGroupBox1.Controls.Add(this.labelMaxFragmentSize);
			this.CurrentFwGroupBox1.Controls.Add(this.MaxFragmentSizeTextBox);
			this.CurrentFwGroupBox1.Controls.Add(this.labelFirmwareIds);
			this.CurrentFwGroupBox1.Controls.Add(this.FirmwareIdsTextBox);
			this.CurrentFwGroupBox1.Location = new System.Drawing.Point(6, 36);
			this.CurrentFwGroupBox1.Size = new System.Drawing.Size(612, 112);
			this.CurrentFwGroupBox1.TabIndex = 2;
			this.CurrentFwGroupBox1.TabStop = false;
			this.CurrentFwGroupBox1.Text = "Current Firmware";
			this.CurrentFwGroupBox1.Visible = false;
			this.CurrentFwGroupBox1.Name = "CurrentFwGroupBox1";
			// 
			// labelManufacturerId
			// 
			this.labelManufacturerId.AutoSize = true;
			this.labelManufacturerId.Location = new System.Drawing.Point(8, 22);
			this.labelManufacturerId.Size = new System.Drawing.Size(82, 13);
			this.labelManufacturerId.TabIndex = 0;
			this.labelManufacturerId.Text = "Manufacturer Id:";
			this.labelManufacturerId.Name = "labelManufacturerId";
			// 
			// ManufacturerIdTextBox
			// 
			this.ManufacturerIdTextBox.Location = new System.Drawing.Point(100, 19);
			this.ManufacturerIdTextBox.ReadOnly = true;
			this.ManufacturerIdTextBox.Size = new System.Drawing.Size(90, 20);
			this.ManufacturerIdTextBox.TabIndex = 1;
			this.ManufacturerIdTextBox.Name = "ManufacturerIdTextBox";
			// 
			// labelFirmwareId
			// 
			this.labelFirmwareId.AutoSize = true;
			this.labelFirmwareId.Location = new System.Drawing.Point(206, 22);
			this.labelFirmwareId.Size = new System.Drawing.Size(63, 13);
			this.labelFirmwareId.TabIndex = 2;
			this.labelFirmwareId.Text = "Firmware Id:";
			this.labelFirmwareId.Name = "labelFirmwareId";
			// 
			// FirmwareIdTextBox
			// 
			this.FirmwareIdTextBox.Location = new System.Drawing.Point(280, 19);
			this.FirmwareIdTextBox.ReadOnly = true;
			this.FirmwareIdTextBox.Size = new System.Drawing.Size(90, 20);
			this.FirmwareIdTextBox.TabIndex = 3;
			this.FirmwareIdTextBox.Name = "FirmwareIdTextBox";
			// 
			// labelChecksum
			// 
			this.labelChecksum.AutoSize = true;
			this.labelChecksum.Location = new System.Drawing.Point(386, 22);
			this.labelChecksum.Size = new System.Drawing.Size(60, 13);
			this.labelChecksum.TabIndex = 4;
			this.labelChecksum.Text = "Checksum:";
			this.labelChecksum.Name = "labelChecksum";
			// 
			// ChecksumTextBox
			// 
			this.ChecksumTextBox.Location = new System.Drawing.Point(476, 19);
			this.ChecksumTextBox.ReadOnly = true;
			this.ChecksumTextBox.Size = new System.Drawing.Size(90, 20);
			this.ChecksumTextBox.TabIndex = 5;
			this.ChecksumTextBox.Name = "ChecksumTextBox";
			// 
			// FwUpgradableCheckBox1
			// 
			this.FwUpgradableCheckBox1.AutoCheck = false;
			this.FwUpgradableCheckBox1.AutoSize = true;
			this.FwUpgradableCheckBox1.Location = new System.Drawing.Point(11, 51);
			this.FwUpgradableCheckBox1.Size = new System.Drawing.Size(15, 14);
			this.FwUpgradableCheckBox1.TabIndex = 6;
			this.FwUpgradableCheckBox1.UseVisualStyleBackColor = true;
			this.FwUpgradableCheckBox1.Name = "FwUpgradableCheckBox1";
			// 
			// FwUpgradableLabel
			// 
			this.FwUpgradableLabel.AutoSize = true;
			this.FwUpgradableLabel.Location = new System.Drawing.Point(30, 51);
			this.FwUpgradableLabel.Size = new System.Drawing.Size(110, 13);
			this.FwUpgradableLabel.TabIndex = 7;
			this.FwUpgradableLabel.Text = "Firmware Upgradable:";
			this.FwUpgradableLabel.Name = "FwUpgradableLabel";
			// 
			// labelNumOfTargets
			// 
			this.labelNumOfTargets.AutoSize = true;
			this.labelNumOfTargets.Location = new System.Drawing.Point(206, 51);
			this.labelNumOfTargets.Size = new System.Drawing.Size(65, 13);
			this.labelNumOfTargets.TabIndex = 8;
			this.labelNumOfTargets.Text = "Targets:";
			this.labelNumOfTargets.Name = "labelNumOfTargets";
			// 
			// NumOfTargetsTextBox
			// 
			this.NumOfTargetsTextBox.Location = new System.Drawing.Point(280, 48);
			this.NumOfTargetsTextBox.ReadOnly = true;
			this.NumOfTargetsTextBox.Size = new System.Drawing.Size(90, 20);
			this.NumOfTargetsTextBox.TabIndex = 9;
			this.NumOfTargetsTextBox.Name = "NumOfTargetsTextBox";
			// 
			// labelMaxFragmentSize
			// 
			this.labelMaxFragmentSize.AutoSize = true;
			this.labelMaxFragmentSize.Location = new System.Drawing.Point(386, 51);
			this.labelMaxFragmentSize.Size = new System.Drawing.Size(60, 13);
			this.labelMaxFragmentSize.TabIndex = 10;
			this.labelMaxFragmentSize.Text = "Max fragment:";
			this.labelMaxFragmentSize.Name = "labelMaxFragmentSize";
			// 
			// MaxFragmentSizeTextBox
			// 
			this.MaxFragmentSizeTextBox.Location = new System.Drawing.Point(476, 48);
			this.MaxFragmentSizeTextBox.ReadOnly = true;
			this.MaxFragmentSizeTextBox.Size = new System.Drawing.Size(90, 20);
			this.MaxFragmentSizeTextBox.TabIndex = 11;
			this.MaxFragmentSizeTextBox.Name = "MaxFragmentSizeTextBox";
			// 
			// labelFirmwareIds
			// 
			this.labelFirmwareIds.AutoSize = true;
			this.labelFirmwareIds.Location = new System.Drawing.Point(8, 80);
			this.labelFirmwareIds.Size = new System.Drawing.Size(68, 13);
			this.labelFirmwareIds.TabIndex = 12;
			this.labelFirmwareIds.Text = "Firmware Ids:";
			this.labelFirmwareIds.Name = "labelFirmwareIds";
			// 
			// FirmwareIdsTextBox
			// 
			this.FirmwareIdsTextBox.Location = new System.Drawing.Point(100, 77);
			this.FirmwareIdsTextBox.ReadOnly = true;
			this.FirmwareIdsTextBox.Size = new System.Drawing.Size(466, 20);
			this.FirmwareIdsTextBox.TabIndex = 13;
			this.FirmwareIdsTextBox.Name = "FirmwareIdsTextBox";
			// 
			// FwUpdateGroupBox
			// 
			this.FwUpdateGroupBox.Controls.Add(this.labelTargets);
			this.FwUpdateGroupBox.Controls.Add(this.FirmwareTargetsListBox);
			this.FwUpdateGroupBox.Controls.Add(this.labelFirmwareIdUpdate);
			this.FwUpdateGroupBox.Controls.Add(this.FirmwareIdUpdateTextBox);
			this.FwUpdateGroupBox.Controls.Add(this.labelFragmentSize);
			this.FwUpdateGroupBox.Controls.Add(this.FragmentSizeNumericUpDown);
			this.FwUpdateGroupBox.Controls.Add(this.labelFileName);
			this.FwUpdateGroupBox.Controls.Add(this.FileNameTextBox);
			this.FwUpdateGroupBox.Controls.Add(this.BrowseButton);
			this.FwUpdateGroupBox.Controls.Add(this.labelChecksumUpdate);
			this.FwUpdateGroupBox.Controls.Add(this.ChecksumUpdateTextBox);
			this.FwUpdateGroupBox.Controls.Add(this.UpdateButton);
			this.FwUpdateGroupBox.Controls.Add(this.FwuCancelButton);
			this.FwUpdateGroupBox.Controls.Add(this.FwuProgressBar);
			this.FwUpdateGroupBox.Location = new System.Drawing.Point(6, 154);
			this.FwUpdateGroupBox.Size = new System.Drawing.Size(612, 200);
			this.FwUpdateGroupBox.TabIndex = 3;
			this.FwUpdateGroupBox.TabStop = false;
			this.FwUpdateGroupBox.Text = "Update Firmware";
			this.FwUpdateGroupBox.Visible = false;
			this.FwUpdateGroupBox.Name = "FwUpdateGroupBox";
			// 
			// labelTargets
			// 
			this.labelTargets.AutoSize = true;
			this.labelTargets.Location = new System.Drawing.Point(8, 20);
			this.labelTargets.Size = new System.Drawing.Size(46, 13);
			this.labelTargets.TabIndex = 0;
			this.labelTargets.Text = "Targets:";
			this.labelTargets.Name = "labelTargets";
			// 
			// FirmwareTargetsListBox
			// 
			this.FirmwareTargetsListBox.FormattingEnabled = true;
			this.FirmwareTargetsListBox.Location = new System.Drawing.Point(11, 36);
			this.FirmwareTargetsListBox.Size = new System.Drawing.Size(260, 82);
			this.FirmwareTargetsListBox.TabIndex = 1;
			this.FirmwareTargetsListBox.Name = "FirmwareTargetsListBox";
			// 
			// labelFirmwareIdUpdate
			// 
			this.labelFirmwareIdUpdate.AutoSize = true;
			this.labelFirmwareIdUpdate.Location = new System.Drawing.Point(286, 39);
			this.labelFirmwareIdUpdate.Size = new System.Drawing.Size(63, 13);
			this.labelFirmwareIdUpdate.TabIndex = 2;
			this.labelFirmwareIdUpdate.Text = "Firmware Id:";
			this.labelFirmwareIdUpdate.Name = "labelFirmwareIdUpdate";
			// 
			// FirmwareIdUpdateTextBox
			// 
			this.FirmwareIdUpdateTextBox.Location = new System.Drawing.Point(380, 36);
			this.FirmwareIdUpdateTextBox.Size = new System.Drawing.Size(90, 20);
			this.FirmwareIdUpdateTextBox.TabIndex = 3;
			this.FirmwareIdUpdateTextBox.Name = "FirmwareIdUpdateTextBox";
			// 
			// labelFragmentSize
			// 
			this.labelFragmentSize.AutoSize = true;
			this.labelFragmentSize.Location = new System.Drawing.Point(286, 68);
			this.labelFragmentSize.Size = new System.Drawing.Size(74, 13);
			this.labelFragmentSize.TabIndex = 4;
			this.labelFragmentSize.Text = "Fragment size:";
			this.labelFragmentSize.Name = "labelFragmentSize";
			// 
			// FragmentSizeNumericUpDown
			// 
			this.FragmentSizeNumericUpDown.Location = new System.Drawing.Point(380, 65);
			this.FragmentSizeNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.FragmentSizeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.FragmentSizeNumericUpDown.Size = new System.Drawing.Size(90, 20);
			this.FragmentSizeNumericUpDown.TabIndex = 5;
			this.FragmentSizeNumericUpDown.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
			this.FragmentSizeNumericUpDown.Name = "FragmentSizeNumericUpDown";
			// 
			// labelFileName
			// 
			this.labelFileName.AutoSize = true;
			this.labelFileName.Location = new System.Drawing.Point(8, 130);
			this.labelFileName.Size = new System.Drawing.Size(26, 13);
			this.labelFileName.TabIndex = 6;
			this.labelFileName.Text = "File:";
			this.labelFileName.Name = "labelFileName";
			// 
			// FileNameTextBox
			// 
			this.FileNameTextBox.Location = new System.Drawing.Point(70, 127);
			this.FileNameTextBox.Size = new System.Drawing.Size(420, 20);
			this.FileNameTextBox.TabIndex = 7;
			this.FileNameTextBox.Name = "FileNameTextBox";
			// 
			// BrowseButton
			// 
			this.BrowseButton.Location = new System.Drawing.Point(500, 125);
			this.BrowseButton.Size = new System.Drawing.Size(90, 23);
			this.BrowseButton.TabIndex = 8;
			this.BrowseButton.Text = "Browse...";
			this.BrowseButton.UseVisualStyleBackColor = true;
			this.BrowseButton.Name = "BrowseButton";
			// 
			// labelChecksumUpdate
			// 
			this.labelChecksumUpdate.AutoSize = true;
			this.labelChecksumUpdate.Location = new System.Drawing.Point(8, 160);
			this.labelChecksumUpdate.Size = new System.Drawing.Size(60, 13);
			this.labelChecksumUpdate.TabIndex = 9;
			this.labelChecksumUpdate.Text = "Checksum:";
			this.labelChecksumUpdate.Name = "labelChecksumUpdate";
			// 
			// ChecksumUpdateTextBox
			// 
			this.ChecksumUpdateTextBox.Location = new System.Drawing.Point(70, 157);
			this.ChecksumUpdateTextBox.ReadOnly = true;
			this.ChecksumUpdateTextBox.Size = new System.Drawing.Size(90, 20);
			this.ChecksumUpdateTextBox.TabIndex = 10;
			this.ChecksumUpdateTextBox.Name = "ChecksumUpdateTextBox";
			// 
			// UpdateButton
			// 
			this.UpdateButton.Location = new System.Drawing.Point(170, 155);
			this.UpdateButton.Size = new System.Drawing.Size(75, 23);
			this.UpdateButton.TabIndex = 11;
			this.UpdateButton.Text = "Update";
			this.UpdateButton.UseVisualStyleBackColor = true;
			this.UpdateButton.Name = "UpdateButton";
			// 
			// FwuCancelButton
			// 
			this.FwuCancelButton.Location = new System.Drawing.Point(251, 155);
			this.FwuCancelButton.Size = new System.Drawing.Size(75, 23);
			this.FwuCancelButton.TabIndex = 12;
			this.FwuCancelButton.Text = "Cancel";
			this.FwuCancelButton.UseVisualStyleBackColor = true;
			this.FwuCancelButton.Name = "FwuCancelButton";
			// 
			// FwuProgressBar
			// 
			this.FwuProgressBar.Location = new System.Drawing.Point(336, 155);
			this.FwuProgressBar.Size = new System.Drawing.Size(254, 23);
			this.FwuProgressBar.TabIndex = 13;
			this.FwuProgressBar.Name = "FwuProgressBar";
			// 
			// labelMessage
			// 
			this.labelMessage.AutoSize = true;
			this.labelMessage.ForeColor = System.Drawing.Color.Blue;
			this.labelMessage.Location = new System.Drawing.Point(6, 362);
			this.labelMessage.Size = new System.Drawing.Size(10, 13);
			this.labelMessage.TabIndex = 4;
			this.labelMessage.Text = "";
			this.labelMessage.Visible = false;
			this.labelMessage.Name = "labelMessage";
			// 
			// messageTimer
			// 
			this.messageTimer.Tick += new System.EventHandler(this.messageTimer_Tick);
			// 
			// FirmwareUpdateForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(626, 385);
			this.Controls.Add(this.GetButton);
			this.Controls.Add(this.LabelInfo);
			this.Controls.Add(this.CurrentFwGroupBox1);
			this.Controls.Add(this.FwUpdateGroupBox);
			this.Controls.Add(this.labelMessage);
			this.Name = "FirmwareUpdateForm";
			this.TabText = "Firmware Update";
			this.Text = "Firmware Update";
			this.CurrentFwGroupBox1.ResumeLayout(false);
			this.CurrentFwGroupBox1.PerformLayout();
			this.FwUpdateGroupBox.ResumeLayout(false);
			this.FwUpdateGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.FragmentSizeNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
