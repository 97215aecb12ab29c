namespace Telvimex.LabCore.Filter
{
    using System.Collections.Generic;

    /// <summary>
    /// Event Args Class used in OnFilterRetrived event.
    /// </summary>
    public class FilterRetrievedArgs
    {
        /// <summary>
        /// Instantiates new FilterRetrievedArgs.
        /// </summary>
        /// <param name="filterCriteriaDictionary">The filter criteria dictionary.</param>
        public FilterRetrievedArgs(Dictionary<string, FilterCriteria> filterCriteriaDictionary)
        {
            // The dictionary is kept by reference, so later changes to it are seen through this
            // property.
            this.FilterCriteriaDictionary = filterCriteriaDictionary;
        }

        /// <summary>
        /// The Filter Criteria retrieved associated with the view.
        /// </summary>
        public Dictionary<string, FilterCriteria> FilterCriteriaDictionary
        {
            get;
            private set;
        }
    }
}
