namespace Telvimex.LabCore.UI.Controls.ViewModels
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  using Telvimex.LabCore.ComponentModel;
  using Telvimex.LabCore.UI.Controls.Controls;
  using Telvimex.LabCore.UI.Controls.Hotspots;
  using Telvimex.LabCore.UI.Controls.Interfaces;

  /// <summary>
  /// ViewModel for the Wizard.
  /// </summary>
  public abstract class WizardViewModelBase : ObservableObject
  {
    private bool finishButtonVisible = true;
    private bool returnButtonVisible;
    private bool abortButtonVisible = true;
    private TelvimexWizardItem currentItem;
    private List<TelvimexWizardItem> itemCollection;
    private bool nextButtonVisible;
    private bool previousButtonVisible;
    private bool relatedHelpToggleChecked;
    private bool supplyListToggleChecked;
    private bool interactionToggleChecked = true;
    private string title;

    /// <summary>
    /// Gets the go to next command.
    /// </summary>
    /// <value>The go to next command.</value>
    public abstract ICommand GoToNextCommand { get; }

    /// <summary>
    /// Gets the go to previous command.
    /// </summary>
    /// <value>The go to previous command.</value>
    public abstract ICommand GoToPreviousCommand { get; }

    /// <summary>
    /// Gets the abort wizard command.
    /// </summary>
    /// <value>The abort wizard command.</value>
    public abstract ICommand AbortWizardCommand { get; }

    /// <summary>
    /// Gets the return to wizard command.
    /// </summary>
    /// <value>The return to wizard command.</value>
    public abstract ICommand ReturnToWizardCommand { get; }

    /// <summary>
    /// Gets the finish wizard command.
    /// </summary>
    /// <value>The finish wizard command.</value>
    public abstract ICommand FinishWizardCommand { get; }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    /// <value>The title.</value>
    public string Title
    {
      get
      {
        return this.title;
      }

      set
      {
        if (this.title != value)
        {
          this.title = value;
          this.OnPropertyChanged(() => this.Title);
        }
      }
    }

    /// <summary>
    /// Gets or sets the item collection.
    /// </summary>
    /// <value>The item collection.</value>
    public List<TelvimexWizardItem> ItemCollection
    {
      get
      {
        return this.itemCollection;
      }

      set
      {
        // A null list is ignored and keeps the old collection; an empty list is stored but leaves
        // CurrentItem untouched.
        if (value != null)
        {
          this.itemCollection = value;
          if (this.itemCollection.Count > 0)
          {
            for (int i = 0; i < this.ItemCollection.Count; i++)
            {
              TelvimexWizardItem rwi = this.ItemCollection[i];

              // Flags are reset on every item, so reusing items from an earlier collection clears
              // stale IsFirst, IsCurrent and IsNext marks.
              rwi.IsFirst = i == 0;
              rwi.IsCurrent = rwi.IsFirst;
              rwi.IsNext = i == 1;
            }

            // Runs after the flags loop so the CurrentItem setter sees a consistent collection;
            // the setter does nothing if this item is already current.
            this.CurrentItem = this.itemCollection[0];
          }

          this.OnPropertyChanged(() => this.ItemCollection);
        }
      }
    }

    /// <summary>
    /// Gets the indicator list.
    /// </summary>
    /// <value>The indicator list.</value>
    public IEnumerable<IWizardNode> IndicatorList
    {
      get
      {
        // A fresh list is built on each read, so the change notification raised by CurrentItem
        // makes the indicator rebind with updated flags.
        return this.ItemCollection != null ? this.ItemCollection.Cast<IWizardNode>().ToList() : null;
      }
    }

    /// <summary>
    /// Gets the current interaction view model.
    /// </summary>
    /// <value>The current interaction view model.</value>
    public IWizardInteractionViewModel CurrentInteractionViewModel
    {
      get
      {
        // A step whose view has no IWizardInteractionViewModel context gets a default that allows
        // both directions; null only when no step is current.
        return currentItem != null ? this.currentItem.InteractionItem.DataContext as IWizardInteractionViewModel ?? new DefaultInteractionViewModel() : null;
      }
    }

    /// <summary>
    /// Gets or sets the current item.
    /// </summary>
    /// <value>The current item.</value>
    public TelvimexWizardItem CurrentItem
    {
      get
      {
        return this.currentItem;
      }

      set
      {
        // Null is rejected because the setter dereferences the new item and indexes the
        // collection.
        Guard.ArgumentIsNotNull(value, () => value);
        if (this.currentItem != value)
        {
          // Focus is moved before the switch, and only when the control is visible and enabled,
          // since Focus on a hidden or disabled control does nothing.
          TryFocus("WizardControlId");
          this.currentItem = value;

          // ItemCollection must be set and non-empty here; indexing [0] throws otherwise.
          if (this.currentItem.Equals(this.ItemCollection[0]))
          {
            this.currentItem.IsFirst = true;
          }

          this.currentItem.IsCurrent = true;

          // Only the new next item is marked; GoToNext and GoToPrevious clear the old flags before
          // calling this setter.
          var next = this.GetNextItem();

          if (next != null)
            next.IsNext = true;

          // Visibility is recomputed from the new position, e.g. on the last of 3 items Finish
          // shows and Next hides.
          this.SetButtonVisibility();

          this.OnPropertyChanged(() => this.CurrentItem);
          // IndicatorList is derived from the item flags, so it needs its own notification after
          // they change.
          this.OnPropertyChanged(() => this.IndicatorList);
          this.OnPropertyChanged(() => this.CurrentInteractionViewModel);
        }
      }
    }

    private static void TryFocus(string identifier)
    {
      var control = HotspotManager.TryGet(identifier) as Control;
      if (control != null)
      {
        if (control.Visibility == Visibility.Visible && control.IsEnabled)
        {
          control.Focus();
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [abort button visible].
    /// </summary>
    /// <value><c>true</c> if [abort button visible]; otherwise, <c>false</c>.</value>
    public bool AbortButtonVisible
    {
      get
      {
        return this.abortButtonVisible;
      }

      set
      {
        if (this.abortButtonVisible != value)
        {
          this.abortButtonVisible = value;
          this.OnPropertyChanged(() => this.AbortButtonVisible);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [return button visible].
    /// </summary>
    /// <value><c>true</c> if [return button visible]; otherwise, <c>false</c>.</value>
    public bool ReturnButtonVisible
    {
      get
      {
        return this.returnButtonVisible;
      }

      set
      {
        if (this.returnButtonVisible != value)
        {
          this.returnButtonVisible = value;
          this.OnPropertyChanged(() => this.ReturnButtonVisible);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [previous button visible].
    /// </summary>
    /// <value><c>true</c> if [previous button visible]; otherwise, <c>false</c>.</value>
    public bool PreviousButtonVisible
    {
      get
      {
        return this.previousButtonVisible;
      }

      set
      {
        if (this.previousButtonVisible != value)
        {
          this.previousButtonVisible = value;
          this.OnPropertyChanged(() => this.PreviousButtonVisible);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [next button visible].
    /// </summary>
    /// <value><c>true</c> if [next button visible]; otherwise, <c>false</c>.</value>
    public bool NextButtonVisible
    {
      get
      {
        return this.nextButtonVisible;
      }

      set
      {
        if (this.nextButtonVisible != value)
        {
          this.nextButtonVisible = value;
          this.OnPropertyChanged(() => this.NextButtonVisible);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [finish button visible].
    /// </summary>
    /// <value><c>true</c> if [finish button visible]; otherwise, <c>false</c>.</value>
    public bool FinishButtonVisible
    {
      get
      {
        return this.finishButtonVisible;
      }

      set
      {
        if (this.finishButtonVisible != value)
        {
          this.finishButtonVisible = value;
          this.OnPropertyChanged(() => this.FinishButtonVisible);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [interaction toggle checked].
    /// </summary>
    /// <value><c>true</c> if [interaction toggle checked]; otherwise, <c>false</c>.</value>
    public bool InteractionToggleChecked
    {
      get
      {
        return this.interactionToggleChecked;
      }

      set
      {
        if (this.interactionToggleChecked != value)
        {
          this.interactionToggleChecked = value;
          this.OnPropertyChanged(() => this.InteractionToggleChecked);
          // Buttons are recomputed before the other panes are cleared, so leaving the interaction
          // pane shows only Return.
          this.SetButtonVisibility();

          // The three toggles act as radio buttons: checking one clears the other two. Clearing
          // all three is possible and leaves the interaction buttons hidden.
          if (this.interactionToggleChecked)
          {
            this.RelatedHelpToggleChecked = false;
            this.SupplyListToggleChecked = false;
          }
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [related help toggle checked].
    /// </summary>
    /// <value><c>true</c> if [related help toggle checked]; otherwise, <c>false</c>.</value>
    public bool RelatedHelpToggleChecked
    {
      get
      {
        return this.relatedHelpToggleChecked;
      }

      set
      {
        if (this.relatedHelpToggleChecked != value)
        {
          this.relatedHelpToggleChecked = value;
          this.OnPropertyChanged(() => this.RelatedHelpToggleChecked);

          if (this.relatedHelpToggleChecked)
          {
            this.InteractionToggleChecked = false;
            this.SupplyListToggleChecked = false;
          }
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [supply list toggle checked].
    /// </summary>
    /// <value><c>true</c> if [supply list toggle checked]; otherwise, <c>false</c>.</value>
    public bool SupplyListToggleChecked
    {
      get
      {
        return this.supplyListToggleChecked;
      }

      set
      {
        if (this.supplyListToggleChecked != value)
        {
          this.supplyListToggleChecked = value;
          this.OnPropertyChanged(() => this.SupplyListToggleChecked);

          if (this.supplyListToggleChecked)
          {
            this.InteractionToggleChecked = false;
            this.RelatedHelpToggleChecked = false;
          }
        }
      }
    }

    /// <summary>
    /// Occurs when finished.
    /// </summary>
    public event EventHandler<WizardEventArgs> WizardFinished;

    /// <summary>
    /// Gets the next item.
    /// </summary>
    /// <returns>The next Item.</returns>
    private TelvimexWizardItem GetNextItem()
    {
      var collection = this.ItemCollection;
      if (collection != null)
      {
        // IndexOf yields -1 when the current item is not in the list, so index 0 is used and the
        // first item comes back as next.
        var index = collection.IndexOf(this.currentItem) + 1;

        if (index < collection.Count)
        {
          return collection[index];
        }
      }

      return null;
    }

    /// <summary>
    /// Determines whether this instance has next.
    /// </summary>
    /// <returns><c>true</c> if this instance has next; otherwise, <c>false</c>.</returns>
    private bool HasNext()
    {
      var next = this.GetNextItem();

      return next != null;
    }

    /// <summary>
    /// Determines whether this instance has previous.
    /// </summary>
    /// <returns><c>true</c> if this instance has previous; otherwise, <c>false</c>.</returns>
    private bool HasPrevious()
    {
      var previous = this.GetPreviousItem();

      return previous != null;
    }

    /// <summary>
    /// Sets the button visibility.
    /// </summary>
    private void SetButtonVisibility()
    {
      // While help or the supply list is showing, only Return is offered, so navigation cannot
      // happen out of sight.
      if (!this.InteractionToggleChecked)
      {
        this.FinishButtonVisible = false;
        this.NextButtonVisible = false;
        this.PreviousButtonVisible = false;
        this.AbortButtonVisible = false;
        this.ReturnButtonVisible = true;
      }
      else
      {
        bool hasNextAction = this.HasNext();
        // Finish and Next are mutually exclusive: exactly one shows, chosen by whether a later
        // step exists.
        this.FinishButtonVisible = !hasNextAction;
        this.NextButtonVisible = hasNextAction;
        this.PreviousButtonVisible = this.HasPrevious();
        this.AbortButtonVisible = true;
        this.ReturnButtonVisible = false;
      }
    }

    /// <summary>
    /// Gets the previous item.
    /// </summary>
    /// <returns>The previous Item.</returns>
    private TelvimexWizardItem GetPreviousItem()
    {
      var collection = this.ItemCollection;
      if (collection != null)
      {
        var index = collection.IndexOf(this.currentItem);

        // Index 0 (first item) and -1 (not found) both mean there is no previous item.
        if (index > 0)
        {
          return this.ItemCollection[index - 1];
        }
      }

      return null;
    }

    /// <summary>
    /// Gos to next.
    /// </summary>
    public virtual void GoToNext()
    {
      if (this.CurrentItem != null)
      {
        var next = this.GetNextItem();
        if (next != null)
        {
          // The old item's flags are cleared before the switch, since the setter only sets flags
          // and never clears them.
          this.CurrentItem.IsCurrent = false;
          this.CurrentItem.IsNext = false;
          this.CurrentItem = next;
        }
      }
    }

    /// <summary>
    /// Gos to previous.
    /// </summary>
    public virtual void GoToPrevious()
    {
      if (this.CurrentItem != null)
      {
        var previous = this.GetPreviousItem();
        if (previous != null)
        {
          // The item after the current one loses its IsNext mark, because after moving back it is
          // two steps ahead.
          var next = this.GetNextItem();
          if (next != null)
          {
            next.IsNext = false;
          }

          this.CurrentItem.IsCurrent = false;
          this.CurrentItem = previous;
        }
      }
    }

    /// <summary>
    /// Abort wizard.
    /// </summary>
    public virtual void AbortWizard()
    {
      // Abort and Finish both raise WizardFinished and differ only in the Result value; with no
      // subscribers nothing happens.
      if (this.WizardFinished != null)
      {
        this.WizardFinished(this, new WizardEventArgs(WizardReturnResult.Aborted));
      }
    }

    /// <summary>
    /// Return to wizard.
    /// </summary>
    public virtual void ReturnToWizard()
    {
      // Going back to the interaction pane clears the other toggles and restores the navigation
      // buttons through the toggle setter.
      this.InteractionToggleChecked = true;
    }

    /// <summary>
    /// Finish wizard.
    /// </summary>
    public virtual void FinishWizard()
    {
      if (this.WizardFinished != null)
      {
        this.WizardFinished(this, new WizardEventArgs(WizardReturnResult.Finished));
      }
    }
  }
}
