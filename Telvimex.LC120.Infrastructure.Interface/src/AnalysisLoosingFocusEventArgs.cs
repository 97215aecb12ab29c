namespace Telvimex.LC120.Infrastructure.Interface
{
    #region Usings

    using System;

    #endregion

    /// <summary>
    /// Analysis loosing focus event args.
    /// </summary>
    public class AnalysisLoosingFocusEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets AnalysisInstanceId.
        /// </summary>
        public string AnalysisInstanceId { get; set; }
    }
}
