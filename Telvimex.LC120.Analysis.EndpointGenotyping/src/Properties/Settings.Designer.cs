// The application settings of the Endpoint Genotyping module: texts, the default genotyping areas
// of a new gene (threshold, angles in degrees from the dye 1 axis) and the limits and colours of
// the scatter plot's threshold objects.
namespace Telvimex.LC120.Analysis.EndpointGenotyping.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("Endpoint Genotyping")]
        public string EndpointGenotypingBatchResultCaption {
            get {
                return ((string)(this["EndpointGenotypingBatchResultCaption"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Homozygote ")]
        public string GroupTypeHomozygote {
            get {
                return ((string)(this["GroupTypeHomozygote"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Heterozygote")]
        public string GroupTypeHeterozygote {
            get {
                return ((string)(this["GroupTypeHeterozygote"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Negative")]
        public string GroupTypeNegative {
            get {
                return ((string)(this["GroupTypeNegative"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unknown")]
        public string GroupTypeUnknown {
            get {
                return ((string)(this["GroupTypeUnknown"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3000")]
        public double InitialThreshold {
            get {
                return ((double)(this["InitialThreshold"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public double InitialAngle1Area1 {
            get {
                return ((double)(this["InitialAngle1Area1"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public double InitialUnknownArea1 {
            get {
                return ((double)(this["InitialUnknownArea1"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public double InitialAngle1Area2 {
            get {
                return ((double)(this["InitialAngle1Area2"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("65")]
        public double InitialUnknownArea2 {
            get {
                return ((double)(this["InitialUnknownArea2"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("The threshold or an angle is out of its range, or the angles are not in ascending order with the minimum distances between them. The settings were not applied.")]
        public string InvalidValueUserNotification {
            get {
                return ((string)(this["InvalidValueUserNotification"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Rename Genotype...")]
        public string RenameGenotypeItemText {
            get {
                return ((string)(this["RenameGenotypeItemText"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Angle Areas ")]
        public string SettingsAngleGroupHeaderFirstPart {
            get {
                return ((string)(this["SettingsAngleGroupHeaderFirstPart"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Undefined Gene")]
        public string UndefinedGeneDisplayedName {
            get {
                return ((string)(this["UndefinedGeneDisplayedName"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("89.9")]
        public double ScatterPlotMaxAngle {
            get {
                return ((double)(this["ScatterPlotMaxAngle"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double ScatterPlotMinAngle {
            get {
                return ((double)(this["ScatterPlotMinAngle"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double ScatterPlotMinThreshold {
            get {
                return ((double)(this["ScatterPlotMinThreshold"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double ScatterPlotMinUnknownAreaAngle {
            get {
                return ((double)(this["ScatterPlotMinUnknownAreaAngle"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double ScatterPlotMinHeterozygoteAreaAngle {
            get {
                return ((double)(this["ScatterPlotMinHeterozygoteAreaAngle"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50, 211, 211, 211")]
        public global::System.Drawing.Color ScatterPlotThresholdObjectBackgroundColor {
            get {
                return ((global::System.Drawing.Color)(this["ScatterPlotThresholdObjectBackgroundColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color ScatterPlotThresholdObjectBaseColor {
            get {
                return ((global::System.Drawing.Color)(this["ScatterPlotThresholdObjectBaseColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int ScatterPlotThresholdobjectBorderWidth {
            get {
                return ((int)(this["ScatterPlotThresholdobjectBorderWidth"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("128, 128, 255")]
        public global::System.Drawing.Color ScatterPlotThresholdObjectCursorOverColor {
            get {
                return ((global::System.Drawing.Color)(this["ScatterPlotThresholdObjectCursorOverColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("128, 128, 255")]
        public global::System.Drawing.Color ScatterPlotThresholdObjectMovingColor {
            get {
                return ((global::System.Drawing.Color)(this["ScatterPlotThresholdObjectMovingColor"]));
            }
        }
    }
}
