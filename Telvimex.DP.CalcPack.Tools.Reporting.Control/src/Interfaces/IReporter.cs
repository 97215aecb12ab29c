using System.Collections.Generic;
using System.IO;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.Tools.Reporting.Interfaces
{
    /// <summary>
    /// A report library: it turns the results of a calculation session into a report.
    /// </summary>
    public interface IReporter
    {
        string Name { get; }

        string Description { get; }

        /// <summary>
        /// File extensions of the reports the reporter writes.
        /// </summary>
        string[] Extensions { get; }

        /// <summary>
        /// Writes the report of the session into the file.
        /// </summary>
        void CreateReport(FileInfo reportFileInfo, ISession session, string applicationUsage);

        /// <summary>
        /// Creates the report of the session from the calculated input sets and returns it.
        /// </summary>
        object CreateReport(ISession session, IEnumerable<RdfInputSet> input);

        bool AcceptsSession(ISession session);
    }
}
