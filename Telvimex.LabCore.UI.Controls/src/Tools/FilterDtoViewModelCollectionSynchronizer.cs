using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Telvimex.LabCore.UI.Controls.Tools
{
  /// <summary>
  /// Implements a synchronizer for a DTO collection (which can be e.g. used in a DataGrid)
  /// and a view model collection (which can be used in controls that are linked to the DTO
  /// collection through a DataGrid).
  /// </summary>
  /// <typeparam name="TDtoCollection">The type of the DTO collection.</typeparam>
  /// <typeparam name="TDto">The type of the DTO.</typeparam>
  /// <typeparam name="TViewModel">The type of the view model.</typeparam>
  internal class FilterDtoViewModelCollectionSynchronizer<TDtoCollection, TDto, TViewModel> where TDtoCollection : class, ICollection<TDto>, INotifyCollectionChanged where TDto : class where TViewModel : class
  {
    /// <summary>
    /// Occurs when the collection has been changed.
    /// </summary>
    public event EventHandler<SynchronizedCollectionEventArgs> SynchronizedCollectionChanged;

    /// <summary>
    /// The convert DTO to view model function
    /// </summary>
    private readonly Func<TDto, TViewModel> convertDtoToViewModel;

    /// <summary>
    /// The convert view model to DTO function
    /// </summary>
    private readonly Func<TViewModel, TDto> convertViewModelToDto;
    /// <summary>
    /// The predicate to filter the view model items
    /// </summary>
    private readonly Predicate<TViewModel> itemFilterPredicate;

    /// <summary>
    /// The collection of DTOs
    /// </summary>
    private TDtoCollection collectionDto;

    /// <summary>
    /// The collection of view models
    /// </summary>
    private ObservableCollection<TViewModel> collectionVm;

    /// <summary>
    /// Initializes a new instance of the <see cref="FilterDtoViewModelCollectionSynchronizer{TDtoCollection, TDto, TViewModel}"/> class.
    /// </summary>
    /// <param name="collectionDto">The collection of DTOs.</param>
    /// <param name="collectionVm">The collection of view models.</param>
    /// <param name="convertDtoToViewModel">The convert DTO to view model function.</param>
    /// <param name="convertViewModelToDto">The convert view model to DTO function.</param>
    /// <param name="itemFilterPredicate">The item filter delegate.</param>
    /// <exception cref="T:System.ArgumentNullException">
    /// Raised when <paramref name="convertDtoToViewModel"/>, <paramref name="convertViewModelToDto"/> or
    /// <paramref name="itemFilterPredicate"/> are null.
    /// </exception>
    public FilterDtoViewModelCollectionSynchronizer(TDtoCollection collectionDto, ObservableCollection<TViewModel> collectionVm, Func<TDto, TViewModel> convertDtoToViewModel, Func<TViewModel, TDto> convertViewModelToDto, Predicate<TViewModel> itemFilterPredicate)
    {
      // The converters and the filter are required. Either collection may be null and is only
      // observed once it is set.
      Guard.ArgumentIsNotNull(convertDtoToViewModel, "convertDtoToViewModel");
      Guard.ArgumentIsNotNull(convertViewModelToDto, "convertViewModelToDto");
      Guard.ArgumentIsNotNull(itemFilterPredicate, "itemFilterPredicate");

      this.collectionDto = collectionDto;
      this.collectionVm = collectionVm;

      // attach change notification to DTO collection
      if (this.collectionDto != null)
      {
        // The constructor does not synchronize. Both collections stay as passed until one of them
        // changes or SynchronizeCollections is called.
        this.collectionDto.CollectionChanged += CollectionDtoCollectionChanged;
      }

      // attach change notification to ViewModel collection
      if (this.collectionVm != null)
      {
        this.collectionVm.CollectionChanged += CollectionVmCollectionChanged;
      }

      this.convertDtoToViewModel = convertDtoToViewModel;
      this.convertViewModelToDto = convertViewModelToDto;
      this.itemFilterPredicate = itemFilterPredicate;
    }

    /// <summary>
    /// Gets or sets the DTO collection.
    /// </summary>
    /// <value>The DTO collection.</value>
    public TDtoCollection CollectionDto
    {
      get
      {
        return collectionDto;
      }
      set
      {
        // Assigning the same instance again does nothing and triggers no resync.
        if (!ReferenceEquals(collectionDto, value))
        {
          if (collectionDto != null)
          {
            collectionDto.CollectionChanged -= CollectionDtoCollectionChanged;
          }

          collectionDto = value;

          if (collectionDto != null)
          {
            collectionDto.CollectionChanged += CollectionDtoCollectionChanged;
          }

          // A new DTO collection is the source here: the view model collection is rebuilt from it.
          SynchronizeDtoToViewModel();
        }
      }
    }

    /// <summary>
    /// Gets or sets the ViewModel collection.
    /// </summary>
    /// <value>The ViewModel collection.</value>
    public ObservableCollection<TViewModel> CollectionVm
    {
      get
      {
        return collectionVm;
      }
      set
      {
        if (!ReferenceEquals(collectionVm, value))
        {
          if (collectionVm != null)
          {
            collectionVm.CollectionChanged -= CollectionVmCollectionChanged;
          }

          collectionVm = value;

          if (collectionVm != null)
          {
            collectionVm.CollectionChanged += CollectionVmCollectionChanged;
          }
          // A new view model collection is the source here: the DTO collection is rebuilt from its
          // filtered items.
          SynchronizeViewModelToDto();
        }
      }
    }

    /// <summary>
    /// Called when the ViewModel collection has changed.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
    private void CollectionVmCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Every change, whatever its kind, fully rebuilds the other collection rather than applying
      // the single change.
      SynchronizeViewModelToDto();
    }

    /// <summary>
    /// Called when the DTO collection has changed.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
    private void CollectionDtoCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      SynchronizeDtoToViewModel();
    }

    /// <summary>
    /// Synchronizes the collections (depending on the <see cref="SynchronizedCollectionSynchronizationDirection"/>).
    /// </summary>
    /// <param name="direction">The direction that the collection should be synchronized into.</param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Raised when <paramref name="direction"/> is not a valid direction.
    /// </exception>
    public void SynchronizeCollections(SynchronizedCollectionSynchronizationDirection direction)
    {
        switch (direction)
        {
            case SynchronizedCollectionSynchronizationDirection.DtoToViewModel:
                 SynchronizeDtoToViewModel();
            break;
            case SynchronizedCollectionSynchronizationDirection.ViewModelToDto:
                 SynchronizeViewModelToDto();
            break;
            default:
                // Only the two named directions are accepted. A value cast from any other number
                // throws.
                throw new ArgumentOutOfRangeException("direction");
        }
    }

    /// <summary>
    /// Clears and fills view model collection from the DTO collection.
    /// </summary>
    private void SynchronizeDtoToViewModel()
    {
      if (collectionVm != null)
      {
        // The handler is detached while rebuilding. Otherwise Clear and Add would start a
        // view-model-to-DTO sync that clears the DTO collection while it is being enumerated.
        collectionVm.CollectionChanged -= CollectionVmCollectionChanged;
        collectionVm.Clear();
        
        if (collectionDto != null)
        {
          foreach (var item in collectionDto)
          {
            collectionVm.Add(convertDtoToViewModel(item));
          }
        }

        // there should always be one empty line for the user to fill in new items
        if (collectionVm.Count == 0)
        {
          // convertDtoToViewModel must accept null. For example, an empty DTO collection yields
          // exactly one view model, the blank entry.
          collectionVm.Add(convertDtoToViewModel(null)); 
        }
        // The handler is reattached only after the blank entry is added, so adding it does not
        // write back to the DTOs.
        collectionVm.CollectionChanged += CollectionVmCollectionChanged;

        // Raised on every rebuild, including one that leaves only the blank entry. Nothing is
        // raised when the view model collection is null.
        OnSynchronizedCollectionChanged(new SynchronizedCollectionEventArgs(SynchronizedCollectionSynchronizationDirection.DtoToViewModel));
      }
    }

    /// <summary>
    /// Clears and fills DTO collection from the view model collection.
    /// </summary>
    private void SynchronizeViewModelToDto()
    {
      if (collectionDto != null)
      {
        // Detached for the same reason: Clear and Add must not rebuild the view models from a
        // half-filled DTO collection.
        collectionDto.CollectionChanged -= CollectionDtoCollectionChanged;
        collectionDto.Clear();

        var addedItem = false;

        if (collectionVm != null)
        {
          // View models the predicate rejects stay in the view model collection but get no DTO.
          foreach (var viewModel in collectionVm.Where(vm => itemFilterPredicate(vm)))
          {
            collectionDto.Add(convertViewModelToDto(viewModel));
            addedItem = true;
          }
        }

        // Reattached before the early return, so a sync that adds nothing still leaves the DTO
        // collection observed.
        collectionDto.CollectionChanged += CollectionDtoCollectionChanged;

        // No event is raised when nothing passed the filter, even though the DTO collection was
        // cleared. For example, three view models that are all rejected leave an empty DTO
        // collection and no notification.
        if (!addedItem) return;

        OnSynchronizedCollectionChanged(new SynchronizedCollectionEventArgs(SynchronizedCollectionSynchronizationDirection.ViewModelToDto));
      }
    }

    /// <summary>
    /// Raises the <see cref="SynchronizedCollectionChanged"/> event.
    /// </summary>
    /// <param name="e">The <see cref="SynchronizedCollectionEventArgs"/> instance containing the
    /// event data, e.g. the direction of the synchronization.</param>
    protected void OnSynchronizedCollectionChanged(SynchronizedCollectionEventArgs e)
    {
      // The handler is copied to a local, so an unsubscribe between the null check and the call
      // cannot cause a null invocation.
      var handler = SynchronizedCollectionChanged;
      if (handler != null) handler(this, e);
    }
  }
}
