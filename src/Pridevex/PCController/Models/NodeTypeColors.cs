/*
 * Exposes one display colour per generic node type, as properties that read and write
 * Settings.Default directly. The class therefore keeps no state, and every instance sees the same
 * values. The Category, DisplayName and Description attributes are what a PropertyGrid uses to
 * group and label the entries, all of them under "Common". A setter changes the in-memory setting
 * at once. Save persists the values, and Defaults calls Reset on the settings.
 */
using System.ComponentModel;
using System.Drawing;
using Pridevex.PCController.Properties;

namespace Pridevex.PCController.Models
{
  public class NodeTypeColors
  {
    /// <summary>
    /// Each property maps to a settings key of the form GenericType&lt;Type&gt;_NodeColor. A new
    /// node type needs both the setting and a matching property here.
    /// </summary>
    [Category("Common"), DisplayName("AV Control Point"), Description("AV Control Point.")]
    public Color AvControlPointNodeColor
    {
      // Color is a struct, so the getter hands back a copy. Changing a colour needs an assignment
      // through the setter.
      get
      {
        return Settings.Default.GenericTypeAvControlPoint_NodeColor;
      }
      set
      {
        // The value stays in memory only until Save is called.
        Settings.Default.GenericTypeAvControlPoint_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Entry Control"), Description("Entry Control.")]
    public Color EntryControlNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeEntryControl_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeEntryControl_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Generic Controller"), Description("Generic Controller.")]
    public Color GenericControllerNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeGenericController_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeGenericController_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Meter"), Description("Meter.")]
    public Color MeterNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeMeter_NodeColor;
      }
      set
      {
        // Setters raise no change event, so views already drawn with the old colour are not told
        // of the update.
        Settings.Default.GenericTypeMeter_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Meter Pulse"), Description("Meter Pulse.")]
    public Color MeterPulseNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeMeterPulse_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeMeterPulse_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Non Interoperable"), Description("Non Interoperable.")]
    public Color NonInteroperableNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeNonInteroperable_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeNonInteroperable_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Repeater Slave"), Description("Repeater Slave.")]
    public Color RepeaterSlaveNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeRepeaterSlave_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeRepeaterSlave_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Semi Interoperable"), Description("Semi Interoperable.")]
    public Color SemiInteroperableNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeSemiInteroperable_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeSemiInteroperable_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Sensor Alarm"), Description("Sensor Alarm.")]
    public Color SensorAlarmNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeSensorAlarm_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeSensorAlarm_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Sensor Binary"), Description("Sensor Binary.")]
    public Color SensorBinaryNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeSensorBinary_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeSensorBinary_NodeColor = value;
      }
    }

    /// <summary>
    /// The label spells MultiLevel, while the property and the setting use Multilevel; only the
    /// display text differs.
    /// </summary>
    [Category("Common"), DisplayName("Sensor MultiLevel"), Description("Sensor MultiLevel.")]
    public Color SensorMultilevelNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeSensorMultilevel_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeSensorMultilevel_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Static Controller"), Description("Static Controller.")]
    public Color StaticControllerNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeStaticController_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeStaticController_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Switch Binary"), Description("Switch Binary.")]
    public Color SwitchBinaryNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeSwitchBinary_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeSwitchBinary_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Switch MultiLevel"), Description("Switch MultiLevel.")]
    public Color SwitchMultilevelNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeSwitchMultilevel_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeSwitchMultilevel_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Switch Remote"), Description("Switch Remote.")]
    public Color SwitchRemoteNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeSwitchRemote_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeSwitchRemote_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Switch Toggle"), Description("Switch Toggle.")]
    public Color SwitchToggleNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeSwitchToggle_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeSwitchToggle_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Thermostat"), Description("Thermostat.")]
    public Color ThermostatNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeThermostat_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeThermostat_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Window Covering"), Description("Window Covering.")]
    public Color WindowCoveringNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeWindowCovering_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeWindowCovering_NodeColor = value;
      }
    }

    /// <summary>
    /// The Z/IP entries use Zip in their code names, because '/' cannot appear in an identifier.
    /// </summary>
    [Category("Common"), DisplayName("Z/IP Gateway"), Description("Z/IP Gateway.")]
    public Color ZipGatewayNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeZipGateway_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeZipGateway_NodeColor = value;
      }
    }

    [Category("Common"), DisplayName("Z/IP Node"), Description("Z/IP Node.")]
    public Color ZipNodeNodeColor
    {
      get
      {
        return Settings.Default.GenericTypeZipNode_NodeColor;
      }
      set
      {
        Settings.Default.GenericTypeZipNode_NodeColor = value;
      }
    }

    /// <summary>
    /// Unlike the others, this reads Unknown_NodeColor, which has no GenericType prefix.
    /// </summary>
    [Category("Common"), DisplayName("Unknown"), Description("Unknown.")]
    public Color UnknownNodeColor
    {
      get
      {
        return Settings.Default.Unknown_NodeColor;
      }
      set
      {
        Settings.Default.Unknown_NodeColor = value;
      }
    }

    /// <summary>
    /// Saves every user-scoped setting in Settings.Default, not only the colours, because the whole
    /// settings object is written.
    /// </summary>
    public void Save()
    {
      Settings.Default.Save();
    }
    /// <summary>
    /// Reset covers all of Settings.Default, so it restores more than the node colours. After it,
    /// the properties return the default values.
    /// </summary>
    public void Defaults()
    {
      Settings.Default.Reset();
    }
  }
}
