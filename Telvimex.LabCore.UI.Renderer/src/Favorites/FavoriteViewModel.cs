/*
 * Wraps a FavoriteModel for binding: model-backed properties write through to the model and raise
 * change notifications only when the value differs, while the creating and deleting flags live on
 * the view model alone. Display text and the navigation request are not stored but recomputed from
 * Target through the injected services on every read, which is why a Target change also notifies
 * them. Each instance gets its own hotspot id, and Clone copies the model and pending flags into a
 * new instance.
 */
using System;
using System.Linq.Expressions;
using Telvimex.LabCore.ComponentModel;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    using UI.Navigation;

    public class FavoriteViewModel : ObservableObject
    {
        private readonly FavoriteModel model;
        private readonly string hotspotId;
        private readonly IFavoriteLocalizationService localizationService;
        private readonly IFavoriteNavigationRequestFactory requestFactory;
        private bool isDeleting;
        private bool isCreating;

        public FavoriteViewModel(IFavoriteLocalizationService localizationService, IFavoriteNavigationRequestFactory requestFactory, FavoriteModel model)
        {
            Guard.ArgumentIsNotNull(localizationService, () => localizationService);
            Guard.ArgumentIsNotNull(requestFactory, () => requestFactory);
            Guard.ArgumentIsNotNull(model, () => model);
            this.localizationService = localizationService;
            this.requestFactory = requestFactory;
            this.model = model;
            // A new GUID per instance, so clones and view models built over the same model each
            // get a distinct hotspot id.
            hotspotId = Guid.NewGuid().ToString();
        }

        public FavoriteViewModel(IFavoriteLocalizationService localizationService, IFavoriteNavigationRequestFactory requestFactory) : this(localizationService, requestFactory, new FavoriteModel())
        {
        }

        public FavoriteModel Model
        {
            get { return model; }
        }

        public FavoriteTarget Target
        {
            get { return model.Target; }
            set 
            {   
                // The static Equals handles a null current or new target without a null reference.
                if (!Equals(model.Target, value))
                {
                    model.Target = value;

                    OnPropertyChanged(() => Target);
                    // DisplayText and Request have no backing fields and are derived from Target,
                    // so bindings must be told to re-read them.
                    OnPropertyChanged(() => DisplayText);
                    OnPropertyChanged(() => Request);
                }
            }
        }

        public bool IsPrivate
        {
            get { return model.IsPrivate; }
            set
            {
                if (model.IsPrivate != value)
                {
                    model.IsPrivate = value;

                    OnPropertyChanged(() => IsPrivate);
                }
            }
        }
        
        public DateTime CreationTimestamp
        {
            get { return model.CreationTimestamp; }
            set
            {
                if (model.CreationTimestamp != value)
                {
                    model.CreationTimestamp = value;

                    OnPropertyChanged(() => CreationTimestamp);
                }
            }
        }

        public bool IsNew
        {
            get { return Model.IsNew; }
            set
            {
                if (Model.IsNew != value)
                {
                    Model.IsNew = value;

                    OnPropertyChanged(() => IsNew);
                }
            }
        }
        
        public string Description
        {
            get { return Model.Description; }
            set
            {
                if (Model.Description != value)
                {
                    Model.Description = value;

                    OnPropertyChanged(() => Description);
                }
            }
        }

        public bool IsDeleting
        {
            get { return isDeleting; }
            internal set
            {
                // Unlike the model-backed setters, these flags notify on every assignment, even
                // when the value is unchanged, and also refresh IsNotPending.
                isDeleting = value;

                OnPropertyChanged(() => IsDeleting);
                OnPropertyChanged(() => IsNotPending);
            }
        }

        public bool IsCreating
        {
            get { return isCreating; }
            internal set
            {
                isCreating = value;

                OnPropertyChanged(() => IsCreating);
                OnPropertyChanged(() => IsNotPending);
            }
        }

        public RequestData Request
        {
            // A new request is created from the current Target on every read; nothing is cached.
            get { return requestFactory.CreateRequest(Target); }
        }

        public string HotspotId
        {
            get { return hotspotId; }
        }

        public string DisplayText
        {
            get { return localizationService.GetDisplayText(Target); }
        }

        public bool IsNotPending
        {
            // True only when neither operation is pending; for example IsCreating true with
            // IsDeleting false gives false.
            get { return !IsCreating && !IsDeleting; }
        }

        public virtual FavoriteViewModel Clone()
        {
            // The new instance takes the cloned model and the current pending flags, but its own
            // constructor assigns a fresh HotspotId.
            return new FavoriteViewModel(localizationService, requestFactory, model.Clone()) { IsCreating = IsCreating, IsDeleting = IsDeleting };
        }
    }
}
