namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    #region Using Directives

    using System.ComponentModel;
    using System.Windows.Input;
    using Telvimex.LabCore.UI.Navigation;

    #endregion

    /// <summary>
    ///     An extended version of the base view model class <see cref="ViewModelBase" /> with editing support.
    /// </summary>
    /// <typeparam name="T">The type of model.</typeparam>
    /// <remarks>
    ///     This should be overriden if you want a view model with editing support.
    /// </remarks>
    public abstract class CachedViewModelBase<T> : ViewModelBase, IEditableObject
        where T : class
    {
        /// <summary>
        /// The cached model is created here without a backing model, so get and set calls throw
        /// until SetModel assigns one.
        /// </summary>
        protected CachedViewModelBase()
        {
            Model = CachedModel.Create<T>();
        }

        /// <summary>
        ///     Sets the channel that this instance will respond to for setting data.
        /// </summary>
        [Channel]
        protected virtual void SetModel(T model) {
            // This throws if the view model is in edit mode, because CachedModel refuses to change
            // the model while edits are pending.
            Model.Model = model;
        }

        #region Public Properties

        /// <summary>
        ///     Gets the cached model. This is used for editing purposes.
        /// </summary>
        public CachedModel<T> Model
        {
            get;
            private set;
        }

        #endregion

        #region Commands

        /// <summary>
        ///     Gets the edit command. This is by default bound to <see cref="BeginEdit" />
        /// </summary>
        public ICommand EditCommand => new DelegateCommand(BeginEdit);

        /// <summary>
        ///     Gets the save command. This is by default bound to <see cref="EndEdit" />
        /// </summary>
        public ICommand SaveCommand => new DelegateCommand(EndEdit);

        /// <summary>
        ///     Gets the cancel command. This is by default bon to <see cref="CancelEdit" />
        /// </summary>
        public ICommand CancelCommand => new DelegateCommand(CancelEdit);

        #endregion

        #region IEditableObject Implementation

        /// <summary>
        ///     Calls the begin edit in the cached model.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Raised when already in edit mode.</exception>
        public virtual void BeginEdit()
        {
            // Calling BeginEdit again while already editing throws rather than resetting the
            // pending edits.
            Model.BeginEdit();
        }

        /// <summary>
        ///     Calls the end edit in the cached model.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Raised when not in edit mode.</exception>
        public virtual void EndEdit()
        {
            // The edited values are written onto the model before edit mode ends.
            Model.EndEdit();
        }

        /// <summary>
        ///     Calls the cancel edit on the cached model.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Raised when not in edit mode.</exception>
        public virtual void CancelEdit()
        {
            // Pending edits are discarded and the model is left unchanged.
            Model.CancelEdit();
        }

        #endregion
    }
}
