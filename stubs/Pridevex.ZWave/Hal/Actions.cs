// Stand-in for the outside library Pridevex.ZWave: the HAL view actions of Pridevex.ZWave.ZWaveHAL.Actions
// (controller, nodes and poll views) and the firmware-update event arguments. They send serial-API requests
// and application frames through the controller to the Z-Wave stick stand-in and report what it answers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Pridevex.ZWave.Actions;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Events;
using Pridevex.ZWave.Logging.LogPackets;
using Pridevex.ZWave.Stick;

namespace Pridevex.ZWave.ZWaveHAL.Actions
{
    public class ActionsHAL
    {
        protected const TransmitOptions Tx = TransmitOptions.Ack | TransmitOptions.AutoRoute | TransmitOptions.Explore;
        protected readonly HALInstance Hal;
        protected LogManager LogManager;
        protected ExceptionManager ExceptionManager;
        protected XmlDataManager XmlDataManager;

        public ActionsHAL(HALInstance hal)
        {
            Hal = hal;
        }

        public void Initialize(LogManager logManager, ExceptionManager exceptionManager, XmlDataManager xmlDataManager)
        {
            LogManager = logManager;
            ExceptionManager = exceptionManager;
            XmlDataManager = xmlDataManager;
            Hal.LogManager = logManager;
        }

        protected TransmitStatuses Send(IController controller, byte nodeId, byte[] data, out byte[] reply)
        {
            return Hal.Send(controller, nodeId, data, Tx, out reply);
        }

        protected ZWaveController Use(IController controller)
        {
            Hal.Use(controller);
            return (ZWaveController)controller;
        }

        /// <summary>Sends a frame; a node that does not get it is an error.</summary>
        protected void SendFrame(IController controller, byte nodeId, byte[] data)
        {
            byte[] reply;
            TransmitStatuses status = Send(controller, nodeId, data, out reply);
            if (status != TransmitStatuses.TRANSMIT_COMPLETE_OK)
            {
                throw new InvalidOperationException(string.Format("Node {0} did not get the frame {1} ({2}).", nodeId, ZWaveStick.Hex(data), status));
            }
        }

        protected delegate void FrameHandler(IController controller, byte nodeId, byte[] data);
    }

    public class FirmwareMDGetEventArgs : EventArgs
    {
        public FirmwareMDGetEventArgs(byte[] manufacturerId, byte[] firmwareId, byte[] checksum)
        {
            ManufacturerId = manufacturerId;
            FirmwareId = firmwareId;
            Checksum = checksum;
        }

        public byte[] ManufacturerId { get; private set; }
        public byte[] FirmwareId { get; private set; }
        public byte[] Checksum { get; private set; }
    }

    public class FirmwareMDGetV3EventArgs : FirmwareMDGetEventArgs
    {
        public FirmwareMDGetV3EventArgs(byte[] manufacturerId, byte[] firmwareId, byte[] checksum, bool firmwareUpgradable, byte numOfFirmwareTargets, byte[] maxFragmentSize, List<byte[]> firmwareIds)
            : base(manufacturerId, firmwareId, checksum)
        {
            FirmwareUpgradable = firmwareUpgradable;
            NumOfFirmwareTargets = numOfFirmwareTargets;
            MaxFragmentSize = maxFragmentSize;
            FirmwareIds = firmwareIds;
        }

        public bool FirmwareUpgradable { get; private set; }
        public byte NumOfFirmwareTargets { get; private set; }
        public byte[] MaxFragmentSize { get; private set; }
        public List<byte[]> FirmwareIds { get; private set; }
    }

    public class FirmwareMDUpdateProgressChangedEventArgs : EventArgs
    {
        public FirmwareMDUpdateProgressChangedEventArgs(int minimum, int maximum, int current)
        {
            Minimum = minimum;
            Maximum = maximum;
            Current = current;
        }

        public int Minimum { get; private set; }
        public int Maximum { get; private set; }
        public int Current { get; private set; }
    }

    public class FirmwareMDUpdateCompletedEventArgs : EventArgs
    {
        public FirmwareMDUpdateCompletedEventArgs(byte status, int waitTime, string message)
        {
            Status = status;
            WaitTime = waitTime;
            Message = message;
        }

        /// <summary>Seconds until the device has restarted.</summary>
        public int WaitTime { get; private set; }
        public byte Status { get; private set; }
        public string Message { get; private set; }
    }

