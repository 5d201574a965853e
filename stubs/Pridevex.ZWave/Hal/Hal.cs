// Stand-in for the outside library Pridevex.ZWave: the HAL entry of Pridevex.ZWave.ZWaveHAL (CustomLoader, its
// instance, the wake-up queue item QueueAction, the Basic Get toggle test), SendDataOperation and the poll
// scheduler. Everything is sent through the controller to the Z-Wave stick stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pridevex.ZWave.Actions;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Logging.LogPackets;
using Pridevex.ZWave.Stick;
using Pridevex.ZWave.ZWaveHAL.Actions;
using Pridevex.ZWave.ZWaveHAL.Operations;
using Pridevex.ZWave.ZWaveXml.Generated;

namespace Pridevex.ZWave.ZWaveHAL
{
    /// <summary>A command held back for a sleeping node until it wakes up.</summary>
    public class QueueAction
    {
        public QueueAction(Delegate actionHandler, object[] actionHandlerParameters, string progressInfo, bool canCancel, byte commandType, string actionName, int waitResponseTimeout)
        {
            ActionHandler = actionHandler;
            ActionHandlerParameters = actionHandlerParameters;
            ProgressInfo = progressInfo;
            CanCancel = canCancel;
            CommandType = commandType;
            ActionName = actionName;
            WaitResponseTimeout = waitResponseTimeout;
        }

        public Delegate ActionHandler { get; private set; }
        public object[] ActionHandlerParameters { get; private set; }
        public string ProgressInfo { get; private set; }
        public bool CanCancel { get; private set; }
        public byte CommandType { get; private set; }
        public string ActionName { get; private set; }
        /// <summary>Pause in ms after the command ran.</summary>
        public int WaitResponseTimeout { get; private set; }
    }

    public class CustomLoader
    {
        public CustomLoader()
        {
            Instance = new HALInstance();
            ControllerViewActions = new ControllerViewActions(Instance);
            NodesViewActions = new NodesViewActions(Instance);
            PollViewActions = new PollViewActions(Instance);
        }

        public HALInstance Instance { get; private set; }
        public ControllerViewActions ControllerViewActions { get; private set; }
        public NodesViewActions NodesViewActions { get; private set; }
        public PollViewActions PollViewActions { get; private set; }
    }

    /// <summary>State shared by the view actions: the controller in use, the wake-up queue callbacks, busy count.</summary>
    public class HALInstance
    {
        private int mBusy;
        private readonly Dictionary<byte, DateTime> mAwake = new Dictionary<byte, DateTime>();

        public HALInstance()
        {
            BasicGetToggleTestTask = new BasicGetToggleTestTask(this);
            ZWaveController.CommandReceived += OnCommandReceived;
        }

        public BasicGetToggleTestTask BasicGetToggleTestTask { get; private set; }

        /// <summary>True while a frame is being sent through this HAL.</summary>
        public bool IsBusy { get { return Volatile.Read(ref mBusy) > 0; } }

        public Action<byte, QueueAction> AddQueueCommandCallback { get; set; }
        public Action<byte, bool> ExecuteQueueCommandCallback { get; set; }
        public LogManager LogManager { get; set; }

        private IController mController;

        /// <summary>The controller of the last action while it is open, else the one opened last.</summary>
        public ZWaveController Controller
        {
            get { return (ZWaveController)(mController != null && mController.ConnectionStatus != ConnectionStatuses.Closed ? mController : ZWaveController.LastOpened); }
        }

        public void Use(IController controller)
        {
            if (controller != null)
            {
                mController = controller;
            }
        }

        public ActionResult Execute(SendDataOperation operation)
        {
            DateTime start = DateTime.Now;
            byte[] reply;
            operation.TxStatus = Send(Controller, operation.NodeId, operation.Data, operation.TxOptions, out reply);
            return new ActionResult(operation.TxStatus == TransmitStatuses.TRANSMIT_COMPLETE_OK ? ActionStates.STATE_RX_RESPONSE : ActionStates.STATE_FAIL, (int)(DateTime.Now - start).TotalMilliseconds);
        }

        public TransmitStatuses Send(IController controller, byte nodeId, byte[] data, TransmitOptions options, out byte[] reply)
        {
            Use(controller);
            Interlocked.Increment(ref mBusy);
            try
            {
                return ((ZWaveController)controller).SendData(nodeId, data, options, out reply);
            }
            finally
            {
                Interlocked.Decrement(ref mBusy);
            }
        }

        /// <summary>Whether a frame is expected to reach the node now (listening, FLiRS, overridden queue, or awake).</summary>
        public bool HearsNow(IDeviceInfo device)
        {
            lock (mAwake)
            {
                DateTime until;
                return device.IsListening || device.IsCommandQueueOverrided || (device.Security & 0x60) != 0 || (mAwake.TryGetValue(device.Id, out until) && DateTime.Now < until);
            }
        }

        /// <summary>Queues a command for a sleeping node through the program's queue.</summary>
        public void Queue(byte nodeId, QueueAction action)
        {
            Action<byte, QueueAction> add = AddQueueCommandCallback;
            if (add != null)
            {
                add(nodeId, action);
                Log(string.Format("{0} added to command queue for Node {1}.", action.ActionName, nodeId));
            }
        }

        public void Log(string message)
        {
            LogManager log = LogManager;
            if (log != null)
            {
                log.LogMessage(message);
            }
        }

