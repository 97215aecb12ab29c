namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// The <see cref="IFilterAuthorizer"/> determines what permissions, if any, the current user has around filters.
    /// </summary>
    public class FilterAuthorizer : IFilterAuthorizer
    {
        // SUMMARY: The default authorizer does not allow the current user to modify global views.

        /// <summary>
        /// Gets a value indicating whether the current user can modify "All Global Views".
        /// </summary>
        /// <value>
        /// <c>true</c> if the current user can modify global views; otherwise, <c>false</c>.
        /// </value>
        public bool CanModifyGlobalViews
        {
            // This always returns false, so callers using this implementation can never modify
            // global views.
            get
            {
                return false;
            }
        }
    }
}
