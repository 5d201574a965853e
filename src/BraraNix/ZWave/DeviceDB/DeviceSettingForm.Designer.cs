namespace BraraNix.ZWave.DeviceDB
{
    partial class DeviceSettingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && pictureBox1.Image != null) pictureBox1.Image.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblSN = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.UdGroup = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTimeInterval = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.trTime = new System.Windows.Forms.TrackBar();
            this.lblTempChange = new System.Windows.Forms.Label();
            this.lblTemp = new System.Windows.Forms.Label();
            this.trTemp = new System.Windows.Forms.TrackBar();
            this.lblHumidChange = new System.Windows.Forms.Label();
            this.lblHumid = new System.Windows.Forms.Label();
            this.trHumid = new System.Windows.Forms.TrackBar();
            this.lblLuxChange = new System.Windows.Forms.Label();
            this.lblLux = new System.Windows.Forms.Label();
            this.trLux = new System.Windows.Forms.TrackBar();
            this.lblRetriggerInterval = new System.Windows.Forms.Label();
            this.lblsec = new System.Windows.Forms.Label();
            this.trTrigger = new System.Windows.Forms.TrackBar();
            this.lblOn2Off = new System.Windows.Forms.Label();
            this.lblOn2OffSec = new System.Windows.Forms.Label();
            this.trOn2Off = new System.Windows.Forms.TrackBar();
            this.lblPowerMonitor = new System.Windows.Forms.Label();
            this.lblPowerMonitorUnit = new System.Windows.Forms.Label();
            this.trPowerMonitor = new System.Windows.Forms.TrackBar();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UdGroup)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trHumid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trLux)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trTrigger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trOn2Off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trPowerMonitor)).BeginInit();
            this.flowLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(337, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "Z-Wave Device Setting";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label1_MouseDown);
            this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label1_MouseMove);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(157, 39);
            this.button1.TabIndex = 3;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Location = new System.Drawing.Point(166, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(167, 39);
            this.button2.TabIndex = 3;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Gray;
            this.pictureBox1.Location = new System.Drawing.Point(11, 43);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(61, 61);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // lblSN
            // 
            this.lblSN.BackColor = System.Drawing.Color.Gray;
            this.lblSN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSN.Location = new System.Drawing.Point(3, 0);
            this.lblSN.Name = "lblSN";
            this.lblSN.Size = new System.Drawing.Size(330, 67);
            this.lblSN.TabIndex = 6;
            this.lblSN.Text = "SN";
            this.lblSN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(3, 145);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 36);
            this.label3.TabIndex = 6;
            this.label3.Text = "GROUP";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UdGroup
            // 
            this.UdGroup.Location = new System.Drawing.Point(122, 148);
            this.UdGroup.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.UdGroup.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.UdGroup.Name = "UdGroup";
            this.UdGroup.Size = new System.Drawing.Size(211, 29);
            this.UdGroup.TabIndex = 7;
            this.UdGroup.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UdGroup.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(3, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 39);
            this.label2.TabIndex = 6;
            this.label2.Text = "NAME";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(3, 106);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 39);
            this.label4.TabIndex = 6;
            this.label4.Text = "LOCATION";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtLocation
            // 
            this.txtLocation.Location = new System.Drawing.Point(122, 109);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new System.Drawing.Size(211, 29);
            this.txtLocation.TabIndex = 8;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(122, 70);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(211, 29);
            this.txtName.TabIndex = 8;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.lblSN);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.txtName);
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.Controls.Add(this.txtLocation);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.UdGroup);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 40);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(337, 181);
            this.flowLayoutPanel1.TabIndex = 9;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.lblTimeInterval);
            this.flowLayoutPanel2.Controls.Add(this.lblTime);
            this.flowLayoutPanel2.Controls.Add(this.trTime);
            this.flowLayoutPanel2.Controls.Add(this.lblTempChange);
            this.flowLayoutPanel2.Controls.Add(this.lblTemp);
            this.flowLayoutPanel2.Controls.Add(this.trTemp);
            this.flowLayoutPanel2.Controls.Add(this.lblHumidChange);
            this.flowLayoutPanel2.Controls.Add(this.lblHumid);
            this.flowLayoutPanel2.Controls.Add(this.trHumid);
            this.flowLayoutPanel2.Controls.Add(this.lblLuxChange);
            this.flowLayoutPanel2.Controls.Add(this.lblLux);
            this.flowLayoutPanel2.Controls.Add(this.trLux);
            this.flowLayoutPanel2.Controls.Add(this.lblRetriggerInterval);
            this.flowLayoutPanel2.Controls.Add(this.lblsec);
            this.flowLayoutPanel2.Controls.Add(this.trTrigger);
            this.flowLayoutPanel2.Controls.Add(this.lblOn2Off);
            this.flowLayoutPanel2.Controls.Add(this.lblOn2OffSec);
            this.flowLayoutPanel2.Controls.Add(this.trOn2Off);
            this.flowLayoutPanel2.Controls.Add(this.lblPowerMonitor);
            this.flowLayoutPanel2.Controls.Add(this.lblPowerMonitorUnit);
            this.flowLayoutPanel2.Controls.Add(this.trPowerMonitor);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 221);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(337, 609);
            this.flowLayoutPanel2.TabIndex = 10;
            // 
            // lblTimeInterval
            // 
            this.lblTimeInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeInterval.Location = new System.Drawing.Point(3, 0);
            this.lblTimeInterval.Name = "lblTimeInterval";
            this.lblTimeInterval.Size = new System.Drawing.Size(218, 36);
            this.lblTimeInterval.TabIndex = 6;
            this.lblTimeInterval.Text = "Auto Report (Time Interval)";
            this.lblTimeInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTime
            // 
            this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblTime.Location = new System.Drawing.Point(227, 0);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(101, 36);
            this.lblTime.TabIndex = 11;
            this.lblTime.Text = "min";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trTime
            // 
            this.trTime.Location = new System.Drawing.Point(3, 39);
            this.trTime.Name = "trTime";
            this.trTime.Size = new System.Drawing.Size(322, 45);
            this.trTime.TabIndex = 9;
            this.trTime.ValueChanged += new System.EventHandler(this.trTime_ValueChanged);
            // 
            // lblTempChange
            // 
            this.lblTempChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTempChange.Location = new System.Drawing.Point(3, 87);
            this.lblTempChange.Name = "lblTempChange";
            this.lblTempChange.Size = new System.Drawing.Size(233, 36);
            this.lblTempChange.TabIndex = 7;
            this.lblTempChange.Text = "Auto Report (Temp. Change)";
            this.lblTempChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTemp
            // 
            this.lblTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblTemp.Location = new System.Drawing.Point(242, 87);
            this.lblTemp.Name = "lblTemp";
            this.lblTemp.Size = new System.Drawing.Size(86, 36);
            this.lblTemp.TabIndex = 12;
            this.lblTemp.Text = " C";
            this.lblTemp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trTemp
            // 
            this.trTemp.Location = new System.Drawing.Point(3, 126);
            this.trTemp.Name = "trTemp";
            this.trTemp.Size = new System.Drawing.Size(322, 45);
            this.trTemp.TabIndex = 9;
            this.trTemp.ValueChanged += new System.EventHandler(this.trTime_ValueChanged);
            // 
            // lblHumidChange
            // 
            this.lblHumidChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHumidChange.Location = new System.Drawing.Point(3, 174);
            this.lblHumidChange.Name = "lblHumidChange";
            this.lblHumidChange.Size = new System.Drawing.Size(236, 36);
            this.lblHumidChange.TabIndex = 8;
            this.lblHumidChange.Text = "Auto Report (Humid. Change)";
            this.lblHumidChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHumid
            // 
            this.lblHumid.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblHumid.Location = new System.Drawing.Point(245, 174);
            this.lblHumid.Name = "lblHumid";
            this.lblHumid.Size = new System.Drawing.Size(83, 36);
            this.lblHumid.TabIndex = 13;
            this.lblHumid.Text = "%";
            this.lblHumid.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trHumid
            // 
            this.trHumid.Location = new System.Drawing.Point(3, 213);
            this.trHumid.Name = "trHumid";
            this.trHumid.Size = new System.Drawing.Size(322, 45);
            this.trHumid.TabIndex = 10;
            this.trHumid.ValueChanged += new System.EventHandler(this.trTime_ValueChanged);
            // 
            // lblLuxChange
            // 
            this.lblLuxChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLuxChange.Location = new System.Drawing.Point(3, 261);
            this.lblLuxChange.Name = "lblLuxChange";
            this.lblLuxChange.Size = new System.Drawing.Size(210, 36);
            this.lblLuxChange.TabIndex = 14;
            this.lblLuxChange.Text = "Auto Report (Lux. Change)";
            this.lblLuxChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLux
            // 
            this.lblLux.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblLux.Location = new System.Drawing.Point(219, 261);
            this.lblLux.Name = "lblLux";
            this.lblLux.Size = new System.Drawing.Size(109, 36);
            this.lblLux.TabIndex = 16;
            this.lblLux.Text = "Lux";
            this.lblLux.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trLux
            // 
            this.trLux.Location = new System.Drawing.Point(3, 300);
            this.trLux.Name = "trLux";
            this.trLux.Size = new System.Drawing.Size(322, 45);
            this.trLux.TabIndex = 15;
            this.trLux.Scroll += new System.EventHandler(this.trLux_Scroll);
            this.trLux.ValueChanged += new System.EventHandler(this.trTime_ValueChanged);
            // 
            // lblRetriggerInterval
            // 
            this.lblRetriggerInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRetriggerInterval.Location = new System.Drawing.Point(3, 348);
            this.lblRetriggerInterval.Name = "lblRetriggerInterval";
            this.lblRetriggerInterval.Size = new System.Drawing.Size(196, 36);
            this.lblRetriggerInterval.TabIndex = 17;
            this.lblRetriggerInterval.Text = "Re-trigger Interval (sec)";
            this.lblRetriggerInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblsec
            // 
            this.lblsec.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblsec.Location = new System.Drawing.Point(205, 348);
            this.lblsec.Name = "lblsec";
            this.lblsec.Size = new System.Drawing.Size(123, 36);
            this.lblsec.TabIndex = 19;
            this.lblsec.Text = "sec";
            this.lblsec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trTrigger
            // 
            this.trTrigger.Location = new System.Drawing.Point(3, 387);
            this.trTrigger.Name = "trTrigger";
            this.trTrigger.Size = new System.Drawing.Size(322, 45);
            this.trTrigger.TabIndex = 18;
            this.trTrigger.ValueChanged += new System.EventHandler(this.trTime_ValueChanged);
            // 
            // lblOn2Off
            // 
            this.lblOn2Off.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOn2Off.Location = new System.Drawing.Point(3, 435);
            this.lblOn2Off.Name = "lblOn2Off";
            this.lblOn2Off.Size = new System.Drawing.Size(196, 36);
            this.lblOn2Off.TabIndex = 20;
            this.lblOn2Off.Text = "On-Off Duration (sec)";
            this.lblOn2Off.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOn2OffSec
            // 
            this.lblOn2OffSec.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblOn2OffSec.Location = new System.Drawing.Point(205, 435);
            this.lblOn2OffSec.Name = "lblOn2OffSec";
            this.lblOn2OffSec.Size = new System.Drawing.Size(123, 36);
            this.lblOn2OffSec.TabIndex = 22;
            this.lblOn2OffSec.Text = "sec";
            this.lblOn2OffSec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trOn2Off
            // 
            this.trOn2Off.Location = new System.Drawing.Point(3, 474);
            this.trOn2Off.Name = "trOn2Off";
            this.trOn2Off.Size = new System.Drawing.Size(322, 45);
            this.trOn2Off.TabIndex = 21;
            this.trOn2Off.ValueChanged += new System.EventHandler(this.trTime_ValueChanged);
            // 
            // lblPowerMonitor
            // 
            this.lblPowerMonitor.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPowerMonitor.Location = new System.Drawing.Point(3, 522);
            this.lblPowerMonitor.Name = "lblPowerMonitor";
            this.lblPowerMonitor.Size = new System.Drawing.Size(166, 36);
            this.lblPowerMonitor.TabIndex = 23;
            this.lblPowerMonitor.Text = "Report of  Power consumed";
            this.lblPowerMonitor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPowerMonitorUnit
            // 
            this.lblPowerMonitorUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblPowerMonitorUnit.Location = new System.Drawing.Point(175, 522);
            this.lblPowerMonitorUnit.Name = "lblPowerMonitorUnit";
            this.lblPowerMonitorUnit.Size = new System.Drawing.Size(153, 36);
            this.lblPowerMonitorUnit.TabIndex = 25;
            this.lblPowerMonitorUnit.Text = "sec";
            this.lblPowerMonitorUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trPowerMonitor
            // 
            this.trPowerMonitor.Location = new System.Drawing.Point(3, 561);
            this.trPowerMonitor.Maximum = 60000;
            this.trPowerMonitor.Minimum = 1;
            this.trPowerMonitor.Name = "trPowerMonitor";
            this.trPowerMonitor.Size = new System.Drawing.Size(322, 45);
            this.trPowerMonitor.SmallChange = 60;
            this.trPowerMonitor.TabIndex = 24;
            this.trPowerMonitor.Value = 1;
            this.trPowerMonitor.ValueChanged += new System.EventHandler(this.trPowerMonitor_ValueChanged);
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.Controls.Add(this.button1);
            this.flowLayoutPanel3.Controls.Add(this.button2);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 830);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(337, 45);
            this.flowLayoutPanel3.TabIndex = 11;
            // 
            // DeviceSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.DimGray;
            this.ClientSize = new System.Drawing.Size(337, 893);
            this.Controls.Add(this.flowLayoutPanel3);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.Name = "DeviceSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AddDeviceForm";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UdGroup)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trHumid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trLux)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trTrigger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trOn2Off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trPowerMonitor)).EndInit();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblSN;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown UdGroup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label lblTimeInterval;
        private System.Windows.Forms.Label lblTempChange;
        private System.Windows.Forms.Label lblHumidChange;
        private System.Windows.Forms.TrackBar trTemp;
        private System.Windows.Forms.TrackBar trTime;
        private System.Windows.Forms.TrackBar trHumid;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblTemp;
        private System.Windows.Forms.Label lblHumid;
        private System.Windows.Forms.Label lblLuxChange;
        private System.Windows.Forms.Label lblLux;
        private System.Windows.Forms.TrackBar trLux;
        private System.Windows.Forms.Label lblRetriggerInterval;
        private System.Windows.Forms.TrackBar trTrigger;
        private System.Windows.Forms.Label lblsec;
        private System.Windows.Forms.Label lblOn2Off;
        private System.Windows.Forms.Label lblOn2OffSec;
        private System.Windows.Forms.TrackBar trOn2Off;
        private System.Windows.Forms.Label lblPowerMonitor;
        private System.Windows.Forms.Label lblPowerMonitorUnit;
        private System.Windows.Forms.TrackBar trPowerMonitor;
    }
}
