/*
 * Holds the shared state of the cells and nodes: colour, position, bounds, owning canvas, pen,
 * font and label. Its Paint draws nothing. Subclasses override Paint, set Location and Bounds
 * during painting and draw nothing while Site is null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Pridevex.PCController.Controls.Drawing
{
    public class TopologyMapShape
    {
        private Color mBackColor = Color.White;
        public Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; }
        }

        private Point mLocation = new Point(0, 0);
        public Point Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        /// <summary>
        /// Bounds stays empty until a subclass's Paint sets it, and cell hit-testing relies on
        /// this.
        /// </summary>
        private Rectangle mBounds = Rectangle.Empty;

        public Rectangle Bounds
        {
            get { return mBounds; }
            set { mBounds = value; }
        }

        /// <summary>
        /// The owning canvas supplies the margins and padding that subclasses position against.
        /// </summary>
        private TopologyMapCanvas mSite = null;
        public TopologyMapCanvas Site
        {
            get { return mSite; }
            set { mSite = value; }
        }
        private Pen mDefaultPen = new Pen(Color.Black);
        
        public Pen DefaultPen
        {
            get { return mDefaultPen; }
            set { mDefaultPen = value; }
        }
        private string mLabel = string.Empty;
        public string Label
        {
            get { return mLabel; }
            set { mLabel = value; }
        }

        /// <summary>
        /// Each shape creates its own font instance with these settings unless one is assigned.
        /// </summary>
        private Font mDefaultFont = new Font("Microsoft Sans Serif", 8.5f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
        public Font DefaultFont
        {
            get { return mDefaultFont; }
            set { mDefaultFont = value; }
        }

        public virtual void Paint(Graphics graphics)
        {

        }
    }
}
