/*
 * Draws a row or column header as a rounded square with a drop shadow, a gradient fill and a
 * centred label. Paint places the node from its Type and Index relative to the canvas margins and
 * stores the result in Bounds. GetPath then builds the outline from those Bounds. A node whose
 * Type is None keeps its previous Location.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Pridevex.PCController.Models;

namespace Pridevex.PCController.Controls.Drawing
{
    public class TopologyMapNode : TopologyMapShape
    {
        public enum NodeTypes
        {
            None,
            Horizontal,
            Vertical
        }
        public NodeTypes Type
        {
            get { return mType; }
            set { mType = value; }
        }

        private int mIndex = 0;
        public int Index
        {
            get { return mIndex; }
            set { mIndex = value; }
        }
        private TopologyMapItem mTag;
        public TopologyMapItem Tag
        {
            get { return mTag; }
            set { mTag = value; }
        }
        /// <summary>
        /// A node left at None is never repositioned in Paint, so it is drawn wherever Location
        /// last pointed.
        /// </summary>
        NodeTypes mType = NodeTypes.None;

        public override void Paint(Graphics graphics)
        {
            if (Site != null)
            {
                 // This changes the canvas's shared Graphics object, so the cells painted after
                 // the nodes are also drawn antialiased.
                 graphics.SmoothingMode = SmoothingMode.AntiAlias;
                if (Type == NodeTypes.Horizontal)
                {
                    // With the default 45 px margins and 5 px padding, column headers sit at Y =
                    // 45 - (25 + 5) = 15, and header 1 sits at X = 45 + 13 + 51 = 109.
                    Location = new Point(Site.MarginLeft + 13 + (Index * TopologyMapCanvas.ELEMENT_WIDTH), 
                        (Site.MarginTop - (TopologyMapCanvas.NODE_HEIGHT + Site.PaddingTop)));                    
                }
                else if (Type == NodeTypes.Vertical)
                {
                    Location = new Point(
                        (Site.MarginLeft - (TopologyMapCanvas.NODE_WIDTH + Site.PaddingLeft)),
                        Site.MarginTop + 13 + (Index * TopologyMapCanvas.ELEMENT_HEIGHT));
                }
                Bounds = new Rectangle(
                    Location.X,
                    Location.Y,
                    TopologyMapCanvas.NODE_WIDTH,
                    TopologyMapCanvas.NODE_HEIGHT);

                // The shadow is the same outline shifted 4 px right and down and filled first, so
                // the node body covers all of it except the lower and right edges.
                GraphicsPath path = GetPath(0);
                GraphicsPath shadowPath = GetPath(4);
                graphics.FillPath(Brushes.LightGray, shadowPath);
                // An angle of 90 runs the gradient from white at the top of Bounds to the node's
                // BackColor at the bottom.
                LinearGradientBrush lgb = new LinearGradientBrush(Bounds, Color.White, BackColor, 90);
                graphics.FillPath(lgb, path);
                graphics.DrawPath(this.DefaultPen, path);
                lgb.Dispose();
                shadowPath.Dispose();
                path.Dispose();
                if (!string.IsNullOrEmpty(Label))
                {
                    DrawLabel(graphics);
                }
            }
        }
        private int radius = 8;
        /// <summary>
        /// Centres the text horizontally within Bounds. No line alignment is set, so the text
        /// starts at the top of the node.
        /// </summary>
        private void DrawLabel(Graphics graphics)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            graphics.DrawString(Label, DefaultFont, DefaultPen.Brush, Bounds, format);
            format.Dispose();
        }
        /// <summary>
        /// Builds a rounded rectangle from four corner arcs 8 px wide, joined by straight edges,
        /// then moves the whole path by shift in both X and Y. A shift of 0 leaves it in place.
        /// </summary>
        private GraphicsPath GetPath(int shift)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(Bounds.X, Bounds.Y, radius, radius, 180, 90);
            path.AddLine(Bounds.X + (radius / 2), Bounds.Y, Bounds.Right - radius, Bounds.Y);
            path.AddArc(Bounds.Right - radius, Bounds.Y, radius, radius, 270, 90);
            path.AddLine(Bounds.Right, Bounds.Y + (radius / 2), Bounds.Right, Bounds.Bottom - radius);
            path.AddArc(Bounds.Right - radius, Bounds.Bottom - radius, radius, radius, 0, 90);
            path.AddLine(Bounds.Right - radius, Bounds.Bottom, Bounds.Left + radius, Bounds.Bottom);
            path.AddArc(Bounds.Left, Bounds.Bottom - radius, radius, radius, 90, 90);
            path.CloseFigure();

            if (shift != 0)
            {
                Matrix m = new Matrix();
                m.Translate(shift, shift);
                path.Transform(m);
                m.Dispose();
            }
            return path;
        }
    }
}
