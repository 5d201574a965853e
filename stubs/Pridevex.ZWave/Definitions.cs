// Stand-in for the outside library Pridevex.ZWave: the command-class and generic-device definitions
// (ZWave_cmd_classes.xml shipped beside the library, optionally extended by ZWave_custom_cmd_classes.xml),
// XmlDataManager that looks them up and parses frames with them, and DefinitionConverter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Pridevex.ZWave.Application;

namespace Pridevex.ZWave
{
    /// <summary>The definitions read from one XML file: command classes (in key order) and generic devices.</summary>
    public class ZWaveDefinition
    {
        public const string DefaultFileName = "ZWave_cmd_classes.xml";

        public ZWaveDefinition()
        {
            CommandClasses = new List<CommandClass>();
            GenericDevices = new List<GenericDevice>();
        }

        public List<CommandClass> CommandClasses { get; private set; }
        public List<GenericDevice> GenericDevices { get; private set; }

        /// <summary>The definition file shipped beside the library.</summary>
        public static string DefaultFilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultFileName); }
        }

        public static ZWaveDefinition Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            ZWaveDefinition def = new ZWaveDefinition();
            foreach (XmlElement g in doc.DocumentElement.GetElementsByTagName("GenericDevice"))
            {
                def.GenericDevices.Add(new GenericDevice { KeyId = ParseByte(g.GetAttribute("key")), Name = g.GetAttribute("name"), Text = g.GetAttribute("text") });
            }
            foreach (XmlElement c in doc.DocumentElement.GetElementsByTagName("CommandClass"))
            {
                CommandClass cc = new CommandClass { KeyId = ParseByte(c.GetAttribute("key")), Name = c.GetAttribute("name"), Text = c.GetAttribute("text") };
                cc.Version = c.HasAttribute("version") ? ParseByte(c.GetAttribute("version")) : (byte)1;
                foreach (XmlElement m in c.GetElementsByTagName("Command"))
                {
                    Command cmd = new Command { KeyId = ParseByte(m.GetAttribute("key")), Name = m.GetAttribute("name"), Text = m.GetAttribute("text") };
                    foreach (XmlElement p in m.GetElementsByTagName("Param"))
                    {
                        Param param = new Param { Order = cmd.Param.Count, Name = p.GetAttribute("name"), Text = p.GetAttribute("text") };
                        param.GroupName = p.GetAttribute("group");
                        param.Type = p.HasAttribute("type") ? (ParamTypes)Enum.Parse(typeof(ParamTypes), p.GetAttribute("type")) : ParamTypes.NUMBER;
                        param.Size = p.HasAttribute("size") ? int.Parse(p.GetAttribute("size")) : 1;
                        param.Mask = p.HasAttribute("mask") ? ParseByte(p.GetAttribute("mask")) : (byte)0;
                        param.SizeRef = p.HasAttribute("sizeRef") ? p.GetAttribute("sizeRef") : null;
                        param.Until = p.HasAttribute("until") ? ParseByte(p.GetAttribute("until")) : (byte?)null;
                        cmd.Param.Add(param);
                    }
                    cc.Command.Add(cmd);
                }
                def.CommandClasses.Add(cc);
            }
            return def;
        }

        public void Save(string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter w = XmlWriter.Create(path, settings))
            {
                w.WriteStartElement("ZWaveDefinition");
                foreach (GenericDevice g in GenericDevices)
                {
                    w.WriteStartElement("GenericDevice");
                    w.WriteAttributeString("key", "0x" + g.KeyId.ToString("X2"));
                    w.WriteAttributeString("name", g.Name);
                    w.WriteAttributeString("text", g.Text);
                    w.WriteEndElement();
                }
                foreach (CommandClass cc in CommandClasses)
                {
                    w.WriteStartElement("CommandClass");
                    w.WriteAttributeString("key", "0x" + cc.KeyId.ToString("X2"));
                    w.WriteAttributeString("name", cc.Name);
                    w.WriteAttributeString("version", cc.Version.ToString());
                    w.WriteAttributeString("text", cc.Text);
                    foreach (Command cmd in cc.Command)
                    {
                        w.WriteStartElement("Command");
                        w.WriteAttributeString("key", "0x" + cmd.KeyId.ToString("X2"));
                        w.WriteAttributeString("name", cmd.Name);
                        w.WriteAttributeString("text", cmd.Text);
                        foreach (Param p in cmd.Param)
                        {
                            w.WriteStartElement("Param");
                            w.WriteAttributeString("name", p.Name);
                            w.WriteAttributeString("text", p.Text);
                            w.WriteAttributeString("type", p.Type.ToString());
                            w.WriteAttributeString("size", p.Size.ToString());
                            if (!string.IsNullOrEmpty(p.GroupName))
                            {
                                w.WriteAttributeString("group", p.GroupName);
                            }
                            if (p.Mask != 0)
                            {
                                w.WriteAttributeString("mask", "0x" + p.Mask.ToString("X2"));
                            }
                            if (p.SizeRef != null)
                            {
                                w.WriteAttributeString("sizeRef", p.SizeRef);
                            }
                            if (p.Until.HasValue)
                            {
                                w.WriteAttributeString("until", "0x" + p.Until.Value.ToString("X2"));
                            }
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        /// <summary>Adds the classes and generic devices of <paramref name="other"/>, replacing those with the same key (and version).</summary>
        public void Merge(ZWaveDefinition other)
        {
            foreach (CommandClass cc in other.CommandClasses)
            {
                CommandClasses.RemoveAll(x => x.KeyId == cc.KeyId && x.Version == cc.Version);
                CommandClasses.Add(cc);
            }
            foreach (GenericDevice g in other.GenericDevices)
            {
                GenericDevices.RemoveAll(x => x.KeyId == g.KeyId);
                GenericDevices.Add(g);
            }
            List<CommandClass> sorted = CommandClasses.OrderBy(x => x.KeyId).ThenBy(x => x.Version).ToList();
            CommandClasses.Clear();
            CommandClasses.AddRange(sorted);
            List<GenericDevice> sortedDevices = GenericDevices.OrderBy(x => x.KeyId).ToList();
            GenericDevices.Clear();
            GenericDevices.AddRange(sortedDevices);
        }

        private static byte ParseByte(string text)
        {
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? byte.Parse(text.Substring(2), NumberStyles.HexNumber)
                : byte.Parse(text);
        }
    }

    /// <summary>Looks up the command-class and generic-device definitions and parses frames with them.</summary>
    public class XmlDataManager
    {
        /// <summary>Loads the definition file shipped beside the library.</summary>
        public XmlDataManager()
        {
            ZWaveDefinition = ZWaveDefinition.Load(ZWaveDefinition.DefaultFilePath);
        }

        public ZWaveDefinition ZWaveDefinition { get; set; }

        public byte GetCommandClassKey(string name)
        {
            CommandClass cc = ZWaveDefinition.CommandClasses.FirstOrDefault(x => x.Name == name);
            if (cc == null)
            {
                throw new KeyNotFoundException("Command class not defined: " + name);
            }
            return cc.KeyId;
        }

        public byte GetGenericDeviceKey(string name)
        {
            GenericDevice g = ZWaveDefinition.GenericDevices.FirstOrDefault(x => x.Name == name);
            if (g == null)
            {
                throw new KeyNotFoundException("Generic device not defined: " + name);
            }
            return g.KeyId;
        }

        public CommandClass FindCommandClass(string name, byte version)
        {
            return ZWaveDefinition.CommandClasses.FirstOrDefault(x => x.Name == name && x.Version == version);
        }

        public Command FindCommand(string commandClassName, byte version, string commandName)
        {
            CommandClass cc = FindCommandClass(commandClassName, version);
            return cc == null ? null : cc.Command.FirstOrDefault(x => x.Name == commandName);
        }

        public GenericDevice FindGenericDevice(byte genericKey)
        {
            return ZWaveDefinition.GenericDevices.FirstOrDefault(x => x.KeyId == genericKey);
        }

        /// <summary>
        /// Parses a frame [command class key, command key, parameters...] with the highest defined version of the
        /// class. <paramref name="values"/> receives one value when class and command are defined, else is left as is.
        /// </summary>
        public void ParseApplicationObject(byte[] payload, ref CommandClassValue[] values)
        {
            if (payload == null || payload.Length < 2)
            {
                return;
            }
            CommandClass cc = ZWaveDefinition.CommandClasses.Where(x => x.KeyId == payload[0]).OrderByDescending(x => x.Version).FirstOrDefault();
            Command cmd = cc == null ? null : cc.Command.FirstOrDefault(x => x.KeyId == payload[1]);
            if (cmd == null)
            {
                return;
            }
            List<ParamValue> paramValues = new List<ParamValue>();
            int pos = 2;
            int i = 0;
            while (i < cmd.Param.Count && pos < payload.Length)
            {
                Param p = cmd.Param[i];
                if (p.Mask != 0)
                {
                    byte used = 0;
                    while (i < cmd.Param.Count && cmd.Param[i].Mask != 0 && (used & cmd.Param[i].Mask) == 0)
                    {
                        ParamValue bitValue = ParamValue.CreateParamValue(cmd.Param[i]);
                        bitValue.ByteValueList.Add((byte)((payload[pos] & cmd.Param[i].Mask) >> ParameterBytes.Shift(cmd.Param[i].Mask)));
                        SetTexts(bitValue);
                        paramValues.Add(bitValue);
                        used |= cmd.Param[i].Mask;
                        i++;
                    }
                    pos++;
                    continue;
                }
                int size = p.Size;
                if (p.SizeRef != null)
                {
                    ParamValue sizeValue = paramValues.FirstOrDefault(x => x.ParamDefinition.Name == p.SizeRef);
                    size = sizeValue == null ? 0 : (int)ParameterBytes.ToNumber(sizeValue.ByteValueList);
                }
                int end = size > 0 ? Math.Min(pos + size, payload.Length) : payload.Length;
                if (p.Until.HasValue)
                {
                    int stop = Array.IndexOf(payload, p.Until.Value, pos, end - pos);
                    end = stop < 0 ? end : stop;
                }
                ParamValue value = ParamValue.CreateParamValue(p);
                for (int k = pos; k < end; k++)
                {
                    value.ByteValueList.Add(payload[k]);
                }
                SetTexts(value);
                paramValues.Add(value);
                pos = end;
                i++;
            }
            values = new CommandClassValue[] { new CommandClassValue(cc, new CommandValue(cmd, paramValues)) };
        }

        private void SetTexts(ParamValue value)
        {
            List<byte> bytes = value.ByteValueList;
            switch (value.ParamDefinition.Type)
            {
                case ParamTypes.NUMBER:
                    value.TextValueList.Add(bytes.Count <= 8 ? ParameterBytes.ToNumber(bytes).ToString() : ParameterBytes.ToHex(bytes));
                    break;
                case ParamTypes.HEX:
                    value.TextValueList.Add(ParameterBytes.ToHex(bytes));
                    break;
                case ParamTypes.BOOL:
                    value.TextValueList.Add(ParameterBytes.ToNumber(bytes) != 0 ? "True" : "False");
                    break;
                case ParamTypes.BYTES:
                    value.TextValueList.AddRange(bytes.Select(b => b.ToString()));
                    break;
                case ParamTypes.CMD_CLASS:
                    foreach (byte b in bytes)
                    {
                        CommandClass cc = ZWaveDefinition.CommandClasses.FirstOrDefault(x => x.KeyId == b);
                        value.TextValueList.Add(cc != null ? cc.Name : "0x" + b.ToString("X2"));
                    }
                    break;
                case ParamTypes.GENERIC:
                    foreach (byte b in bytes)
                    {
                        GenericDevice g = FindGenericDevice(b);
                        value.TextValueList.Add(g == null ? "0x" + b.ToString("X2") : (string.IsNullOrEmpty(g.Text) ? g.Name : g.Text));
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Reads a custom definition file (same format as ZWave_cmd_classes.xml) and lays it over the shipped
    /// definitions; with <c>UpgradeConvert(true)</c> the result is also written to the second constructor argument.
    /// </summary>
    public class DefinitionConverter
    {
        private readonly string mXmlFile;
        private readonly string mOutputFile;

        public DefinitionConverter(string xmlFile, string outputFile)
        {
            mXmlFile = xmlFile;
            mOutputFile = outputFile;
        }

        public ZWaveDefinition ZWaveDefinition { get; private set; }

        public void UpgradeConvert(bool save)
        {
            ZWaveDefinition def = ZWaveDefinition.Load(ZWaveDefinition.DefaultFilePath);
            def.Merge(ZWaveDefinition.Load(mXmlFile));
            ZWaveDefinition = def;
            if (save && mOutputFile != null)
            {
                def.Save(mOutputFile);
            }
        }
    }

    /// <summary>Byte helpers shared by frame parsing and frame building.</summary>
    internal static class ParameterBytes
    {
        public static int Shift(byte mask)
        {
            int shift = 0;
            while (((mask >> shift) & 1) == 0)
            {
                shift++;
            }
            return shift;
        }

        public static ulong ToNumber(IEnumerable<byte> bytes)
        {
            ulong value = 0;
            foreach (byte b in bytes)
            {
                value = (value << 8) | b;
            }
            return value;
        }

        public static string ToHex(IEnumerable<byte> bytes)
        {
            return string.Join(" ", bytes.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// The parameter bytes of a frame from values in definition order: plain values give their bytes; a run of
        /// bit fields gives one byte packed from the fields (the last byte of each, shifted under its mask), when any
        /// field of the run holds a value.
        /// </summary>
        public static byte[] Pack(IList<ParamValue> values)
        {
            List<byte> frame = new List<byte>();
            int i = 0;
            while (i < values.Count)
            {
                if (values[i].ParamDefinition.Mask == 0)
                {
                    frame.AddRange(values[i].ByteValueList);
                    i++;
                    continue;
                }
                byte packed = 0;
                byte used = 0;
                bool any = false;
                while (i < values.Count && values[i].ParamDefinition.Mask != 0 && (used & values[i].ParamDefinition.Mask) == 0)
                {
                    byte mask = values[i].ParamDefinition.Mask;
                    List<byte> bytes = values[i].ByteValueList;
                    if (bytes.Count > 0)
                    {
                        packed |= (byte)((bytes[bytes.Count - 1] << Shift(mask)) & mask);
                        any = true;
                    }
                    used |= mask;
                    i++;
                }
                if (any)
                {
                    frame.Add(packed);
                }
            }
            return frame.ToArray();
        }
    }
}
