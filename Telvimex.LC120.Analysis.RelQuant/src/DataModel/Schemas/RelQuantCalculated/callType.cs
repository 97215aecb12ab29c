namespace Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated {

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96RelQuantCalculatedDataModel")]
	public enum callType {
		
		/// <remarks/>
		Positive,
		
		/// <remarks/>
		Negative,
		
		/// <remarks/>
		Invalid,
		
		/// <remarks/>
		NotAvailable,
	}
}
