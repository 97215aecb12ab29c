/*
 * Describes one standard point for a quantification analysis: its dye, the graphs it comes from,
 * master replicate, plate position and a DoublePoint value, plus a display color kept
 * XML-serializable through an integer form.
 */
namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Xml.Serialization;

	using Telvimex.LC120.Core;

	public class StandardPoint
	{
		/// <summary>
		/// XmlSerializer skips Color; it is saved and restored through ColorArgb, which packs it as
		/// a 32-bit ARGB integer.
		/// </summary>
		[XmlIgnore]
		public Color Color { get; set; }

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Argb", Justification = "Argb is part of property name.")]
		public int ColorArgb
		{
			get { return Color.ToArgb(); }
			set { Color = Color.FromArgb(value); }
		}

		public string DyeName { get; set; }

		public Guid[] GraphIds { get; set; }

		public string MasterReplicate { get; set; }

		public DoublePoint Value { get; set; }

		public string Position { get; set; }
	}
}
