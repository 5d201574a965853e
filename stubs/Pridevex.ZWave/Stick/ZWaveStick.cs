// Stand-in for the Z-Wave USB stick (a device): the controller chip behind a serial port, with the network
// it holds. Read from ZWaveStick.xml next to the program (or from a file or string a test passes). Every
// serial-API frame that goes to it or comes from it is traced as a LogPacket; it keeps what it is sent
// (nodes included and removed, routes, roles, NVM image) and answers from that.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Logging;
using Pridevex.ZWave.Logging.LogPackets;

namespace Pridevex.ZWave.Stick
{
    /// <summary>A port the stick answers on: Name ("COM3"), DeviceId (e.g. a USB interface path) and Caption.</summary>
    public class StickPort
    {
        public string Name;
        public string DeviceId;
        public string Caption;
    }

    public class ZWaveStick
    {
        public const string FileName = "ZWaveStick.xml";
        private static ZWaveStick current;

        /// <summary>The stick in use; loaded from ZWaveStick.xml in the program folder on first use. Tests set their own.</summary>
        public static ZWaveStick Current
        {
            get
            {
                if (current == null)
                {
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
                    current = File.Exists(path) ? Load(path) : new ZWaveStick();
                }
                return current;
            }
            set { current = value; }
        }

        /// <summary>Every frame to (IsPut) and from this stick.</summary>
        public event LogPacketDelegate Traced;

        public readonly object Sync = new object();
        public List<StickPort> Ports = new List<StickPort>();
        public byte[] HomeId = new byte[4];
        public byte NodeId = 1;
        public Libraries Library = Libraries.LIB_CONTROLLER;
        public bool Secondary;
        public byte SucNodeId;
        public bool SucIsSis;
        public SortedDictionary<byte, StickNode> Nodes = new SortedDictionary<byte, StickNode>();
        /// <summary>Nodes not in the network whose button is pressed for inclusion, in order.</summary>
        public List<StickNode> Waiting = new List<StickNode>();
        /// <summary>Ids of nodes whose button is pressed for exclusion, in order.</summary>
        public List<byte> Excluding = new List<byte>();
        /// <summary>Neighbours as the controller knows them (learned on load, inclusion and neighbour update).</summary>
        public Dictionary<byte, HashSet<byte>> Routing = new Dictionary<byte, HashSet<byte>>();
        /// <summary>Serial API functions the stick implements.</summary>
        public HashSet<byte> SupportedFunctions = new HashSet<byte> { 0x02, 0x05, 0x07, 0x08, 0x13, 0x15, 0x20, 0x41, 0x42, 0x46, 0x47, 0x48, 0x4A, 0x4B, 0x54, 0x60, 0x61, 0x62, 0x63, 0x78, 0x80, 0x95 };
        public int NvmSize = 131072;
        public byte[] Nvm;
        private bool[] nvmWritten;
        private bool nvmNewImage;
        /// <summary>The image running on the stick (set by a committed NVM update and a soft reset) and its CRC.</summary>
        public byte[] RunningImage = new byte[0];
        public byte[] RunningChecksum = StickNode.Crc(new byte[0]);
        public DateTime RestartUntil = DateTime.MinValue;
        /// <summary>Time on the air of one frame to a node, and of its answer.</summary>
        public const int AirTimeMs = 5;
        /// <summary>How long an add or remove waits for a button press.</summary>
        public int LearnTimeoutMs = 20000;
        /// <summary>Unsolicited frames (function id, parameters) for the connection holding the port.</summary>
        public Action<byte, byte[]> Host;

        private byte funcId;
        private volatile byte stopFunc;
        private volatile bool testRunning;
        private Timer wakeTimer;
        private static readonly Random random = new Random();

        public ZWaveStick()
        {
            Nvm = new byte[NvmSize];
            nvmWritten = new bool[NvmSize];
            wakeTimer = new Timer(s => WakeDue(), null, 1000, 1000);
        }

        public static ZWaveStick Load(string path)
        {
            return FromXml(XDocument.Load(path));
        }

        public static ZWaveStick Parse(string xml)
        {
            return FromXml(XDocument.Parse(xml));
        }

