// Stand-in for the outside library Pridevex.ZWave: ZWaveManager (the library's entry: frame trace, session
// layer, opening a controller on a port) and UsbPort of Pridevex.ZWave.SerialPortTransport. The only device
// behind it is the Z-Wave stick stand-in (Stick/ZWaveStick).
using System;
using System.Linq;
using Pridevex.Enums;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Logging;
using Pridevex.ZWave.Logging.LogPackets;
using Pridevex.ZWave.Stick;

namespace Pridevex.ZWave
{
    public class SessionLayer
    {
        public SessionLayer()
        {
            RequestTimeout = TimeSpan.FromSeconds(Defaults.DefaultSendTimeoutSec);
        }

        /// <summary>How long a request waits for its answer.</summary>
        public TimeSpan RequestTimeout { get; set; }
    }

    public class ZWaveManager
    {
        private const int MaxLogPackets = 5000;

        public ZWaveManager()
        {
            LogDataSource = new ThreadedBindingList<LogPacket>();
            SessionLayer = new SessionLayer();
        }

        /// <summary>Every frame to and from the stick.</summary>
        public event LogPacketDelegate LogPacketAdded;

        /// <summary>The last frames traced (at most 5000).</summary>
        public ThreadedBindingList<LogPacket> LogDataSource { get; private set; }

        public SessionLayer SessionLayer { get; private set; }

        /// <summary>Starts tracing the frames of the stick in use.</summary>
        public void Init(LibraryModes mode, bool isTraceEnabled)
        {
            ZWaveStick.Current.Traced -= OnTraced;
            ZWaveStick.Current.Traced += OnTraced;
        }

        private void OnTraced(LogPacket packet)
        {
            lock (LogDataSource)
            {
                if (LogDataSource.Count >= MaxLogPackets)
                {
                    LogDataSource.RemoveAt(0);
                }
                LogDataSource.Add(packet);
            }
            LogPacketDelegate h = LogPacketAdded;
            if (h != null)
            {
                h(packet);
            }
        }

        /// <summary>
        /// Opens a controller on a port name ("COM3"), a device id (e.g. a USB interface path) or a socket:/// URI;
        /// null when no controller answers there.
        /// </summary>
        public static IController DetectController(string portIdOrUri)
        {
            ZWaveController controller = new ZWaveController();
            controller.Open(portIdOrUri);
            return controller.ConnectionStatus == ConnectionStatuses.Opened ? controller : null;
        }
    }
}

namespace Pridevex.ZWave.SerialPortTransport
{
    public class UsbPort
    {
        /// <summary>The USB interface paths (\\?\usb#vid_...) of the stick's ports.</summary>
        public static string[] GetPortNames()
        {
            return ZWaveStick.Current.Ports.Where(p => p.DeviceId != null && p.DeviceId.StartsWith(@"\\?\usb#", StringComparison.OrdinalIgnoreCase)).Select(p => p.DeviceId).ToArray();
        }
    }
}
