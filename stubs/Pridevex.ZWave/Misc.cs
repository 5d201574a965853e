// Stand-in for the outside library Pridevex.ZWave: Defaults, ActionResult, RequestTimeoutException and the
// generated command-class classes the program names.
using System;
using Pridevex.ZWave.Actions;

namespace Pridevex.ZWave
{
    public static class Defaults
    {
        /// <summary>Seconds a send waits for its answer.</summary>
        public const byte DefaultSendTimeoutSec = 10;
    }
}

namespace Pridevex.ZWave.Actions
{
    /// <summary>The outcome of an action run on the controller.</summary>
    public class ActionResult
    {
        public ActionResult(ActionStates state, int commandTimeMs)
        {
            State = state;
            CommandTimeMs = commandTimeMs;
        }

        public ActionStates State { get; private set; }
        /// <summary>Duration of the request in ms.</summary>
        public int CommandTimeMs { get; private set; }
    }
}

namespace Pridevex.ZWave.Exceptions
{
    /// <summary>Thrown when a request to the controller gets no answer in time.</summary>
    public class RequestTimeoutException : Exception
    {
        public RequestTimeoutException(string message) : base(message)
        {
        }
    }
}

namespace Pridevex.ZWave.ZWaveXml.Generated
{
    public class COMMAND_CLASS_BASIC
    {
        public const byte ID = 0x20;

        /// <summary>Basic Set frame: 0x20 0x01 value.</summary>
        public class BASIC_SET
        {
            public const byte ID = 0x01;
            public byte value;

            public static implicit operator byte[](BASIC_SET command)
            {
                return new byte[] { COMMAND_CLASS_BASIC.ID, ID, command.value };
            }
        }
    }

    public class COMMAND_CLASS_FIRMWARE_UPDATE_MD_V2
    {
        public const byte ID = 0x7A;
    }
}