    public class FirmwareMetaDataErrorReceivedEventArgs : EventArgs
    {
        public FirmwareMetaDataErrorReceivedEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    /// <summary>Firmware update over the air (FIRMWARE_UPDATE_MD v2/v3), CRC-16, and sending frames to a node.</summary>
    public class ControllerViewActions : ActionsHAL
    {
        private volatile bool mCancel;

        public ControllerViewActions(HALInstance hal)
            : base(hal)
        {
        }

        public event EventHandler<FirmwareMDGetEventArgs> FirmwareMetaDataGetActionCompleted;
        public event EventHandler<FirmwareMDGetV3EventArgs> FirmwareMetaDataGetV3ActionCompleted;
        public event EventHandler<FirmwareMDUpdateProgressChangedEventArgs> FirmwareMetaDataUpdateProgressChanged;
        public event EventHandler<FirmwareMDUpdateCompletedEventArgs> FirmwareMetaDataUpdateCompleted;
        public event EventHandler<FirmwareMetaDataErrorReceivedEventArgs> FirmwareMetaDataErrorReceived;

        private delegate void GetHandler(IController controller, IDeviceInfo device);
        private delegate void UpdateHandler(IController controller, IDeviceInfo device, byte[] image, byte manufacturerIdHi, byte manufacturerIdLo, byte firmwareIdHi, byte firmwareIdLo, byte crcHi, byte crcLo);
        private delegate void UpdateV3Handler(IController controller, IDeviceInfo device, byte[] image, byte manufacturerIdHi, byte manufacturerIdLo, byte firmwareIdHi, byte firmwareIdLo, byte crcHi, byte crcLo, byte firmwareTarget, byte fragmentSizeHi, byte fragmentSizeLo);

        /// <summary>CRC-CCITT (poly 0x1021, init 0x1D0F) over the data.</summary>
        public ushort CalcCrc16(List<byte> data)
        {
            return StickNode.Crc16(0x1D0F, data);
        }

        /// <summary>Asks the node for its firmware meta data; for a node that sleeps the request is queued until it wakes.</summary>
        public void FirmwareMetaDataGetAction(IController controller, IDeviceInfo device)
        {
            Use(controller);
            if (!Hal.HearsNow(device))
            {
                Hal.Queue(device.Id, new QueueAction(new GetHandler(FirmwareMetaDataGetAction), new object[] { controller, device }, "Firmware Meta Data Get", true, 0, "Firmware Meta Data Get", 0));
                return;
            }
            byte[] r;
            TransmitStatuses status = Send(controller, device.Id, new byte[] { 0x7A, 0x01 }, out r);
            if (status != TransmitStatuses.TRANSMIT_COMPLETE_OK || r == null || r.Length < 8 || r[1] != 0x02)
            {
                Error(string.Format("Firmware Meta Data Get: no report from Node {0} ({1}).", device.Id, status));
                return;
            }
            byte[] manufacturer = { r[2], r[3] }, firmware = { r[4], r[5] }, checksum = { r[6], r[7] };
            if (r.Length >= 12)
            {
                List<byte[]> ids = new List<byte[]>();
                for (int i = 12; i + 1 < r.Length && ids.Count < r[9]; i += 2)
                {
                    ids.Add(new[] { r[i], r[i + 1] });
                }
                EventHandler<FirmwareMDGetV3EventArgs> h3 = FirmwareMetaDataGetV3ActionCompleted;
                if (h3 != null)
                {
                    h3(this, new FirmwareMDGetV3EventArgs(manufacturer, firmware, checksum, r[8] == 0xFF, r[9], new[] { r[10], r[11] }, ids));
                }
                return;
            }
            EventHandler<FirmwareMDGetEventArgs> h = FirmwareMetaDataGetActionCompleted;
            if (h != null)
            {
                h(this, new FirmwareMDGetEventArgs(manufacturer, firmware, checksum));
            }
        }

        public void FirmwareMetaDataUpdateAction(IController controller, IDeviceInfo device, byte[] image, byte manufacturerIdHi, byte manufacturerIdLo, byte firmwareIdHi, byte firmwareIdLo, byte crcHi, byte crcLo)
        {
            QueueAction later = new QueueAction(new UpdateHandler(FirmwareMetaDataUpdateAction), new object[] { controller, device, image, manufacturerIdHi, manufacturerIdLo, firmwareIdHi, firmwareIdLo, crcHi, crcLo }, "Firmware Update", true, 0, "Firmware Update", 0);
            Update(controller, device, image, new byte[] { 0x7A, 0x03, manufacturerIdHi, manufacturerIdLo, firmwareIdHi, firmwareIdLo, crcHi, crcLo }, 40, later);
        }

