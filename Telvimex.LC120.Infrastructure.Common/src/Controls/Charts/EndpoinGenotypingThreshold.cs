namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Genotyping threshold is the line in Genotyping plot that splits clusters. This stands for one of the threshold line.
    /// </summary>
    /// <remarks>
    /// <para>
    /// For endpoint Genotyping the threshold consist of two rays. Both of them are defined in <see cref="MarkArea1"/> and <see cref="MarkArea2"/>.
    /// </para>
    /// </remarks>
    public class EndpoinGenotypingThreshold : IEndpointGenotypingThreshold
    {
        /// <summary>
        /// Describes the first ray of the threshold.
        /// </summary>
        public IMarkArea MarkArea1 { get; set; }
        /// <summary>
        /// Describes the second ray of the threshold.
        /// </summary>
        public IMarkArea MarkArea2 { get; set; }

        /// <summary>
        /// Threshold of the curve definition.
        /// </summary>
        public double ThresholdValue { get; set; }
    }
}