        public static ZWaveStick FromXml(XDocument doc)
        {
            ZWaveStick s = new ZWaveStick();
            XElement root = doc.Root;
            foreach (XElement p in root.Elements("Port"))
            {
                s.Ports.Add(new StickPort { Name = (string)p.Attribute("Name"), DeviceId = (string)p.Attribute("DeviceId"), Caption = (string)p.Attribute("Caption") });
            }
            XElement c = root.Element("Controller");
            if (c != null)
            {
                s.HomeId = StickNode.Hex((string)c.Attribute("HomeId") ?? "00000000");
                s.Library = (Libraries)Enum.Parse(typeof(Libraries), (string)c.Attribute("Library") ?? "LIB_CONTROLLER");
                s.Secondary = (string)c.Attribute("Role") == "Secondary";
                s.SucNodeId = (byte?)(int?)c.Attribute("SucNodeId") ?? 0;
                s.SucIsSis = (string)c.Attribute("Sis") == "true";
                StickNode self = StickNode.FromXml(c);
                self.Id = s.NodeId = (byte)((int?)c.Attribute("NodeId") ?? 1);
                self.IsController = true;
                self.Listening = true;
                self.Basic = (byte)(c.Attribute("Basic") != null ? self.Basic : 0x02);
                s.Nodes[self.Id] = self;
            }
            foreach (XElement n in root.Elements("Network").Elements("Node"))
            {
                StickNode node = StickNode.FromXml(n);
                node.IsController = node.Basic <= 0x02;
                if (!node.Listening && node.Flirs == 0 && node.WakeUpInterval > 0)
                {
                    node.NextWakeUp = DateTime.Now.AddSeconds(node.WakeUpInterval);
                    node.WakeUpNodeId = s.NodeId;
                }
                s.Nodes[node.Id] = node;
            }
            foreach (XElement n in root.Elements("Waiting").Elements("Node"))
            {
                StickNode node = StickNode.FromXml(n);
                node.IsController = node.Basic <= 0x02;
                s.Waiting.Add(node);
            }
            s.Excluding = root.Elements("Excluding").Elements("Node").Select(n => (byte)(int)n.Attribute("Id")).ToList();
            foreach (byte id in s.Nodes.Keys)
            {
                s.Learn(id);
            }
            return s;
        }

        /// <summary>Whether the stick answers on a port name, device id or socket:/// URI naming one of its ports.</summary>
        public bool Answers(string portIdOrUri)
        {
            if (string.IsNullOrEmpty(portIdOrUri) || DateTime.Now < RestartUntil)
            {
                return false;
            }
            string id = portIdOrUri.StartsWith("socket:///", StringComparison.OrdinalIgnoreCase) ? portIdOrUri.Substring(10).TrimEnd('/') : portIdOrUri;
            return Ports.Any(p => new[] { p.Name, p.DeviceId }.Any(x => x != null && (string.Equals(x, id, StringComparison.OrdinalIgnoreCase) || string.Equals(x, portIdOrUri, StringComparison.OrdinalIgnoreCase))));
        }

        public StickNode Node(byte id)
        {
            StickNode n;
            return Nodes.TryGetValue(id, out n) ? n : null;
        }

        /// <summary>Radio reach between two nodes in the network: either lists the other as neighbour.</summary>
        public bool InReach(byte a, byte b)
        {
            StickNode na = Node(a), nb = Node(b);
            return a != b && na != null && nb != null && (na.Neighbours.Contains(b) || nb.Neighbours.Contains(a));
        }

        /// <summary>Lets the controller learn a node's neighbours from radio reach (both directions).</summary>
        private void Learn(byte id)
        {
            if (!Routing.ContainsKey(id))
            {
                Routing[id] = new HashSet<byte>();
            }
            foreach (HashSet<byte> set in Routing.Values)
            {
                set.Remove(id);
            }
            Routing[id].Clear();
            foreach (byte other in Nodes.Keys.Where(o => InReach(id, o)))
            {
                Routing[id].Add(other);
                if (!Routing.ContainsKey(other))
                {
                    Routing[other] = new HashSet<byte>();
                }
                Routing[other].Add(id);
            }
        }

        private void Forget(byte id)
        {
            Routing.Remove(id);
            foreach (HashSet<byte> set in Routing.Values)
            {
                set.Remove(id);
            }
            foreach (StickNode n in Nodes.Values)
            {
                n.ReturnRoutes.Remove(id);
            }
        }

        /// <summary>A frame gets to the node: it hears now, and it is in reach, directly or (routed) through listening nodes.</summary>
        public bool Deliverable(StickNode n, TransmitOptions options)
        {
            if (n == null || n.Id == NodeId || !n.Reachable)
            {
                return false;
            }
            if (InReach(NodeId, n.Id))
            {
                return true;
            }
            if ((options & (TransmitOptions.AutoRoute | TransmitOptions.Explore)) == 0)
            {
                return false;
            }
            HashSet<byte> seen = new HashSet<byte> { NodeId };
            Queue<byte> todo = new Queue<byte>(seen);
            while (todo.Count > 0)
            {
                byte at = todo.Dequeue();
                foreach (StickNode next in Nodes.Values.Where(x => !seen.Contains(x.Id) && InReach(at, x.Id)))
                {
                    if (next.Id == n.Id)
                    {
                        return true;
                    }
                    seen.Add(next.Id);
                    if (next.Listening && !next.Dead)
                    {
                        todo.Enqueue(next.Id);
                    }
                }
            }
            return false;
        }

