// Stand-in for the outside library Pridevex.ZWave: the command-class definition objects of
// Pridevex.ZWave.Application (classes, commands, parameters) and the parsed values made from them.
using System;
using System.Collections.Generic;

namespace Pridevex.ZWave.Application
{
    /// <summary>A command class of the definition file, in one version.</summary>
    public class CommandClass
    {
        public CommandClass()
        {
            Command = new List<Command>();
        }

        public byte KeyId { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public byte Version { get; set; }
        /// <summary>The commands of this class, in definition order.</summary>
        public List<Command> Command { get; private set; }

        public override string ToString()
        {
            return Version > 1 ? Name + " V" + Version : Name;
        }
    }

    /// <summary>A command of a command class.</summary>
    public class Command
    {
        public Command()
        {
            Param = new List<Param>();
        }

        public byte KeyId { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        /// <summary>The parameters of the command, in frame order.</summary>
        public List<Param> Param { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>How the bytes of a parameter are shown as text.</summary>
    public enum ParamTypes
    {
        /// <summary>One text: the unsigned big-endian value in decimal.</summary>
        NUMBER,
        /// <summary>One text: the bytes in hex.</summary>
        HEX,
        /// <summary>One text: True or False.</summary>
        BOOL,
        /// <summary>One text per byte: its value in decimal (node lists).</summary>
        BYTES,
        /// <summary>One text per byte: the name of the command class it is the key of.</summary>
        CMD_CLASS,
        /// <summary>One text: the name of the generic device class.</summary>
        GENERIC
    }

    /// <summary>
    /// A parameter of a command. A parameter with a <see cref="Mask"/> is a bit field; consecutive bit fields whose
    /// masks do not overlap share one frame byte. Otherwise it takes <see cref="Size"/> bytes, the number of bytes
    /// given by the value of the parameter named <see cref="SizeRef"/>, or (size 0) the rest of the frame, stopping
    /// before a byte equal to <see cref="Until"/> when that is set.
    /// </summary>
    public class Param
    {
        public int Order { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public string GroupName { get; set; }
        public ParamTypes Type { get; set; }
        public int Size { get; set; }
        public byte Mask { get; set; }
        public string SizeRef { get; set; }
        public byte? Until { get; set; }

        public override string ToString()
        {
            return Text ?? Name;
        }
    }

    /// <summary>The value of one parameter: its raw bytes (a bit field holds its value shifted down) and texts.</summary>
    public class ParamValue : IComparable<ParamValue>
    {
        public ParamValue(Param param)
        {
            ParamDefinition = param;
            ByteValueList = new List<byte>();
            TextValueList = new List<string>();
        }

        public Param ParamDefinition { get; private set; }
        public List<byte> ByteValueList { get; private set; }
        public List<string> TextValueList { get; private set; }

        public static ParamValue CreateParamValue(Param param)
        {
            return new ParamValue(param);
        }

        /// <summary>Orders values as their parameters stand in the command definition.</summary>
        public int CompareTo(ParamValue other)
        {
            return ParamDefinition.Order.CompareTo(other.ParamDefinition.Order);
        }

        public override string ToString()
        {
            return ParamDefinition.Text + ": " + string.Join(" ", ByteValueList.ConvertAll(b => b.ToString("X2")));
        }
    }

    /// <summary>A parsed command: the command definition and its parameter values.</summary>
    public class CommandValue
    {
        public CommandValue(Command command, List<ParamValue> paramValues)
        {
            Command = command;
            ParamValues = paramValues;
        }

        public Command Command { get; private set; }
        public List<ParamValue> ParamValues { get; private set; }
    }

    /// <summary>A parsed frame: the command class and the command value.</summary>
    public class CommandClassValue
    {
        public CommandClassValue(CommandClass commandClass, CommandValue commandValue)
        {
            CommandClass = commandClass;
            CommandValue = commandValue;
        }

        public CommandClass CommandClass { get; private set; }
        public CommandValue CommandValue { get; private set; }
    }

    /// <summary>A generic device class.</summary>
    public class GenericDevice
    {
        public byte KeyId { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
