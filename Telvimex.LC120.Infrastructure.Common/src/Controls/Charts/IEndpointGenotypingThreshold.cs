namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Provides an interface for endpoint genotyping threshold object. 
    /// </summary>
    public interface IEndpointGenotypingThreshold
    {
        /// <summary>
        /// Gets the first mark cross.
        /// </summary>
        IMarkArea MarkArea1 { get; }
        
        /// <summary>
        /// Gets the second mark cross.
        /// </summary>
        IMarkArea MarkArea2 { get; }
        
        /// <summary>
        /// Gets the threshold value.
        /// </summary>
        double ThresholdValue { get;  }
    }
}
