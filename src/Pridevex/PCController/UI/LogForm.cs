/*
 * Builds a dockable log view split horizontally: a read-only, multiline, non-wrapping text box
 * fills the top panel and the log view control fills the bottom panel.
 */
using System.Windows.Forms;
using Pridevex.PCController.Controls;

namespace Pridevex.PCController.UI
{
    /// <summary>Log view: the message text above the frame log. LogFormActions writes both.</summary>
    public class LogForm : Pridevex.PCController.Classes.DockableView
    {
        private SplitContainer splitContainerMain;
        public TextBox txtLog;
        public LogViewControl logViewControl;

        public LogForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.logViewControl = new Pridevex.PCController.Controls.LogViewControl();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerMain.Panel1.Controls.Add(this.txtLog);
            this.splitContainerMain.Panel2.Controls.Add(this.logViewControl);
            this.splitContainerMain.Size = new System.Drawing.Size(600, 300);
            this.splitContainerMain.SplitterDistance = 120;
            this.splitContainerMain.TabIndex = 0;
            // 
            // txtLog
            // 
            this.txtLog.BackColor = System.Drawing.SystemColors.Window;
            this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.TabIndex = 0;
            this.txtLog.WordWrap = false;
            // 
            // logViewControl
            // 
            this.logViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logViewControl.Name = "logViewControl";
            this.logViewControl.TabIndex = 0;
            // 
            // LogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 300);
            this.Controls.Add(this.splitContainerMain);
            this.Name = "LogForm";
            this.TabText = "Log";
            this.Text = "Log";
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel1.PerformLayout();
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