        public void FirmwareMetaDataUpdateV3Action(IController controller, IDeviceInfo device, byte[] image, byte manufacturerIdHi, byte manufacturerIdLo, byte firmwareIdHi, byte firmwareIdLo, byte crcHi, byte crcLo, byte firmwareTarget, byte fragmentSizeHi, byte fragmentSizeLo)
        {
            QueueAction later = new QueueAction(new UpdateV3Handler(FirmwareMetaDataUpdateV3Action), new object[] { controller, device, image, manufacturerIdHi, manufacturerIdLo, firmwareIdHi, firmwareIdLo, crcHi, crcLo, firmwareTarget, fragmentSizeHi, fragmentSizeLo }, "Firmware Update", true, 0, "Firmware Update", 0);
            Update(controller, device, image, new byte[] { 0x7A, 0x03, manufacturerIdHi, manufacturerIdLo, firmwareIdHi, firmwareIdLo, crcHi, crcLo, firmwareTarget, fragmentSizeHi, fragmentSizeLo }, (fragmentSizeHi << 8) | fragmentSizeLo, later);
        }

        public void FirmwareMetaDataUpdateCancel()
        {
            mCancel = true;
        }

        /// <summary>Sends the update request, then each fragment the node asks for, until the node reports its status.
        /// As with the device, the reports come after the action returned (the node's request report, then each
        /// fragment when the node asks for it, FragmentIntervalMs apart), so the update can be cancelled while it runs.</summary>
        private void Update(IController controller, IDeviceInfo device, byte[] image, byte[] request, int fragmentSize, QueueAction later)
        {
            Use(controller);
            if (!Hal.HearsNow(device))
            {
                Hal.Queue(device.Id, later);
                return;
            }
            mCancel = false;
            Thread transfer = new Thread(() => Transfer(controller, device, image, request, fragmentSize));
            transfer.IsBackground = true;
            transfer.Start();
        }

        /// <summary>Time between two fragments of an update (the node's request for the next one).</summary>
        public static int FragmentIntervalMs = 20;

        private void Transfer(IController controller, IDeviceInfo device, byte[] image, byte[] request, int fragmentSize)
        {
            byte[] r;
            TransmitStatuses status = Send(controller, device.Id, request, out r);
            if (status != TransmitStatuses.TRANSMIT_COMPLETE_OK || r == null || r.Length < 3 || r[1] != 0x04)
            {
                Error(string.Format("Firmware Update Request: no report from Node {0} ({1}).", device.Id, status));
                return;
            }
            if (r[2] != 0xFF)
            {
                // The node's refusal is its status for this update, reported as the end of it.
                Completed(r[2], 0, string.Format("Firmware Update Request refused by Node {0}: {1}", device.Id, r[2] == 0x00 ? "invalid combination of manufacturer id and firmware id." : r[2] == 0x01 ? "authentication expected." : r[2] == 0x02 ? "fragment size too large." : "firmware target not upgradable."));
                return;
            }
            int count = Math.Max(1, (image.Length + fragmentSize - 1) / Math.Max(fragmentSize, 1));
            int number = 1;
            while (true)
            {
                Thread.Sleep(FragmentIntervalMs);
                if (mCancel)
                {
                    Completed(0x01, 0, string.Format("Firmware update canceled after {0} of {1} fragments.", number - 1, count));
                    return;
                }
                bool last = number == count;
                List<byte> f = new List<byte> { 0x7A, 0x06, (byte)((last ? 0x80 : 0) | ((number >> 8) & 0x7F)), (byte)number };
                f.AddRange(image.Skip((number - 1) * fragmentSize).Take(fragmentSize));
                ushort crc = CalcCrc16(f);
                f.Add((byte)(crc >> 8));
                f.Add((byte)crc);
                status = Send(controller, device.Id, f.ToArray(), out r);
                EventHandler<FirmwareMDUpdateProgressChangedEventArgs> progress = FirmwareMetaDataUpdateProgressChanged;
                if (progress != null)
                {
                    progress(this, new FirmwareMDUpdateProgressChangedEventArgs(0, count, number));
                }
                if (status == TransmitStatuses.TRANSMIT_COMPLETE_OK && r != null && r.Length >= 5 && r[1] == 0x05)
                {
                    number = (r[3] << 8) | r[4];
                    continue;
                }
                if (status == TransmitStatuses.TRANSMIT_COMPLETE_OK && r != null && r.Length >= 5 && r[1] == 0x07)
                {
                    Completed(r[2], (r[3] << 8) | r[4], r[2] == 0xFF ? "Firmware update completed successfully." : r[2] == 0x00 ? "The device found a checksum error in the image." : "Download of the image failed.");
                    return;
                }
                Error(string.Format("Firmware Update: Node {0} did not answer fragment {1} of {2} ({3}).", device.Id, number, count, status));
                return;
            }
        }

