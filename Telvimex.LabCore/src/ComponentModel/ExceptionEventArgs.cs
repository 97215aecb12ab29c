/*
 * Event data that wraps one exception; the constructor rejects a null exception through the guard.
 */
using System;

namespace Telvimex.LabCore.ComponentModel
{
    [Serializable]
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Guard.ArgumentIsNotNull(exception, nameof(exception));
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