        public byte NetworkRoleBits
        {
            get
            {
                byte bits = (byte)(Secondary ? 0x01 : 0x08);
                if (SucNodeId != 0 && SucNodeId != NodeId)
                {
                    bits |= 0x10;
                    if (SucIsSis)
                    {
                        bits |= 0x20 | 0x04;
                    }
                }
                else if (SucNodeId == NodeId && SucIsSis)
                {
                    bits |= 0x04;
                }
                return bits;
            }
        }

        #region Frames

        private static readonly Dictionary<byte, string> names = new Dictionary<byte, string>
        {
            { 0x02, "FUNC_ID_SERIAL_API_GET_INIT_DATA" }, { 0x04, "FUNC_ID_APPLICATION_COMMAND_HANDLER" },
            { 0x05, "FUNC_ID_ZW_GET_CONTROLLER_CAPABILITIES" }, { 0x07, "FUNC_ID_SERIAL_API_GET_CAPABILITIES" },
            { 0x08, "FUNC_ID_SERIAL_API_SOFT_RESET" }, { 0x13, "FUNC_ID_ZW_SEND_DATA" }, { 0x15, "FUNC_ID_ZW_GET_VERSION" },
            { 0x20, "FUNC_ID_MEMORY_GET_ID" }, { 0x41, "FUNC_ID_ZW_GET_NODE_PROTOCOL_INFO" }, { 0x42, "FUNC_ID_ZW_SET_DEFAULT" },
            { 0x46, "FUNC_ID_ZW_ASSIGN_RETURN_ROUTE" }, { 0x47, "FUNC_ID_ZW_DELETE_RETURN_ROUTE" },
            { 0x48, "FUNC_ID_ZW_REQUEST_NODE_NEIGHBOR_UPDATE" }, { 0x49, "FUNC_ID_ZW_APPLICATION_UPDATE" },
            { 0x4A, "FUNC_ID_ZW_ADD_NODE_TO_NETWORK" }, { 0x4B, "FUNC_ID_ZW_REMOVE_NODE_FROM_NETWORK" },
            { 0x54, "FUNC_ID_ZW_SET_SUC_NODE_ID" }, { 0x60, "FUNC_ID_ZW_REQUEST_NODE_INFO" },
            { 0x61, "FUNC_ID_ZW_REMOVE_FAILED_NODE_ID" }, { 0x62, "FUNC_ID_ZW_IS_FAILED_NODE_ID" },
            { 0x63, "FUNC_ID_ZW_REPLACE_FAILED_NODE" }, { 0x78, "FUNC_ID_ZW_FIRMWARE_UPDATE_NVM" },
            { 0x80, "FUNC_ID_ZW_GET_ROUTING_TABLE_LINE" }, { 0x95, "FUNC_ID_ZW_SEND_TEST" }
        };

        public static string Hex(IEnumerable<byte> data)
        {
            return string.Join(" ", data.Select(b => b.ToString("X2")));
        }

        /// <summary>Traces one serial-API data frame (SOF, length, type, function, parameters, checksum).</summary>
        private void Frame(bool isPut, bool isRequest, byte func, params object[] parts)
        {
            List<byte> p = new List<byte>();
            foreach (object o in parts)
            {
                if (o is byte[])
                {
                    p.AddRange((byte[])o);
                }
                else
                {
                    p.Add(Convert.ToByte(o));
                }
            }
            List<byte> f = new List<byte> { 0x01, (byte)(p.Count + 3), (byte)(isRequest ? 0x00 : 0x01), func };
            f.AddRange(p);
            byte cs = 0xFF;
            for (int i = 1; i < f.Count; i++)
            {
                cs ^= f[i];
            }
            f.Add(cs);
            string name;
            LogPacketDelegate h = Traced;
            if (h != null)
            {
                h(new LogPacket(isPut, isRequest, DateTime.Now, names.TryGetValue(func, out name) ? name : "FUNC_ID_0x" + func.ToString("X2"), Hex(p), f.ToArray()));
            }
        }

        private byte NextFuncId()
        {
            funcId = (byte)(funcId == 0xFF ? 1 : funcId + 1);
            return funcId;
        }

