/*
 * Lays out a dockable node view with a toolbar across the top and a splitter below it: the node
 * grid sits inside a panel on the left and a prefetched tree view is on the right. The form
 * creates controls only and subscribes to no events, so toolbar items act only once outside code
 * attaches handlers. Four separators split the toolbar into five groups.
 */
using System.Windows.Forms;
using Pridevex.Framework.UI.Controls;
using Pridevex.PCController.Controls;

namespace Pridevex.PCController.UI
{
    /// <summary>
    /// Node view: the toolbar of node operations, the node list and the node info tree of the
    /// current node. The controls are public; NodeFormActions drives them.
    /// </summary>
    public class NodeForm : Pridevex.PCController.Classes.DockableView
    {
        public ToolStrip vcToolStripMain;
        public ToolStripButton vcAddNodeToolStripButton;
        public ToolStripButton vcAddNodeNetworkWideToolStripButton;
        public ToolStripButton vcRemoveNodeToolStripButton;
        public ToolStripButton vcNodeInfoToolStripButton;
        public ToolStripButton vcRequestNodeNeighborUpdateToolStripButton;
        public ToolStripButton vcIsFailedNodeToolStripButton;
        public ToolStripButton vcRemoveFailedNodeToolStripButton;
        public ToolStripButton vcReplaceFailedNodeToolStripButton;
        public ToolStripButton vcSetOnToolStripButton;
        public ToolStripButton vcSetOffToolStripButton;
        public ToolStripButton vcSetAllOnToolStripButton;
        public ToolStripButton vcSetAllOffToolStripButton;
        /// <summary>
        /// CheckOnClick flips Checked on each click, so handlers can read this button as an on/off
        /// state.
        /// </summary>
        public ToolStripButton vcBasicToggleToolStripButton;
        /// <summary>
        /// Plain text box seeded with "300"; any reader of Text must parse it into a number.
        /// </summary>
        public ToolStripTextBox vcWakeUpIntervalToolStripTextBox;
        public ToolStripButton vcSetWakeUpIntervalToolStripButton;
        public ToolStripNumericTextBox vcNopIDToolStripNumericTextBox;
        public ToolStripButton vcNopToolStripButton;
        /// <summary>
        /// Drop-down whose two items, Set SUC and Set SIS, share one toolbar slot.
        /// </summary>
        public ToolStripDropDownButton vcSetSucSisToolStripButton;
        public ToolStripMenuItem vcSetSucToolStripMenuItem;
        public ToolStripMenuItem vcSetSisToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private SplitContainer splitContainerMain;
        public Panel vcNodesListView;
        public NodeGridViewControl nodeGridViewControl;
        public PrefetchedTreeView vcNodeInfoTreeView;
        private System.ComponentModel.IContainer components = null;

