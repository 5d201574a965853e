// Stand-in for the outside library Pridevex.ZWave: the controller and node descriptions of
// Pridevex.ZWave.Devices. The controller speaks the serial API to the Z-Wave stick stand-in (Stick/).
using System;
using System.Collections.Generic;
using System.Linq;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Events;
using Pridevex.ZWave.Stick;

namespace Pridevex.ZWave.Devices
{
    public interface IDeviceInfo
    {
        byte Id { get; }
        string Type { get; set; }
        bool IsListening { get; }
        bool IsCommandQueueOverrided { get; }
        bool CommandQueueOverrided { get; set; }
        bool IsVirtual { get; }
        byte Security { get; }
        byte Capability { get; }
        byte Reserved { get; }
        byte Generic { get; }
        byte Specific { get; }
        byte[] SupportedCommandClasses { get; }
        RoleTypes RoleType { get; }
    }

    public interface IController : IDisposable
    {
        byte Id { get; }
        byte[] HomeId { get; }
        string SerialPort { get; }
        ConnectionStatuses ConnectionStatus { get; }
        VersionInfo Version { get; }
        NetworkRoleBits NetworkRole { get; }
        List<IDeviceInfo> IncludedNodes { get; }
        CommandClassesStore CommandClassesStore { get; }
        CommandClassesStore RoleTypesStore { get; }
        event SerialApiTestEventHandler SerialApiTestEvent;
        event ControllerUpdatedEventHandler ControllerUpdated;
        event NodeStatusChangedEventHandler NodeStatusChanged;
        void Open(string port);
        void Close();
        void SendZWaveTest(byte testCmd, ushort txDelay, byte payloadLength, ushort iterations, TransmitOptions txOptions, byte nodeMaskLength, byte[] nodeMask);
        bool IsSupportedSerialApiCommand(byte functionId);
        bool FirmwareUpdateNvmInit();
        void FirmwareUpdateNvmSetNewImage(bool isNewImage);
        void FirmwareUpdateNvmWrite(int offset, short length, byte[] data);
        void SoftReset();
        RequestNeighborUpdateStatuses RequestNodeNeighborUpdate(byte nodeId);
        List<IDeviceInfo> GetNodes();
        byte[] GetRoutingInfo(byte nodeId, byte removeBad, byte removeNonRepeaters);
        void DeleteReturnRoute(byte nodeId);
        void AssignReturnRoute(byte sourceNodeId, byte destinationNodeId);
        /// <summary>Resets the controller to factory state (new home id, no nodes).</summary>
        void SetDefault();
        /// <summary>Stops a waiting add (0x4A), remove (0x4B) or replace-failed (0x63) request.</summary>
        void StopRequest(byte functionId);
    }

    public class VersionInfo
    {
        public VersionInfo(Libraries library, string version)
        {
            Library = library;
            Version = version;
        }

        public Libraries Library { get; private set; }
        public string Version { get; private set; }

        public override string ToString()
        {
            return Version + " " + Library;
        }
    }

    /// <summary>A node as the controller knows it: protocol info, command classes and role type.</summary>
    public class DeviceInfo : IDeviceInfo
    {
        public DeviceInfo(byte id, byte[] protocolInfo, byte[] commandClasses, RoleTypes roleType)
        {
            Id = id;
            Capability = protocolInfo[0];
            Security = protocolInfo[1];
            Reserved = protocolInfo[2];
            Basic = protocolInfo[3];
            Generic = protocolInfo[4];
            Specific = protocolInfo[5];
            SupportedCommandClasses = commandClasses;
            RoleType = roleType;
        }

        public byte Id { get; private set; }
        public string Type { get; set; }
        public bool IsListening { get { return (Capability & 0x80) != 0; } }
        public bool IsCommandQueueOverrided { get { return CommandQueueOverrided; } }
        public bool CommandQueueOverrided { get; set; }
        public bool IsVirtual { get { return false; } }
        public byte Security { get; private set; }
        public byte Capability { get; private set; }
        public byte Reserved { get; private set; }
        public byte Basic { get; private set; }
        public byte Generic { get; private set; }
        public byte Specific { get; private set; }
        public byte[] SupportedCommandClasses { get; private set; }
        public RoleTypes RoleType { get; private set; }
        /// <summary>Whether the node itself answered with its node information when this was read.</summary>
        public bool Answered { get; internal set; }

        /// <summary>Takes in what a new read of the node gave; the Type and queue override that the program set stay.</summary>
        internal void Refresh(DeviceInfo read)
        {
            Capability = read.Capability;
            Security = read.Security;
            Reserved = read.Reserved;
            Basic = read.Basic;
            Generic = read.Generic;
            Specific = read.Specific;
            SupportedCommandClasses = read.SupportedCommandClasses;
            RoleType = read.RoleType;
            Answered = read.Answered;
        }
    }

