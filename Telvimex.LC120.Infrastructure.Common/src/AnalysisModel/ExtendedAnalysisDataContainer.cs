using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Extended analysis data container.
    /// </summary>
    public class ExtendedAnalysisDataContainer<TDataSource, TGeneSettings, TSampleSettings>
        : AnalysisDataContainer<TDataSource>
        where TDataSource : ExtendedAnalysisDataSource<TGeneSettings, TSampleSettings>
        where TGeneSettings : ThresholdGeneSettings
        where TSampleSettings : SampleSettings
    {
    }
}
