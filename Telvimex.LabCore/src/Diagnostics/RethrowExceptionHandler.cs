using System;

namespace Telvimex.LabCore.Diagnostics
{
    /// <summary>
    /// The exception handler used when an application sets none: it handles nothing, so every
    /// exception goes on to the caller.
    /// </summary>
    public class RethrowExceptionHandler : IExceptionHandler
    {
        public bool HandleException(Exception exception)
        {
            return false;
        }
    }
}
