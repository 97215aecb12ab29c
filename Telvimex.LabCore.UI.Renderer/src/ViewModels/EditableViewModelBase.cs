using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Renderer.PanelConduction;
using Telvimex.LabCore.UI.Navigation;


namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    [Cached]
    public abstract class EditableViewModelBase : ViewModelBase, IEditable, IEditAware, IConductorAware
    {
        private bool isEditing;
        
        

        public event EventHandler<EventArgs> EditingChanged;


        #region Overridable Activity Methods
        public abstract IEnumerable<IActivity> OnDiscardActivities();

        public abstract IEnumerable<IActivity> OnSaveActivities();


        IEnumerable<IActivity> IEditable.OnDiscardActivities()
        {
            // The subclass activities are wrapped into one composite and yielded first; IsEditing
            // is cleared only when the caller resumes the iterator after that activity, so the
            // flag stays set while saving or discarding is still pending.
            yield return OnDiscardActivities().AsCompositeActivity();

            IsEditing = false;
        }

        IEnumerable<IActivity> IEditable.OnSaveActivities()
        {
            // Same order as discard: the composite save activity is handed out before IsEditing is
            // cleared.
            yield return OnSaveActivities().AsCompositeActivity();

            IsEditing = false;
        }

        #endregion

        #region Editing
        public virtual bool HasChanges
        {
            get { return IsEditing; }
        }

        public virtual bool IsEditing
        {
            get { return isEditing; }
            set
            {
                // Setting the same value returns early, so listeners and bindings are notified
                // only on a real change.
                if (value == isEditing)
                    return;

                isEditing = value;

                // The delegate is copied to a local so a handler removed between the null check
                // and the call cannot leave a null to invoke.
                var handler = EditingChanged;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
                // IsNotEditing and HasChanges are derived from IsEditing by default, so all three
                // are raised together to keep bindings in step.
                OnPropertyChanged(() => IsEditing);
                OnPropertyChanged(() => IsNotEditing);
                OnPropertyChanged(() => HasChanges);

                // Runs after the event and property notifications, so overrides see the new value
                // already published.
                OnIsEditingChanged();
            }
        }

        protected virtual void OnIsEditingChanged()
        {
        }


        public virtual bool IsNotEditing
        {
            get { return !IsEditing; }
        }

        public virtual bool IsSavingEnabled
        {
            get { return true; }
        }
        
        public virtual IEnumerable<string> ChangeDescriptions
        {
            get { return Enumerable.Empty<string>(); }
        }
        #endregion

        #region Conductor

        public IPanelConductor Conductor { get; set; } 
        #endregion

        #region Command Methods

        public virtual void EditMe()
        {
            IsEditing = true;
        }

        /// <summary>
        /// Saves this model and calls the callback when done.
        /// </summary>
        public virtual void SaveMeAsync(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
            // Conductor must be set before any of the save or discard commands run; these methods
            // do not check it.
            Conductor.SaveAsync(new EditableViewModelBase[] { this }, callback);
        }

        public virtual IActivity SaveMeActivity()
        {
            return Conductor.SaveActivity(new EditableViewModelBase[] { this });
        }

        /// <summary>
        /// Discards pending changes made to this instance.
        /// </summary>
        /// <remarks>
        /// This operation is async, so you may need to wait for the callback to occur.
        /// </remarks>
        public virtual void DiscardMeAsync(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
            Conductor.DiscardAsync(new EditableViewModelBase[] { this }, callback);
        }

        public virtual IActivity DiscardMeActivity()
        {
            return Conductor.DiscardActivity(new EditableViewModelBase[] { this });
        }

        /// <summary>
        /// Saves this model and its editable children.
        /// </summary>
        /// <remarks>
        /// This operation is async, so you may need to wait for the callback to occur.
        /// </remarks>
        public virtual void SaveMeAndChildrenAsync(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
            // Panels are passed in reverse order, last opened first, this screen last.
            var editableChildren = GetMeAndEditableChildrenReversed();
            Conductor.SaveAsync(editableChildren, callback);
        }

        public virtual IActivity SaveMeAndChildrenActivity()
        {
            var editableChildren = GetMeAndEditableChildrenReversed();
            return Conductor.SaveActivity(editableChildren);
        }

        /// <summary>
        /// Discards pending changes made to this instance and our editable children.
        /// </summary>
        /// <remarks>
        /// This operation is async, so you may need to wait for the callback to occur.
        /// </remarks>
        public virtual void DiscardMeAndChildrenAsync(AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(callback, "callback");
            var editableChildren = GetMeAndEditableChildrenReversed();
            Conductor.DiscardAsync(editableChildren, callback);
        }

        public virtual IActivity DiscardMeAndChildrenActivity()
        {
            var editableChildren = GetMeAndEditableChildrenReversed();
            return Conductor.DiscardActivity(editableChildren);
        }


        /// <summary>
        /// Gets this object and its editable children in the order they should be discarded in.
        /// </summary>
        private IEnumerable<IEditable> GetMeAndEditableChildrenReversed()
        {
            // Materialised before reversing so the conductor gets a fixed list; reversed, the last
            // panel comes first and this screen last, e.g. panels [this, A, B] become [B, A,
            // this].
            var children = GetMeAndEditableChildren().ToList();
            children.Reverse();
            return children;
        }

        private IEnumerable<IEditable> GetMeAndEditableChildren()
        {
            // Skip(myIndex) keeps the panel at myIndex, so this screen is included as the first
            // element when IndexOf points at it; every panel after it that is IEditable follows.
            var myIndex = Conductor.IndexOf(this);
            // everything after us is likely our child or sibling panel
            var childrenAndSiblings = Conductor.PanelSlots.Skip(myIndex);

            return childrenAndSiblings.OfType<IEditable>().ToList();
        }
        #endregion
    }
}
