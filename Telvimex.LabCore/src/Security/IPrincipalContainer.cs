namespace Telvimex.LabCore.Security {
    using System;
    using System.Security.Principal;

    /// <summary>
    /// This interface is used by the IdentityProvider to store the current
    /// authenticated identity.  This is used both to allow us to replace the 
    /// AppDomain.Principal (so that MefContrib has access to the right value)
    /// and to provide the this information in a fast, efficient way so that 
    /// it can be used to sign events on the bus.
    /// </summary>
    public interface IPrincipalContainer {
        /// <summary>
        /// Specify whether the program is running being logged on with a user or not.a
        /// You should get a true value in normal circumstances but not if you are
        /// doing something like printing a report.
        /// </summary>
        bool IsUserLoggedOn { get; }

        /// <summary>
        /// Gets the principal
        /// </summary>
        IPrincipal Principal { get; }

        /// <summary>
        /// The current lock state
        /// </summary>
        LockState LockState { get; }

        /// <summary>
        /// This event is called whenever the principal changes (including setting to null.)
        /// </summary>
        PrincipalChangedEvent PrincipalChangedEvent { get; }

        /// <summary>
        /// This event is called whenever the lock state changes
        /// </summary>
        LockStateChangedEvent LockStateChangedEvent { get; }

        /// <summary>
        /// Gets the current session id or BaseEventMessage.NoSession if no
        /// login has been performed.
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// The time for the display to automatically lock due to inactivity
        /// </summary>
        TimeSpan AutoScreenLockTime { get; }

        /// <summary>
        /// The culture
        /// </summary>
        string Culture { get; }

        /// <summary>
        /// User Assistance Culture
        /// </summary>
        string UserAssistanceCulture { get; }

        /// <summary>
        /// The keyboard layout id
        /// </summary>
        string KeyboardLayoutId { get; }

        /// <summary>
        /// The format to use for display
        /// </summary>
        string Format { get; }

        /// <summary>
        /// Hide OSK
        /// </summary>
        bool HideOnscreenKeyboard { get; }

        /// <summary>
        /// FSR User
        /// </summary>
        bool IsFsrUser { get; }
    }
}
