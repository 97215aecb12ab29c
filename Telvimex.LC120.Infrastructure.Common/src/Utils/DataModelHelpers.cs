using System.Collections.Generic;
using System.Linq;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Common.Utils
{
    /// <summary>
    /// Helpers methods for data model logic.
    /// </summary>
    public static class DataModelHelpers
    {
        #region Extensions

        /// <summary>
        /// Filters the data points by remove specified number of points between two used points.
        /// </summary>
        /// <param name="doublePoints">Points to filter.</param>
        /// <param name="pointsToLeaveOut">Number of points to leave out.</param>
        /// <returns>Filtered collection of points.</returns>
        public static IEnumerable<DoublePoint> FilterDataPoints(this IEnumerable<DoublePoint> doublePoints, int pointsToLeaveOut)
        {
            IEnumerable<DoublePoint> filteredDataPoints;
            // A null input is returned as null, and zero returns the same sequence without copying
            // it.
            if (doublePoints == null || pointsToLeaveOut == 0)
            {
                filteredDataPoints = doublePoints;
            }
            else
            {
                var newList = new List<DoublePoint>();
                var points = doublePoints.ToArray();

                // Keeps every (pointsToLeaveOut + 1)-th point starting with the first. With 10
                // points and pointsToLeaveOut 2 the step is 3, giving indexes 0, 3, 6 and 9. The
                // last point is kept only when its index falls on a step.
                for (int i = 0; i < points.Length; i += pointsToLeaveOut + 1)
                {
                    newList.Add(points[i]);
                }

                filteredDataPoints = newList;
            }

            return filteredDataPoints;
        }

        #endregion
    }
}
