/*
 * A work item that creates its TController as one of its own items once built up; Controller is
 * null until then.
 */
using Microsoft.Practices.CompositeUI;

namespace Telvimex.LC120.Infrastructure.Interface
{
    public sealed class ControlledWorkItem<TController> : WorkItem
    {
        private TController _controller;

        public TController Controller
        {
            get { return _controller; }
        }

        public override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            _controller = Items.AddNew<TController>();
        }
    }
}
