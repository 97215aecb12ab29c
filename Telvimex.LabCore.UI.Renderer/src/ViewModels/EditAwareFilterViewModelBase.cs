using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;
using Telvimex.LabCore.UI.Renderer.Favorites;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using System.ComponentModel.Composition;

namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    /// <summary>
    /// Filter ViewModel which supports edit-aware scenario.
    /// </summary>
    public abstract class EditAwareFilterViewModelBase : EditAwareViewModelBase, IFilterViewModel
    {
        private string filterViewId;

        #region Binding properties

        /// <summary>
        /// Gets or sets the view ID of filter view which is associated with current filter view model instance.
        /// </summary>
        /// <remarks>
        /// Changing current property will update the breadcrumb automatically.
        /// </remarks>
        [Parameter(IncludeInFavorite = true)]
        public string FilterViewId
        {
            get { return filterViewId; }
            set
            {
                filterViewId = value;
                // The change is raised before the header update, so listeners see the new id even
                // if localizing fails.
                OnPropertyChanged(() => FilterViewId);
                // The header shows the localized name of the new id; a null or empty localized
                // name clears the suffix through UpdateAdditionalHeaderText.
                UpdateAdditionalHeaderText(LocalizeFilterName(filterViewId));
            }
        }

        #endregion

        #region IPanel Members

        /// <summary>
        /// Returns <see cref="FilterFavoriteContext"/>.
        /// </summary>
        public override IFavoriteContext FavoriteContext
        {
            get
            {
                // A new context is made on each read and wraps this view model, so it reflects the
                // current filter values when used.
                return new FilterFavoriteContext(this);
            }
        }

        #endregion

        #region IFilterViewModel Members

        /// <summary>
        /// Updates the additional header text of the breadcrumb.
        /// </summary>
        public virtual void UpdateAdditionalHeaderText(string text)
        {
            // A null or empty text sets the header to null rather than an empty pair of brackets;
            // otherwise "Blood" becomes " (Blood)", with a leading space so it can follow the base
            // title.
            Panel.Breadcrumb.AdditionalHeaderText = !string.IsNullOrEmpty(text)
                                                        ? string.Format(CultureInfo.InvariantCulture, " ({0})", text)
                                                        : null;
        }

        #endregion

        /// <summary>
        /// Standarliese the filter name for application.
        /// </summary>
        /// <returns>Standardlized filter name.</returns>
        protected string LocalizeFilterName(string viewIdOfFilter)
        {
            // The attribute is looked up on the runtime type, so a subclass's own
            // PredefinedFilterViewNames attribute is used; it may be null when the subclass has
            // none.
            var attribute = GetType().GetCustomAttribute<PredefinedFilterViewNamesAttribute>();
            return FilterViewModelBaseHelper.LocalizeFilterName(viewIdOfFilter, attribute);
        }
    }
}
