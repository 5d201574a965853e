/*
 * Holds no interface logic of its own: subscribers fill and read the public controls through the
 * form passed as sender. OnLoadInterfaces runs before the dialog first shows, so the list is ready
 * when the user sees it. When OK is pressed, the click handler runs before ShowDialog returns OK,
 * so SelectedDeviceId is already set when the caller reads the controls.
 */
using System;
using System.Windows.Forms;
using Pridevex.PCController.Classes;

namespace Pridevex.PCController.UI
{
    /// <summary>
    /// Settings dialog: the communication interfaces (filled by the OnLoadInterfaces subscriber when
    /// the form loads, probed by the OnDetectInterface subscriber on Detect), a remote serial API
    /// URI, and the delay of the Basic toggle test. Both events are raised with the form as sender.
    /// </summary>
    public class SettingsForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox interfacesGroupBox;
        /// <summary>
        /// Public so subscribers can fill it; an item may be a DeviceWrapper or some other entry,
        /// and okButton_Click reads a device id only from the first kind.
        /// </summary>
        public System.Windows.Forms.ListBox InterfacesListBox;
        /// <summary>
        /// Starts with no text; a subscriber writes the red message here when nothing is found.
        /// </summary>
        public System.Windows.Forms.Label NoCommInterfacesLabel;
        private System.Windows.Forms.Button detectButton;
        private System.Windows.Forms.Label uriLabel;
        public System.Windows.Forms.TextBox UriTextBox;
        public System.Windows.Forms.CheckBox CbIsRemoteSerialApi;
        private System.Windows.Forms.Label delayToggleBasicGetLabel;
        /// <summary>
        /// The value runs from 0 to 60000 in whole steps, because InitializeComponent sets only
        /// Maximum and leaves Minimum and DecimalPlaces at their defaults.
        /// </summary>
        public System.Windows.Forms.NumericUpDown DelayToggleBasicGetNumericUpDown;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public event EventHandler OnLoadInterfaces;
        public event EventHandler OnDetectInterface;

        /// <summary>
        /// The device id of the chosen serial interface; null unless one was chosen.
        /// </summary>
        public string SelectedDeviceId { get; set; }

        public SettingsForm()
        {
            InitializeComponent();
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // With no subscriber, nothing happens and the list stays empty.
            if (OnLoadInterfaces != null)
                OnLoadInterfaces(this, EventArgs.Empty);
        }

