/*
 * Composite event carrying a LockState payload; it only forwards its dependencies to the base
 * constructor.
 */
using Telvimex.LabCore.Events;

namespace Telvimex.LabCore.Security
{
    public class LockStateChangedEvent : CompositeEvent<LockState>
    {
        public LockStateChangedEvent(Dispatching.IDispatcher dispatcher, IExceptionHandler exceptionHandler) : base(dispatcher, exceptionHandler)
        {
        }
    }
}
