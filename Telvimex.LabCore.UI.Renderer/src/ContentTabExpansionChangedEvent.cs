/*
 * An event that carries whether a content tab is now expanded. Its constructor passes a dispatcher
 * and an exception handler to the base composite event.
 */
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Events;

namespace Telvimex.LabCore.UI.Renderer
{
    public class ContentTabExpansionChangedEvent : CompositeEvent<ContentTabExpansionEventData>
    {
        public ContentTabExpansionChangedEvent(IDispatcher dispatcher, IExceptionHandler exceptionHandler) : base(dispatcher, exceptionHandler)
        {
        }
    }

    public class ContentTabExpansionEventData
    {
        public bool Expanded { get; set; }
    }
}
