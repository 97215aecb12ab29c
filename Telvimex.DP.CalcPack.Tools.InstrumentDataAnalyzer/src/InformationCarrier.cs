using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.Common.Extension;
using Telvimex.DP.CalcPack.Common.PlateLayout;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer
{
    /// <summary>
    /// A container class to hold PositionID and Filter
    /// </summary>
    public class InformationCarrier
    {
        #region public static methods
        /// <summary>
        /// Returns the given list in individually splitted entries
        /// </summary>
        /// <param name="specimenInfo"></param>
        /// <param name="positionKey"></param>
        /// <returns>An array of entries inbetween the range</returns>
        public static IEnumerable<InformationCarrier> SplitPosition(IDictionary<string, string> specimenInfo, string positionKey)
        {
            // This curve and its parameter count are not used further.
            var curve = new RdfInputSet();
            var x = curve.Parameters.Parameters.Count();

            // The position key must be present, otherwise First throws InvalidOperationException.
            var posDuple = specimenInfo.First(r=>r.Key == positionKey);

                // Split compound positions in rdf to single wells
            var res = new List<InformationCarrier>();
            var parsedPositions = new List<int>();

            var ordering = H12PlateMapping.GetOrderingStyle(posDuple.Value);

            var currentPos = posDuple.Value.Split(ordering.Separator).ToList();

            // G192 values are "position, filter" pairs, so one carrier is produced with the second
            // part as filter.
            if (ordering.OrderingStyle == OrderingStyle.G192)
            {
                res.Add(new InformationCarrier() { Filter = currentPos.ElementAt(1).ParseToInt32(), Position = currentPos.First() });
            }
            else
            {
                if (ordering.OrderingStyle == OrderingStyle.XYCoordinate || ordering.OrderingStyle == OrderingStyle.H12)
                {
                    // For XY and H12 a two-ended range such as A1 and A4 is expanded: the ends
                    // become numbers and every position strictly between them is appended after
                    // the two ends, giving A1, A4, A2, A3; fewer than two parts throws.
                    currentPos.ForEach(r => parsedPositions.Add(H12PlateMapping.ToNumeric(r, ordering.OrderingStyle)));
                        // Convert to numeric position for splitting inbetween range

                    for (var i = parsedPositions[0] + 1; i < parsedPositions[1]; i++)
                    {
                            // Split Range
                        currentPos.Add(H12PlateMapping.ToAlphanumeric(i, ordering.OrderingStyle)); // Convert alphanumerisch
                    }
                }
                // Ranged and plain positions carry no filter.
                currentPos.ForEach(position => res.Add(new InformationCarrier() { Filter = default(int?), Position = position }));
            }

            return res;
        }
        #endregion

        #region public Fields
        /// <summary>
        /// Gets or sets PositionId property.
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// Gets or sets Filter property.
        /// </summary>
        public int? Filter { get; set; }
        #endregion

    }
}