    /// <summary>
    /// What the program learned of each node (command classes, or the role type), kept in the program's external
    /// buffer through the two events: records [node id, length, bytes...] from the store's offset, ended by 0.
    /// </summary>
    public class CommandClassesStore
    {
        private readonly uint mOffset;
        private readonly int mSize;
        private readonly Dictionary<byte, byte[]> mEntries = new Dictionary<byte, byte[]>();
        private bool mSynced;

        public CommandClassesStore(uint offset, int size)
        {
            mOffset = offset;
            mSize = size;
        }

        public event GetExternalStorageBufferEventHandler GetExternalStorageBuffer;
        public event PutExternalStorageBufferEventHandler PutExternalStorageBuffer;

        public bool IsSupported(byte nodeId, byte commandClassKey)
        {
            byte[] classes = Get(nodeId);
            return classes != null && Array.IndexOf(classes, commandClassKey) >= 0;
        }

        /// <summary>The bytes kept for a node (read from the buffer when not known yet), or null.</summary>
        public byte[] Get(byte nodeId)
        {
            lock (mEntries)
            {
                if (!mEntries.ContainsKey(nodeId))
                {
                    Read(false);
                }
                byte[] value;
                return mEntries.TryGetValue(nodeId, out value) ? value : null;
            }
        }

        /// <summary>Keeps (or, with null, drops) what is known of a node and writes the store to the buffer.</summary>
        public void Set(byte nodeId, byte[] value)
        {
            lock (mEntries)
            {
                Sync();
                if (value == null)
                {
                    mEntries.Remove(nodeId);
                }
                else
                {
                    mEntries[nodeId] = value;
                }
                Save();
            }
        }

        /// <summary>Writes every record to the external buffer (records already there for other nodes are kept).</summary>
        public void Save()
        {
            PutExternalStorageBufferEventHandler put = PutExternalStorageBuffer;
            if (put == null)
            {
                return;
            }
            List<byte> buffer = new List<byte>();
            lock (mEntries)
            {
                Sync();
                foreach (KeyValuePair<byte, byte[]> e in mEntries.OrderBy(x => x.Key))
                {
                    if (buffer.Count + 3 + e.Value.Length <= mSize)
                    {
                        buffer.Add(e.Key);
                        buffer.Add((byte)e.Value.Length);
                        buffer.AddRange(e.Value);
                    }
                }
            }
            buffer.Add(0);
            put(mOffset, buffer.ToArray(), (uint)buffer.Count);
        }

        /// <summary>Reads the records of the external buffer; they replace what is known of those nodes.</summary>
        public void Load()
        {
            lock (mEntries)
            {
                Read(true);
            }
        }

        /// <summary>Once the program's buffer is reachable, takes in the records of nodes not known yet.</summary>
        private void Sync()
        {
            if (!mSynced && GetExternalStorageBuffer != null)
            {
                Read(false);
                mSynced = true;
            }
        }

        private void Read(bool bufferWins)
        {
            GetExternalStorageBufferEventHandler get = GetExternalStorageBuffer;
            if (get == null)
            {
                return;
            }
            List<byte> buffer = new List<byte>();
            for (int at = 0; at < mSize; at += 250)
            {
                buffer.AddRange(get((uint)(mOffset + at), (byte)Math.Min(250, mSize - at)));
            }
            for (int i = 0; i + 1 < buffer.Count && buffer[i] != 0 && i + 2 + buffer[i + 1] <= buffer.Count; i += 2 + buffer[i + 1])
            {
                if (bufferWins || !mEntries.ContainsKey(buffer[i]))
                {
                    mEntries[buffer[i]] = buffer.Skip(i + 2).Take(buffer[i + 1]).ToArray();
                }
            }
        }
    }

    /// <summary>The controller on a port of the Z-Wave stick stand-in.</summary>
    public class ZWaveController : IController
    {
        /// <summary>The controller most recently opened.</summary>
        public static ZWaveController LastOpened;
        /// <summary>Application frames (source node, frame) the stick sends on its own, e.g. a Wake Up Notification.</summary>
        public static event Action<ZWaveController, byte, byte[]> CommandReceived;

        private ZWaveStick mStick;
        private byte[] mCapabilities = new byte[32];

        public ZWaveController()
        {
            IncludedNodes = new List<IDeviceInfo>();
            CommandClassesStore = new CommandClassesStore(0, 1500);
            RoleTypesStore = new CommandClassesStore(1500, 500);
        }

