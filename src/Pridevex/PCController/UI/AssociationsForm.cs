/*
 * Lays out a docked view split into a read-only grid of nodes and a list box for groups. The grid
 * allows single full-row selection, and its only two columns bind to the Id and Type properties of
 * the bound items. Both controls are public so that action code can bind them.
 */
using System.Windows.Forms;

namespace Pridevex.PCController.UI
{
    /// <summary>
    /// Associations view: the nodes that support associations and the association groups of the
    /// current one. AssociationsFormActions binds both lists to the document model.
    /// </summary>
    public class AssociationsForm : Pridevex.PCController.Classes.DockableView
    {
        private SplitContainer splitContainerMain;
        public DataGridView vcAssociativeDevicesGridView;
        private DataGridViewTextBoxColumn colId;
        private DataGridViewTextBoxColumn colType;
        public ListBox vcAssociativeGroupsListBox;

        public AssociationsForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.vcAssociativeDevicesGridView = new System.Windows.Forms.DataGridView();
            this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vcAssociativeGroupsListBox = new System.Windows.Forms.ListBox();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vcAssociativeDevicesGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Panel1.Controls.Add(this.vcAssociativeDevicesGridView);
            this.splitContainerMain.Panel2.Controls.Add(this.vcAssociativeGroupsListBox);
            this.splitContainerMain.Size = new System.Drawing.Size(400, 300);
            this.splitContainerMain.SplitterDistance = 200;
            this.splitContainerMain.TabIndex = 0;
            // 
            // vcAssociativeDevicesGridView
            // 
            this.vcAssociativeDevicesGridView.AllowUserToAddRows = false;
            this.vcAssociativeDevicesGridView.AllowUserToDeleteRows = false;
            this.vcAssociativeDevicesGridView.AutoGenerateColumns = false;
            this.vcAssociativeDevicesGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.vcAssociativeDevicesGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.vcAssociativeDevicesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colId,
            this.colType});
            this.vcAssociativeDevicesGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vcAssociativeDevicesGridView.MultiSelect = false;
            this.vcAssociativeDevicesGridView.Name = "vcAssociativeDevicesGridView";
            this.vcAssociativeDevicesGridView.ReadOnly = true;
            this.vcAssociativeDevicesGridView.RowHeadersVisible = false;
            this.vcAssociativeDevicesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.vcAssociativeDevicesGridView.TabIndex = 0;
            // 
            // colId
            // 
            this.colId.DataPropertyName = "Id";
            this.colId.FillWeight = 30F;
            this.colId.HeaderText = "Id";
            this.colId.Name = "colId";
            // 
            // colType
            // 
            this.colType.DataPropertyName = "Type";
            this.colType.HeaderText = "Type";
            this.colType.Name = "colType";
            // 
            // vcAssociativeGroupsListBox
            // 
            this.vcAssociativeGroupsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vcAssociativeGroupsListBox.IntegralHeight = false;
            this.vcAssociativeGroupsListBox.Name = "vcAssociativeGroupsListBox";
            this.vcAssociativeGroupsListBox.TabIndex = 0;
            // 
            // AssociationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.splitContainerMain);
            this.Name = "AssociationsForm";
            this.TabText = "Associations";
            this.Text = "Associations";
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vcAssociativeDevicesGridView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
