using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Pridevex.PCController.Controls
{
    /// <summary>
    /// Indeterminate waiting bar: a band of GradientColor1 to GradientColor2 that moves Speed pixels
    /// every Interval milliseconds, along ScrollWAY, while the control has a window.
    /// </summary>
    public class GradientWaitingBar : Control
    {
        public enum SCROLLGRADIENTALIGN { HORIZONTAL, VERTICAL }

        private Timer mTimer = new Timer();
        private int mOffset;

        public GradientWaitingBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            GradientColor1 = Color.White;
            GradientColor2 = Color.RoyalBlue;
            Speed = 5;
            mTimer.Tick += (sender, e) => { mOffset += Speed; Invalidate(); };
        }

        public Color GradientColor1 { get; set; }
        public Color GradientColor2 { get; set; }
        public int Speed { get; set; }
        public SCROLLGRADIENTALIGN ScrollWAY { get; set; }

        public int Interval
        {
            get { return mTimer.Interval; }
            set { mTimer.Interval = value; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            mTimer.Start();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            mTimer.Stop();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// A gradient half the bar long, mirrored on every repeat, is shifted by the offset, so the
        /// colours flow along the bar without a seam.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            bool horizontal = ScrollWAY == SCROLLGRADIENTALIGN.HORIZONTAL;
            int length = Math.Max(2, (horizontal ? Width : Height) / 2);
            int shift = mOffset % (2 * length);
            Rectangle band = horizontal ? new Rectangle(shift, 0, length, Math.Max(1, Height)) : new Rectangle(0, shift, Math.Max(1, Width), length);
            using (LinearGradientBrush brush = new LinearGradientBrush(band, GradientColor1, GradientColor2, horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical))
            {
                brush.WrapMode = WrapMode.TileFlipXY;
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                mTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
