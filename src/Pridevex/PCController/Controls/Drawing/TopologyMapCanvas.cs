/*
 * Shows a square routing grid for a collection of topology items: each item gets a row header
 * node, a column header node and one cell per row/column pair. Changes to DataSource trigger
 * LoadItems, which clears and rebuilds the nodes and cells, grows the control to fit and repaints.
 * Mouse moves and clicks mark cells as hovered or selected by hit-testing their Bounds. Painting
 * draws the border, then the headers, then the cells, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Pridevex.Framework;
using Pridevex.PCController.Models;
using System.Drawing;
namespace Pridevex.PCController.Controls.Drawing
{
    public class TopologyMapCanvas : PictureBox
    {
        public int PaddingBottom
        {
            get { return mPaddingBottom; }
            set { mPaddingBottom = value; }
        }

        public int PaddingRight
        {
            get { return mPaddingRight; }
            set { mPaddingRight = value; }
        }
        public int PaddingLeft
        {
            get { return mPaddingLeft; }
            set { mPaddingLeft = value; }
        }
        /// <summary>
        /// Only PaddingTop and PaddingLeft are read by the code shown: node painting subtracts them
        /// from MarginTop and MarginLeft to leave a gap between the headers and the grid.
        /// </summary>
        public int PaddingTop
        {
            get { return mPaddingTop; }
            set { mPaddingTop = value; }
        }
        
        /// <summary>
        /// The margins put the grid's top-left corner at (MarginLeft, MarginTop) and leave room for
        /// the header nodes. LoadItems adds the left and right margins, or the top and bottom
        /// margins, to the grid size when it grows the control.
        /// </summary>
        public int MarginTop
        {
            get { return mMarginTop; }
            set { mMarginTop = value; }
        }

        public int MarginLeft
        {
            get { return mMarginLeft; }
            set { mMarginLeft = value; }
        }

        public int MarginRight
        {
            get { return mMarginRight; }
            set { mMarginRight = value; }
        }

        public int MarginBottom
        {
            get { return mMarginBottom; }
            set { mMarginBottom = value; }
        }

        private int mMarginTop = 45;
        private int mMarginLeft = 45;
        private int mMarginRight = 45;
        private int mMarginBottom = 45;

        private int mPaddingTop = 5;
        private int mPaddingLeft = 5;
        private int mPaddingRight = 5;
        private int mPaddingBottom = 5;
        /// <summary>
        /// A cell is 51 px square and a header node is 25 px square. Node painting offsets each
        /// header by 13 px, which is (51 - 25) / 2, so each header sits centred over its column or
        /// beside its row.
        /// </summary>
        public const int NODE_HEIGHT = 25;
        public const int NODE_WIDTH = 25;
        public const int ELEMENT_HEIGHT = 51;
        public const int ELEMENT_WIDTH = 51;
        /// <summary>
        /// VerticalNodes holds the row headers and HorizontalNodes the column headers, one of each
        /// per item in data order. Element Paint and node Paint turn their indexes into pixel
        /// positions.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<TopologyMapNode> VerticalNodes
        {
            get { return mVerticalNodes; }
            set { mVerticalNodes = value; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<TopologyMapNode> HorizontalNodes
        {
            get { return mHorizontalNodes; }
            set { mHorizontalNodes = value; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<TopologyMapElement> Elements
        {
            get { return mElements; }
        }
        private List<TopologyMapNode> mVerticalNodes = new List<TopologyMapNode>();
        private List<TopologyMapNode> mHorizontalNodes = new List<TopologyMapNode>();
        private List<TopologyMapElement> mElements = new List<TopologyMapElement>();

        private TopologyMapElement mSelectedElement;

        /// <summary>
        /// Set by OnMouseClick to the cell under the cursor. A click that hits no cell clears every
        /// Selected flag but leaves this property at its previous value.
        /// </summary>
        public TopologyMapElement SelectedElement
        {
            get { return mSelectedElement; }
            set { mSelectedElement = value; }
        }

        /// <summary>
        /// The field initializer has already created mDataSource before this body runs, so the
        /// first collection can be subscribed here without a null check.
        /// </summary>
        public TopologyMapCanvas()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            mDataSource.CollectionChanged += mDataSource_CollectionChanged;
        }
        private Color mBackColor = Color.White;
        /// <summary>
        /// The colour is kept in this class's own field rather than the base control's, and
        /// OnPaintBackground reads it. Setting it does not invalidate the control.
        /// </summary>
        public override Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; }
        }
        private Pen mDefaultPen = new Pen(Color.Gray);
        public Pen DefaultPen
        {
            get { return mDefaultPen; }
            set { mDefaultPen = value; }
        }
        
        private TopologyMapItemCollection mDataSource = new TopologyMapItemCollection();
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TopologyMapItemCollection DataSource
        {
            get { return mDataSource; }
            // The handler is detached from the old collection so its changes stop rebuilding this
            // canvas. On the new one it is removed before being added, so assigning the same
            // collection twice still leaves a single subscription.
            set 
            { 
                if (mDataSource != null)
                    mDataSource.CollectionChanged -= mDataSource_CollectionChanged;
                mDataSource = value;
                if (mDataSource != null)
                {
                    mDataSource.CollectionChanged -= mDataSource_CollectionChanged;
                    mDataSource.CollectionChanged += new EventHandler<NotifyCollectionChangedEventArgs>(mDataSource_CollectionChanged);
                }
            }
        }

        /// <summary>
        /// LoadItems resizes the control and rebuilds the lists that painting reads, so a change
        /// raised on another thread is queued to the UI thread with BeginInvoke. On the UI thread
        /// it runs at once.
        /// </summary>
        void mDataSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new LoadItemsDelegate(LoadItems));
            }
            else
            {
                LoadItems();
            }
        }

        private delegate void LoadItemsDelegate();

        /// <summary>
        /// The lists are cleared first, so an empty DataSource leaves a blank grid and only the
        /// border is repainted.
        /// </summary>
        private void LoadItems()
        {
            HorizontalNodes.Clear();
            VerticalNodes.Clear();
            Elements.Clear();

            if (DataSource.Count > 0)
            {
                // The control only grows, never shrinks. With 4 items and the default 45 px
                // margins the minimum is 4 * 51 + 45 + 45 = 294 px in each direction.
                if (Width < (DataSource.Count * ELEMENT_WIDTH) + MarginLeft + MarginRight)
                {
                    Width = (DataSource.Count * ELEMENT_WIDTH) + MarginLeft + MarginRight;
                }
                if (Height < (DataSource.Count * ELEMENT_HEIGHT) + MarginTop + MarginBottom)
                {
                    Height = (DataSource.Count * ELEMENT_HEIGHT) + MarginTop + MarginBottom;
                }
                // AddNode must run for every item before AddElements, because the cells are built
                // from the finished header lists.
                foreach (TopologyMapItem item in DataSource)
                {
                    AddNode(item);
                }
                AddElements();
            }
            
            Invalidate(true);
        }
        /// <summary>
        /// Index is the list count before the add, so headers are numbered 0, 1, 2 in data order.
        /// Both headers share the item as Tag, and the label is the device Id padded to three
        /// digits, so Id 7 becomes "007".
        /// </summary>
        public void AddNode(TopologyMapItem item)
        {
            TopologyMapNode verticalTopologyMapNode = new TopologyMapNode();
            TopologyMapNode horizontalTopologyMapNode = new TopologyMapNode();

            verticalTopologyMapNode.Index = VerticalNodes.Count;
            verticalTopologyMapNode.Type = TopologyMapNode.NodeTypes.Vertical;
            verticalTopologyMapNode.Site = this;
            verticalTopologyMapNode.BackColor = item.GetColorByDeviceType();
            verticalTopologyMapNode.Label = item.Device.Id.ToString().PadLeft(3, '0');
            verticalTopologyMapNode.Tag = item;

            horizontalTopologyMapNode.Index = HorizontalNodes.Count;
            horizontalTopologyMapNode.Type = TopologyMapNode.NodeTypes.Horizontal;
            horizontalTopologyMapNode.Site = this;
            horizontalTopologyMapNode.BackColor = item.GetColorByDeviceType();
            horizontalTopologyMapNode.Label = item.Device.Id.ToString().PadLeft(3, '0');
            horizontalTopologyMapNode.Tag = item;

            HorizontalNodes.Add(horizontalTopologyMapNode);
            VerticalNodes.Add(verticalTopologyMapNode);
        }
        /// <summary>
        /// Builds one cell per column and row pair, N * N cells for N items, added column by
        /// column. Each cell keeps both of its headers so the hover label can name the two devices.
        /// </summary>
        public void AddElements()
        {
            //add all rows and columns
            for (int colIndex = 0; colIndex < HorizontalNodes.Count; colIndex++)
            {
                for (int rowIndex = 0; rowIndex < VerticalNodes.Count; rowIndex++)
                {
                    TopologyMapElement topologyMapElement = new TopologyMapElement();
                    topologyMapElement.BackColor = GetRoutingInfoColor(HorizontalNodes[colIndex], VerticalNodes[rowIndex]);
                    topologyMapElement.Site = this;
                    topologyMapElement.ColumnIndex = colIndex;
                    topologyMapElement.RowIndex = rowIndex;
                    topologyMapElement.HorizontalNode = HorizontalNodes[colIndex];
                    topologyMapElement.VerticalNode = VerticalNodes[rowIndex];
                    Elements.Add(topologyMapElement);
                }
            }
        }
        /// <summary>
        /// White marks a cell whose two headers have the same device Id, or whose row device has no
        /// routing info. Otherwise the cell is red, and it turns blue when some set bit in the row
        /// device's routing bytes matches the column device's Id.
        /// </summary>
        private Color GetRoutingInfoColor(TopologyMapNode hTopologyMapNode, TopologyMapNode vTopologyMapNode)
        {
            Color resultColor = Color.Red;
            if (hTopologyMapNode.Tag.Device.Id != vTopologyMapNode.Tag.Device.Id && vTopologyMapNode.Tag.DeviceRoutingInfo != null)
            {
                int count = 0;
                foreach (byte routeEntry in vTopologyMapNode.Tag.DeviceRoutingInfo)
                {
                    count++;
                    for (byte bitIndex = 0; bitIndex < 8; bitIndex++)
                    {
                        int val = (((routeEntry >> bitIndex) & 0x01));
                        if (val == 1)
                        {
                            // count is 1-based, so this equals (count - 1) * 8 + bitIndex + 1. Bit
                            // 0 of the first byte stands for Id 1, bit 7 of the first byte for Id
                            // 8, and bit 0 of the second byte for Id 9.
                            if (hTopologyMapNode.Tag.Device.Id == (((count * 8) - (8 - (bitIndex + 1)))))
                            {
                                resultColor = Color.Blue;
                            }
                        }
                    }
                }
            }
            else
            {
                resultColor = Color.White;
            }

            return resultColor;
        }
        /// <summary>
        /// Each cell's Hovered flag is recomputed on every move, so at most the cells whose Bounds
        /// contain the cursor stay highlighted. Bounds are set only when a cell is painted, so a
        /// cell that has never been painted has empty Bounds and never matches.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            foreach (TopologyMapElement item in Elements)
            {
                if (item.HitTest(e.Location))
                {
                    item.Hovered = true;
                }
                else
                {
                    item.Hovered = false;
                }
            }
            // The list is resorted with TopologyMapElementComparer before the repaint.
            // DrawElements paints in list order, and a later cell overlaps an earlier one, which
            // matters because highlighted cells draw beyond their own Bounds.
            Elements.Sort(new TopologyMapElementComparer());
            Invalidate(true);
        }

        /// <summary>
        /// Works like OnMouseMove, but sets Selected instead of Hovered and records the hit cell in
        /// SelectedElement.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (TopologyMapElement item in Elements)
            {
                if (item.HitTest(e.Location))
                {
                    item.Selected = true;
                    SelectedElement = item;
                }
                else
                {
                    item.Selected = false;
                }
            }
            Elements.Sort(new TopologyMapElementComparer());
            Invalidate(true);
        }
        /// <summary>
        /// Fills only the clip rectangle with the canvas's own BackColor, not the base control's.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
        }
        /// <summary>
        /// The order sets the layering: border first, then headers, then cells, so a highlighted
        /// cell's enlarged frame and label draw over the headers.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawCanvas(e.Graphics);
            DrawNodes(e.Graphics);
            DrawElements(e.Graphics);
        }
        /// <summary>
        /// After LoadItems has grown the control to its minimum, the border matches the grid
        /// exactly. For example, a width of 294 minus the 90 px of margins leaves 204 = 4 * 51.
        /// </summary>
        private void DrawCanvas(Graphics graphics)
        {
            Rectangle border = new Rectangle(
                MarginLeft,
                MarginTop,
                Width - (MarginLeft + MarginRight),
                Height - (MarginTop + MarginBottom));
            graphics.DrawRectangle(DefaultPen, border);
        }
        private void DrawElements(Graphics graphics)
        {
            foreach (TopologyMapElement item in Elements)
            {
                item.Paint(graphics);
            }
        }
        /// <summary>
        /// Nodes compute their own positions from Site, Type and Index during Paint, so no layout
        /// step is needed before this.
        /// </summary>
        private void DrawNodes(Graphics graphics)
        {
            foreach (TopologyMapNode node in VerticalNodes)
            {
                node.Paint(graphics);
            }
            foreach (TopologyMapNode node in HorizontalNodes)
            {
                node.Paint(graphics);
            }
        }
    }
}
