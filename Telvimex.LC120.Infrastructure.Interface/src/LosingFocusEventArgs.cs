using System;

namespace Telvimex.LC120.Infrastructure.Interface
{
    /// <summary>
    /// Event args for the LosingFocusEvent
    /// </summary>
    public class LosingFocusEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the value that indicates the Cancel action.
        /// </summary>
        public bool Cancel { get; set; }


        /// <summary>
        /// Gets or sets the value that indicates the Save As dialog would be invoked.
        /// </summary>
        public bool InvokeSaveAsDialog { get; set; }
    }
}
