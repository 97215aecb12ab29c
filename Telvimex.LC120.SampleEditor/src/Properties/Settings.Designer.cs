namespace Telvimex.LC120.SampleEditor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sample Editor")]
        public string MenuCaption {
            get {
                return ((string)(this["MenuCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sample Editor")]
        public string TitleCaption {
            get {
                return ((string)(this["TitleCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Plate_SampleNameVisible {
            get {
                return ((bool)(this["Plate_SampleNameVisible"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Plate_SampleTypeVisible {
            get {
                return ((bool)(this["Plate_SampleTypeVisible"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Plate_SampleConditionVisible {
            get {
                return ((bool)(this["Plate_SampleConditionVisible"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Plate_SampeReplicateVisible {
            get {
                return ((bool)(this["Plate_SampeReplicateVisible"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255:153:153:153")]
        public string Plate_UnknownTypeDefaultColor {
            get {
                return ((string)(this["Plate_UnknownTypeDefaultColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255:67:123:181")]
        public string Plate_StandardTypeDefaultColor {
            get {
                return ((string)(this["Plate_StandardTypeDefaultColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255:102:153:0")]
        public string Plate_PositiveTypeDefaultColor {
            get {
                return ((string)(this["Plate_PositiveTypeDefaultColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255:204:0:51")]
        public string Plate_NegativeTypeDefaultColor {
            get {
                return ((string)(this["Plate_NegativeTypeDefaultColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255:248:139:7")]
        public string Plate_NtcTypeDefaultColor {
            get {
                return ((string)(this["Plate_NtcTypeDefaultColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Plate_UseSampleTypeColorCoding {
            get {
                return ((bool)(this["Plate_UseSampleTypeColorCoding"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Plate_GeneDefaultVisibility {
            get {
                return ((bool)(this["Plate_GeneDefaultVisibility"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Plate_ConcentrationDefaultVisibility {
            get {
                return ((bool)(this["Plate_ConcentrationDefaultVisibility"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\"This gene name is already assigned to different dye.\"")]
        public string GeneToDyeAssignement_ErrorText {
            get {
                return ((string)(this["GeneToDyeAssignement_ErrorText"]));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0:255:255:255")]
        public string Plate_NoTargetTypeColor {
            get {
                return ((string)(this["Plate_NoTargetTypeColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Export Sample List")]
        public string ExportSampleListMenuCaption {
            get {
                return ((string)(this["ExportSampleListMenuCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Text files (*.txt)|*.txt")]
        public string ExportSampleListFileFilter {
            get {
                return ((string)(this["ExportSampleListFileFilter"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Export Error")]
        public string ExportErrorCaption {
            get {
                return ((string)(this["ExportErrorCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Print Plate")]
        public string PrintPlateMenuCaption {
            get {
                return ((string)(this["PrintPlateMenuCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<None>")]
        public string DefaultPlateId {
            get {
                return ((string)(this["DefaultPlateId"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Color")]
        public string ContextMenuColorCaption {
            get {
                return ((string)(this["ContextMenuColorCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Reset Color")]
        public string ContextMenuResetColorCaption {
            get {
                return ((string)(this["ContextMenuResetColorCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Copy")]
        public string CopyToClipboardCaption {
            get {
                return ((string)(this["CopyToClipboardCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Export Sample List")]
        public string ContextMenuExportCaption {
            get {
                return ((string)(this["ContextMenuExportCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Import RealTime Ready Sample List")]
        public string ContextMenuImportRealTimeReadySampleListCaption {
            get {
                return ((string)(this["ContextMenuImportRealTimeReadySampleListCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("For import FAM dye has to be selected in Detection Format.")]
        public string RealTimeReadySampleListImportNotPossible {
            get {
                return ((string)(this["RealTimeReadySampleListImportNotPossible"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sample")]
        public string DefaultSampleName {
            get {
                return ((string)(this["DefaultSampleName"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<None>")]
        public string NoneValueContext {
            get {
                return ((string)(this["NoneValueContext"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<Multiple>")]
        public string MultipleValueContext {
            get {
                return ((string)(this["MultipleValueContext"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Import MP96 Sample List")]
        public string ContextMenuImportMP96SampleListCaption {
            get {
                return ((string)(this["ContextMenuImportMP96SampleListCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("The file is either empty or not valid")]
        public string FileNotValidMessage {
            get {
                return ((string)(this["FileNotValidMessage"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Access to the file \"{0}\" was denied.")]
        public string OuputFileAccessDeniedErrorMessageFormat {
            get {
                return ((string)(this["OuputFileAccessDeniedErrorMessageFormat"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Paste")]
        public string PasteSampleListCaption {
            get {
                return ((string)(this["PasteSampleListCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("No dyes selected. Select detection format in Run Editor.")]
        public string NoDyeSelectedNotification {
            get {
                return ((string)(this["NoDyeSelectedNotification"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int UndoStepsCount {
            get {
                return ((int)(this["UndoStepsCount"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Import Sample List")]
        public string ContextMenuImportTxtCaption {
            get {
                return ((string)(this["ContextMenuImportTxtCaption"]));
            }
        }
    }
}
