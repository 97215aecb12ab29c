/*
 * Contract for the top-level view, which exposes a layout view manager and accepts a view factory.
 */
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
namespace Telvimex.LC120.RawData
{
    public interface IRawDataView
    {
        LayoutViewManager LayoutViewManager { get; }

        void SetViewFactory(ViewFactory viewFactory);
    }
}
