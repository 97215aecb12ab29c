using System;
using System.Collections.Generic;
using System.Windows;

namespace Telvimex.LabCore.UI.Services
{
    /// <summary>Tells that the UI became blocked or free again.</summary>
    public class IsBlockedChangedEventArgs : EventArgs
    {
        public IsBlockedChangedEventArgs(bool isBlocked, bool isBlockedWithIndicator)
        {
            IsBlocked = isBlocked;
            IsBlockedWithIndicator = isBlockedWithIndicator;
        }

        public bool IsBlocked { get; private set; }

        /// <summary>Whether one of the blocks shows the busy indicator.</summary>
        public bool IsBlockedWithIndicator { get; private set; }
    }

    /// <summary>Held while the UI is blocked; disposing it releases this block.</summary>
    public interface IUIBlockToken : IDisposable
    {
        bool ShowsIndicator { get; }
    }

    /// <summary>Blocks user input while work runs; the UI is blocked while any token is held.</summary>
    public interface IUIBlockingService
    {
        bool IsBlocked { get; }

        /// <summary>Whether a held token asks for the busy indicator.</summary>
        bool IsIndicatorShown { get; }

        event EventHandler<IsBlockedChangedEventArgs> IsBlockedChanged;

        IUIBlockToken BlockUI();

        IUIBlockToken BlockUIWithIndicator();
    }

    /// <summary>The UI blocking service: counts the tokens held.</summary>
    public class UIBlockingService : IUIBlockingService
    {
        private readonly List<Token> tokens = new List<Token>();
        private readonly object syncRoot = new object();

        public event EventHandler<IsBlockedChangedEventArgs> IsBlockedChanged;

        public bool IsBlocked
        {
            get { lock (syncRoot) { return tokens.Count > 0; } }
        }

        public bool IsIndicatorShown
        {
            get { lock (syncRoot) { return tokens.Exists(t => t.ShowsIndicator); } }
        }

        public IUIBlockToken BlockUI()
        {
            return Add(new Token(this, false));
        }

        public IUIBlockToken BlockUIWithIndicator()
        {
            return Add(new Token(this, true));
        }

        private IUIBlockToken Add(Token token)
        {
            Change(() => tokens.Add(token));
            return token;
        }

        private void Release(Token token)
        {
            Change(() => tokens.Remove(token));
        }

        /// <summary>Changes the tokens; tells the listeners when the block or its indicator changed.</summary>
        private void Change(Action change)
        {
            bool wasBlocked, wasShown, isBlocked, isShown;
            lock (syncRoot)
            {
                wasBlocked = tokens.Count > 0;
                wasShown = tokens.Exists(t => t.ShowsIndicator);
                change();
                isBlocked = tokens.Count > 0;
                isShown = tokens.Exists(t => t.ShowsIndicator);
            }
            if (wasBlocked != isBlocked || wasShown != isShown)
            {
                OnIsBlockedChanged(isBlocked, isShown);
            }
        }

        protected virtual void OnIsBlockedChanged(bool isBlocked, bool isBlockedWithIndicator)
        {
            var handler = IsBlockedChanged;
            if (handler != null)
            {
                handler(this, new IsBlockedChangedEventArgs(isBlocked, isBlockedWithIndicator));
            }
        }

        private sealed class Token : IUIBlockToken
        {
            private UIBlockingService owner;

            public Token(UIBlockingService owner, bool showsIndicator)
            {
                this.owner = owner;
                ShowsIndicator = showsIndicator;
            }

            public bool ShowsIndicator { get; private set; }

            public void Dispose()
            {
                var o = owner;
                owner = null;
                if (o != null)
                {
                    o.Release(this);
                }
            }
        }
    }

    /// <summary>The busy state sent to listeners.</summary>
    public class BusyStateData
    {
        public BusyStateData(bool isBusy)
        {
            IsBusy = isBusy;
        }

        public bool IsBusy { get; private set; }

        public object BusyContent { get; set; }
    }

    /// <summary>Holds whether the application is busy and tells its listeners.</summary>
    public interface IBusyService
    {
        bool IsBusy { get; }

        void SetBusyState(bool isBusy);

        void SubscribeStateListener(Action<BusyStateData> listener);

        void UnsubscribeStateListener(Action<BusyStateData> listener);
    }

    public class BusyService : IBusyService
    {
        private readonly List<Action<BusyStateData>> listeners = new List<Action<BusyStateData>>();

        public bool IsBusy { get; private set; }

        public void SetBusyState(bool isBusy)
        {
            IsBusy = isBusy;
            var data = new BusyStateData(isBusy);
            foreach (var listener in listeners.ToArray())
            {
                listener(data);
            }
        }

        public void SubscribeStateListener(Action<BusyStateData> listener)
        {
            Guard.ArgumentIsNotNull(listener, () => listener);
            listeners.Add(listener);
        }

        public void UnsubscribeStateListener(Action<BusyStateData> listener)
        {
            listeners.Remove(listener);
        }
    }

    /// <summary>Finds views (and their view models) registered by name.</summary>
    public interface IMvvmLookupService
    {
        object TryResolveView(string name);

        bool TryResolveViewAndViewModel(string name, Type requestingType, out object view, out object viewModel);

        /// <summary>As the other overload; the caller ends the life of view and view model by disposing <paramref name="lifetimeContext"/>.</summary>
        bool TryResolveViewAndViewModel(string name, Type requestingType, out object view, out object viewModel, out IDisposable lifetimeContext);
    }
}

namespace Telvimex.LabCore.UI.Services.VirtualKeyboard
{
    /// <summary>Shows the on-screen keyboard for input controls on touch screens.</summary>
    public interface IVirtualKeyboardService
    {
        bool IsEnabled { get; set; }

        bool IsKeyboardVisible { get; }

        bool KeyboardHidingSelectablePerUser { get; set; }

        bool KeyboardLayoutSelectablePerUser { get; set; }

        void ShowVirtualKeyboardIfNeeded(FrameworkElement element);

        void HideVirtualKeyboardIfNeeded();

        void ShowVirtualKeyboardIndependentOfOptions();

        void HideVirtualKeyboardIndependentOfOptions();

        void SetKeyboardLayout(string keyboardLayoutId);
    }
}
