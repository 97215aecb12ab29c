using System;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.ContentTargetArea
{
    /// <summary>
    /// This class was introduced to support preventing the closing of tabs that can't
    /// be closed because of some rules.
    /// </summary>
    /// <remarks>
    /// Instance of this class cannot support <see cref="IActionRequesterSupport"/>.
    /// If you need one, create a new class that is nested into the parent class
    /// that contains the <see cref="IPanelManager"/>.
    /// </remarks>
    internal class SimpleDelegatePanelManagerInterceptor : IPanelManagerInterceptor
    {
        private readonly Func<ActionRequester, IActivity> onChangingActivityFunc;

        internal SimpleDelegatePanelManagerInterceptor(Func<ActionRequester, IActivity> onChangingActivityFunc)
        {
            // The callback is required because OnChangingActivity calls it on every change and has
            // no fallback.
            Guard.ArgumentIsNotNull(onChangingActivityFunc, () => onChangingActivityFunc);
            this.onChangingActivityFunc = onChangingActivityFunc;
        }

        public IActivity OnChangingActivity(PanelSlotList currentList, PanelSlotList newList, PanelSlotListDelta delta, ActionRequester requester)
        {
            // Only the requester reaches the callback. The lists and the delta are ignored, so the
            // callback decides on the same grounds whatever panels change.
            return this.onChangingActivityFunc(requester);
        }

        /// <summary>
        /// The other interception points are left empty on purpose. This interceptor only supplies
        /// the activity that decides whether a change may go ahead.
        /// </summary>
        public void OnChanged(PanelSlotList oldList, PanelSlotList currentList, PanelSlotListDelta delta)
        {
        }

        public void OnNavigationCompleted(PanelSlotList oldList, PanelSlotList currentList, PanelSlotListDelta delta)
        {
        }

        public void OnPreparePresentationData(PanelSlotList currentList, PanelSlotList newList, PanelSlotListDelta delta)
        {
        }
    }
}
