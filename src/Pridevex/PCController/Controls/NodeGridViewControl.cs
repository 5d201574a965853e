using System.Drawing;
using System.Windows.Forms;

namespace Pridevex.PCController.Controls
{
    /// <summary>
    /// The node list of the node view: a full-row grid whose columns are added by
    /// NodeFormActions.OnFormLoad, and the image list shared by its bit-image columns and the node
    /// info tree (0 listening, 1 virtual, 2 device, 3 parameter, 4 value). Selecting a row replaces
    /// the selection: MainForm's home-center calls (SetDevicConfig, SetMultiSwitchReturnConfig,
    /// SetDeviceGroup, HomeCenterSet*, HomeCenterGetListeningNodeStatus) select the node's row again
    /// after moving the current position to 0 and act only when SelectedRows.Count == 1.
    /// </summary>
    public class NodeGridViewControl : UserControl
    {
        public DataGridView nodesGridView;
        public Button btndSetSUC;
        private ImageList images;
        private System.ComponentModel.IContainer components = null;

        public NodeGridViewControl()
        {
            InitializeComponent();
            foreach (Color color in new Color[] { Color.LimeGreen, Color.SteelBlue, Color.DarkOrange, Color.Gray, Color.Goldenrod })
            {
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.FillRectangle(new SolidBrush(color), 3, 3, 10, 10);
                }
                images.Images.Add(bitmap);
            }
        }

        public ImageList Images
        {
            get { return images; }
        }

        /// <summary>Marks the row of the node (column 0 holds the id) as failed.</summary>
        public void MarkFailedNode(byte nodeId)
        {
            SetRowBackColor(nodeId, Color.LightCoral);
        }

        public void UnMarkFailedNode(byte nodeId)
        {
            SetRowBackColor(nodeId, Color.Empty);
        }

        private void SetRowBackColor(byte nodeId, Color color)
        {
            foreach (DataGridViewRow row in nodesGridView.Rows)
            {
                if (object.Equals(row.Cells[0].Value, nodeId))
                {
                    row.DefaultCellStyle.BackColor = color;
                }
            }
        }

        /// <summary>
        /// Keeps the selection single when a row is selected in code (Mono's grid leaves the other
        /// rows selected, .NET's does not).
        /// </summary>
        private void NodesGridViewRowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if ((e.StateChanged & DataGridViewElementStates.Selected) != 0 && e.Row.Selected && !nodesGridView.MultiSelect)
            {
                foreach (DataGridViewRow row in nodesGridView.SelectedRows)
                {
                    if (row != e.Row)
                    {
                        row.Selected = false;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nodesGridView = new System.Windows.Forms.DataGridView();
            this.btndSetSUC = new System.Windows.Forms.Button();
            this.images = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.nodesGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // nodesGridView
            // 
            this.nodesGridView.AllowUserToAddRows = false;
            this.nodesGridView.AllowUserToDeleteRows = false;
            this.nodesGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.nodesGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nodesGridView.MultiSelect = false;
            this.nodesGridView.Name = "nodesGridView";
            this.nodesGridView.ReadOnly = true;
            this.nodesGridView.RowHeadersVisible = false;
            this.nodesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.nodesGridView.TabIndex = 0;
            this.nodesGridView.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.NodesGridViewRowStateChanged);
            // 
            // btndSetSUC
            // 
            this.btndSetSUC.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btndSetSUC.Name = "btndSetSUC";
            this.btndSetSUC.TabIndex = 1;
            this.btndSetSUC.Visible = false;
            // 
            // images
            // 
            this.images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.images.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // NodeGridViewControl
            // 
            this.Controls.Add(this.nodesGridView);
            this.Controls.Add(this.btndSetSUC);
            this.Name = "NodeGridViewControl";
            this.Size = new System.Drawing.Size(300, 250);
            ((System.ComponentModel.ISupportInitialize)(this.nodesGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
