using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// Provides an interface for standard curve statistical data.
    /// </summary>
    public interface IGeneStatisticalData : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating a correlation coefficent for standard curve.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Coefficent", Justification = "Coefficent does not mean a hungarian notation but a part of Correlation Coefficent")]
        double CorrelationCoefficent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating an efficiency a standard curve.
        /// </summary>
        double Efficiency { get; set; }

        /// <summary>
        /// Gets or sets a value indicating a gene name.
        /// </summary>
        string GeneName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an used defined flag of an standard curve efficiency source is set or not.
        /// </summary>
        bool IsEfficiencyUserDefined { get; set; }

        /// <summary>
        /// Gets or sets a value indicating a standard curve slope.
        /// </summary>
        double Slope { get; set; }

        /// <summary>
        /// Gets or sets a value indicating a standard curve standard error of estimate.
        /// </summary>
        double StandardErrorOfEstimate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating a standard curve y-intercept.
        /// </summary>
        double YIntercept { get; set; }
    }
}
