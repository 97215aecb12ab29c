namespace Telvimex.LC120.Analysis.EndpointGenotyping.Constants
{
    /// <summary>
    /// Keys of the work item state of an Endpoint Genotyping analysis.
    /// </summary>
    public static class WorkItemStateKeys
    {
        /// <summary>
        /// The data model of the analysis instance; the views of the analysis read it under this key.
        /// </summary>
        public const string AnalysisInstanceState = "AnalysisInstanceState";
    }
}
