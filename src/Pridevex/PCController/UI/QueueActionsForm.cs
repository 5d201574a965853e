/*
 * Builds a dockable "Queue Actions" view with a tree of actions and a remove button, and exposes
 * both through read-only getters. The form has no event handlers of its own, so outside code must
 * fill the tree and attach the button's Click handler. The toolbar that holds the button is
 * created with Visible false.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Pridevex.PCController.Classes;

using Pridevex.PCController.DeviceActions;
using Pridevex.PCController.Controls.DeviceActionsViewForms;
using Pridevex.PCController.UI;

namespace Pridevex.PCController.UI
{
	/// <summary>
	/// Summary description for QueueActionsForm.
	/// </summary>
	public class QueueActionsForm : Pridevex.PCController.Classes.DockableView
	{
		private System.Windows.Forms.ToolStrip toolStripMain;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
		/// <summary>
		/// Docked to fill, so it takes all of the client area that the hidden toolbar leaves free.
		/// </summary>
		private System.Windows.Forms.TreeView treeViewActions;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
       

		public QueueActionsForm()
		{ 
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// The button stays out of sight until something sets its toolbar's Visible to true.
		/// </summary>
		public System.Windows.Forms.ToolStripButton ToolStripButtonRemove
		{
			get
			{
				return toolStripButtonRemove;
			}
		}
		public System.Windows.Forms.TreeView TreeViewActions
		{
			get
			{
				return treeViewActions;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueueActionsForm));
			this.toolStripMain = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
			this.treeViewActions = new System.Windows.Forms.TreeView();
			this.toolStripMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripMain
			// 
			this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRemove});
			this.toolStripMain.Location = new System.Drawing.Point(0, 0);
			this.toolStripMain.Name = "toolStripMain";
			this.toolStripMain.Size = new System.Drawing.Size(481, 25);
			this.toolStripMain.TabIndex = 0;
			this.toolStripMain.Visible = false;
			// 
			// toolStripButtonRemove
			// 
			this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonRemove.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRemove.Image")));
			this.toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRemove.Name = "toolStripButtonRemove";
			this.toolStripButtonRemove.Size = new System.Drawing.Size(83, 22);
			this.toolStripButtonRemove.Text = "Remove Action";
			// 
			// treeViewActions
			// 
			this.treeViewActions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewActions.Location = new System.Drawing.Point(0, 25);
			this.treeViewActions.Name = "treeViewActions";
			this.treeViewActions.Size = new System.Drawing.Size(481, 280);
			this.treeViewActions.TabIndex = 1;
			// 
			// QueueActionsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(481, 305);
			this.Controls.Add(this.treeViewActions);
			this.Controls.Add(this.toolStripMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "QueueActionsForm";
			this.TabText = "Queue Actions";
			this.Text = "Queue Actions";
			this.toolStripMain.ResumeLayout(false);
			this.toolStripMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