        private byte[] Mask(IEnumerable<byte> ids)
        {
            byte[] mask = new byte[29];
            foreach (byte id in ids.Where(i => i >= 1 && i <= 232))
            {
                mask[(id - 1) / 8] |= (byte)(1 << ((id - 1) % 8));
            }
            return mask;
        }

        #endregion

        #region Serial API

        public string GetVersion(out Libraries library)
        {
            lock (Sync)
            {
                Frame(true, true, 0x15);
                library = Library;
                // The version string is fixed text in this stub, whereas a real stick answers with
                // the version text its own firmware carries; only the library byte follows the
                // Library field here.
                string version = "Z-Wave 4.05";
                Frame(false, false, 0x15, Encoding.ASCII.GetBytes(version + "\0"), (byte)Library);
                return version;
            }
        }

        public byte[] MemoryGetId(out byte nodeId)
        {
            lock (Sync)
            {
                Frame(true, true, 0x20);
                nodeId = NodeId;
                Frame(false, false, 0x20, HomeId, NodeId);
                return (byte[])HomeId.Clone();
            }
        }

        public byte GetControllerCapabilities()
        {
            lock (Sync)
            {
                Frame(true, true, 0x05);
                byte bits = NetworkRoleBits;
                Frame(false, false, 0x05, bits);
                return bits;
            }
        }

        public byte[] GetCapabilities()
        {
            lock (Sync)
            {
                Frame(true, true, 0x07);
                byte[] mask = new byte[32];
                foreach (byte f in SupportedFunctions)
                {
                    mask[(f - 1) / 8] |= (byte)(1 << ((f - 1) % 8));
                }
                // The bytes ahead of the function mask are fixed here, whereas a real stick fills
                // them from its own firmware and identity; only the mask follows
                // SupportedFunctions.
                Frame(false, false, 0x07, 0x01, 0x00, 0x00, 0x00, 0x00, 0x01, 0x00, 0x01, mask);
                return mask;
            }
        }

        public List<byte> GetInitData()
        {
            lock (Sync)
            {
                Frame(true, true, 0x02);
                List<byte> ids = Nodes.Keys.ToList();
                // The bytes around the node mask, other than the secondary flag, are fixed in this
                // stub, whereas a real stick reports its own serial API version and chip in them.
                Frame(false, false, 0x02, 0x05, (byte)(Secondary ? 0x08 : 0x00), 29, Mask(ids), 0x05, 0x00);
                return ids;
            }
        }

        /// <summary>Protocol info of a node in the network, or null: capability, security, reserved, basic, generic, specific.</summary>
        public byte[] GetNodeProtocolInfo(byte id)
        {
            lock (Sync)
            {
                Frame(true, true, 0x41, id);
                StickNode n = Node(id);
                byte[] info = n == null ? new byte[6] : new byte[] { n.Capability, n.Security, 0x00, n.Basic, n.Generic, n.Specific };
                Frame(false, false, 0x41, info);
                return n == null ? null : info;
            }
        }

        /// <summary>Asks a node for its NODE_INFO; returns it as the node holds it (basic, generic, specific, classes) or null.</summary>
        public byte[] RequestNodeInfo(byte id)
        {
            // A frame's time on the air is a fixed pause of two AirTimeMs here, whereas on a real
            // stick it depends on the radio, the route taken and any retries.
            Thread.Sleep(2 * AirTimeMs);
            lock (Sync)
            {
                Frame(true, true, 0x60, id);
                StickNode n = Node(id);
                bool ok = n != null && (id == NodeId || Deliverable(n, TransmitOptions.AutoRoute | TransmitOptions.Explore));
                Frame(false, false, 0x60, 0x01);
                if (!ok)
                {
                    Frame(false, true, 0x49, 0x81, 0x00, 0x00);
                    return null;
                }
                Touch(n);
                byte[] nif = n.NodeInfo();
                Frame(false, true, 0x49, 0x84, id, (byte)nif.Length, nif);
                return nif;
            }
        }

        private void Touch(StickNode n)
        {
            if (!n.Listening && n.IsAwake)
            {
                n.AwakeUntil = DateTime.Now.AddSeconds(StickNode.AwakeSeconds);
            }
        }

