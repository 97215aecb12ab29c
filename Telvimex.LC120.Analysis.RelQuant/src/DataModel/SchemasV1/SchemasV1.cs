namespace Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1 {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	public enum CallValues {
		
		/// <remarks/>
		Positive,
		
		/// <remarks/>
		Negative,
		
		/// <remarks/>
		Invalid,
		
		/// <remarks/>
		NotAvailable,
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	public enum DashStyle {
		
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
    [System.FlagsAttribute()]
	public enum FailureType {
		
		/// <remarks/>
		None = 1,
		
		/// <remarks/>
		PosIsNegative = 2,
		
		/// <remarks/>
		NegIsPositive = 4,
		
		/// <remarks/>
		NRCIsPositive = 8,
		
		/// <remarks/>
		StandardIsNegative = 16,
		
		/// <remarks/>
		MaxCqForPositive = 32,
		
		/// <remarks/>
		MinCqForNegative = 64,
		
		/// <remarks/>
		MinCqForNRC = 128,
		
		/// <remarks/>
		MinEfficiencyForStdCurve = 256,
		
		/// <remarks/>
		MaxEfficiencyForStdCurve = 512,
		
		/// <remarks/>
		MaxErrorForStdCurve = 1024,
		
		/// <remarks/>
		MaxCqErrorForReplicateGroup = 2048,
		
		/// <remarks/>
		MaxCqForPositiveViolated = 4096,
		
		/// <remarks/>
		MinCqForNegativeViolated = 8192,
		
		/// <remarks/>
		MinCqForNRCViolation = 16384,
		
		/// <remarks/>
		StandardCqViolation = 32768,
		
		/// <remarks/>
		MinCqForReplicatesViolation = 65536,
		
		/// <remarks/>
		MaxCqErrorForStandardViolation = 131072,
		
		/// <remarks/>
		MaxEfficiencyViolation = 262144,
		
		/// <remarks/>
		NegativeTargetEfficiencyViolation = 524288,
		
		/// <remarks/>
		NegativeReferenceEfficiencyViolation = 1048576,
		
		/// <remarks/>
		InconsistentReplicateGroupCallViolation = 2097152,
		
		/// <remarks/>
		NegativeReferenceGene = 4194304,
		
		/// <remarks/>
		NegativeRunCalibrator = 8388608,
		
		/// <remarks/>
		NegativeStudyCalibrator = 16777216,
		
		/// <remarks/>
		PositiveNegativeControlReferenceGene = 33554432,
		
		/// <remarks/>
		ReferenceGeneNotDefined = 67108864,
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	public enum Gallery {
		
		/// <remarks/>
		None,
		
		/// <remarks/>
		Lines,
		
		/// <remarks/>
		Bar,
		
		/// <remarks/>
		Area,
		
		/// <remarks/>
		Scatter,
		
		/// <remarks/>
		Pie,
		
		/// <remarks/>
		Step,
		
		/// <remarks/>
		HighLowClose,
		
		/// <remarks/>
		Radar,
		
		/// <remarks/>
		Polar,
		
		/// <remarks/>
		Cube,
		
		/// <remarks/>
		Bubble,
		
		/// <remarks/>
		OpenHighLowClose,
		
		/// <remarks/>
		Candlestick,
		
		/// <remarks/>
		Gantt,
		
		/// <remarks/>
		Curve,
		
		/// <remarks/>
		Pareto,
		
		/// <remarks/>
		Surface,
		
		/// <remarks/>
		Doughnut,
		
		/// <remarks/>
		Pyramid,
		
		/// <remarks/>
		Contour,
		
		/// <remarks/>
		CurveArea,
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
    [System.FlagsAttribute()]
	public enum HeatMapType {
		
		/// <remarks/>
		Cq = 1,
		
		/// <remarks/>
		Call = 2,
		
		/// <remarks/>
		Concentration = 4,
		
		/// <remarks/>
		Epf = 8,
		
		/// <remarks/>
		Group = 16,
		
		/// <remarks/>
		TmCount = 32,
		
		/// <remarks/>
		Failure = 64,
		
		/// <remarks/>
		CombinedCall = 128,
		
		/// <remarks/>
		Custom = 256,
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	public enum MarkerShape {
		
		/// <remarks/>
		None,
		
		/// <remarks/>
		Rect,
		
		/// <remarks/>
		Circle,
		
		/// <remarks/>
		Triangle,
		
		/// <remarks/>
		Diamond,
		
		/// <remarks/>
		Marble,
		
		/// <remarks/>
		HorizontalLine,
		
		/// <remarks/>
		VerticalLine,
		
		/// <remarks/>
		Cross,
		
		/// <remarks/>
		InvertedTriangle,
		
		/// <remarks/>
		X,
		
		/// <remarks/>
		Picture,
		
		/// <remarks/>
		Many,
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	public enum SampleType {
		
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
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	public enum ViewsCount {
		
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
}
