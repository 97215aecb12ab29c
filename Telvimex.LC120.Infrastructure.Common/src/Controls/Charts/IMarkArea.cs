namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Provides an interface for mark area object. 
    /// </summary>
    public interface IMarkArea
    {
        /// <summary>
        /// Gets the first angle in mark area.
        /// </summary>
        double Angle1 { get; set; }
        
        /// <summary>
        /// Gets the second angle in mark area.
        /// </summary>
        double Unknown { get; set; }
    }
}
