using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Reports.Interface.Constants
{
    /// <summary>
    /// The names for the commands produced/consumed by this application module
    /// </summary>
    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
        /// <summary>
        /// Makes the report of the active experiment.
        /// </summary>
        public const string CreateReportCommand = "CreateReportCommand";

    }
}
