using System.ComponentModel;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// Provides an interface for gene information of standard curve.
    /// </summary>
    public interface IGeneInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating an efficiency a standard curve.
        /// </summary>
        double Efficiency { get; set; }

        /// <summary>
        /// Gets or sets a value indicating a gene name.
        /// </summary>
        string GeneName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the standard curve efficiency is user defined.
        /// </summary>
        bool IsEfficiencyUserDefined { get; set; }

        /// <summary>
        /// Gets or sets the standard points.
        /// </summary>
        StandardPoint[] StandardPoints { get; set; }

        /// <summary>
        /// Gets or sets the trend line points.
        /// </summary>
        DoublePoint[] TrendLinePoints { get; set; }
    }
}
