namespace Telvimex.LC120.Infrastructure.Common.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("Log Quantity")]
        public string StdCurvesXAxisTitle {
            get {
                return ((string)(this["StdCurvesXAxisTitle"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Cq")]
        public string StdCurvesYAxisTitle {
            get {
                return ((string)(this["StdCurvesYAxisTitle"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("E from standard curve = {0:n2}")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EfficiencyFromStandardCurveDescription {
            get {
                return ((string)(this["EfficiencyFromStandardCurveDescription"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Pos")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string HeatMapToolTipPositionLabel {
            get {
                return ((string)(this["HeatMapToolTipPositionLabel"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Call")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string HeatMapToolTipCallLabel {
            get {
                return ((string)(this["HeatMapToolTipCallLabel"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Cq")]
        public string HeatMapToolTipCqLabel {
            get {
                return ((string)(this["HeatMapToolTipCqLabel"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Conc")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string HeatMapToolTipConcentrationLabel {
            get {
                return ((string)(this["HeatMapToolTipConcentrationLabel"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("EPF")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string HeatMapToolTipEPFLabel {
            get {
                return ((string)(this["HeatMapToolTipEPFLabel"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Text files (*.txt)|*.txt")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string ExportGridToFileFilter {
            get {
                return ((string)(this["ExportGridToFileFilter"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Set Slider Here")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SetSliderHereMenuItemTitle {
            get {
                return ((string)(this["SetSliderHereMenuItemTitle"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public double DefaultEfficiency {
            get {
                return ((double)(this["DefaultEfficiency"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Efficiency")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string EfficiencyRowHeaderText {
            get {
                return ((string)(this["EfficiencyRowHeaderText"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Slope")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SlopeRowHeaderText {
            get {
                return ((string)(this["SlopeRowHeaderText"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Y-Intercept")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string YInterceptRowHeaderText {
            get {
                return ((string)(this["YInterceptRowHeaderText"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("R^2")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string CorrelationCoefficentRowHeaderText {
            get {
                return ((string)(this["CorrelationCoefficentRowHeaderText"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Error")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string StandardErrorOfEstimateRowHeaderText {
            get {
                return ((string)(this["StandardErrorOfEstimateRowHeaderText"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Gene Name")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GeneNameRowHeaderText {
            get {
                return ((string)(this["GeneNameRowHeaderText"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Trendline {0}")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string TrendLineDescriptionFormat {
            get {
                return ((string)(this["TrendLineDescriptionFormat"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Gene {0}, Position {1}, Master Replicate {2}")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string StandardDescriptionFormat {
            get {
                return ((string)(this["StandardDescriptionFormat"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Group Call")]
        public string HeatMapToolTipGroupLabel {
            get {
                return ((string)(this["HeatMapToolTipGroupLabel"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowChartPropertiesToolbar {
            get {
                return ((bool)(this["ShowChartPropertiesToolbar"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public double MeltingAcquisitionIntervalThreshold {
            get {
                return ((double)(this["MeltingAcquisitionIntervalThreshold"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ChartLeftOutMeltingPointsCount {
            get {
                return ((int)(this["ChartLeftOutMeltingPointsCount"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tm Count")]
        public string HeatMapToolTipTmCountLabel {
            get {
                return ((string)(this["HeatMapToolTipTmCountLabel"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Gene Name:")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string HeatMapToolTipGeneNameLabel {
            get {
                return ((string)(this["HeatMapToolTipGeneNameLabel"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("<Mulitple>")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string MultipleOccurancesFormat {
            get {
                return ((string)(this["MultipleOccurancesFormat"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Failure")]
        public string HeatMapToolTipFailureLabel {
            get {
                return ((string)(this["HeatMapToolTipFailureLabel"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Combined Result")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string HeatMapToolTipCombinedCallLabel {
            get {
                return ((string)(this["HeatMapToolTipCombinedCallLabel"]));
            }
        }
    }
}
