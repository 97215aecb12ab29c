using System.ComponentModel;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// Provides an interface for standard curve data provider.
    /// </summary>
    /// <typeparam name="TDataSource">Quant data source type.</typeparam>
    /// <typeparam name="TGeneSettings">Quant genes settings type.</typeparam>
    /// <typeparam name="TSampleSettings">Sample settings type.</typeparam>
    public interface IStandardCurvesDataProvider<TDataSource, TGeneSettings, TSampleSettings>
        where TDataSource : QuantDataSource<TGeneSettings, TSampleSettings>
        where TGeneSettings : QuantGeneSettings
        where TSampleSettings : SampleSettings
    {
        /// <summary>
        /// Gets collection of gene settings.
        /// </summary>
        BindingList<TGeneSettings> GeneSettings { get; }

        /// <summary>
        /// Gets collection of data source.
        /// </summary>
        BindingList<TDataSource> DataSource { get; }
    }
}
