// Stand-in for the Z-Wave USB stick (a device): one node of the stick's network (or one end point of a
// multi-channel node). It keeps what it is sent (BASIC/switch level, configuration parameters, association
// groups, wake-up interval, firmware image) and answers GETs from that state with a REPORT frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Pridevex.ZWave.Enums;

namespace Pridevex.ZWave.Stick
{
    public class StickNode
    {
        public byte Id;
        public byte Basic = 0x04;
        public byte Generic;
        public byte Specific;
        public bool Listening = true;
        /// <summary>FLiRS bits as the program reads them: 0x20 = 1000 ms, 0x40 = 250 ms.</summary>
        public byte Flirs;
        public bool IsController;
        public RoleTypes RoleType = RoleTypes.None;
        public List<byte> CommandClasses = new List<byte>();
        /// <summary>Nodes within radio reach (physical; the controller learns them on inclusion and neighbour update).</summary>
        public List<byte> Neighbours = new List<byte>();
        public List<StickNode> EndPoints = new List<StickNode>();
        /// <summary>A dead node answers nothing.</summary>
        public bool Dead;

        public byte Level;
        public byte SwitchAllMode = 0xFF;
        public Dictionary<byte, byte[]> Config = new Dictionary<byte, byte[]>();
        public Dictionary<byte, byte[]> ConfigDefaults = new Dictionary<byte, byte[]>();
        public byte Groups = 1;
        public byte MaxNodes = 5;
        public Dictionary<byte, List<byte>> Associations = new Dictionary<byte, List<byte>>();
        /// <summary>Multi-channel association members as (node, end point) pairs per group.</summary>
        public Dictionary<byte, List<byte[]>> EndPointAssociations = new Dictionary<byte, List<byte[]>>();
        public int WakeUpInterval;
        public byte WakeUpNodeId;
        public DateTime AwakeUntil = DateTime.MinValue;
        public DateTime NextWakeUp = DateTime.MaxValue;
        public DateTime RestartUntil = DateTime.MinValue;
        public List<byte> ReturnRoutes = new List<byte>();

        public byte[] ManufacturerId = new byte[2];
        public byte[] ProductType = new byte[2];
        public byte[] ProductId = new byte[2];
        public byte[] FirmwareId = new byte[2];
        public List<byte[]> FirmwareTargets = new List<byte[]>();
        public byte[] Checksum;
        public byte[] Image = new byte[0];
        public bool Upgradable = true;
        public byte FirmwareMdVersion = 2;
        public int MaxFragmentSize = 40;
        public int RestartSeconds;

        // Firmware download in progress: expected checksum, target, fragment size, received bytes, next report number.
        private byte[] fwChecksum;
        private int fwFragmentSize;
        private List<byte> fwData;
        private int fwNext;

        /// <summary>Seconds a woken sleeping node stays awake after the last frame it received.</summary>
        public static int AwakeSeconds = 10;

        public bool IsAwake { get { return DateTime.Now < AwakeUntil; } }

        /// <summary>Whether a frame sent now reaches the node.</summary>
        public bool Reachable
        {
            get { return !Dead && DateTime.Now >= RestartUntil && (Listening || Flirs != 0 || IsAwake); }
        }

        /// <summary>Capability byte of the protocol info: listening, routing, 40k speed, protocol version 3.</summary>
        public byte Capability { get { return (byte)((Listening ? 0x80 : 0) | 0x40 | 0x10 | 0x03); } }

        /// <summary>Security byte of the protocol info: FLiRS bits, specific-device and controller bits.</summary>
        public byte Security { get { return (byte)(Flirs | 0x04 | (IsController ? 0x02 : 0)); } }

        public bool Supports(byte cc)
        {
            return CommandClasses.Contains(cc) || (cc == 0x20 && !IsController);
        }

