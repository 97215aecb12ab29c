/*
 * Result of processing one curve: keeps GraphBasic's channel and position and adds the algorithm's
 * name, its outputs, the processed curve and further named curves.
 */
using Telvimex.LC120.Core;
using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    public class GraphResult : GraphBasic
    {
        public string AlgorithmName
        {
            get;
            set;
        }

        /// <summary>
        /// Values are typed object, so readers must know each key's type to cast it.
        /// </summary>
        public Dictionary<string, object> Result { get; set; }

        public IEnumerable<DoublePoint> ProcessedCurve { get; set; }

        public IEnumerable<AdditionalProcessedCurve> AdditionalProcessedCurves { get; set; }
    }

    public class AdditionalProcessedCurve
    {
        public string Name { get; set; }

        public IEnumerable<DoublePoint> ProcessedCurve { get; set; }

    }
}