        public byte Id { get; private set; }
        public byte[] HomeId { get; private set; }
        public string SerialPort { get; private set; }
        public ConnectionStatuses ConnectionStatus { get; private set; }
        public VersionInfo Version { get; private set; }
        public NetworkRoleBits NetworkRole { get; private set; }
        public List<IDeviceInfo> IncludedNodes { get; internal set; }
        public CommandClassesStore CommandClassesStore { get; private set; }
        public CommandClassesStore RoleTypesStore { get; private set; }

        public event SerialApiTestEventHandler SerialApiTestEvent;
        public event ControllerUpdatedEventHandler ControllerUpdated;
        public event NodeStatusChangedEventHandler NodeStatusChanged;

        public ZWaveStick Stick
        {
            get
            {
                if (mStick == null || ConnectionStatus == ConnectionStatuses.Closed)
                {
                    throw new InvalidOperationException("The port of the controller is not open.");
                }
                return mStick;
            }
        }

        /// <summary>Opens the port; when the stick does not answer on it the controller stays Closed.</summary>
        public void Open(string port)
        {
            ZWaveStick stick = ZWaveStick.Current;
            if (!stick.Answers(port))
            {
                ConnectionStatus = ConnectionStatuses.Closed;
                return;
            }
            mStick = stick;
            SerialPort = port;
            stick.Host = OnHost;
            Libraries library;
            string version = stick.GetVersion(out library);
            Version = new VersionInfo(library, version);
            byte id;
            HomeId = stick.MemoryGetId(out id);
            Id = id;
            mCapabilities = stick.GetCapabilities();
            NetworkRole = (NetworkRoleBits)stick.GetControllerCapabilities();
            ConnectionStatus = ConnectionStatuses.Opened;
            LastOpened = this;
            GetNodes();
        }

