using System;

namespace Telvimex.LC120.Infrastructure.Common.Analysis.Views
{
    /// <summary>
    /// Defines functionality of analysis view.
    /// </summary>
    public interface IAnalysisView
    {
        /// <summary>
        /// Handles the exception on UI.
        /// </summary>
        /// <param name="exception">initial exception</param>
        void HandleExceptionOnUi(Exception exception);
    }
}