        private void Completed(byte status, int waitTime, string message)
        {
            Hal.Log(message);
            EventHandler<FirmwareMDUpdateCompletedEventArgs> h = FirmwareMetaDataUpdateCompleted;
            if (h != null)
            {
                h(this, new FirmwareMDUpdateCompletedEventArgs(status, waitTime, message));
            }
        }

        private void Error(string message)
        {
            Hal.Log(message);
            EventHandler<FirmwareMetaDataErrorReceivedEventArgs> h = FirmwareMetaDataErrorReceived;
            if (h != null)
            {
                h(this, new FirmwareMetaDataErrorReceivedEventArgs(message));
            }
        }

        /// <summary>Sends a frame to the device; in Delaying mode a device that sleeps gets it queued until it wakes.</summary>
        public void SendDataWrapper(IController controller, IDeviceInfo device, byte[] data, SubstituteModes mode)
        {
            Use(controller);
            if (mode == SubstituteModes.Delaying && !Hal.HearsNow(device))
            {
                Hal.Queue(device.Id, new QueueAction(new FrameHandler(SendFrame), new object[] { controller, device.Id, data }, "Send Data", true, 0x13, "Send Data", 0));
                return;
            }
            byte[] reply;
            Send(controller, device.Id, data, out reply);
        }

        /// <summary>Sends a frame to a node; the answering frame goes to the log. In Delaying mode a sleeping node that missed it gets it queued.</summary>
        public TransmitStatuses SendCommand(IController controller, byte nodeId, byte[] data, SubstituteModes mode)
        {
            ZWaveController c = Use(controller);
            byte[] reply;
            TransmitStatuses status = Send(controller, nodeId, data, out reply);
            IDeviceInfo device = c.IncludedNodes.FirstOrDefault(d => d.Id == nodeId);
            if (status != TransmitStatuses.TRANSMIT_COMPLETE_OK && mode == SubstituteModes.Delaying && device != null && !device.IsListening && (device.Security & 0x60) == 0)
            {
                Hal.Queue(nodeId, new QueueAction(new FrameHandler(SendFrame), new object[] { controller, nodeId, data }, "Send Data", true, 0x13, "Send Data", 0));
            }
            return status;
        }
    }

    /// <summary>Node actions: inclusion, exclusion, node info, failed nodes, wake-up interval, SUC/SIS, NOP, switching.</summary>
    public class NodesViewActions : ActionsHAL
    {
        public NodesViewActions(HALInstance hal)
            : base(hal)
        {
        }

        public Action<byte, QueueAction> AddQueueCommandCallback
        {
            get { return Hal.AddQueueCommandCallback; }
            set { Hal.AddQueueCommandCallback = value; }
        }

        public Action<byte, bool> ExecuteQueueCommandCallback
        {
            get { return Hal.ExecuteQueueCommandCallback; }
            set { Hal.ExecuteQueueCommandCallback = value; }
        }

        /// <summary>Raised with the changed IDeviceInfo as sender.</summary>
        public event EventHandler ItemChanged;
        public event EventHandler<NodeEventArgs> NodeAdded;

        private delegate void WakeUpHandler(IController controller, IDeviceInfo device, int intervalSeconds);

        public IDeviceInfo AddNodeAction(IController controller)
        {
            return Include(controller, Use(controller).Stick.LearnTimeoutMs);
        }

        /// <summary>Waits a short while for a node to include, so that it returns periodically.</summary>
        public IDeviceInfo NetworkWideInclusionAction(IController controller)
        {
            return Include(controller, 2000);
        }

