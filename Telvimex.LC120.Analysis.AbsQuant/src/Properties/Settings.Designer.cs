namespace Telvimex.LC120.Analysis.AbsQuant.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("Absolute Quantification (All Data)")]
        public string AbsQuantBatchResultCaption {
            get {
                return ((string)(this["AbsQuantBatchResultCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Absolute Quantification (Statistics Data)")]
        public string AbsQuantStatisticBatchResultCaption {
            get {
                return ((string)(this["AbsQuantStatisticBatchResultCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Error")]
        public string ErrorCaption {
            get {
                return ((string)(this["ErrorCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("The standard curve of at least one gene cannot be calculated: it has too few included standards with a Cq value. No concentrations are calculated for its samples.")]
        public string AbsQuantStandardCurveCalculationNotPossibleNotification {
            get {
                return ((string)(this["AbsQuantStandardCurveCalculationNotPossibleNotification"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Standard Curve")]
        public string AbsQuantStandardCurveCalculationNotPossibleCaption {
            get {
                return ((string)(this["AbsQuantStandardCurveCalculationNotPossibleCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal SettingsCqMaxMinValue {
            get {
                return ((decimal)(this["SettingsCqMaxMinValue"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public decimal SettingsCqMaxMaxValue {
            get {
                return ((decimal)(this["SettingsCqMaxMaxValue"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.01")]
        public decimal SettingsCqMaxIncrement {
            get {
                return ((decimal)(this["SettingsCqMaxIncrement"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal SettingsSlopeMinMinValue {
            get {
                return ((decimal)(this["SettingsSlopeMinMinValue"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100000")]
        public decimal SettingsSlopeMinMaxValue {
            get {
                return ((decimal)(this["SettingsSlopeMinMaxValue"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.01")]
        public decimal SettingsSlopeMinIncrement {
            get {
                return ((decimal)(this["SettingsSlopeMinIncrement"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal SettingsEPFMinMinValue {
            get {
                return ((decimal)(this["SettingsEPFMinMinValue"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100000")]
        public decimal SettingsEPFMinMaxValue {
            get {
                return ((decimal)(this["SettingsEPFMinMaxValue"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.01")]
        public decimal SettingsEPFMinIncrement {
            get {
                return ((decimal)(this["SettingsEPFMinIncrement"]));
            }
        }
    }
}
