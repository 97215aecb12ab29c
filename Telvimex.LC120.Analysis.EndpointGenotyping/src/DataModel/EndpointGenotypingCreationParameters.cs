namespace Telvimex.LC120.Analysis.EndpointGenotyping.DataModel
{
    /// <summary>
    /// Parameters used when an endpoint genotyping analysis is created.
    /// </summary>
    public class EndpointGenotypingCreationParameters : Infrastructure.Common.AnalysisModel.AnalysisCreationParameters
    {
        /// <summary>
        /// Gets or sets the dyes to analyze.
        /// </summary>
        /// <value>The dyes to analyze.</value>
        public string[] DyesToAnalyze
        {
            get;
            set;
        }
    }
}