        public NodeForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The split container is added before the toolbar, so the Top-docked toolbar is laid out
        /// first and the Fill split container takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.vcToolStripMain = new System.Windows.Forms.ToolStrip();
            this.vcAddNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcAddNodeNetworkWideToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcRemoveNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.vcNodeInfoToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcRequestNodeNeighborUpdateToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcIsFailedNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcRemoveFailedNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcReplaceFailedNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.vcSetOnToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcSetOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcSetAllOnToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcSetAllOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcBasicToggleToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.vcWakeUpIntervalToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.vcSetWakeUpIntervalToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.vcNopIDToolStripNumericTextBox = new Pridevex.PCController.Controls.ToolStripNumericTextBox();
            this.vcNopToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.vcSetSucSisToolStripButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.vcSetSucToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vcSetSisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.vcNodesListView = new System.Windows.Forms.Panel();
            this.nodeGridViewControl = new Pridevex.PCController.Controls.NodeGridViewControl();
            this.vcNodeInfoTreeView = new Pridevex.Framework.UI.Controls.PrefetchedTreeView();
            this.vcToolStripMain.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.vcNodesListView.SuspendLayout();
            this.SuspendLayout();
            // 
            // vcToolStripMain
            // 
            this.vcToolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vcAddNodeToolStripButton,
            this.vcAddNodeNetworkWideToolStripButton,
            this.vcRemoveNodeToolStripButton,
            this.toolStripSeparator1,
            this.vcNodeInfoToolStripButton,
            this.vcRequestNodeNeighborUpdateToolStripButton,
            this.vcIsFailedNodeToolStripButton,
            this.vcRemoveFailedNodeToolStripButton,
            this.vcReplaceFailedNodeToolStripButton,
            this.toolStripSeparator2,
            this.vcSetOnToolStripButton,
            this.vcSetOffToolStripButton,
            this.vcSetAllOnToolStripButton,
            this.vcSetAllOffToolStripButton,
            this.vcBasicToggleToolStripButton,
            this.toolStripSeparator3,
            this.vcWakeUpIntervalToolStripTextBox,
            this.vcSetWakeUpIntervalToolStripButton,
            this.vcNopIDToolStripNumericTextBox,
            this.vcNopToolStripButton,
            this.toolStripSeparator4,
            this.vcSetSucSisToolStripButton});
            this.vcToolStripMain.Location = new System.Drawing.Point(0, 0);
            this.vcToolStripMain.Name = "vcToolStripMain";
            this.vcToolStripMain.Size = new System.Drawing.Size(600, 25);
            this.vcToolStripMain.TabIndex = 0;
            // 
            // tool strip items
            // 
            this.vcAddNodeToolStripButton.Name = "vcAddNodeToolStripButton";
            this.vcAddNodeToolStripButton.Text = "Add Node";
            this.vcAddNodeNetworkWideToolStripButton.Name = "vcAddNodeNetworkWideToolStripButton";
            this.vcAddNodeNetworkWideToolStripButton.Text = "Add Node NWI";
            this.vcRemoveNodeToolStripButton.Name = "vcRemoveNodeToolStripButton";
            this.vcRemoveNodeToolStripButton.Text = "Remove Node";
            this.vcNodeInfoToolStripButton.Name = "vcNodeInfoToolStripButton";
            this.vcNodeInfoToolStripButton.Text = "Node Info";
            this.vcRequestNodeNeighborUpdateToolStripButton.Name = "vcRequestNodeNeighborUpdateToolStripButton";
            this.vcRequestNodeNeighborUpdateToolStripButton.Text = "Neighbor Update";
            this.vcIsFailedNodeToolStripButton.Name = "vcIsFailedNodeToolStripButton";
            this.vcIsFailedNodeToolStripButton.Text = "Is Failed";
            this.vcRemoveFailedNodeToolStripButton.Name = "vcRemoveFailedNodeToolStripButton";
            this.vcRemoveFailedNodeToolStripButton.Text = "Remove Failed";
            this.vcReplaceFailedNodeToolStripButton.Name = "vcReplaceFailedNodeToolStripButton";
            this.vcReplaceFailedNodeToolStripButton.Text = "Replace Failed";
            this.vcSetOnToolStripButton.Name = "vcSetOnToolStripButton";
            this.vcSetOnToolStripButton.Text = "On";
            this.vcSetOffToolStripButton.Name = "vcSetOffToolStripButton";
            this.vcSetOffToolStripButton.Text = "Off";
            this.vcSetAllOnToolStripButton.Name = "vcSetAllOnToolStripButton";
            this.vcSetAllOnToolStripButton.Text = "All On";
            this.vcSetAllOffToolStripButton.Name = "vcSetAllOffToolStripButton";
            this.vcSetAllOffToolStripButton.Text = "All Off";
            this.vcBasicToggleToolStripButton.CheckOnClick = true;
            this.vcBasicToggleToolStripButton.Name = "vcBasicToggleToolStripButton";
            this.vcBasicToggleToolStripButton.Text = "Toggle Test";
            this.vcWakeUpIntervalToolStripTextBox.Name = "vcWakeUpIntervalToolStripTextBox";
            this.vcWakeUpIntervalToolStripTextBox.Size = new System.Drawing.Size(60, 25);
            this.vcWakeUpIntervalToolStripTextBox.Text = "300";
            this.vcWakeUpIntervalToolStripTextBox.ToolTipText = "Wake up interval, seconds";
            this.vcSetWakeUpIntervalToolStripButton.Name = "vcSetWakeUpIntervalToolStripButton";
            this.vcSetWakeUpIntervalToolStripButton.Text = "Set Wake Up";
            this.vcNopIDToolStripNumericTextBox.Name = "vcNopIDToolStripNumericTextBox";
            this.vcNopIDToolStripNumericTextBox.Size = new System.Drawing.Size(40, 25);
            this.vcNopIDToolStripNumericTextBox.ToolTipText = "Node id for NOP (empty: selected node)";
            this.vcNopToolStripButton.Name = "vcNopToolStripButton";
            this.vcNopToolStripButton.Text = "NOP";
            this.vcSetSucSisToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vcSetSucToolStripMenuItem,
            this.vcSetSisToolStripMenuItem});
            this.vcSetSucSisToolStripButton.Name = "vcSetSucSisToolStripButton";
            this.vcSetSucSisToolStripButton.Text = "Set SUC/SIS";
            this.vcSetSucToolStripMenuItem.Name = "vcSetSucToolStripMenuItem";
            this.vcSetSucToolStripMenuItem.Text = "Set SUC";
            this.vcSetSisToolStripMenuItem.Name = "vcSetSisToolStripMenuItem";
            this.vcSetSisToolStripMenuItem.Text = "Set SIS";
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 25);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Panel1.Controls.Add(this.vcNodesListView);
            this.splitContainerMain.Panel2.Controls.Add(this.vcNodeInfoTreeView);
            this.splitContainerMain.Size = new System.Drawing.Size(600, 375);
            this.splitContainerMain.SplitterDistance = 380;
            this.splitContainerMain.TabIndex = 1;
            // 
            // vcNodesListView
            // 
            this.vcNodesListView.Controls.Add(this.nodeGridViewControl);
            this.vcNodesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vcNodesListView.Name = "vcNodesListView";
            this.vcNodesListView.TabIndex = 0;
            // 
            // nodeGridViewControl
            // 
            this.nodeGridViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nodeGridViewControl.Name = "nodeGridViewControl";
            this.nodeGridViewControl.TabIndex = 0;
            // 
            // vcNodeInfoTreeView
            // 
            this.vcNodeInfoTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vcNodeInfoTreeView.Name = "vcNodeInfoTreeView";
            this.vcNodeInfoTreeView.TabIndex = 0;
            // 
            // NodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.vcToolStripMain);
            this.Name = "NodeForm";
            this.TabText = "Node";
            this.Text = "Node";
            this.vcToolStripMain.ResumeLayout(false);
            this.vcToolStripMain.PerformLayout();
            this.vcNodesListView.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
