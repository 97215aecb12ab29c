/*
 * Root of a processing chain: returns itself as Original, holds each ProcessedCurve built from it
 * keyed by algorithm name, and joins its parent input set during construction; parameter lookups
 * widen from the curve and its groups to its processed curves.
 */
namespace Telvimex.DP.CalcPack.Tools.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telvimex.DP.CalcPack.Tools.Data.Interfaces;

	/// <summary>
    /// A raw data curve with no processing performed on it.
	/// </summary>
    public abstract class OriginalCurve
        : Curve, IComparable<OriginalCurve>
    {
        #region Properties

		/// <summary>
		///  Gets the InputSet to which this original curve belongs.
		/// </summary>
        public IInputSet ParentInputSet { get; private set; }

        public long? Index { get; set; }
        
        public override OriginalCurve Original
        {
            get 
            {
                return this;
            }
        }

        #endregion

        /// <summary>
        /// Keyed by generating algorithm FullName; ProcessedCurve assigns by key, so a later curve
        /// from the same algorithm replaces the earlier one.
        /// </summary>
        public Dictionary<string, ProcessedCurve> ProcessedCurves { get; private set; }

        /// <summary>
        /// Gets a list of the additional processed curves associated
        /// with this original curve. 
        /// </summary>
        public IEnumerable<AdditionalProcessedCurve> AdditionalProcessedCurves { get; private set; }

        /// <summary>
        /// First match wins: own parameters, then curve groups (via the base call), then each
        /// processed curve's own parameters and groups.
        /// </summary>
        public override Parameter GetParameter(ParameterTemplate parameterTemplate)
        {
            var parameter = base.GetParameter(parameterTemplate);
            if (parameter != null)
            {
                return parameter;
            }

            foreach (var curve in this.ProcessedCurves.Values)
			{
                parameter = curve.GetParameter(parameterTemplate);
                if (parameter != null)
                {
                    return parameter;
                }
            }

            return null;
        }

        public IEnumerable<Parameter> GetParameterIncludeProcessedCurve(string parameterName)
        {
            // The cast relies on Curve.GetParametersFromName returning a List<Parameter>; each
            // processed curve can also walk its input chain back here, so a parameter can appear
            // twice.
            var parameters = this.GetParametersFromName(parameterName);

            foreach (var curve in this.ProcessedCurves.Values)
            {
                ((List<Parameter>)parameters).AddRange(curve.GetParametersFromName(parameterName));
            }

            return parameters;
        }

        protected OriginalCurve(IEnumerable<double> xValues, IEnumerable<double> yValues, IInputSet parentInputSet)
            : base(xValues, yValues)
        {
            this.ProcessedCurves = new Dictionary<string, ProcessedCurve>();
            this.AdditionalProcessedCurves = new List<AdditionalProcessedCurve>();

            if (parentInputSet == null)
            {
                throw new ArgumentNullException("parentInputSet");
            }

            this.ParentInputSet = parentInputSet;

			if (!this.ParentInputSet.Contains(this))
	        {
				this.ParentInputSet.Add(this);
	        }
        }

        public int CompareTo(OriginalCurve other)
        {
            if (other == null)
            {
                return -1;
            }

            // Ids rise from long.MinValue in creation order, but Id is settable and
            // RdfOriginalCurve.Clone copies it, so a clone compares equal to its source.
            return Id.CompareTo(other.Id);
        }
    }
}
