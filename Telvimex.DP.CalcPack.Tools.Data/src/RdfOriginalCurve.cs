namespace Telvimex.DP.CalcPack.Tools.Data
{
    using System.Collections.Generic;
    using Telvimex.DP.CalcPack.Common.Extension;
	using Interfaces;

    public class RdfOriginalCurve : OriginalCurve
    {
        public RdfInputSet RdfInputSet { get; private set; }

        public RdfOriginalCurve(IEnumerable<double> xValues, IEnumerable<double> yValues, RdfInputSet parentInputSet)
            : base(xValues, yValues, parentInputSet)
        {
            this.RdfInputSet = parentInputSet;
        }

		/// <summary>
		/// In no way shape or form, functions as a copy constructor.  Creates a copy of this curve, with this.InputSet == parentSet
		/// </summary>
		/// <param name="parentSet"> The copied curve's parent set</param>
		/// <returns> the copy</returns>
		public RdfOriginalCurve Clone(RdfInputSet parentSet)
		{
		    var newCurve = new RdfOriginalCurve(this.XValues.ClonePrimitive(), this.YValues.ClonePrimitive(),
		                                                  parentSet);

            foreach (var template in this.Parameters.Templates)
		    {
                newCurve.Parameters.Add(new Parameter(new ParameterTemplate(template.FullName, template.DefaultType),
		                                                             this.Parameters.Get(template).ValueClone));
		    }
			newCurve.Index = this.Index;

			// Copying Id makes the clone equal to, and ordered the same as, its source.
			newCurve.Id = this.Id;

            foreach (var curveOption in this.ProcessedCurves)
            {
                // The processed curves are shared, not copied. Their Original still points at the
                // source curve.
                newCurve.ProcessedCurves.Add(curveOption.Key, curveOption.Value);
            }

            // add all necessary curve groups
			this.CurveGroups.ForEach(newCurve.AddedToCollection);

            return newCurve;
        }
    }
}
