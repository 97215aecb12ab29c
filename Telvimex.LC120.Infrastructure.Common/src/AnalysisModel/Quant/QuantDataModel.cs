using System.Linq;
using System.Collections.Generic;
using Telvimex.LC120.Core;
using System.ComponentModel;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using System.Xml.Serialization;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// Quant analysis data model.
    /// </summary>
    public class QuantDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TStatisticalRow>
        : ExtendedAnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataSource : QuantDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : QuantGeneSettings
        where TSampleSettings : SampleSettings
        where TStatisticalRow : QuantStatisticalRow<TDataSource, TGeneSettings, TSampleSettings>
    {
        #region fields

        /// <summary>
        /// Created once here with no setter, so bound grids keep the same list instance; the rows
        /// are changed in place.
        /// </summary>
        private BindingList<TStatisticalRow> statisticalDataSource = new BindingList<TStatisticalRow>();

        #endregion fields

        #region properties

        /// <summary>
        /// Lists of the results of statistical calculations - one row for each Dye-Gene-Sample combination. The dynamic 
        /// values are bound to the row class directly for efficiency. They are calculated from the dynamic data in 
        /// AnalysisDataSource in their coresponding get methods. The dynamic setters can be used to update the dynamic 
        /// values directly without paying attention to the DataSource dynamic data. 
        /// The refresh can be initiated via methods provided in QuantAnalysisBuilder.
        /// </summary>
        public BindingList<TStatisticalRow> StatisticalDataSource
        {
            get
            {
                return statisticalDataSource;
            }
        }

        /// <summary>
        /// Gene settings for standards only.
        /// </summary>
        [XmlIgnore]
        public List<TGeneSettings> GeneSettingsStandardsOnly
        {
            get
            {
                // Returns null rather than an empty list while Settings has not been assigned yet.
                if (Settings == null)
                {
                    return null;
                }
                // Genes with null or empty StandardPoints are left out. Ordering uses the dye of
                // the first standard point and throws if DyeOrderDefinition is null when Settings
                // is set. A new list is built on every read.
                return new List<TGeneSettings>(
                    Settings.GeneSettings
                        .Where(x => x.StandardPoints != null && x.StandardPoints.Length > 0)
                        .OrderBy(x => x.StandardPoints.First().DyeName,
                            new PredefinedStringComparer(
                                DyeOrderDefinition.ToList())));
            }
        }

        #endregion properties
    }
}
