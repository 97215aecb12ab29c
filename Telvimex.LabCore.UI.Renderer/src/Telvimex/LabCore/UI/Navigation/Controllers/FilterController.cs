namespace Telvimex.LabCore.UI.Navigation.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Resources;
    using JetBrains.Annotations;
    using Telvimex.LabCore.Activities;
    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.Filter;

    /// <summary>
    /// Provides controller-level support for filters.
    /// </summary>
    public abstract class FilterController : Controller
    {
        /// <summary>
        /// Gets or sets the filter store to use.
        /// </summary>
        /// <value>
        /// The filter store.
        /// </value>
        [Import]
        public IFilterStore FilterStore { get; set; }

        /// <summary>
        /// Sets the passed filter criteria to the view and requests that the view be rendered.
        /// </summary>
        /// <param name="viewId">The view identifier.</param>
        /// <param name="filterViewId">The view identifier of a filter.</param>
        /// <param name="actionResultFactory">The action result factory.</param>
        /// <returns>The new instance of the <see cref="IActionResult" /> implementation.</returns>
        protected IActionResult FilterView(string viewId, string filterViewId, Func<IActionResult> actionResultFactory)
        {
            Contract.Ensures(Contract.Result<IActionResult>() != null);
            // The filter checks run lazily inside the composite activity, so nothing is validated
            // until that activity is executed.
            return new ActivityResult(this.CreateFilterActivities(viewId, filterViewId, actionResultFactory).AsCompositeActivity());
        }

        /// <summary>
        /// Sets the passed filter criteria to the view and requests that the view be rendered.
        /// </summary>
        /// <param name="viewId">The view identifier.</param>
        /// <param name="filterViewId">The view identifier of a filter.</param>
        /// <returns>
        /// The new instance of the <see cref="IActionResult" /> implementation.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validation is performed within CreateFilterActivities")]
        protected IActionResult FilterView(string viewId, string filterViewId)
        {
            Contract.Ensures(Contract.Result<IActionResult>() != null);
            // The default factory renders the view named by viewId, looked up in action scope; it
            // is only invoked once the filter checks pass.
            return new ActivityResult(this.CreateFilterActivities(viewId, filterViewId, () => this.View(viewId, LookupScope.Action)).AsCompositeActivity());
        }

        private IEnumerable<IActivity> CreateFilterActivities(string viewId, string filterViewId, Func<IActionResult> actionResult)
        {
            // A missing filter id means no filter was requested, so the view renders straight away
            // without touching the store.
            if (string.IsNullOrEmpty(filterViewId))
            {
                yield return Activity.Result(actionResult());
                yield break;
            }

            // The id must carry the external prefix and at least one character after it;
            // "cui:filter:external:" alone is rejected.
            if (!IsValidExteralFilterName(filterViewId))
            {
                yield return Activity.Result(ErrorResult.Create("The format of the filter's identifier is not supported."));
                yield break;
            }

            // FilterStore is filled by MEF import and may be absent; without it the filter cannot
            // be checked, so an error result is returned instead of the view.
            if (this.FilterStore == null)
            {
                yield return Activity.Result(ErrorResult.Create("The view's filter could not be loaded because the filter store is not available."));
                yield break;
            }

            // The short id is the part after the prefix, e.g. "cui:filter:external:Open" gives
            // "Open", and is the key used in the stored criteria.
            var filterShortViewId = filterViewId.Substring("cui:filter:external:".Length);
            var loadCriteriaActivity = new AsyncQueryCallbackActivity<Dictionary<string, StoredFilterCriteria>>(
                c => this.FilterStore.BeginRetrieveFilterCriteria(viewId, c));
            // Yielding the query suspends this sequence until the asynchronous retrieval
            // completes, so Result is only read afterwards.
            yield return loadCriteriaActivity;
            // A failed query is treated the same as a missing filter, so both end in the not-found
            // result.
            if (!loadCriteriaActivity.HasFailed && loadCriteriaActivity.Result.ContainsKey(filterShortViewId))
            {
                yield return Activity.Result(actionResult());
            }
            else
            {
                var notFoundResult = new NotFoundResult()
                {
                    ErrorMessage = string.Format(CultureInfo.InvariantCulture, "The filter {0} was not found for the view {1}", filterShortViewId, viewId),
                    StatusReasonCode = StatusReasonCodes.FilterNotFound
                };
                yield return Activity.Result(notFoundResult);
            }
        }

        /// <summary>
        /// Ordinal comparison keeps the prefix check independent of the current culture.
        /// </summary>
        private static bool IsValidExteralFilterName(string filterViewId)
        {
            return filterViewId.StartsWith("cui:filter:external:", StringComparison.Ordinal)
                && filterViewId.Length > "cui:filter:external:".Length;
        }

        /// <summary>
        /// If the filter view name contains an external name, the correct resource according to
        /// <see cref="PredefinedFilterViewNamesAttribute"/> is loaded for it's localization, otherwise
        /// the filter view name is returned.
        /// </summary>
        /// <param name="filterViewId">The filter view id to localize.</param>
        /// <returns>The localized view name or <c>null</c> if the view name
        /// was not valid.</returns>
        protected string LocalizeFilterName(string filterViewId)
        {
            var attribute = this.GetType().GetCustomAttribute<PredefinedFilterViewNamesAttribute>();
            string localizedViewName = null;

            // Null, empty or non-external ids give null rather than the raw id.
            if (!string.IsNullOrEmpty(filterViewId) && IsValidExteralFilterName(filterViewId))
            {
                string filterShortViewId = filterViewId.Substring("cui:filter:external:".Length);
                if (attribute != null)
                {
                    ResourceManager resourceManager = new ResourceManager(attribute.ResourceType);
                    // The resource key is the optional prefix plus the short id; if no resource
                    // exists, the short id itself is used as the display name.
                    localizedViewName = resourceManager.GetString((attribute.Prefix ?? string.Empty) + filterShortViewId) ?? filterShortViewId;
                }
                else
                {
                    localizedViewName = filterShortViewId;
                }
            }

            return localizedViewName;
        }

        /// <summary>
        /// Gets the navigation display info.
        /// </summary>
        /// <param name="filterViewId">The filter view id.</param>
        /// <param name="navigationDisplayInfo">The navigation display info.</param>
        /// <returns>
        /// The <see cref="NavigationDisplayInfo"/>.
        /// </returns>
        /// <remarks>
        /// A custom navigation display info needs to be returned if it is intended to not use the defaults.
        /// </remarks>
        [NotNull]
        public virtual NavigationDisplayInfo GetNavigationDisplayInfo(string filterViewId, [Resolve] NavigationDisplayInfo navigationDisplayInfo = null)
        {
            // Without a resolved instance a fresh one is created, so the result is never null as
            // the NotNull contract requires.
            navigationDisplayInfo = navigationDisplayInfo ?? new NavigationDisplayInfo();
            navigationDisplayInfo.AdditionalDisplayText = this.LocalizeFilterName(filterViewId);
            return navigationDisplayInfo;
        }
    }
}
