// Stand-in for the outside library Pridevex.ZWave: logging (Pridevex.ZWave.Logging, .Logging.LogPackets), the
// threaded binding list and the exception manager of Pridevex.ZWave.ZWaveHAL.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using Pridevex.ZWave.Logging;

namespace Pridevex.ZWave.Logging
{
    /// <summary>One traced frame between the program and the controller.</summary>
    public class LogPacket
    {
        public LogPacket(bool isPut, bool isRequest, DateTime time, string applicationString, string parameterString, byte[] payload)
        {
            IsPut = isPut;
            IsRequest = isRequest;
            Time = time;
            ApplicationString = applicationString;
            ParameterString = parameterString;
            Payload = payload;
        }

        /// <summary>True for a frame sent to the controller, false for one received.</summary>
        public bool IsPut { get; private set; }
        /// <summary>True for a request frame, false for a response.</summary>
        public bool IsRequest { get; private set; }
        public DateTime Time { get; private set; }
        public string ApplicationString { get; private set; }
        public string ParameterString { get; private set; }
        public byte[] Payload { get; private set; }
    }

    /// <summary>
    /// A BindingList whose ListChanged and AddingNew are raised on the thread of <see cref="Ctx"/> when it is set,
    /// so that lists changed on worker threads update bound controls on the UI thread.
    /// </summary>
    public class ThreadedBindingList<T> : BindingList<T>
    {
        public SynchronizationContext Ctx { get; set; }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            Raise(() => base.OnListChanged(e));
        }

        protected override void OnAddingNew(AddingNewEventArgs e)
        {
            Raise(() => base.OnAddingNew(e));
        }

        private void Raise(Action raise)
        {
            SynchronizationContext ctx = Ctx;
            if (ctx == null || SynchronizationContext.Current == ctx)
            {
                raise();
            }
            else
            {
                ctx.Send(state => raise(), null);
            }
        }
    }
}

namespace Pridevex.ZWave.Logging.LogPackets
{
    public delegate void LogPacketDelegate(LogPacket logPacket);

    /// <summary>Collects text log lines from any thread until the log view takes them with <see cref="Get"/>.</summary>
    public class LogManager
    {
        private readonly StringBuilder mText = new StringBuilder();

        public void LogMessage(string message)
        {
            Append(message);
        }

        public void LogOperationFailure(string message)
        {
            Append("Operation failed: " + message);
        }

        private void Append(string message)
        {
            lock (mText)
            {
                mText.Append(DateTime.Now.ToString("HH:mm:ss.fff")).Append(' ').Append(message).Append(Environment.NewLine);
            }
        }

        /// <summary>Returns the text logged since the last call ("" when none) and clears it.</summary>
        public string Get()
        {
            lock (mText)
            {
                string text = mText.ToString();
                mText.Clear();
                return text;
            }
        }
    }

    /// <summary>Buffers traced frames between the log view's ticks.</summary>
    public class LogPacketManager
    {
        private Queue<LogPacket> mPackets = new Queue<LogPacket>();
        private readonly object mLock = new object();

        public void AddLogPacket(LogPacket packet)
        {
            lock (mLock)
            {
                mPackets.Enqueue(packet);
            }
        }

        /// <summary>Returns the packets added since the last call; later packets go to a fresh queue.</summary>
        public Queue<LogPacket> Get()
        {
            lock (mLock)
            {
                Queue<LogPacket> packets = mPackets;
                mPackets = new Queue<LogPacket>();
                return packets;
            }
        }
    }
}

namespace Pridevex.ZWave.ZWaveHAL
{
    /// <summary>Hands exceptions met by library operations to the program's callback.</summary>
    public class ExceptionManager
    {
        public delegate void NotifyOnEceptionCallback(Exception exception);

        private readonly NotifyOnEceptionCallback mCallback;

        public ExceptionManager(NotifyOnEceptionCallback callback)
        {
            mCallback = callback;
        }

        public void RegisterException(Exception ex)
        {
            if (mCallback != null)
            {
                mCallback(ex);
            }
        }
    }
}
