/*
 * Builds a fixed layout of public controls and wires no events itself. The two radio buttons share
 * the network role group box, so checking one clears the other. SUC starts checked, so an assign
 * click with no change picks SUC.
 */
using System.Windows.Forms;

namespace Pridevex.PCController.Controls
{
    /// <summary>
    /// Controller view: reset, the SUC/SIS network role choice with assign and none, and save or load
    /// of the command classes to and from device memory. ControllerFormActions handles the buttons.
    /// </summary>
    public class ControllerViewControl : UserControl
    {
        public Button vcResetButton;
        public GroupBox vcNetworkRoleGroupBox;
        public RadioButton vcSucRadioButton;
        public RadioButton vcSisRadioButton;
        public Button vcAssignButton;
        public Button vcNoneButton;
        public GroupBox vcCommandClassesGroupBox;
        public Button vcSaveButton;
        public Button vcLoadButton;

        public ControllerViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Controls sit in their group boxes, and layout is suspended until all are placed.
        /// </summary>
        private void InitializeComponent()
        {
            this.vcResetButton = new System.Windows.Forms.Button();
            this.vcNetworkRoleGroupBox = new System.Windows.Forms.GroupBox();
            this.vcSucRadioButton = new System.Windows.Forms.RadioButton();
            this.vcSisRadioButton = new System.Windows.Forms.RadioButton();
            this.vcAssignButton = new System.Windows.Forms.Button();
            this.vcNoneButton = new System.Windows.Forms.Button();
            this.vcCommandClassesGroupBox = new System.Windows.Forms.GroupBox();
            this.vcSaveButton = new System.Windows.Forms.Button();
            this.vcLoadButton = new System.Windows.Forms.Button();
            this.vcNetworkRoleGroupBox.SuspendLayout();
            this.vcCommandClassesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // vcResetButton
            // 
            this.vcResetButton.Location = new System.Drawing.Point(8, 8);
            this.vcResetButton.Name = "vcResetButton";
            this.vcResetButton.Size = new System.Drawing.Size(120, 23);
            this.vcResetButton.TabIndex = 0;
            this.vcResetButton.Text = "Reset Controller";
            // 
            // vcNetworkRoleGroupBox
            // 
            this.vcNetworkRoleGroupBox.Controls.Add(this.vcSucRadioButton);
            this.vcNetworkRoleGroupBox.Controls.Add(this.vcSisRadioButton);
            this.vcNetworkRoleGroupBox.Controls.Add(this.vcAssignButton);
            this.vcNetworkRoleGroupBox.Controls.Add(this.vcNoneButton);
            this.vcNetworkRoleGroupBox.Location = new System.Drawing.Point(8, 40);
            this.vcNetworkRoleGroupBox.Name = "vcNetworkRoleGroupBox";
            this.vcNetworkRoleGroupBox.Size = new System.Drawing.Size(260, 80);
            this.vcNetworkRoleGroupBox.TabIndex = 1;
            this.vcNetworkRoleGroupBox.TabStop = false;
            this.vcNetworkRoleGroupBox.Text = "Network Role";
            // 
            // vcSucRadioButton
            // 
            this.vcSucRadioButton.Checked = true;
            this.vcSucRadioButton.Location = new System.Drawing.Point(10, 20);
            this.vcSucRadioButton.Name = "vcSucRadioButton";
            this.vcSucRadioButton.Size = new System.Drawing.Size(60, 20);
            this.vcSucRadioButton.TabIndex = 0;
            this.vcSucRadioButton.TabStop = true;
            this.vcSucRadioButton.Text = "SUC";
            // 
            // vcSisRadioButton
            // 
            this.vcSisRadioButton.Location = new System.Drawing.Point(80, 20);
            this.vcSisRadioButton.Name = "vcSisRadioButton";
            this.vcSisRadioButton.Size = new System.Drawing.Size(60, 20);
            this.vcSisRadioButton.TabIndex = 1;
            this.vcSisRadioButton.Text = "SIS";
            // 
            // vcAssignButton
            // 
            this.vcAssignButton.Location = new System.Drawing.Point(10, 48);
            this.vcAssignButton.Name = "vcAssignButton";
            this.vcAssignButton.Size = new System.Drawing.Size(110, 23);
            this.vcAssignButton.TabIndex = 2;
            this.vcAssignButton.Text = "Assign";
            // 
            // vcNoneButton
            // 
            this.vcNoneButton.Location = new System.Drawing.Point(130, 48);
            this.vcNoneButton.Name = "vcNoneButton";
            this.vcNoneButton.Size = new System.Drawing.Size(110, 23);
            this.vcNoneButton.TabIndex = 3;
            this.vcNoneButton.Text = "None";
            // 
            // vcCommandClassesGroupBox
            // 
            this.vcCommandClassesGroupBox.Controls.Add(this.vcSaveButton);
            this.vcCommandClassesGroupBox.Controls.Add(this.vcLoadButton);
            this.vcCommandClassesGroupBox.Location = new System.Drawing.Point(8, 128);
            this.vcCommandClassesGroupBox.Name = "vcCommandClassesGroupBox";
            this.vcCommandClassesGroupBox.Size = new System.Drawing.Size(260, 55);
            this.vcCommandClassesGroupBox.TabIndex = 2;
            this.vcCommandClassesGroupBox.TabStop = false;
            this.vcCommandClassesGroupBox.Text = "Command Classes in Device Memory";
            // 
            // vcSaveButton
            // 
            this.vcSaveButton.Location = new System.Drawing.Point(10, 22);
            this.vcSaveButton.Name = "vcSaveButton";
            this.vcSaveButton.Size = new System.Drawing.Size(110, 23);
            this.vcSaveButton.TabIndex = 0;
            this.vcSaveButton.Text = "Save";
            // 
            // vcLoadButton
            // 
            this.vcLoadButton.Location = new System.Drawing.Point(130, 22);
            this.vcLoadButton.Name = "vcLoadButton";
            this.vcLoadButton.Size = new System.Drawing.Size(110, 23);
            this.vcLoadButton.TabIndex = 1;
            this.vcLoadButton.Text = "Load";
            // 
            // ControllerViewControl
            // 
            this.Controls.Add(this.vcResetButton);
            this.Controls.Add(this.vcNetworkRoleGroupBox);
            this.Controls.Add(this.vcCommandClassesGroupBox);
            this.Name = "ControllerViewControl";
            this.Size = new System.Drawing.Size(280, 195);
            this.vcNetworkRoleGroupBox.ResumeLayout(false);
            this.vcCommandClassesGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