        public static StickNode FromXml(XElement e)
        {
            StickNode n = new StickNode();
            n.Id = ByteAttr(e, "Id", 0);
            n.Basic = ByteAttr(e, "Basic", 0x04);
            n.Generic = ByteAttr(e, "Generic", 0);
            n.Specific = ByteAttr(e, "Specific", 0);
            n.Listening = (string)e.Attribute("Listening") != "false";
            string flirs = (string)e.Attribute("Flirs");
            n.Flirs = (byte)(flirs == "1000" ? 0x20 : flirs == "250" ? 0x40 : 0);
            if (e.Attribute("RoleType") != null)
            {
                n.RoleType = (RoleTypes)Enum.Parse(typeof(RoleTypes), (string)e.Attribute("RoleType"));
            }
            n.CommandClasses = Hex((string)e.Attribute("CommandClasses")).ToList();
            n.Neighbours = ((string)e.Attribute("Neighbours") ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(byte.Parse).ToList();
            n.Dead = (string)e.Attribute("Dead") == "true";
            n.Level = ByteAttr(e, "Level", 0);
            n.Groups = ByteAttr(e, "Groups", 1);
            n.MaxNodes = ByteAttr(e, "MaxNodes", 5);
            n.WakeUpInterval = (int?)e.Attribute("WakeUpInterval") ?? 0;
            n.ManufacturerId = Hex((string)e.Attribute("ManufacturerId") ?? "0000");
            n.ProductType = Hex((string)e.Attribute("ProductType") ?? "0000");
            n.ProductId = Hex((string)e.Attribute("ProductId") ?? "0000");
            n.FirmwareId = Hex((string)e.Attribute("FirmwareId") ?? "0000");
            n.FirmwareTargets = e.Elements("Target").Select(t => Hex((string)t.Attribute("FirmwareId"))).ToList();
            n.FirmwareMdVersion = ByteAttr(e, "FirmwareMdVersion", 2);
            n.Upgradable = (string)e.Attribute("Upgradable") != "false";
            n.MaxFragmentSize = (int?)e.Attribute("MaxFragmentSize") ?? 40;
            n.RestartSeconds = (int?)e.Attribute("RestartSeconds") ?? 0;
            n.Checksum = e.Attribute("Checksum") != null ? Hex((string)e.Attribute("Checksum")) : Crc(n.Image);
            foreach (XElement p in e.Elements("Param"))
            {
                byte number = byte.Parse((string)p.Attribute("Number"));
                int size = (int?)p.Attribute("Size") ?? 1;
                long value = (long?)p.Attribute("Value") ?? 0;
                byte[] bytes = new byte[size];
                for (int i = 0; i < size; i++)
                {
                    bytes[i] = (byte)(value >> (8 * (size - 1 - i)));
                }
                n.Config[number] = bytes;
                n.ConfigDefaults[number] = bytes;
            }
            byte ep = 1;
            foreach (XElement x in e.Elements("EndPoint"))
            {
                StickNode end = FromXml(x);
                end.Id = ep++;
                n.EndPoints.Add(end);
            }
            return n;
        }

        private static byte ByteAttr(XElement e, string name, byte fallback)
        {
            string s = (string)e.Attribute(name);
            if (s == null)
            {
                return fallback;
            }
            return name == "Id" || name == "Groups" || name == "MaxNodes" || name == "Level" ? byte.Parse(s) : byte.Parse(s, NumberStyles.HexNumber);
        }

        public static byte[] Hex(string s)
        {
            s = (s ?? "").Replace(" ", "").Replace(",", "");
            byte[] b = new byte[s.Length / 2];
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = byte.Parse(s.Substring(i * 2, 2), NumberStyles.HexNumber);
            }
            return b;
        }

        /// <summary>CRC-CCITT (poly 0x1021, init 0x1D0F), high byte first, as Z-Wave firmware update uses it.</summary>
        public static byte[] Crc(IEnumerable<byte> data)
        {
            ushort crc = Crc16(0x1D0F, data);
            return new[] { (byte)(crc >> 8), (byte)crc };
        }

        public static ushort Crc16(ushort crc, IEnumerable<byte> data)
        {
            foreach (byte b in data)
            {
                for (int bit = 7; bit >= 0; bit--)
                {
                    bool xor = ((crc >> 15) & 1) != (((b >> bit) & 1));
                    crc = (ushort)(crc << 1);
                    if (xor)
                    {
                        crc ^= 0x1021;
                    }
                }
            }
            return crc;
        }

        /// <summary>The NODE_INFO the node holds: basic, generic, specific, then its command classes.</summary>
        public byte[] NodeInfo()
        {
            return new[] { Basic, Generic, Specific }.Concat(CommandClasses).ToArray();
        }

