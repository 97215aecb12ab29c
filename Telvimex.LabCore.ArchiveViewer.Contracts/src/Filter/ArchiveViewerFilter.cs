namespace Telvimex.LabCore.ArchiveViewer.Contracts.Filter
{
    using System.Collections.Generic;
    using Telvimex.LabCore.Filter;

    /// <summary>
    /// Filter class designed specifically for the Archive Viewer.
    /// </summary>
    public class ArchiveViewerFilter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveViewerFilter"/> class.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public ArchiveViewerFilter(SearchFilter filter)
        {
            Guard.ArgumentIsNotNull(filter, () => filter);

            this.SearchFilter = filter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveViewerFilter"/> class.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public ArchiveViewerFilter(FilterCriteria filter)
        {
            // Each constructor sets only one of the two filters, so exactly one is non-null unless
            // a setter changes that later.
            Guard.ArgumentIsNotNull(filter, () => filter);

            this.FilterCriteria = filter;
        }

        /// <summary>
        /// Gets or sets the filter search.
        /// </summary>
        public SearchFilter SearchFilter { get; set; }

        /// <summary>
        /// Gets or sets the filter criteria.
        /// </summary>
        public FilterCriteria FilterCriteria { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has search filter.
        /// </summary>
        public bool HasSearchFilter
        {
            get { return this.SearchFilter != null; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has filter criteria.
        /// </summary>
        public bool HasFilterCriteria
        {
            get { return this.FilterCriteria != null; }
        }

        /// <summary>
        /// Gets the where content.
        /// </summary>
        /// <param name="knownColumns">The known columns in schema of database.</param>
        /// <param name="metadata">The field metadata.</param>
        /// <returns>The string of where content.</returns>
        public string WhereContent(IEnumerable<string> knownColumns, IEnumerable<Telvimex.LabCore.Filter.FieldMetadata> metadata)
        {
            string whereContent = null;

            if (this.HasSearchFilter)
            {
                // A search filter comes before filter criteria. When neither is set,
                // FilterCriteria is null and the extension method throws.
                whereContent = this.SearchFilter.WhereContent(knownColumns, metadata);
            }
            else
            {
                whereContent = this.FilterCriteria.GetWhereContent();
            }

            return whereContent;
        }

        /// <summary>
        /// Gets the sort content.
        /// </summary>
        /// <value> The sort content.</value>
        public string SortContent
        {
            get
            {
                string sortContent = null;

                if (this.HasFilterCriteria)
                {
                    // Only filter criteria produce a sort, so a search-filter-only instance always
                    // returns null.
                    sortContent = this.FilterCriteria.GetSortContent();
                }

                return sortContent;
            }
        }
    }
}
