using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using System.Xml.Serialization;

namespace Telvimex.LC120.Analysis.AbsQuant.DataModel
{
    /// <summary>
    /// Represents absolute quantification settings for particular gene.
    /// </summary>
    public class AbsQuantGeneSettings : QuantGeneSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbsQuantGeneSettings"/> class.
        /// </summary>
        public AbsQuantGeneSettings()
            : base()
        {
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public override object Clone()
        {
            // The cast throws InvalidCastException if base.Clone returns any other type.
            return (AbsQuantGeneSettings)base.Clone();
        }

        /// <summary>
        /// Returns new instance of an object.
        /// </summary>
        protected override object CreateNewInstance()
        {
            // Returns this concrete type, so instances created through this method are
            // AbsQuantGeneSettings and not the base settings type.
            return new AbsQuantGeneSettings();
        }
    }
}
