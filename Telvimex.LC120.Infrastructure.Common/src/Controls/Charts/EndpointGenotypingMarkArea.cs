namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    using System.Linq;

    /// <summary>
    /// Describes a mark area, that is one ray of the threshold in Genotyping
    /// </summary>
    public class EndpointGenotypingMarkArea : IMarkArea
    {
        /// <summary>
        /// Angle of the line from the x-axis of the coordinate system.
        /// </summary>
        /// <value>
        /// Angle of the line / Arc tangent = Inverse Trigonometry Tan(Angle).
        /// </value>
        public double Angle1 { get; set; }

        /// <summary>
        /// Value used to determine Y-Axis.
        /// </summary>
        public double Unknown { get; set; }
    }
}
