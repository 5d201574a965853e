/*
 * A docking content window from the WeifenLuo DockPanel Suite that serves as an IView, handing
 * itself out as the view's form and tracking a DockStyle value that starts at None.
 */
using Pridevex.PCController.Interfaces;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;

namespace Pridevex.PCController.Classes
{
    public class DockableView : DockContent, IView
    {
        public System.Windows.Forms.Form ViewContainer
        {
            get { return this; }
        }

        public DockStyle mDockStyle = System.Windows.Forms.DockStyle.None;
        public DockStyle DockStyle
        {
            get { return mDockStyle; }
            set { mDockStyle = value; }
        }

        protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            // This runs after the base layout. Only the DockLeft state changes DockStyle (to
            // Left); other states keep the last value, so layout never sets it back to None.
            if (levent.AffectedControl is DockableView)
            {
                switch (DockState)
                {
                    case DockState.DockLeft:
                        DockStyle = System.Windows.Forms.DockStyle.Left;
                        break;
                }
            }
        }
    }
}