        /// <summary>Handles one application frame sent to the node; returns the answering frame, or null.</summary>
        public byte[] Handle(byte[] f, byte sourceNodeId)
        {
            if (f == null || f.Length == 0 || f[0] == 0x00)
            {
                return null;
            }
            if (f.Length < 2 || !Supports(f[0]))
            {
                return null;
            }
            byte cc = f[0], cmd = f[1];
            switch (cc)
            {
                case 0x20:
                case 0x25:
                case 0x26:
                    if (cmd == 0x01 && f.Length > 2)
                    {
                        // Multilevel Switch Set (0x26) is clamped to 0x63, so 0xFF is stored as
                        // 0x63. A Z-Wave device instead treats 0xFF as "on" and restores its most
                        // recent non-zero level. The stub also ignores a version 2 dimming
                        // duration byte after the value and sets the level at once. Basic (0x20)
                        // and Binary Switch (0x25) store the byte exactly as sent.
                        Level = cc == 0x26 ? Math.Min(f[2], (byte)0x63) : f[2];
                        return null;
                    }
                    return cmd == 0x02 ? new byte[] { cc, 0x03, Level } : null;
                case 0x27:
                    if (cmd == 0x01 && f.Length > 2)
                    {
                        SwitchAllMode = f[2];
                    }
                    else if (cmd == 0x02)
                    {
                        return new byte[] { cc, 0x03, SwitchAllMode };
                    }
                    else if (cmd == 0x04 && (SwitchAllMode == 0xFF || SwitchAllMode == 0x02))
                    {
                        Level = 0xFF;
                    }
                    else if (cmd == 0x05 && (SwitchAllMode == 0xFF || SwitchAllMode == 0x01))
                    {
                        Level = 0x00;
                    }
                    return null;
                case 0x70:
                    return Configuration(f);
                case 0x85:
                case 0x8E:
                    return Association(f);
                case 0x84:
                    return WakeUp(f);
                case 0x72:
                    return cmd == 0x04 ? new byte[] { cc, 0x05 }.Concat(ManufacturerId).Concat(ProductType).Concat(ProductId).ToArray() : null;
                case 0x60:
                    return MultiChannel(f, sourceNodeId);
                case 0x7A:
                    return Firmware(f);
                case 0x5E:
                    // Only the role type comes from the node. The Z-Wave Plus version (1), the
                    // node type (0x00) and both installer and user icon types (zero) are fixed
                    // here, unlike a device, which reports its own values.
                    return cmd == 0x01 ? new byte[] { 0x5E, 0x02, 0x01, (byte)RoleType, 0x00, 0x00, 0x00, 0x00, 0x00 } : null;
            }
            return null;
        }

        private byte[] Configuration(byte[] f)
        {
            if (f[1] == 0x04 && f.Length >= 4)
            {
                int size = f[3] & 0x07;
                if ((f[3] & 0x80) != 0 && ConfigDefaults.ContainsKey(f[2]))
                {
                    Config[f[2]] = ConfigDefaults[f[2]];
                }
                else if (f.Length >= 4 + size)
                {
                    Config[f[2]] = f.Skip(4).Take(size).ToArray();
                }
                return null;
            }
            if (f[1] == 0x05 && f.Length >= 3 && Config.ContainsKey(f[2]))
            {
                byte[] v = Config[f[2]];
                return new byte[] { 0x70, 0x06, f[2], (byte)v.Length }.Concat(v).ToArray();
            }
            return null;
        }

