/*
 * ShellModel keeps the shell's locked state in step with the user session. It listens to the
 * principal container's lock-state and principal-changed events and works out from the shell
 * configuration whether a lock is wanted. It then pushes that state to the toolbar and content
 * area models. Locking clears the busy indicator but remembers whether it was set, so unlocking
 * can restore it, and any busy change in between drops that record. Dispose detaches from all
 * three sources.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.UI.Services;
using Telvimex.LabCore.Security;

namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>
    /// The model to control the shell.
    /// </summary>
    public class ShellModel : IShellModel, IDisposable
    {
        private readonly ToolBarArea.IToolBarLockModel toolBarLockModel;
        private readonly ContentArea.IContentAreaModel contentAreaModel;
        private readonly LabCore.Events.SubscriptionToken lockEventSubscription;
        private readonly IPrincipalContainer principalContainer;
        private readonly LabCore.Events.SubscriptionToken principalChangedEventSubscription;
        private bool isLocked = false;
        /// <summary>
        /// Null means there is nothing to restore on unlock; true means the shell was busy when it
        /// was locked.
        /// </summary>
        private bool? busyBeforeLock;
        private readonly IBusyService busyService;
        private readonly Shell.ShellConfiguration shellConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellModel"/> class.
        /// </summary>
        /// <param name="toolBarLockModel">The tool bar lock model.</param>
        /// <param name="contentAreaModel">The content area model.</param>
        /// <param name="shellConfiguration">The shell configuration.</param>
        /// <param name="principalContainer">The principal container.</param>
        /// <param name="busyService">The busy service.</param>
        public ShellModel(
            [Dependency("Telvimex.LabCore.UI.Renderer.Internal")]ToolBarArea.IToolBarLockModel toolBarLockModel,
            [Dependency("Telvimex.LabCore.UI.Renderer.Internal")]ContentArea.IContentAreaModel contentAreaModel,
            Shell.ShellConfiguration shellConfiguration,
            IPrincipalContainer principalContainer,
            IBusyService busyService)
        {
            Guard.ArgumentIsNotNull(toolBarLockModel, () => toolBarLockModel);
            Guard.ArgumentIsNotNull(contentAreaModel, () => contentAreaModel);
            Guard.ArgumentIsNotNull(busyService, () => busyService);
            Guard.ArgumentIsNotNull(shellConfiguration, () => shellConfiguration);
            Guard.ArgumentIsNotNull(principalContainer, () => principalContainer);
            
            this.toolBarLockModel = toolBarLockModel;
            this.contentAreaModel = contentAreaModel;
            this.busyService = busyService;
            this.shellConfiguration = shellConfiguration;
            this.principalContainer = principalContainer;

            // With PublisherThread the handlers run on whichever thread publishes the event, so
            // the lock update happens synchronously with the session change.
            lockEventSubscription = principalContainer.LockStateChangedEvent.Subscribe(LockStateChanged, LabCore.Events.ThreadOption.PublisherThread, true);
            principalChangedEventSubscription = principalContainer.PrincipalChangedEvent.Subscribe(PrincipalChanged, LabCore.Events.ThreadOption.PublisherThread, true);
            this.busyService.SubscribeStateListener(this.BusyChanged);
            // The starting state is applied through LockOrUnlock rather than the IsLocked setter,
            // so no IsLockedChanged event is raised during construction. Unlock also runs when no
            // lock is wanted, which clears both area locks.
            this.LockOrUnlock(this.IsLockDesired);
        }

        private void PrincipalChanged(bool isUserLoggedOn)
        {
            this.UpdateShellLock();
        }

        private void LockStateChanged(LockState lockState)
        {
            this.UpdateShellLock();
        }

        /// <summary>
        /// Any busy notification while locked makes the remembered state stale, so Unlock will then
        /// leave the busy state as it currently is.
        /// </summary>
        public void BusyChanged(BusyStateData data)
        {
            this.busyBeforeLock = null;
        }

        /// <summary>
        /// Both session events take this one path, so the desired state is always recomputed from
        /// the current container state rather than from the event payload.
        /// </summary>
        private void UpdateShellLock()
        {
            this.IsLocked = this.IsLockDesired;
        }

        private bool IsLockDesired
        {
            get
            {
                // For example, with AutoLockShellWhenUserSessionLocked true and a locked session,
                // this is true even if the user is still logged on. If both configuration flags
                // are false, it is always false.
                return (this.shellConfiguration.AutoLockShellWhenUserSessionLocked && this.principalContainer.LockState == LockState.Locked) ||
                    (this.shellConfiguration.AutoLockShellWhenUserLoggedOff && !this.principalContainer.IsUserLoggedOn);
            }
        }

        #region IShellModel Members

        /// <summary>
        /// Locks this instance.
        /// </summary>
        public void Lock()
        {
            // The busy state is read before it is cleared and recorded after, because clearing it
            // calls BusyChanged, which discards the record.
            var isBusy = this.busyService.IsBusy;
            this.busyService.SetBusyState(false);
            this.busyBeforeLock = isBusy;
            this.toolBarLockModel.IsLocked = true;
            this.contentAreaModel.IsLocked = true;
        }

        /// <summary>
        /// Unlocks this instance.
        /// </summary>
        public void Unlock()
        {
            // The busy state is restored only for a recorded true. A null record (a busy change
            // happened while locked, or there was no lock) and a false record both leave it
            // untouched.
            if (this.busyBeforeLock.HasValue && this.busyBeforeLock.Value)
            {
                this.busyService.SetBusyState(true);
            }

            this.toolBarLockModel.IsLocked = false;
            this.contentAreaModel.IsLocked = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is locked; otherwise, <c>false</c>.
        /// </value>
        public bool IsLocked
        {
            get
            {
                return this.isLocked;
            }
            set
            {
                // Setting the current value again is a no-op, so Lock and Unlock are not rerun and
                // no event is raised.
                if (this.isLocked != value)
                {
                    this.LockOrUnlock(value);
                    // The event is raised after LockOrUnlock has stored the new value, so handlers
                    // that read IsLocked see the updated state.
                    this.OnIsLockedChanged(new ShellLockEventArgs(value));
                }
            }
        }

        private void LockOrUnlock(bool value)
        {
            if (value)
            {
                this.Lock();
            }
            else
            {
                this.Unlock();
            }
            // The field is written only after Lock or Unlock returns, so code they trigger still
            // sees the previous IsLocked value.
            this.isLocked = value;
        }

        /// <summary>
        /// Occurs when [is locked changed].
        /// </summary>
        public event EventHandler<ShellLockEventArgs> IsLockedChanged;

        private void OnIsLockedChanged(ShellLockEventArgs e)
        {
            this.IsLockedChanged?.Invoke(this, e);
        }

        #endregion

        #region Dispose

        private bool disposed;

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls harmless, so the subscriptions are released only
        /// once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Removing these subscriptions stops the container and busy service from
                    // calling back into a disposed model.
                    this.principalContainer.LockStateChangedEvent.Unsubscribe(this.lockEventSubscription);
                    this.principalContainer.PrincipalChangedEvent.Unsubscribe(this.principalChangedEventSubscription);
                    this.busyService.UnsubscribeStateListener(this.BusyChanged);
                }
                this.disposed = true;
            }
        }
        #endregion
    }
}
