/*
 * Declares four enumerations for classifying devices: a broad main type, a parameter kind, a
 * detailed device type and a manufacturer. No member sets an explicit value, so each member's
 * number is its position counting from zero.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace BraraNix.ZWave.DeviceDB
{
    public enum MainTypes
    {
        SENSOR,
        SIREN,
        SWITCH,
        DIMMER,
        MULTI_SWITCH,
        SWITCH_WITH_SENSOR,
        DOOR_LOCK,
        OTHER
    };

    public enum ParameterType
    {
        BasicSet,
        TriggerOn,
        TriggerOff,
        AutoReportTimeInterval,
        AutoReportTempInterval,
        AutoReportHumidInterval
    };

    /// <summary>
    /// Values follow declaration order, so inserting a member renumbers every member after it;
    /// Dimmer is 0 and FOUR_IN_ONE_SENSOR is 29.
    /// </summary>
    public enum DeviceType
    {
        Dimmer,
        SENSOR,
        Switch,
        Switch_With_PowerMetering,
        ON_OFF,
        ON_OFF_With_PowerMetering,
        Indoor_Siren,
        Door_Window_Detector,
        PIR_Detector,
        Temperature_Humidity_Detector,
        In_Wall_Mini_Sensor,
        In_Wall_Mini_Switch,
        Illumination_Detector,
        Flood_Detector,
        SMOKE_Detector,
        CO_Detector,
        SHOCK_Detector,
        Screw_In_On_Off_Module,
        In_Wall_Switch_Module,
        In_Wall_Switch_Module_2_Relay,
        In_Wall_Switch_Module_3_Relay,
        Motor_Controller,
        ADAPTER,
        Repeater,
        Remote_Switch,
        Power_Meter,
        Door_Lock,
        Garage_Door_Detector,
        Curtain_Control_Module,
        FOUR_IN_ONE_SENSOR
    }

    public enum Manufactuarers
    {
        AEON,
        BraraNix,
        OTHERS
    }
}
