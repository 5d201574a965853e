// Stand-in for the outside library Pridevex.Framework: the machine's serial-port PnP devices. On this
// machine those are the ports of the Z-Wave stick stand-in, read from ZWaveStick.xml next to the exe:
// <ZWaveStick><Port Name="COM3" DeviceId="..." Caption="..."/>...</ZWaveStick>.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Pridevex.Framework
{
    /// <summary>One serial-port device row: DeviceID is the port name the controller is opened on, Caption
    /// the text shown for it.</summary>
    public class Win32PnPEntityClass
    {
        public Win32PnPEntityClass(string deviceId, string caption)
        {
            DeviceID = deviceId;
            Caption = caption;
        }

        public string DeviceID { get; private set; }

        public string Caption { get; private set; }
    }

    public static class ComputerSystemHardwareHelper
    {
        public const string StickFileName = "ZWaveStick.xml";

        /// <summary>The Port elements of ZWaveStick.xml, in file order; no file gives an empty list.</summary>
        public static List<Win32PnPEntityClass> GetWin32PnPEntityClassSerialPortDevices()
        {
            List<Win32PnPEntityClass> devices = new List<Win32PnPEntityClass>();
            string path = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, StickFileName);
            if (!File.Exists(path))
            {
                return devices;
            }
            foreach (XElement port in XDocument.Load(path).Root.Elements("Port"))
            {
                string name = (string)port.Attribute("Name");
                devices.Add(new Win32PnPEntityClass(name, (string)port.Attribute("Caption") ?? name));
            }
            return devices;
        }
    }
}
