using System;
using System.Collections.Generic;
using Telvimex.DP.CalcPack.Tools.Data;
using Telvimex.DP.CalcPack.Tools.Data.Interfaces;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control.Data
{
    /// <summary>
    /// Represent a curve that is the result of a step on OriginalCurve
    /// </summary>
    public class IntermediateCurve : OriginalCurve
    {
        internal Curve Instance { get; private set; }

        /// <summary>
        /// Constructor for the Curve
        /// </summary>
        /// <param name="instance">Original instance of Curve</param>
        /// <param name="parentInputSet">Parent inputSet instance</param>
        public IntermediateCurve(ProcessedCurve instance, IInputSet parentInputSet) : base(instance.XValues, instance.YValues, parentInputSet)
        {
            // The base constructor has already read parentInputSet, so this check runs only after
            // that call.
            if (parentInputSet == null)
            {
                throw new ArgumentNullException("parentInputSet");
            }
            Instance = instance;
            // Takes the parent's current count, so an intermediate curve created before more
            // curves are added gets the next free index.
            Index = parentInputSet.Count;
        }

		/// <inheritdoc cref="Curve.Original"/>
        public override OriginalCurve Original
        {
            get { return Instance.Original; }
        }

		/// <inheritdoc cref="Curve.GetParameter"/>
        public override Parameter GetParameter(ParameterTemplate parameterTemplate)
        {
            // Falls back to the original curve when the processed curve has no value for the
            // template.
            Parameter result = Instance.GetParameter(parameterTemplate);
            if (result == null)
            {
                result = Instance.Original.GetParameter(parameterTemplate);
            }
            return result;
        }

		/// <inheritdoc cref="Curve.GetParametersFromName"/>
		public override IEnumerable<Parameter> GetParametersFromName(string parameterName)
		{
			// Unlike GetParameter, this has no fallback to the original curve.
			return Instance.GetParametersFromName(parameterName);
		}
    }
}
