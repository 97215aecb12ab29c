using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.UI.Configuration;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using Telvimex.LabCore.UI.Renderer.PositiveFeedbackIndicator;

namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>The services of the shell the applications call: feedback, locking, cursor, session, navigation menu.</summary>
    public interface IShellService
    {
        bool IsLocked { get; }

        InteractionModeKind InteractionMode { get; }

        event EventHandler<ShellLockEventArgs> IsLockedChanged;

        void BeginResetPanels(AsyncOperationCallback callback);

        void ChangeMouseCursor(object target, Cursor newCursor);

        void CloseSession();

        void CloseRequest();

        void ShowPositiveFeedback(string text);

        void ShowPositiveFeedback(string text, string additionalText);

        IPositiveFeedbackItem ShowPositiveFeedback(PositiveFeedbackArgs args);

        void OpenNavigationMenu();
    }

    /// <summary>The state of the shell: whether it is locked.</summary>
    public interface IShellModel
    {
        bool IsLocked { get; }

        event EventHandler<ShellLockEventArgs> IsLockedChanged;

        void Lock();

        void Unlock();
    }

    /// <summary>Tells what the main view shows now.</summary>
    public interface IMainViewInformationProvider
    {
        /// <summary>The presentations of the panels of the work area tab shown, from left to right.</summary>
        IEnumerable<IPresentationData> ActivePresentations { get; }
    }

    /// <summary>The presentations of the panels of the active tab of the forwarding navigation target.</summary>
    public class MainViewInformationProvider : IMainViewInformationProvider
    {
        private readonly IForwardingNavigationTarget navigationTarget;

        public MainViewInformationProvider(IForwardingNavigationTarget navigationTarget)
        {
            Guard.ArgumentIsNotNull(navigationTarget, () => navigationTarget);
            this.navigationTarget = navigationTarget;
        }

        public IEnumerable<IPresentationData> ActivePresentations
        {
            get
            {
                var activeTarget = navigationTarget.ActiveSubTarget;
                if (activeTarget == null)
                {
                    return Enumerable.Empty<IPresentationData>();
                }
                return activeTarget.PanelManager.CurrentList
                    .Select(slot => slot.Contents.PresentationData)
                    .Where(presentationData => presentationData != null)
                    .ToList();
            }
        }
    }

    /// <summary>A view model whose content may be sensitive and that can hide it itself while the screen is captured.</summary>
    public interface ISensitiveInformationAware
    {
        bool ContainsSensitiveInformation { get; }

        /// <summary>Hides the sensitive parts; false when the view model cannot, so the view is to be hidden instead.</summary>
        bool MaskSensitiveInformation();

        void UnmaskSensitiveInformation();
    }

    /// <summary>Hides sensitive content while the screen is captured.</summary>
    public interface ISensitiveInformationMaskingService
    {
        bool ContainsSensitiveInformation { get; }

        /// <summary>Hides the sensitive content; true when what stays visible may still be sensitive.</summary>
        bool MaskSensitiveInformation();

        void UnmaskSensitiveInformation();
    }

    /// <summary>A main window of a kiosk (a session of its own), which can end the session.</summary>
    public interface IKioskWindow
    {
        void CloseSession();
    }

    /// <summary>An element whose content can be read again (the refresh shortcut).</summary>
    public interface IRefreshable
    {
        void Refresh();
    }

    /// <summary>Reset of the whole application (e.g. the shell restarts for a new culture).</summary>
    public class ApplicationResetEvent : CompositeEvent<object>
    {
        public ApplicationResetEvent(IDispatcher dispatcher, IExceptionHandler exceptionHandler)
            : base(dispatcher, exceptionHandler)
        {
        }
    }

    /// <summary>A storyboard as the shell plays it on one element.</summary>
    public interface IStoryboard
    {
        event EventHandler Completed;

        void Begin();

        void Stop();

        ClockState GetCurrentState();

        void SeekAlignedToLastTick(TimeSpan offset);
    }

    /// <summary>Plays a WPF storyboard on the element it belongs to (controllable, so it can be stopped and sought).</summary>
    public class StoryboardAdapter : IStoryboard
    {
        private readonly Storyboard storyboard;
        private readonly FrameworkElement containingObject;

        public StoryboardAdapter(Storyboard storyboard, FrameworkElement containingObject)
        {
            Guard.ArgumentIsNotNull(storyboard, () => storyboard);
            Guard.ArgumentIsNotNull(containingObject, () => containingObject);
            this.storyboard = storyboard;
            this.containingObject = containingObject;
        }

        public event EventHandler Completed
        {
            add { storyboard.Completed += value; }
            remove { storyboard.Completed -= value; }
        }

        public void Begin()
        {
            storyboard.Begin(containingObject, true);
        }

        public void Stop()
        {
            storyboard.Stop(containingObject);
        }

        public ClockState GetCurrentState()
        {
            return storyboard.GetCurrentState(containingObject);
        }

        public void SeekAlignedToLastTick(TimeSpan offset)
        {
            storyboard.SeekAlignedToLastTick(containingObject, offset, TimeSeekOrigin.BeginTime);
        }
    }

    /// <summary>Where a tool bar item stands in the global area.</summary>
    public enum ToolBarItemCategory
    {
        /// <summary>On the left.</summary>
        Primary,
        /// <summary>On the right.</summary>
        Secondary,
        /// <summary>On the right, after the secondary ones.</summary>
        Tertiary,
        /// <summary>The branding, on the far right.</summary>
        Branding,
        /// <summary>No place of its own; shown with the primary items.</summary>
        Generic
    }

    /// <summary>An item of the tool bar: its header in the global area and the content shown when it is expanded.</summary>
    public interface IToolBarItem
    {
        /// <summary>The name of the item, also the automation id of its header.</summary>
        string Name { get; }

        object HeaderContent { get; }

        object ItemContent { get; }

        bool IsExpanded { get; set; }

        /// <summary>Whether the item is closed while the tool bar is locked.</summary>
        bool IsLockable { get; }

        ToolBarItemCategory Category { get; }
    }
}
