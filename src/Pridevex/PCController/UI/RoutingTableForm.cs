/*
 * Builds a dockable "Topology Map" view: a menu with reload and rediscovery items, a split
 * container with the topology map above and a node-type colour property grid below, and a hidden
 * link-quality group. Like the queue form, it only creates controls and hands them out through
 * getters. Outside code does the loading and attaches the click handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Pridevex.PCController.Controls.Drawing;
using Pridevex.PCController.Classes;

namespace Pridevex.PCController.UI
{
	/// <summary>
	/// Summary description for RoutingTableForm.
	/// </summary>
	public class RoutingTableForm : Pridevex.PCController.Classes.DockableView
	{
		private System.Windows.Forms.SplitContainer splitContainerMain;
		/// <summary>
		/// Sits in Panel1; since Panel2 is fixed and the splitter cannot move, the map panel takes
		/// all resizing of the form.
		/// </summary>
		private TopologyMapControl topologyMap;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem reloadTopologyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem doRediscoveryToolStripMenuItem;
        private GroupBox groupBoxNodeTypeColors;
        /// <summary>
        /// Created with its toolbar and help pane hidden, so it shows only the property rows of
        /// whatever object is assigned to it.
        /// </summary>
        private PropertyGrid propertyGridNodeTypeColors;
        private GroupBox groupBoxCheckLinkQuality;
        private Button buttonCheckLinkQuality;
        private Label labelLastResult;
        private NumericUpDown numericUpDownNumberOfFrames;
        private NumericUpDown numericUpDownTxLevel;
        private Label labelNumberOfFrames;
        private Label labelSetTxLevel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	  
	
		public RoutingTableForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public TopologyMapControl TopologyMap
		{
			get
			{
				return topologyMap;
			}
		}
		public System.Windows.Forms.ToolStripMenuItem ReloadTopologyToolStripMenuItem
		{
			get
			{
				return reloadTopologyToolStripMenuItem;
			}
		}
		/// <summary>
		/// Created with Visible false, so outside code must show it before users can pick it.
		/// </summary>
		public System.Windows.Forms.ToolStripMenuItem DoRediscoveryToolStripMenuItem
		{
			get
			{
				return doRediscoveryToolStripMenuItem;
			}
		}
        public System.Windows.Forms.PropertyGrid PropertyGridNodeTypeColors
        {
            get
            {
                return propertyGridNodeTypeColors;
            }
        }
        /// <summary>
        /// Lives inside groupBoxCheckLinkQuality, which starts hidden, so this button and the two
        /// inputs are usable only after that group is made visible.
        /// </summary>
        public System.Windows.Forms.Button CheckLinkQualityButton
        {
            get
            {
                return buttonCheckLinkQuality;
            }
        }
        /// <summary>
        /// Keeps the NumericUpDown default range of 0 to 100, and Value is a decimal, so callers
        /// must convert it.
        /// </summary>
        public System.Windows.Forms.NumericUpDown NumberOfFramesNumericUpDown
        {
            get
            {
                return numericUpDownNumberOfFrames;
            }
        }
        /// <summary>
        /// Ranges from the default minimum of 0 to a maximum of 9 set in InitializeComponent; for
        /// example, typing 12 is clamped to 9.
        /// </summary>
        public System.Windows.Forms.NumericUpDown TxLevelNumericUpDown
        {
            get
            {
                return numericUpDownTxLevel;
            }
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingTableForm));
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.topologyMap = new Pridevex.PCController.Controls.Drawing.TopologyMapControl();
            this.groupBoxNodeTypeColors = new System.Windows.Forms.GroupBox();
            this.propertyGridNodeTypeColors = new System.Windows.Forms.PropertyGrid();
            this.groupBoxCheckLinkQuality = new System.Windows.Forms.GroupBox();
            this.buttonCheckLinkQuality = new System.Windows.Forms.Button();
            this.labelLastResult = new System.Windows.Forms.Label();
            this.numericUpDownNumberOfFrames = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTxLevel = new System.Windows.Forms.NumericUpDown();
            this.labelNumberOfFrames = new System.Windows.Forms.Label();
            this.labelSetTxLevel = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.reloadTopologyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doRediscoveryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.groupBoxNodeTypeColors.SuspendLayout();
            this.groupBoxCheckLinkQuality.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfFrames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTxLevel)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerMain.IsSplitterFixed = true;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 24);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.topologyMap);
            this.splitContainerMain.Panel1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.groupBoxNodeTypeColors);
            this.splitContainerMain.Panel2.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.splitContainerMain.Size = new System.Drawing.Size(405, 310);
            this.splitContainerMain.SplitterDistance = 152;
            this.splitContainerMain.TabIndex = 2;
            // 
            // topologyMap
            // 
            this.topologyMap.AutoScroll = true;
            this.topologyMap.BackColor = System.Drawing.Color.White;
            this.topologyMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topologyMap.Location = new System.Drawing.Point(3, 3);
            this.topologyMap.Margin = new System.Windows.Forms.Padding(4);
            this.topologyMap.Name = "topologyMap";
            this.topologyMap.Size = new System.Drawing.Size(399, 146);
            this.topologyMap.TabIndex = 2;
            // 
            // groupBoxNodeTypeColors
            // 
            this.groupBoxNodeTypeColors.Controls.Add(this.propertyGridNodeTypeColors);
            this.groupBoxNodeTypeColors.Controls.Add(this.groupBoxCheckLinkQuality);
            this.groupBoxNodeTypeColors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxNodeTypeColors.Location = new System.Drawing.Point(3, 3);
            this.groupBoxNodeTypeColors.Name = "groupBoxNodeTypeColors";
            this.groupBoxNodeTypeColors.Size = new System.Drawing.Size(399, 148);
            this.groupBoxNodeTypeColors.TabIndex = 7;
            this.groupBoxNodeTypeColors.TabStop = false;
            this.groupBoxNodeTypeColors.Text = "Node Type Colors";
            // 
            // propertyGridNodeTypeColors
            // 
            this.propertyGridNodeTypeColors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridNodeTypeColors.HelpVisible = false;
            this.propertyGridNodeTypeColors.Location = new System.Drawing.Point(3, 16);
            this.propertyGridNodeTypeColors.Name = "propertyGridNodeTypeColors";
            this.propertyGridNodeTypeColors.Size = new System.Drawing.Size(393, 129);
            this.propertyGridNodeTypeColors.TabIndex = 0;
            this.propertyGridNodeTypeColors.ToolbarVisible = false;
            // 
            // groupBoxCheckLinkQuality
            // 
            this.groupBoxCheckLinkQuality.Controls.Add(this.buttonCheckLinkQuality);
            this.groupBoxCheckLinkQuality.Controls.Add(this.labelLastResult);
            this.groupBoxCheckLinkQuality.Controls.Add(this.numericUpDownNumberOfFrames);
            this.groupBoxCheckLinkQuality.Controls.Add(this.numericUpDownTxLevel);
            this.groupBoxCheckLinkQuality.Controls.Add(this.labelNumberOfFrames);
            this.groupBoxCheckLinkQuality.Controls.Add(this.labelSetTxLevel);
            this.groupBoxCheckLinkQuality.Location = new System.Drawing.Point(81, 14);
            this.groupBoxCheckLinkQuality.Name = "groupBoxCheckLinkQuality";
            this.groupBoxCheckLinkQuality.Size = new System.Drawing.Size(315, 102);
            this.groupBoxCheckLinkQuality.TabIndex = 6;
            this.groupBoxCheckLinkQuality.TabStop = false;
            this.groupBoxCheckLinkQuality.Text = "Check Link Quality";
            this.groupBoxCheckLinkQuality.Visible = false;
            // 
            // buttonCheckLinkQuality
            // 
            this.buttonCheckLinkQuality.Location = new System.Drawing.Point(236, 30);
            this.buttonCheckLinkQuality.Name = "buttonCheckLinkQuality";
            this.buttonCheckLinkQuality.Size = new System.Drawing.Size(75, 23);
            this.buttonCheckLinkQuality.TabIndex = 3;
            this.buttonCheckLinkQuality.Text = "Check";
            this.buttonCheckLinkQuality.UseVisualStyleBackColor = true;
            // 
            // labelLastResult
            // 
            this.labelLastResult.AutoSize = true;
            this.labelLastResult.Location = new System.Drawing.Point(33, 105);
            this.labelLastResult.Name = "labelLastResult";
            this.labelLastResult.Size = new System.Drawing.Size(0, 13);
            this.labelLastResult.TabIndex = 2;
            // 
            // numericUpDownNumberOfFrames
            // 
            this.numericUpDownNumberOfFrames.Location = new System.Drawing.Point(158, 59);
            this.numericUpDownNumberOfFrames.Name = "numericUpDownNumberOfFrames";
            this.numericUpDownNumberOfFrames.Size = new System.Drawing.Size(55, 20);
            this.numericUpDownNumberOfFrames.TabIndex = 1;
            // 
            // numericUpDownTxLevel
            // 
            this.numericUpDownTxLevel.Location = new System.Drawing.Point(158, 33);
            this.numericUpDownTxLevel.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericUpDownTxLevel.Name = "numericUpDownTxLevel";
            this.numericUpDownTxLevel.Size = new System.Drawing.Size(55, 20);
            this.numericUpDownTxLevel.TabIndex = 1;
            // 
            // labelNumberOfFrames
            // 
            this.labelNumberOfFrames.AutoSize = true;
            this.labelNumberOfFrames.Location = new System.Drawing.Point(16, 61);
            this.labelNumberOfFrames.Name = "labelNumberOfFrames";
            this.labelNumberOfFrames.Size = new System.Drawing.Size(125, 13);
            this.labelNumberOfFrames.TabIndex = 0;
            this.labelNumberOfFrames.Text = "Number of frames to use:";
            // 
            // labelSetTxLevel
            // 
            this.labelSetTxLevel.AutoSize = true;
            this.labelSetTxLevel.Location = new System.Drawing.Point(16, 35);
            this.labelSetTxLevel.Name = "labelSetTxLevel";
            this.labelSetTxLevel.Size = new System.Drawing.Size(72, 13);
            this.labelSetTxLevel.TabIndex = 0;
            this.labelSetTxLevel.Text = "Set TX Level:";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reloadTopologyToolStripMenuItem,
            this.doRediscoveryToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(405, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // reloadTopologyToolStripMenuItem
            // 
            this.reloadTopologyToolStripMenuItem.Name = "reloadTopologyToolStripMenuItem";
            this.reloadTopologyToolStripMenuItem.Size = new System.Drawing.Size(109, 20);
            this.reloadTopologyToolStripMenuItem.Text = "Reload Topology";
            // 
            // doRediscoveryToolStripMenuItem
            // 
            this.doRediscoveryToolStripMenuItem.Name = "doRediscoveryToolStripMenuItem";
            this.doRediscoveryToolStripMenuItem.Size = new System.Drawing.Size(100, 20);
            this.doRediscoveryToolStripMenuItem.Text = "Do Rediscovery";
            this.doRediscoveryToolStripMenuItem.Visible = false;
            // 
            // RoutingTableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 334);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "RoutingTableForm";
            this.TabText = "Topology Map";
            this.Text = "Topology Map";
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.groupBoxNodeTypeColors.ResumeLayout(false);
            this.groupBoxCheckLinkQuality.ResumeLayout(false);
            this.groupBoxCheckLinkQuality.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfFrames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTxLevel)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
    }
}
