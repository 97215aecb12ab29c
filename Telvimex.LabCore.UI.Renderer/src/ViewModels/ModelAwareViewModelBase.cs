using System.Linq;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
	/// <summary>
	/// Convenient base class for viewmodels with a single model.
	/// </summary>
    /// <typeparam name="T">The type of the model.</typeparam>
	public abstract class ModelAwareViewModelBase<T> : ViewModelBase
	{
		private T model;

		/// <summary>
        /// Gets or sets the model this viewmodel is responsible for.
        /// </summary>
        [Channel]
	    public virtual T Model
	    {
            get { return model; }
            set
            {
                model = value;
                this.OnPropertyChanged(() => this.Model);
				// An empty property name tells bindings that every property may have changed,
				// since derived values usually depend on the model.
				this.OnPropertyChanged(string.Empty);

                // NavigationData may not be set yet during early assignment, so the model is only
                // stored when it exists.
                if (NavigationData != null)
                {
                      NavigationData.Parameters.WellKnown().SetModel(value);
                }
				
				// Passes the new model to child channels with an empty channel name.
				this.TryWriteChildChannel(value, "");
            }
        }

        /// <remarks>
        /// This method is no longer virtual in order to guarantee the storing of the model.  If you need
        /// to perform a custom activity, please override the <see cref="GetOnNavigatingFromActivityImplementation" />
        /// method, which is called in this method.
        /// </remarks>
		public sealed override IActivity GetOnNavigatingFromActivity()
		{
		    // Stores the model before the overridable part runs, so a return navigation can
		    // restore it whatever a subclass does; this assumes NavigationData is set.
		    this.NavigationData.Parameters.WellKnown().SetModel(this.Model);

            return this.GetOnNavigatingFromActivityImplementation();
		}

	    /// <summary>
        /// Overridable activity implementation for navigating from this view and view model.
        /// </summary>
        /// <returns>An activity to perform; possibly null.</returns>
        protected virtual IActivity GetOnNavigatingFromActivityImplementation()
	    {
		    return base.GetOnNavigatingFromActivity();
	    }
	}
}