        /// <summary>Sends an application frame to a node (0xFF: to all); the node's answering frame, if any, is returned in reply.</summary>
        public TransmitStatuses SendData(byte id, byte[] data, TransmitOptions options, out byte[] reply)
        {
            // The same fixed pause stands for the round trip to the node, whatever the route, the
            // payload length or the transmit options.
            Thread.Sleep(2 * AirTimeMs);
            lock (Sync)
            {
                byte fid = NextFuncId();
                Frame(true, true, 0x13, id, (byte)data.Length, data, (byte)options, fid);
                Frame(false, false, 0x13, 0x01);
                reply = null;
                TransmitStatuses status = TransmitStatuses.TRANSMIT_COMPLETE_OK;
                if (id == 0xFF)
                {
                    foreach (StickNode n in Nodes.Values.Where(x => x.Id != NodeId && x.Reachable && InReach(NodeId, x.Id)))
                    {
                        n.Handle(data, NodeId);
                    }
                }
                else
                {
                    StickNode n = Node(id);
                    if (!Deliverable(n, options))
                    {
                        status = TransmitStatuses.TRANSMIT_COMPLETE_NO_ACK;
                    }
                    else
                    {
                        Touch(n);
                        reply = n.Handle(data, NodeId);
                    }
                }
                Frame(false, true, 0x13, fid, (byte)status, 0x00, 0x01);
                if (reply != null)
                {
                    Frame(false, true, 0x04, 0x00, id, (byte)reply.Length, reply);
                }
                return status;
            }
        }

        /// <summary>Makes a sleeping node wake up: it is reachable for StickNode.AwakeSeconds and sends a Wake Up Notification.</summary>
        public bool Wake(byte id)
        {
            Action<byte, byte[]> host;
            lock (Sync)
            {
                StickNode n = Node(id);
                if (n == null || n.Dead || n.Listening)
                {
                    return false;
                }
                n.AwakeUntil = DateTime.Now.AddSeconds(StickNode.AwakeSeconds);
                n.NextWakeUp = n.WakeUpInterval > 0 ? DateTime.Now.AddSeconds(n.WakeUpInterval) : DateTime.MaxValue;
                host = InReach(NodeId, id) || Deliverable(n, TransmitOptions.AutoRoute) ? Host : null;
                if (host != null)
                {
                    Frame(false, true, 0x04, 0x00, id, 0x02, 0x84, 0x07);
                }
            }
            if (host != null)
            {
                host(0x04, new byte[] { 0x00, id, 0x02, 0x84, 0x07 });
            }
            return true;
        }

        private void WakeDue()
        {
            if (current != this)
                return; // a stick that was replaced is no longer plugged in
            List<byte> due;
            lock (Sync)
            {
                due = Nodes.Values.Where(n => !n.Listening && !n.Dead && n.NextWakeUp <= DateTime.Now).Select(n => n.Id).ToList();
            }
            foreach (byte id in due)
            {
                Wake(id);
            }
        }

        /// <summary>Stops a waiting add (0x4A), remove (0x4B) or replace (0x63) once its start frame has come.</summary>
        public void Stop(byte func)
        {
            stopFunc = func;
        }

