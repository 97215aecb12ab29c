/*
 * Holds three settable double values together as one record, with no checks on them.
 */
namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    public class RatioData
    {
        public double CqVariance { get; set; }
        public double Efficiency { get; set; }
        public double GeneNumber { get; set; }
    }
}
