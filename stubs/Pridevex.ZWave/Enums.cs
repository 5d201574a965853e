// Stand-in for the outside library Pridevex.ZWave: the enums of Pridevex.ZWave.Enums, Pridevex.ZWave.Actions and
// Pridevex.Enums. Names that the program spells two or three ways are aliases with equal values.
using System;

namespace Pridevex.Enums
{
    /// <summary>How the library reaches the controller.</summary>
    public enum LibraryModes
    {
        Usb,
        Socket
    }
}

namespace Pridevex.ZWave.Enums
{
    /// <summary>Z-Wave library type of a controller firmware (serial API library type byte).</summary>
    public enum Libraries : byte
    {
        NoLib = 0x00,
        LIB_CONTROLLER_STATIC = 0x01,
        LIB_CONTROLLER = 0x02,
        LIB_SLAVE_ENHANCED = 0x03,
        LIB_SLAVE = 0x04,
        LIB_INSTALLER = 0x05,
        LIB_SLAVE_ROUTING = 0x06,
        LIB_CONTROLLER_BRIDGE = 0x07,
        LIB_DUT = 0x08
    }

    public enum ConnectionStatuses
    {
        Closed,
        Opened,
        Connected
    }

    [Flags]
    public enum TransmitOptions : byte
    {
        None = 0x00,
        Ack = 0x01,
        TRANSMIT_OPTION_ACK = 0x01,
        LowPower = 0x02,
        TRANSMIT_OPTION_LOW_POWER = 0x02,
        AutoRoute = 0x04,
        TRANSMIT_OPTION_AUTO_ROUTE = 0x04,
        NoRoute = 0x10,
        TRANSMIT_OPTION_NO_ROUTE = 0x10,
        Explore = 0x20,
        TRANSMIT_OPTION_EXPLORE = 0x20,
        NoRetransmission = 0x40
    }

    public enum TransmitStatuses : byte
    {
        TRANSMIT_COMPLETE_OK = 0x00,
        TransmitComplete_OK = 0x00,
        TRANSMIT_COMPLETE_NO_ACK = 0x01,
        TransmitComplete_NoAck = 0x01,
        TRANSMIT_COMPLETE_FAIL = 0x02,
        TransmitComplete_Fail = 0x02,
        TRANSMIT_COMPLETE_NOT_IDLE = 0x03,
        TRANSMIT_COMPLETE_NOROUTE = 0x04,
        TRANSMIT_COMPLETE_VERIFIED_FALSE = 0x05,
        ResMissing = 0xFF
    }

    /// <summary>How a frame for a node is sent: at once, or held back (queued) while the node sleeps.</summary>
    public enum SubstituteModes
    {
        None,
        Delaying
    }

    [Flags]
    public enum NetworkRoleBits : byte
    {
        None = 0x00,
        SecondaryController = 0x01,
        OnOtherNetwork = 0x02,
        NodeIdServerPresent = 0x04,
        RealPrimary = 0x08,
        SuccessorID = 0x10,
        SucPending = 0x20
    }

    public enum RequestNeighborUpdateStatuses : byte
    {
        None = 0x00,
        Pending = 0x21,
        NodeNeighborUpdateStarted = 0x21,
        StartedNodeNeighborUpdateStatus = 0x21,
        Done = 0x22,
        NodeNeighborUpdateDone = 0x22,
        DoneNodeNeighborUpdateStatus = 0x22,
        Failed = 0x23,
        NodeNeighborUpdateFailed = 0x23,
        FailedNodeNeighborUpdateStatus = 0x23
    }

    /// <summary>Z-Wave Plus role type (ZWAVEPLUS_INFO report).</summary>
    public enum RoleTypes : byte
    {
        Central_Static_Controller = 0x00,
        Sub_Static_Controller = 0x01,
        Portable_Controller = 0x02,
        Reporting_Portable_Controller = 0x03,
        Portable_Slave = 0x04,
        Static_AoS = 0x05,
        Always_On_Sensor_SS = 0x06,
        Sleeping_Reporting_Slave_LSS = 0x07,
        None = 0xFF
    }

    public enum NodeStatuses
    {
        Unknown,
        Alive,
        Asleep,
        Dead,
        Failed,
        Added,
        Awake,
        Removed,
        Sleeping
    }

    public enum ControllerRoles
    {
        None,
        SUC,
        SIS
    }
}

namespace Pridevex.ZWave.Actions
{
    /// <summary>State an action ended in.</summary>
    public enum ActionStates
    {
        STATE_UNKNOWN,
        STATE_RX_RESPONSE,
        STATE_FAIL,
        Complete,
        CompleteWithTimeout,
        Error
    }
}