        private bool WaitButton(byte func, int timeoutMs, Func<bool> pressed)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end && stopFunc != func)
            {
                lock (Sync)
                {
                    if (pressed())
                    {
                        return true;
                    }
                }
                Thread.Sleep(50);
            }
            return false;
        }

        private byte LowestFreeId()
        {
            for (byte id = 1; id <= 232; id++)
            {
                if (!Nodes.ContainsKey(id))
                {
                    return id;
                }
            }
            return 0;
        }

        /// <summary>Includes the next waiting node with the lowest free id; null when none pressed its button in time.</summary>
        public StickNode AddNode(int timeoutMs)
        {
            byte fid;
            lock (Sync)
            {
                fid = NextFuncId();
                stopFunc = 0;
                Frame(true, true, 0x4A, 0xC1, fid);
                Frame(false, true, 0x4A, fid, 0x01, 0x00, 0x00);
            }
            bool found = WaitButton(0x4A, timeoutMs, () => Waiting.Count > 0 && LowestFreeId() != 0);
            lock (Sync)
            {
                StickNode n = null;
                if (found)
                {
                    n = Waiting[0];
                    Waiting.RemoveAt(0);
                    n.Id = LowestFreeId();
                    n.AwakeUntil = n.Listening ? n.AwakeUntil : DateTime.Now.AddSeconds(StickNode.AwakeSeconds);
                    n.WakeUpNodeId = NodeId;
                    if (!n.Listening && n.WakeUpInterval > 0)
                    {
                        n.NextWakeUp = DateTime.Now.AddSeconds(n.WakeUpInterval);
                    }
                    Nodes[n.Id] = n;
                    Learn(n.Id);
                    byte[] nif = n.NodeInfo();
                    Frame(false, true, 0x4A, fid, 0x02, 0x00, 0x00);
                    Frame(false, true, 0x4A, fid, (byte)(n.IsController ? 0x04 : 0x03), n.Id, (byte)nif.Length, nif);
                    Frame(false, true, 0x4A, fid, 0x05, n.Id, 0x00);
                }
                Frame(true, true, 0x4A, 0x05, fid);
                Frame(false, true, 0x4A, fid, 0x06, n == null ? (byte)0 : n.Id, 0x00);
                return n;
            }
        }

        /// <summary>Excludes the next node whose button is pressed; returns its id (0 when it was not in this network or none came).</summary>
        public byte RemoveNode()
        {
            byte fid;
            lock (Sync)
            {
                fid = NextFuncId();
                stopFunc = 0;
                Frame(true, true, 0x4B, 0xC1, fid);
                Frame(false, true, 0x4B, fid, 0x01, 0x00, 0x00);
            }
            bool found = WaitButton(0x4B, LearnTimeoutMs, () => Excluding.Count > 0);
            lock (Sync)
            {
                byte id = 0;
                if (found)
                {
                    id = Excluding[0];
                    Excluding.RemoveAt(0);
                    StickNode n = Node(id);
                    if (n != null && id != NodeId)
                    {
                        byte[] nif = n.NodeInfo();
                        Frame(false, true, 0x4B, fid, 0x02, 0x00, 0x00);
                        Frame(false, true, 0x4B, fid, 0x03, id, (byte)nif.Length, nif);
                        Exclude(n);
                    }
                    else
                    {
                        id = 0;
                    }
                }
                Frame(true, true, 0x4B, 0x05, fid);
                Frame(false, true, 0x4B, fid, 0x06, id, 0x00);
                return id;
            }
        }

        /// <summary>The node leaves the network and goes back to factory state: it can be included again.</summary>
        private void Exclude(StickNode n)
        {
            Nodes.Remove(n.Id);
            Forget(n.Id);
            if (SucNodeId == n.Id)
            {
                SucNodeId = 0;
            }
            n.Associations.Clear();
            n.EndPointAssociations.Clear();
            n.ReturnRoutes.Clear();
            n.NextWakeUp = DateTime.MaxValue;
            n.Id = 0;
            Waiting.Add(n);
        }

        /// <summary>A node is failed when it should hear (listening or FLiRS) but no frame gets to it.</summary>
        private bool Failed(StickNode n)
        {
            return n != null && n.Id != NodeId && (n.Listening || n.Flirs != 0) && !Deliverable(n, TransmitOptions.AutoRoute | TransmitOptions.Explore);
        }

        public bool IsFailedNode(byte id)
        {
            lock (Sync)
            {
                Frame(true, true, 0x62, id);
                bool failed = Failed(Node(id));
                Frame(false, false, 0x62, (byte)(failed ? 1 : 0));
                return failed;
            }
        }

        public bool RemoveFailedNode(byte id)
        {
            lock (Sync)
            {
                byte fid = NextFuncId();
                Frame(true, true, 0x61, id, fid);
                StickNode n = Node(id);
                bool failed = Failed(n);
                Frame(false, false, 0x61, (byte)(failed ? 0x00 : 0x02));
                if (failed)
                {
                    Nodes.Remove(id);
                    Forget(id);
                    if (SucNodeId == id)
                    {
                        SucNodeId = 0;
                    }
                }
                Frame(false, true, 0x61, fid, (byte)(failed ? 0x01 : 0x00));
                return failed;
            }
        }

        /// <summary>Puts the next waiting node in place of a failed node (same id); null when the node is not failed or none came.</summary>
        public StickNode ReplaceFailedNode(byte id)
        {
            byte fid;
            lock (Sync)
            {
                fid = NextFuncId();
                stopFunc = 0;
                Frame(true, true, 0x63, id, fid);
                bool failed = Failed(Node(id));
                Frame(false, false, 0x63, (byte)(failed ? 0x00 : 0x02));
                if (!failed)
                {
                    Frame(false, true, 0x63, fid, 0x00);
                    return null;
                }
            }
            bool found = WaitButton(0x63, LearnTimeoutMs, () => Waiting.Count > 0);
            lock (Sync)
            {
                if (!found || Waiting.Count == 0)
                {
                    Frame(false, true, 0x63, fid, 0x05);
                    return null;
                }
                StickNode n = Waiting[0];
                Waiting.RemoveAt(0);
                Forget(id);
                n.Id = id;
                n.WakeUpNodeId = NodeId;
                Nodes[id] = n;
                Learn(id);
                Frame(false, true, 0x63, fid, 0x03);
                Frame(false, true, 0x63, fid, 0x04);
                return n;
            }
        }

        /// <summary>Makes a controller node the SUC (sis false) or SIS, or (enable false) takes the role away.</summary>
        public bool SetSucNodeId(byte id, bool enable, bool sis)
        {
            lock (Sync)
            {
                byte fid = NextFuncId();
                Frame(true, true, 0x54, id, (byte)(enable ? 1 : 0), 0x00, (byte)(sis ? 1 : 0), fid);
                StickNode n = Node(id);
                bool ok = n != null && n.IsController && (id == NodeId || Deliverable(n, TransmitOptions.AutoRoute));
                Frame(false, false, 0x54, (byte)(ok ? 1 : 0));
                if (ok)
                {
                    if (enable)
                    {
                        SucNodeId = id;
                        SucIsSis = sis;
                    }
                    else if (SucNodeId == id)
                    {
                        SucNodeId = 0;
                        SucIsSis = false;
                    }
                }
                if (id != NodeId)
                {
                    Frame(false, true, 0x54, fid, (byte)(ok ? 0x05 : 0x06));
                }
                return ok;
            }
        }

        public RequestNeighborUpdateStatuses RequestNodeNeighborUpdate(byte id)
        {
            lock (Sync)
            {
                byte fid = NextFuncId();
                Frame(true, true, 0x48, id, fid);
                Frame(false, true, 0x48, fid, 0x21);
                StickNode n = Node(id);
                bool ok = n != null && (id == NodeId || Deliverable(n, TransmitOptions.AutoRoute | TransmitOptions.Explore));
                if (ok)
                {
                    Learn(id);
                }
                RequestNeighborUpdateStatuses status = ok ? RequestNeighborUpdateStatuses.Done : RequestNeighborUpdateStatuses.Failed;
                Frame(false, true, 0x48, fid, (byte)status);
                return status;
            }
        }

        /// <summary>Neighbour bit mask of a node: bit k of byte n means node n*8+k+1.</summary>
        public byte[] GetRoutingTableLine(byte id, bool removeBad, bool removeNonRepeaters)
        {
            lock (Sync)
            {
                Frame(true, true, 0x80, id, (byte)(removeBad ? 1 : 0), (byte)(removeNonRepeaters ? 1 : 0), 0x00);
                HashSet<byte> set;
                IEnumerable<byte> ids = Routing.TryGetValue(id, out set) ? set : Enumerable.Empty<byte>();
                ids = ids.Where(x => (!removeBad || !Failed(Node(x))) && (!removeNonRepeaters || (Node(x) != null && Node(x).Listening)));
                byte[] mask = Mask(ids);
                Frame(false, false, 0x80, mask);
                return mask;
            }
        }

        public bool AssignReturnRoute(byte source, byte destination)
        {
            lock (Sync)
            {
                byte fid = NextFuncId();
                Frame(true, true, 0x46, source, destination, fid);
                StickNode n = Node(source);
                bool ok = Deliverable(n, TransmitOptions.AutoRoute) && Nodes.ContainsKey(destination);
                Frame(false, false, 0x46, (byte)(ok ? 1 : 0));
                if (ok && !n.ReturnRoutes.Contains(destination))
                {
                    n.ReturnRoutes.Add(destination);
                }
                Frame(false, true, 0x46, fid, (byte)(ok ? TransmitStatuses.TRANSMIT_COMPLETE_OK : TransmitStatuses.TRANSMIT_COMPLETE_NO_ACK));
                return ok;
            }
        }

        public bool DeleteReturnRoute(byte id)
        {
            lock (Sync)
            {
                byte fid = NextFuncId();
                Frame(true, true, 0x47, id, fid);
                StickNode n = Node(id);
                bool ok = Deliverable(n, TransmitOptions.AutoRoute);
                Frame(false, false, 0x47, (byte)(ok ? 1 : 0));
                if (ok)
                {
                    n.ReturnRoutes.Clear();
                }
                Frame(false, true, 0x47, fid, (byte)(ok ? TransmitStatuses.TRANSMIT_COMPLETE_OK : TransmitStatuses.TRANSMIT_COMPLETE_NO_ACK));
                return ok;
            }
        }

        /// <summary>Resets the controller: a new random home id, every node but itself forgotten, no SUC.</summary>
        public void SetDefault()
        {
            lock (Sync)
            {
                byte fid = NextFuncId();
                Frame(true, true, 0x42, fid);
                random.NextBytes(HomeId);
                HomeId[0] |= 0xC0;
                foreach (byte id in Nodes.Keys.Where(k => k != NodeId).ToList())
                {
                    Nodes.Remove(id);
                    Forget(id);
                }
                SucNodeId = 0;
                SucIsSis = false;
                Secondary = false;
                Frame(false, true, 0x42, fid);
            }
        }

        public void SoftReset()
        {
            lock (Sync)
            {
                Frame(true, true, 0x08);
                RestartUntil = DateTime.Now.AddMilliseconds(1500);
                if (nvmNewImage)
                {
                    RunningImage = (byte[])Nvm.Clone();
                    RunningChecksum = StickNode.Crc(RunningImage);
                    nvmNewImage = false;
                }
            }
        }

        public bool FirmwareUpdateNvmInit()
        {
            lock (Sync)
            {
                Frame(true, true, 0x78, 0x00);
                bool ok = SupportedFunctions.Contains(0x78) && NvmSize > 0;
                Frame(false, false, 0x78, 0x00, (byte)(ok ? 1 : 0));
                return ok;
            }
        }

        /// <summary>false: starts a new image (nothing written yet); true: commits it, which needs every byte written.</summary>
        public bool FirmwareUpdateNvmSetNewImage(bool isNew)
        {
            lock (Sync)
            {
                Frame(true, true, 0x78, 0x01, (byte)(isNew ? 1 : 0));
                bool ok = true;
                if (!isNew)
                {
                    nvmWritten = new bool[NvmSize];
                    nvmNewImage = false;
                }
                else
                {
                    ok = nvmWritten.All(w => w);
                    nvmNewImage = ok;
                }
                Frame(false, false, 0x78, 0x01, (byte)(ok ? 1 : 0));
                return ok;
            }
        }

        public bool FirmwareUpdateNvmWrite(int offset, byte[] data)
        {
            lock (Sync)
            {
                Frame(true, true, 0x78, 0x05, (byte)(offset >> 16), (byte)(offset >> 8), (byte)offset, (byte)(data.Length >> 8), (byte)data.Length, data);
                bool ok = offset >= 0 && offset + data.Length <= NvmSize;
                if (ok)
                {
                    Array.Copy(data, 0, Nvm, offset, data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        nvmWritten[offset + i] = true;
                    }
                }
                Frame(false, false, 0x78, 0x05, (byte)(ok ? 1 : 0));
                return ok;
            }
        }

        /// <summary>
        /// Module-run reliability test: iterations rounds of a test frame of payloadLength bytes to each node of the
        /// mask, delay ms apart. testCmd 1 reports each frame; other commands report each round. Zero iterations
        /// or an empty mask stop a running test. Reports go to the host as 0x95 frames:
        /// state (2 = results, 0 = ended), round flag, node, tx status, failed count, failed ids.
        /// </summary>
        public bool SendTest(byte testCmd, ushort delay, byte payloadLength, ushort iterations, TransmitOptions options, byte[] mask)
        {
            lock (Sync)
            {
                Frame(true, true, 0x95, testCmd, (byte)(delay >> 8), (byte)delay, payloadLength, (byte)(iterations >> 8), (byte)iterations, (byte)options, (byte)mask.Length, mask);
                Frame(false, false, 0x95, 0x01);
            }
            if (iterations == 0 || mask.Length == 0 || mask.All(b => b == 0))
            {
                testRunning = false;
                return true;
            }
            List<byte> ids = new List<byte>();
            for (int i = 0; i < mask.Length * 8; i++)
            {
                if ((mask[i / 8] & (1 << (i % 8))) != 0)
                {
                    ids.Add((byte)(i + 1));
                }
            }
            testRunning = true;
            Thread t = new Thread(() =>
            {
                for (int round = 0; round < iterations && testRunning; round++)
                {
                    List<byte> failed = new List<byte>();
                    foreach (byte id in ids)
                    {
                        if (!testRunning)
                        {
                            break;
                        }
                        TransmitStatuses st;
                        lock (Sync)
                        {
                            st = Deliverable(Node(id), options) ? TransmitStatuses.TRANSMIT_COMPLETE_OK : TransmitStatuses.TRANSMIT_COMPLETE_NO_ACK;
                        }
                        if (st != TransmitStatuses.TRANSMIT_COMPLETE_OK)
                        {
                            failed.Add(id);
                        }
                        if (testCmd == 1)
                        {
                            TestReport(new byte[] { 0x02, 0x00, id, (byte)st, 0x00 });
                        }
                        Thread.Sleep(2 * AirTimeMs + delay);
                    }
                    if (testCmd != 1 && testRunning)
                    {
                        TestReport(new byte[] { 0x02, 0x01, 0x00, 0x00, (byte)failed.Count }.Concat(failed).ToArray());
                    }
                }
                testRunning = false;
                TestReport(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00 });
            });
            t.IsBackground = true;
            t.Start();
            return true;
        }

        private void TestReport(byte[] prms)
        {
            Action<byte, byte[]> host;
            lock (Sync)
            {
                Frame(false, true, 0x95, prms);
                host = Host;
            }
            if (host != null)
            {
                host(0x95, prms);
            }
        }

        #endregion
    }
}
