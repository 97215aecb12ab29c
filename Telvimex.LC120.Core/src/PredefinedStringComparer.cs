namespace Telvimex.LC120.Core
{
    using System;
    using System.Collections.Generic;

    /// <summary>Allows to sort strings using predefined order of comparison.</summary>
    public class PredefinedStringComparer : IComparer<string>
    {
        /// <summary>The string comparison predefined ordering.</summary>
        private IList<string> orderDefinition;

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedStringComparer"/> class.
        /// </summary>
        /// <param name="orderDefinition">The order definition. Predefined list of values to compare.</param>
        public PredefinedStringComparer(IList<string> orderDefinition)
        {
            if (orderDefinition == null)
            {
                throw new ArgumentNullException("orderDefinition");
            }

            // The list is kept by reference, so later changes to it alter the ordering.
            this.orderDefinition = orderDefinition;
        }

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// If both string are not defined in order definition collection - the comparison method returns 0.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>A signed integer that indicates the relative values of x and y, as shown in the following table.</returns>
        public int Compare(string x, string y)
        {
            // IndexOf uses default string equality, so the match is case-sensitive. A string that
            // is not in the list sorts after every listed string and compares equal to other unlisted ones.
            int xDefinition = this.orderDefinition.IndexOf(x);
            int yDefinition = this.orderDefinition.IndexOf(y);
            int result = 0;

            if (xDefinition != -1 && yDefinition != -1)
            {
                result = xDefinition.CompareTo(yDefinition);
            }
            else if (xDefinition != -1 || yDefinition != -1)
            {
                result = xDefinition == -1 ? 1 : -1;
            }

            return result;
        }
    }
}
