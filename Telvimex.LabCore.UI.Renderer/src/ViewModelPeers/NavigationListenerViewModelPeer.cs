namespace Telvimex.LabCore.UI.Renderer.ViewModelPeers
{
    using Telvimex.LabCore.UI.Modeling;
    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.ViewModelInteraction;
    using Telvimex.LabCore.Activities;

    /// <summary>
    /// A view model peer that implements <see cref="INavigationListener"/>
    /// and provides the behavior for the corresponding methods.
    /// </summary>
    public class NavigationListenerViewModelPeer : ViewModelBehaviorPeerBase, INavigationListener
    {
        #region Implementation of INavigationListener

        /// <summary>
        /// Called when this view model has been navigated to.
        /// </summary>
        public void OnNavigatedTo()
        {
            // Each event is only forwarded when the view model implements the matching listener
            // interface.
            Invoke<INavigatedToListener>(v => v.OnNavigatedTo());
        }

        /// <summary>
        /// Called when this view model has been navigated away from.
        /// </summary>
        public void OnNavigatedFrom()
        {
            Invoke<INavigatedFromListener>(v => v.OnNavigatedFrom());
        }

        /// <summary>
        /// Called when this view model is about to be navigated to.
        /// </summary>
        public void OnNavigatingTo()
        {
            this.Invoke<INavigatingToListener>(v => v.OnNavigatingTo());
        }

        /// <summary>
        /// Called when this view model's surrounding context has changed.
        /// </summary>
        public void OnSurroundingChanged()
        {
            this.Invoke<ISurroundingChangedListener>(v => v.OnSurroundingChanged());
        }

        /// <summary>
        /// Gets an activity that has to run before navigating away from this view model.
        /// </summary>
        /// <returns>An activity doing some work that is related to leaving this view model.</returns>
        public IActivity GetOnNavigatingFromActivity()
        {
            var activityNavigatingFrom = this.ViewModel as INavigatingFromActivityListener;
            var navigatingFrom = this.ViewModel as INavigatingFromListener;

            // When neither interface is implemented the caller still gets an activity to run,
            // never null.
            if (activityNavigatingFrom == null && navigatingFrom == null)
            {
                return Activity.DoNothing();
            }

            if (activityNavigatingFrom != null && navigatingFrom != null)
            {
                // When both interfaces are present, the plain callback runs first and the activity
                // supplied by the view model runs after it.
                return new IActivity[]
                    {
                        new ActionActivity(navigatingFrom.OnNavigatingFrom),
                        activityNavigatingFrom.GetOnNavigatingFromActivity()
                    }.AsCompositeActivity();
            }

            if (activityNavigatingFrom != null)
            {
                return activityNavigatingFrom.GetOnNavigatingFromActivity();
            }

            // Only the plain listener remains here, so its callback is wrapped to fit the
            // activity-based flow.
            return new ActionActivity(navigatingFrom.OnNavigatingFrom);
        }

        #endregion
    }
}