        public void Close()
        {
            if (mStick != null && mStick.Host == (Action<byte, byte[]>)OnHost)
            {
                mStick.Host = null;
            }
            ConnectionStatus = ConnectionStatuses.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Reads the node list, each node's protocol info, and the node info of those that hear now. A node already
        /// held keeps its object (and so the Type the program gave it) and takes in what was read.
        /// </summary>
        public List<IDeviceInfo> GetNodes()
        {
            List<IDeviceInfo> nodes = new List<IDeviceInfo>();
            foreach (byte id in Stick.GetInitData())
            {
                StickNode n = mStick.Node(id);
                DeviceInfo d = ReadNode(id, n != null && (n.Listening || n.Flirs != 0 || n.IsAwake));
                if (d != null)
                {
                    DeviceInfo known = IncludedNodes.Find(x => x.Id == id) as DeviceInfo;
                    if (known != null)
                    {
                        known.Refresh(d);
                    }
                    nodes.Add(known ?? d);
                }
            }
            IncludedNodes = nodes;
            return nodes;
        }

        /// <summary>A node's description from its protocol info, its node info (asked when askNode, else the store) and role type.</summary>
        public DeviceInfo ReadNode(byte id, bool askNode)
        {
            byte[] info = Stick.GetNodeProtocolInfo(id);
            if (info == null)
            {
                return null;
            }
            byte[] nif = askNode || id == Id ? Stick.RequestNodeInfo(id) : null;
            byte[] classes = nif != null ? nif.Skip(3).ToArray() : CommandClassesStore.Get(id);
            if (nif != null)
            {
                CommandClassesStore.Set(id, classes);
            }
            RoleTypes role = RoleTypes.None;
            byte[] reply;
            if (nif != null && id != Id && classes.Contains((byte)0x5E) && SendData(id, new byte[] { 0x5E, 0x01 }, out reply) == TransmitStatuses.TRANSMIT_COMPLETE_OK && reply != null && reply.Length > 3 && reply[1] == 0x02)
            {
                role = (RoleTypes)reply[3];
                RoleTypesStore.Set(id, new[] { reply[3] });
            }
            else if (RoleTypesStore.Get(id) != null)
            {
                role = (RoleTypes)RoleTypesStore.Get(id)[0];
            }
            return new DeviceInfo(id, info, classes, role) { Answered = nif != null };
        }

        /// <summary>Sends an application frame (ACK, auto route, explore); a listening node that gets nothing is reported Dead.</summary>
        public TransmitStatuses SendData(byte nodeId, byte[] data, out byte[] reply)
        {
            return SendData(nodeId, data, TransmitOptions.Ack | TransmitOptions.AutoRoute | TransmitOptions.Explore, out reply);
        }

        public TransmitStatuses SendData(byte nodeId, byte[] data, TransmitOptions options, out byte[] reply)
        {
            TransmitStatuses status = Stick.SendData(nodeId, data, options, out reply);
            StickNode node = mStick.Node(nodeId);
            if (status != TransmitStatuses.TRANSMIT_COMPLETE_OK && node != null)
            {
                RaiseNodeStatus(nodeId, node.Listening || node.Flirs != 0 ? NodeStatuses.Dead : NodeStatuses.Asleep);
            }
            return status;
        }

        internal void RaiseNodeStatus(byte nodeId, NodeStatuses status)
        {
            NodeStatusChangedEventHandler h = NodeStatusChanged;
            if (h != null)
            {
                h(new NodeStatusChangedEventArgs(nodeId, status));
            }
        }

        internal void RaiseControllerUpdated()
        {
            NetworkRole = (NetworkRoleBits)Stick.GetControllerCapabilities();
            HomeId = Stick.MemoryGetId(out byte id);
            ControllerUpdatedEventHandler h = ControllerUpdated;
            if (h != null)
            {
                h();
            }
        }

        private void OnHost(byte func, byte[] p)
        {
            if (func == 0x95)
            {
                SerialApiTestEventHandler h = SerialApiTestEvent;
                if (h != null)
                {
                    h(new SerialApiTestEventArgs(p[0], p[1] == 1, p[4] == 0 ? null : p.Skip(5).Take(p[4]).ToArray(), p[2], (TransmitStatuses)p[3]));
                }
            }
            else if (func == 0x04)
            {
                byte[] frame = p.Skip(3).Take(p[2]).ToArray();
                if (frame.Length >= 2 && frame[0] == 0x84 && frame[1] == 0x07)
                {
                    RaiseNodeStatus(p[1], NodeStatuses.Awake);
                }
                Action<ZWaveController, byte, byte[]> h = CommandReceived;
                if (h != null)
                {
                    h(this, p[1], frame);
                }
            }
        }

        public void SendZWaveTest(byte testCmd, ushort txDelay, byte payloadLength, ushort iterations, TransmitOptions txOptions, byte nodeMaskLength, byte[] nodeMask)
        {
            Stick.SendTest(testCmd, txDelay, payloadLength, iterations, txOptions, nodeMask.Take(nodeMaskLength).ToArray());
        }

        public bool IsSupportedSerialApiCommand(byte functionId)
        {
            return functionId > 0 && (mCapabilities[(functionId - 1) / 8] & (1 << ((functionId - 1) % 8))) != 0;
        }

        public bool FirmwareUpdateNvmInit()
        {
            return Stick.FirmwareUpdateNvmInit();
        }

        public void FirmwareUpdateNvmSetNewImage(bool isNewImage)
        {
            if (!Stick.FirmwareUpdateNvmSetNewImage(isNewImage))
            {
                throw new InvalidOperationException("The firmware image in the NVM is not complete.");
            }
        }

        public void FirmwareUpdateNvmWrite(int offset, short length, byte[] data)
        {
            if (!Stick.FirmwareUpdateNvmWrite(offset, data.Take(length).ToArray()))
            {
                throw new InvalidOperationException(string.Format("NVM write of {0} bytes at {1} failed.", length, offset));
            }
        }

        public void SoftReset()
        {
            Stick.SoftReset();
        }

        public RequestNeighborUpdateStatuses RequestNodeNeighborUpdate(byte nodeId)
        {
            return Stick.RequestNodeNeighborUpdate(nodeId);
        }

        public byte[] GetRoutingInfo(byte nodeId, byte removeBad, byte removeNonRepeaters)
        {
            return Stick.GetRoutingTableLine(nodeId, removeBad != 0, removeNonRepeaters != 0);
        }

        public void DeleteReturnRoute(byte nodeId)
        {
            if (!Stick.DeleteReturnRoute(nodeId))
            {
                throw new InvalidOperationException(string.Format("Delete return route: node {0} did not answer.", nodeId));
            }
        }

        public void AssignReturnRoute(byte sourceNodeId, byte destinationNodeId)
        {
            if (!Stick.AssignReturnRoute(sourceNodeId, destinationNodeId))
            {
                throw new InvalidOperationException(string.Format("Assign return route {0} -> {1}: node {0} did not answer.", sourceNodeId, destinationNodeId));
            }
        }

        public void SetDefault()
        {
            Stick.SetDefault();
            GetNodes();
            RaiseControllerUpdated();
        }

        public void StopRequest(byte functionId)
        {
            if (mStick != null)
            {
                mStick.Stop(functionId);
            }
        }
    }
}
