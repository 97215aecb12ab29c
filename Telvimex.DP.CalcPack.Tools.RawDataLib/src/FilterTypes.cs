namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// Collection of excitation and emission filter types.
    /// </summary>
    [Serializable]
    public class FilterTypes
    {
        /// <summary>
        /// Emission filters
        /// </summary>
        private readonly Dictionary<int, Filter> emissionFilters;

        /// <summary>
        /// Excitation filters
        /// </summary>
        private readonly Dictionary<int, Filter> excitationFilters;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterTypes"/> class.
        /// Create new instance.
        /// </summary>
        public FilterTypes()
        {
            excitationFilters = new Dictionary<int, Filter>();
            emissionFilters = new Dictionary<int, Filter>();
        }

        /// <summary>
        /// List of excitation filters.
        /// </summary>
        /// <value>Filter items.</value>
        [XmlArray(IsNullable = false)]
        [XmlArrayItem(IsNullable = false)]
        public Filter[] ExcitationFilters
        {
            // The getter returns a fresh copy of the values on every call, so writing into the
            // array never reaches the stored filters.
            get { return Utilities<Filter>.ConvertToArray(excitationFilters); }

            set
            {
                // A set replaces the whole collection, and a null value leaves it empty.
                excitationFilters.Clear();

                if (value != null)
                {
                    foreach (Filter filter in Utilities<Filter>.Convert(value))
                    {
                        // Filters are keyed by Id, so a repeated Id in the XML throws
                        // ArgumentException after the existing filters have already been cleared.
                        excitationFilters.Add(filter.Id, filter);
                    }
                }
            }
        }

        /// <summary>
        /// List of emission filters.
        /// </summary>
        /// <value>Filter items.</value>
        [XmlArray(IsNullable = false)]
        [XmlArrayItem(IsNullable = false)]
        public Filter[] EmissionFilters
        {
            get { return Utilities<Filter>.ConvertToArray(emissionFilters); }
            set
            {
                emissionFilters.Clear();

                if (value != null)
                {
                    foreach (Filter filter in Utilities<Filter>.Convert(value))
                    {
                        // Emission filters follow the same rule: a duplicate Id throws, and the
                        // earlier clear has already emptied the collection.
                        emissionFilters.Add(filter.Id, filter);
                    }
                }
            }
        }

        /// <summary>
        /// Add an emission filter.
        /// </summary>
        /// <param name="filter">
        /// Filter object
        /// </param>
        public void AddEmissionFilter(Filter filter)
        {
            if (filter != null)
            {
                // A null filter is ignored, and an Id that is already present throws.
                emissionFilters.Add(filter.Id, filter);
            }
        }
        
        /// <summary>
        /// Add an excitation filter.
        /// </summary>
        /// <param name="filter">
        /// Filter object
        /// </param>
        public void AddExcitationFilter(Filter filter)
        {
            if (filter != null)
            {
                // A null filter is ignored, and an Id that is already present throws.
                excitationFilters.Add(filter.Id, filter);
            }
        }

        /// <summary>
        /// Get Emission filter Details
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        /// Data objects
        /// </returns>
        public Filter EmissionFilter(int id)
        {
            return GetFilter(filters: emissionFilters, id: id);
        }

        /// <summary>
        /// Get Excitation filter Details
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        /// Data objects
        /// </returns>
        public Filter ExcitationFilter(int id)
        {
            return GetFilter(filters: excitationFilters, id: id);
        }

        /// <summary>
        /// Gets the emission filter by id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>First emission filter which has id matching
        /// to passed in argument, else null</returns>
        public Filter GetEmissionFilterById(int id)
        {
            // The getter never returns null, so this branch does not run; the lookup below scans a
            // freshly built array rather than the dictionary.
            if (EmissionFilters == null)
            {
                return null;
            }
            // Gives the same result as EmissionFilter(id), but does a linear search over a copy
            // instead of a keyed lookup.
            return EmissionFilters.FirstOrDefault(filter => filter.Id == id);
        }

        /// <summary>
        /// Gets the excitation filter by id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        /// First excitation filter which has id matching
        /// to passed in argument, else null
        /// </returns>
        public Filter GetExcitationFilterById(int id)
        {
            if (ExcitationFilters == null)
            {
                return null;
            }
            // Linear search over a copy of the excitation filters; returns null when no filter has
            // this Id.
            return ExcitationFilters.FirstOrDefault(filter => filter.Id == id);
        }

        /// <summary>
        /// Gets the filter.
        /// </summary>
        /// <param name="filters">The filters</param>
        /// <param name="id">The identifier</param>
        /// <returns>Filter</returns>
        private static Filter GetFilter(
            Dictionary<int, Filter> filters, int id)
        {
            // Returns null when the id is missing instead of throwing.
            return Utilities<Filter>.Item(id, filters);
        }
    }
}
