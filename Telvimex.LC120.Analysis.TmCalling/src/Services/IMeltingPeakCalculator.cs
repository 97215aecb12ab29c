namespace Telvimex.LC120.Analysis.TmCalling.Services
{
  using Telvimex.LC120.Core;
  using Telvimex.LC120.ControlKit;

  /// <summary>
  /// Defines the interface for any class that provides calculation of melting peak.
  /// </summary>
  public interface IMeltingPeakCalculator
	{
	  /// <summary>
	  /// Calculates the melting peak.
	  /// </summary>
	  /// <param name="points">The points.</param>
	  /// <param name="peakArea">The peak area.</param>
      double? CalculateMeltingPeak( DoublePoint[] points, MarkArea peakArea );
	}
}
