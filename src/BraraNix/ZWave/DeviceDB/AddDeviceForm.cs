/*
 * A borderless dialog for picking one device from the database held by a LivingDevice. The
 * constructor fills the left list with the distinct main types found in that database and loads
 * each device's image into imageList1 under the device's SN. When the form is shown, it selects
 * the first type. That selection fills listView1 with the certified devices of that type and
 * selects the first one, which sets SelZDeviceItem and the type caption. Next passes
 * SelZDeviceItem to a DeviceSettingForm and closes this dialog with OK only when that form returns
 * OK. Dragging the title label moves the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pridevex.ZWave;
using Pridevex.Framework.UI;
using Pridevex.Framework;
using BraraNix.ZWave.DeviceDB;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
namespace BraraNix.ZWave.DeviceDB
{
    public class AddDeviceForm : Form
    {
        /// <summary>
        /// Pointer position inside label1 recorded at left-button press, used by label1_MouseMove
        /// to move the form by the drag distance.
        /// </summary>
        public int fmMove_X = 0;
        public int fmMove_Y = 0;
        private Label label1;
        private ListView listView1;
        private Button button1;
        private Button button2;
        private ImageList imageList1;

        #region Public Property
        public ZDevice SelZDeviceItem
        {
            get;
            set;
        }
        public LivingDevice _LivingDevice 
        {
            get;
            set;
        }
        #endregion
        #region object change
        /// <summary>
        /// Scales the image file by shrinkRatio using nearest-neighbour sampling: each output pixel
        /// (i, j) copies source pixel (i*Width/rcWidth, j*Height/rcHeight) with integer division;
        /// e.g. a 200-pixel-wide source at 0.5 gives rcWidth 100, so output column i reads source
        /// column 2i. If a step throws (for example a ratio that truncates a side to 0), the
        /// undisposed source bitmap is returned instead.
        /// </summary>
        public Bitmap SmallPicRatio(string strOldPic, float shrinkRatio)
        {
            Bitmap outBmp;
            Bitmap bmp = new Bitmap(strOldPic);
            try
            {
                outBmp = new Bitmap((int)(bmp.Width * shrinkRatio), (int)(bmp.Height * shrinkRatio));
                int rcWidth = (int)(shrinkRatio * bmp.Width);//缩略图宽
                int rcHeight = (int)(shrinkRatio * bmp.Height);//缩略图高
                for (int i = 0; i < rcWidth; i++)
                    for (int j = 0; j < rcHeight; j++)//生成缩略图
                    {
                        Color pixel = bmp.GetPixel(i * bmp.Width / rcWidth, j * bmp.Height / rcHeight);
                        //用源图象中坐标为RcWidth/*i/Width，RcHeight/*j/Height）的颜色值生成缩略图
                        outBmp.SetPixel(i, j, pixel);//设置缩略图中坐标（i,j）处的颜色值
                    }
                bmp.Dispose();
                return outBmp;
            }
            catch
            {
                return bmp;
            }
        }
        /// <summary>
        /// Scales the image file to exactly intWidth by intHeight through the Bitmap(Image, int,
        /// int) constructor. The source bitmap is disposed in finally, and the returned bitmap
        /// belongs to the caller.
        /// </summary>
        public Bitmap SmallPicSize(string strOldPic, int intWidth, int intHeight)
        {
            Bitmap SourceBitmap = null;
            Bitmap destBitmap = null;
            try
            {
                SourceBitmap = new Bitmap(strOldPic);//打开原图
                destBitmap = new Bitmap(SourceBitmap, intWidth, intHeight);
                return destBitmap;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (SourceBitmap != null) SourceBitmap.Dispose();
                SourceBitmap = null;
                destBitmap = null;
            }

        }
        #endregion
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listManu;
        private System.Windows.Forms.ListBox listType;
        private System.Windows.Forms.Label lblType;



        public AddDeviceForm(LivingDevice livingDevice)
        {
            _LivingDevice = livingDevice;
            InitializeComponent();
            // Overrides the designer's 32x32, 16-bit settings before any image is added, so device
            // thumbnails are held at 64x64 in 32-bit colour.
            imageList1.ImageSize = new Size(64, 64);
            imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.listManu.Items.Clear();
            foreach (string strType in Enum.GetNames(typeof(MainTypes)))
                this.listType.Items.Add(strType);
            listType.ClearSelected();

            foreach (ZDevice zd in _LivingDevice.LivingDevices.LivingZDevice)
            {
                // A device gets an image only if its ImagePath, taken relative to the application
                // folder, names an existing file; devices without one still appear in the list,
                // without a picture.
                if(System.IO.File.Exists(Application.StartupPath + "\\" + zd.ImagePath))
                imageList1.Images.Add(zd.SN,Image.FromFile(Application.StartupPath + "\\" + zd.ImagePath));
            }
            listView1.LargeImageList = imageList1;
            listView1.SmallImageList = imageList1;
            this.listType.Items.Clear();
            foreach (ZDevice zd in _LivingDevice.LivingDevices.LivingZDevice)
            {
                // Adds each MainType once, in the order of its first device, so the list has no
                // duplicate types.
                if (!listType.Items.Contains(zd.MainType.ToString()))
                {
                    listType.Items.Add(zd.MainType.ToString());
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Also wired to listType.SelectedIndexChanged, so this handler runs each time the type
        /// selection changes.
        /// </summary>
        private void listManu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the rebuild while the form is hidden, such as when the constructor changes
            // listType before the form is shown.
            if (this.Visible)
            {
                this.listView1.Items.Clear();
                foreach (ZDevice zd in _LivingDevice.LivingDevices.LivingZDevice)
                {
                    if (zd.MainType.ToString() == this.listType.SelectedItem.ToString()
                        && zd.BraraNixCertification == true)
                    {
                            // Key, text and image key are all the SN. The image key matches the
                            // imageList1 key, and listView1_SelectedIndexChanged uses it to find
                            // the device again.
                            this.listView1.Items.Add(zd.SN, zd.SN, zd.SN);
                    }
                }
                if (listView1.Items.Count > 0)
                {
                    listView1.SelectedItems.Clear();
                    listView1.Select();
                    // Selecting item 0 fires listView1_SelectedIndexChanged, so SelZDeviceItem and
                    // lblType always follow the first device of the new type.
                    listView1.Items[0].Selected = true;
                }
                else
                    this.lblType.Text = "";
            }
        }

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
                    // The label moves with the form, so each step shifts the form by how far the
                    // pointer moved from the pressed point; e.g. pressed at X=100 and now at X=110
                    // moves the form 10 pixels right.
                    this.Left += e.X - fmMove_X;
                    this.Top += e.Y - fmMove_Y;
                }
            }
            catch (Exception)
            {
                
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (this.listView1.SelectedItems.Count > 0)
            {
                // The form is hidden while the settings dialog runs modally with this form as its
                // owner, and shown again if that dialog is not confirmed.
                this.Visible = false;
                DeviceSettingForm ds = new DeviceSettingForm(_LivingDevice,SelZDeviceItem);
                if (ds.ShowDialog(this) == DialogResult.OK)
                {
                    SelZDeviceItem = ds.SelZDeviceItem;
                    // Setting DialogResult closes this modal dialog with OK, and the caller reads
                    // the device edited by DeviceSettingForm from SelZDeviceItem.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.Visible = true;
                }
                ds.Dispose();
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                foreach(ZDevice zd in _LivingDevice.LivingDevices.LivingZDevice)
                {
                    if(zd.MainType.ToString() == this.listType.SelectedItem.ToString()
                        && this.listView1.SelectedItems.Count > 0)
                    {
                        // Device match is by SN against the item's image key, limited to devices
                        // of the selected type.
                        if (zd.SN == this.listView1.SelectedItems[0].ImageKey)
                        {
                            this.SelZDeviceItem = zd;
                            // Underscores become spaces for display; e.g. Door_Window_Detector
                            // shows as "Door Window Detector".
                            this.lblType.Text = SelZDeviceItem.deviceType.ToString().Replace("_"," ");
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        private void AddDeviceForm_Shown(object sender, EventArgs e)
        {
            // Runs after the form is visible, so the Visible guard passes and the device list is
            // built; this needs at least one type in listType, because index 0 does not exist in
            // an empty list.
            listType.SelectedIndex = 0;
            this.TopMost = true;
            this.BringToFront();
        }

        /// <summary>
        /// Rebuilds listType from the hidden listManu: only "SWITCH" for "OTHERS", otherwise every
        /// MainTypes name.
        /// </summary>
        private void listManu_Click(object sender, EventArgs e)
        {
            if(this.listManu.SelectedItems.Count>0)
            {
                if(this.listManu.SelectedItem.ToString()=="OTHERS")
                {
                    this.listType.Items.Clear();
                    this.listType.Items.Add("SWITCH");
                }
                else
                {
                    this.listType.Items.Clear();
                    foreach (string strType in Enum.GetNames(typeof(MainTypes)))
                        this.listType.Items.Add(strType);
                }
            }
          

        }

        private void AddDeviceForm_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.listManu = new System.Windows.Forms.ListBox();
            this.listType = new System.Windows.Forms.ListBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblType = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.DimGray;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(865, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "Add Z-Wave Device";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label1_MouseDown);
            this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label1_MouseMove);
            // 
            // listManu
            // 
            this.listManu.BackColor = System.Drawing.Color.DimGray;
            this.listManu.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.listManu.ForeColor = System.Drawing.Color.Black;
            this.listManu.FormattingEnabled = true;
            this.listManu.ItemHeight = 20;
            this.listManu.Location = new System.Drawing.Point(127, 107);
            this.listManu.Name = "listManu";
            this.listManu.Size = new System.Drawing.Size(95, 24);
            this.listManu.TabIndex = 0;
            this.listManu.Visible = false;
            this.listManu.Click += new System.EventHandler(this.listManu_Click);
            this.listManu.SelectedIndexChanged += new System.EventHandler(this.listManu_SelectedIndexChanged);
            // 
            // listType
            // 
            this.listType.BackColor = System.Drawing.Color.Gainsboro;
            this.listType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listType.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.listType.ForeColor = System.Drawing.Color.DimGray;
            this.listType.FormattingEnabled = true;
            this.listType.ItemHeight = 20;
            this.listType.Location = new System.Drawing.Point(9, 49);
            this.listType.Name = "listType";
            this.listType.Size = new System.Drawing.Size(268, 222);
            this.listType.TabIndex = 0;
            this.listType.SelectedIndexChanged += new System.EventHandler(this.listManu_SelectedIndexChanged);
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.Gainsboro;
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.listView1.ForeColor = System.Drawing.Color.DimGray;
            this.listView1.Location = new System.Drawing.Point(286, 49);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(567, 224);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.DimGray;
            this.button1.Location = new System.Drawing.Point(653, 319);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(96, 39);
            this.button1.TabIndex = 3;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ForeColor = System.Drawing.Color.DimGray;
            this.button2.Location = new System.Drawing.Point(757, 319);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(96, 39);
            this.button2.TabIndex = 3;
            this.button2.Text = "Next";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblType
            // 
            this.lblType.BackColor = System.Drawing.Color.Gainsboro;
            this.lblType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblType.ForeColor = System.Drawing.Color.DimGray;
            this.lblType.Location = new System.Drawing.Point(286, 276);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(567, 37);
            this.lblType.TabIndex = 4;
            this.lblType.Text = "Device Type";
            this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AddDeviceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(865, 364);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.listType);
            this.Controls.Add(this.listManu);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 136);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.Name = "AddDeviceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AddDeviceForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AddDeviceForm_Load);
            this.Shown += new System.EventHandler(this.AddDeviceForm_Shown);
            this.ResumeLayout(false);

        }
    }
}
