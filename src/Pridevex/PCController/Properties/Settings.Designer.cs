namespace Pridevex.PCController.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("111")]
        public int FormWidth {
            get {
                return ((int)(this["FormWidth"]));
            }
            set {
                this["FormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("111")]
        public int FormHeight {
            get {
                return ((int)(this["FormHeight"]));
            }
            set {
                this["FormHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState FormState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["FormState"]));
            }
            set {
                this["FormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUsedDevice {
            get {
                return ((string)(this["LastUsedDevice"]));
            }
            set {
                this["LastUsedDevice"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeAvControlPoint_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeAvControlPoint_NodeColor"]));
            }
            set {
                this["GenericTypeAvControlPoint_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("170, 170, 170")]
        public global::System.Drawing.Color GenericTypeEntryControl_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeEntryControl_NodeColor"]));
            }
            set {
                this["GenericTypeEntryControl_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 255, 153")]
        public global::System.Drawing.Color GenericTypeGenericController_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeGenericController_NodeColor"]));
            }
            set {
                this["GenericTypeGenericController_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("230, 230, 28")]
        public global::System.Drawing.Color GenericTypeMeter_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeMeter_NodeColor"]));
            }
            set {
                this["GenericTypeMeter_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeMeterPulse_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeMeterPulse_NodeColor"]));
            }
            set {
                this["GenericTypeMeterPulse_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeNonInteroperable_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeNonInteroperable_NodeColor"]));
            }
            set {
                this["GenericTypeNonInteroperable_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeRepeaterSlave_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeRepeaterSlave_NodeColor"]));
            }
            set {
                this["GenericTypeRepeaterSlave_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeSemiInteroperable_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSemiInteroperable_NodeColor"]));
            }
            set {
                this["GenericTypeSemiInteroperable_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeSensorAlarm_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSensorAlarm_NodeColor"]));
            }
            set {
                this["GenericTypeSensorAlarm_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 170, 0")]
        public global::System.Drawing.Color GenericTypeSensorBinary_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSensorBinary_NodeColor"]));
            }
            set {
                this["GenericTypeSensorBinary_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("17, 17, 17")]
        public global::System.Drawing.Color GenericTypeSensorMultilevel_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSensorMultilevel_NodeColor"]));
            }
            set {
                this["GenericTypeSensorMultilevel_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("153, 153, 255")]
        public global::System.Drawing.Color GenericTypeStaticController_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeStaticController_NodeColor"]));
            }
            set {
                this["GenericTypeStaticController_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("102, 0, 0")]
        public global::System.Drawing.Color GenericTypeSwitchBinary_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSwitchBinary_NodeColor"]));
            }
            set {
                this["GenericTypeSwitchBinary_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public global::System.Drawing.Color GenericTypeSwitchMultilevel_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSwitchMultilevel_NodeColor"]));
            }
            set {
                this["GenericTypeSwitchMultilevel_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeSwitchRemote_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSwitchRemote_NodeColor"]));
            }
            set {
                this["GenericTypeSwitchRemote_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeSwitchToggle_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSwitchToggle_NodeColor"]));
            }
            set {
                this["GenericTypeSwitchToggle_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeThermostat_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeThermostat_NodeColor"]));
            }
            set {
                this["GenericTypeThermostat_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeWindowCovering_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeWindowCovering_NodeColor"]));
            }
            set {
                this["GenericTypeWindowCovering_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeZipGateway_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeZipGateway_NodeColor"]));
            }
            set {
                this["GenericTypeZipGateway_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeZipNode_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeZipNode_NodeColor"]));
            }
            set {
                this["GenericTypeZipNode_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("153, 0, 255")]
        public global::System.Drawing.Color Unknown_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["Unknown_NodeColor"]));
            }
            set {
                this["Unknown_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color NoNode_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["NoNode_NodeColor"]));
            }
            set {
                this["NoNode_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] CommandClassesStore {
            get {
                return ((byte[])(this["CommandClassesStore"]));
            }
            set {
                this["CommandClassesStore"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] NetworkKey {
            get {
                return ((byte[])(this["NetworkKey"]));
            }
            set {
                this["NetworkKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] CommandClassesStore1 {
            get {
                return ((byte[])(this["CommandClassesStore1"]));
            }
            set {
                this["CommandClassesStore1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] StorageCustomHAL {
            get {
                return ((byte[])(this["StorageCustomHAL"]));
            }
            set {
                this["StorageCustomHAL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SecurityEnabled {
            get {
                return ((bool)(this["SecurityEnabled"]));
            }
            set {
                this["SecurityEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SecurityTestEnabled {
            get {
                return ((bool)(this["SecurityTestEnabled"]));
            }
            set {
                this["SecurityTestEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelayKeyVerifyValue {
            get {
                return ((int)(this["DelayKeyVerifyValue"]));
            }
            set {
                this["DelayKeyVerifyValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelayNonceGetINValue {
            get {
                return ((int)(this["DelayNonceGetINValue"]));
            }
            set {
                this["DelayNonceGetINValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelayNonceReportINValue {
            get {
                return ((int)(this["DelayNonceReportINValue"]));
            }
            set {
                this["DelayNonceReportINValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelaySchemeReportINValue {
            get {
                return ((int)(this["DelaySchemeReportINValue"]));
            }
            set {
                this["DelaySchemeReportINValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelayNonceReportICValue {
            get {
                return ((int)(this["DelayNonceReportICValue"]));
            }
            set {
                this["DelayNonceReportICValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelayKeySetValue {
            get {
                return ((int)(this["DelayKeySetValue"]));
            }
            set {
                this["DelayKeySetValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelayNonceGetICValue {
            get {
                return ((int)(this["DelayNonceGetICValue"]));
            }
            set {
                this["DelayNonceGetICValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelaySchemeGetValue {
            get {
                return ((int)(this["DelaySchemeGetValue"]));
            }
            set {
                this["DelaySchemeGetValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelaySchemeInheritValue {
            get {
                return ((int)(this["DelaySchemeInheritValue"]));
            }
            set {
                this["DelaySchemeInheritValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelaySchemeReportASIValue {
            get {
                return ((int)(this["DelaySchemeReportASIValue"]));
            }
            set {
                this["DelaySchemeReportASIValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] InvalidMACNKVValue {
            get {
                return ((byte[])(this["InvalidMACNKVValue"]));
            }
            set {
                this["InvalidMACNKVValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] InvalidNonceNKVValue {
            get {
                return ((byte[])(this["InvalidNonceNKVValue"]));
            }
            set {
                this["InvalidNonceNKVValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] InvalidMACNKSValue {
            get {
                return ((byte[])(this["InvalidMACNKSValue"]));
            }
            set {
                this["InvalidMACNKSValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] InvalidNonceNKSValue {
            get {
                return ((byte[])(this["InvalidNonceNKSValue"]));
            }
            set {
                this["InvalidNonceNKSValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] InvalidNKSValue {
            get {
                return ((byte[])(this["InvalidNKSValue"]));
            }
            set {
                this["InvalidNKSValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] InvalidNKVValue {
            get {
                return ((byte[])(this["InvalidNKVValue"]));
            }
            set {
                this["InvalidNKVValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int InvalidSchemeReportValue {
            get {
                return ((int)(this["InvalidSchemeReportValue"]));
            }
            set {
                this["InvalidSchemeReportValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int InvalidSchemeGetValue {
            get {
                return ((int)(this["InvalidSchemeGetValue"]));
            }
            set {
                this["InvalidSchemeGetValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelayKeyVerify {
            get {
                return ((bool)(this["DelayKeyVerify"]));
            }
            set {
                this["DelayKeyVerify"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelayNonceGetIN {
            get {
                return ((bool)(this["DelayNonceGetIN"]));
            }
            set {
                this["DelayNonceGetIN"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelaySchemeReport {
            get {
                return ((bool)(this["DelaySchemeReport"]));
            }
            set {
                this["DelaySchemeReport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelayNonceReportIN {
            get {
                return ((bool)(this["DelayNonceReportIN"]));
            }
            set {
                this["DelayNonceReportIN"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelayNonceReportIC {
            get {
                return ((bool)(this["DelayNonceReportIC"]));
            }
            set {
                this["DelayNonceReportIC"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelayKeySet {
            get {
                return ((bool)(this["DelayKeySet"]));
            }
            set {
                this["DelayKeySet"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelaySchemeGet {
            get {
                return ((bool)(this["DelaySchemeGet"]));
            }
            set {
                this["DelaySchemeGet"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelayNonceGetIC {
            get {
                return ((bool)(this["DelayNonceGetIC"]));
            }
            set {
                this["DelayNonceGetIC"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelaySchemeInherit {
            get {
                return ((bool)(this["DelaySchemeInherit"]));
            }
            set {
                this["DelaySchemeInherit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DelaySchemeReportASI {
            get {
                return ((bool)(this["DelaySchemeReportASI"]));
            }
            set {
                this["DelaySchemeReportASI"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InvalidMACNKV {
            get {
                return ((bool)(this["InvalidMACNKV"]));
            }
            set {
                this["InvalidMACNKV"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InvalidNonceNKV {
            get {
                return ((bool)(this["InvalidNonceNKV"]));
            }
            set {
                this["InvalidNonceNKV"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InvalidMACNKS {
            get {
                return ((bool)(this["InvalidMACNKS"]));
            }
            set {
                this["InvalidMACNKS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InvalidNonceNKS {
            get {
                return ((bool)(this["InvalidNonceNKS"]));
            }
            set {
                this["InvalidNonceNKS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InvalidNKS {
            get {
                return ((bool)(this["InvalidNKS"]));
            }
            set {
                this["InvalidNKS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InvalidNKV {
            get {
                return ((bool)(this["InvalidNKV"]));
            }
            set {
                this["InvalidNKV"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InvalidSchemeReport {
            get {
                return ((bool)(this["InvalidSchemeReport"]));
            }
            set {
                this["InvalidSchemeReport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InvalidSchemeGet {
            get {
                return ((bool)(this["InvalidSchemeGet"]));
            }
            set {
                this["InvalidSchemeGet"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IncludingController {
            get {
                return ((bool)(this["IncludingController"]));
            }
            set {
                this["IncludingController"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IncludedNode {
            get {
                return ((bool)(this["IncludedNode"]));
            }
            set {
                this["IncludedNode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<!--DockPanel configuration file. " +
            "Author: Weifen Luo, all rights reserved.-->\r\n<!--!!! AUTOMATICALLY GENERATED FILE. DO N" +
            "OT MODIFY !!!-->\r\n<DockPanel FormatVersion=\"1.0\" DockLeftPortion=\"0.346590909090909" +
            "\" DockRightPortion=\"0.25\" DockTopPortion=\"0.517778078973524\" DockBottomPortion=\"0.48" +
            "2221921026476\" ActiveDocumentPane=\"8\" ActivePane=\"6\">\r\n  <Contents Count=\"6\">\r\n    <Cont" +
            "ent ID=\"0\" PersistString=\"Pridevex.PCController.UI.AssociationsForm\" AutoHidePortion=" +
            "\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n    <Content ID=\"1\" PersistString=\"Pridevex" +
            ".PCController.UI.CommandClassForm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"Fa" +
            "lse\" />\r\n    <Content ID=\"2\" PersistString=\"Pridevex.PCController.UI.NodeForm\" AutoHi" +
            "dePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n    <Content ID=\"3\" PersistStrin" +
            "g=\"Pridevex.PCController.UI.ControllerForm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFl" +
            "oat=\"False\" />\r\n    <Content ID=\"4\" PersistString=\"Pridevex.PCController.UI.SetupRouteFo" +
            "rm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n    <Content ID=\"5\" Pers" +
            "istString=\"Pridevex.PCController.UI.LogForm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFl" +
            "oat=\"False\" />\r\n  </Contents>\r\n  <Panes Count=\"9\">\r\n    <Pane ID=\"0\" DockState=\"Float" +
            "\" ActiveContent=\"-1\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"5\" /" +
            ">\r\n      </Contents>\r\n    </Pane>\r\n    <Pane ID=\"1\" DockState=\"Float\" ActiveContent=" +
            "\"-1\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"4\" />\r\n      </Cont" +
            "ents>\r\n    </Pane>\r\n    <Pane ID=\"2\" DockState=\"Float\" ActiveContent=\"-1\">\r\n      <Con" +
            "tents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"3\" />\r\n      </Contents>\r\n    </Pane>\r" +
            "\n    <Pane ID=\"3\" DockState=\"Float\" ActiveContent=\"-1\">\r\n      <Contents Count=\"1\">\r\n  " +
            "      <Content ID=\"0\" RefID=\"2\" />\r\n      </Contents>\r\n    </Pane>\r\n    <Pane ID=\"4\" Do" +
            "ckState=\"Float\" ActiveContent=\"-1\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0" +
            "\" RefID=\"1\" />\r\n      </Contents>\r\n    </Pane>\r\n    <Pane ID=\"5\" DockState=\"Float\" Act" +
            "iveContent=\"-1\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"0\" />\r\n   " +
            "   </Contents>\r\n    </Pane>\r\n    <Pane ID=\"6\" DockState=\"DockLeft\" ActiveContent=\"2\">\r\n " +
            "     <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"2\" />\r\n      </Contents>\r\n    " +
            "</Pane>\r\n    <Pane ID=\"7\" DockState=\"DockBottom\" ActiveContent=\"5\">\r\n      <Contents C" +
            "ount=\"1\">\r\n        <Content ID=\"0\" RefID=\"5\" />\r\n      </Contents>\r\n    </Pane>\r\n    <Pa" +
            "ne ID=\"8\" DockState=\"Document\" ActiveContent=\"3\">\r\n      <Contents Count=\"4\">\r\n        <C" +
            "ontent ID=\"0\" RefID=\"3\" />\r\n        <Content ID=\"1\" RefID=\"1\" />\r\n        <Content ID=\"" +
            "2\" RefID=\"0\" />\r\n        <Content ID=\"3\" RefID=\"4\" />\r\n      </Contents>\r\n    </Pane>\r\n" +
            "  </Panes>\r\n  <DockWindows>\r\n    <DockWindow ID=\"0\" DockState=\"Document\" ZOrderIndex=\"0" +
            "\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"8\" PrevPane=\"-1\" Align" +
            "ment=\"Right\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </DockWindow>\r\n    <DockWi" +
            "ndow ID=\"1\" DockState=\"DockLeft\" ZOrderIndex=\"3\">\r\n      <NestedPanes Count=\"1\">\r\n    " +
            "    <Pane ID=\"0\" RefID=\"6\" PrevPane=\"-1\" Alignment=\"Left\" Proportion=\"0.5\" />\r\n      </Ne" +
            "stedPanes>\r\n    </DockWindow>\r\n    <DockWindow ID=\"2\" DockState=\"DockRight\" ZOrderIndex" +
            "=\"4\">\r\n      <NestedPanes Count=\"0\" />\r\n    </DockWindow>\r\n    <DockWindow ID=\"3\" Dock" +
            "State=\"DockTop\" ZOrderIndex=\"2\">\r\n      <NestedPanes Count=\"0\" />\r\n    </DockWindow>\r\n  " +
            "  <DockWindow ID=\"4\" DockState=\"DockBottom\" ZOrderIndex=\"1\">\r\n      <NestedPanes Count" +
            "=\"1\">\r\n        <Pane ID=\"0\" RefID=\"7\" PrevPane=\"-1\" Alignment=\"Left\" Proportion=\"0.5\" " +
            "/>\r\n      </NestedPanes>\r\n    </DockWindow>\r\n  </DockWindows>\r\n  <FloatWindows Count=" +
            "\"6\">\r\n    <FloatWindow ID=\"0\" Bounds=\"499, 569, 300, 300\" ZOrderIndex=\"0\">\r\n      <N" +
            "estedPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"3\" PrevPane=\"-1\" Alignment=\"Right" +
            "\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </FloatWindow>\r\n    <FloatWindow ID=" +
            "\"1\" Bounds=\"869, 495, 300, 300\" ZOrderIndex=\"1\">\r\n      <NestedPanes Count=\"1\">\r\n   " +
            "     <Pane ID=\"0\" RefID=\"2\" PrevPane=\"-1\" Alignment=\"Right\" Proportion=\"0.5\" />\r\n     " +
            " </NestedPanes>\r\n    </FloatWindow>\r\n    <FloatWindow ID=\"2\" Bounds=\"191, 608, 300, 30" +
            "0\" ZOrderIndex=\"2\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"4\" Pre" +
            "vPane=\"-1\" Alignment=\"Right\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </FloatWin" +
            "dow>\r\n    <FloatWindow ID=\"3\" Bounds=\"614, 291, 300, 300\" ZOrderIndex=\"3\">\r\n      <Nest" +
            "edPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"0\" PrevPane=\"-1\" Alignment=\"Right\" Prop" +
            "ortion=\"0.5\" />\r\n      </NestedPanes>\r\n    </FloatWindow>\r\n    <FloatWindow ID=\"4\" Bou" +
            "nds=\"980, 172, 300, 300\" ZOrderIndex=\"4\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane I" +
            "D=\"0\" RefID=\"5\" PrevPane=\"-1\" Alignment=\"Right\" Proportion=\"0.5\" />\r\n      </NestedPane" +
            "s>\r\n    </FloatWindow>\r\n    <FloatWindow ID=\"5\" Bounds=\"708, 207, 300, 300\" ZOrderIndex=\"" +
            "5\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"1\" PrevPane=\"-1\" Alignm" +
            "ent=\"Right\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </FloatWindow>\r\n  </FloatWindow" +
            "s>\r\n</DockPanel>")]
        public string DefaultLayout {
            get {
                return ((string)(this["DefaultLayout"]));
            }
            set {
                this["DefaultLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<!--DockPanel configuration file. " +
            "Author: Weifen Luo, all rights reserved.-->\r\n<!--!!! AUTOMATICALLY GENERATED FILE. DO N" +
            "OT MODIFY !!!-->\r\n<DockPanel FormatVersion=\"1.0\" DockLeftPortion=\"0.346590909090909" +
            "\" DockRightPortion=\"0.25\" DockTopPortion=\"0.517778078973524\" DockBottomPortion=\"0.48" +
            "2221921026476\" ActiveDocumentPane=\"8\" ActivePane=\"6\">\r\n  <Contents Count=\"6\">\r\n    <Cont" +
            "ent ID=\"0\" PersistString=\"Pridevex.PCController.UI.AssociationsForm\" AutoHidePortion=" +
            "\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n    <Content ID=\"1\" PersistString=\"Pridevex" +
            ".PCController.UI.CommandClassForm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"Fa" +
            "lse\" />\r\n    <Content ID=\"2\" PersistString=\"Pridevex.PCController.UI.NodeForm\" AutoHi" +
            "dePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n    <Content ID=\"3\" PersistStrin" +
            "g=\"Pridevex.PCController.UI.ControllerForm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFl" +
            "oat=\"False\" />\r\n    <Content ID=\"4\" PersistString=\"Pridevex.PCController.UI.SetupRouteFo" +
            "rm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n    <Content ID=\"5\" Pers" +
            "istString=\"Pridevex.PCController.UI.LogForm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFl" +
            "oat=\"False\" />\r\n  </Contents>\r\n  <Panes Count=\"9\">\r\n    <Pane ID=\"0\" DockState=\"Float" +
            "\" ActiveContent=\"-1\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"5\" /" +
            ">\r\n      </Contents>\r\n    </Pane>\r\n    <Pane ID=\"1\" DockState=\"Float\" ActiveContent=" +
            "\"-1\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"4\" />\r\n      </Cont" +
            "ents>\r\n    </Pane>\r\n    <Pane ID=\"2\" DockState=\"Float\" ActiveContent=\"-1\">\r\n      <Con" +
            "tents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"3\" />\r\n      </Contents>\r\n    </Pane>\r" +
            "\n    <Pane ID=\"3\" DockState=\"Float\" ActiveContent=\"-1\">\r\n      <Contents Count=\"1\">\r\n  " +
            "      <Content ID=\"0\" RefID=\"2\" />\r\n      </Contents>\r\n    </Pane>\r\n    <Pane ID=\"4\" Do" +
            "ckState=\"Float\" ActiveContent=\"-1\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0" +
            "\" RefID=\"1\" />\r\n      </Contents>\r\n    </Pane>\r\n    <Pane ID=\"5\" DockState=\"Float\" Act" +
            "iveContent=\"-1\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"0\" />\r\n   " +
            "   </Contents>\r\n    </Pane>\r\n    <Pane ID=\"6\" DockState=\"DockLeft\" ActiveContent=\"2\">\r\n " +
            "     <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"2\" />\r\n      </Contents>\r\n    " +
            "</Pane>\r\n    <Pane ID=\"7\" DockState=\"DockBottom\" ActiveContent=\"5\">\r\n      <Contents C" +
            "ount=\"1\">\r\n        <Content ID=\"0\" RefID=\"5\" />\r\n      </Contents>\r\n    </Pane>\r\n    <Pa" +
            "ne ID=\"8\" DockState=\"Document\" ActiveContent=\"3\">\r\n      <Contents Count=\"4\">\r\n        <C" +
            "ontent ID=\"0\" RefID=\"3\" />\r\n        <Content ID=\"1\" RefID=\"1\" />\r\n        <Content ID=\"" +
            "2\" RefID=\"0\" />\r\n        <Content ID=\"3\" RefID=\"4\" />\r\n      </Contents>\r\n    </Pane>\r\n" +
            "  </Panes>\r\n  <DockWindows>\r\n    <DockWindow ID=\"0\" DockState=\"Document\" ZOrderIndex=\"0" +
            "\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"8\" PrevPane=\"-1\" Align" +
            "ment=\"Right\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </DockWindow>\r\n    <DockWi" +
            "ndow ID=\"1\" DockState=\"DockLeft\" ZOrderIndex=\"3\">\r\n      <NestedPanes Count=\"1\">\r\n    " +
            "    <Pane ID=\"0\" RefID=\"6\" PrevPane=\"-1\" Alignment=\"Left\" Proportion=\"0.5\" />\r\n      </Ne" +
            "stedPanes>\r\n    </DockWindow>\r\n    <DockWindow ID=\"2\" DockState=\"DockRight\" ZOrderIndex" +
            "=\"4\">\r\n      <NestedPanes Count=\"0\" />\r\n    </DockWindow>\r\n    <DockWindow ID=\"3\" Dock" +
            "State=\"DockTop\" ZOrderIndex=\"2\">\r\n      <NestedPanes Count=\"0\" />\r\n    </DockWindow>\r\n  " +
            "  <DockWindow ID=\"4\" DockState=\"DockBottom\" ZOrderIndex=\"1\">\r\n      <NestedPanes Count" +
            "=\"1\">\r\n        <Pane ID=\"0\" RefID=\"7\" PrevPane=\"-1\" Alignment=\"Left\" Proportion=\"0.5\" " +
            "/>\r\n      </NestedPanes>\r\n    </DockWindow>\r\n  </DockWindows>\r\n  <FloatWindows Count=" +
            "\"6\">\r\n    <FloatWindow ID=\"0\" Bounds=\"499, 569, 300, 300\" ZOrderIndex=\"0\">\r\n      <N" +
            "estedPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"3\" PrevPane=\"-1\" Alignment=\"Right" +
            "\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </FloatWindow>\r\n    <FloatWindow ID=" +
            "\"1\" Bounds=\"869, 495, 300, 300\" ZOrderIndex=\"1\">\r\n      <NestedPanes Count=\"1\">\r\n   " +
            "     <Pane ID=\"0\" RefID=\"2\" PrevPane=\"-1\" Alignment=\"Right\" Proportion=\"0.5\" />\r\n     " +
            " </NestedPanes>\r\n    </FloatWindow>\r\n    <FloatWindow ID=\"2\" Bounds=\"191, 608, 300, 30" +
            "0\" ZOrderIndex=\"2\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"4\" Pre" +
            "vPane=\"-1\" Alignment=\"Right\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </FloatWin" +
            "dow>\r\n    <FloatWindow ID=\"3\" Bounds=\"614, 291, 300, 300\" ZOrderIndex=\"3\">\r\n      <Nest" +
            "edPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"0\" PrevPane=\"-1\" Alignment=\"Right\" Prop" +
            "ortion=\"0.5\" />\r\n      </NestedPanes>\r\n    </FloatWindow>\r\n    <FloatWindow ID=\"4\" Bou" +
            "nds=\"980, 172, 300, 300\" ZOrderIndex=\"4\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane I" +
            "D=\"0\" RefID=\"5\" PrevPane=\"-1\" Alignment=\"Right\" Proportion=\"0.5\" />\r\n      </NestedPane" +
            "s>\r\n    </FloatWindow>\r\n    <FloatWindow ID=\"5\" Bounds=\"708, 207, 300, 300\" ZOrderIndex=\"" +
            "5\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"1\" PrevPane=\"-1\" Alignm" +
            "ent=\"Right\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </FloatWindow>\r\n  </FloatWindow" +
            "s>\r\n</DockPanel>")]
        public string UserLayout {
            get {
                return ((string)(this["UserLayout"]));
            }
            set {
                this["UserLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int DelaySchemeReportValue {
            get {
                return ((int)(this["DelaySchemeReportValue"]));
            }
            set {
                this["DelaySchemeReportValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int DelayToggleBasicGet {
            get {
                return ((int)(this["DelayToggleBasicGet"]));
            }
            set {
                this["DelayToggleBasicGet"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InvalidSchemeInherit {
            get {
                return ((bool)(this["InvalidSchemeInherit"]));
            }
            set {
                this["InvalidSchemeInherit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int InvalidSchemeInheritValue {
            get {
                return ((int)(this["InvalidSchemeInheritValue"]));
            }
            set {
                this["InvalidSchemeInheritValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SecurityDisableAllTimers {
            get {
                return ((bool)(this["SecurityDisableAllTimers"]));
            }
            set {
                this["SecurityDisableAllTimers"] = value;
            }
        }
    }
}
