using System.Windows.Forms;

namespace Pridevex.PCController.Controls
{
    /// <summary>A tool-strip text box that accepts digits only.</summary>
    public class ToolStripNumericTextBox : ToolStripTextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
            base.OnKeyPress(e);
        }
    }
}
