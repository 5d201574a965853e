// Stand-in for the outside library Pridevex.Framework: Tools, the hex formatting and parsing the program
// prints and reads back (home id, node info bytes, "XX XX" firmware ids, CRCs) and small diagnostics.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace Pridevex.Framework
{
    public static class Tools
    {
        /// <summary>Two upper-case hex digits, e.g. 0x10 gives "10".</summary>
        public static string GetHex(byte value)
        {
            return value.ToString("X2");
        }

        /// <summary>Two-digit hex bytes separated by single spaces, e.g. {0x00, 0x86} gives "00 86".</summary>
        public static string GetHex(byte[] data)
        {
            if (data == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(data.Length * 3);
            for (int i = 0; i < data.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>Four hex digits without a separator, e.g. 0xA1B2 gives "A1B2"; FromHexString reads it back.</summary>
        public static string ToHexString(ushort value)
        {
            return value.ToString("X4");
        }

        /// <summary>Hex digits, two per byte, without separators, e.g. "0086" gives {0x00, 0x86}. Text that is
        /// not an even number of hex digits gives an empty array.</summary>
        public static byte[] FromHexString(string hex)
        {
            if (hex == null || hex.Length % 2 != 0)
            {
                return new byte[0];
            }
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                int hi = HexDigit(hex[2 * i]);
                int lo = HexDigit(hex[2 * i + 1]);
                if (hi < 0 || lo < 0)
                {
                    return new byte[0];
                }
                result[i] = (byte)((hi << 4) | lo);
            }
            return result;
        }

        private static int HexDigit(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            return -1;
        }

        [DllImport("winmm.dll")]
        private static extern uint timeBeginPeriod(uint period);

        /// <summary>Asks Windows for 1 ms timer resolution; other systems already time that finely.</summary>
        public static void StartHighPrecisionTimer()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                timeBeginPeriod(1);
            }
        }

        /// <summary>Writes a time-stamped line to the trace listeners; safe from any thread.</summary>
        public static void _writeDebugDiagnosticMessage(string message)
        {
            Trace.WriteLine(string.Format("{0:HH:mm:ss.fff} [{1}] {2}", CurrentDateTime, System.Threading.Thread.CurrentThread.ManagedThreadId, message));
        }

        public static DateTime CurrentDateTime
        {
            get { return DateTime.Now; }
        }
    }
}
