/*
 * Owns the DataTable behind a read-only, full-row grid whose AutoGenerateColumns is off. Grid
 * columns therefore come only from the table's column-added event and are matched to the data by
 * column name. Only Add actions are handled, and the cell formatting handler replaces byte array
 * values before display.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Pridevex.PCController.Controls
{
    /// <summary>
    /// The frame log: a grid bound to DataTable. The table starts without columns; each column that
    /// LogFormActions adds gets a text column in the grid, and byte arrays are shown as hex.
    /// </summary>
    public class LogViewControl : UserControl
    {
        private DataTable dataTable = new DataTable("Log");
        public DataGridView vcLogGridView;

        public LogViewControl()
        {
            InitializeComponent();
            // Subscribed in the constructor, before the grid is bound, so every column added to
            // the exposed table from then on reaches the grid.
            dataTable.Columns.CollectionChanged += DataTableColumnsCollectionChanged;
            vcLogGridView.DataSource = dataTable;
        }

        public DataTable DataTable
        {
            get { return dataTable; }
        }

        private void DataTableColumnsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Add)
            {
                DataColumn column = (DataColumn)e.Element;
                DataGridViewTextBoxColumn gridColumn = new DataGridViewTextBoxColumn();
                gridColumn.Name = column.ColumnName;
                gridColumn.HeaderText = column.ColumnName;
                gridColumn.DataPropertyName = column.ColumnName;
                gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                vcLogGridView.Columns.Add(gridColumn);
            }
        }

        private void LogGridViewCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value is byte[])
            {
                // BitConverter gives dash-separated hex pairs, so for {0x01, 0xAB} replacing the
                // dashes yields the text "01 AB".
                e.Value = BitConverter.ToString((byte[])e.Value).Replace("-", " ");
                // Setting FormattingApplied stops the grid from formatting the value again.
                e.FormattingApplied = true;
            }
        }

        private void InitializeComponent()
        {
            this.vcLogGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.vcLogGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // vcLogGridView
            // 
            this.vcLogGridView.AllowUserToAddRows = false;
            this.vcLogGridView.AllowUserToDeleteRows = false;
            this.vcLogGridView.AutoGenerateColumns = false;
            this.vcLogGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.vcLogGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vcLogGridView.Name = "vcLogGridView";
            this.vcLogGridView.ReadOnly = true;
            this.vcLogGridView.RowHeadersVisible = false;
            this.vcLogGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.vcLogGridView.TabIndex = 0;
            this.vcLogGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.LogGridViewCellFormatting);
            // 
            // LogViewControl
            // 
            this.Controls.Add(this.vcLogGridView);
            this.Name = "LogViewControl";
            this.Size = new System.Drawing.Size(500, 200);
            ((System.ComponentModel.ISupportInitialize)(this.vcLogGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
