/*
 * A view built only in the designer: it wires no event handlers. Both buttons and both lists start
 * disabled, and they are public so code that owns the view can enable them and handle their
 * clicks. The two RoutesListViews differ only in their Mode, Source or Destination.
 */
using System;
using System.Windows.Forms;

using Pridevex.PCController.Classes;
using Pridevex.PCController.Controls;

namespace Pridevex.PCController.UI
{
	/// <summary>
	/// Return-route view: a source node and a destination node are picked from the two lists and
	/// the route is assigned or deleted from the tool strip.
	/// </summary>
	public class SetupRouteForm : Pridevex.PCController.Classes.DockableView
	{
		private System.Windows.Forms.ToolStrip toolStripMain;
		public System.Windows.Forms.ToolStripButton vcAssignToolStripButton;
		public System.Windows.Forms.ToolStripButton vcDeleteToolStripButton;
		private System.Windows.Forms.SplitContainer splitContainerMain;
		private System.Windows.Forms.GroupBox groupBoxSource;
		private System.Windows.Forms.GroupBox groupBoxDestination;
		public Pridevex.PCController.Controls.RoutesListView vcSourceListView;
		public Pridevex.PCController.Controls.RoutesListView vcDestinationListView;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SetupRouteForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// The tool strip is added after the split container, so it is laid out first and takes the
		/// top edge. The Fill-docked split container then gets the area below it.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStripMain = new System.Windows.Forms.ToolStrip();
			this.vcAssignToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.vcDeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.splitContainerMain = new System.Windows.Forms.SplitContainer();
			this.groupBoxSource = new System.Windows.Forms.GroupBox();
			this.vcSourceListView = new Pridevex.PCController.Controls.RoutesListView();
			this.groupBoxDestination = new System.Windows.Forms.GroupBox();
			this.vcDestinationListView = new Pridevex.PCController.Controls.RoutesListView();
			this.toolStripMain.SuspendLayout();
			this.splitContainerMain.Panel1.SuspendLayout();
			this.splitContainerMain.Panel2.SuspendLayout();
			this.splitContainerMain.SuspendLayout();
			this.groupBoxSource.SuspendLayout();
			this.groupBoxDestination.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripMain
			// 
			this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vcAssignToolStripButton,
            this.vcDeleteToolStripButton});
			this.toolStripMain.Location = new System.Drawing.Point(0, 0);
			this.toolStripMain.Name = "toolStripMain";
			this.toolStripMain.Size = new System.Drawing.Size(434, 25);
			this.toolStripMain.TabIndex = 0;
			// 
			// vcAssignToolStripButton
			// 
			this.vcAssignToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.vcAssignToolStripButton.Enabled = false;
			this.vcAssignToolStripButton.Name = "vcAssignToolStripButton";
			this.vcAssignToolStripButton.Size = new System.Drawing.Size(117, 22);
			this.vcAssignToolStripButton.Text = "Assign Return Route";
			// 
			// vcDeleteToolStripButton
			// 
			this.vcDeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.vcDeleteToolStripButton.Enabled = false;
			this.vcDeleteToolStripButton.Name = "vcDeleteToolStripButton";
			this.vcDeleteToolStripButton.Size = new System.Drawing.Size(117, 22);
			this.vcDeleteToolStripButton.Text = "Delete Return Route";
			// 
			// splitContainerMain
			// 
			this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerMain.Location = new System.Drawing.Point(0, 25);
			this.splitContainerMain.Name = "splitContainerMain";
			// 
			// splitContainerMain.Panel1
			// 
			this.splitContainerMain.Panel1.Controls.Add(this.groupBoxSource);
			// 
			// splitContainerMain.Panel2
			// 
			this.splitContainerMain.Panel2.Controls.Add(this.groupBoxDestination);
			this.splitContainerMain.Size = new System.Drawing.Size(434, 280);
			this.splitContainerMain.SplitterDistance = 215;
			this.splitContainerMain.TabIndex = 1;
			// 
			// groupBoxSource
			// 
			this.groupBoxSource.Controls.Add(this.vcSourceListView);
			this.groupBoxSource.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxSource.Location = new System.Drawing.Point(0, 0);
			this.groupBoxSource.Name = "groupBoxSource";
			this.groupBoxSource.Size = new System.Drawing.Size(215, 280);
			this.groupBoxSource.TabIndex = 0;
			this.groupBoxSource.TabStop = false;
			this.groupBoxSource.Text = "Source";
			// 
			// vcSourceListView
			// 
			this.vcSourceListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vcSourceListView.Enabled = false;
			this.vcSourceListView.Location = new System.Drawing.Point(3, 16);
			this.vcSourceListView.Mode = Pridevex.PCController.Controls.RoutesListView.RoutesListViewModes.Source;
			this.vcSourceListView.Name = "vcSourceListView";
			this.vcSourceListView.Size = new System.Drawing.Size(209, 261);
			this.vcSourceListView.TabIndex = 0;
			// 
			// groupBoxDestination
			// 
			this.groupBoxDestination.Controls.Add(this.vcDestinationListView);
			this.groupBoxDestination.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxDestination.Location = new System.Drawing.Point(0, 0);
			this.groupBoxDestination.Name = "groupBoxDestination";
			this.groupBoxDestination.Size = new System.Drawing.Size(215, 280);
			this.groupBoxDestination.TabIndex = 0;
			this.groupBoxDestination.TabStop = false;
			this.groupBoxDestination.Text = "Destination";
			// 
			// vcDestinationListView
			// 
			this.vcDestinationListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vcDestinationListView.Enabled = false;
			this.vcDestinationListView.Location = new System.Drawing.Point(3, 16);
			this.vcDestinationListView.Mode = Pridevex.PCController.Controls.RoutesListView.RoutesListViewModes.Destination;
			this.vcDestinationListView.Name = "vcDestinationListView";
			this.vcDestinationListView.Size = new System.Drawing.Size(209, 261);
			this.vcDestinationListView.TabIndex = 0;
			// 
			// SetupRouteForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(434, 305);
			this.Controls.Add(this.splitContainerMain);
			this.Controls.Add(this.toolStripMain);
			this.Name = "SetupRouteForm";
			this.TabText = "Setup Route";
			this.Text = "Setup Route";
			this.toolStripMain.ResumeLayout(false);
			this.toolStripMain.PerformLayout();
			this.splitContainerMain.Panel1.ResumeLayout(false);
			this.splitContainerMain.Panel2.ResumeLayout(false);
			this.splitContainerMain.ResumeLayout(false);
			this.groupBoxSource.ResumeLayout(false);
			this.groupBoxDestination.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
