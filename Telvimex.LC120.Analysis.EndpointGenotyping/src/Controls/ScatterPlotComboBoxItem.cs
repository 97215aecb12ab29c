using System;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    /// <summary>
    /// Combo box item
    /// </summary>
    public class ScatterPlotComboBoxItem
    {
        /// <summary>
        /// Display name in the scatter plot combination configuration user interface
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gene Name
        /// </summary>
        public string GeneName { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            var result = false;

            if (obj is ScatterPlotComboBoxItem)
            {
                ScatterPlotComboBoxItem item = obj as ScatterPlotComboBoxItem;

                // Only GeneName decides equality; two items with different DisplayName but the
                // same GeneName are the same, so list lookups and selection treat them as one.
                if (item.GeneName == this.GeneName)
                {
                    result = true;
                }
            }
            else
            {
                // Any other object, including null, falls back to reference equality, which is
                // always false here.
                result = base.Equals(obj);
            }

            return result;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hash only GeneName so items that compare equal hash alike; a null GeneName hashes to
            // 0, matching Equals, where two null names count as equal.
            return this.GeneName != null ? this.GeneName.GetHashCode() : 0;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // The combo box shows this text; a null DisplayName returns null.
            return this.DisplayName;
        }
    }
}
