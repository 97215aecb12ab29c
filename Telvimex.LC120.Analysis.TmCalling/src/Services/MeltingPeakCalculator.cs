/*
 * Finds the X of the point with the largest positive Y inside a rectangular mark area. It returns
 * that X only when the point is a strict local maximum against both of its array neighbours;
 * otherwise, or when either argument is null, it returns null.
 */
using Telvimex.LC120.Analysis.TmCalling.Services;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using System;

namespace Telvimex.LC120.Analysis.TmCalling.Services
{
    public class MeltingPeakCalculator : IMeltingPeakCalculator
    {
        public double? CalculateMeltingPeak(DoublePoint[] points, MarkArea peakArea)
        {
            double? meltingPeak = null;
            if (points != null && peakArea != null)
            {
                int maxIndex = 0;
                for (int i = 0; i < points.Length; i++)
                {
                    if (points[i].X > 0
                        && points[i].Y > 0
                        && points[i].X >= peakArea.XMin
                        && points[i].X <= peakArea.XMax
                        && points[i].Y >= peakArea.YMin
                        && points[i].Y <= peakArea.YMax)
                    {
                        // Index 0 doubles as "nothing found yet", so the next qualifying point
                        // always replaces it; when later points tie with the maximum, the earliest
                        // is kept.
                        if (maxIndex > 0)
                        {
                            if (Math.Abs(points[maxIndex].Y) < Math.Abs(points[i].Y))
                            {
                                maxIndex = i;
                            }
                        }
                        else
                        {
                            maxIndex = i;
                        }
                    }
                }

                // A peak needs a neighbour on each side; an empty array or no matching point also
                // leaves maxIndex at 0.
                if (maxIndex == 0 || maxIndex == points.Length - 1)
                {
                    return null;
                }

                // Neighbours need not lie in the area. Example: Y = 1, 3, 5, 4, all inside, gives
                // maxIndex 2; 3 and 4 are below 5, so the X of point 2 is returned.
                if (Math.Abs(points[maxIndex - 1].Y) < Math.Abs(points[maxIndex].Y) && Math.Abs(points[maxIndex + 1].Y) < Math.Abs(points[maxIndex].Y))
                {
                    meltingPeak = points[maxIndex].X;
                }
                else
                {
                    return null;
                }
            }
            return meltingPeak;
        }
    }
}
