/*
 * Holds the curves and named parameters given to an algorithm as one input set. The constructor
 * wraps each original curve as an InputCurve, indexes it by ID and remembers its original. Merge
 * appends another set's curves and re-sorts them by ID. Lookups by ID or by name return null when
 * nothing matches. The ID-to-original map is not serialized, so a deserialized instance starts
 * with that map empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Telvimex.DP.CalcPack.Common.Extension;
using Telvimex.DP.CalcPack.Tools.Algorithm.Proxy.Algorithm21;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control.Data
{
    /// <inheritdoc/>
    [Serializable]
    public class InputCurveSet : IInputSet
    {
        /// <summary>
        /// Kept in constructor order until Merge sorts it by ID; Curves returns a new array copy on
        /// each call.
        /// </summary>
        private List<ICurve> curves;
        private  readonly SortedDictionary<Int64, ICurve> idCurves = new SortedDictionary<Int64, ICurve>();
        [NonSerialized]
        private SortedDictionary<Int64, OriginalCurve> idOriginalCurves = new SortedDictionary<Int64, OriginalCurve>();
        /// <summary>
        /// Input-set parameter values keyed by name; GetAllParameters exposes this same dictionary,
        /// so changes made through it are seen by GetParameter.
        /// </summary>
        private readonly SortedDictionary<String, Object> parameters = new SortedDictionary<String, Object>();

        public InputCurveSet(IEnumerable<OriginalCurve> originalCurves,
                                IEnumerable<ParameterTemplate> requiredUserInputParameters,
                                IEnumerable<ParameterTemplate> inputSetUserParameters,
                                IEnumerable<ParameterTemplate> requiredSequenceInputParameters,
                                ParameterSet globalParameter,
                                ParameterSet curveSpecParams)
        {

            curves = new List<ICurve>();

            if (originalCurves == null)
            {
                throw new ArgumentNullException("originalCurves");
            }

            foreach (OriginalCurve p in originalCurves)
            {
                InputCurve c =
                    new InputCurve(p, requiredUserInputParameters, inputSetUserParameters,
                                               requiredSequenceInputParameters, curveSpecParams);
                curves.Add(c);
                // SortedDictionary.Add throws on a repeated ID, so two original curves that yield
                // the same ID abort construction.
                idCurves.Add(c.ID, c);
                idOriginalCurves.Add(c.ID, p);
            }

            inputSetUserParameters.ForEach(param =>
            {
                // SingleOrDefault throws if more than one parameter shares the template name; when
                // both sources define a name, the curve-specific value is stored and the global
                // one is ignored.
                var userParameter = curveSpecParams.Parameters.SingleOrDefault(r => r.Template.Name == param.Name);
                var globalParam = globalParameter.Parameters.SingleOrDefault(r => r.Template.Name == param.Name);

                if (userParameter != null)
                {
                    parameters.Add(userParameter.Name, userParameter.Value);
                }
                else if (globalParam != null)
                {
                    parameters.Add(globalParam.Name, globalParam.Value);
                }
            });
        }

        public void Merge(InputCurveSet inputCurveSet)
        {
            if (inputCurveSet == null)
            {
                throw new ArgumentNullException("inputCurveSet");
            }

            foreach (ICurve curve in inputCurveSet.Curves)
            {
                curves.Add(curve);
                // Throws if the merged set holds an ID that is already present here.
                idCurves.Add(curve.ID, curve);
                idOriginalCurves.Add(curve.ID, inputCurveSet.GetOriginalCurve(curve.ID));
            }

            // Re-sorts by ID after appending, e.g. IDs 3 and 5 merged with 4 give 3, 4, 5.
            curves = curves.OrderBy(c => c.ID).ToList();
        }

        /// <inheritdoc cref="IInputSet.Curves"/>
        public ICurve[] Curves
        {
			get { return curves.ToArray(); }
		}

        /// <inheritdoc cref="IParameterProvider.GetParameter"/>
        public Object GetParameter(String name)
        {
            if (parameters.ContainsKey(name))
            {
                return parameters[name];
            }
            return null;
        }

        /// <inheritdoc cref="ICurveSet{T}.GetCurve"/>
        public ICurve GetCurve(Int64 id)
        {
            if (idCurves.ContainsKey(id))
            {
                return idCurves[id];
            }
            return null;
        }

		/// <inheritdoc cref="ICurveSet{T}.GetAllParameters"/>
        public IDictionary<String, Object> GetAllParameters
        {
            get { return parameters; }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Field initializers do not run during deserialization, so the skipped map is
            // recreated here; without this, GetOriginalCurve and Merge would hit a null field.
            idOriginalCurves = new SortedDictionary<Int64, OriginalCurve>();
        }

        internal OriginalCurve GetOriginalCurve(Int64 id)
        {
            if(idOriginalCurves.ContainsKey(id))
            {
                return idOriginalCurves[id];
            }
            return null;
        }
    }
}
