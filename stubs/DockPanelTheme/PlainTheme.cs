// Stand-in for a DockPanelSuite theme package (none is served for DockPanelSuite 3.1.1): a plain theme with
// the built-in default theme's factories and an empty colour palette, so that DockPanel shows content.
using WeifenLuo.WinFormsUI.Docking;

namespace Pridevex.PCController.UI
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme()
        {
            DockPanelExtender defaults = new DockPanel().Theme.Extender;
            Extender.DockPaneFactory = defaults.DockPaneFactory;
            Extender.DockPaneSplitterControlFactory = defaults.DockPaneSplitterControlFactory;
            Extender.WindowSplitterControlFactory = defaults.WindowSplitterControlFactory;
            Extender.FloatWindowFactory = defaults.FloatWindowFactory;
            Extender.DockWindowFactory = defaults.DockWindowFactory;
            Extender.DockPaneCaptionFactory = defaults.DockPaneCaptionFactory;
            Extender.DockPaneStripFactory = defaults.DockPaneStripFactory;
            Extender.AutoHideStripFactory = defaults.AutoHideStripFactory;
            Extender.AutoHideWindowFactory = defaults.AutoHideWindowFactory;
            Extender.PaneIndicatorFactory = defaults.PaneIndicatorFactory;
            Extender.PanelIndicatorFactory = defaults.PanelIndicatorFactory;
            Extender.DockOutlineFactory = defaults.DockOutlineFactory;
            Extender.DockIndicatorFactory = defaults.DockIndicatorFactory;
            ColorPalette = new DockPanelColorPalette(new EmptyPaletteFactory());
        }

        private class EmptyPaletteFactory : IPaletteFactory
        {
            /// <summary>
            /// Setting nothing here leaves each palette colour at its default value, whereas
            /// DockPanelSuite's own theme palette factories fill in the colours of their scheme.
            /// </summary>
            public void Initialize(DockPanelColorPalette palette)
            {
            }
        }
    }
}