        private void OnCommandReceived(ZWaveController controller, byte source, byte[] frame)
        {
            if (frame.Length >= 2 && frame[0] == 0x84 && frame[1] == 0x07)
            {
                lock (mAwake)
                {
                    mAwake[source] = DateTime.Now.AddSeconds(StickNode.AwakeSeconds);
                }
                Log(string.Format("Wake Up Notification from Node {0}.", source));
                Action<byte, bool> execute = ExecuteQueueCommandCallback;
                if (execute != null)
                {
                    execute(source, true);
                }
            }
        }
    }

    /// <summary>The Basic Get toggle test: each node is asked for its BASIC value and set to the opposite, round after round.</summary>
    public class BasicGetToggleTestTask
    {
        private readonly HALInstance mHal;
        private readonly List<byte> mNodes = new List<byte>();
        private Thread mThread;
        private volatile bool mOpen;

        public BasicGetToggleTestTask(HALInstance hal)
        {
            mHal = hal;
        }

        public bool IsOpen { get { return mOpen; } }

        public void RemoveNode(byte nodeId)
        {
            lock (mNodes)
            {
                mNodes.Remove(nodeId);
            }
        }

        public void Start(IController controller, IEnumerable<byte> nodeIds, int delayMs)
        {
            Stop();
            lock (mNodes)
            {
                mNodes.Clear();
                mNodes.AddRange(nodeIds);
            }
            mOpen = true;
            mThread = new Thread(() =>
            {
                while (mOpen)
                {
                    byte[] ids;
                    lock (mNodes)
                    {
                        ids = mNodes.ToArray();
                    }
                    foreach (byte id in ids.TakeWhile(i => mOpen))
                    {
                        byte[] reply;
                        TransmitStatuses st = mHal.Send(controller, id, new byte[] { 0x20, 0x02 }, TransmitOptions.Ack | TransmitOptions.AutoRoute | TransmitOptions.Explore, out reply);
                        if (st == TransmitStatuses.TRANSMIT_COMPLETE_OK && reply != null && reply.Length > 2 && reply[1] == 0x03)
                        {
                            byte was = reply[2];
                            byte next = (byte)(was == 0 ? 0xFF : 0x00);
                            st = mHal.Send(controller, id, new byte[] { 0x20, 0x01, next }, TransmitOptions.Ack | TransmitOptions.AutoRoute | TransmitOptions.Explore, out reply);
                            mHal.Log(string.Format("Toggle test: Node {0} BASIC {1:X2} -> {2:X2} ({3}).", id, was, next, st));
                        }
                        else
                        {
                            mHal.Log(string.Format("Toggle test: Node {0} gave no BASIC report ({1}).", id, st));
                        }
                    }
                    Thread.Sleep(Math.Max(delayMs, 10));
                }
            });
            mThread.IsBackground = true;
            mThread.Start();
        }

        public void Stop()
        {
            mOpen = false;
            if (mThread != null && mThread != Thread.CurrentThread)
            {
                mThread.Join();
            }
            mThread = null;
        }
    }
}

namespace Pridevex.ZWave.ZWaveHAL.Operations
{
    /// <summary>A BASIC SET to one node, run by CustomLoader.Instance.Execute.</summary>
    public class SendDataOperation
    {
        public SendDataOperation(LogManager logManager, byte nodeId, COMMAND_CLASS_BASIC.BASIC_SET command, TransmitOptions txOptions)
        {
            NodeId = nodeId;
            Data = command;
            TxOptions = txOptions;
            TimeoutMs = Defaults.DefaultSendTimeoutSec * 1000;
        }

        public byte NodeId { get; private set; }
        public byte[] Data { get; private set; }
        public TransmitOptions TxOptions { get; private set; }
        public int TimeoutMs { get; set; }
        public TransmitStatuses TxStatus { get; set; }
    }
}

namespace Pridevex.ZWave.ZWaveHAL.Polling
{
    /// <summary>A poll row of a node: times in seconds and the counters of its requests.</summary>
    public class PollDeviceInfo
    {
        public PollDeviceInfo(IDeviceInfo device)
        {
            Device = device;
        }

        public IDeviceInfo Device { get; private set; }
        public byte Id { get { return Device.Id; } }
        public string Type { get { return Device.Type; } }
        public int PollTime { get; set; }
        public int ReportTime { get; set; }
        public int Requests { get; set; }
        public int Failures { get; set; }
        public int MissingReports { get; set; }
        public int MaxCommandTime { get; set; }
        internal DateTime NextPoll;
    }

    /// <summary>Calls back each node whose poll and report times are above zero, every PollTime seconds, on one thread.</summary>
    public class PollManager
    {
        private Thread mThread;
        private volatile bool mRunning;

        public bool Start(IList<PollDeviceInfo> devices, Action<PollDeviceInfo> pollCallback)
        {
            Stop();
            if (!devices.Any(d => d.PollTime > 0 && d.ReportTime > 0))
            {
                return false;
            }
            foreach (PollDeviceInfo d in devices)
            {
                d.NextPoll = DateTime.Now;
            }
            mRunning = true;
            mThread = new Thread(() =>
            {
                while (mRunning)
                {
                    PollDeviceInfo[] due;
                    lock (devices)
                    {
                        due = devices.Where(d => d.PollTime > 0 && d.ReportTime > 0 && d.NextPoll <= DateTime.Now).ToArray();
                    }
                    foreach (PollDeviceInfo d in due.TakeWhile(x => mRunning))
                    {
                        d.NextPoll = DateTime.Now.AddSeconds(d.PollTime);
                        pollCallback(d);
                    }
                    Thread.Sleep(50);
                }
            });
            mThread.IsBackground = true;
            mThread.Start();
            return true;
        }

        public void Stop()
        {
            mRunning = false;
            if (mThread != null && mThread != Thread.CurrentThread)
            {
                mThread.Join();
            }
            mThread = null;
        }
    }
}