        private IDeviceInfo Include(IController controller, int timeoutMs)
        {
            ZWaveController c = Use(controller);
            StickNode node = c.Stick.AddNode(timeoutMs);
            if (node == null)
            {
                Hal.Log("Add Node: no node was included.");
                return null;
            }
            DeviceInfo d = c.ReadNode(node.Id, true);
            Replace(c, node.Id, d);
            c.RaiseNodeStatus(node.Id, NodeStatuses.Added);
            c.RaiseControllerUpdated();
            EventHandler<NodeEventArgs> h = NodeAdded;
            if (h != null)
            {
                h(this, new NodeEventArgs(d));
            }
            return d;
        }

        private static void Replace(ZWaveController c, byte id, DeviceInfo d)
        {
            List<IDeviceInfo> nodes = c.IncludedNodes.Where(x => x.Id != id).ToList();
            if (d != null)
            {
                nodes.Add(d);
            }
            c.IncludedNodes = nodes.OrderBy(x => x.Id).ToList();
        }

        private void Forget(ZWaveController c, byte id)
        {
            Replace(c, id, null);
            c.CommandClassesStore.Set(id, null);
            c.RoleTypesStore.Set(id, null);
            Hal.BasicGetToggleTestTask.RemoveNode(id);
            c.RaiseNodeStatus(id, NodeStatuses.Removed);
            c.RaiseControllerUpdated();
        }

        public byte RemoveNodeAction(IController controller)
        {
            ZWaveController c = Use(controller);
            byte id = c.Stick.RemoveNode();
            if (id != 0)
            {
                Forget(c, id);
            }
            Hal.Log(id != 0 ? string.Format("Node {0} removed from the network.", id) : "Remove Node: no node of this network was removed.");
            return id;
        }

        /// <summary>Asks the node for its node information; the refreshed device is raised through ItemChanged.</summary>
        public IDeviceInfo NodeInfoAction(IController controller, byte nodeId, IDeviceInfo device)
        {
            ZWaveController c = Use(controller);
            DeviceInfo d = c.ReadNode(nodeId, true);
            if (d == null || !d.Answered)
            {
                throw new InvalidOperationException(string.Format("Node {0} did not answer the node information request.", nodeId));
            }
            if (device != null)
            {
                d.Type = device.Type;
                d.CommandQueueOverrided = device.CommandQueueOverrided;
            }
            Replace(c, nodeId, d);
            EventHandler h = ItemChanged;
            if (h != null)
            {
                h(d, EventArgs.Empty);
            }
            return d;
        }

        public IDeviceInfo ReplaceFailedNodeAction(IController controller, byte nodeId)
        {
            ZWaveController c = Use(controller);
            StickNode node = c.Stick.ReplaceFailedNode(nodeId);
            if (node == null)
            {
                Hal.Log(string.Format("Replace Failed Node: Node {0} was not replaced.", nodeId));
                return null;
            }
            DeviceInfo d = c.ReadNode(nodeId, true);
            Replace(c, nodeId, d);
            c.RoleTypesStore.Set(nodeId, d.RoleType == RoleTypes.None ? null : new[] { (byte)d.RoleType });
            c.RaiseNodeStatus(nodeId, NodeStatuses.Added);
            return d;
        }

        public bool IsFailedNodeAction(IController controller, byte nodeId)
        {
            return Use(controller).Stick.IsFailedNode(nodeId);
        }

        public bool RemoveFailedNodeAction(IController controller, byte nodeId)
        {
            ZWaveController c = Use(controller);
            bool removed = c.Stick.RemoveFailedNode(nodeId);
            if (removed)
            {
                Forget(c, nodeId);
            }
            return removed;
        }

        /// <summary>Sets the interval at once when the node hears now; otherwise returns the command to queue until it wakes.</summary>
        public QueueAction SetWakeUpIntervalAction(IController controller, IDeviceInfo device, string progressMessage, int intervalSeconds)
        {
            Use(controller);
            if (Hal.HearsNow(device))
            {
                SendWakeUpInterval(controller, device, intervalSeconds);
                return null;
            }
            return new QueueAction(new WakeUpHandler(SendWakeUpInterval), new object[] { controller, device, intervalSeconds }, progressMessage, true, 0x13, "Set Wake Up Interval", 0);
        }

        private void SendWakeUpInterval(IController controller, IDeviceInfo device, int intervalSeconds)
        {
            SendFrame(controller, device.Id, new byte[] { 0x84, 0x04, (byte)(intervalSeconds >> 16), (byte)(intervalSeconds >> 8), (byte)intervalSeconds, controller.Id });
            Hal.Log(string.Format("Wake up interval of Node {0} set to {1} s.", device.Id, intervalSeconds));
        }

