/*
 * Lays out a docked view with two drop-down-only combo boxes, a property grid without its toolbar
 * and a Send button. The public controls are left for action code to fill and handle. Anchors let
 * the grid grow with the view while the button stays at the bottom right.
 */
using System.Windows.Forms;

namespace Pridevex.PCController.UI
{
    /// <summary>
    /// Command class view: pick a command class and one of its commands, edit the parameters in the
    /// grid and send them to the current node. CommandClassFormActions fills and handles the controls.
    /// </summary>
    public class CommandClassForm : Pridevex.PCController.Classes.DockableView
    {
        private Label labelCommandClass;
        private Label labelCommandName;
        public ComboBox vcCommandClassesComboBox;
        public ComboBox vcCommandNameComboBox;
        public PropertyGrid vcParametersGrid;
        public Button vcSendButton;

        public CommandClassForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labelCommandClass = new System.Windows.Forms.Label();
            this.labelCommandName = new System.Windows.Forms.Label();
            this.vcCommandClassesComboBox = new System.Windows.Forms.ComboBox();
            this.vcCommandNameComboBox = new System.Windows.Forms.ComboBox();
            this.vcParametersGrid = new System.Windows.Forms.PropertyGrid();
            this.vcSendButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCommandClass
            // 
            this.labelCommandClass.Location = new System.Drawing.Point(8, 11);
            this.labelCommandClass.Name = "labelCommandClass";
            this.labelCommandClass.Size = new System.Drawing.Size(90, 16);
            this.labelCommandClass.Text = "Command Class:";
            // 
            // labelCommandName
            // 
            this.labelCommandName.Location = new System.Drawing.Point(8, 38);
            this.labelCommandName.Name = "labelCommandName";
            this.labelCommandName.Size = new System.Drawing.Size(90, 16);
            this.labelCommandName.Text = "Command:";
            // 
            // vcCommandClassesComboBox
            // 
            this.vcCommandClassesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vcCommandClassesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vcCommandClassesComboBox.Location = new System.Drawing.Point(100, 8);
            this.vcCommandClassesComboBox.Name = "vcCommandClassesComboBox";
            this.vcCommandClassesComboBox.Size = new System.Drawing.Size(292, 21);
            this.vcCommandClassesComboBox.TabIndex = 0;
            // 
            // vcCommandNameComboBox
            // 
            this.vcCommandNameComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vcCommandNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vcCommandNameComboBox.Location = new System.Drawing.Point(100, 35);
            this.vcCommandNameComboBox.Name = "vcCommandNameComboBox";
            this.vcCommandNameComboBox.Size = new System.Drawing.Size(292, 21);
            this.vcCommandNameComboBox.TabIndex = 1;
            // 
            // vcParametersGrid
            // 
            this.vcParametersGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vcParametersGrid.Location = new System.Drawing.Point(8, 62);
            this.vcParametersGrid.Name = "vcParametersGrid";
            this.vcParametersGrid.Size = new System.Drawing.Size(384, 250);
            this.vcParametersGrid.TabIndex = 2;
            this.vcParametersGrid.ToolbarVisible = false;
            // 
            // vcSendButton
            // 
            this.vcSendButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vcSendButton.Location = new System.Drawing.Point(317, 318);
            this.vcSendButton.Name = "vcSendButton";
            this.vcSendButton.Size = new System.Drawing.Size(75, 23);
            this.vcSendButton.TabIndex = 3;
            this.vcSendButton.Text = "Send";
            // 
            // CommandClassForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 350);
            this.Controls.Add(this.labelCommandClass);
            this.Controls.Add(this.labelCommandName);
            this.Controls.Add(this.vcCommandClassesComboBox);
            this.Controls.Add(this.vcCommandNameComboBox);
            this.Controls.Add(this.vcParametersGrid);
            this.Controls.Add(this.vcSendButton);
            this.Name = "CommandClassForm";
            this.TabText = "Command Class";
            this.Text = "Command Class";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
