/*
 * Builds a dockable polling view: a top-docked panel holds Start and Stop above a grid that fills
 * the rest. The grid has no columns or row headers here, and users cannot add or delete rows.
 */
using System;
using System.Windows.Forms;

using Pridevex.PCController.Classes;

namespace Pridevex.PCController.UI
{
	/// <summary>
	/// Polling view: the grid of poll devices (its columns are added on load) and Start/Stop.
	/// </summary>
	public class PollForm : Pridevex.PCController.Classes.DockableView
	{
		private System.Windows.Forms.Panel panelButtons;
		public System.Windows.Forms.Button StartButton;
		public System.Windows.Forms.Button StopButton;
		public System.Windows.Forms.DataGridView PollDataGridView;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PollForm()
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
		/// The grid is added before the panel, so the top panel is docked first and the grid fills
		/// what remains.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelButtons = new System.Windows.Forms.Panel();
			this.StartButton = new System.Windows.Forms.Button();
			this.StopButton = new System.Windows.Forms.Button();
			this.PollDataGridView = new System.Windows.Forms.DataGridView();
			this.panelButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PollDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.StartButton);
			this.panelButtons.Controls.Add(this.StopButton);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelButtons.Location = new System.Drawing.Point(0, 0);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(584, 35);
			this.panelButtons.TabIndex = 0;
			// 
			// StartButton
			// 
			this.StartButton.Location = new System.Drawing.Point(6, 6);
			this.StartButton.Name = "StartButton";
			this.StartButton.Size = new System.Drawing.Size(75, 23);
			this.StartButton.TabIndex = 0;
			this.StartButton.Text = "Start";
			this.StartButton.UseVisualStyleBackColor = true;
			// 
			// StopButton
			// 
			this.StopButton.Location = new System.Drawing.Point(87, 6);
			this.StopButton.Name = "StopButton";
			this.StopButton.Size = new System.Drawing.Size(75, 23);
			this.StopButton.TabIndex = 1;
			this.StopButton.Text = "Stop";
			this.StopButton.UseVisualStyleBackColor = true;
			// 
			// PollDataGridView
			// 
			this.PollDataGridView.AllowUserToAddRows = false;
			this.PollDataGridView.AllowUserToDeleteRows = false;
			this.PollDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.PollDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PollDataGridView.Location = new System.Drawing.Point(0, 35);
			this.PollDataGridView.Name = "PollDataGridView";
			this.PollDataGridView.RowHeadersVisible = false;
			this.PollDataGridView.Size = new System.Drawing.Size(584, 270);
			this.PollDataGridView.TabIndex = 1;
			// 
			// PollForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 305);
			this.Controls.Add(this.PollDataGridView);
			this.Controls.Add(this.panelButtons);
			this.Name = "PollForm";
			this.TabText = "Poll";
			this.Text = "Poll";
			this.panelButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PollDataGridView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