        private void detectButton_Click(object sender, EventArgs e)
        {
            if (OnDetectInterface != null)
                OnDetectInterface(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only a listed serial device gives a device id. A plain port name item (a USB port) is
        /// left to the caller, which reads InterfacesListBox.SelectedItem.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            DeviceWrapper item = InterfacesListBox.SelectedItem as DeviceWrapper;
            // Each OK overwrites the earlier value. For example, a selected USB port-name entry or
            // no selection gives null.
            SelectedDeviceId = item == null ? null : item.PortInfo.DeviceID;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// okButton is also the AcceptButton, so Enter runs okButton_Click too. Cancel or Esc
        /// closes the form without running it, so SelectedDeviceId keeps whatever it held before.
        /// </summary>
        private void InitializeComponent()
        {
            this.interfacesGroupBox = new System.Windows.Forms.GroupBox();
            this.InterfacesListBox = new System.Windows.Forms.ListBox();
            this.NoCommInterfacesLabel = new System.Windows.Forms.Label();
            this.detectButton = new System.Windows.Forms.Button();
            this.uriLabel = new System.Windows.Forms.Label();
            this.UriTextBox = new System.Windows.Forms.TextBox();
            this.CbIsRemoteSerialApi = new System.Windows.Forms.CheckBox();
            this.delayToggleBasicGetLabel = new System.Windows.Forms.Label();
            this.DelayToggleBasicGetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.interfacesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DelayToggleBasicGetNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // interfacesGroupBox
            // 
            this.interfacesGroupBox.Controls.Add(this.InterfacesListBox);
            this.interfacesGroupBox.Controls.Add(this.NoCommInterfacesLabel);
            this.interfacesGroupBox.Controls.Add(this.detectButton);
            this.interfacesGroupBox.Location = new System.Drawing.Point(12, 12);
            this.interfacesGroupBox.Name = "interfacesGroupBox";
            this.interfacesGroupBox.Size = new System.Drawing.Size(400, 190);
            this.interfacesGroupBox.TabIndex = 0;
            this.interfacesGroupBox.TabStop = false;
            this.interfacesGroupBox.Text = "Communication Interfaces";
            // 
            // InterfacesListBox
            // 
            this.InterfacesListBox.FormattingEnabled = true;
            this.InterfacesListBox.HorizontalScrollbar = true;
            this.InterfacesListBox.Location = new System.Drawing.Point(10, 20);
            this.InterfacesListBox.Name = "InterfacesListBox";
            this.InterfacesListBox.Size = new System.Drawing.Size(380, 108);
            this.InterfacesListBox.TabIndex = 0;
            // 
            // NoCommInterfacesLabel
            // 
            this.NoCommInterfacesLabel.ForeColor = System.Drawing.Color.Red;
            this.NoCommInterfacesLabel.Location = new System.Drawing.Point(10, 133);
            this.NoCommInterfacesLabel.Name = "NoCommInterfacesLabel";
            this.NoCommInterfacesLabel.Size = new System.Drawing.Size(290, 50);
            this.NoCommInterfacesLabel.TabIndex = 1;
            // 
            // detectButton
            // 
            this.detectButton.Location = new System.Drawing.Point(315, 135);
            this.detectButton.Name = "detectButton";
            this.detectButton.Size = new System.Drawing.Size(75, 23);
            this.detectButton.TabIndex = 2;
            this.detectButton.Text = "&Detect";
            this.detectButton.UseVisualStyleBackColor = true;
            this.detectButton.Click += new System.EventHandler(this.detectButton_Click);
            // 
            // uriLabel
            // 
            this.uriLabel.AutoSize = true;
            this.uriLabel.Location = new System.Drawing.Point(12, 215);
            this.uriLabel.Name = "uriLabel";
            this.uriLabel.Size = new System.Drawing.Size(29, 13);
            this.uriLabel.TabIndex = 1;
            this.uriLabel.Text = "URI:";
            // 
            // UriTextBox
            // 
            this.UriTextBox.Location = new System.Drawing.Point(60, 212);
            this.UriTextBox.Name = "UriTextBox";
            this.UriTextBox.Size = new System.Drawing.Size(220, 20);
            this.UriTextBox.TabIndex = 2;
            // 
            // CbIsRemoteSerialApi
            // 
            this.CbIsRemoteSerialApi.AutoSize = true;
            this.CbIsRemoteSerialApi.Location = new System.Drawing.Point(290, 214);
            this.CbIsRemoteSerialApi.Name = "CbIsRemoteSerialApi";
            this.CbIsRemoteSerialApi.Size = new System.Drawing.Size(115, 17);
            this.CbIsRemoteSerialApi.TabIndex = 3;
            this.CbIsRemoteSerialApi.Text = "Remote Serial API";
            this.CbIsRemoteSerialApi.UseVisualStyleBackColor = true;
            // 
            // delayToggleBasicGetLabel
            // 
            this.delayToggleBasicGetLabel.AutoSize = true;
            this.delayToggleBasicGetLabel.Location = new System.Drawing.Point(12, 246);
            this.delayToggleBasicGetLabel.Name = "delayToggleBasicGetLabel";
            this.delayToggleBasicGetLabel.Size = new System.Drawing.Size(190, 13);
            this.delayToggleBasicGetLabel.TabIndex = 4;
            this.delayToggleBasicGetLabel.Text = "Delay of Basic toggle test Get (ms):";
            // 
            // DelayToggleBasicGetNumericUpDown
            // 
            this.DelayToggleBasicGetNumericUpDown.Location = new System.Drawing.Point(220, 244);
            this.DelayToggleBasicGetNumericUpDown.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.DelayToggleBasicGetNumericUpDown.Name = "DelayToggleBasicGetNumericUpDown";
            this.DelayToggleBasicGetNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.DelayToggleBasicGetNumericUpDown.TabIndex = 5;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(256, 280);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(337, 280);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(424, 315);
            this.Controls.Add(this.interfacesGroupBox);
            this.Controls.Add(this.uriLabel);
            this.Controls.Add(this.UriTextBox);
            this.Controls.Add(this.CbIsRemoteSerialApi);
            this.Controls.Add(this.delayToggleBasicGetLabel);
            this.Controls.Add(this.DelayToggleBasicGetNumericUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.interfacesGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DelayToggleBasicGetNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