        private byte[] Association(byte[] f)
        {
            byte cc = f[0], cmd = f[1];
            byte group = f.Length > 2 ? f[2] : (byte)0;
            List<byte> ids = new List<byte>();
            List<byte[]> pairs = new List<byte[]>();
            int i = 3;
            for (; i < f.Length && !(cc == 0x8E && f[i] == 0x00); i++)
            {
                ids.Add(f[i]);
            }
            for (i++; cc == 0x8E && i + 1 < f.Length; i += 2)
            {
                pairs.Add(new[] { f[i], f[i + 1] });
            }
            if (cmd == 0x05)
            {
                return new byte[] { cc, 0x06, Groups };
            }
            if (cmd == 0x01 && group >= 1 && group <= Groups)
            {
                List<byte> members = Members(group);
                List<byte[]> endMembers = EndMembers(group);
                foreach (byte id in ids.Where(id => !members.Contains(id)))
                {
                    if (members.Count + endMembers.Count < MaxNodes)
                    {
                        members.Add(id);
                    }
                }
                foreach (byte[] p in pairs.Where(p => !endMembers.Any(m => m[0] == p[0] && m[1] == p[1])))
                {
                    if (members.Count + endMembers.Count < MaxNodes)
                    {
                        endMembers.Add(p);
                    }
                }
                return null;
            }
            if (cmd == 0x02 && group >= 1 && group <= Groups)
            {
                List<byte> r = new List<byte> { cc, 0x03, group, MaxNodes, 0x00 };
                r.AddRange(Members(group));
                if (cc == 0x8E && EndMembers(group).Count > 0)
                {
                    r.Add(0x00);
                    r.AddRange(EndMembers(group).SelectMany(p => p));
                }
                return r.ToArray();
            }
            if (cmd == 0x04)
            {
                for (byte g = 1; g <= Groups; g++)
                {
                    if (group != 0 && g != group)
                    {
                        continue;
                    }
                    if (ids.Count == 0 && pairs.Count == 0)
                    {
                        Members(g).Clear();
                        EndMembers(g).Clear();
                    }
                    Members(g).RemoveAll(ids.Contains);
                    EndMembers(g).RemoveAll(m => pairs.Any(p => p[0] == m[0] && p[1] == m[1]));
                }
            }
            return null;
        }

        private List<byte> Members(byte group)
        {
            if (!Associations.ContainsKey(group))
            {
                Associations[group] = new List<byte>();
            }
            return Associations[group];
        }

        private List<byte[]> EndMembers(byte group)
        {
            if (!EndPointAssociations.ContainsKey(group))
            {
                EndPointAssociations[group] = new List<byte[]>();
            }
            return EndPointAssociations[group];
        }

        private byte[] WakeUp(byte[] f)
        {
            if (f[1] == 0x04 && f.Length >= 6)
            {
                WakeUpInterval = (f[2] << 16) | (f[3] << 8) | f[4];
                WakeUpNodeId = f[5];
                NextWakeUp = WakeUpInterval > 0 ? DateTime.Now.AddSeconds(WakeUpInterval) : DateTime.MaxValue;
                return null;
            }
            if (f[1] == 0x05)
            {
                return new byte[] { 0x84, 0x06, (byte)(WakeUpInterval >> 16), (byte)(WakeUpInterval >> 8), (byte)WakeUpInterval, WakeUpNodeId };
            }
            if (f[1] == 0x08)
            {
                AwakeUntil = DateTime.MinValue;
            }
            return null;
        }

        private byte[] MultiChannel(byte[] f, byte sourceNodeId)
        {
            if (f[1] == 0x07)
            {
                // The first byte of the End Point Report is always 0x00. A Multi Channel device
                // sets its "identical" bit when all its end points are alike, but this stub never
                // sets it, whatever the end points hold.
                return new byte[] { 0x60, 0x08, 0x00, (byte)EndPoints.Count };
            }
            if (f[1] == 0x09 && f.Length > 2 && f[2] >= 1 && f[2] <= EndPoints.Count)
            {
                StickNode end = EndPoints[f[2] - 1];
                return new byte[] { 0x60, 0x0A, f[2], end.Generic, end.Specific }.Concat(end.CommandClasses).ToArray();
            }
            if (f[1] == 0x06 && f.Length > 3)
            {
                // Multi-instance encapsulation (v1): instance, then the inner frame.
                byte[] reply = EndPointHandle(f[2], f.Skip(3).ToArray(), sourceNodeId);
                return reply == null ? null : new byte[] { 0x60, 0x06, f[2] }.Concat(reply).ToArray();
            }
            if (f[1] == 0x0D && f.Length > 4)
            {
                byte src = f[2], dst = f[3];
                byte[] inner = f.Skip(4).ToArray();
                if ((dst & 0x80) != 0)
                {
                    // Bit addressing: bit k of the low 7 bits is end point k+1; no answer is sent.
                    for (int k = 0; k < 7; k++)
                    {
                        if ((dst & (1 << k)) != 0)
                        {
                            EndPointHandle((byte)(k + 1), inner, sourceNodeId);
                        }
                    }
                    return null;
                }
                byte[] reply = EndPointHandle(dst, inner, sourceNodeId);
                return reply == null ? null : new byte[] { 0x60, 0x0D, dst, src }.Concat(reply).ToArray();
            }
            return null;
        }

