namespace Telvimex.LC120.InstrumentManager
{
	using System.Xml.Serialization;

	/// <summary>
	/// Basic class returned by the InstrumentVisu WCF
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	public class Response
	{
		/// <summary>
		/// Gets or sets a value indicating "okField".
		/// </summary>
		private ResponseOK okField;


		/// <summary>
		/// Gets or sets a value indicating "valueField".
		/// </summary>
		private string valueField;

		/// <summary>
		/// Gets or sets the ok attribute
		/// If false the response is invalid.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute]
		public ResponseOK ok
		{
			get
			{
				return this.okField;
			}
			set
			{
				this.okField = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the response
		/// </summary>
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value
		{
			get
			{
				return this.valueField;
			}
			set
			{
				this.valueField = value;
			}
		}
	}
}