        /// <summary>Starts (start true) or stops the Basic Get toggle test on the devices.</summary>
        public void BasicGetAction(IController controller, IList<IDeviceInfo> devices, bool start, int delayMs)
        {
            Use(controller);
            if (start)
            {
                Hal.BasicGetToggleTestTask.Start(controller, devices.Where(d => d.Id != controller.Id).Select(d => d.Id).ToList(), delayMs);
            }
            else
            {
                Hal.BasicGetToggleTestTask.Stop();
            }
        }

        /// <summary>role 0 makes the device the SUC, 1 the SIS; any other value takes the role away.</summary>
        public void SetSucNodeId(IController controller, IDeviceInfo device, byte role)
        {
            ZWaveController c = Use(controller);
            if (!c.Stick.SetSucNodeId(device.Id, role < 2, role == 1))
            {
                throw new InvalidOperationException(string.Format("Node {0} cannot take the SUC/SIS role.", device.Id));
            }
            c.RaiseControllerUpdated();
        }

        public void NopAction(IController controller, byte nodeId, string errorMessage)
        {
            byte[] reply;
            if (Send(controller, nodeId, new byte[] { 0x00 }, out reply) != TransmitStatuses.TRANSMIT_COMPLETE_OK)
            {
                throw new InvalidOperationException(errorMessage);
            }
        }

        /// <summary>SWITCH_ALL ON/OFF to every device that supports it and hears now.</summary>
        public void SendSwitchOnOffAction(IController controller, IList<IDeviceInfo> devices, bool on)
        {
            foreach (IDeviceInfo d in devices.ToList().Where(x => x.Id != controller.Id && x.SupportedCommandClasses != null && x.SupportedCommandClasses.Contains((byte)0x27) && Hal.HearsNow(x)))
            {
                byte[] reply;
                Hal.Log(string.Format("Switch All {0} to Node {1}: {2}.", on ? "On" : "Off", d.Id, Send(controller, d.Id, new byte[] { 0x27, (byte)(on ? 0x04 : 0x05) }, out reply)));
            }
        }

        /// <summary>BASIC SET 0xFF/0x00 to each device; a device that sleeps gets it queued until it wakes.</summary>
        public void SendBasicSetOnOffAction(IController controller, IList<IDeviceInfo> devices, bool on)
        {
            byte[] frame = { 0x20, 0x01, (byte)(on ? 0xFF : 0x00) };
            foreach (IDeviceInfo d in devices.ToList())
            {
                if (Hal.HearsNow(d))
                {
                    byte[] reply;
                    Hal.Log(string.Format("Basic Set {0} to Node {1}: {2}.", on ? "On" : "Off", d.Id, Send(controller, d.Id, frame, out reply)));
                }
                else
                {
                    Hal.Queue(d.Id, new QueueAction(new FrameHandler(SendFrame), new object[] { controller, d.Id, frame }, "Basic Set", true, 0x13, on ? "Basic Set On" : "Basic Set Off", 0));
                }
            }
        }
    }

    public class PollViewActions : ActionsHAL
    {
        public PollViewActions(HALInstance hal)
            : base(hal)
        {
        }

        /// <summary>Sends the request and waits up to timeoutMs for a frame starting with expectedReport.</summary>
        public ActionResult RequestData(IController controller, byte nodeId, byte[] request, byte[] expectedReport, TransmitOptions txOptions, int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            byte[] reply;
            TransmitStatuses status;
            try
            {
                status = Hal.Send(controller, nodeId, request, txOptions, out reply);
            }
            catch (Exception ex)
            {
                if (ExceptionManager != null)
                {
                    ExceptionManager.RegisterException(ex);
                }
                return new ActionResult(ActionStates.Error, (int)watch.ElapsedMilliseconds);
            }
            if (status != TransmitStatuses.TRANSMIT_COMPLETE_OK)
            {
                return new ActionResult(ActionStates.Error, (int)watch.ElapsedMilliseconds);
            }
            if (reply != null && reply.Length >= expectedReport.Length && expectedReport.SequenceEqual(reply.Take(expectedReport.Length)))
            {
                return new ActionResult(ActionStates.Complete, (int)watch.ElapsedMilliseconds);
            }
            Thread.Sleep(Math.Max(0, timeoutMs - (int)watch.ElapsedMilliseconds));
            return new ActionResult(ActionStates.CompleteWithTimeout, (int)watch.ElapsedMilliseconds);
        }
    }
}
