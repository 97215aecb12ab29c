/*
 * Specializes the generic quant data model with the AbsQuant data, settings and statistical row
 * types. It exposes the gene settings and data source through IStandardCurvesDataProvider, so
 * standard-curve code can read them without knowing this concrete model.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantCalculated;
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.AbsQuant.DataModel
{
    /// <summary>
    /// Represents data model for AbsQuant.
    /// </summary>
    public class AbsQuantDataModel :
        QuantDataModel
        <AbsQuantDataSource,
        AbsQuantSettings,
        AbsQuantGeneSettings,
        AbsQuantSampleSettings,
        AbsQuantStatisticalRow>, IStandardCurvesDataProvider<AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings>
    {
        /// <summary>
        /// Gets reference to the gene settings collection.
        /// </summary>
        /// <value>The gene settings.</value>
        [XmlIgnore]
        public BindingList<AbsQuantGeneSettings> GeneSettings
        {
            get
            {
                // Settings can be unset, for example before a model is loaded; callers then get
                // null instead of an exception and must check for it.
                if (Settings == null)
                {
                    return null;
                }

                return Settings.GeneSettings;
            }
        }

        /// <summary>
        /// This is an explicit interface implementation, visible only through
        /// IStandardCurvesDataProvider. It returns the same DataSource list the model inherits.
        /// </summary>
        BindingList<AbsQuantDataSource> IStandardCurvesDataProvider<AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings>.DataSource { get { return this.DataSource; } }
    }
}
