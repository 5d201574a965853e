/*
 * Wraps one canvas in an auto-scrolling user control and passes DataSource and SelectedElement
 * straight through to it, so the canvas alone holds the items and the selection.
 */
using System.Windows.Forms;
using Pridevex.PCController.Models;

namespace Pridevex.PCController.Controls.Drawing
{
    /// <summary>
    /// Scrollable host of a TopologyMapCanvas. The canvas grows with its items and scrolls here;
    /// it is kept at least as large as the visible area.
    /// </summary>
    public class TopologyMapControl : UserControl
    {
        private TopologyMapCanvas topologyMapCanvas;

        public TopologyMapControl()
        {
            InitializeComponent();
        }

        public TopologyMapItemCollection DataSource
        {
            get { return topologyMapCanvas.DataSource; }
            set { topologyMapCanvas.DataSource = value; }
        }

        public TopologyMapElement SelectedElement
        {
            get { return topologyMapCanvas.SelectedElement; }
        }

        /// <summary>
        /// Only enlarges: a canvas already wider or taller than the client keeps that size, and
        /// AutoScroll then supplies the scroll range. For example, a 400x100 canvas in a 300x200
        /// client becomes 400x200.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (topologyMapCanvas.Width < ClientSize.Width)
                topologyMapCanvas.Width = ClientSize.Width;
            if (topologyMapCanvas.Height < ClientSize.Height)
                topologyMapCanvas.Height = ClientSize.Height;
        }

        private void InitializeComponent()
        {
            this.topologyMapCanvas = new Pridevex.PCController.Controls.Drawing.TopologyMapCanvas();
            ((System.ComponentModel.ISupportInitialize)(this.topologyMapCanvas)).BeginInit();
            this.SuspendLayout();
            // 
            // topologyMapCanvas
            // 
            this.topologyMapCanvas.Location = new System.Drawing.Point(0, 0);
            this.topologyMapCanvas.Name = "topologyMapCanvas";
            this.topologyMapCanvas.Size = new System.Drawing.Size(150, 150);
            this.topologyMapCanvas.TabIndex = 0;
            this.topologyMapCanvas.TabStop = false;
            // 
            // TopologyMapControl
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.topologyMapCanvas);
            this.Name = "TopologyMapControl";
            this.Size = new System.Drawing.Size(150, 150);
            ((System.ComponentModel.ISupportInitialize)(this.topologyMapCanvas)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
