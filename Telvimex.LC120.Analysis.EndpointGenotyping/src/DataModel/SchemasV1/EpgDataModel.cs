namespace Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1
{
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneSettings))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(DataModelBaseOfEndpointGenotypingDataSource))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisDataModelOfEndpointGenotypingDataSourceEndpointGenotypingSettingsGeneSettingsSampleSettings))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(EndpointGenotypingDataModel))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(SampleSettings))]
public class NotificationObject {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisDataModelOfEndpointGenotypingDataSourceEndpointGenotypingSettingsGeneSettingsSampleSettings))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(EndpointGenotypingDataModel))]
public class DataModelBaseOfEndpointGenotypingDataSource : NotificationObject {
    
    private EndpointGenotypingDataSource[] dataSourceField;
    
    private UserConfigurationContainer layoutManagerUserSettingsField;
    
    public EndpointGenotypingDataSource[] DataSource {
        get {
            return this.dataSourceField;
        }
        set {
            this.dataSourceField = value;
        }
    }
    
    public UserConfigurationContainer LayoutManagerUserSettings {
        get {
            return this.layoutManagerUserSettingsField;
        }
        set {
            this.layoutManagerUserSettingsField = value;
        }
    }
}

[System.Xml.Serialization.XmlIncludeAttribute(typeof(EndpointGenotypingDataModel))]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AnalysisDataModelOfEndpointGenotypingDataSourceEndpointGenotypingSettingsGeneSettingsSampleSettings : DataModelBaseOfEndpointGenotypingDataSource {
    
    private System.Nullable<int> meltingStepNumberField;
    
    private EndpointGenotypingSettings settingsField;
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<int> MeltingStepNumber {
        get {
            return this.meltingStepNumberField;
        }
        set {
            this.meltingStepNumberField = value;
        }
    }
    
    public EndpointGenotypingSettings Settings {
        get {
            return this.settingsField;
        }
        set {
            this.settingsField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
public class EndpointGenotypingDataModel : AnalysisDataModelOfEndpointGenotypingDataSourceEndpointGenotypingSettingsGeneSettingsSampleSettings {
    
    private string[] dyesUsedInAnalysisField;
    
    private EndpointGenotypingGene[] endpointGenotypingGenesField;
    
    private EndpointGenotypingSample[] endpointGenotypingSamplesField;
    
    private string heterozygoteDisplayNameField;
    
    private string homozygoteADisplayNameField;
    
    private string homozygoteBDisplayNameField;
    
    private string negativeDisplayNameField;
    
    private string unknownDisplayNameField;
    
    public string[] DyesUsedInAnalysis {
        get {
            return this.dyesUsedInAnalysisField;
        }
        set {
            this.dyesUsedInAnalysisField = value;
        }
    }
    
    public EndpointGenotypingGene[] EndpointGenotypingGenes {
        get {
            return this.endpointGenotypingGenesField;
        }
        set {
            this.endpointGenotypingGenesField = value;
        }
    }
    
    public EndpointGenotypingSample[] EndpointGenotypingSamples {
        get {
            return this.endpointGenotypingSamplesField;
        }
        set {
            this.endpointGenotypingSamplesField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string HeterozygoteDisplayName {
        get {
            return this.heterozygoteDisplayNameField;
        }
        set {
            this.heterozygoteDisplayNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string HomozygoteADisplayName {
        get {
            return this.homozygoteADisplayNameField;
        }
        set {
            this.homozygoteADisplayNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string HomozygoteBDisplayName {
        get {
            return this.homozygoteBDisplayNameField;
        }
        set {
            this.homozygoteBDisplayNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string NegativeDisplayName {
        get {
            return this.negativeDisplayNameField;
        }
        set {
            this.negativeDisplayNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string UnknownDisplayName {
        get {
            return this.unknownDisplayNameField;
        }
        set {
            this.unknownDisplayNameField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class EndpointGenotypingGene {
    
    private string geneNameField;
    
    private double thresholdValueField;
    
    private double markArea1Angle1Field;
    
    private double markArea2Angle1Field;
    
    private bool removedField;
    
    private double unknownArea1Field;
    
    private double unknownArea2Field;
    
    public string GeneName {
        get {
            return this.geneNameField;
        }
        set {
            this.geneNameField = value;
        }
    }
    
    public double ThresholdValue {
        get {
            return this.thresholdValueField;
        }
        set {
            this.thresholdValueField = value;
        }
    }
    
    public double MarkArea1Angle1 {
        get {
            return this.markArea1Angle1Field;
        }
        set {
            this.markArea1Angle1Field = value;
        }
    }
    
    public double MarkArea2Angle1 {
        get {
            return this.markArea2Angle1Field;
        }
        set {
            this.markArea2Angle1Field = value;
        }
    }
    
    public bool Removed {
        get {
            return this.removedField;
        }
        set {
            this.removedField = value;
        }
    }
    
    public double UnknownArea1 {
        get {
            return this.unknownArea1Field;
        }
        set {
            this.unknownArea1Field = value;
        }
    }
    
    public double UnknownArea2 {
        get {
            return this.unknownArea2Field;
        }
        set {
            this.unknownArea2Field = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class EndpointGenotypingSample {
    
    private System.Nullable<double> ePF1Field;
    
    private System.Nullable<double> ePF2Field;
    
    private bool excludedField;
    
    private string geneNameField;
    
    private System.Guid graph1IdField;
    
    private System.Guid graph2IdField;
    
    private bool removedField;
    
    private int colorArgbField;
    
    private string descriptionField;
    
    private Gallery galleryTypeField;
    
    private GroupType groupTypeField;
    
    private MarkerShape markerShapeField;
    
    private short markerSizeField;
    
    private string nameField;
    
    private string sampleNameField;
    
    private string tooltipField;
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<double> EPF1 {
        get {
            return this.ePF1Field;
        }
        set {
            this.ePF1Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<double> EPF2 {
        get {
            return this.ePF2Field;
        }
        set {
            this.ePF2Field = value;
        }
    }
    
    public bool Excluded {
        get {
            return this.excludedField;
        }
        set {
            this.excludedField = value;
        }
    }
    
    public string GeneName {
        get {
            return this.geneNameField;
        }
        set {
            this.geneNameField = value;
        }
    }
    
    public System.Guid Graph1Id {
        get {
            return this.graph1IdField;
        }
        set {
            this.graph1IdField = value;
        }
    }
    
    public System.Guid Graph2Id {
        get {
            return this.graph2IdField;
        }
        set {
            this.graph2IdField = value;
        }
    }
    
    public bool Removed {
        get {
            return this.removedField;
        }
        set {
            this.removedField = value;
        }
    }
    
    public int ColorArgb {
        get {
            return this.colorArgbField;
        }
        set {
            this.colorArgbField = value;
        }
    }
    
    public string Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
    
    public Gallery GalleryType {
        get {
            return this.galleryTypeField;
        }
        set {
            this.galleryTypeField = value;
        }
    }
    
    public GroupType GroupType {
        get {
            return this.groupTypeField;
        }
        set {
            this.groupTypeField = value;
        }
    }
    
    public MarkerShape MarkerShape {
        get {
            return this.markerShapeField;
        }
        set {
            this.markerShapeField = value;
        }
    }
    
    public short MarkerSize {
        get {
            return this.markerSizeField;
        }
        set {
            this.markerSizeField = value;
        }
    }
    
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    public string SampleName {
        get {
            return this.sampleNameField;
        }
        set {
            this.sampleNameField = value;
        }
    }
    
    public string Tooltip {
        get {
            return this.tooltipField;
        }
        set {
            this.tooltipField = value;
        }
    }
}
}
