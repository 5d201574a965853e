/*
 * Dockable view whose whole client area is filled by one ControllerViewControl, built by
 * InitializeComponent in the constructor.
 */
using Pridevex.PCController.Controls;

namespace Pridevex.PCController.UI
{
    /// <summary>Controller view: hosts the controller view control, whose buttons ControllerFormActions handles.</summary>
    public class ControllerForm : Pridevex.PCController.Classes.DockableView
    {
        /// <summary>
        /// Public, and null until InitializeComponent has run.
        /// </summary>
        public ControllerViewControl controllerViewControl;

        public ControllerForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.controllerViewControl = new Pridevex.PCController.Controls.ControllerViewControl();
            this.SuspendLayout();
            // 
            // controllerViewControl
            // 
            this.controllerViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controllerViewControl.Name = "controllerViewControl";
            this.controllerViewControl.TabIndex = 0;
            // 
            // ControllerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 195);
            this.Controls.Add(this.controllerViewControl);
            this.Name = "ControllerForm";
            this.TabText = "Controller";
            this.Text = "Controller";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
