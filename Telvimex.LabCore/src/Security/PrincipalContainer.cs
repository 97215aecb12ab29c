using System;
using System.Security.Principal;
using Telvimex.LabCore.Events;

namespace Telvimex.LabCore.Security
{
	/// <summary>
	/// Container for the current principal information and personal settings
	/// </summary>
    public class PrincipalContainer : IPrincipalContainerManagement, IPrincipalContainer
    {
        /// <summary>
        /// Events are fetched from the aggregator on every access rather than cached.
        /// </summary>
        private readonly IEventAggregator eventAggregator;
        private LockState lockState;
        private PersonalSettings currentSettings = PersonalSettings.Default;
		
        /// <summary>
        /// Creates a new instance of <see cref="PrincipalContainer"/>
        /// </summary>
        /// <param name="eventAggregator"></param>
        public PrincipalContainer(IEventAggregator eventAggregator)
        {
            Guard.ArgumentIsNotNull(eventAggregator, nameof(eventAggregator));

            this.eventAggregator = eventAggregator;

            Principal = new DummyPrincipal { Identity = DummyIdentity.DefaultIdentity };

        }
		
        /// <summary>
        /// Sets the current Principal to the specified value.
        /// </summary>
        /// <param name="principal">The current principal.</param>
        /// <param name="isUserLoggedOn">Specifies whether a user is logged on or not</param>
        /// <param name="isFsrUser">Specifies whether the user is a FSR User or not</param>
        /// <param name="applicableSettings">Personal settings of the currently applicable settings that will be obtainable via this instance</param>
        /// <exception cref="ArgumentNullException"><paramref name="principal"/> is null.</exception>
        public virtual void SetCurrentPrincipal(IPrincipal principal, bool isUserLoggedOn, bool isFsrUser, PersonalSettings applicableSettings)
        {
            Guard.ArgumentIsNotNull(principal, "currentPrincipal");
            Guard.ArgumentIsNotNull(principal.Identity, "principal.Identity");
            Guard.ArgumentIsNotNull(applicableSettings, () => applicableSettings);

            // Unlocks before swapping principal, so lock subscribers see the unlock while the
            // previous principal is still current.
            this.LockState = LockState.Unlocked;

            this.Principal = principal;
            this.IsUserLoggedOn = isUserLoggedOn;
            IsFsrUser = isFsrUser;

            this.currentSettings = applicableSettings;

            // Published last, so subscribers read the new principal, settings and flags.
            this.PrincipalChangedEvent.Publish(isUserLoggedOn);
        }

        /// <summary>
        /// Sets the lock state
        /// </summary>
        public LockState LockState
        {
            get { return this.lockState; }

            set
            {
                // Only a real change publishes; setting the same state again is silent.
                if (value != this.lockState)
                {
                    this.lockState = value;
                    this.LockStateChangedEvent.Publish(value);
                }
            }
        }
        /// <summary>
        /// Gets the current principal changed event
        /// </summary>
        public PrincipalChangedEvent PrincipalChangedEvent
        {
            get
            {
                return this.eventAggregator.GetEvent<PrincipalChangedEvent>();
            }
        }

        /// <summary>
        /// Gets the lockstate changed event
        /// </summary>
        public LockStateChangedEvent LockStateChangedEvent
        {
            get
            {
                return this.eventAggregator.GetEvent<LockStateChangedEvent>();
            }
        }

        /// <summary>
        /// Unique identifier of the current logged in user session.
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// Sets the session id, e.g. for audit trail logging
        /// </summary>
        /// <param name="sessionId"></param>
        public void SetSessionId(string sessionId)
        {
            Guard.ArgumentIsNotNull(sessionId, "sessionId");
            this.SessionId = sessionId;
        }

        /// <summary>
        /// Specifies whether the current user is a valid logged on user or not.
        /// </summary>
        /// <remarks>
        /// This is usually not the case, if information about another interactively or remote acting user
        /// must be provided, e.g. in a remote pipetting client.
        /// </remarks>
        public bool IsUserLoggedOn { get; private set; }

        private TimeSpan autoScreenLockTime;

        /// <summary>
        /// Gets or sets auto screen lock time
        /// </summary>
        public TimeSpan AutoScreenLockTime
        {
            get { return this.autoScreenLockTime; }
            protected set { this.autoScreenLockTime = value; }
        }

        public void SetAutoScreenLockTime(TimeSpan autoScreenLockTime)
        {
            // TimeSpan is a value type, so this guard cannot fail.
            Guard.ArgumentIsNotNull(autoScreenLockTime, "autoScreenLockTime");
            this.AutoScreenLockTime = autoScreenLockTime;
        }

        /// <summary>
        /// Obtains the currently applicable culture
        /// </summary>
        public string Culture => this.currentSettings.Culture;

        /// <summary>
        /// Obtains the currently applicable user assistance culture
        /// </summary>
        public string UserAssistanceCulture => this.currentSettings.UserAssistanceCulture;

        /// <summary>
        /// Obtains the currently applicable keyboard layout
        /// </summary>
        public string KeyboardLayoutId => this.currentSettings.KeyboardLayoutId;

        /// <summary>
        /// Obtains the currently applicable time, number and date format
        /// </summary>
        public string Format => this.currentSettings.Format;

        /// <summary>
        /// Obtains whether the soft keyboard should be hidden
        /// </summary>
        public bool HideOnscreenKeyboard => this.currentSettings.IsVirtualKeyboardHidden;

        /// <summary>
        /// Set only together with the principal in SetCurrentPrincipal.
        /// </summary>
        public bool IsFsrUser { get; private set; }

        public IPrincipal Principal { get; protected set; }
    }
}
