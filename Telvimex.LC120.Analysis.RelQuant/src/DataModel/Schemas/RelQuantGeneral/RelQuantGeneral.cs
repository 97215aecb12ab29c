namespace Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantGeneral {

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96RelQuantGeneralDataModel")]
	public enum dataSourceBaseTypeDashStyle {
		
		/// <remarks/>
		Solid,
		
		/// <remarks/>
		Dash,
		
		/// <remarks/>
		Dot,
		
		/// <remarks/>
		DashDot,
		
		/// <remarks/>
		DashDotDot,
		
		/// <remarks/>
		Custom,
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96RelQuantGeneralDataModel")]
	public enum heatMapUserSettingsSelectedHeatMapType {
		
		/// <remarks/>
		Cq,
		
		/// <remarks/>
		Call,
		
		/// <remarks/>
		Concentration,
		
		/// <remarks/>
		Epf,
		
		/// <remarks/>
		Group,
		
		/// <remarks/>
		TmCount,
		
		/// <remarks/>
		Failure,
		
		/// <remarks/>
		CombinedCall,
		
		/// <remarks/>
		Custom,
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96RelQuantGeneralDataModel")]
	public enum layoutConfigurationTypeNumberOfShownViews {
		
		/// <remarks/>
		None,
		
		/// <remarks/>
		OneView,
		
		/// <remarks/>
		TwoViews,
		
		/// <remarks/>
		ThreeViews,
		
		/// <remarks/>
		FourViews,
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96RelQuantGeneralDataModel")]
	public enum sampleTypeType {
		
		/// <remarks/>
		Unknown,
		
		/// <remarks/>
		Standard,
		
		/// <remarks/>
		PositiveControl,
		
		/// <remarks/>
		NegativeControl,
		
		/// <remarks/>
		NonReverseTranscription,
		
		/// <remarks/>
		NoTargetPresent,
	}
}
