namespace Telvimex.LC120.Infrastructure.Interface
{
    using System;

    using Telvimex.LC120.Infrastructure.Interface.Constants;

    /// <summary>
    /// The args of DomainModelChanged event.
    /// </summary>
    public class DomainModelChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets ScopeOfChanges.
        /// </summary>
        public ScopeOfChanges ScopeOfChanges { get; set; }
    }
}
