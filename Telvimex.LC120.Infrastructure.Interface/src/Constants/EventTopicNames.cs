using System.CodeDom.Compiler;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Defines the event's topics names used by the application.
    /// </summary>
    [GeneratedCode("SCSF", "")]
    public class EventTopicNames
    {
        /// <summary>
        /// Analysis losing focus
        /// </summary>
        public const string AnalysisLoosingFocus = @"topic://AnalysisLoosingFocus";

        /// <summary>
        /// Domain model changed
        /// </summary>
        public const string DomainModelChanged = @"topic://DomainModelChanged";

        /// <summary>
        /// Experiment closing
        /// </summary>
        public const string ExperimentClosing = @"topic://ExperimentClosing";

        /// <summary>
        /// Experiment closed
        /// </summary>
        public const string ExperimentClosed = @"topic://ExperimentClosed";

        /// <summary>
        /// Experiment opened
        /// </summary>
        public const string ExperimentOpened = @"topic://ExperimentOpened";

        /// <summary>
        /// Experiment opening
        /// </summary>
        public const string ExperimentOpening = @"topic://ExperimentOpening";

        /// <summary>
        /// Experiment saving
        /// </summary>
        public const string ExperimentSaving = @"topic://ExperimentSaving";

        /// <summary>
        /// Experiment commit
        /// </summary>
        public const string ExperimentCommit = @"topic://ExperimentCommit";

        /// <summary>
        /// Losing focus
        /// </summary>
        public const string LosingFocus = @"topic://LosingFocus";

        /// <summary>
        /// Selection changed
        /// </summary>
        public const string SelectionChanged = @"topic://SelectionChanged";
    }
}
