using System;

namespace Telvimex.LabCore.Security
{
    /// <summary>
    /// Rules of a user interface session, as a rules supplier hands them out.
    /// </summary>
    public class UISessionRules
    {
        /// <summary>
        /// Gets or sets how long the session may stay idle before it is locked (null: never).
        /// </summary>
        public TimeSpan? LockTimeout { get; set; }
    }
}
