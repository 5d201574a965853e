/*
 * Draws one grid cell. Its position comes from its column and row indexes and the canvas margins.
 * An idle cell is drawn at its normal size, while a hovered or selected cell is drawn enlarged
 * with a tooltip-like label naming its two devices. Paint records Bounds, and HitTest reads them.
 */
using System;
using System.Drawing;

namespace Pridevex.PCController.Controls.Drawing
{
    public class TopologyMapElement : TopologyMapShape
    {
        private int mColumnIndex;
        private int mRowIndex;
        /// <summary>
        /// RowIndex selects the vertical header and pixel row, ColumnIndex the horizontal header
        /// and pixel column. AddElements assigns both.
        /// </summary>
        public int RowIndex
        {
            get { return mRowIndex; }
            set { mRowIndex = value; }
        }
        public int ColumnIndex
        {
            get { return mColumnIndex; }
            set { mColumnIndex = value; }
        }
        private TopologyMapNode mVerticalNode;
        private TopologyMapNode mHorizontalNode;
        public TopologyMapNode HorizontalNode
        {
            get { return mHorizontalNode; }
            set { mHorizontalNode = value; }
        }
        public TopologyMapNode VerticalNode
        {
            get { return mVerticalNode; }
            set { mVerticalNode = value; }
        }
        private Color LINK_EXISTS_COLOR = Color.Blue;
        private Color LINK_NOT_EXISTS_COLOR = Color.Red;
        private bool mSelected = false;
        public bool Selected
        {
            get { return mSelected; }
            set { mSelected = value; }
        }

        private bool mHovered = false;
        public bool Hovered
        {
            get { return mHovered; }
            set { mHovered = value; }
        }

        /// <summary>
        /// Nothing is drawn until Site is set, because every position is measured from the canvas
        /// margins.
        /// </summary>
        public override void Paint(Graphics graphics)
        {
            if (Site != null)
            {
                if (Selected || Hovered)
                {
                    DrawSelected(graphics);
                }
                else
                {
                    // For example, column 2 with MarginLeft 45 gives X = 45 + 2 * 51 = 147.
                    Location = new Point(
                        Site.MarginLeft + (ColumnIndex * TopologyMapCanvas.ELEMENT_WIDTH),
                        Site.MarginTop + (RowIndex * TopologyMapCanvas.ELEMENT_HEIGHT));
                    Bounds = new Rectangle(
                        Location.X,
                        Location.Y,
                        TopologyMapCanvas.ELEMENT_WIDTH,
                        TopologyMapCanvas.ELEMENT_HEIGHT);

                    using (SolidBrush brush = new SolidBrush(BackColor))
                        graphics.FillRectangle(brush, Bounds);
                    graphics.DrawRectangle(DefaultPen, Bounds);
                }
            }
        }
        /// <summary>
        /// Bounds is not reassigned here, so hit-testing and the label position use the Bounds from
        /// the last normal paint of this cell.
        /// </summary>
        private void DrawSelected(Graphics graphics)
        {

            Location = new Point(
                        Site.MarginLeft + (ColumnIndex * TopologyMapCanvas.ELEMENT_WIDTH),
                        Site.MarginTop + (RowIndex * TopologyMapCanvas.ELEMENT_HEIGHT));
            // Two frames are drawn: a white one 6 px larger on each side covers neighbouring
            // cells, and the cell colour fills the one 3 px larger on each side.
            Rectangle rectangleBack = new Rectangle(
                Location.X - 3,
                Location.Y - 3,
                TopologyMapCanvas.ELEMENT_WIDTH + 6,
                TopologyMapCanvas.ELEMENT_HEIGHT + 6);
            Rectangle rectangle = new Rectangle(
                Location.X - 6,
                Location.Y - 6,
                TopologyMapCanvas.ELEMENT_WIDTH + 12,
                TopologyMapCanvas.ELEMENT_HEIGHT + 12);            
            graphics.FillRectangle(Brushes.White, rectangle);
            using (SolidBrush brush = new SolidBrush(BackColor))
                graphics.FillRectangle(brush, rectangleBack);
            graphics.DrawRectangle(DefaultPen, rectangleBack);

            if ((HorizontalNode != null) && (VerticalNode != null) && (HorizontalNode.Tag != null) && (VerticalNode.Tag != null))
            {
                // The first line names the column device and the second the row device, each as
                // its type followed by its Id padded to three digits.
                string labelString = string.Format(
                    "{0}\n{1}",
                    string.Format("{0} ({1})", HorizontalNode.Tag.Device.Type, HorizontalNode.Tag.Device.Id.ToString().PadLeft(3, '0')),
                    string.Format("{0} ({1})", VerticalNode.Tag.Device.Type, VerticalNode.Tag.Device.Id.ToString().PadLeft(3, '0')));

                SizeF labelSize = graphics.MeasureString(labelString, DefaultFont);

                // The label starts 15 px right of and below the cell's corner. It moves left or up
                // by its own size if it would pass the canvas's width or height.
                float x = Bounds.X + 15;
                float y = Bounds.Y + 15;

                if ((x + labelSize.Width) > Site.Width)
                    x -= labelSize.Width;

                if ((y + labelSize.Height) > Site.Height)
                    y -= labelSize.Height;


                
                RectangleF labelRectangle = new RectangleF(x, y, labelSize.Width, labelSize.Height);                 

                graphics.FillRectangle(SystemBrushes.Info, labelRectangle);
                graphics.DrawString(labelString, this.DefaultFont, this.DefaultPen.Brush, labelRectangle);
                graphics.DrawRectangle(this.DefaultPen, labelRectangle.X, labelRectangle.Y, labelRectangle.Width, labelRectangle.Height);
            }
        }
        /// <summary>
        /// Returns false until the cell has been painted at least once, because Bounds starts out
        /// empty.
        /// </summary>
        public bool HitTest(Point point)
        {
            return Bounds.Contains(point);
        }
    }
}
