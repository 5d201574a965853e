// Stand-in for the outside library Pridevex.ZWave: the event arguments and delegates of Pridevex.ZWave.Events.
using System;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;

namespace Pridevex.ZWave.Events
{
    /// <summary>A report of a module-run reliability test (serial API 0x95).</summary>
    public class SerialApiTestEventArgs : EventArgs
    {
        public SerialApiTestEventArgs(byte testState, bool isRoundReport, byte[] roundFailedNodes, byte testNodeId, TransmitStatuses txStatus)
        {
            TestState = testState;
            IsRoundReport = isRoundReport;
            RoundFailedNodes = roundFailedNodes;
            TestNodeId = testNodeId;
            TxStatus = txStatus;
        }

        /// <summary>2 while results arrive; any other value when the test has ended.</summary>
        public byte TestState { get; private set; }
        public bool IsRoundReport { get; private set; }
        /// <summary>Nodes that failed in the round; null when all passed.</summary>
        public byte[] RoundFailedNodes { get; private set; }
        public byte TestNodeId { get; private set; }
        public TransmitStatuses TxStatus { get; private set; }
    }

    public delegate void SerialApiTestEventHandler(SerialApiTestEventArgs args);

    public class NodeStatusChangedEventArgs : EventArgs
    {
        public NodeStatusChangedEventArgs(byte sourceNodeId, NodeStatuses status)
        {
            SourceNodeId = sourceNodeId;
            Status = status;
        }

        public NodeStatuses Status { get; private set; }
        public byte SourceNodeId { get; private set; }
    }

    public delegate void NodeStatusChangedEventHandler(NodeStatusChangedEventArgs args);

    /// <summary>Raised when the controller's own data (role, node list, network role) has changed.</summary>
    public delegate void ControllerUpdatedEventHandler();

    /// <summary>The store asks the application for <paramref name="length"/> bytes at <paramref name="offset"/>.</summary>
    public delegate byte[] GetExternalStorageBufferEventHandler(uint offset, byte length);

    /// <summary>The store hands the application <paramref name="length"/> bytes to keep at <paramref name="offset"/>.</summary>
    public delegate void PutExternalStorageBufferEventHandler(uint offset, byte[] buffer, uint length);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(IDeviceInfo device)
        {
            Device = device;
        }

        public IDeviceInfo Device { get; private set; }
    }
}
