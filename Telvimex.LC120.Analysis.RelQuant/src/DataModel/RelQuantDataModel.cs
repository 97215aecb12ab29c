/*
 * Specializes the shared quantification data model with relative quantification row, settings,
 * gene, sample and statistics types. It also exposes the model as a standard curves data provider.
 * Calibrator lookups search the statistical rows by gene, and for study calibrators by sample too.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using Telvimex.LC120.Analysis.RelQuant.Properties;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
    public class RelQuantDataModel : QuantDataModel<RelQuantDataSource, RelQuantSettings, RelQuantGeneSettings, RelQuantSampleSettings, RelQuantStatisticalRow>, IStandardCurvesDataProvider<RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings>
    {
        /// <summary>
        /// Returns null while Settings is unset instead of throwing. It only mirrors Settings, so
        /// it is left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public BindingList<RelQuantGeneSettings> GeneSettings { get { return Settings == null ? null : Settings.GeneSettings; } }

        /// <summary>
        /// Returns the first row flagged as calibrator for the gene, or null if there is none. If
        /// several rows match, only the earliest in StatisticalDataSource order is found.
        /// </summary>
        public RelQuantStatisticalRow GetCalibratorStatisticalRow(string geneName)
        {
            return StatisticalDataSource.FirstOrDefault(s => s.IsCalibrator && s.GeneName == geneName);
        }

        public RelQuantStatisticalRow GetStudyCalibratorStatisticalRow(string geneName, string sampleName)
        {
            return StatisticalDataSource.FirstOrDefault(s => s.IsStudyCalibrator && s.GeneName == geneName && s.SampleName == sampleName);
        }

        /// <summary>
        /// The explicit interface implementation hands the base DataSource list to standard curves
        /// consumers without adding a second public member.
        /// </summary>
        BindingList<RelQuantDataSource> IStandardCurvesDataProvider<RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings>.DataSource
        {
            get { return DataSource; }
        }
    }
}
