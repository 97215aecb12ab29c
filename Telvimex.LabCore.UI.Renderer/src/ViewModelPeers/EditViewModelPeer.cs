namespace Telvimex.LabCore.UI.Renderer.ViewModelPeers
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq.Expressions;
    using System.Linq;

    using Telvimex.LabCore.Activities;
    using Telvimex.LabCore.UI.Modeling;
    using Telvimex.LabCore.UI.Renderer.PanelConduction;

    /// <summary>
    /// A view model peer that implements IEditable and editing support.
    /// </summary>
    public class EditViewModelPeer : EditAwareViewModelPeer, IEditable, IEditContext
    {
        #region Fields

        private bool isEditing;

        #endregion

        #region Events

        /// <summary>
        /// Triggered when the editing mode changes.
        /// </summary>
        public event EventHandler<EventArgs> EditingChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether there are any changes to the view model.
        /// </summary>
        /// <remarks>
        /// Is only <c>true</c> if the view model implements <see cref="IEditableViewModel"/> and returns that is has changes.<br/>
        /// If the view model doesn't provide any information about the editable state, uses the <see cref="IsEditing"/> value instead.
        /// </remarks>
        public virtual bool HasChanges
        {
            get
            {
                var editableViewModel = ViewModel as IEditableViewModel;
                if (editableViewModel != null)
                {
                    return editableViewModel.HasChanges;
                }

                // Without an editable view model there is nothing finer to report, so being in
                // edit mode is itself treated as having changes.
                return this.IsEditing;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is in edit mode.
        /// </summary>
        /// <value><c>true</c> if this instance is editing; otherwise, <c>false</c>.</value>
        public virtual bool IsEditing 
        { 
            get { return this.isEditing; } 
            
            set
            {
                // Setting the same value again raises neither EditingChanged nor any property
                // change, so listeners only see real transitions.
                if (value == this.isEditing)
                {
                    return;
                }

                this.isEditing = value;

                // The delegate is copied to a local first so that a handler unsubscribing on
                // another thread cannot make it null between the check and the call.
                var handler = this.EditingChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }

                // HasChanges and IsNotEditing both depend on IsEditing, so bindings to them must
                // be told as well.
                OnPropertyChanged(() => IsEditing);
                OnPropertyChanged(() => IsNotEditing);
                OnPropertyChanged(() => HasChanges);
            }
        }

        /// <summary>
        /// Gets a value indicating that this instance is not editing.
        /// </summary>
        /// <value><c>true</c> if this instance is not editing; otherwise, <c>false</c>.</value>
        public virtual bool IsNotEditing { get { return !this.IsEditing; } }

        /// <summary>
        /// Gets a list of change descriptions.
        /// </summary>
        public virtual IEnumerable<string> ChangeDescriptions
        {
            get
            {
                var editableViewModel = ViewModel as IEditableViewModel;
                if (editableViewModel != null)
                {
                    return editableViewModel.ChangeDescriptions;
                }

                // Returns an empty sequence rather than null so callers can enumerate without a
                // null check.
                return Enumerable.Empty<string>();
            }
        }

        #endregion

        #region Implementation of IEditContext

        /// <summary>
        /// Edits this view model.
        /// </summary>
        public virtual void EditMe()
        {
            this.IsEditing = true;
        }

        #endregion

        #region Implementation of IEditable

        /// <summary>
        /// Returns an executable activity that saves the changes of this view
        /// model when being run.
        /// </summary>
        /// <returns>An <see cref="IActivity"/> that, when being executed, saves the current changes made within this view model.</returns>
        public IEnumerable<IActivity> OnSaveActivities()
        {
            var editableViewModel = ViewModel as IEditableViewModel;
            if (editableViewModel != null)
            {
                return editableViewModel.OnSaveActivities();
            }

            // When the view model is not editable there is nothing to save, and the empty sequence
            // keeps the caller's composite step valid.
            return Enumerable.Empty<IActivity>();
        }

        /// <summary>
        /// Returns an executable activity that discards the changes of this view
        /// model when being run.
        /// </summary>
        /// <returns>
        /// An <see cref="IActivity"/> that, when being executed, discards the current changes made within this view model.
        /// </returns>
        public IEnumerable<IActivity> OnDiscardActivities()
        {
            var editableViewModel = ViewModel as IEditableViewModel;
            if (editableViewModel != null)
            {
                return editableViewModel.OnDiscardActivities();
            }

            return Enumerable.Empty<IActivity>();
        }

        /// <summary>
        /// Yields the composite save activity and leaves edit mode afterwards.
        /// </summary>
        IEnumerable<IActivity> IEditable.OnSaveActivities()
        {
            // This is an iterator, so nothing runs until it is enumerated; edit mode is only left
            // once the caller asks for the next item after taking the composite activity.
            yield return this.OnSaveActivities().AsCompositeActivity();
            // Edit mode ends after the activity has been handed out, not after it has run, so a
            // failing save still leaves the peer out of edit mode.
            this.IsEditing = false;
        }

        /// <summary>
        /// Yields the composite discard activity and leaves edit mode afterwards.
        /// </summary>
        IEnumerable<IActivity> IEditable.OnDiscardActivities()
        {
            // The same deferred order applies as for saving: the discard activity is yielded
            // first, then edit mode is cleared on the next step.
            yield return this.OnDiscardActivities().AsCompositeActivity();
            this.IsEditing = false;
        }

        #endregion

        #region Save and discard handling

        /// <summary>
        /// Makes sure that the conductor has been set, otherwise throws it.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown if no conductor has been set.</exception>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void EnsureConductor()
        {
            // All save and discard paths go through the conductor, so a peer not yet bound to one
            // fails here with a clear message instead of a null reference later.
            if (this.Conductor == null)
            {
                var message = string.Format(
                    CultureInfo.InvariantCulture, 
                    "The view model peer for {0} has not been bound to its environment and is not operable.", 
                    typeof(IEditContext));
                
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Asynchronously saves the changes to this view model.
        /// </summary>
        public virtual void SaveMeAsync(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
          
            EnsureConductor();
            // A single-element array lets the same conductor entry point that handles several
            // units save just this one.
            var singleUnit = new[] { this };
            this.Conductor.SaveAsync(singleUnit, callback);
        }

        /// <summary>
        /// Gets an activity that when being executed saves the changes of this view model.
        /// </summary>
        /// <returns>An activity of saving changes.</returns>
        public virtual IActivity SaveMeActivity()
        {
            this.EnsureConductor();
            var singleUnit = new[] { this };
            return this.Conductor.SaveActivity(singleUnit);
        }

        /// <summary>
        /// Asynchronously discards the changes to this view model.
        /// </summary>
        public virtual void DiscardMeAsync(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
            
            EnsureConductor();
            var singleUnit = new[] { this };
            this.Conductor.DiscardAsync(singleUnit, callback);
        }

        /// <summary>
        /// Gets an activity that when being executed discards the changes of this view model.
        /// </summary>
        /// <returns>An activity of discarding changes.</returns>
        public virtual IActivity DiscardMeActivity()
        {
            this.EnsureConductor();
            var singleUnit = new[] { this };
            return this.Conductor.DiscardActivity(singleUnit);
        }

        /// <summary>
        /// Asynchronously saves the changes to this view model and all the view models that were activated after this instance.
        /// </summary>
        public virtual void SaveMeAndChildrenAsync(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
           
            this.EnsureConductor();
            // The list is reversed so that screens opened later are handed over before this one.
            var ireversedChildren = GetMeAndEditableChildrenReversed();
            this.Conductor.SaveAsync(ireversedChildren, callback);
        }

        /// <summary>
        /// Gets an activity that when being executed saves the changes of this view
        /// model and all the editable children.
        /// </summary>
        /// <returns>An activity of saving changes.</returns>
        public virtual IActivity SaveMeAndChildrenActivity()
        {
            EnsureConductor();
            var ireversedChildren = GetMeAndEditableChildrenReversed();

            return Conductor.SaveActivity(ireversedChildren);
        }

        /// <summary>
        /// Asynchronously discards the changes to this view model and all the view models that were activated after this instance.
        /// </summary>
        public virtual void DiscardMeAndChildrenAsync(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
          
            this.EnsureConductor();
            var ireversedChildren = GetMeAndEditableChildrenReversed();
            this.Conductor.DiscardAsync(ireversedChildren, callback);
        }

        /// <summary>
        /// Gets an activity that when being executed discards the changes of this view 
        /// model and all the editable children.
        /// </summary>
        /// <returns>An activity of discarding changes.</returns>
        public virtual IActivity DiscardMeAndChildrenActivity()
        {
            this.EnsureConductor();
            var ireversedChildren = GetMeAndEditableChildrenReversed();
            return this.Conductor.DiscardActivity(ireversedChildren);
        }

        private IEnumerable<IEditable> GetMeAndEditableChildrenReversed()
        {
            // This check is repeated because the method can be reached without a public entry
            // point having run it.
            this.EnsureConductor();
            // The list is copied so it can be reversed in place without touching the conductor's
            // slots.
            var me = new List<IEditable>(this.GetMeAndEditableChildren());
            me.Reverse();
            return me;
        }

        /// <summary>
        /// Gets the children that are editable.
        /// </summary>
        private IEnumerable<IEditable> GetMeAndEditableChildren()
        {
            this.EnsureConductor();
            // Slots at and after this peer's index are the ones opened later; for example, at
            // index 2 of five slots it yields slots 2, 3 and 4.
            var myIndex = this.Conductor.IndexOf(this);
            
            return this.Conductor.PanelSlots
                       .Skip(myIndex)
                       .Where(p => p != null).ToList();
        }

        #endregion
    }
}
