/*
 * An event for content area changes with an untyped payload, built on a dispatcher and an
 * exception handler.
 */
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Events;

namespace Telvimex.LabCore.UI.Renderer.ContentTargetArea
{
    public class ContentAreaChangedEvent : CompositeEvent<object>
    {
        public ContentAreaChangedEvent(IDispatcher dispatcher, IExceptionHandler exceptionHandler) : base(dispatcher, exceptionHandler)
        {
        }
    }
}
