/*
 * Holds one device of the topology map together with its neighbour bitmask and the XML data
 * manager used to resolve generic type names. GetColorByDeviceType compares the device's Generic
 * value with the key the manager returns for each of twenty names, in a fixed order. It returns
 * the colour of the first match from a newly built NodeTypeColors, or the unknown colour when none
 * match.
 */
using System.Drawing;
using Pridevex.ZWave;
using Pridevex.ZWave.Devices;

namespace Pridevex.PCController.Models
{
  /// <summary>
  /// One device of the topology map with its neighbour bitmask (bit k of byte n means node
  /// n * 8 + k + 1; null when unknown).
  /// </summary>
  public class TopologyMapItem
  {
    private IDeviceInfo mDevice;
    /// <summary>
    /// The array is stored as given, not copied. A caller that changes it later also changes what
    /// DeviceRoutingInfo returns.
    /// </summary>
    private byte[] mDeviceRoutingInfo;
    private XmlDataManager mXmlDataManager;

    public TopologyMapItem(IDeviceInfo device, byte[] deviceRoutingInfo, XmlDataManager xmlDataManager)
    {
      mDevice = device;
      mDeviceRoutingInfo = deviceRoutingInfo;
      mXmlDataManager = xmlDataManager;
    }

    public IDeviceInfo Device { get { return mDevice; } }
    public byte[] DeviceRoutingInfo { get { return mDeviceRoutingInfo; } }

    /// <summary>
    /// The colour set for the device's generic type in the node-type colour settings; a generic
    /// type with no colour of its own gets the Unknown colour.
    /// </summary>
    public Color GetColorByDeviceType()
    {
      // A new instance is built on each call and nothing is cached, so every lookup repeats all
      // the checks below.
      NodeTypeColors colors = new NodeTypeColors();
      // Checks run top to bottom and the first match wins. If two names resolved to the same key,
      // only the earlier colour could ever be returned.
      if (IsGeneric("GENERIC_TYPE_AV_CONTROL_POINT")) return colors.AvControlPointNodeColor;
      if (IsGeneric("GENERIC_TYPE_ENTRY_CONTROL")) return colors.EntryControlNodeColor;
      if (IsGeneric("GENERIC_TYPE_GENERIC_CONTROLLER")) return colors.GenericControllerNodeColor;
      if (IsGeneric("GENERIC_TYPE_METER")) return colors.MeterNodeColor;
      if (IsGeneric("GENERIC_TYPE_METER_PULSE")) return colors.MeterPulseNodeColor;
      if (IsGeneric("GENERIC_TYPE_NON_INTEROPERABLE")) return colors.NonInteroperableNodeColor;
      if (IsGeneric("GENERIC_TYPE_REPEATER_SLAVE")) return colors.RepeaterSlaveNodeColor;
      if (IsGeneric("GENERIC_TYPE_SEMI_INTEROPERABLE")) return colors.SemiInteroperableNodeColor;
      if (IsGeneric("GENERIC_TYPE_SENSOR_ALARM")) return colors.SensorAlarmNodeColor;
      if (IsGeneric("GENERIC_TYPE_SENSOR_BINARY")) return colors.SensorBinaryNodeColor;
      if (IsGeneric("GENERIC_TYPE_SENSOR_MULTILEVEL")) return colors.SensorMultilevelNodeColor;
      if (IsGeneric("GENERIC_TYPE_STATIC_CONTROLLER")) return colors.StaticControllerNodeColor;
      if (IsGeneric("GENERIC_TYPE_SWITCH_BINARY")) return colors.SwitchBinaryNodeColor;
      if (IsGeneric("GENERIC_TYPE_SWITCH_MULTILEVEL")) return colors.SwitchMultilevelNodeColor;
      if (IsGeneric("GENERIC_TYPE_SWITCH_REMOTE")) return colors.SwitchRemoteNodeColor;
      if (IsGeneric("GENERIC_TYPE_SWITCH_TOGGLE")) return colors.SwitchToggleNodeColor;
      if (IsGeneric("GENERIC_TYPE_THERMOSTAT")) return colors.ThermostatNodeColor;
      if (IsGeneric("GENERIC_TYPE_WINDOW_COVERING")) return colors.WindowCoveringNodeColor;
      if (IsGeneric("GENERIC_TYPE_ZIP_GATEWAY")) return colors.ZipGatewayNodeColor;
      if (IsGeneric("GENERIC_TYPE_ZIP_NODE")) return colors.ZipNodeNodeColor;
      return colors.UnknownNodeColor;
    }

    private bool IsGeneric(string genericTypeName)
    {
      // Asks the manager for a key on every check, so a device matching no name costs twenty
      // lookups. Throws NullReferenceException if the constructor received a null device or
      // manager.
      return mDevice.Generic == mXmlDataManager.GetGenericDeviceKey(genericTypeName);
    }
  }
}
