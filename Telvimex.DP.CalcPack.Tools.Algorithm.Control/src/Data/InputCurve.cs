/*
 * Builds the per-curve input passed to an algorithm. It takes the curve's index and X/Y values and
 * collects parameter values into a name-sorted dictionary from three sources, in order:
 * curve-level user parameters, sequence parameters, then curve-spec parameters. Because Add throws
 * on a duplicate key, a name supplied by two sources makes construction fail with
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Telvimex.DP.CalcPack.Common.Extension;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control.Data
{
    [Serializable]
    public class InputCurve : ICurve
    {
        private readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();

        public InputCurve(OriginalCurve instance,
            IEnumerable<ParameterTemplate> requiredUserInputParameters,
            IEnumerable<ParameterTemplate> inputSetUserParameters,
            IEnumerable<ParameterTemplate> requiredSequenceInputParameters, ParameterSet curveSpecParams)
        {
            

            if (requiredSequenceInputParameters == null)
            {
                throw new ArgumentNullException("requiredSequenceInputParameters");
            }

            if (curveSpecParams == null)
            {
                throw new ArgumentNullException("curveSpecParams");
            }


            ID = instance.Index.Value;
            XValues = instance.XValues.ClonePrimitive().ToArray();
            YValues = instance.YValues.ClonePrimitive().ToArray();

            // User parameters that also appear in inputSetUserParameters are skipped here. A
            // parameter the curve lacks is simply left out.
            requiredUserInputParameters.Where(r => !inputSetUserParameters.Contains(r)).ForEach(param =>
            {
                Parameter p = instance.GetParameter(param);
                if (p != null)
                {
                    parameters.Add(p.Name, p.Value);
                }
            });

            foreach (var t in requiredSequenceInputParameters)
            {
                Parameter p = instance.GetParameter(t);
                if (p == null)
                {
                    // When the exact template lookup finds nothing, the first curve parameter with
                    // the same name is used instead.
                    var ps = instance.GetParametersFromName(t.Name);
                    if (ps.Any())
                        p = ps.First();
                }
                if (p != null)
                {
                    parameters.Add(p.Name, p.Value);
                }
            }

            curveSpecParams.Parameters.ForEach(param =>
            {
                parameters.Add(param.Template.Name, param.Value);
            });
        }


        public SortedDictionary<string, object> Parameters
        {
            get { return parameters; }
        }

        public double[] XValues { get; private set; }

        public double[] YValues { get; private set; }

        public long ID { get; private set; }

        /// <summary>
        /// Returns null both for an unknown name and for a name stored with a null value.
        /// </summary>
        public object GetParameter(string name)
        {
            if (parameters.ContainsKey(name))
            {
                return parameters[name];
            }
            return null;
        }
    }
}
