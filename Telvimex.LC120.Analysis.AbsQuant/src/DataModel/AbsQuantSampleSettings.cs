/*
 * Sample settings for this analysis. CreateNewInstance supplies a fresh AbsQuantSampleSettings to
 * base code that builds new instances, and Clone casts the base copy back to this type.
 */
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.AbsQuant.DataModel
{
    public class AbsQuantSampleSettings : SampleSettings
    {
        #region Overrides

        public override object Clone()
        {
            // The cast throws InvalidCastException if the base copy is not an
            // AbsQuantSampleSettings.
            return (AbsQuantSampleSettings) base.Clone();
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <returns></returns>
        protected override object CreateNewInstance()
        {
            return new AbsQuantSampleSettings();
        }

        #endregion
    }
}