        private byte[] EndPointHandle(byte endPoint, byte[] inner, byte sourceNodeId)
        {
            if (endPoint == 0)
            {
                return Handle(inner, sourceNodeId);
            }
            return endPoint <= EndPoints.Count ? EndPoints[endPoint - 1].Handle(inner, sourceNodeId) : null;
        }

        private byte[] Firmware(byte[] f)
        {
            byte cmd = f[1];
            if (cmd == 0x01)
            {
                List<byte> r = new List<byte> { 0x7A, 0x02 };
                r.AddRange(ManufacturerId);
                r.AddRange(FirmwareId);
                r.AddRange(Checksum);
                if (FirmwareMdVersion >= 3)
                {
                    r.Add((byte)(Upgradable ? 0xFF : 0x00));
                    r.Add((byte)FirmwareTargets.Count);
                    r.Add((byte)(MaxFragmentSize >> 8));
                    r.Add((byte)MaxFragmentSize);
                    r.AddRange(FirmwareTargets.SelectMany(t => t));
                }
                return r.ToArray();
            }
            if (cmd == 0x03 && f.Length >= 8)
            {
                byte target = f.Length >= 9 ? f[8] : (byte)0;
                int fragment = f.Length >= 11 ? (f[9] << 8) | f[10] : MaxFragmentSize;
                byte[] expectedId = target == 0 ? FirmwareId : target <= FirmwareTargets.Count ? FirmwareTargets[target - 1] : null;
                byte status = 0xFF;
                if (!Upgradable)
                {
                    status = 0x03;
                }
                else if (f[2] != ManufacturerId[0] || f[3] != ManufacturerId[1] || expectedId == null || f[4] != expectedId[0] || f[5] != expectedId[1])
                {
                    status = 0x00;
                }
                else if (fragment == 0 || fragment > MaxFragmentSize)
                {
                    status = 0x02;
                }
                if (status == 0xFF)
                {
                    fwChecksum = new[] { f[6], f[7] };
                    fwFragmentSize = fragment;
                    fwData = new List<byte>();
                    fwNext = 1;
                }
                return new byte[] { 0x7A, 0x04, status };
            }
            if (cmd == 0x06 && f.Length >= 4 && fwData != null)
            {
                int number = ((f[2] & 0x7F) << 8) | f[3];
                bool last = (f[2] & 0x80) != 0;
                byte[] data = f.Skip(4).Take(f.Length - 6).ToArray();
                // Every fragment must carry a valid CRC, whatever FirmwareMdVersion says. In
                // Firmware Update Meta Data version 1, fragments carry no checksum, so a version 1
                // sender's fragments would fail this check and get status 0x01.
                byte[] frameCrc = Crc(f.Take(f.Length - 2));
                if (number != fwNext || frameCrc[0] != f[f.Length - 2] || frameCrc[1] != f[f.Length - 1] || data.Length == 0 || data.Length > fwFragmentSize)
                {
                    fwData = null;
                    return new byte[] { 0x7A, 0x07, 0x01, 0x00, 0x00 };
                }
                fwData.AddRange(data);
                fwNext++;
                if (!last)
                {
                    return new byte[] { 0x7A, 0x05, 0x01, (byte)(fwNext >> 8), (byte)fwNext };
                }
                byte[] got = Crc(fwData);
                List<byte> image = fwData;
                fwData = null;
                if (got[0] != fwChecksum[0] || got[1] != fwChecksum[1])
                {
                    return new byte[] { 0x7A, 0x07, 0x00, 0x00, 0x00 };
                }
                Image = image.ToArray();
                Checksum = got;
                RestartUntil = DateTime.Now.AddSeconds(RestartSeconds);
                return new byte[] { 0x7A, 0x07, 0xFF, (byte)(RestartSeconds >> 8), (byte)RestartSeconds };
            }
            return null;
        }
    }
}
