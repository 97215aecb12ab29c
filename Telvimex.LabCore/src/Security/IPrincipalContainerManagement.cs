namespace Telvimex.LabCore.Security {
    using System;
    using System.Security.Principal;

    /// <summary>
    /// This interface is used to manage the current authenticated identity
    /// </summary>
    public interface IPrincipalContainerManagement : IPrincipalContainer {
        /// <summary>
        /// Set the principal container's data and publish the corresponding
        /// events.
        /// </summary>
        /// <param name="principal">The principal</param>
        /// <param name="applicableSettings">The personal settings to be applied</param>
        /// <param name="isUserLoggedOn">Specify whether the program is running being logged on with a user or not.</param>
        void SetCurrentPrincipal(
            IPrincipal principal, 
            bool isUserLoggedOn,
            bool isFsrUser,
            PersonalSettings applicableSettings);

        /// <summary>
        /// Set the current session id.
        /// </summary>
        /// <param name="sessionId">The current session id</param>
        void SetSessionId(string sessionId);

        /// <summary>
        /// Set the current auto screen lock time.
        /// </summary>
        /// <param name="autoScreenLockTime">The current auto screen lock time</param>
        void SetAutoScreenLockTime(TimeSpan autoScreenLockTime);

        /// <summary>
        /// Gets or sets the lock state
        /// </summary>
        new LockState LockState { get; set; }
    }
}
