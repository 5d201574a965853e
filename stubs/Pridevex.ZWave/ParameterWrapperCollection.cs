// Stand-in for the outside library Pridevex.ZWave: ParameterWrapperCollection, the parameter values of a command
// shown in a PropertyGrid (one property per parameter, edited as hex bytes) and turned into frame bytes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Pridevex.ZWave.Application;

namespace Pridevex.ZWave.ZWaveHAL
{
    [TypeConverter(typeof(ParameterWrapperCollection.Converter))]
    public class ParameterWrapperCollection : List<ParamValue>, ICustomTypeDescriptor
    {
        /// <summary>The parameter bytes of the command frame (what follows the class and command keys).</summary>
        public byte[] GetBytes()
        {
            return ParameterBytes.Pack(this);
        }

        private PropertyDescriptorCollection GetParameterProperties()
        {
            return new PropertyDescriptorCollection(this.Select(v => (PropertyDescriptor)new ParamValueDescriptor(v)).ToArray());
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return new Converter();
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return null;
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return null;
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return EventDescriptorCollection.Empty;
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return EventDescriptorCollection.Empty;
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return GetParameterProperties();
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return GetParameterProperties();
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>Gives a PropertyGrid the parameters as properties.</summary>
        public class Converter : TypeConverter
        {
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                return ((ParameterWrapperCollection)value).GetParameterProperties();
            }
        }

        /// <summary>One parameter as a string property holding its bytes in hex ("01 A0").</summary>
        private class ParamValueDescriptor : PropertyDescriptor
        {
            private readonly ParamValue mValue;

            public ParamValueDescriptor(ParamValue value)
                : base(value.ParamDefinition.Name + "_" + value.ParamDefinition.Order, null)
            {
                mValue = value;
            }

            public override string DisplayName
            {
                get { return string.IsNullOrEmpty(mValue.ParamDefinition.Text) ? mValue.ParamDefinition.Name : mValue.ParamDefinition.Text; }
            }

            public override string Category
            {
                get { return string.IsNullOrEmpty(mValue.ParamDefinition.GroupName) ? "Parameters" : mValue.ParamDefinition.GroupName; }
            }

            public override string Description
            {
                get
                {
                    Param p = mValue.ParamDefinition;
                    string size = p.Mask != 0 ? "bit field, mask 0x" + p.Mask.ToString("X2") : p.SizeRef != null ? "size given by " + p.SizeRef : p.Size == 0 ? "any number of bytes" : p.Size + " byte(s)";
                    return p.Name + " (" + size + "), hex bytes separated by spaces";
                }
            }

            public override Type ComponentType
            {
                get { return typeof(ParameterWrapperCollection); }
            }

            public override bool IsReadOnly
            {
                get { return false; }
            }

            public override Type PropertyType
            {
                get { return typeof(string); }
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override object GetValue(object component)
            {
                return ParameterBytes.ToHex(mValue.ByteValueList);
            }

            public override void SetValue(object component, object value)
            {
                string text = ((string)value ?? "").Replace("0x", " ").Replace("0X", " ").Replace(",", " ");
                List<byte> bytes = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => byte.Parse(s, NumberStyles.HexNumber)).ToList();
                mValue.ByteValueList.Clear();
                mValue.ByteValueList.AddRange(bytes);
                OnValueChanged(component, EventArgs.Empty);
            }

            public override void ResetValue(object component)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }
}
