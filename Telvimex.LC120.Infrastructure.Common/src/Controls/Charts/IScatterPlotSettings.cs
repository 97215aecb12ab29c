using System.Drawing;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Provides an interface for scatter plot settings. 
    /// </summary>
    public interface IScatterPlotSettings
    {
        /// <summary>
        /// Gets the maximum angle.
        /// </summary>
        double MaxAngle { get; }
        
        /// <summary>
        /// Gets the minimum angle.
        /// </summary>
        double MinAngle { get; }
        
        /// <summary>
        /// Gets the minimum heterozygote area angle.
        /// </summary>
        double MinHeterozygoteAreaAngle { get; }
        
        /// <summary>
        /// Gets the minimum threshold.
        /// </summary>
        double MinThreshold { get; }
        
        /// <summary>
        /// Gets the minimum unknown area angle.
        /// </summary>
        double MinUnknownAreaAngle { get; }

        /// <summary>
        /// Gets the background color of the threshold object.
        /// </summary>
        Color ThresholdObjectBackgroundColor { get; }
        
        /// <summary>
        /// Gets the base color of the threshold object.
        /// </summary>
        Color ThresholdObjectBaseColor { get; }
        
        /// <summary>
        /// Gets the border width of the threshold object.
        /// </summary>
        int ThresholdObjectBorderWidth { get; }
        
        /// <summary>
        /// Gets the cursor over color of the threshold object.
        /// </summary>
        Color ThresholdObjectCursorOverColor { get; }

        /// <summary>
        /// Gets the moving color of the threshold object.
        /// </summary>
        Color ThresholdObjectMovingColor { get; }
    }
}
