using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Modeling
{
    /// <summary>Tells that a child resource (slot) of a panel opened or closed.</summary>
    public class SlotChangedEventArgs : EventArgs
    {
        public SlotChangedEventArgs(string resourceName)
        {
            ResourceName = resourceName;
        }

        public string ResourceName { get; private set; }
    }

    /// <summary>The state of one child resource of a panel: whether it is open.</summary>
    public interface ISlotHelper : INotifyPropertyChanged
    {
        bool IsOpen { get; }

        event EventHandler<SlotChangedEventArgs> Opened;

        event EventHandler<SlotChangedEventArgs> Closed;
    }

    /// <summary>The child resources of a panel, for a view model that opens them (drill-down selections).</summary>
    public interface IChildResourceHelperContext : INotifyPropertyChanged
    {
        ISlotHelper this[string resourceName] { get; }

        string ChildResourceName { get; }

        bool IsOpen { get; }

        bool TryBeginRestoreChild(string name, AsyncOperationCallback callback = null);

        event EventHandler<SlotChangedEventArgs> Opened;

        event EventHandler<SlotChangedEventArgs> Closed;
    }

    /// <summary>Navigation from a view model: drilling down, jumping, moving up, sending requests.</summary>
    public interface INavigationContext
    {
        NavigationData NavigationData { get; set; }

        void BeginDrilldownTo(string resourceName, params IParameter[] parameters);

        void BeginDrilldownTo(string resourceName, ResponseListener listener, params IParameter[] parameters);

        void BeginDrilldownTo(string resourceName, IEnumerable<IParameter> parameters = null, ResponseListener listener = null);

        void BeginJumpTo(string resourceName, params IParameter[] parameters);

        void BeginJumpTo(string resourceName, ResponseListener listener, params IParameter[] parameters);

        void BeginJumpTo(string resourceName, IEnumerable<IParameter> parameters = null, ResponseListener listener = null);

        void BeginMoveUp();

        void BeginMoveUp(params IParameter[] parameters);

        void BeginMoveUp(ResponseListener listener = null, params IParameter[] parameters);

        void BeginMoveUp(IEnumerable<IParameter> parameters = null, ResponseListener listener = null);

        void BeginSend(RequestData requestData, ResponseListener listener = null);

        void ForceHistoryOverride();

        RequestReferrer CreateRequestFromCurrentLocation();
    }

    /// <summary>The panel of a view model: its breadcrumb, its neighbours, their channels, and showing and closing slots.</summary>
    public interface IPanelContext
    {
        string BreadcrumbHeaderText { get; set; }

        string BreadcrumbAdditionalHeaderText { get; set; }

        object ChildViewModel { get; }

        object ParentViewModel { get; }

        PanelSlotContents ChildContents { get; }

        PanelSlotContents ParentContents { get; }

        PanelSlotContents Contents { get; }

        bool HasChild { get; }

        bool HasParent { get; }

        bool IsProcessingChanges { get; }

        bool IsClosing { get; }

        bool IsMember { get; }

        bool IsActive { get; }

        bool IsParentActive { get; }

        bool IsChildActive { get; }

        bool TryWriteChildChannel<T>(T value, string channelKey = "");

        bool TryReadChildChannel<T>(out T value, string channelKey = "");

        bool TryWriteParentChannel<T>(T value, string channelKey = "");

        bool TryReadParentChannel<T>(out T value, string channelKey = "");

        bool TryBeginShowChildSlot(AsyncOperationCallback callback = null);

        void BeginCloseSlot(bool doMoveUp, bool isJournaled = true, AsyncOperationCallback callback = null);

        void BeginCloseChildSlot(bool doMoveUp, bool isJournaled = true, AsyncOperationCallback callback = null);

        void CollapseSlot();

        void ExpandSlot();

        void MaximizeSlot();

        void BeginShowParentSlot(AsyncOperationCallback callback = null);

        void BeginShowChildSlot(AsyncOperationCallback callback = null);

        void BeginShowSlot(AsyncOperationCallback callback = null);
    }

    /// <summary>Whether the panels beside a view model's panel are being edited.</summary>
    public interface IEditAwareContext
    {
        void EnsureChildrenNotEditingAsync(ActionRequester requester, AsyncQueryCallback<bool> callback);
    }

    /// <summary>Editing of a view model's data: begin, save, discard, for itself and its child panels.</summary>
    public interface IEditContext : IEditAwareContext
    {
        event EventHandler<EventArgs> EditingChanged;

        bool HasChanges { get; }

        bool IsEditing { get; }

        bool IsNotEditing { get; }

        IEnumerable<string> ChangeDescriptions { get; }

        void EditMe();

        void SaveMeAsync(AsyncOperationCallback callback);

        IActivity SaveMeActivity();

        void DiscardMeAsync(AsyncOperationCallback callback);

        IActivity DiscardMeActivity();

        void SaveMeAndChildrenAsync(AsyncOperationCallback callback);

        IActivity SaveMeAndChildrenActivity();

        void DiscardMeAndChildrenAsync(AsyncOperationCallback callback);

        IActivity DiscardMeAndChildrenActivity();
    }

    /// <summary>The filter a view model shows its data with: its id, shown beside the breadcrumb.</summary>
    public interface IFilterContext
    {
        string FilterViewId { get; set; }

        void UpdateAdditionalHeaderText(string text);
    }
}
