using Telvimex.LabCore.UI.Controls;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;
using Telvimex.LabCore.UI.Renderer.Favorites;
using System;
using System.Globalization;

namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    /// <summary>
    /// ViewModel for FilterViewModel
    /// </summary>
    public abstract class FilterViewModelBase : ViewModelBase, IFilterViewModel
    {
        private string filterViewId;

        /// <summary>
        /// Gets or sets the id of the filter view this viewmodel belongs to.
        /// </summary>
        /// <value>
        /// The filter id of the filter this viewmodel belongs to; or <c>Null</c> for the
        /// default viewmodel.
        /// </value>
        [Parameter(IncludeInFavorite = true)]
        public string FilterViewId
        {
            get { return this.filterViewId; }
            set
            {
                this.filterViewId = value;
                OnPropertyChanged(() => this.FilterViewId);
                // The header is rebuilt on every assignment, so clearing the id also clears the
                // breadcrumb suffix.
                UpdateAdditionalHeaderText(this.LocalizeFilterName(this.filterViewId));
            }
        }

        /// <summary>
        /// Gets the favorite context.
        /// </summary>
        public override IFavoriteContext FavoriteContext
        {
            // A new context is created on each read, so it always reflects the current
            // FilterViewId.
            get { return new FilterFavoriteContext(this); }
        }

        /// <summary>
        /// Updates the additional header text.
        /// </summary>
        public virtual void UpdateAdditionalHeaderText(string text)
        {
            if (this.Panel.Breadcrumb != null)
            {
                // Wraps the name in parentheses with a leading space, for example "Batch" becomes
                // " (Batch)"; a null or empty name removes the suffix.
                this.Panel.Breadcrumb.AdditionalHeaderText = !string.IsNullOrEmpty(text)
                    ? string.Format(CultureInfo.InvariantCulture, " ({0})", text)
                    : null;
            }
        }

        /// <summary>
        /// Localize the name define by external filter
        /// </summary>
        protected string LocalizeFilterName(string viewIdOfFilter)
        {
            // Reads the attribute from the runtime type, so a derived view model can supply its
            // own resource names.
            PredefinedFilterViewNamesAttribute attribut = GetType().GetCustomAttribute<PredefinedFilterViewNamesAttribute>();
            return FilterViewModelBaseHelper.LocalizeFilterName(viewIdOfFilter, attribut);
        }


        public override void OnNavigatedTo()
        {
            base.OnNavigatedTo();

            //Reset the BreadCrumb text
            this.UpdateAdditionalHeaderText(this.LocalizeFilterName(this.filterViewId));
        }
    }


    public static class FilterViewModelBaseHelper
    {
        /// <summary>
        /// Localize the name define by external filter
        /// </summary>
        public static string LocalizeFilterName(string filterViewId, PredefinedFilterViewNamesAttribute predefinedFilterNames)
        {
            string result = null;
            if (!string.IsNullOrEmpty(filterViewId))
            {
                // An id that is exactly the bare prefix does not match here and yields null.
                if (IsValidExteralFilterName(filterViewId))
                {
                    //Defaul value
                    var externalFilterName = filterViewId.Substring("cui:filter:external:".Length);

                    if (predefinedFilterNames != null)
                    {
                        // With prefix "F_" and id "cui:filter:external:Batch", the resource key is
                        // "F_Batch"; if that key is missing, "Batch" is shown unchanged.
                        var resourceManager = new System.Resources.ResourceManager(predefinedFilterNames.ResourceType);
                        result = resourceManager.GetString((predefinedFilterNames.Prefix ?? string.Empty) + externalFilterName) ?? externalFilterName;
                    }
                    else
                    {
                        result = externalFilterName;
                    }
                }
                else if (filterViewId.Equals("cui:filter:builtin:custom"))
                {
                    result = UIResources.FilterCustomView;
                }
            }
            return result;
        }


        private static bool IsValidExteralFilterName(string filterViewId)
        {
            return filterViewId.StartsWith("cui:filter:external:", StringComparison.Ordinal) &&
                filterViewId.Length > "cui:filter:external:".Length;
        }
    }
}
