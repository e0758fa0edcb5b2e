namespace LocalResources.Properties {
    using System;
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LocalResources.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AboutString {
            get {
                return ResourceManager.GetString("AboutString", resourceCulture);
            }
        }
        
        public static string AccountCheckPassed {
            get {
                return ResourceManager.GetString("AccountCheckPassed", resourceCulture);
            }
        }
        
        public static string AccountsString {
            get {
                return ResourceManager.GetString("AccountsString", resourceCulture);
            }
        }
        
        public static string AccountString {
            get {
                return ResourceManager.GetString("AccountString", resourceCulture);
            }
        }
        
        public static string AccumulationString {
            get {
                return ResourceManager.GetString("AccumulationString", resourceCulture);
            }
        }
        
        public static string AccumulationTimeString {
            get {
                return ResourceManager.GetString("AccumulationTimeString", resourceCulture);
            }
        }
        
        public static string ActionClearNvString {
            get {
                return ResourceManager.GetString("ActionClearNvString", resourceCulture);
            }
        }
        
        public static string ActionDeleteConfirmation {
            get {
                return ResourceManager.GetString("ActionDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string ActionInitParString {
            get {
                return ResourceManager.GetString("ActionInitParString", resourceCulture);
            }
        }
        
        public static string ActionLogsString {
            get {
                return ResourceManager.GetString("ActionLogsString", resourceCulture);
            }
        }
        
        public static string ActionOptionsClearNvString {
            get {
                return ResourceManager.GetString("ActionOptionsClearNvString", resourceCulture);
            }
        }
        
        public static string ActionOptionsComplete {
            get {
                return ResourceManager.GetString("ActionOptionsComplete", resourceCulture);
            }
        }
        
        public static string ActionOptionsError {
            get {
                return ResourceManager.GetString("ActionOptionsError", resourceCulture);
            }
        }
        
        public static string ActionOptionsSuccess {
            get {
                return ResourceManager.GetString("ActionOptionsSuccess", resourceCulture);
            }
        }
        
        public static string ActionQuestionString {
            get {
                return ResourceManager.GetString("ActionQuestionString", resourceCulture);
            }
        }
        
        public static string ActionString {
            get {
                return ResourceManager.GetString("ActionString", resourceCulture);
            }
        }
        
        public static string ActiveString {
            get {
                return ResourceManager.GetString("ActiveString", resourceCulture);
            }
        }
        
        public static string ActiveTaskString {
            get {
                return ResourceManager.GetString("ActiveTaskString", resourceCulture);
            }
        }
        
        public static string ActualBaudRate {
            get {
                return ResourceManager.GetString("ActualBaudRate", resourceCulture);
            }
        }
        
        public static string AddColumnString {
            get {
                return ResourceManager.GetString("AddColumnString", resourceCulture);
            }
        }
        
        public static string AddedToDailyString {
            get {
                return ResourceManager.GetString("AddedToDailyString", resourceCulture);
            }
        }
        
        public static string AddKmlString {
            get {
                return ResourceManager.GetString("AddKmlString", resourceCulture);
            }
        }
        
        public static string AddSignalString {
            get {
                return ResourceManager.GetString("AddSignalString", resourceCulture);
            }
        }
        
        public static string AddString {
            get {
                return ResourceManager.GetString("AddString", resourceCulture);
            }
        }
        
        public static string AllFilesDeleteConfirmation {
            get {
                return ResourceManager.GetString("AllFilesDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string AllSpectrumDeleteConfirmation {
            get {
                return ResourceManager.GetString("AllSpectrumDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string AllString {
            get {
                return ResourceManager.GetString("AllString", resourceCulture);
            }
        }
        
        public static string AntennaEasting {
            get {
                return ResourceManager.GetString("AntennaEasting", resourceCulture);
            }
        }
        
        public static string AntennaListGetError {
            get {
                return ResourceManager.GetString("AntennaListGetError", resourceCulture);
            }
        }
        
        public static string AntennaNorthing {
            get {
                return ResourceManager.GetString("AntennaNorthing", resourceCulture);
            }
        }
        
        public static string AntennaString {
            get {
                return ResourceManager.GetString("AntennaString", resourceCulture);
            }
        }
        
        public static string AntennaTypesListGetError {
            get {
                return ResourceManager.GetString("AntennaTypesListGetError", resourceCulture);
            }
        }
        
        public static string ApcString {
            get {
                return ResourceManager.GetString("ApcString", resourceCulture);
            }
        }
        
        public static string AppStartedString {
            get {
                return ResourceManager.GetString("AppStartedString", resourceCulture);
            }
        }
        
        public static string ArgumentsString {
            get {
                return ResourceManager.GetString("ArgumentsString", resourceCulture);
            }
        }
        
        public static string ArpString {
            get {
                return ResourceManager.GetString("ArpString", resourceCulture);
            }
        }
        
        public static string AsicFrequencyChangeString {
            get {
                return ResourceManager.GetString("AsicFrequencyChangeString", resourceCulture);
            }
        }
        
        public static string AuthorizationString {
            get {
                return ResourceManager.GetString("AuthorizationString", resourceCulture);
            }
        }
        
        public static string AuthotificationString {
            get {
                return ResourceManager.GetString("AuthotificationString", resourceCulture);
            }
        }
        
        public static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        public static string AutoMessString {
            get {
                return ResourceManager.GetString("AutoMessString", resourceCulture);
            }
        }
        
        public static string AutoNotifString1 {
            get {
                return ResourceManager.GetString("AutoNotifString1", resourceCulture);
            }
        }
        
        public static string AutoNotifString2 {
            get {
                return ResourceManager.GetString("AutoNotifString2", resourceCulture);
            }
        }
        
        public static string AutoProcessingString {
            get {
                return ResourceManager.GetString("AutoProcessingString", resourceCulture);
            }
        }
        
        public static string AutoTasksString {
            get {
                return ResourceManager.GetString("AutoTasksString", resourceCulture);
            }
        }
        
        public static string AverageSnr {
            get {
                return ResourceManager.GetString("AverageSnr", resourceCulture);
            }
        }
        
        public static string Base {
            get {
                return ResourceManager.GetString("Base", resourceCulture);
            }
        }
        
        public static string BaseCorrectionErrorString {
            get {
                return ResourceManager.GetString("BaseCorrectionErrorString", resourceCulture);
            }
        }
        
        public static string BaseEmptyString {
            get {
                return ResourceManager.GetString("BaseEmptyString", resourceCulture);
            }
        }
        
        public static string BaseExistsString {
            get {
                return ResourceManager.GetString("BaseExistsString", resourceCulture);
            }
        }
        
        public static string BaseLayerString {
            get {
                return ResourceManager.GetString("BaseLayerString", resourceCulture);
            }
        }
        
        public static string BaseNotAvailableString {
            get {
                return ResourceManager.GetString("BaseNotAvailableString", resourceCulture);
            }
        }
        
        public static string BaseNotEnabledString {
            get {
                return ResourceManager.GetString("BaseNotEnabledString", resourceCulture);
            }
        }
        
        public static string BaseNotFoundString {
            get {
                return ResourceManager.GetString("BaseNotFoundString", resourceCulture);
            }
        }
        
        public static string BaseNotSupportString {
            get {
                return ResourceManager.GetString("BaseNotSupportString", resourceCulture);
            }
        }
        
        public static string BatchFileExecuting {
            get {
                return ResourceManager.GetString("BatchFileExecuting", resourceCulture);
            }
        }
        
        public static string BatchProcessFinished {
            get {
                return ResourceManager.GetString("BatchProcessFinished", resourceCulture);
            }
        }
        
        public static string BlockConditionString {
            get {
                return ResourceManager.GetString("BlockConditionString", resourceCulture);
            }
        }
        
        public static string BltBaudRateMesage {
            get {
                return ResourceManager.GetString("BltBaudRateMesage", resourceCulture);
            }
        }
        
        public static string BltChangeString {
            get {
                return ResourceManager.GetString("BltChangeString", resourceCulture);
            }
        }
        
        public static string BluetoothBussyString {
            get {
                return ResourceManager.GetString("BluetoothBussyString", resourceCulture);
            }
        }
        
        public static string BluetoothProgrammingString {
            get {
                return ResourceManager.GetString("BluetoothProgrammingString", resourceCulture);
            }
        }
        
        public static string BtOnTimeoutString {
            get {
                return ResourceManager.GetString("BtOnTimeoutString", resourceCulture);
            }
        }
        
        public static string BuildString {
            get {
                return ResourceManager.GetString("BuildString", resourceCulture);
            }
        }
        
        public static string Button100 {
            get {
                return ResourceManager.GetString("Button100", resourceCulture);
            }
        }
        
        public static string Button116 {
            get {
                return ResourceManager.GetString("Button116", resourceCulture);
            }
        }
        
        public static string Button130 {
            get {
                return ResourceManager.GetString("Button130", resourceCulture);
            }
        }
        
        public static string Button131 {
            get {
                return ResourceManager.GetString("Button131", resourceCulture);
            }
        }
        
        public static string Button135 {
            get {
                return ResourceManager.GetString("Button135", resourceCulture);
            }
        }
        
        public static string Button136 {
            get {
                return ResourceManager.GetString("Button136", resourceCulture);
            }
        }
        
        public static string Button137 {
            get {
                return ResourceManager.GetString("Button137", resourceCulture);
            }
        }
        
        public static string Button138 {
            get {
                return ResourceManager.GetString("Button138", resourceCulture);
            }
        }
        
        public static string Button139 {
            get {
                return ResourceManager.GetString("Button139", resourceCulture);
            }
        }
        
        public static string Button140 {
            get {
                return ResourceManager.GetString("Button140", resourceCulture);
            }
        }
        
        public static string Button142 {
            get {
                return ResourceManager.GetString("Button142", resourceCulture);
            }
        }
        
        public static string Button149 {
            get {
                return ResourceManager.GetString("Button149", resourceCulture);
            }
        }
        
        public static string Button160 {
            get {
                return ResourceManager.GetString("Button160", resourceCulture);
            }
        }
        
        public static string Button1601 {
            get {
                return ResourceManager.GetString("Button1601", resourceCulture);
            }
        }
        
        public static string Button161 {
            get {
                return ResourceManager.GetString("Button161", resourceCulture);
            }
        }
        
        public static string Button189 {
            get {
                return ResourceManager.GetString("Button189", resourceCulture);
            }
        }
        
        public static string Button222 {
            get {
                return ResourceManager.GetString("Button222", resourceCulture);
            }
        }
        
        public static string Button232 {
            get {
                return ResourceManager.GetString("Button232", resourceCulture);
            }
        }
        
        public static string Button233 {
            get {
                return ResourceManager.GetString("Button233", resourceCulture);
            }
        }
        
        public static string Button234 {
            get {
                return ResourceManager.GetString("Button234", resourceCulture);
            }
        }
        
        public static string Button235 {
            get {
                return ResourceManager.GetString("Button235", resourceCulture);
            }
        }
        
        public static string Button241 {
            get {
                return ResourceManager.GetString("Button241", resourceCulture);
            }
        }
        
        public static string Button244 {
            get {
                return ResourceManager.GetString("Button244", resourceCulture);
            }
        }
        
        public static string Button270 {
            get {
                return ResourceManager.GetString("Button270", resourceCulture);
            }
        }
        
        public static string Button287 {
            get {
                return ResourceManager.GetString("Button287", resourceCulture);
            }
        }
        
        public static string Button290 {
            get {
                return ResourceManager.GetString("Button290", resourceCulture);
            }
        }
        
        public static string Button291 {
            get {
                return ResourceManager.GetString("Button291", resourceCulture);
            }
        }
        
        public static string Button296 {
            get {
                return ResourceManager.GetString("Button296", resourceCulture);
            }
        }
        
        public static string Button307 {
            get {
                return ResourceManager.GetString("Button307", resourceCulture);
            }
        }
        
        public static string Button372 {
            get {
                return ResourceManager.GetString("Button372", resourceCulture);
            }
        }
        
        public static string Button373 {
            get {
                return ResourceManager.GetString("Button373", resourceCulture);
            }
        }
        
        public static string Button380 {
            get {
                return ResourceManager.GetString("Button380", resourceCulture);
            }
        }
        
        public static string Button387 {
            get {
                return ResourceManager.GetString("Button387", resourceCulture);
            }
        }
        
        public static string Button388 {
            get {
                return ResourceManager.GetString("Button388", resourceCulture);
            }
        }
        
        public static string Button43 {
            get {
                return ResourceManager.GetString("Button43", resourceCulture);
            }
        }
        
        public static string Button451 {
            get {
                return ResourceManager.GetString("Button451", resourceCulture);
            }
        }
        
        public static string Button73 {
            get {
                return ResourceManager.GetString("Button73", resourceCulture);
            }
        }
        
        public static string Button74 {
            get {
                return ResourceManager.GetString("Button74", resourceCulture);
            }
        }
        
        public static string Button78 {
            get {
                return ResourceManager.GetString("Button78", resourceCulture);
            }
        }
        
        public static string Button79 {
            get {
                return ResourceManager.GetString("Button79", resourceCulture);
            }
        }
        
        public static string Button80 {
            get {
                return ResourceManager.GetString("Button80", resourceCulture);
            }
        }
        
        public static string Button93 {
            get {
                return ResourceManager.GetString("Button93", resourceCulture);
            }
        }
        
        public static string Button95 {
            get {
                return ResourceManager.GetString("Button95", resourceCulture);
            }
        }
        
        public static string Button96 {
            get {
                return ResourceManager.GetString("Button96", resourceCulture);
            }
        }
        
        public static string Button97 {
            get {
                return ResourceManager.GetString("Button97", resourceCulture);
            }
        }
        
        public static string Button99 {
            get {
                return ResourceManager.GetString("Button99", resourceCulture);
            }
        }
        
        public static string ByString {
            get {
                return ResourceManager.GetString("ByString", resourceCulture);
            }
        }
        
        public static string C6String {
            get {
                return ResourceManager.GetString("C6String", resourceCulture);
            }
        }
        
        public static string C7String {
            get {
                return ResourceManager.GetString("C7String", resourceCulture);
            }
        }
        
        public static string C8String {
            get {
                return ResourceManager.GetString("C8String", resourceCulture);
            }
        }
        
        public static string CanceledString {
            get {
                return ResourceManager.GetString("CanceledString", resourceCulture);
            }
        }
        
        public static string CancelFwUploadingString {
            get {
                return ResourceManager.GetString("CancelFwUploadingString", resourceCulture);
            }
        }
        
        public static string CanCloseConnectionError {
            get {
                return ResourceManager.GetString("CanCloseConnectionError", resourceCulture);
            }
        }
        
        public static string CanConnection {
            get {
                return ResourceManager.GetString("CanConnection", resourceCulture);
            }
        }
        
        public static string CanConnectionError {
            get {
                return ResourceManager.GetString("CanConnectionError", resourceCulture);
            }
        }
        
        public static string CanInitializeFldString {
            get {
                return ResourceManager.GetString("CanInitializeFldString", resourceCulture);
            }
        }
        
        public static string CannotGetInfoString {
            get {
                return ResourceManager.GetString("CannotGetInfoString", resourceCulture);
            }
        }
        
        public static string CannotInitializeReceiverString {
            get {
                return ResourceManager.GetString("CannotInitializeReceiverString", resourceCulture);
            }
        }
        
        public static string CanNotOpenChannel {
            get {
                return ResourceManager.GetString("CanNotOpenChannel", resourceCulture);
            }
        }
        
        public static string CaptureChannelString {
            get {
                return ResourceManager.GetString("CaptureChannelString", resourceCulture);
            }
        }
        
        public static string CartesianString {
            get {
                return ResourceManager.GetString("CartesianString", resourceCulture);
            }
        }
        
        public static string CashedString {
            get {
                return ResourceManager.GetString("CashedString", resourceCulture);
            }
        }
        
        public static string CashingDataString {
            get {
                return ResourceManager.GetString("CashingDataString", resourceCulture);
            }
        }
        
        public static string CashingFinishedString {
            get {
                return ResourceManager.GetString("CashingFinishedString", resourceCulture);
            }
        }
        
        public static string CAString {
            get {
                return ResourceManager.GetString("CAString", resourceCulture);
            }
        }
        
        public static string CBString {
            get {
                return ResourceManager.GetString("CBString", resourceCulture);
            }
        }
        
        public static string CCString {
            get {
                return ResourceManager.GetString("CCString", resourceCulture);
            }
        }
        
        public static string CDString {
            get {
                return ResourceManager.GetString("CDString", resourceCulture);
            }
        }
        
        public static string Channel {
            get {
                return ResourceManager.GetString("Channel", resourceCulture);
            }
        }
        
        public static string ChannelLockedString {
            get {
                return ResourceManager.GetString("ChannelLockedString", resourceCulture);
            }
        }
        
        public static string ChannelWaitingString {
            get {
                return ResourceManager.GetString("ChannelWaitingString", resourceCulture);
            }
        }
        
        public static string CheckBox10 {
            get {
                return ResourceManager.GetString("CheckBox10", resourceCulture);
            }
        }
        
        public static string CheckBox11 {
            get {
                return ResourceManager.GetString("CheckBox11", resourceCulture);
            }
        }
        
        public static string CheckBox12 {
            get {
                return ResourceManager.GetString("CheckBox12", resourceCulture);
            }
        }
        
        public static string CheckBox13 {
            get {
                return ResourceManager.GetString("CheckBox13", resourceCulture);
            }
        }
        
        public static string CheckBox131 {
            get {
                return ResourceManager.GetString("CheckBox131", resourceCulture);
            }
        }
        
        public static string CheckBox132 {
            get {
                return ResourceManager.GetString("CheckBox132", resourceCulture);
            }
        }
        
        public static string CheckBox1321 {
            get {
                return ResourceManager.GetString("CheckBox1321", resourceCulture);
            }
        }
        
        public static string CheckBox14 {
            get {
                return ResourceManager.GetString("CheckBox14", resourceCulture);
            }
        }
        
        public static string CheckBox141 {
            get {
                return ResourceManager.GetString("CheckBox141", resourceCulture);
            }
        }
        
        public static string CheckBox142 {
            get {
                return ResourceManager.GetString("CheckBox142", resourceCulture);
            }
        }
        
        public static string CheckBox1421 {
            get {
                return ResourceManager.GetString("CheckBox1421", resourceCulture);
            }
        }
        
        public static string CheckBox14211 {
            get {
                return ResourceManager.GetString("CheckBox14211", resourceCulture);
            }
        }
        
        public static string CheckBox148 {
            get {
                return ResourceManager.GetString("CheckBox148", resourceCulture);
            }
        }
        
        public static string CheckBox15 {
            get {
                return ResourceManager.GetString("CheckBox15", resourceCulture);
            }
        }
        
        public static string CheckBox16 {
            get {
                return ResourceManager.GetString("CheckBox16", resourceCulture);
            }
        }
        
        public static string CheckBox18 {
            get {
                return ResourceManager.GetString("CheckBox18", resourceCulture);
            }
        }
        
        public static string CheckBox197 {
            get {
                return ResourceManager.GetString("CheckBox197", resourceCulture);
            }
        }
        
        public static string CheckBox201 {
            get {
                return ResourceManager.GetString("CheckBox201", resourceCulture);
            }
        }
        
        public static string CheckBox212 {
            get {
                return ResourceManager.GetString("CheckBox212", resourceCulture);
            }
        }
        
        public static string CheckBox213 {
            get {
                return ResourceManager.GetString("CheckBox213", resourceCulture);
            }
        }
        
        public static string CheckBox218 {
            get {
                return ResourceManager.GetString("CheckBox218", resourceCulture);
            }
        }
        
        public static string CheckBox23 {
            get {
                return ResourceManager.GetString("CheckBox23", resourceCulture);
            }
        }
        
        public static string CheckBox231 {
            get {
                return ResourceManager.GetString("CheckBox231", resourceCulture);
            }
        }
        
        public static string CheckBox24 {
            get {
                return ResourceManager.GetString("CheckBox24", resourceCulture);
            }
        }
        
        public static string CheckBox25 {
            get {
                return ResourceManager.GetString("CheckBox25", resourceCulture);
            }
        }
        
        public static string CheckBox26 {
            get {
                return ResourceManager.GetString("CheckBox26", resourceCulture);
            }
        }
        
        public static string CheckBox27 {
            get {
                return ResourceManager.GetString("CheckBox27", resourceCulture);
            }
        }
        
        public static string CheckBox28 {
            get {
                return ResourceManager.GetString("CheckBox28", resourceCulture);
            }
        }
        
        public static string CheckBox286 {
            get {
                return ResourceManager.GetString("CheckBox286", resourceCulture);
            }
        }
        
        public static string CheckBox29 {
            get {
                return ResourceManager.GetString("CheckBox29", resourceCulture);
            }
        }
        
        public static string CheckBox30 {
            get {
                return ResourceManager.GetString("CheckBox30", resourceCulture);
            }
        }
        
        public static string CheckBox31 {
            get {
                return ResourceManager.GetString("CheckBox31", resourceCulture);
            }
        }
        
        public static string CheckBox32 {
            get {
                return ResourceManager.GetString("CheckBox32", resourceCulture);
            }
        }
        
        public static string CheckBox33 {
            get {
                return ResourceManager.GetString("CheckBox33", resourceCulture);
            }
        }
        
        public static string CheckBox34 {
            get {
                return ResourceManager.GetString("CheckBox34", resourceCulture);
            }
        }
        
        public static string CheckBox35 {
            get {
                return ResourceManager.GetString("CheckBox35", resourceCulture);
            }
        }
        
        public static string CheckBox36 {
            get {
                return ResourceManager.GetString("CheckBox36", resourceCulture);
            }
        }
        
        public static string CheckBox37 {
            get {
                return ResourceManager.GetString("CheckBox37", resourceCulture);
            }
        }
        
        public static string CheckBox376 {
            get {
                return ResourceManager.GetString("CheckBox376", resourceCulture);
            }
        }
        
        public static string CheckBox377 {
            get {
                return ResourceManager.GetString("CheckBox377", resourceCulture);
            }
        }
        
        public static string CheckBox378 {
            get {
                return ResourceManager.GetString("CheckBox378", resourceCulture);
            }
        }
        
        public static string CheckBox379 {
            get {
                return ResourceManager.GetString("CheckBox379", resourceCulture);
            }
        }
        
        public static string CheckBox38 {
            get {
                return ResourceManager.GetString("CheckBox38", resourceCulture);
            }
        }
        
        public static string CheckBox39 {
            get {
                return ResourceManager.GetString("CheckBox39", resourceCulture);
            }
        }
        
        public static string CheckBox445 {
            get {
                return ResourceManager.GetString("CheckBox445", resourceCulture);
            }
        }
        
        public static string CheckBox446 {
            get {
                return ResourceManager.GetString("CheckBox446", resourceCulture);
            }
        }
        
        public static string CheckBox447 {
            get {
                return ResourceManager.GetString("CheckBox447", resourceCulture);
            }
        }
        
        public static string CheckBox448 {
            get {
                return ResourceManager.GetString("CheckBox448", resourceCulture);
            }
        }
        
        public static string CheckBox449 {
            get {
                return ResourceManager.GetString("CheckBox449", resourceCulture);
            }
        }
        
        public static string CheckBox450 {
            get {
                return ResourceManager.GetString("CheckBox450", resourceCulture);
            }
        }
        
        public static string CheckBox452 {
            get {
                return ResourceManager.GetString("CheckBox452", resourceCulture);
            }
        }
        
        public static string CheckBox58 {
            get {
                return ResourceManager.GetString("CheckBox58", resourceCulture);
            }
        }
        
        public static string CheckBox60 {
            get {
                return ResourceManager.GetString("CheckBox60", resourceCulture);
            }
        }
        
        public static string CheckBox7 {
            get {
                return ResourceManager.GetString("CheckBox7", resourceCulture);
            }
        }
        
        public static string CheckBox8 {
            get {
                return ResourceManager.GetString("CheckBox8", resourceCulture);
            }
        }
        
        public static string CheckBox91 {
            get {
                return ResourceManager.GetString("CheckBox91", resourceCulture);
            }
        }
        
        public static string CheckBox92 {
            get {
                return ResourceManager.GetString("CheckBox92", resourceCulture);
            }
        }
        
        public static string CheckBox94 {
            get {
                return ResourceManager.GetString("CheckBox94", resourceCulture);
            }
        }
        
        public static string CheckingFileString {
            get {
                return ResourceManager.GetString("CheckingFileString", resourceCulture);
            }
        }
        
        public static string CheckingString {
            get {
                return ResourceManager.GetString("CheckingString", resourceCulture);
            }
        }
        
        public static string CheckStateString {
            get {
                return ResourceManager.GetString("CheckStateString", resourceCulture);
            }
        }
        
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        
        public static string ClearAllstring {
            get {
                return ResourceManager.GetString("ClearAllstring", resourceCulture);
            }
        }
        
        public static string ClearAllTasksLog {
            get {
                return ResourceManager.GetString("ClearAllTasksLog", resourceCulture);
            }
        }
        
        public static string ClearLogsString {
            get {
                return ResourceManager.GetString("ClearLogsString", resourceCulture);
            }
        }
        
        public static string ClearNVFinishedString {
            get {
                return ResourceManager.GetString("ClearNVFinishedString", resourceCulture);
            }
        }
        
        public static string ClearNVRAMString {
            get {
                return ResourceManager.GetString("ClearNVRAMString", resourceCulture);
            }
        }
        
        public static string ClearStatisticsString {
            get {
                return ResourceManager.GetString("ClearStatisticsString", resourceCulture);
            }
        }
        
        public static string ClearTasksConfirmation {
            get {
                return ResourceManager.GetString("ClearTasksConfirmation", resourceCulture);
            }
        }
        
        public static string ClearTasksLog {
            get {
                return ResourceManager.GetString("ClearTasksLog", resourceCulture);
            }
        }
        
        public static string ClientsString {
            get {
                return ResourceManager.GetString("ClientsString", resourceCulture);
            }
        }
        
        public static string ClientString {
            get {
                return ResourceManager.GetString("ClientString", resourceCulture);
            }
        }
        
        public static string Closed {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }
        
        public static string CloseReceiverConnectionError {
            get {
                return ResourceManager.GetString("CloseReceiverConnectionError", resourceCulture);
            }
        }
        
        public static string ColumnDeleteConfirmation {
            get {
                return ResourceManager.GetString("ColumnDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string ColumnExistsString {
            get {
                return ResourceManager.GetString("ColumnExistsString", resourceCulture);
            }
        }
        
        public static string ComboBox220 {
            get {
                return ResourceManager.GetString("ComboBox220", resourceCulture);
            }
        }
        
        public static string ComboBoxItem353 {
            get {
                return ResourceManager.GetString("ComboBoxItem353", resourceCulture);
            }
        }
        
        public static string ComboBoxItem510 {
            get {
                return ResourceManager.GetString("ComboBoxItem510", resourceCulture);
            }
        }
        
        public static string ComboBoxItem66 {
            get {
                return ResourceManager.GetString("ComboBoxItem66", resourceCulture);
            }
        }
        
        public static string ComboBoxItem67 {
            get {
                return ResourceManager.GetString("ComboBoxItem67", resourceCulture);
            }
        }
        
        public static string ComboBoxItem69 {
            get {
                return ResourceManager.GetString("ComboBoxItem69", resourceCulture);
            }
        }
        
        public static string ComboBoxItem70 {
            get {
                return ResourceManager.GetString("ComboBoxItem70", resourceCulture);
            }
        }
        
        public static string ComboBoxItem71 {
            get {
                return ResourceManager.GetString("ComboBoxItem71", resourceCulture);
            }
        }
        
        public static string ComboBoxItem72 {
            get {
                return ResourceManager.GetString("ComboBoxItem72", resourceCulture);
            }
        }
        
        public static string ComboBoxItem81 {
            get {
                return ResourceManager.GetString("ComboBoxItem81", resourceCulture);
            }
        }
        
        public static string ComboBoxItem82 {
            get {
                return ResourceManager.GetString("ComboBoxItem82", resourceCulture);
            }
        }
        
        public static string ComboBoxItem83 {
            get {
                return ResourceManager.GetString("ComboBoxItem83", resourceCulture);
            }
        }
        
        public static string ComboBoxItem84 {
            get {
                return ResourceManager.GetString("ComboBoxItem84", resourceCulture);
            }
        }
        
        public static string ComboBoxItem85 {
            get {
                return ResourceManager.GetString("ComboBoxItem85", resourceCulture);
            }
        }
        
        public static string ComboBoxItem86 {
            get {
                return ResourceManager.GetString("ComboBoxItem86", resourceCulture);
            }
        }
        
        public static string ComboBoxItem87 {
            get {
                return ResourceManager.GetString("ComboBoxItem87", resourceCulture);
            }
        }
        
        public static string ComboBoxItem88 {
            get {
                return ResourceManager.GetString("ComboBoxItem88", resourceCulture);
            }
        }
        
        public static string ComboBoxItem89 {
            get {
                return ResourceManager.GetString("ComboBoxItem89", resourceCulture);
            }
        }
        
        public static string ComboBoxItem90 {
            get {
                return ResourceManager.GetString("ComboBoxItem90", resourceCulture);
            }
        }
        
        public static string CommandLine {
            get {
                return ResourceManager.GetString("CommandLine", resourceCulture);
            }
        }
        
        public static string CompassTextBlock {
            get {
                return ResourceManager.GetString("CompassTextBlock", resourceCulture);
            }
        }
        
        public static string CompletedString {
            get {
                return ResourceManager.GetString("CompletedString", resourceCulture);
            }
        }
        
        public static string CompressDbConfirmString {
            get {
                return ResourceManager.GetString("CompressDbConfirmString", resourceCulture);
            }
        }
        
        public static string CompressDbString {
            get {
                return ResourceManager.GetString("CompressDbString", resourceCulture);
            }
        }
        
        public static string CompressDbWaitingString {
            get {
                return ResourceManager.GetString("CompressDbWaitingString", resourceCulture);
            }
        }
        
        public static string CompressingError {
            get {
                return ResourceManager.GetString("CompressingError", resourceCulture);
            }
        }
        
        public static string CompressingString {
            get {
                return ResourceManager.GetString("CompressingString", resourceCulture);
            }
        }
        
        public static string CompressTo {
            get {
                return ResourceManager.GetString("CompressTo", resourceCulture);
            }
        }
        
        public static string ConfigCreateUnSuccess {
            get {
                return ResourceManager.GetString("ConfigCreateUnSuccess", resourceCulture);
            }
        }
        
        public static string ConfigDeleteUnSuccess {
            get {
                return ResourceManager.GetString("ConfigDeleteUnSuccess", resourceCulture);
            }
        }
        
        public static string ConfigReadSuccess {
            get {
                return ResourceManager.GetString("ConfigReadSuccess", resourceCulture);
            }
        }
        
        public static string ConfigReadUnSuccess {
            get {
                return ResourceManager.GetString("ConfigReadUnSuccess", resourceCulture);
            }
        }
        
        public static string ConfigurationSavedString {
            get {
                return ResourceManager.GetString("ConfigurationSavedString", resourceCulture);
            }
        }
        
        public static string ConfiguredString {
            get {
                return ResourceManager.GetString("ConfiguredString", resourceCulture);
            }
        }
        
        public static string ConfiguringPortsString {
            get {
                return ResourceManager.GetString("ConfiguringPortsString", resourceCulture);
            }
        }
        
        public static string ConfiguringString {
            get {
                return ResourceManager.GetString("ConfiguringString", resourceCulture);
            }
        }
        
        public static string ConfirmationString {
            get {
                return ResourceManager.GetString("ConfirmationString", resourceCulture);
            }
        }
        
        public static string ConnectedClientsString {
            get {
                return ResourceManager.GetString("ConnectedClientsString", resourceCulture);
            }
        }
        
        public static string ConnectedString {
            get {
                return ResourceManager.GetString("ConnectedString", resourceCulture);
            }
        }
        
        public static string Connecting {
            get {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }
        
        public static string ConnectingFailedString {
            get {
                return ResourceManager.GetString("ConnectingFailedString", resourceCulture);
            }
        }
        
        public static string ConnectingToServerString {
            get {
                return ResourceManager.GetString("ConnectingToServerString", resourceCulture);
            }
        }
        
        public static string ConnectingWaitString {
            get {
                return ResourceManager.GetString("ConnectingWaitString", resourceCulture);
            }
        }
        
        public static string ConnectionDeleteConfirmation {
            get {
                return ResourceManager.GetString("ConnectionDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string ConnectionLoginError {
            get {
                return ResourceManager.GetString("ConnectionLoginError", resourceCulture);
            }
        }
        
        public static string ConnectionNotFoundError {
            get {
                return ResourceManager.GetString("ConnectionNotFoundError", resourceCulture);
            }
        }
        
        public static string ConnectionsCount {
            get {
                return ResourceManager.GetString("ConnectionsCount", resourceCulture);
            }
        }
        
        public static string ConnectionsCountString {
            get {
                return ResourceManager.GetString("ConnectionsCountString", resourceCulture);
            }
        }
        
        public static string ConnectionSettingsParseError {
            get {
                return ResourceManager.GetString("ConnectionSettingsParseError", resourceCulture);
            }
        }
        
        public static string ConnectionsString {
            get {
                return ResourceManager.GetString("ConnectionsString", resourceCulture);
            }
        }
        
        public static string ConnectionString {
            get {
                return ResourceManager.GetString("ConnectionString", resourceCulture);
            }
        }
        
        public static string ConnectionTimeout {
            get {
                return ResourceManager.GetString("ConnectionTimeout", resourceCulture);
            }
        }
        
        public static string ConnectionTimeOutString {
            get {
                return ResourceManager.GetString("ConnectionTimeOutString", resourceCulture);
            }
        }
        
        public static string ConnectionTimeString {
            get {
                return ResourceManager.GetString("ConnectionTimeString", resourceCulture);
            }
        }
        
        public static string ConnectModemString {
            get {
                return ResourceManager.GetString("ConnectModemString", resourceCulture);
            }
        }
        
        public static string ConvertedDataNotFound {
            get {
                return ResourceManager.GetString("ConvertedDataNotFound", resourceCulture);
            }
        }
        
        public static string ConvertedSuccesssfully {
            get {
                return ResourceManager.GetString("ConvertedSuccesssfully", resourceCulture);
            }
        }
        
        public static string ConvertingError {
            get {
                return ResourceManager.GetString("ConvertingError", resourceCulture);
            }
        }
        
        public static string CopyrightString {
            get {
                return ResourceManager.GetString("CopyrightString", resourceCulture);
            }
        }
        
        public static string CorrectinPortError {
            get {
                return ResourceManager.GetString("CorrectinPortError", resourceCulture);
            }
        }
        
        public static string CorrectionSetString {
            get {
                return ResourceManager.GetString("CorrectionSetString", resourceCulture);
            }
        }
        
        public static string CorrectionsRoverWaitingString {
            get {
                return ResourceManager.GetString("CorrectionsRoverWaitingString", resourceCulture);
            }
        }
        
        public static string CorrectionsWaitingString {
            get {
                return ResourceManager.GetString("CorrectionsWaitingString", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string CreateConnectionObjectError {
            get {
                return ResourceManager.GetString("CreateConnectionObjectError", resourceCulture);
            }
        }
        
        public static string CSString {
            get {
                return ResourceManager.GetString("CSString", resourceCulture);
            }
        }
        
        public static string CustomAccount {
            get {
                return ResourceManager.GetString("CustomAccount", resourceCulture);
            }
        }
        
        public static string CycleSlips {
            get {
                return ResourceManager.GetString("CycleSlips", resourceCulture);
            }
        }
        
        public static string D6String {
            get {
                return ResourceManager.GetString("D6String", resourceCulture);
            }
        }
        
        public static string D7String {
            get {
                return ResourceManager.GetString("D7String", resourceCulture);
            }
        }
        
        public static string D8String {
            get {
                return ResourceManager.GetString("D8String", resourceCulture);
            }
        }
        
        public static string DailyString {
            get {
                return ResourceManager.GetString("DailyString", resourceCulture);
            }
        }
        
        public static string DAString {
            get {
                return ResourceManager.GetString("DAString", resourceCulture);
            }
        }
        
        public static string DataFormatError {
            get {
                return ResourceManager.GetString("DataFormatError", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DaysString {
            get {
                return ResourceManager.GetString("DaysString", resourceCulture);
            }
        }
        
        public static string DbCreatingError {
            get {
                return ResourceManager.GetString("DbCreatingError", resourceCulture);
            }
        }
        
        public static string DbOpenningError {
            get {
                return ResourceManager.GetString("DbOpenningError", resourceCulture);
            }
        }
        
        public static string DBString {
            get {
                return ResourceManager.GetString("DBString", resourceCulture);
            }
        }
        
        public static string DbToolsString {
            get {
                return ResourceManager.GetString("DbToolsString", resourceCulture);
            }
        }
        
        public static string DCString {
            get {
                return ResourceManager.GetString("DCString", resourceCulture);
            }
        }
        
        public static string DDString {
            get {
                return ResourceManager.GetString("DDString", resourceCulture);
            }
        }
        
        public static string DeleteAllString {
            get {
                return ResourceManager.GetString("DeleteAllString", resourceCulture);
            }
        }
        
        public static string DeleteLongOperationString {
            get {
                return ResourceManager.GetString("DeleteLongOperationString", resourceCulture);
            }
        }
        
        public static string DeleteOlderString {
            get {
                return ResourceManager.GetString("DeleteOlderString", resourceCulture);
            }
        }
        
        public static string DeleteRecordError {
            get {
                return ResourceManager.GetString("DeleteRecordError", resourceCulture);
            }
        }
        
        public static string DeleteRecordString {
            get {
                return ResourceManager.GetString("DeleteRecordString", resourceCulture);
            }
        }
        
        public static string DeleteTemplateString {
            get {
                return ResourceManager.GetString("DeleteTemplateString", resourceCulture);
            }
        }
        
        public static string DeniedIncomingConnection {
            get {
                return ResourceManager.GetString("DeniedIncomingConnection", resourceCulture);
            }
        }
        
        public static string DependentConfirmationString {
            get {
                return ResourceManager.GetString("DependentConfirmationString", resourceCulture);
            }
        }
        
        public static string DeserializeError {
            get {
                return ResourceManager.GetString("DeserializeError", resourceCulture);
            }
        }
        
        public static string DirectoryCreatingError {
            get {
                return ResourceManager.GetString("DirectoryCreatingError", resourceCulture);
            }
        }
        
        public static string DiscardChangesString {
            get {
                return ResourceManager.GetString("DiscardChangesString", resourceCulture);
            }
        }
        
        public static string Disconnected {
            get {
                return ResourceManager.GetString("Disconnected", resourceCulture);
            }
        }
        
        public static string DisconnectedString {
            get {
                return ResourceManager.GetString("DisconnectedString", resourceCulture);
            }
        }
        
        public static string DisconnectFromString {
            get {
                return ResourceManager.GetString("DisconnectFromString", resourceCulture);
            }
        }
        
        public static string DisconnectWithoutReleseString {
            get {
                return ResourceManager.GetString("DisconnectWithoutReleseString", resourceCulture);
            }
        }
        
        public static string DownloadedString {
            get {
                return ResourceManager.GetString("DownloadedString", resourceCulture);
            }
        }
        
        public static string DownloadingString {
            get {
                return ResourceManager.GetString("DownloadingString", resourceCulture);
            }
        }
        
        public static string DriversString {
            get {
                return ResourceManager.GetString("DriversString", resourceCulture);
            }
        }
        
        public static string EditRecordError {
            get {
                return ResourceManager.GetString("EditRecordError", resourceCulture);
            }
        }
        
        public static string EditString {
            get {
                return ResourceManager.GetString("EditString", resourceCulture);
            }
        }
        
        public static string EmailNotificationsString {
            get {
                return ResourceManager.GetString("EmailNotificationsString", resourceCulture);
            }
        }
        
        public static string EmptyBatchPath {
            get {
                return ResourceManager.GetString("EmptyBatchPath", resourceCulture);
            }
        }
        
        public static string EmptyFieldString {
            get {
                return ResourceManager.GetString("EmptyFieldString", resourceCulture);
            }
        }
        
        public static string EmptyLogin {
            get {
                return ResourceManager.GetString("EmptyLogin", resourceCulture);
            }
        }
        
        public static string EmptyPassword {
            get {
                return ResourceManager.GetString("EmptyPassword", resourceCulture);
            }
        }
        
        public static string EmptySavePath {
            get {
                return ResourceManager.GetString("EmptySavePath", resourceCulture);
            }
        }
        
        public static string EpochsString {
            get {
                return ResourceManager.GetString("EpochsString", resourceCulture);
            }
        }
        
        public static string ErrorLogString {
            get {
                return ResourceManager.GetString("ErrorLogString", resourceCulture);
            }
        }
        
        public static string ErrorSavingFileString {
            get {
                return ResourceManager.GetString("ErrorSavingFileString", resourceCulture);
            }
        }
        
        public static string ErrorStartingNtripServer {
            get {
                return ResourceManager.GetString("ErrorStartingNtripServer", resourceCulture);
            }
        }
        
        public static string ErrorStartingTcpServer {
            get {
                return ResourceManager.GetString("ErrorStartingTcpServer", resourceCulture);
            }
        }
        
        public static string ErrorStoppingNtripServer {
            get {
                return ResourceManager.GetString("ErrorStoppingNtripServer", resourceCulture);
            }
        }
        
        public static string ErrorStoppingTcpServer {
            get {
                return ResourceManager.GetString("ErrorStoppingTcpServer", resourceCulture);
            }
        }
        
        public static string ErrorString {
            get {
                return ResourceManager.GetString("ErrorString", resourceCulture);
            }
        }
        
        public static string ErrorWhileConfigureUsbIo {
            get {
                return ResourceManager.GetString("ErrorWhileConfigureUsbIo", resourceCulture);
            }
        }
        
        public static string ErrorWhileSelectingRecords {
            get {
                return ResourceManager.GetString("ErrorWhileSelectingRecords", resourceCulture);
            }
        }
        
        public static string EventString {
            get {
                return ResourceManager.GetString("EventString", resourceCulture);
            }
        }
        
        public static string ExceededConectionsString {
            get {
                return ResourceManager.GetString("ExceededConectionsString", resourceCulture);
            }
        }
        
        public static string ExcelDetailHeaderString {
            get {
                return ResourceManager.GetString("ExcelDetailHeaderString", resourceCulture);
            }
        }
        
        public static string ExcelHeaderString {
            get {
                return ResourceManager.GetString("ExcelHeaderString", resourceCulture);
            }
        }
        
        public static string ExceptionOccured {
            get {
                return ResourceManager.GetString("ExceptionOccured", resourceCulture);
            }
        }
        
        public static string ExecuteString {
            get {
                return ResourceManager.GetString("ExecuteString", resourceCulture);
            }
        }
        
        public static string ExecuteTaskString {
            get {
                return ResourceManager.GetString("ExecuteTaskString", resourceCulture);
            }
        }
        
        public static string Expander103 {
            get {
                return ResourceManager.GetString("Expander103", resourceCulture);
            }
        }
        
        public static string Expander104 {
            get {
                return ResourceManager.GetString("Expander104", resourceCulture);
            }
        }
        
        public static string ExperationDateString {
            get {
                return ResourceManager.GetString("ExperationDateString", resourceCulture);
            }
        }
        
        public static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        public static string ExportDetailsString {
            get {
                return ResourceManager.GetString("ExportDetailsString", resourceCulture);
            }
        }
        
        public static string ExportString {
            get {
                return ResourceManager.GetString("ExportString", resourceCulture);
            }
        }
        
        public static string ExpressionString {
            get {
                return ResourceManager.GetString("ExpressionString", resourceCulture);
            }
        }
        
        public static string ExternalModemBluetoothString {
            get {
                return ResourceManager.GetString("ExternalModemBluetoothString", resourceCulture);
            }
        }
        
        public static string FailedString {
            get {
                return ResourceManager.GetString("FailedString", resourceCulture);
            }
        }
        
        public static string Faulted {
            get {
                return ResourceManager.GetString("Faulted", resourceCulture);
            }
        }
        
        public static string FieldsFillString {
            get {
                return ResourceManager.GetString("FieldsFillString", resourceCulture);
            }
        }
        
        public static string FileCreatingError {
            get {
                return ResourceManager.GetString("FileCreatingError", resourceCulture);
            }
        }
        
        public static string FileDeleteConfirmation {
            get {
                return ResourceManager.GetString("FileDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string FileExistsString {
            get {
                return ResourceManager.GetString("FileExistsString", resourceCulture);
            }
        }
        
        public static string FileForRinexNotFound {
            get {
                return ResourceManager.GetString("FileForRinexNotFound", resourceCulture);
            }
        }
        
        public static string FileModeChannelString {
            get {
                return ResourceManager.GetString("FileModeChannelString", resourceCulture);
            }
        }
        
        public static string FileNotExists {
            get {
                return ResourceManager.GetString("FileNotExists", resourceCulture);
            }
        }
        
        public static string FileNotFoundString {
            get {
                return ResourceManager.GetString("FileNotFoundString", resourceCulture);
            }
        }
        
        public static string FileOverwritingError {
            get {
                return ResourceManager.GetString("FileOverwritingError", resourceCulture);
            }
        }
        
        public static string FilePreficsStirng {
            get {
                return ResourceManager.GetString("FilePreficsStirng", resourceCulture);
            }
        }
        
        public static string FileRemovingString {
            get {
                return ResourceManager.GetString("FileRemovingString", resourceCulture);
            }
        }
        
        public static string FileRotationString {
            get {
                return ResourceManager.GetString("FileRotationString", resourceCulture);
            }
        }
        
        public static string FileSaveAs {
            get {
                return ResourceManager.GetString("FileSaveAs", resourceCulture);
            }
        }
        
        public static string FilesCountString {
            get {
                return ResourceManager.GetString("FilesCountString", resourceCulture);
            }
        }
        
        public static string FilesString {
            get {
                return ResourceManager.GetString("FilesString", resourceCulture);
            }
        }
        
        public static string FilesToFtoUploadingError {
            get {
                return ResourceManager.GetString("FilesToFtoUploadingError", resourceCulture);
            }
        }
        
        public static string FileString {
            get {
                return ResourceManager.GetString("FileString", resourceCulture);
            }
        }
        
        public static string FileSystemInitConfirmation {
            get {
                return ResourceManager.GetString("FileSystemInitConfirmation", resourceCulture);
            }
        }
        
        public static string FileSystemInitErrorString {
            get {
                return ResourceManager.GetString("FileSystemInitErrorString", resourceCulture);
            }
        }
        
        public static string FileSystemInitFinishedString {
            get {
                return ResourceManager.GetString("FileSystemInitFinishedString", resourceCulture);
            }
        }
        
        public static string FileSystemInitString {
            get {
                return ResourceManager.GetString("FileSystemInitString", resourceCulture);
            }
        }
        
        public static string FileToFtoUploadingError {
            get {
                return ResourceManager.GetString("FileToFtoUploadingError", resourceCulture);
            }
        }
        
        public static string FileTransferError {
            get {
                return ResourceManager.GetString("FileTransferError", resourceCulture);
            }
        }
        
        public static string FileTransferingString {
            get {
                return ResourceManager.GetString("FileTransferingString", resourceCulture);
            }
        }
        
        public static string FileTransferString {
            get {
                return ResourceManager.GetString("FileTransferString", resourceCulture);
            }
        }
        
        public static string FileTypeString {
            get {
                return ResourceManager.GetString("FileTypeString", resourceCulture);
            }
        }
        
        public static string FileUploadingError {
            get {
                return ResourceManager.GetString("FileUploadingError", resourceCulture);
            }
        }
        
        public static string FileUploadingProgressString {
            get {
                return ResourceManager.GetString("FileUploadingProgressString", resourceCulture);
            }
        }
        
        public static string FilterOptionsFileString {
            get {
                return ResourceManager.GetString("FilterOptionsFileString", resourceCulture);
            }
        }
        
        public static string FilterString {
            get {
                return ResourceManager.GetString("FilterString", resourceCulture);
            }
        }
        
        public static string Finished {
            get {
                return ResourceManager.GetString("Finished", resourceCulture);
            }
        }
        
        public static string FinishedLogTasks {
            get {
                return ResourceManager.GetString("FinishedLogTasks", resourceCulture);
            }
        }
        
        public static string FinishedString {
            get {
                return ResourceManager.GetString("FinishedString", resourceCulture);
            }
        }
        
        public static string FinishedSuccessfully {
            get {
                return ResourceManager.GetString("FinishedSuccessfully", resourceCulture);
            }
        }
        
        public static string FinishString {
            get {
                return ResourceManager.GetString("FinishString", resourceCulture);
            }
        }
        
        public static string FirmwareDownloading {
            get {
                return ResourceManager.GetString("FirmwareDownloading", resourceCulture);
            }
        }
        
        public static string FirmwareStatus {
            get {
                return ResourceManager.GetString("FirmwareStatus", resourceCulture);
            }
        }
        
        public static string FirmwareUploadingProgressString {
            get {
                return ResourceManager.GetString("FirmwareUploadingProgressString", resourceCulture);
            }
        }
        
        public static string FirmwareVersionString {
            get {
                return ResourceManager.GetString("FirmwareVersionString", resourceCulture);
            }
        }
        
        public static string FitToViewString {
            get {
                return ResourceManager.GetString("FitToViewString", resourceCulture);
            }
        }
        
        public static string FolderExists {
            get {
                return ResourceManager.GetString("FolderExists", resourceCulture);
            }
        }
        
        public static string FolderString {
            get {
                return ResourceManager.GetString("FolderString", resourceCulture);
            }
        }
        
        public static string ForceSpectrumString {
            get {
                return ResourceManager.GetString("ForceSpectrumString", resourceCulture);
            }
        }
        
        public static string ForModelString {
            get {
                return ResourceManager.GetString("ForModelString", resourceCulture);
            }
        }
        
        public static string FrequencyString {
            get {
                return ResourceManager.GetString("FrequencyString", resourceCulture);
            }
        }
        
        public static string FromFileString {
            get {
                return ResourceManager.GetString("FromFileString", resourceCulture);
            }
        }
        
        public static string FromInternetString {
            get {
                return ResourceManager.GetString("FromInternetString", resourceCulture);
            }
        }
        
        public static string FromString {
            get {
                return ResourceManager.GetString("FromString", resourceCulture);
            }
        }
        
        public static string FtpAccountDeleteConfirmation {
            get {
                return ResourceManager.GetString("FtpAccountDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string FtpAccountsString {
            get {
                return ResourceManager.GetString("FtpAccountsString", resourceCulture);
            }
        }
        
        public static string FtpServerString {
            get {
                return ResourceManager.GetString("FtpServerString", resourceCulture);
            }
        }
        
        public static string FtpString {
            get {
                return ResourceManager.GetString("FtpString", resourceCulture);
            }
        }
        
        public static string FtpUploading {
            get {
                return ResourceManager.GetString("FtpUploading", resourceCulture);
            }
        }
        
        public static string FwConfirmationString {
            get {
                return ResourceManager.GetString("FwConfirmationString", resourceCulture);
            }
        }
        
        public static string FwErrorString {
            get {
                return ResourceManager.GetString("FwErrorString", resourceCulture);
            }
        }
        
        public static string FwVersionUnavailable {
            get {
                return ResourceManager.GetString("FwVersionUnavailable", resourceCulture);
            }
        }
        
        public static string GalE5BString {
            get {
                return ResourceManager.GetString("GalE5BString", resourceCulture);
            }
        }
        
        public static string GenerateAutoMountPointsString {
            get {
                return ResourceManager.GetString("GenerateAutoMountPointsString", resourceCulture);
            }
        }
        
        public static string GenerateAutoMountPointsToolTip {
            get {
                return ResourceManager.GetString("GenerateAutoMountPointsToolTip", resourceCulture);
            }
        }
        
        public static string GenerateMountPointsString {
            get {
                return ResourceManager.GetString("GenerateMountPointsString", resourceCulture);
            }
        }
        
        public static string GeneratingReportError {
            get {
                return ResourceManager.GetString("GeneratingReportError", resourceCulture);
            }
        }
        
        public static string GeodeticString {
            get {
                return ResourceManager.GetString("GeodeticString", resourceCulture);
            }
        }
        
        public static string GetFileListString {
            get {
                return ResourceManager.GetString("GetFileListString", resourceCulture);
            }
        }
        
        public static string GetFromDbString {
            get {
                return ResourceManager.GetString("GetFromDbString", resourceCulture);
            }
        }
        
        public static string GetFromFileString {
            get {
                return ResourceManager.GetString("GetFromFileString", resourceCulture);
            }
        }
        
        public static string GetFromFolderString {
            get {
                return ResourceManager.GetString("GetFromFolderString", resourceCulture);
            }
        }
        
        public static string GetString {
            get {
                return ResourceManager.GetString("GetString", resourceCulture);
            }
        }
        
        public static string GgaString {
            get {
                return ResourceManager.GetString("GgaString", resourceCulture);
            }
        }
        
        public static string GlnL1 {
            get {
                return ResourceManager.GetString("GlnL1", resourceCulture);
            }
        }
        
        public static string GlnL1String {
            get {
                return ResourceManager.GetString("GlnL1String", resourceCulture);
            }
        }
        
        public static string GlnL2 {
            get {
                return ResourceManager.GetString("GlnL2", resourceCulture);
            }
        }
        
        public static string GlnL2String {
            get {
                return ResourceManager.GetString("GlnL2String", resourceCulture);
            }
        }
        
        public static string GlnL3 {
            get {
                return ResourceManager.GetString("GlnL3", resourceCulture);
            }
        }
        
        public static string GlnL3String {
            get {
                return ResourceManager.GetString("GlnL3String", resourceCulture);
            }
        }
        
        public static string GoToSettingsString {
            get {
                return ResourceManager.GetString("GoToSettingsString", resourceCulture);
            }
        }
        
        public static string GoToSpectrumsString {
            get {
                return ResourceManager.GetString("GoToSpectrumsString", resourceCulture);
            }
        }
        
        public static string GpsL1 {
            get {
                return ResourceManager.GetString("GpsL1", resourceCulture);
            }
        }
        
        public static string GpsL1String {
            get {
                return ResourceManager.GetString("GpsL1String", resourceCulture);
            }
        }
        
        public static string GpsL2 {
            get {
                return ResourceManager.GetString("GpsL2", resourceCulture);
            }
        }
        
        public static string GpsL2String {
            get {
                return ResourceManager.GetString("GpsL2String", resourceCulture);
            }
        }
        
        public static string GpsL5 {
            get {
                return ResourceManager.GetString("GpsL5", resourceCulture);
            }
        }
        
        public static string GpsL5String {
            get {
                return ResourceManager.GetString("GpsL5String", resourceCulture);
            }
        }
        
        public static string GreisCommandsString {
            get {
                return ResourceManager.GetString("GreisCommandsString", resourceCulture);
            }
        }
        
        public static string GreisModeChannelString {
            get {
                return ResourceManager.GetString("GreisModeChannelString", resourceCulture);
            }
        }
        
        public static string GridViewColumn236 {
            get {
                return ResourceManager.GetString("GridViewColumn236", resourceCulture);
            }
        }
        
        public static string GridViewColumn237 {
            get {
                return ResourceManager.GetString("GridViewColumn237", resourceCulture);
            }
        }
        
        public static string GridViewColumn238 {
            get {
                return ResourceManager.GetString("GridViewColumn238", resourceCulture);
            }
        }
        
        public static string GridViewColumn239 {
            get {
                return ResourceManager.GetString("GridViewColumn239", resourceCulture);
            }
        }
        
        public static string GridViewColumn240 {
            get {
                return ResourceManager.GetString("GridViewColumn240", resourceCulture);
            }
        }
        
        public static string GridViewColumn253 {
            get {
                return ResourceManager.GetString("GridViewColumn253", resourceCulture);
            }
        }
        
        public static string GridViewColumn272 {
            get {
                return ResourceManager.GetString("GridViewColumn272", resourceCulture);
            }
        }
        
        public static string GridViewColumn273 {
            get {
                return ResourceManager.GetString("GridViewColumn273", resourceCulture);
            }
        }
        
        public static string GridViewColumn275 {
            get {
                return ResourceManager.GetString("GridViewColumn275", resourceCulture);
            }
        }
        
        public static string GridViewColumn289 {
            get {
                return ResourceManager.GetString("GridViewColumn289", resourceCulture);
            }
        }
        
        public static string GridViewColumn292 {
            get {
                return ResourceManager.GetString("GridViewColumn292", resourceCulture);
            }
        }
        
        public static string GridViewColumn293 {
            get {
                return ResourceManager.GetString("GridViewColumn293", resourceCulture);
            }
        }
        
        public static string GridViewColumn294 {
            get {
                return ResourceManager.GetString("GridViewColumn294", resourceCulture);
            }
        }
        
        public static string GridViewColumn304 {
            get {
                return ResourceManager.GetString("GridViewColumn304", resourceCulture);
            }
        }
        
        public static string GridViewColumn306 {
            get {
                return ResourceManager.GetString("GridViewColumn306", resourceCulture);
            }
        }
        
        public static string GridViewColumn356 {
            get {
                return ResourceManager.GetString("GridViewColumn356", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader288 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader288", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader329 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader329", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader330 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader330", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader331 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader331", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader332 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader332", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader333 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader333", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader334 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader334", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader335 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader335", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader336 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader336", resourceCulture);
            }
        }
        
        public static string GridViewColumnHeader337 {
            get {
                return ResourceManager.GetString("GridViewColumnHeader337", resourceCulture);
            }
        }
        
        public static string GroupBox200 {
            get {
                return ResourceManager.GetString("GroupBox200", resourceCulture);
            }
        }
        
        public static string GroupBox214 {
            get {
                return ResourceManager.GetString("GroupBox214", resourceCulture);
            }
        }
        
        public static string GroupBox328 {
            get {
                return ResourceManager.GetString("GroupBox328", resourceCulture);
            }
        }
        
        public static string GroupBox75 {
            get {
                return ResourceManager.GetString("GroupBox75", resourceCulture);
            }
        }
        
        public static string GroupBox76 {
            get {
                return ResourceManager.GetString("GroupBox76", resourceCulture);
            }
        }
        
        public static string GroupBox77 {
            get {
                return ResourceManager.GetString("GroupBox77", resourceCulture);
            }
        }
        
        public static string HarmonicsString {
            get {
                return ResourceManager.GetString("HarmonicsString", resourceCulture);
            }
        }
        
        public static string HatanakaError {
            get {
                return ResourceManager.GetString("HatanakaError", resourceCulture);
            }
        }
        
        public static string HatanakaFinish {
            get {
                return ResourceManager.GetString("HatanakaFinish", resourceCulture);
            }
        }
        
        public static string HatanakaString {
            get {
                return ResourceManager.GetString("HatanakaString", resourceCulture);
            }
        }
        
        public static string HdopString {
            get {
                return ResourceManager.GetString("HdopString", resourceCulture);
            }
        }
        
        public static string HelloString {
            get {
                return ResourceManager.GetString("HelloString", resourceCulture);
            }
        }
        
        public static string HelpString {
            get {
                return ResourceManager.GetString("HelpString", resourceCulture);
            }
        }
        
        public static string Hour1 {
            get {
                return ResourceManager.GetString("Hour1", resourceCulture);
            }
        }
        
        public static string Hours24 {
            get {
                return ResourceManager.GetString("Hours24", resourceCulture);
            }
        }
        
        public static string Hours3 {
            get {
                return ResourceManager.GetString("Hours3", resourceCulture);
            }
        }
        
        public static string HourShort {
            get {
                return ResourceManager.GetString("HourShort", resourceCulture);
            }
        }
        
        public static string HubConnectionString {
            get {
                return ResourceManager.GetString("HubConnectionString", resourceCulture);
            }
        }
        
        public static string HubLogsString {
            get {
                return ResourceManager.GetString("HubLogsString", resourceCulture);
            }
        }
        
        public static string HubNotFound {
            get {
                return ResourceManager.GetString("HubNotFound", resourceCulture);
            }
        }
        
        public static string HubSettingsString {
            get {
                return ResourceManager.GetString("HubSettingsString", resourceCulture);
            }
        }
        
        public static string HubsString {
            get {
                return ResourceManager.GetString("HubsString", resourceCulture);
            }
        }
        
        public static string HubString {
            get {
                return ResourceManager.GetString("HubString", resourceCulture);
            }
        }
        
        public static string Hyperlink323 {
            get {
                return ResourceManager.GetString("Hyperlink323", resourceCulture);
            }
        }
        
        public static string Hyperlink324 {
            get {
                return ResourceManager.GetString("Hyperlink324", resourceCulture);
            }
        }
        
        public static string Hyperlink325 {
            get {
                return ResourceManager.GetString("Hyperlink325", resourceCulture);
            }
        }
        
        public static string Hyperlink326 {
            get {
                return ResourceManager.GetString("Hyperlink326", resourceCulture);
            }
        }
        
        public static string InconsistencyCommandParameters {
            get {
                return ResourceManager.GetString("InconsistencyCommandParameters", resourceCulture);
            }
        }
        
        public static string InconsistentFirmwareName {
            get {
                return ResourceManager.GetString("InconsistentFirmwareName", resourceCulture);
            }
        }
        
        public static string InconsistentHwVersion {
            get {
                return ResourceManager.GetString("InconsistentHwVersion", resourceCulture);
            }
        }
        
        public static string InconsistentIdString {
            get {
                return ResourceManager.GetString("InconsistentIdString", resourceCulture);
            }
        }
        
        public static string IncorrectConnectionSettingsString {
            get {
                return ResourceManager.GetString("IncorrectConnectionSettingsString", resourceCulture);
            }
        }
        
        public static string InfoReportPreparationString {
            get {
                return ResourceManager.GetString("InfoReportPreparationString", resourceCulture);
            }
        }
        
        public static string InformationString {
            get {
                return ResourceManager.GetString("InformationString", resourceCulture);
            }
        }
        
        public static string InfoString {
            get {
                return ResourceManager.GetString("InfoString", resourceCulture);
            }
        }
        
        public static string InitFileSystemString {
            get {
                return ResourceManager.GetString("InitFileSystemString", resourceCulture);
            }
        }
        
        public static string InitParFinishedString {
            get {
                return ResourceManager.GetString("InitParFinishedString", resourceCulture);
            }
        }
        
        public static string Input {
            get {
                return ResourceManager.GetString("Input", resourceCulture);
            }
        }
        
        public static string InsertRecordError {
            get {
                return ResourceManager.GetString("InsertRecordError", resourceCulture);
            }
        }
        
        public static string InstallDriverString {
            get {
                return ResourceManager.GetString("InstallDriverString", resourceCulture);
            }
        }
        
        public static string IntegerDataOverflowError {
            get {
                return ResourceManager.GetString("IntegerDataOverflowError", resourceCulture);
            }
        }
        
        public static string InternalCoreNormal {
            get {
                return ResourceManager.GetString("InternalCoreNormal", resourceCulture);
            }
        }
        
        public static string InvalidCanChannelName {
            get {
                return ResourceManager.GetString("InvalidCanChannelName", resourceCulture);
            }
        }
        
        public static string InvalidTaskTag {
            get {
                return ResourceManager.GetString("InvalidTaskTag", resourceCulture);
            }
        }
        
        public static string IrnssSystem {
            get {
                return ResourceManager.GetString("IrnssSystem", resourceCulture);
            }
        }
        
        public static string IrnssTextBlock {
            get {
                return ResourceManager.GetString("IrnssTextBlock", resourceCulture);
            }
        }
        
        public static string IsCanceledString {
            get {
                return ResourceManager.GetString("IsCanceledString", resourceCulture);
            }
        }
        
        public static string JAVADGNSS {
            get {
                return ResourceManager.GetString("JAVADGNSS", resourceCulture);
            }
        }
        
        public static string L1ArpOffsetsString {
            get {
                return ResourceManager.GetString("L1ArpOffsetsString", resourceCulture);
            }
        }
        
        public static string L1C {
            get {
                return ResourceManager.GetString("L1C", resourceCulture);
            }
        }
        
        public static string L5 {
            get {
                return ResourceManager.GetString("L5", resourceCulture);
            }
        }
        
        public static string L6String {
            get {
                return ResourceManager.GetString("L6String", resourceCulture);
            }
        }
        
        public static string L7String {
            get {
                return ResourceManager.GetString("L7String", resourceCulture);
            }
        }
        
        public static string L8String {
            get {
                return ResourceManager.GetString("L8String", resourceCulture);
            }
        }
        
        public static string LastMonthString {
            get {
                return ResourceManager.GetString("LastMonthString", resourceCulture);
            }
        }
        
        public static string LAString {
            get {
                return ResourceManager.GetString("LAString", resourceCulture);
            }
        }
        
        public static string LatestVersionString {
            get {
                return ResourceManager.GetString("LatestVersionString", resourceCulture);
            }
        }
        
        public static string LBString {
            get {
                return ResourceManager.GetString("LBString", resourceCulture);
            }
        }
        
        public static string LCString {
            get {
                return ResourceManager.GetString("LCString", resourceCulture);
            }
        }
        
        public static string LDString {
            get {
                return ResourceManager.GetString("LDString", resourceCulture);
            }
        }
        
        public static string LessSlots {
            get {
                return ResourceManager.GetString("LessSlots", resourceCulture);
            }
        }
        
        public static string LinkWaitingString {
            get {
                return ResourceManager.GetString("LinkWaitingString", resourceCulture);
            }
        }
        
        public static string ListViewItem264 {
            get {
                return ResourceManager.GetString("ListViewItem264", resourceCulture);
            }
        }
        
        public static string ListViewItem265 {
            get {
                return ResourceManager.GetString("ListViewItem265", resourceCulture);
            }
        }
        
        public static string ListViewItem266 {
            get {
                return ResourceManager.GetString("ListViewItem266", resourceCulture);
            }
        }
        
        public static string ListViewItem267 {
            get {
                return ResourceManager.GetString("ListViewItem267", resourceCulture);
            }
        }
        
        public static string ListViewItem268 {
            get {
                return ResourceManager.GetString("ListViewItem268", resourceCulture);
            }
        }
        
        public static string LoadedFromCashString {
            get {
                return ResourceManager.GetString("LoadedFromCashString", resourceCulture);
            }
        }
        
        public static string LoadingFromCashString {
            get {
                return ResourceManager.GetString("LoadingFromCashString", resourceCulture);
            }
        }
        
        public static string LockingFailed {
            get {
                return ResourceManager.GetString("LockingFailed", resourceCulture);
            }
        }
        
        public static string LogClearConfirm {
            get {
                return ResourceManager.GetString("LogClearConfirm", resourceCulture);
            }
        }
        
        public static string LogClearString {
            get {
                return ResourceManager.GetString("LogClearString", resourceCulture);
            }
        }
        
        public static string LogErrorLevel {
            get {
                return ResourceManager.GetString("LogErrorLevel", resourceCulture);
            }
        }
        
        public static string LogFilterString {
            get {
                return ResourceManager.GetString("LogFilterString", resourceCulture);
            }
        }
        
        public static string LoggedCountString {
            get {
                return ResourceManager.GetString("LoggedCountString", resourceCulture);
            }
        }
        
        public static string LoggingString {
            get {
                return ResourceManager.GetString("LoggingString", resourceCulture);
            }
        }
        
        public static string LogInfoLevel {
            get {
                return ResourceManager.GetString("LogInfoLevel", resourceCulture);
            }
        }
        
        public static string LogWarningLevel {
            get {
                return ResourceManager.GetString("LogWarningLevel", resourceCulture);
            }
        }
        
        public static string MapString {
            get {
                return ResourceManager.GetString("MapString", resourceCulture);
            }
        }
        
        public static string MetricsString {
            get {
                return ResourceManager.GetString("MetricsString", resourceCulture);
            }
        }
        
        public static string MetricTemplateDeleteConfirmation {
            get {
                return ResourceManager.GetString("MetricTemplateDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string Min15 {
            get {
                return ResourceManager.GetString("Min15", resourceCulture);
            }
        }
        
        public static string Min30 {
            get {
                return ResourceManager.GetString("Min30", resourceCulture);
            }
        }
        
        public static string MinitesString {
            get {
                return ResourceManager.GetString("MinitesString", resourceCulture);
            }
        }
        
        public static string MinShortString {
            get {
                return ResourceManager.GetString("MinShortString", resourceCulture);
            }
        }
        
        public static string ModemConnectingErrorString {
            get {
                return ResourceManager.GetString("ModemConnectingErrorString", resourceCulture);
            }
        }
        
        public static string ModemDriverString {
            get {
                return ResourceManager.GetString("ModemDriverString", resourceCulture);
            }
        }
        
        public static string ModemNotDetectedString {
            get {
                return ResourceManager.GetString("ModemNotDetectedString", resourceCulture);
            }
        }
        
        public static string ModemNotFoundError {
            get {
                return ResourceManager.GetString("ModemNotFoundError", resourceCulture);
            }
        }
        
        public static string ModemResetingString {
            get {
                return ResourceManager.GetString("ModemResetingString", resourceCulture);
            }
        }
        
        public static string ModemSerialString {
            get {
                return ResourceManager.GetString("ModemSerialString", resourceCulture);
            }
        }
        
        public static string ModemSetupString {
            get {
                return ResourceManager.GetString("ModemSetupString", resourceCulture);
            }
        }
        
        public static string ModemsString {
            get {
                return ResourceManager.GetString("ModemsString", resourceCulture);
            }
        }
        
        public static string ModemString {
            get {
                return ResourceManager.GetString("ModemString", resourceCulture);
            }
        }
        
        public static string ModeString {
            get {
                return ResourceManager.GetString("ModeString", resourceCulture);
            }
        }
        
        public static string MonitoringString {
            get {
                return ResourceManager.GetString("MonitoringString", resourceCulture);
            }
        }
        
        public static string MoreSlots {
            get {
                return ResourceManager.GetString("MoreSlots", resourceCulture);
            }
        }
        
        public static string MountPointsString {
            get {
                return ResourceManager.GetString("MountPointsString", resourceCulture);
            }
        }
        
        public static string MountPointString {
            get {
                return ResourceManager.GetString("MountPointString", resourceCulture);
            }
        }
        
        public static string Network {
            get {
                return ResourceManager.GetString("Network", resourceCulture);
            }
        }
        
        public static string NeverString {
            get {
                return ResourceManager.GetString("NeverString", resourceCulture);
            }
        }
        
        public static string NoCommandsString {
            get {
                return ResourceManager.GetString("NoCommandsString", resourceCulture);
            }
        }
        
        public static string NoCorrectionsString {
            get {
                return ResourceManager.GetString("NoCorrectionsString", resourceCulture);
            }
        }
        
        public static string NoOptionsAvailableString {
            get {
                return ResourceManager.GetString("NoOptionsAvailableString", resourceCulture);
            }
        }
        
        public static string NoString {
            get {
                return ResourceManager.GetString("NoString", resourceCulture);
            }
        }
        
        public static string NotAutoEnabledString {
            get {
                return ResourceManager.GetString("NotAutoEnabledString", resourceCulture);
            }
        }
        
        public static string NoTemplatesString {
            get {
                return ResourceManager.GetString("NoTemplatesString", resourceCulture);
            }
        }
        
        public static string NotesString {
            get {
                return ResourceManager.GetString("NotesString", resourceCulture);
            }
        }
        
        public static string NotifEvent {
            get {
                return ResourceManager.GetString("NotifEvent", resourceCulture);
            }
        }
        
        public static string NotificationDisabled {
            get {
                return ResourceManager.GetString("NotificationDisabled", resourceCulture);
            }
        }
        
        public static string NotLinkQualityString {
            get {
                return ResourceManager.GetString("NotLinkQualityString", resourceCulture);
            }
        }
        
        public static string NotLoadedString {
            get {
                return ResourceManager.GetString("NotLoadedString", resourceCulture);
            }
        }
        
        public static string NotReceiveCorrectionsString {
            get {
                return ResourceManager.GetString("NotReceiveCorrectionsString", resourceCulture);
            }
        }
        
        public static string NotSolutionString {
            get {
                return ResourceManager.GetString("NotSolutionString", resourceCulture);
            }
        }
        
        public static string NotSupportedBaudRate {
            get {
                return ResourceManager.GetString("NotSupportedBaudRate", resourceCulture);
            }
        }
        
        public static string NotSupportedFldString {
            get {
                return ResourceManager.GetString("NotSupportedFldString", resourceCulture);
            }
        }
        
        public static string NotSupportedReceiverBaudRate {
            get {
                return ResourceManager.GetString("NotSupportedReceiverBaudRate", resourceCulture);
            }
        }
        
        public static string NotSupportedString {
            get {
                return ResourceManager.GetString("NotSupportedString", resourceCulture);
            }
        }
        
        public static string NotUniqueNtripAccountError {
            get {
                return ResourceManager.GetString("NotUniqueNtripAccountError", resourceCulture);
            }
        }
        
        public static string NotUniqueRcAccountError {
            get {
                return ResourceManager.GetString("NotUniqueRcAccountError", resourceCulture);
            }
        }
        
        public static string NotUniqueRcAccountIdError {
            get {
                return ResourceManager.GetString("NotUniqueRcAccountIdError", resourceCulture);
            }
        }
        
        public static string NotUniqueUserAccountError {
            get {
                return ResourceManager.GetString("NotUniqueUserAccountError", resourceCulture);
            }
        }
        
        public static string NotUniqueUserAccountIdError {
            get {
                return ResourceManager.GetString("NotUniqueUserAccountIdError", resourceCulture);
            }
        }
        
        public static string NotValidProperty {
            get {
                return ResourceManager.GetString("NotValidProperty", resourceCulture);
            }
        }
        
        public static string NoUsbReceivers {
            get {
                return ResourceManager.GetString("NoUsbReceivers", resourceCulture);
            }
        }
        
        public static string NtripAccountDeleteConfirmation {
            get {
                return ResourceManager.GetString("NtripAccountDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string NtripAccountsString {
            get {
                return ResourceManager.GetString("NtripAccountsString", resourceCulture);
            }
        }
        
        public static string NtripCaster {
            get {
                return ResourceManager.GetString("NtripCaster", resourceCulture);
            }
        }
        
        public static string NtripStatClearConfirm {
            get {
                return ResourceManager.GetString("NtripStatClearConfirm", resourceCulture);
            }
        }
        
        public static string NumberFilesString {
            get {
                return ResourceManager.GetString("NumberFilesString", resourceCulture);
            }
        }
        
        public static string OldRecordsClearConfirm {
            get {
                return ResourceManager.GetString("OldRecordsClearConfirm", resourceCulture);
            }
        }
        
        public static string OpenFirmwareString {
            get {
                return ResourceManager.GetString("OpenFirmwareString", resourceCulture);
            }
        }
        
        public static string OpeningString {
            get {
                return ResourceManager.GetString("OpeningString", resourceCulture);
            }
        }
        
        public static string OpenOptionsFileString {
            get {
                return ResourceManager.GetString("OpenOptionsFileString", resourceCulture);
            }
        }
        
        public static string OpenReceiverConnectionError {
            get {
                return ResourceManager.GetString("OpenReceiverConnectionError", resourceCulture);
            }
        }
        
        public static string OperationTimeoutString {
            get {
                return ResourceManager.GetString("OperationTimeoutString", resourceCulture);
            }
        }
        
        public static string OperationTimeString {
            get {
                return ResourceManager.GetString("OperationTimeString", resourceCulture);
            }
        }
        
        public static string OptinsLoadedString {
            get {
                return ResourceManager.GetString("OptinsLoadedString", resourceCulture);
            }
        }
        
        public static string OptionsColumnCurrent {
            get {
                return ResourceManager.GetString("OptionsColumnCurrent", resourceCulture);
            }
        }
        
        public static string OptionsColumnDate {
            get {
                return ResourceManager.GetString("OptionsColumnDate", resourceCulture);
            }
        }
        
        public static string OptionsColumnLeased {
            get {
                return ResourceManager.GetString("OptionsColumnLeased", resourceCulture);
            }
        }
        
        public static string OptionsColumnOption {
            get {
                return ResourceManager.GetString("OptionsColumnOption", resourceCulture);
            }
        }
        
        public static string OptionsColumnPurchased {
            get {
                return ResourceManager.GetString("OptionsColumnPurchased", resourceCulture);
            }
        }
        
        public static string OptionsLoadConfirmation {
            get {
                return ResourceManager.GetString("OptionsLoadConfirmation", resourceCulture);
            }
        }
        
        public static string OptionsReportPreparationString {
            get {
                return ResourceManager.GetString("OptionsReportPreparationString", resourceCulture);
            }
        }
        
        public static string OptionsString {
            get {
                return ResourceManager.GetString("OptionsString", resourceCulture);
            }
        }
        
        public static string OptionUploadingString {
            get {
                return ResourceManager.GetString("OptionUploadingString", resourceCulture);
            }
        }
        
        public static string OrString {
            get {
                return ResourceManager.GetString("OrString", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string Output {
            get {
                return ResourceManager.GetString("Output", resourceCulture);
            }
        }
        
        public static string PageString {
            get {
                return ResourceManager.GetString("PageString", resourceCulture);
            }
        }
        
        public static string PairedString {
            get {
                return ResourceManager.GetString("PairedString", resourceCulture);
            }
        }
        
        public static string PairingError {
            get {
                return ResourceManager.GetString("PairingError", resourceCulture);
            }
        }
        
        public static string PairingProcessString {
            get {
                return ResourceManager.GetString("PairingProcessString", resourceCulture);
            }
        }
        
        public static string PairingString {
            get {
                return ResourceManager.GetString("PairingString", resourceCulture);
            }
        }
        
        public static string ParallelTaskCount {
            get {
                return ResourceManager.GetString("ParallelTaskCount", resourceCulture);
            }
        }
        
        public static string ParamChangeString {
            get {
                return ResourceManager.GetString("ParamChangeString", resourceCulture);
            }
        }
        
        public static string ParameterErrorString {
            get {
                return ResourceManager.GetString("ParameterErrorString", resourceCulture);
            }
        }
        
        public static string ParameterLoadingString {
            get {
                return ResourceManager.GetString("ParameterLoadingString", resourceCulture);
            }
        }
        
        public static string ParameterRefreshingString {
            get {
                return ResourceManager.GetString("ParameterRefreshingString", resourceCulture);
            }
        }
        
        public static string ParametersInfoString {
            get {
                return ResourceManager.GetString("ParametersInfoString", resourceCulture);
            }
        }
        
        public static string ParametersString {
            get {
                return ResourceManager.GetString("ParametersString", resourceCulture);
            }
        }
        
        public static string ParamQueryExecutingError {
            get {
                return ResourceManager.GetString("ParamQueryExecutingError", resourceCulture);
            }
        }
        
        public static string ParamsReportPreparationString {
            get {
                return ResourceManager.GetString("ParamsReportPreparationString", resourceCulture);
            }
        }
        
        public static string ParInitString {
            get {
                return ResourceManager.GetString("ParInitString", resourceCulture);
            }
        }
        
        public static string PerformingBatchFileString {
            get {
                return ResourceManager.GetString("PerformingBatchFileString", resourceCulture);
            }
        }
        
        public static string PeriodString {
            get {
                return ResourceManager.GetString("PeriodString", resourceCulture);
            }
        }
        
        public static string PleaseUseString {
            get {
                return ResourceManager.GetString("PleaseUseString", resourceCulture);
            }
        }
        
        public static string PleaseWaitString {
            get {
                return ResourceManager.GetString("PleaseWaitString", resourceCulture);
            }
        }
        
        public static string PlotSettingsString {
            get {
                return ResourceManager.GetString("PlotSettingsString", resourceCulture);
            }
        }
        
        public static string PortBusyString {
            get {
                return ResourceManager.GetString("PortBusyString", resourceCulture);
            }
        }
        
        public static string PortOpenErrorString {
            get {
                return ResourceManager.GetString("PortOpenErrorString", resourceCulture);
            }
        }
        
        public static string PrepareString {
            get {
                return ResourceManager.GetString("PrepareString", resourceCulture);
            }
        }
        
        public static string PreparingDownloadString {
            get {
                return ResourceManager.GetString("PreparingDownloadString", resourceCulture);
            }
        }
        
        public static string PrintDetailsString {
            get {
                return ResourceManager.GetString("PrintDetailsString", resourceCulture);
            }
        }
        
        public static string PrintString {
            get {
                return ResourceManager.GetString("PrintString", resourceCulture);
            }
        }
        
        public static string ProcessedString {
            get {
                return ResourceManager.GetString("ProcessedString", resourceCulture);
            }
        }
        
        public static string ProductVersionString {
            get {
                return ResourceManager.GetString("ProductVersionString", resourceCulture);
            }
        }
        
        public static string ProfileTagString {
            get {
                return ResourceManager.GetString("ProfileTagString", resourceCulture);
            }
        }
        
        public static string Progress {
            get {
                return ResourceManager.GetString("Progress", resourceCulture);
            }
        }
        
        public static string Protocol {
            get {
                return ResourceManager.GetString("Protocol", resourceCulture);
            }
        }
        
        public static string QzssTextBlock {
            get {
                return ResourceManager.GetString("QzssTextBlock", resourceCulture);
            }
        }
        
        public static string RadioButton45 {
            get {
                return ResourceManager.GetString("RadioButton45", resourceCulture);
            }
        }
        
        public static string RadioButton46 {
            get {
                return ResourceManager.GetString("RadioButton46", resourceCulture);
            }
        }
        
        public static string RadioButton47 {
            get {
                return ResourceManager.GetString("RadioButton47", resourceCulture);
            }
        }
        
        public static string RadioButton48 {
            get {
                return ResourceManager.GetString("RadioButton48", resourceCulture);
            }
        }
        
        public static string RadioSpectrumsString {
            get {
                return ResourceManager.GetString("RadioSpectrumsString", resourceCulture);
            }
        }
        
        public static string RcAccountNotFoundError {
            get {
                return ResourceManager.GetString("RcAccountNotFoundError", resourceCulture);
            }
        }
        
        public static string ReadReceiverConnectionError {
            get {
                return ResourceManager.GetString("ReadReceiverConnectionError", resourceCulture);
            }
        }
        
        public static string RealtimeLogging {
            get {
                return ResourceManager.GetString("RealtimeLogging", resourceCulture);
            }
        }
        
        public static string RealtimeLoggingExitedString {
            get {
                return ResourceManager.GetString("RealtimeLoggingExitedString", resourceCulture);
            }
        }
        
        public static string ReceiverBltOffString {
            get {
                return ResourceManager.GetString("ReceiverBltOffString", resourceCulture);
            }
        }
        
        public static string ReceiverBluetoothPortError {
            get {
                return ResourceManager.GetString("ReceiverBluetoothPortError", resourceCulture);
            }
        }
        
        public static string ReceiverBusyString {
            get {
                return ResourceManager.GetString("ReceiverBusyString", resourceCulture);
            }
        }
        
        public static string ReceiverCanReconnect {
            get {
                return ResourceManager.GetString("ReceiverCanReconnect", resourceCulture);
            }
        }
        
        public static string ReceiverDefaultString {
            get {
                return ResourceManager.GetString("ReceiverDefaultString", resourceCulture);
            }
        }
        
        public static string ReceiverDeleteConfirmation {
            get {
                return ResourceManager.GetString("ReceiverDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string ReceiverDeleteFromMetricsConfirmation {
            get {
                return ResourceManager.GetString("ReceiverDeleteFromMetricsConfirmation", resourceCulture);
            }
        }
        
        public static string ReceiverDeletingConnectingError {
            get {
                return ResourceManager.GetString("ReceiverDeletingConnectingError", resourceCulture);
            }
        }
        
        public static string ReceiverDeletingError {
            get {
                return ResourceManager.GetString("ReceiverDeletingError", resourceCulture);
            }
        }
        
        public static string ReceiverDisconnectedString {
            get {
                return ResourceManager.GetString("ReceiverDisconnectedString", resourceCulture);
            }
        }
        
        public static string ReceiverDontRespond {
            get {
                return ResourceManager.GetString("ReceiverDontRespond", resourceCulture);
            }
        }
        
        public static string ReceiverId {
            get {
                return ResourceManager.GetString("ReceiverId", resourceCulture);
            }
        }
        
        public static string ReceiverInfoString {
            get {
                return ResourceManager.GetString("ReceiverInfoString", resourceCulture);
            }
        }
        
        public static string ReceiverModemBluetoothPortError {
            get {
                return ResourceManager.GetString("ReceiverModemBluetoothPortError", resourceCulture);
            }
        }
        
        public static string ReceiverModemNotReadyErrorString {
            get {
                return ResourceManager.GetString("ReceiverModemNotReadyErrorString", resourceCulture);
            }
        }
        
        public static string ReceiverName {
            get {
                return ResourceManager.GetString("ReceiverName", resourceCulture);
            }
        }
        
        public static string ReceiverNotFound {
            get {
                return ResourceManager.GetString("ReceiverNotFound", resourceCulture);
            }
        }
        
        public static string ReceiverNotFoundInDb {
            get {
                return ResourceManager.GetString("ReceiverNotFoundInDb", resourceCulture);
            }
        }
        
        public static string ReceiverNotFoundString {
            get {
                return ResourceManager.GetString("ReceiverNotFoundString", resourceCulture);
            }
        }
        
        public static string ReceiverNotPresent {
            get {
                return ResourceManager.GetString("ReceiverNotPresent", resourceCulture);
            }
        }
        
        public static string ReceiverReportString {
            get {
                return ResourceManager.GetString("ReceiverReportString", resourceCulture);
            }
        }
        
        public static string ReceiversString {
            get {
                return ResourceManager.GetString("ReceiversString", resourceCulture);
            }
        }
        
        public static string ReceiverString {
            get {
                return ResourceManager.GetString("ReceiverString", resourceCulture);
            }
        }
        
        public static string RecieverNotFound {
            get {
                return ResourceManager.GetString("RecieverNotFound", resourceCulture);
            }
        }
        
        public static string ReconnectingString {
            get {
                return ResourceManager.GetString("ReconnectingString", resourceCulture);
            }
        }
        
        public static string RecordingString {
            get {
                return ResourceManager.GetString("RecordingString", resourceCulture);
            }
        }
        
        public static string RefreshAfterReconnectionString {
            get {
                return ResourceManager.GetString("RefreshAfterReconnectionString", resourceCulture);
            }
        }
        
        public static string RefreshPortsString {
            get {
                return ResourceManager.GetString("RefreshPortsString", resourceCulture);
            }
        }
        
        public static string RemoteBy {
            get {
                return ResourceManager.GetString("RemoteBy", resourceCulture);
            }
        }
        
        public static string RemotePortDisabled {
            get {
                return ResourceManager.GetString("RemotePortDisabled", resourceCulture);
            }
        }
        
        public static string RemotePortUnavailable {
            get {
                return ResourceManager.GetString("RemotePortUnavailable", resourceCulture);
            }
        }
        
        public static string RemoveDisconnectedString {
            get {
                return ResourceManager.GetString("RemoveDisconnectedString", resourceCulture);
            }
        }
        
        public static string RemoveKmlString {
            get {
                return ResourceManager.GetString("RemoveKmlString", resourceCulture);
            }
        }
        
        public static string RemoveSelectedActionString {
            get {
                return ResourceManager.GetString("RemoveSelectedActionString", resourceCulture);
            }
        }
        
        public static string ReplyTimeoutString {
            get {
                return ResourceManager.GetString("ReplyTimeoutString", resourceCulture);
            }
        }
        
        public static string ReportErrorCaption {
            get {
                return ResourceManager.GetString("ReportErrorCaption", resourceCulture);
            }
        }
        
        public static string ReportErrorQuesttion {
            get {
                return ResourceManager.GetString("ReportErrorQuesttion", resourceCulture);
            }
        }
        
        public static string ReportGeneratingSrting {
            get {
                return ResourceManager.GetString("ReportGeneratingSrting", resourceCulture);
            }
        }
        
        public static string ReportLogsReceivingError {
            get {
                return ResourceManager.GetString("ReportLogsReceivingError", resourceCulture);
            }
        }
        
        public static string ReportNotFoundString {
            get {
                return ResourceManager.GetString("ReportNotFoundString", resourceCulture);
            }
        }
        
        public static string ReportString {
            get {
                return ResourceManager.GetString("ReportString", resourceCulture);
            }
        }
        
        public static string ResetRtkString {
            get {
                return ResourceManager.GetString("ResetRtkString", resourceCulture);
            }
        }
        
        public static string ResetString {
            get {
                return ResourceManager.GetString("ResetString", resourceCulture);
            }
        }
        
        public static string ResolutionString {
            get {
                return ResourceManager.GetString("ResolutionString", resourceCulture);
            }
        }
        
        public static string ResultFolderNotFound {
            get {
                return ResourceManager.GetString("ResultFolderNotFound", resourceCulture);
            }
        }
        
        public static string RevisionString {
            get {
                return ResourceManager.GetString("RevisionString", resourceCulture);
            }
        }
        
        public static string RightsRservedString {
            get {
                return ResourceManager.GetString("RightsRservedString", resourceCulture);
            }
        }
        
        public static string RinexConverting {
            get {
                return ResourceManager.GetString("RinexConverting", resourceCulture);
            }
        }
        
        public static string RinexFaulted {
            get {
                return ResourceManager.GetString("RinexFaulted", resourceCulture);
            }
        }
        
        public static string RinexFinished {
            get {
                return ResourceManager.GetString("RinexFinished", resourceCulture);
            }
        }
        
        public static string RinexString {
            get {
                return ResourceManager.GetString("RinexString", resourceCulture);
            }
        }
        
        public static string RoverStatus {
            get {
                return ResourceManager.GetString("RoverStatus", resourceCulture);
            }
        }
        
        public static string RTCountString {
            get {
                return ResourceManager.GetString("RTCountString", resourceCulture);
            }
        }
        
        public static string RTIntervalString {
            get {
                return ResourceManager.GetString("RTIntervalString", resourceCulture);
            }
        }
        
        public static string RtkFloat {
            get {
                return ResourceManager.GetString("RtkFloat", resourceCulture);
            }
        }
        
        public static string RTOutputPath {
            get {
                return ResourceManager.GetString("RTOutputPath", resourceCulture);
            }
        }
        
        public static string RTStatisticPath {
            get {
                return ResourceManager.GetString("RTStatisticPath", resourceCulture);
            }
        }
        
        public static string RunBatchFile {
            get {
                return ResourceManager.GetString("RunBatchFile", resourceCulture);
            }
        }
        
        public static string S6String {
            get {
                return ResourceManager.GetString("S6String", resourceCulture);
            }
        }
        
        public static string S7String {
            get {
                return ResourceManager.GetString("S7String", resourceCulture);
            }
        }
        
        public static string S8String {
            get {
                return ResourceManager.GetString("S8String", resourceCulture);
            }
        }
        
        public static string SAString {
            get {
                return ResourceManager.GetString("SAString", resourceCulture);
            }
        }
        
        public static string SatelliteCountString {
            get {
                return ResourceManager.GetString("SatelliteCountString", resourceCulture);
            }
        }
        
        public static string SaveAllString {
            get {
                return ResourceManager.GetString("SaveAllString", resourceCulture);
            }
        }
        
        public static string SaveConfigurationButton {
            get {
                return ResourceManager.GetString("SaveConfigurationButton", resourceCulture);
            }
        }
        
        public static string SaveConfigurationString {
            get {
                return ResourceManager.GetString("SaveConfigurationString", resourceCulture);
            }
        }
        
        public static string SaveFileOnServer {
            get {
                return ResourceManager.GetString("SaveFileOnServer", resourceCulture);
            }
        }
        
        public static string SaveFilesToFolder {
            get {
                return ResourceManager.GetString("SaveFilesToFolder", resourceCulture);
            }
        }
        
        public static string SaveTelnerenFileFilterString {
            get {
                return ResourceManager.GetString("SaveTelnerenFileFilterString", resourceCulture);
            }
        }
        
        public static string SaveTelnerenFileTitleString {
            get {
                return ResourceManager.GetString("SaveTelnerenFileTitleString", resourceCulture);
            }
        }
        
        public static string SaveLogFileString {
            get {
                return ResourceManager.GetString("SaveLogFileString", resourceCulture);
            }
        }
        
        public static string SavePlotsString {
            get {
                return ResourceManager.GetString("SavePlotsString", resourceCulture);
            }
        }
        
        public static string SaveStatisticString {
            get {
                return ResourceManager.GetString("SaveStatisticString", resourceCulture);
            }
        }
        
        public static string SaveTemplateAs {
            get {
                return ResourceManager.GetString("SaveTemplateAs", resourceCulture);
            }
        }
        
        public static string SaveTo {
            get {
                return ResourceManager.GetString("SaveTo", resourceCulture);
            }
        }
        
        public static string SaveTo1 {
            get {
                return ResourceManager.GetString("SaveTo1", resourceCulture);
            }
        }
        
        public static string SaveToFileStirng {
            get {
                return ResourceManager.GetString("SaveToFileStirng", resourceCulture);
            }
        }
        
        public static string SaveToFolder {
            get {
                return ResourceManager.GetString("SaveToFolder", resourceCulture);
            }
        }
        
        public static string Saving {
            get {
                return ResourceManager.GetString("Saving", resourceCulture);
            }
        }
        
        public static string SavingFileReportString {
            get {
                return ResourceManager.GetString("SavingFileReportString", resourceCulture);
            }
        }
        
        public static string SavingPath {
            get {
                return ResourceManager.GetString("SavingPath", resourceCulture);
            }
        }
        
        public static string SavingString {
            get {
                return ResourceManager.GetString("SavingString", resourceCulture);
            }
        }
        
        public static string SBString {
            get {
                return ResourceManager.GetString("SBString", resourceCulture);
            }
        }
        
        public static string ScriptFileString {
            get {
                return ResourceManager.GetString("ScriptFileString", resourceCulture);
            }
        }
        
        public static string SCString {
            get {
                return ResourceManager.GetString("SCString", resourceCulture);
            }
        }
        
        public static string SDString {
            get {
                return ResourceManager.GetString("SDString", resourceCulture);
            }
        }
        
        public static string SearchDevice {
            get {
                return ResourceManager.GetString("SearchDevice", resourceCulture);
            }
        }
        
        public static string SecondString {
            get {
                return ResourceManager.GetString("SecondString", resourceCulture);
            }
        }
        
        public static string SecundesString {
            get {
                return ResourceManager.GetString("SecundesString", resourceCulture);
            }
        }
        
        public static string SelectString {
            get {
                return ResourceManager.GetString("SelectString", resourceCulture);
            }
        }
        
        public static string SelectSystemsString {
            get {
                return ResourceManager.GetString("SelectSystemsString", resourceCulture);
            }
        }
        
        public static string SendAntennaEventString {
            get {
                return ResourceManager.GetString("SendAntennaEventString", resourceCulture);
            }
        }
        
        public static string SendCommandFileString {
            get {
                return ResourceManager.GetString("SendCommandFileString", resourceCulture);
            }
        }
        
        public static string SendingErrorString {
            get {
                return ResourceManager.GetString("SendingErrorString", resourceCulture);
            }
        }
        
        public static string SendingString {
            get {
                return ResourceManager.GetString("SendingString", resourceCulture);
            }
        }
        
        public static string SendString {
            get {
                return ResourceManager.GetString("SendString", resourceCulture);
            }
        }
        
        public static string SerCloseConnectionError {
            get {
                return ResourceManager.GetString("SerCloseConnectionError", resourceCulture);
            }
        }
        
        public static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }
        
        public static string ServersString {
            get {
                return ResourceManager.GetString("ServersString", resourceCulture);
            }
        }
        
        public static string ServiceFiledExceptionString {
            get {
                return ResourceManager.GetString("ServiceFiledExceptionString", resourceCulture);
            }
        }
        
        public static string ShowMaxString {
            get {
                return ResourceManager.GetString("ShowMaxString", resourceCulture);
            }
        }
        
        public static string ShowMeanString {
            get {
                return ResourceManager.GetString("ShowMeanString", resourceCulture);
            }
        }
        
        public static string ShowNtripClientsString {
            get {
                return ResourceManager.GetString("ShowNtripClientsString", resourceCulture);
            }
        }
        
        public static string ShowString {
            get {
                return ResourceManager.GetString("ShowString", resourceCulture);
            }
        }
        
        public static string SignalsString {
            get {
                return ResourceManager.GetString("SignalsString", resourceCulture);
            }
        }
        
        public static string SmtpSettingsString {
            get {
                return ResourceManager.GetString("SmtpSettingsString", resourceCulture);
            }
        }
        
        public static string SocketAcceptError {
            get {
                return ResourceManager.GetString("SocketAcceptError", resourceCulture);
            }
        }
        
        public static string SocketListenError {
            get {
                return ResourceManager.GetString("SocketListenError", resourceCulture);
            }
        }
        
        public static string SolutionWaitingString {
            get {
                return ResourceManager.GetString("SolutionWaitingString", resourceCulture);
            }
        }
        
        public static string SorryVersionString {
            get {
                return ResourceManager.GetString("SorryVersionString", resourceCulture);
            }
        }
        
        public static string SourceTableString {
            get {
                return ResourceManager.GetString("SourceTableString", resourceCulture);
            }
        }
        
        public static string SpectrumAnalysisErrorString {
            get {
                return ResourceManager.GetString("SpectrumAnalysisErrorString", resourceCulture);
            }
        }
        
        public static string SpectrumDeleteConfirmation {
            get {
                return ResourceManager.GetString("SpectrumDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string SpectrumIntervalString {
            get {
                return ResourceManager.GetString("SpectrumIntervalString", resourceCulture);
            }
        }
        
        public static string SpectrumParameterErrorString {
            get {
                return ResourceManager.GetString("SpectrumParameterErrorString", resourceCulture);
            }
        }
        
        public static string SpectrumParametersParseError {
            get {
                return ResourceManager.GetString("SpectrumParametersParseError", resourceCulture);
            }
        }
        
        public static string SpectrumParametersReadError {
            get {
                return ResourceManager.GetString("SpectrumParametersReadError", resourceCulture);
            }
        }
        
        public static string SpectrumsChannelString {
            get {
                return ResourceManager.GetString("SpectrumsChannelString", resourceCulture);
            }
        }
        
        public static string SpectrumsString {
            get {
                return ResourceManager.GetString("SpectrumsString", resourceCulture);
            }
        }
        
        public static string SpectrumsString1 {
            get {
                return ResourceManager.GetString("SpectrumsString1", resourceCulture);
            }
        }
        
        public static string StableVersionString {
            get {
                return ResourceManager.GetString("StableVersionString", resourceCulture);
            }
        }
        
        public static string Started {
            get {
                return ResourceManager.GetString("Started", resourceCulture);
            }
        }
        
        public static string StartedString {
            get {
                return ResourceManager.GetString("StartedString", resourceCulture);
            }
        }
        
        public static string StartFromOldestString {
            get {
                return ResourceManager.GetString("StartFromOldestString", resourceCulture);
            }
        }
        
        public static string StartHatanaka {
            get {
                return ResourceManager.GetString("StartHatanaka", resourceCulture);
            }
        }
        
        public static string StartingString {
            get {
                return ResourceManager.GetString("StartingString", resourceCulture);
            }
        }
        
        public static string StartLoggingString {
            get {
                return ResourceManager.GetString("StartLoggingString", resourceCulture);
            }
        }
        
        public static string StartRealTimeLoggingString {
            get {
                return ResourceManager.GetString("StartRealTimeLoggingString", resourceCulture);
            }
        }
        
        public static string StartRinexconverting {
            get {
                return ResourceManager.GetString("StartRinexconverting", resourceCulture);
            }
        }
        
        public static string StartTransferError {
            get {
                return ResourceManager.GetString("StartTransferError", resourceCulture);
            }
        }
        
        public static string StatisticLogsString {
            get {
                return ResourceManager.GetString("StatisticLogsString", resourceCulture);
            }
        }
        
        public static string StatisticPathString {
            get {
                return ResourceManager.GetString("StatisticPathString", resourceCulture);
            }
        }
        
        public static string StatisticsErrorString {
            get {
                return ResourceManager.GetString("StatisticsErrorString", resourceCulture);
            }
        }
        
        public static string StatisticString {
            get {
                return ResourceManager.GetString("StatisticString", resourceCulture);
            }
        }
        
        public static string StatusesString {
            get {
                return ResourceManager.GetString("StatusesString", resourceCulture);
            }
        }
        
        public static string StopLoggingString {
            get {
                return ResourceManager.GetString("StopLoggingString", resourceCulture);
            }
        }
        
        public static string Stopped {
            get {
                return ResourceManager.GetString("Stopped", resourceCulture);
            }
        }
        
        public static string StreamingString {
            get {
                return ResourceManager.GetString("StreamingString", resourceCulture);
            }
        }
        
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        public static string SuccessfullyString {
            get {
                return ResourceManager.GetString("SuccessfullyString", resourceCulture);
            }
        }
        
        public static string SystemNullValueString {
            get {
                return ResourceManager.GetString("SystemNullValueString", resourceCulture);
            }
        }
        
        public static string SystemString {
            get {
                return ResourceManager.GetString("SystemString", resourceCulture);
            }
        }
        
        public static string TabItem106 {
            get {
                return ResourceManager.GetString("TabItem106", resourceCulture);
            }
        }
        
        public static string TabItem107 {
            get {
                return ResourceManager.GetString("TabItem107", resourceCulture);
            }
        }
        
        public static string TabItem108 {
            get {
                return ResourceManager.GetString("TabItem108", resourceCulture);
            }
        }
        
        public static string TabItem109 {
            get {
                return ResourceManager.GetString("TabItem109", resourceCulture);
            }
        }
        
        public static string TabItem327 {
            get {
                return ResourceManager.GetString("TabItem327", resourceCulture);
            }
        }
        
        public static string TabItem338 {
            get {
                return ResourceManager.GetString("TabItem338", resourceCulture);
            }
        }
        
        public static string TabItem339 {
            get {
                return ResourceManager.GetString("TabItem339", resourceCulture);
            }
        }
        
        public static string TabItem343 {
            get {
                return ResourceManager.GetString("TabItem343", resourceCulture);
            }
        }
        
        public static string TabItem344 {
            get {
                return ResourceManager.GetString("TabItem344", resourceCulture);
            }
        }
        
        public static string Tasks_bString {
            get {
                return ResourceManager.GetString("Tasks_bString", resourceCulture);
            }
        }
        
        public static string TaskStatClearConfirm {
            get {
                return ResourceManager.GetString("TaskStatClearConfirm", resourceCulture);
            }
        }
        
        public static string TaskTemplate {
            get {
                return ResourceManager.GetString("TaskTemplate", resourceCulture);
            }
        }
        
        public static string TaskTemplateError {
            get {
                return ResourceManager.GetString("TaskTemplateError", resourceCulture);
            }
        }
        
        public static string TaskTemplateString {
            get {
                return ResourceManager.GetString("TaskTemplateString", resourceCulture);
            }
        }
        
        public static string TcpAccountsString {
            get {
                return ResourceManager.GetString("TcpAccountsString", resourceCulture);
            }
        }
        
        public static string TcpIncomingEndPoint {
            get {
                return ResourceManager.GetString("TcpIncomingEndPoint", resourceCulture);
            }
        }
        
        public static string TcpIncomingEndPointError {
            get {
                return ResourceManager.GetString("TcpIncomingEndPointError", resourceCulture);
            }
        }
        
        public static string TemplateDeleteConfirmation {
            get {
                return ResourceManager.GetString("TemplateDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string TemplateString {
            get {
                return ResourceManager.GetString("TemplateString", resourceCulture);
            }
        }
        
        public static string TerminalString {
            get {
                return ResourceManager.GetString("TerminalString", resourceCulture);
            }
        }
        
        public static string TerminatedString {
            get {
                return ResourceManager.GetString("TerminatedString", resourceCulture);
            }
        }
        
        public static string TextBlock105 {
            get {
                return ResourceManager.GetString("TextBlock105", resourceCulture);
            }
        }
        
        public static string TextBlock110 {
            get {
                return ResourceManager.GetString("TextBlock110", resourceCulture);
            }
        }
        
        public static string TextBlock111 {
            get {
                return ResourceManager.GetString("TextBlock111", resourceCulture);
            }
        }
        
        public static string TextBlock112 {
            get {
                return ResourceManager.GetString("TextBlock112", resourceCulture);
            }
        }
        
        public static string TextBlock113 {
            get {
                return ResourceManager.GetString("TextBlock113", resourceCulture);
            }
        }
        
        public static string TextBlock114 {
            get {
                return ResourceManager.GetString("TextBlock114", resourceCulture);
            }
        }
        
        public static string TextBlock115 {
            get {
                return ResourceManager.GetString("TextBlock115", resourceCulture);
            }
        }
        
        public static string TextBlock117 {
            get {
                return ResourceManager.GetString("TextBlock117", resourceCulture);
            }
        }
        
        public static string TextBlock118 {
            get {
                return ResourceManager.GetString("TextBlock118", resourceCulture);
            }
        }
        
        public static string TextBlock119 {
            get {
                return ResourceManager.GetString("TextBlock119", resourceCulture);
            }
        }
        
        public static string TextBlock120 {
            get {
                return ResourceManager.GetString("TextBlock120", resourceCulture);
            }
        }
        
        public static string TextBlock121 {
            get {
                return ResourceManager.GetString("TextBlock121", resourceCulture);
            }
        }
        
        public static string TextBlock122 {
            get {
                return ResourceManager.GetString("TextBlock122", resourceCulture);
            }
        }
        
        public static string TextBlock123 {
            get {
                return ResourceManager.GetString("TextBlock123", resourceCulture);
            }
        }
        
        public static string TextBlock124 {
            get {
                return ResourceManager.GetString("TextBlock124", resourceCulture);
            }
        }
        
        public static string TextBlock125 {
            get {
                return ResourceManager.GetString("TextBlock125", resourceCulture);
            }
        }
        
        public static string TextBlock126 {
            get {
                return ResourceManager.GetString("TextBlock126", resourceCulture);
            }
        }
        
        public static string TextBlock127 {
            get {
                return ResourceManager.GetString("TextBlock127", resourceCulture);
            }
        }
        
        public static string TextBlock128 {
            get {
                return ResourceManager.GetString("TextBlock128", resourceCulture);
            }
        }
        
        public static string TextBlock129 {
            get {
                return ResourceManager.GetString("TextBlock129", resourceCulture);
            }
        }
        
        public static string TextBlock133 {
            get {
                return ResourceManager.GetString("TextBlock133", resourceCulture);
            }
        }
        
        public static string TextBlock134 {
            get {
                return ResourceManager.GetString("TextBlock134", resourceCulture);
            }
        }
        
        public static string TextBlock155 {
            get {
                return ResourceManager.GetString("TextBlock155", resourceCulture);
            }
        }
        
        public static string TextBlock156 {
            get {
                return ResourceManager.GetString("TextBlock156", resourceCulture);
            }
        }
        
        public static string TextBlock157 {
            get {
                return ResourceManager.GetString("TextBlock157", resourceCulture);
            }
        }
        
        public static string TextBlock158 {
            get {
                return ResourceManager.GetString("TextBlock158", resourceCulture);
            }
        }
        
        public static string TextBlock159 {
            get {
                return ResourceManager.GetString("TextBlock159", resourceCulture);
            }
        }
        
        public static string TextBlock162 {
            get {
                return ResourceManager.GetString("TextBlock162", resourceCulture);
            }
        }
        
        public static string TextBlock17 {
            get {
                return ResourceManager.GetString("TextBlock17", resourceCulture);
            }
        }
        
        public static string TextBlock172 {
            get {
                return ResourceManager.GetString("TextBlock172", resourceCulture);
            }
        }
        
        public static string TextBlock173 {
            get {
                return ResourceManager.GetString("TextBlock173", resourceCulture);
            }
        }
        
        public static string TextBlock174 {
            get {
                return ResourceManager.GetString("TextBlock174", resourceCulture);
            }
        }
        
        public static string TextBlock175 {
            get {
                return ResourceManager.GetString("TextBlock175", resourceCulture);
            }
        }
        
        public static string TextBlock176 {
            get {
                return ResourceManager.GetString("TextBlock176", resourceCulture);
            }
        }
        
        public static string TextBlock177 {
            get {
                return ResourceManager.GetString("TextBlock177", resourceCulture);
            }
        }
        
        public static string TextBlock178 {
            get {
                return ResourceManager.GetString("TextBlock178", resourceCulture);
            }
        }
        
        public static string TextBlock179 {
            get {
                return ResourceManager.GetString("TextBlock179", resourceCulture);
            }
        }
        
        public static string TextBlock180 {
            get {
                return ResourceManager.GetString("TextBlock180", resourceCulture);
            }
        }
        
        public static string TextBlock181 {
            get {
                return ResourceManager.GetString("TextBlock181", resourceCulture);
            }
        }
        
        public static string TextBlock182 {
            get {
                return ResourceManager.GetString("TextBlock182", resourceCulture);
            }
        }
        
        public static string TextBlock183 {
            get {
                return ResourceManager.GetString("TextBlock183", resourceCulture);
            }
        }
        
        public static string TextBlock184 {
            get {
                return ResourceManager.GetString("TextBlock184", resourceCulture);
            }
        }
        
        public static string TextBlock185 {
            get {
                return ResourceManager.GetString("TextBlock185", resourceCulture);
            }
        }
        
        public static string TextBlock186 {
            get {
                return ResourceManager.GetString("TextBlock186", resourceCulture);
            }
        }
        
        public static string TextBlock187 {
            get {
                return ResourceManager.GetString("TextBlock187", resourceCulture);
            }
        }
        
        public static string TextBlock19 {
            get {
                return ResourceManager.GetString("TextBlock19", resourceCulture);
            }
        }
        
        public static string TextBlock191 {
            get {
                return ResourceManager.GetString("TextBlock191", resourceCulture);
            }
        }
        
        public static string TextBlock192 {
            get {
                return ResourceManager.GetString("TextBlock192", resourceCulture);
            }
        }
        
        public static string TextBlock193 {
            get {
                return ResourceManager.GetString("TextBlock193", resourceCulture);
            }
        }
        
        public static string TextBlock194 {
            get {
                return ResourceManager.GetString("TextBlock194", resourceCulture);
            }
        }
        
        public static string TextBlock195 {
            get {
                return ResourceManager.GetString("TextBlock195", resourceCulture);
            }
        }
        
        public static string TextBlock198 {
            get {
                return ResourceManager.GetString("TextBlock198", resourceCulture);
            }
        }
        
        public static string TextBlock199 {
            get {
                return ResourceManager.GetString("TextBlock199", resourceCulture);
            }
        }
        
        public static string TextBlock2 {
            get {
                return ResourceManager.GetString("TextBlock2", resourceCulture);
            }
        }
        
        public static string TextBlock20 {
            get {
                return ResourceManager.GetString("TextBlock20", resourceCulture);
            }
        }
        
        public static string TextBlock202 {
            get {
                return ResourceManager.GetString("TextBlock202", resourceCulture);
            }
        }
        
        public static string TextBlock203 {
            get {
                return ResourceManager.GetString("TextBlock203", resourceCulture);
            }
        }
        
        public static string TextBlock204 {
            get {
                return ResourceManager.GetString("TextBlock204", resourceCulture);
            }
        }
        
        public static string TextBlock205 {
            get {
                return ResourceManager.GetString("TextBlock205", resourceCulture);
            }
        }
        
        public static string TextBlock206 {
            get {
                return ResourceManager.GetString("TextBlock206", resourceCulture);
            }
        }
        
        public static string TextBlock207 {
            get {
                return ResourceManager.GetString("TextBlock207", resourceCulture);
            }
        }
        
        public static string TextBlock208 {
            get {
                return ResourceManager.GetString("TextBlock208", resourceCulture);
            }
        }
        
        public static string TextBlock209 {
            get {
                return ResourceManager.GetString("TextBlock209", resourceCulture);
            }
        }
        
        public static string TextBlock21 {
            get {
                return ResourceManager.GetString("TextBlock21", resourceCulture);
            }
        }
        
        public static string TextBlock210 {
            get {
                return ResourceManager.GetString("TextBlock210", resourceCulture);
            }
        }
        
        public static string TextBlock215 {
            get {
                return ResourceManager.GetString("TextBlock215", resourceCulture);
            }
        }
        
        public static string TextBlock216 {
            get {
                return ResourceManager.GetString("TextBlock216", resourceCulture);
            }
        }
        
        public static string TextBlock217 {
            get {
                return ResourceManager.GetString("TextBlock217", resourceCulture);
            }
        }
        
        public static string TextBlock219 {
            get {
                return ResourceManager.GetString("TextBlock219", resourceCulture);
            }
        }
        
        public static string TextBlock22 {
            get {
                return ResourceManager.GetString("TextBlock22", resourceCulture);
            }
        }
        
        public static string TextBlock225 {
            get {
                return ResourceManager.GetString("TextBlock225", resourceCulture);
            }
        }
        
        public static string TextBlock226 {
            get {
                return ResourceManager.GetString("TextBlock226", resourceCulture);
            }
        }
        
        public static string TextBlock227 {
            get {
                return ResourceManager.GetString("TextBlock227", resourceCulture);
            }
        }
        
        public static string TextBlock228 {
            get {
                return ResourceManager.GetString("TextBlock228", resourceCulture);
            }
        }
        
        public static string TextBlock229 {
            get {
                return ResourceManager.GetString("TextBlock229", resourceCulture);
            }
        }
        
        public static string TextBlock230 {
            get {
                return ResourceManager.GetString("TextBlock230", resourceCulture);
            }
        }
        
        public static string TextBlock243 {
            get {
                return ResourceManager.GetString("TextBlock243", resourceCulture);
            }
        }
        
        public static string TextBlock245 {
            get {
                return ResourceManager.GetString("TextBlock245", resourceCulture);
            }
        }
        
        public static string TextBlock246 {
            get {
                return ResourceManager.GetString("TextBlock246", resourceCulture);
            }
        }
        
        public static string TextBlock247 {
            get {
                return ResourceManager.GetString("TextBlock247", resourceCulture);
            }
        }
        
        public static string TextBlock248 {
            get {
                return ResourceManager.GetString("TextBlock248", resourceCulture);
            }
        }
        
        public static string TextBlock249 {
            get {
                return ResourceManager.GetString("TextBlock249", resourceCulture);
            }
        }
        
        public static string TextBlock250 {
            get {
                return ResourceManager.GetString("TextBlock250", resourceCulture);
            }
        }
        
        public static string TextBlock251 {
            get {
                return ResourceManager.GetString("TextBlock251", resourceCulture);
            }
        }
        
        public static string TextBlock252 {
            get {
                return ResourceManager.GetString("TextBlock252", resourceCulture);
            }
        }
        
        public static string TextBlock255 {
            get {
                return ResourceManager.GetString("TextBlock255", resourceCulture);
            }
        }
        
        public static string TextBlock262 {
            get {
                return ResourceManager.GetString("TextBlock262", resourceCulture);
            }
        }
        
        public static string TextBlock263 {
            get {
                return ResourceManager.GetString("TextBlock263", resourceCulture);
            }
        }
        
        public static string TextBlock269 {
            get {
                return ResourceManager.GetString("TextBlock269", resourceCulture);
            }
        }
        
        public static string TextBlock271 {
            get {
                return ResourceManager.GetString("TextBlock271", resourceCulture);
            }
        }
        
        public static string TextBlock276 {
            get {
                return ResourceManager.GetString("TextBlock276", resourceCulture);
            }
        }
        
        public static string TextBlock277 {
            get {
                return ResourceManager.GetString("TextBlock277", resourceCulture);
            }
        }
        
        public static string TextBlock278 {
            get {
                return ResourceManager.GetString("TextBlock278", resourceCulture);
            }
        }
        
        public static string TextBlock279 {
            get {
                return ResourceManager.GetString("TextBlock279", resourceCulture);
            }
        }
        
        public static string TextBlock280 {
            get {
                return ResourceManager.GetString("TextBlock280", resourceCulture);
            }
        }
        
        public static string TextBlock281 {
            get {
                return ResourceManager.GetString("TextBlock281", resourceCulture);
            }
        }
        
        public static string TextBlock282 {
            get {
                return ResourceManager.GetString("TextBlock282", resourceCulture);
            }
        }
        
        public static string TextBlock283 {
            get {
                return ResourceManager.GetString("TextBlock283", resourceCulture);
            }
        }
        
        public static string TextBlock284 {
            get {
                return ResourceManager.GetString("TextBlock284", resourceCulture);
            }
        }
        
        public static string TextBlock285 {
            get {
                return ResourceManager.GetString("TextBlock285", resourceCulture);
            }
        }
        
        public static string TextBlock297 {
            get {
                return ResourceManager.GetString("TextBlock297", resourceCulture);
            }
        }
        
        public static string TextBlock298 {
            get {
                return ResourceManager.GetString("TextBlock298", resourceCulture);
            }
        }
        
        public static string TextBlock299 {
            get {
                return ResourceManager.GetString("TextBlock299", resourceCulture);
            }
        }
        
        public static string TextBlock3 {
            get {
                return ResourceManager.GetString("TextBlock3", resourceCulture);
            }
        }
        
        public static string TextBlock300 {
            get {
                return ResourceManager.GetString("TextBlock300", resourceCulture);
            }
        }
        
        public static string TextBlock301 {
            get {
                return ResourceManager.GetString("TextBlock301", resourceCulture);
            }
        }
        
        public static string TextBlock302 {
            get {
                return ResourceManager.GetString("TextBlock302", resourceCulture);
            }
        }
        
        public static string TextBlock303 {
            get {
                return ResourceManager.GetString("TextBlock303", resourceCulture);
            }
        }
        
        public static string TextBlock308 {
            get {
                return ResourceManager.GetString("TextBlock308", resourceCulture);
            }
        }
        
        public static string TextBlock309 {
            get {
                return ResourceManager.GetString("TextBlock309", resourceCulture);
            }
        }
        
        public static string TextBlock310 {
            get {
                return ResourceManager.GetString("TextBlock310", resourceCulture);
            }
        }
        
        public static string TextBlock311 {
            get {
                return ResourceManager.GetString("TextBlock311", resourceCulture);
            }
        }
        
        public static string TextBlock318 {
            get {
                return ResourceManager.GetString("TextBlock318", resourceCulture);
            }
        }
        
        public static string TextBlock322 {
            get {
                return ResourceManager.GetString("TextBlock322", resourceCulture);
            }
        }
        
        public static string TextBlock340 {
            get {
                return ResourceManager.GetString("TextBlock340", resourceCulture);
            }
        }
        
        public static string TextBlock341 {
            get {
                return ResourceManager.GetString("TextBlock341", resourceCulture);
            }
        }
        
        public static string TextBlock342 {
            get {
                return ResourceManager.GetString("TextBlock342", resourceCulture);
            }
        }
        
        public static string TextBlock346 {
            get {
                return ResourceManager.GetString("TextBlock346", resourceCulture);
            }
        }
        
        public static string TextBlock347 {
            get {
                return ResourceManager.GetString("TextBlock347", resourceCulture);
            }
        }
        
        public static string TextBlock348 {
            get {
                return ResourceManager.GetString("TextBlock348", resourceCulture);
            }
        }
        
        public static string TextBlock349 {
            get {
                return ResourceManager.GetString("TextBlock349", resourceCulture);
            }
        }
        
        public static string TextBlock350 {
            get {
                return ResourceManager.GetString("TextBlock350", resourceCulture);
            }
        }
        
        public static string TextBlock351 {
            get {
                return ResourceManager.GetString("TextBlock351", resourceCulture);
            }
        }
        
        public static string TextBlock354 {
            get {
                return ResourceManager.GetString("TextBlock354", resourceCulture);
            }
        }
        
        public static string TextBlock358 {
            get {
                return ResourceManager.GetString("TextBlock358", resourceCulture);
            }
        }
        
        public static string TextBlock360 {
            get {
                return ResourceManager.GetString("TextBlock360", resourceCulture);
            }
        }
        
        public static string TextBlock362 {
            get {
                return ResourceManager.GetString("TextBlock362", resourceCulture);
            }
        }
        
        public static string TextBlock364 {
            get {
                return ResourceManager.GetString("TextBlock364", resourceCulture);
            }
        }
        
        public static string TextBlock365 {
            get {
                return ResourceManager.GetString("TextBlock365", resourceCulture);
            }
        }
        
        public static string TextBlock366 {
            get {
                return ResourceManager.GetString("TextBlock366", resourceCulture);
            }
        }
        
        public static string TextBlock367 {
            get {
                return ResourceManager.GetString("TextBlock367", resourceCulture);
            }
        }
        
        public static string TextBlock368 {
            get {
                return ResourceManager.GetString("TextBlock368", resourceCulture);
            }
        }
        
        public static string TextBlock369 {
            get {
                return ResourceManager.GetString("TextBlock369", resourceCulture);
            }
        }
        
        public static string TextBlock370 {
            get {
                return ResourceManager.GetString("TextBlock370", resourceCulture);
            }
        }
        
        public static string TextBlock375 {
            get {
                return ResourceManager.GetString("TextBlock375", resourceCulture);
            }
        }
        
        public static string TextBlock381 {
            get {
                return ResourceManager.GetString("TextBlock381", resourceCulture);
            }
        }
        
        public static string TextBlock385 {
            get {
                return ResourceManager.GetString("TextBlock385", resourceCulture);
            }
        }
        
        public static string TextBlock386 {
            get {
                return ResourceManager.GetString("TextBlock386", resourceCulture);
            }
        }
        
        public static string TextBlock4 {
            get {
                return ResourceManager.GetString("TextBlock4", resourceCulture);
            }
        }
        
        public static string TextBlock40 {
            get {
                return ResourceManager.GetString("TextBlock40", resourceCulture);
            }
        }
        
        public static string TextBlock42 {
            get {
                return ResourceManager.GetString("TextBlock42", resourceCulture);
            }
        }
        
        public static string TextBlock44 {
            get {
                return ResourceManager.GetString("TextBlock44", resourceCulture);
            }
        }
        
        public static string TextBlock49 {
            get {
                return ResourceManager.GetString("TextBlock49", resourceCulture);
            }
        }
        
        public static string TextBlock5 {
            get {
                return ResourceManager.GetString("TextBlock5", resourceCulture);
            }
        }
        
        public static string TextBlock50 {
            get {
                return ResourceManager.GetString("TextBlock50", resourceCulture);
            }
        }
        
        public static string TextBlock500 {
            get {
                return ResourceManager.GetString("TextBlock500", resourceCulture);
            }
        }
        
        public static string TextBlock501 {
            get {
                return ResourceManager.GetString("TextBlock501", resourceCulture);
            }
        }
        
        public static string TextBlock502 {
            get {
                return ResourceManager.GetString("TextBlock502", resourceCulture);
            }
        }
        
        public static string TextBlock503 {
            get {
                return ResourceManager.GetString("TextBlock503", resourceCulture);
            }
        }
        
        public static string TextBlock51 {
            get {
                return ResourceManager.GetString("TextBlock51", resourceCulture);
            }
        }
        
        public static string TextBlock52 {
            get {
                return ResourceManager.GetString("TextBlock52", resourceCulture);
            }
        }
        
        public static string TextBlock53 {
            get {
                return ResourceManager.GetString("TextBlock53", resourceCulture);
            }
        }
        
        public static string TextBlock54 {
            get {
                return ResourceManager.GetString("TextBlock54", resourceCulture);
            }
        }
        
        public static string TextBlock55 {
            get {
                return ResourceManager.GetString("TextBlock55", resourceCulture);
            }
        }
        
        public static string TextBlock56 {
            get {
                return ResourceManager.GetString("TextBlock56", resourceCulture);
            }
        }
        
        public static string TextBlock57 {
            get {
                return ResourceManager.GetString("TextBlock57", resourceCulture);
            }
        }
        
        public static string TextBlock59 {
            get {
                return ResourceManager.GetString("TextBlock59", resourceCulture);
            }
        }
        
        public static string TextBlock601 {
            get {
                return ResourceManager.GetString("TextBlock601", resourceCulture);
            }
        }
        
        public static string TextBlock61 {
            get {
                return ResourceManager.GetString("TextBlock61", resourceCulture);
            }
        }
        
        public static string TextBlock62 {
            get {
                return ResourceManager.GetString("TextBlock62", resourceCulture);
            }
        }
        
        public static string TextBlock64 {
            get {
                return ResourceManager.GetString("TextBlock64", resourceCulture);
            }
        }
        
        public static string TextBlock65 {
            get {
                return ResourceManager.GetString("TextBlock65", resourceCulture);
            }
        }
        
        public static string TextBlock9 {
            get {
                return ResourceManager.GetString("TextBlock9", resourceCulture);
            }
        }
        
        public static string TextBox101 {
            get {
                return ResourceManager.GetString("TextBox101", resourceCulture);
            }
        }
        
        public static string TextBox102 {
            get {
                return ResourceManager.GetString("TextBox102", resourceCulture);
            }
        }
        
        public static string TextBox152 {
            get {
                return ResourceManager.GetString("TextBox152", resourceCulture);
            }
        }
        
        public static string TextBox153 {
            get {
                return ResourceManager.GetString("TextBox153", resourceCulture);
            }
        }
        
        public static string TextBox154 {
            get {
                return ResourceManager.GetString("TextBox154", resourceCulture);
            }
        }
        
        public static string TextBox163 {
            get {
                return ResourceManager.GetString("TextBox163", resourceCulture);
            }
        }
        
        public static string TextBox164 {
            get {
                return ResourceManager.GetString("TextBox164", resourceCulture);
            }
        }
        
        public static string TextBox165 {
            get {
                return ResourceManager.GetString("TextBox165", resourceCulture);
            }
        }
        
        public static string TextBox166 {
            get {
                return ResourceManager.GetString("TextBox166", resourceCulture);
            }
        }
        
        public static string TextBox167 {
            get {
                return ResourceManager.GetString("TextBox167", resourceCulture);
            }
        }
        
        public static string TextBox168 {
            get {
                return ResourceManager.GetString("TextBox168", resourceCulture);
            }
        }
        
        public static string TextBox169 {
            get {
                return ResourceManager.GetString("TextBox169", resourceCulture);
            }
        }
        
        public static string TextBox170 {
            get {
                return ResourceManager.GetString("TextBox170", resourceCulture);
            }
        }
        
        public static string TextBox171 {
            get {
                return ResourceManager.GetString("TextBox171", resourceCulture);
            }
        }
        
        public static string TextBox188 {
            get {
                return ResourceManager.GetString("TextBox188", resourceCulture);
            }
        }
        
        public static string TextBox190 {
            get {
                return ResourceManager.GetString("TextBox190", resourceCulture);
            }
        }
        
        public static string TextBoxTag385 {
            get {
                return ResourceManager.GetString("TextBoxTag385", resourceCulture);
            }
        }
        
        public static string TextBoxTag386 {
            get {
                return ResourceManager.GetString("TextBoxTag386", resourceCulture);
            }
        }
        
        public static string TextBoxTag387 {
            get {
                return ResourceManager.GetString("TextBoxTag387", resourceCulture);
            }
        }
        
        public static string TextBoxTag388 {
            get {
                return ResourceManager.GetString("TextBoxTag388", resourceCulture);
            }
        }
        
        public static string TextBoxTag389 {
            get {
                return ResourceManager.GetString("TextBoxTag389", resourceCulture);
            }
        }
        
        public static string TextBoxTag390 {
            get {
                return ResourceManager.GetString("TextBoxTag390", resourceCulture);
            }
        }
        
        public static string TextBoxTag391 {
            get {
                return ResourceManager.GetString("TextBoxTag391", resourceCulture);
            }
        }
        
        public static string TextBoxTag392 {
            get {
                return ResourceManager.GetString("TextBoxTag392", resourceCulture);
            }
        }
        
        public static string TextBoxTag393 {
            get {
                return ResourceManager.GetString("TextBoxTag393", resourceCulture);
            }
        }
        
        public static string TextBoxTag394 {
            get {
                return ResourceManager.GetString("TextBoxTag394", resourceCulture);
            }
        }
        
        public static string TextBoxTag395 {
            get {
                return ResourceManager.GetString("TextBoxTag395", resourceCulture);
            }
        }
        
        public static string TextBoxTag396 {
            get {
                return ResourceManager.GetString("TextBoxTag396", resourceCulture);
            }
        }
        
        public static string TextBoxTag397 {
            get {
                return ResourceManager.GetString("TextBoxTag397", resourceCulture);
            }
        }
        
        public static string TextBoxTag398 {
            get {
                return ResourceManager.GetString("TextBoxTag398", resourceCulture);
            }
        }
        
        public static string TextBoxTag399 {
            get {
                return ResourceManager.GetString("TextBoxTag399", resourceCulture);
            }
        }
        
        public static string TextBoxTag400 {
            get {
                return ResourceManager.GetString("TextBoxTag400", resourceCulture);
            }
        }
        
        public static string TextBoxTag401 {
            get {
                return ResourceManager.GetString("TextBoxTag401", resourceCulture);
            }
        }
        
        public static string TextBoxTag402 {
            get {
                return ResourceManager.GetString("TextBoxTag402", resourceCulture);
            }
        }
        
        public static string TextBoxTag403 {
            get {
                return ResourceManager.GetString("TextBoxTag403", resourceCulture);
            }
        }
        
        public static string TextBoxTag404 {
            get {
                return ResourceManager.GetString("TextBoxTag404", resourceCulture);
            }
        }
        
        public static string TextBoxTag405 {
            get {
                return ResourceManager.GetString("TextBoxTag405", resourceCulture);
            }
        }
        
        public static string TextBoxTag406 {
            get {
                return ResourceManager.GetString("TextBoxTag406", resourceCulture);
            }
        }
        
        public static string TextBoxTag407 {
            get {
                return ResourceManager.GetString("TextBoxTag407", resourceCulture);
            }
        }
        
        public static string TextBoxTag408 {
            get {
                return ResourceManager.GetString("TextBoxTag408", resourceCulture);
            }
        }
        
        public static string TextBoxTag409 {
            get {
                return ResourceManager.GetString("TextBoxTag409", resourceCulture);
            }
        }
        
        public static string TextBoxTag410 {
            get {
                return ResourceManager.GetString("TextBoxTag410", resourceCulture);
            }
        }
        
        public static string TextBoxTag411 {
            get {
                return ResourceManager.GetString("TextBoxTag411", resourceCulture);
            }
        }
        
        public static string TextBoxTag412 {
            get {
                return ResourceManager.GetString("TextBoxTag412", resourceCulture);
            }
        }
        
        public static string TextFileString {
            get {
                return ResourceManager.GetString("TextFileString", resourceCulture);
            }
        }
        
        public static string TimeString {
            get {
                return ResourceManager.GetString("TimeString", resourceCulture);
            }
        }
        
        public static string TitleString {
            get {
                return ResourceManager.GetString("TitleString", resourceCulture);
            }
        }
        
        public static string ToMapString {
            get {
                return ResourceManager.GetString("ToMapString", resourceCulture);
            }
        }
        
        public static string ToMatchRecordsForReport {
            get {
                return ResourceManager.GetString("ToMatchRecordsForReport", resourceCulture);
            }
        }
        
        public static string ToolTip5 {
            get {
                return ResourceManager.GetString("ToolTip5", resourceCulture);
            }
        }
        
        public static string ToolTip511 {
            get {
                return ResourceManager.GetString("ToolTip511", resourceCulture);
            }
        }
        
        public static string ToolTip512 {
            get {
                return ResourceManager.GetString("ToolTip512", resourceCulture);
            }
        }
        
        public static string ToolTip513 {
            get {
                return ResourceManager.GetString("ToolTip513", resourceCulture);
            }
        }
        
        public static string ToolTip514 {
            get {
                return ResourceManager.GetString("ToolTip514", resourceCulture);
            }
        }
        
        public static string ToolTip515 {
            get {
                return ResourceManager.GetString("ToolTip515", resourceCulture);
            }
        }
        
        public static string ToolTip516 {
            get {
                return ResourceManager.GetString("ToolTip516", resourceCulture);
            }
        }
        
        public static string ToolTip517 {
            get {
                return ResourceManager.GetString("ToolTip517", resourceCulture);
            }
        }
        
        public static string ToolTip518 {
            get {
                return ResourceManager.GetString("ToolTip518", resourceCulture);
            }
        }
        
        public static string ToolTip519 {
            get {
                return ResourceManager.GetString("ToolTip519", resourceCulture);
            }
        }
        
        public static string ToolTip520 {
            get {
                return ResourceManager.GetString("ToolTip520", resourceCulture);
            }
        }
        
        public static string ToolTip6 {
            get {
                return ResourceManager.GetString("ToolTip6", resourceCulture);
            }
        }
        
        public static string ToolTip7 {
            get {
                return ResourceManager.GetString("ToolTip7", resourceCulture);
            }
        }
        
        public static string ToolTip8 {
            get {
                return ResourceManager.GetString("ToolTip8", resourceCulture);
            }
        }
        
        public static string TooMuchFilesString {
            get {
                return ResourceManager.GetString("TooMuchFilesString", resourceCulture);
            }
        }
        
        public static string TotalConnectionTimeString {
            get {
                return ResourceManager.GetString("TotalConnectionTimeString", resourceCulture);
            }
        }
        
        public static string ToTimeString {
            get {
                return ResourceManager.GetString("ToTimeString", resourceCulture);
            }
        }
        
        public static string TrafficString {
            get {
                return ResourceManager.GetString("TrafficString", resourceCulture);
            }
        }
        
        public static string TransferringFileString {
            get {
                return ResourceManager.GetString("TransferringFileString", resourceCulture);
            }
        }
        
        public static string TryingString {
            get {
                return ResourceManager.GetString("TryingString", resourceCulture);
            }
        }
        
        public static string TrynewSoftString {
            get {
                return ResourceManager.GetString("TrynewSoftString", resourceCulture);
            }
        }
        
        public static string UnairingProcessString {
            get {
                return ResourceManager.GetString("UnairingProcessString", resourceCulture);
            }
        }
        
        public static string UnauthorizedAccessString {
            get {
                return ResourceManager.GetString("UnauthorizedAccessString", resourceCulture);
            }
        }
        
        public static string UnavailableString {
            get {
                return ResourceManager.GetString("UnavailableString", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UnlimitedString {
            get {
                return ResourceManager.GetString("UnlimitedString", resourceCulture);
            }
        }
        
        public static string UnlimitedString1 {
            get {
                return ResourceManager.GetString("UnlimitedString1", resourceCulture);
            }
        }
        
        public static string UnlimitedTooltipString {
            get {
                return ResourceManager.GetString("UnlimitedTooltipString", resourceCulture);
            }
        }
        
        public static string UnpairedString {
            get {
                return ResourceManager.GetString("UnpairedString", resourceCulture);
            }
        }
        
        public static string UnpairingError {
            get {
                return ResourceManager.GetString("UnpairingError", resourceCulture);
            }
        }
        
        public static string UnpairingProcessString {
            get {
                return ResourceManager.GetString("UnpairingProcessString", resourceCulture);
            }
        }
        
        public static string UnpairingString {
            get {
                return ResourceManager.GetString("UnpairingString", resourceCulture);
            }
        }
        
        public static string UnsupportedFormatString {
            get {
                return ResourceManager.GetString("UnsupportedFormatString", resourceCulture);
            }
        }
        
        public static string UpdatedSuccessfullyString {
            get {
                return ResourceManager.GetString("UpdatedSuccessfullyString", resourceCulture);
            }
        }
        
        public static string UpdateFileListString {
            get {
                return ResourceManager.GetString("UpdateFileListString", resourceCulture);
            }
        }
        
        public static string UpdateOptionsFromServerString {
            get {
                return ResourceManager.GetString("UpdateOptionsFromServerString", resourceCulture);
            }
        }
        
        public static string UpdateRecordError {
            get {
                return ResourceManager.GetString("UpdateRecordError", resourceCulture);
            }
        }
        
        public static string UploadedToFtp {
            get {
                return ResourceManager.GetString("UploadedToFtp", resourceCulture);
            }
        }
        
        public static string UploadFileToFtpServer {
            get {
                return ResourceManager.GetString("UploadFileToFtpServer", resourceCulture);
            }
        }
        
        public static string UploadingFirmwareString {
            get {
                return ResourceManager.GetString("UploadingFirmwareString", resourceCulture);
            }
        }
        
        public static string UploadSuccessfullyString {
            get {
                return ResourceManager.GetString("UploadSuccessfullyString", resourceCulture);
            }
        }
        
        public static string UsbCloseConnectionError {
            get {
                return ResourceManager.GetString("UsbCloseConnectionError", resourceCulture);
            }
        }
        
        public static string UsbConnectionError {
            get {
                return ResourceManager.GetString("UsbConnectionError", resourceCulture);
            }
        }
        
        public static string UseAccountsString {
            get {
                return ResourceManager.GetString("UseAccountsString", resourceCulture);
            }
        }
        
        public static string UseAuthentication {
            get {
                return ResourceManager.GetString("UseAuthentication", resourceCulture);
            }
        }
        
        public static string UsedInPositionString {
            get {
                return ResourceManager.GetString("UsedInPositionString", resourceCulture);
            }
        }
        
        public static string UserAccountNotFoundError {
            get {
                return ResourceManager.GetString("UserAccountNotFoundError", resourceCulture);
            }
        }
        
        public static string UserCanceledString {
            get {
                return ResourceManager.GetString("UserCanceledString", resourceCulture);
            }
        }
        
        public static string UserLogsString {
            get {
                return ResourceManager.GetString("UserLogsString", resourceCulture);
            }
        }
        
        public static string UserProcessingString {
            get {
                return ResourceManager.GetString("UserProcessingString", resourceCulture);
            }
        }
        
        public static string UsersString {
            get {
                return ResourceManager.GetString("UsersString", resourceCulture);
            }
        }
        
        public static string UseString {
            get {
                return ResourceManager.GetString("UseString", resourceCulture);
            }
        }
        
        public static string VDopString {
            get {
                return ResourceManager.GetString("VDopString", resourceCulture);
            }
        }
        
        public static string VersionString {
            get {
                return ResourceManager.GetString("VersionString", resourceCulture);
            }
        }
        
        public static string Waiting {
            get {
                return ResourceManager.GetString("Waiting", resourceCulture);
            }
        }
        
        public static string WaitingReceiverString {
            get {
                return ResourceManager.GetString("WaitingReceiverString", resourceCulture);
            }
        }
        
        public static string WaitingTasks {
            get {
                return ResourceManager.GetString("WaitingTasks", resourceCulture);
            }
        }
        
        public static string WaitingTemplates {
            get {
                return ResourceManager.GetString("WaitingTemplates", resourceCulture);
            }
        }
        
        public static string WarningString {
            get {
                return ResourceManager.GetString("WarningString", resourceCulture);
            }
        }
        
        public static string Window129 {
            get {
                return ResourceManager.GetString("Window129", resourceCulture);
            }
        }
        
        public static string Window221 {
            get {
                return ResourceManager.GetString("Window221", resourceCulture);
            }
        }
        
        public static string Window242 {
            get {
                return ResourceManager.GetString("Window242", resourceCulture);
            }
        }
        
        public static string Window374 {
            get {
                return ResourceManager.GetString("Window374", resourceCulture);
            }
        }
        
        public static string Window382 {
            get {
                return ResourceManager.GetString("Window382", resourceCulture);
            }
        }
        
        public static string Window383 {
            get {
                return ResourceManager.GetString("Window383", resourceCulture);
            }
        }
        
        public static string Window384 {
            get {
                return ResourceManager.GetString("Window384", resourceCulture);
            }
        }
        
        public static string WriteReceiverConnectionError {
            get {
                return ResourceManager.GetString("WriteReceiverConnectionError", resourceCulture);
            }
        }
        
        public static string WrongCheckSumString {
            get {
                return ResourceManager.GetString("WrongCheckSumString", resourceCulture);
            }
        }
        
        public static string WrongDecoderSettingsString {
            get {
                return ResourceManager.GetString("WrongDecoderSettingsString", resourceCulture);
            }
        }
        
        public static string WrongFileString {
            get {
                return ResourceManager.GetString("WrongFileString", resourceCulture);
            }
        }
        
        public static string WrongGgaFormatString {
            get {
                return ResourceManager.GetString("WrongGgaFormatString", resourceCulture);
            }
        }
        
        public static string WrongLoginPassw {
            get {
                return ResourceManager.GetString("WrongLoginPassw", resourceCulture);
            }
        }
        
        public static string WrongPort {
            get {
                return ResourceManager.GetString("WrongPort", resourceCulture);
            }
        }
        
        public static string WrongSolutionString {
            get {
                return ResourceManager.GetString("WrongSolutionString", resourceCulture);
            }
        }
        
        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
        
        public static string YesString {
            get {
                return ResourceManager.GetString("YesString", resourceCulture);
            }
        }
        
        public static string ZipCompressing {
            get {
                return ResourceManager.GetString("ZipCompressing", resourceCulture);
            }
        }
        
        public static string ZipErrorDirectoryNotExists {
            get {
                return ResourceManager.GetString("ZipErrorDirectoryNotExists", resourceCulture);
            }
        }
        
        public static string ZipErrorFileNotExists {
            get {
                return ResourceManager.GetString("ZipErrorFileNotExists", resourceCulture);
            }
        }
        
        public static string ZipString {
            get {
                return ResourceManager.GetString("ZipString", resourceCulture);
            }
        }
    }
}
