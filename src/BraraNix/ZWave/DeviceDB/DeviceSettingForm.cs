/*
 * Edits one Z-Wave device record in a borderless dialog. The constructor hides every optional
 * setting row, then picks a branch by the device's SN to set the group number and to show and load
 * the sliders that device has, reading values from fixed slots of
 * `SelZDeviceItem.Parameter._ParameterDetail`. On OK, `button2_Click` copies the name, location,
 * group and those same slots back into the same `ZDevice` object, so both methods must test the
 * same SNs and index the same slots. The slider handlers only refresh the unit labels. Dragging
 * the title label moves the window, since the form has no border.
 */
using BraraNix.ZWave.COMMDAO;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Pridevex.ZWave;
using Pridevex.ZWave.CommandClasses;

namespace BraraNix.ZWave.DeviceDB
{
    public partial class DeviceSettingForm : Form
    {
        /// <summary>
        /// Mouse position inside `label1` when the left button went down; `label1_MouseMove`
        /// measures drag distance from this point.
        /// </summary>
        public int fmMove_X = 0, fmMove_Y = 0;
        /// <summary>
        /// `InitializeComponent` must run first, because every later line changes controls it
        /// creates.
        /// </summary>
        public DeviceSettingForm(LivingDevice livingDevice, ZDevice device)
        {
            InitializeComponent();
            // Everything in the settings panel starts hidden so that only rows a branch below
            // shows again appear. The panel is AutoSize and docked, so while it is hidden the
            // OK/Cancel row moves up under the group row.
            flowLayoutPanel2.Visible = false;
            lblLuxChange.Visible = false;
            trLux.Visible = false;
            lblLux.Visible = false;
            lblTempChange.Visible = false;
            trTemp.Visible = false;
            lblTemp.Visible = false;
            lblTimeInterval.Visible = false;
            trTime.Visible = false;
            lblTime.Visible = false;
            lblHumidChange.Visible = false;
            trHumid.Visible = false;
            lblHumid.Visible = false;
            lblRetriggerInterval.Visible = false;
            trTrigger.Visible = false;
            lblsec.Visible = false;
            lblOn2Off.Visible = false;
            trOn2Off.Visible = false;
            lblOn2OffSec.Visible = false;
            lblPowerMonitorUnit.Visible = false;
            trPowerMonitor.Visible = false;

            // These override the designer's SmallChange of 60. TickFrequency 60 puts one tick mark
            // per minute of the second count this slider holds.
            trPowerMonitor.SmallChange = 10;
            trPowerMonitor.LargeChange = 10;
            trPowerMonitor.TickFrequency = 60;
            lblPowerMonitor.Visible = false;
            // The device is kept by reference, so the writes in `button2_Click` change the
            // caller's object directly; Cancel leaves it untouched.
            _LivingDevice = livingDevice; SelZDeviceItem = device;
            // The image path is taken relative to the application folder, and the image is loaded
            // only if the file exists; otherwise the grey box stays empty. `Dispose` in the
            // designer part releases this image.
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\" + SelZDeviceItem.ImagePath)) pictureBox1.Image = System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\" + SelZDeviceItem.ImagePath);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;

            // These are fixed defaults, not the device's stored name or location, so OK always
            // saves what is typed here, starting from "Room" and the SN.
            txtLocation.Text = "Room";
            txtName.Text = SelZDeviceItem.SN;

            // The `if` chain is checked in order and the first match wins, so any device with
            // `MainType` SWITCH takes the first branch whatever its SN. An SN that matches no
            // branch keeps the designer's group value of 1 and no settings panel. Group values
            // used here are 1 or 2, inside the control's 1–10 range.
            UdGroup.Visible = true;
            label3.Visible = true;
            if (SelZDeviceItem.MainType == MainTypes.SWITCH)
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "DSB04100")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZR-1002")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZM-1001" || SelZDeviceItem.SN == "ZE-ZM1101")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "DSC08101")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-SE8120")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-AD12610")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "AD-1460" || SelZDeviceItem.SN == "ZD-7101" || SelZDeviceItem.SN == "ZD-7433" ||SelZDeviceItem.SN == "Z-LED1010" )
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-AD1310")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "TD-1200Z1" || SelZDeviceItem.SN == "ZM-7261D" ||SelZDeviceItem.SN == "ZM-7261")
            {
                // This slider counts minutes from 1 to 4 and always starts at 1 rather than at the
                // stored value. OK multiplies it by 60 before storing it. The label is set
                // directly because the ValueChanged handler only runs when the value actually
                // changes.
                flowLayoutPanel2.Visible = true;
                UdGroup.Value = 1;
                UdGroup.Enabled = true;

                lblTimeInterval.Visible = true;
                trTime.Visible = true;
                lblTime.Visible = true;
                trTime.Minimum = 1;
                trTime.Maximum = 4;
                trTime.Value = 1;
                lblTime.Text = "1min(s)";
            }
            else if (SelZDeviceItem.SN == "ZS-1101")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZST-1101")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-SM1030" || SelZDeviceItem.SN == "ZD-2105" || SelZDeviceItem.SN == "ZG-8101" || SelZDeviceItem.SN == "ZF-5201" || SelZDeviceItem.SN == "SENSOR")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZD-2112")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-ST8120")
            {
                UdGroup.Value = 2;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-HAC010")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-HSP020")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-SP8140")
            {
                flowLayoutPanel2.Visible = true;
                UdGroup.Value = 2;
                UdGroup.Enabled = true;
                lblRetriggerInterval.Visible = true;
                trTrigger.Visible = true;
                lblsec.Visible = true;
                // Minimum and Maximum are set before the stored values, which button2_Click writes
                // back to slots 4 and 6; a stored value outside 5–3600 would throw here.
                trTrigger.Minimum = 5;
                trTrigger.Maximum = 3600;
                trTrigger.Value = SelZDeviceItem.Parameter._ParameterDetail[4].value;
                lblOn2Off.Visible = true;
                trOn2Off.Visible = true;
                lblOn2OffSec.Visible = true;
                trOn2Off.Minimum = 5;
                trOn2Off.Maximum = 3600;
                trOn2Off.Value = SelZDeviceItem.Parameter._ParameterDetail[6].value;
            }
            else if (SelZDeviceItem.SN == "ZE-ZS5101")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-SP1030")
            {
                UdGroup.Value = 2;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-HSM020")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-ST8140")
            {
                flowLayoutPanel2.Visible = true;
                lblTempChange.Visible = true;
                trTemp.Visible = true;
                lblTemp.Visible = true;
                lblTimeInterval.Visible = true;
                trTime.Visible = true;
                lblTime.Visible = true;
                lblHumidChange.Visible = true;
                trHumid.Visible = true;
                lblHumid.Visible = true;
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
                // Maximum is raised before Minimum is set, and both before Value, so a stored
                // value up to 1439 (23 h 59 min) is accepted. Slots 6, 7 and 8 hold time,
                // temperature and humidity, and `button2_Click` writes them back to the same
                // slots. Each assignment that changes a value fires `trTime_ValueChanged`, which
                // can raise a stored humidity of 1–4 to 5.
                trTime.Maximum = 1439;
                trTime.Minimum = 0;
                trTime.Value = SelZDeviceItem.Parameter._ParameterDetail[6].value;
                trTemp.Maximum = 70;
                trTemp.Minimum = 0;
                trTemp.Value = SelZDeviceItem.Parameter._ParameterDetail[7].value;
                trHumid.Maximum = 70;
                trHumid.Minimum = 0;
                trHumid.Value = SelZDeviceItem.Parameter._ParameterDetail[8].value;

            }
            else if (SelZDeviceItem.SN == "ZE-ST8150")
            {
                flowLayoutPanel2.Visible = true;
                 lblTimeInterval.Visible = true;
                trTime.Visible = true;
                lblTime.Visible = true;
                lblLuxChange.Visible = true;
                trLux.Visible = true;
                lblLux.Visible = true;
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
                // Slot 5 is the time interval and slot 6 the lux threshold (0–1000). A stored lux
                // value of 1–29 is raised to 30 by the shared handler as soon as it is loaded.
                trTime.Maximum = 1439;
                trTime.Minimum = 0;
                trTime.Value = SelZDeviceItem.Parameter._ParameterDetail[5].value;
                trLux.Maximum = 1000;
                trLux.Minimum = 0;
                trLux.Value = SelZDeviceItem.Parameter._ParameterDetail[6].value;
            }
            else if (SelZDeviceItem.SN == "ZE-SF812010")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "ZE-SF6301")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "DSB28XXX")
            {
                flowLayoutPanel2.Visible = true;
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
                lblPowerMonitor.Visible = true;
                lblPowerMonitorUnit.Visible = true;
                trPowerMonitor.Visible = true;
                // The stored slot 8, which button2_Click writes back, must be within the 1–60000
                // range set in the designer, since the bounds are not changed first.
                trPowerMonitor.Value = SelZDeviceItem.Parameter._ParameterDetail[8].value;
                lblPowerMonitorUnit.Font = new Font("Arial", 9);
            }
            else if (SelZDeviceItem.SN == "ZL-7435")
            {
                UdGroup.Value = 2;
                UdGroup.Enabled = true;
            }
            else if (SelZDeviceItem.SN == "AN-1960")
            {
                UdGroup.Value = 1;
                UdGroup.Enabled = true;
            }
			else if (SelZDeviceItem.SN == "ZST-100x")
			{
				UdGroup.Value = 2;
				UdGroup.Enabled = true;
			}

            // The SN label is filled after the branch chain, whichever branch was taken.
            lblSN.Text = SelZDeviceItem.SN;
        }

        /// <summary>
        /// On a modal dialog, setting `DialogResult` closes the form. No field of the device is
        /// changed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void listManu_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only a left-button press records the anchor; other buttons leave the previous anchor in
        /// place.
        /// </summary>
        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                fmMove_X = e.X;
                fmMove_Y = e.Y;
            }
        }

        private void label1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Example: pressed at (20,10), now at (25,12), so the form moves 5 right and 2
                    // down. Because the label moves with the form, the next event's coordinates
                    // are again near the anchor, which stops the movement from building up.
                    Left += e.X - fmMove_X;
                    Top += e.Y - fmMove_Y;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The name, location and group are saved for every device. The group is stored as the text
        /// of the decimal, for example "2". Parameter slots are written only for the SNs whose
        /// sliders the constructor loaded; every other slot keeps its stored value.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
           SelZDeviceItem.Name = txtName.Text;
           SelZDeviceItem.Location = txtLocation.Text;
           SelZDeviceItem.Group = UdGroup.Value.ToString();
           if (SelZDeviceItem.SN == "ZE-ST8140")
           {
               SelZDeviceItem.Parameter._ParameterDetail[6].value = trTime.Value;
               SelZDeviceItem.Parameter._ParameterDetail[7].value = trTemp.Value;
               SelZDeviceItem.Parameter._ParameterDetail[8].value = trHumid.Value;
           }
           else if (SelZDeviceItem.SN == "ZE-ST8150")
           {
               SelZDeviceItem.Parameter._ParameterDetail[5].value = trTime.Value;
               SelZDeviceItem.Parameter._ParameterDetail[6].value = trLux.Value;
           }
           else if (SelZDeviceItem.SN == "ZE-SP8140")
           {
               SelZDeviceItem.Parameter._ParameterDetail[4].value = trTrigger.Value;
               SelZDeviceItem.Parameter._ParameterDetail[6].value = trOn2Off.Value;
           }
           else if (SelZDeviceItem.SN == "TD-1200Z1" || SelZDeviceItem.SN == "ZM-7261D" || SelZDeviceItem.SN == "ZM-7261")
           {
               // The stored value is in seconds: a slider value of 3 minutes is saved as 180.
               SelZDeviceItem.Parameter._ParameterDetail[1].value = trTime.Value*60;
           }
           else if (SelZDeviceItem.SN == "DSB28XXX")
           {
               SelZDeviceItem.Parameter._ParameterDetail[8].value = trPowerMonitor.Value;
           }
           DialogResult = DialogResult.OK;  
        }
      
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        
        }

        /// <summary>
        /// Six sliders share this handler, and it rebuilds every label from every slider whatever
        /// the sender, so hidden labels are updated too. Setting `trHumid` or `trLux` inside the
        /// handler fires it again once; on that pass the value is already 5 or 30, so it is not
        /// changed again.
        /// </summary>
        private void trTime_ValueChanged(object sender, EventArgs e)
        {
            lblTime.Text = trTime.Value.ToString() + " min(s)";
            lblTemp.Text = trTemp.Value.ToString() + " C";
            // Humidity values 1–4 are raised to 5; 0 is kept and shown as "Disable" below.
            if (trHumid.Value < 5 && trHumid.Value != 0)
            {
                trHumid.Value = 5;
            }
            lblHumid.Text = trHumid.Value.ToString() + "%";
            // Lux values 1–29 are raised to 30; 0 is kept and means disabled.
            if (trLux.Value < 30 && trLux.Value != 0)
                {
                    trLux.Value = 30;
                }
            lblLux.Text = trLux.Value.ToString() + " Lux";
            lblsec.Text = trTrigger.Value.ToString() + " sec";
            lblOn2OffSec.Text = trOn2Off.Value.ToString() + " sec";
            // These checks run after the unit text above, so a zero replaces, for example, "0
            // min(s)" with "Disable". The trigger and on-off sliders have no such case because
            // their minimum is 5.
            if (trTime.Value == 0) lblTime.Text = "Disable";
            if (trTemp.Value == 0) lblTemp.Text = "Disable";
            if (trHumid.Value == 0) lblHumid.Text = "Disable";
            if (trLux.Value == 0) lblLux.Text = "Disable";
        }

        private void trLux_Scroll(object sender, EventArgs e)
        {
            
        }

        private void trPowerMonitor_ValueChanged(object sender, EventArgs e)
        {
            // Splits a second count into h:m:s for display; the slider's upper bound of 60000
            // gives 16:40:00, and 3600 shows 01:00:00.
            int nSecond = trPowerMonitor.Value % 60;
            int nMinute = (trPowerMonitor.Value / 60) % 60;
            int nHour = trPowerMonitor.Value / (3600);
            // `TimeSpan.ToString` formats as hh:mm:ss, for example 90 seconds shows as 00:01:30.
            TimeSpan span = new TimeSpan(nHour, nMinute, nSecond);
            lblPowerMonitorUnit.Text = span.ToString();
        }
        /// <summary>
        /// Both properties are set by the constructor. After the dialog returns OK, the caller's
        /// `ZDevice` already holds the edits through `SelZDeviceItem`.
        /// </summary>
        public LivingDevice _LivingDevice { get; set; }
        public ZDevice SelZDeviceItem { get; set; }
    }
}
