using System.IO;
using System.Text;
using Pridevex.PCController.Controllers;
using Pridevex.PCController.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace Pridevex.PCController.Layout
{
    /// <summary>
    /// Restores the dock layout of the main form from the settings.
    /// </summary>
    public static class LayoutManager
    {
        /// <summary>
        /// Loads the saved UserLayout, else DefaultLayout, into the main form's dock panel. Both are
        /// DockPanel XML declared as utf-16, so they are read as UTF-16 bytes. The callback creates
        /// each view named in the layout. A form loaded again (a host starting the module again)
        /// keeps the views it has docked.
        /// </summary>
        public static void OnLoad(ControllerManager controllerManager, DeserializeDockContent deserializeDockContent)
        {
            if (controllerManager.MainForm.DockPanelMain.Contents.Count > 0)
                return;
            string layout = string.IsNullOrWhiteSpace(Settings.Default.UserLayout) ? Settings.Default.DefaultLayout : Settings.Default.UserLayout;
            // Mono writes these XML texts back to user.config as blanks; then the declared default layout is used.
            if (string.IsNullOrWhiteSpace(layout))
                layout = (string)Settings.Default.Properties["DefaultLayout"].DefaultValue;
            using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(layout)))
            {
                controllerManager.MainForm.DockPanelMain.LoadFromXml(stream, deserializeDockContent);
            }
        }
    }
}
