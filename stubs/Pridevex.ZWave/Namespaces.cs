// Stand-in for the outside library Pridevex.ZWave: namespaces that the program imports but whose types it never
// names. A namespace exists in an assembly only through a type, so each gets one public placeholder.
namespace Pridevex.ZWave.Association
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.CommandClasses
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.Framework
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.FunctionClasses
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.SerialPortApplication
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.Xml
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.Xml.Application
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.Xml.Application.Commands
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.Xml.TaskClasses
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.ZWaveHAL.Actions.Trace
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.ZWaveHAL.Controllers
{
    public static class NamespacePlaceholder
    {
    }
}

namespace Pridevex.ZWave.ZWaveXml.Classes
{
    public static class NamespacePlaceholder
    {
    }
}
