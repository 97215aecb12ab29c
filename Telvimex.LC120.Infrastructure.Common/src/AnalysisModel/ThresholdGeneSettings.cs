/*
 * Extends the gene settings with three optional threshold limits: a maximum Cq, a minimum EPF and
 * a minimum slope. Each one raises PropertyChanged only when it changes. Cloning goes through the
 * base Clone, which calls the overridden factory here, and then copies these limits onto the copy.
 */
namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
	using System.ComponentModel;

	using Telvimex.LC120.Infrastructure.Common.DataModel;

	public class ThresholdGeneSettings : GeneSettings
	{
		private double? cqMax;
		private double? epfMin;
		private double? slopeMin;

		public double? CqMax
		{
			get
			{
				return cqMax;
			}
			set
			{
				// The lifted != treats two nulls as equal, while null against a number counts as a
				// change, so clearing a set limit notifies. NaN never equals itself, so assigning
				// NaN always notifies.
				if (value != cqMax)
				{
					cqMax = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("CqMax"));
				}
			}
		}

		public double? EPFMin
		{
			get
			{
				return epfMin;
			}
			set
			{
				if (value != epfMin)
				{
					epfMin = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("EPFMin"));
				}
			}
		}

		public double? SlopeMin
		{
			get
			{
				return slopeMin;
			}
			set
			{
				if (value != slopeMin)
				{
					slopeMin = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("SlopeMin"));
				}
			}
		}

		public override object Clone()
		{
			// base.Clone creates the copy through the CreateNewInstance override below, so this
			// cast holds.
			ThresholdGeneSettings result = (ThresholdGeneSettings)base.Clone();
			result.Removed = this.Removed;
			result.GeneName = this.GeneName;
			result.CqMax = this.CqMax;
			result.EPFMin = this.EPFMin;
			result.SlopeMin = this.SlopeMin;
			return result;
		}

		protected override object CreateNewInstance()
		{
			return new ThresholdGeneSettings();
		}
	}
}
