/*
 * A fixed-size dialog with a zoomed device picture, a fixed instruction, a bold step label
 * starting at "1/1" and an OK button. OK is also the accept button, so Enter closes it with
 * DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace BraraNix.ZWave.DeviceDB
{
    /// <summary>
    /// Step dialog for the ZE-ST8140 (and, through BraraNixST815, the ZE-ST8150): the picture shows
    /// which button to press, label2 shows the step. OK closes with DialogResult.OK; the dialog only
    /// hides, so one instance is shown for every step.
    /// </summary>
    public class BraraNixST814 : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Protected so BraraNixST815 can swap the image after InitializeComponent has set the
        /// ZE-ST8140 picture.
        /// </summary>
        protected System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Public so the caller can write the step text, such as "2/3", before each showing.
        /// </summary>
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button1;

        public BraraNixST814()
        {
            InitializeComponent();
        }

        /// <summary>
        /// components stays null unless the designer creates it, so only the base form's disposal
        /// runs here.
        /// </summary>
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Pridevex.PCController.Properties.Resources.ZE_ST8140;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(300, 240);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 262);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(250, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "Press the device button as shown, then press OK.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(270, 262);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "1/1";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(237, 300);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // BraraNixST814
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 335);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BraraNixST814";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ZE-ST8140";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
