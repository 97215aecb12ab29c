using System;

namespace Telvimex.LC120.Infrastructure.Interface
{
    /// <summary>
    /// Provides data for the event that occurs once the task has been performed.
    /// </summary>
    public class EventArgs<T> : Telvimex.LC120.ControlKit.EventArgs<T>
    {
        /// <summary>
        /// Passes the payload to the base class and adds nothing of its own.
        /// </summary>
        public EventArgs(T data) : base(data) { }
    }
}
