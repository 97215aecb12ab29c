/*
 * Composite event with a bool payload; the constructor only forwards its dependencies to the base
 * class.
 */
using Telvimex.LabCore.Events;

namespace Telvimex.LabCore.Security
{
    public class PrincipalChangedEvent : CompositeEvent<bool>
    {
        public PrincipalChangedEvent(Dispatching.IDispatcher dispatcher, IExceptionHandler exceptionHandler) : base(dispatcher, exceptionHandler)
        {
        }
    }
}
