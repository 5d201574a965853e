/*
 * Lays out the reliability test view as three stacked regions: a setup panel and a run panel
 * docked to the top, and a report grid filling the rest. The controls are public fields, so other
 * code can read the test settings and write the counters and report rows. TxControlGroup is the
 * only behaviour here; it gates the transmission control group, which starts disabled.
 */
using System;
using System.Windows.Forms;

using Pridevex.PCController.Classes;

namespace Pridevex.PCController.UI
{
	/// <summary>
	/// Enhanced reliability test view: test setup, one Start/Stop button, the packet counters and
	/// a per-node report (Id, Type, last state, errors).
	/// </summary>
	public class ErttForm : Pridevex.PCController.Classes.DockableView
	{
		public System.Windows.Forms.Panel SetupPanel;
		public System.Windows.Forms.CheckBox RetransmissionCheckBox;
		public System.Windows.Forms.CheckBox LowPowerCheckBox;
		private System.Windows.Forms.Label labelTestIterations;
		/// <summary>
		/// Iterations range from 1 to 1,000,000 and default to 100.
		/// </summary>
		public System.Windows.Forms.NumericUpDown TestIterationsNumericUpDown;
		public System.Windows.Forms.CheckBox RunForeverCheckBox;
		private System.Windows.Forms.GroupBox groupBoxBasicSet;
		/// <summary>
		/// The three Basic Set options share groupBoxBasicSet, so checking one unchecks the others;
		/// the toggle option starts checked.
		/// </summary>
		public System.Windows.Forms.RadioButton BasicSetVal0RadioButton;
		public System.Windows.Forms.RadioButton BasicSetVal255RadioButton;
		public System.Windows.Forms.RadioButton BasicSetVal0255RadioButton;
		/// <summary>
		/// Enabled by TxControlGroup only when the controller supports serial API command 0x95.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxTxControl;
		public System.Windows.Forms.CheckBox TxControlledByModuleCheckBox;
		private System.Windows.Forms.Label labelTxDelay;
		public System.Windows.Forms.NumericUpDown TxDelayNumericUpDown;
		private System.Windows.Forms.Label labelPLength;
		public System.Windows.Forms.NumericUpDown PLengthNumericUpDown2;
		public System.Windows.Forms.ComboBox CbTestCmd;
		private System.Windows.Forms.Panel panelRun;
		public System.Windows.Forms.Button StartButton;
		public System.Windows.Forms.CheckBox StopOnErrorCheckBox;
		private System.Windows.Forms.Label labelPacketSent;
		public System.Windows.Forms.Label PacketSentLabel;
		private System.Windows.Forms.Label labelPacketReceived;
		public System.Windows.Forms.Label PacketReceivedLabel;
		private System.Windows.Forms.Label labelUartErrors;
		public System.Windows.Forms.Label UartErrorsLabel;
		public System.Windows.Forms.DataGridView ReportDataGridView;
		/// <summary>
		/// Fill weights split the grid width 40:160:100:60, so with 360 in total the Type column
		/// gets about 44 percent.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colId;
		private System.Windows.Forms.DataGridViewTextBoxColumn colType;
		private System.Windows.Forms.DataGridViewTextBoxColumn colLastState;
		private System.Windows.Forms.DataGridViewTextBoxColumn colErrors;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ErttForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Offers the module-controlled transmit options only when enabled; disabling also clears
		/// the module-controlled check, which disables delay, payload length and test command.
		/// </summary>
		public void TxControlGroup(bool enabled)
		{
			groupBoxTxControl.Enabled = enabled;
			// Enabling leaves the check box as it was, so only disabling changes its state.
			if (!enabled)
				TxControlledByModuleCheckBox.Checked = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The grid is added to Controls before panelRun and SetupPanel because docking is laid out
		/// from the last added control back to the first: SetupPanel takes the top 140 pixels,
		/// panelRun the next 36, and the Fill grid the remaining 229 of 405. A different order
		/// could hide the grid under a panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.SetupPanel = new System.Windows.Forms.Panel();
			this.RetransmissionCheckBox = new System.Windows.Forms.CheckBox();
			this.LowPowerCheckBox = new System.Windows.Forms.CheckBox();
			this.labelTestIterations = new System.Windows.Forms.Label();
			this.TestIterationsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.RunForeverCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBoxBasicSet = new System.Windows.Forms.GroupBox();
			this.BasicSetVal0RadioButton = new System.Windows.Forms.RadioButton();
			this.BasicSetVal255RadioButton = new System.Windows.Forms.RadioButton();
			this.BasicSetVal0255RadioButton = new System.Windows.Forms.RadioButton();
			this.groupBoxTxControl = new System.Windows.Forms.GroupBox();
			this.TxControlledByModuleCheckBox = new System.Windows.Forms.CheckBox();
			this.labelTxDelay = new System.Windows.Forms.Label();
			this.TxDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.labelPLength = new System.Windows.Forms.Label();
			this.PLengthNumericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.CbTestCmd = new System.Windows.Forms.ComboBox();
			this.panelRun = new System.Windows.Forms.Panel();
			this.StartButton = new System.Windows.Forms.Button();
			this.StopOnErrorCheckBox = new System.Windows.Forms.CheckBox();
			this.labelPacketSent = new System.Windows.Forms.Label();
			this.PacketSentLabel = new System.Windows.Forms.Label();
			this.labelPacketReceived = new System.Windows.Forms.Label();
			this.PacketReceivedLabel = new System.Windows.Forms.Label();
			this.labelUartErrors = new System.Windows.Forms.Label();
			this.UartErrorsLabel = new System.Windows.Forms.Label();
			this.ReportDataGridView = new System.Windows.Forms.DataGridView();
			this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLastState = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colErrors = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SetupPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TestIterationsNumericUpDown)).BeginInit();
			this.groupBoxBasicSet.SuspendLayout();
			this.groupBoxTxControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TxDelayNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PLengthNumericUpDown2)).BeginInit();
			this.panelRun.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ReportDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// SetupPanel
			// 
			this.SetupPanel.Controls.Add(this.RetransmissionCheckBox);
			this.SetupPanel.Controls.Add(this.LowPowerCheckBox);
			this.SetupPanel.Controls.Add(this.labelTestIterations);
			this.SetupPanel.Controls.Add(this.TestIterationsNumericUpDown);
			this.SetupPanel.Controls.Add(this.RunForeverCheckBox);
			this.SetupPanel.Controls.Add(this.groupBoxBasicSet);
			this.SetupPanel.Controls.Add(this.groupBoxTxControl);
			this.SetupPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SetupPanel.Location = new System.Drawing.Point(0, 0);
			this.SetupPanel.Name = "SetupPanel";
			this.SetupPanel.Size = new System.Drawing.Size(624, 140);
			this.SetupPanel.TabIndex = 0;
			// 
			// RetransmissionCheckBox
			// 
			this.RetransmissionCheckBox.AutoSize = true;
			this.RetransmissionCheckBox.Location = new System.Drawing.Point(9, 8);
			this.RetransmissionCheckBox.Name = "RetransmissionCheckBox";
			this.RetransmissionCheckBox.Size = new System.Drawing.Size(98, 17);
			this.RetransmissionCheckBox.TabIndex = 0;
			this.RetransmissionCheckBox.Text = "Retransmission";
			this.RetransmissionCheckBox.UseVisualStyleBackColor = true;
			// 
			// LowPowerCheckBox
			// 
			this.LowPowerCheckBox.AutoSize = true;
			this.LowPowerCheckBox.Location = new System.Drawing.Point(150, 8);
			this.LowPowerCheckBox.Name = "LowPowerCheckBox";
			this.LowPowerCheckBox.Size = new System.Drawing.Size(78, 17);
			this.LowPowerCheckBox.TabIndex = 1;
			this.LowPowerCheckBox.Text = "Low power";
			this.LowPowerCheckBox.UseVisualStyleBackColor = true;
			// 
			// labelTestIterations
			// 
			this.labelTestIterations.AutoSize = true;
			this.labelTestIterations.Location = new System.Drawing.Point(6, 37);
			this.labelTestIterations.Name = "labelTestIterations";
			this.labelTestIterations.Size = new System.Drawing.Size(76, 13);
			this.labelTestIterations.TabIndex = 2;
			this.labelTestIterations.Text = "Test iterations:";
			// 
			// TestIterationsNumericUpDown
			// 
			this.TestIterationsNumericUpDown.Location = new System.Drawing.Point(90, 34);
			this.TestIterationsNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.TestIterationsNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.TestIterationsNumericUpDown.Name = "TestIterationsNumericUpDown";
			this.TestIterationsNumericUpDown.Size = new System.Drawing.Size(70, 20);
			this.TestIterationsNumericUpDown.TabIndex = 3;
			this.TestIterationsNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// RunForeverCheckBox
			// 
			this.RunForeverCheckBox.AutoSize = true;
			this.RunForeverCheckBox.Location = new System.Drawing.Point(170, 35);
			this.RunForeverCheckBox.Name = "RunForeverCheckBox";
			this.RunForeverCheckBox.Size = new System.Drawing.Size(80, 17);
			this.RunForeverCheckBox.TabIndex = 4;
			this.RunForeverCheckBox.Text = "Run forever";
			this.RunForeverCheckBox.UseVisualStyleBackColor = true;
			// 
			// groupBoxBasicSet
			// 
			this.groupBoxBasicSet.Controls.Add(this.BasicSetVal0RadioButton);
			this.groupBoxBasicSet.Controls.Add(this.BasicSetVal255RadioButton);
			this.groupBoxBasicSet.Controls.Add(this.BasicSetVal0255RadioButton);
			this.groupBoxBasicSet.Location = new System.Drawing.Point(6, 62);
			this.groupBoxBasicSet.Name = "groupBoxBasicSet";
			this.groupBoxBasicSet.Size = new System.Drawing.Size(260, 70);
			this.groupBoxBasicSet.TabIndex = 5;
			this.groupBoxBasicSet.TabStop = false;
			this.groupBoxBasicSet.Text = "Basic Set value";
			// 
			// BasicSetVal0RadioButton
			// 
			this.BasicSetVal0RadioButton.AutoSize = true;
			this.BasicSetVal0RadioButton.Location = new System.Drawing.Point(10, 20);
			this.BasicSetVal0RadioButton.Name = "BasicSetVal0RadioButton";
			this.BasicSetVal0RadioButton.Size = new System.Drawing.Size(31, 17);
			this.BasicSetVal0RadioButton.TabIndex = 0;
			this.BasicSetVal0RadioButton.Text = "0";
			this.BasicSetVal0RadioButton.UseVisualStyleBackColor = true;
			// 
			// BasicSetVal255RadioButton
			// 
			this.BasicSetVal255RadioButton.AutoSize = true;
			this.BasicSetVal255RadioButton.Location = new System.Drawing.Point(70, 20);
			this.BasicSetVal255RadioButton.Name = "BasicSetVal255RadioButton";
			this.BasicSetVal255RadioButton.Size = new System.Drawing.Size(43, 17);
			this.BasicSetVal255RadioButton.TabIndex = 1;
			this.BasicSetVal255RadioButton.Text = "255";
			this.BasicSetVal255RadioButton.UseVisualStyleBackColor = true;
			// 
			// BasicSetVal0255RadioButton
			// 
			this.BasicSetVal0255RadioButton.AutoSize = true;
			this.BasicSetVal0255RadioButton.Checked = true;
			this.BasicSetVal0255RadioButton.Location = new System.Drawing.Point(10, 44);
			this.BasicSetVal0255RadioButton.Name = "BasicSetVal0255RadioButton";
			this.BasicSetVal0255RadioButton.Size = new System.Drawing.Size(120, 17);
			this.BasicSetVal0255RadioButton.TabIndex = 2;
			this.BasicSetVal0255RadioButton.TabStop = true;
			this.BasicSetVal0255RadioButton.Text = "0 / 255 toggle";
			this.BasicSetVal0255RadioButton.UseVisualStyleBackColor = true;
			// 
			// groupBoxTxControl
			// 
			this.groupBoxTxControl.Controls.Add(this.TxControlledByModuleCheckBox);
			this.groupBoxTxControl.Controls.Add(this.labelTxDelay);
			this.groupBoxTxControl.Controls.Add(this.TxDelayNumericUpDown);
			this.groupBoxTxControl.Controls.Add(this.labelPLength);
			this.groupBoxTxControl.Controls.Add(this.PLengthNumericUpDown2);
			this.groupBoxTxControl.Controls.Add(this.CbTestCmd);
			this.groupBoxTxControl.Enabled = false;
			this.groupBoxTxControl.Location = new System.Drawing.Point(276, 4);
			this.groupBoxTxControl.Name = "groupBoxTxControl";
			this.groupBoxTxControl.Size = new System.Drawing.Size(340, 128);
			this.groupBoxTxControl.TabIndex = 6;
			this.groupBoxTxControl.TabStop = false;
			this.groupBoxTxControl.Text = "Transmission control";
			// 
			// TxControlledByModuleCheckBox
			// 
			this.TxControlledByModuleCheckBox.AutoSize = true;
			this.TxControlledByModuleCheckBox.Location = new System.Drawing.Point(10, 20);
			this.TxControlledByModuleCheckBox.Name = "TxControlledByModuleCheckBox";
			this.TxControlledByModuleCheckBox.Size = new System.Drawing.Size(140, 17);
			this.TxControlledByModuleCheckBox.TabIndex = 0;
			this.TxControlledByModuleCheckBox.Text = "Tx controlled by module";
			this.TxControlledByModuleCheckBox.UseVisualStyleBackColor = true;
			// 
			// labelTxDelay
			// 
			this.labelTxDelay.AutoSize = true;
			this.labelTxDelay.Location = new System.Drawing.Point(7, 47);
			this.labelTxDelay.Name = "labelTxDelay";
			this.labelTxDelay.Size = new System.Drawing.Size(71, 13);
			this.labelTxDelay.TabIndex = 1;
			this.labelTxDelay.Text = "Tx delay, ms:";
			// 
			// TxDelayNumericUpDown
			// 
			this.TxDelayNumericUpDown.Enabled = false;
			this.TxDelayNumericUpDown.Location = new System.Drawing.Point(90, 45);
			this.TxDelayNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.TxDelayNumericUpDown.Name = "TxDelayNumericUpDown";
			this.TxDelayNumericUpDown.Size = new System.Drawing.Size(70, 20);
			this.TxDelayNumericUpDown.TabIndex = 2;
			// 
			// labelPLength
			// 
			this.labelPLength.AutoSize = true;
			this.labelPLength.Location = new System.Drawing.Point(170, 47);
			this.labelPLength.Name = "labelPLength";
			this.labelPLength.Size = new System.Drawing.Size(80, 13);
			this.labelPLength.TabIndex = 3;
			this.labelPLength.Text = "Payload length:";
			// 
			// PLengthNumericUpDown2
			// 
			this.PLengthNumericUpDown2.Enabled = false;
			this.PLengthNumericUpDown2.Location = new System.Drawing.Point(260, 45);
			this.PLengthNumericUpDown2.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.PLengthNumericUpDown2.Name = "PLengthNumericUpDown2";
			this.PLengthNumericUpDown2.Size = new System.Drawing.Size(70, 20);
			this.PLengthNumericUpDown2.TabIndex = 4;
			// 
			// CbTestCmd
			// 
			this.CbTestCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CbTestCmd.DropDownWidth = 560;
			this.CbTestCmd.Enabled = false;
			this.CbTestCmd.Location = new System.Drawing.Point(10, 78);
			this.CbTestCmd.Name = "CbTestCmd";
			this.CbTestCmd.Size = new System.Drawing.Size(320, 21);
			this.CbTestCmd.TabIndex = 5;
			// 
			// panelRun
			// 
			this.panelRun.Controls.Add(this.StartButton);
			this.panelRun.Controls.Add(this.StopOnErrorCheckBox);
			this.panelRun.Controls.Add(this.labelPacketSent);
			this.panelRun.Controls.Add(this.PacketSentLabel);
			this.panelRun.Controls.Add(this.labelPacketReceived);
			this.panelRun.Controls.Add(this.PacketReceivedLabel);
			this.panelRun.Controls.Add(this.labelUartErrors);
			this.panelRun.Controls.Add(this.UartErrorsLabel);
			this.panelRun.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelRun.Location = new System.Drawing.Point(0, 140);
			this.panelRun.Name = "panelRun";
			this.panelRun.Size = new System.Drawing.Size(624, 36);
			this.panelRun.TabIndex = 1;
			// 
			// StartButton
			// 
			this.StartButton.Location = new System.Drawing.Point(6, 6);
			this.StartButton.Name = "StartButton";
			this.StartButton.Size = new System.Drawing.Size(90, 23);
			this.StartButton.TabIndex = 0;
			this.StartButton.Text = "Start / Stop";
			this.StartButton.UseVisualStyleBackColor = true;
			// 
			// StopOnErrorCheckBox
			// 
			this.StopOnErrorCheckBox.AutoSize = true;
			this.StopOnErrorCheckBox.Location = new System.Drawing.Point(106, 10);
			this.StopOnErrorCheckBox.Name = "StopOnErrorCheckBox";
			this.StopOnErrorCheckBox.Size = new System.Drawing.Size(86, 17);
			this.StopOnErrorCheckBox.TabIndex = 1;
			this.StopOnErrorCheckBox.Text = "Stop on error";
			this.StopOnErrorCheckBox.UseVisualStyleBackColor = true;
			// 
			// labelPacketSent
			// 
			this.labelPacketSent.AutoSize = true;
			this.labelPacketSent.Location = new System.Drawing.Point(210, 11);
			this.labelPacketSent.Name = "labelPacketSent";
			this.labelPacketSent.Size = new System.Drawing.Size(35, 13);
			this.labelPacketSent.TabIndex = 2;
			this.labelPacketSent.Text = "Sent:";
			// 
			// PacketSentLabel
			// 
			this.PacketSentLabel.AutoSize = true;
			this.PacketSentLabel.Location = new System.Drawing.Point(250, 11);
			this.PacketSentLabel.Name = "PacketSentLabel";
			this.PacketSentLabel.Size = new System.Drawing.Size(13, 13);
			this.PacketSentLabel.TabIndex = 3;
			this.PacketSentLabel.Text = "0";
			// 
			// labelPacketReceived
			// 
			this.labelPacketReceived.AutoSize = true;
			this.labelPacketReceived.Location = new System.Drawing.Point(320, 11);
			this.labelPacketReceived.Name = "labelPacketReceived";
			this.labelPacketReceived.Size = new System.Drawing.Size(56, 13);
			this.labelPacketReceived.TabIndex = 4;
			this.labelPacketReceived.Text = "Received:";
			// 
			// PacketReceivedLabel
			// 
			this.PacketReceivedLabel.AutoSize = true;
			this.PacketReceivedLabel.Location = new System.Drawing.Point(380, 11);
			this.PacketReceivedLabel.Name = "PacketReceivedLabel";
			this.PacketReceivedLabel.Size = new System.Drawing.Size(13, 13);
			this.PacketReceivedLabel.TabIndex = 5;
			this.PacketReceivedLabel.Text = "0";
			// 
			// labelUartErrors
			// 
			this.labelUartErrors.AutoSize = true;
			this.labelUartErrors.Location = new System.Drawing.Point(450, 11);
			this.labelUartErrors.Name = "labelUartErrors";
			this.labelUartErrors.Size = new System.Drawing.Size(67, 13);
			this.labelUartErrors.TabIndex = 6;
			this.labelUartErrors.Text = "UART errors:";
			// 
			// UartErrorsLabel
			// 
			this.UartErrorsLabel.AutoSize = true;
			this.UartErrorsLabel.Location = new System.Drawing.Point(522, 11);
			this.UartErrorsLabel.Name = "UartErrorsLabel";
			this.UartErrorsLabel.Size = new System.Drawing.Size(13, 13);
			this.UartErrorsLabel.TabIndex = 7;
			this.UartErrorsLabel.Text = "0";
			// 
			// ReportDataGridView
			// 
			this.ReportDataGridView.AllowUserToAddRows = false;
			this.ReportDataGridView.AllowUserToDeleteRows = false;
			this.ReportDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.ReportDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ReportDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colId,
            this.colType,
            this.colLastState,
            this.colErrors});
			this.ReportDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ReportDataGridView.Location = new System.Drawing.Point(0, 176);
			this.ReportDataGridView.Name = "ReportDataGridView";
			this.ReportDataGridView.ReadOnly = true;
			this.ReportDataGridView.RowHeadersVisible = false;
			this.ReportDataGridView.Size = new System.Drawing.Size(624, 229);
			this.ReportDataGridView.TabIndex = 2;
			// 
			// colId
			// 
			this.colId.FillWeight = 40F;
			this.colId.HeaderText = "Id";
			this.colId.Name = "colId";
			this.colId.ReadOnly = true;
			// 
			// colType
			// 
			this.colType.FillWeight = 160F;
			this.colType.HeaderText = "Type";
			this.colType.Name = "colType";
			this.colType.ReadOnly = true;
			// 
			// colLastState
			// 
			this.colLastState.HeaderText = "Last State";
			this.colLastState.Name = "colLastState";
			this.colLastState.ReadOnly = true;
			// 
			// colErrors
			// 
			this.colErrors.FillWeight = 60F;
			this.colErrors.HeaderText = "Errors";
			this.colErrors.Name = "colErrors";
			this.colErrors.ReadOnly = true;
			// 
			// ErttForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 405);
			this.Controls.Add(this.ReportDataGridView);
			this.Controls.Add(this.panelRun);
			this.Controls.Add(this.SetupPanel);
			this.Name = "ErttForm";
			this.TabText = "ERTT";
			this.Text = "ERTT";
			this.SetupPanel.ResumeLayout(false);
			this.SetupPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.TestIterationsNumericUpDown)).EndInit();
			this.groupBoxBasicSet.ResumeLayout(false);
			this.groupBoxBasicSet.PerformLayout();
			this.groupBoxTxControl.ResumeLayout(false);
			this.groupBoxTxControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.TxDelayNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PLengthNumericUpDown2)).EndInit();
			this.panelRun.ResumeLayout(false);
			this.panelRun.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ReportDataGridView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
