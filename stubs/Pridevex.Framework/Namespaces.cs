// Stand-in for the outside library Pridevex.Framework: its namespaces that the program imports but takes
// no type from. Each holds one public placeholder so that the namespace exists in the assembly.

namespace Pridevex.Framework.Application
{
    /// <summary>How the program runs: Gui gives the document model the main form's BindingContext.</summary>
    public enum ApplicationMode
    {
        Console,
        Gui
    }
}

namespace Pridevex.Framework.UI
{
    public static class UINamespacePlaceholder
    {
    }
}

namespace Pridevex.Framework.UI.Interfaces
{
    public static class UIInterfacesNamespacePlaceholder
    {
    }
}

namespace Pridevex.Framework.UI.WinForms
{
    public static class UIWinFormsNamespacePlaceholder
    {
    }
}

namespace Pridevex.Framework.UI.Windows
{
    public static class UIWindowsNamespacePlaceholder
    {
    }
}
