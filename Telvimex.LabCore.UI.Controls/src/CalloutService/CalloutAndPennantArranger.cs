/*
 * Places a callout rectangle and its pennant (a small pointer shape) next to TargetRect, inside
 * one of several allowed bounding rects. CalculateArrangement drives the work:
 * CalculateCandidateAreas cuts each bounding rect into four areas around the target, and each area
 * is scored by how much of CalloutSize fits in it. The best area goes to the horizontal or
 * vertical arranger, which both use ArrangeInSingleDimension to slide the callout along the edge
 * facing the target. The resulting rect is clipped to that area, and CalculatePennantArrangement
 * then puts the pennant on that edge at the target's center. All inputs are read from properties,
 * so set them before calling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.UI.Controls.Tools;


namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    public class CalloutAndPennantArranger
    {
        public CalloutAndPennantArranger()
        {
            // Defaults are an 8-unit gap between the target and the pennant, and at most 10 units
            // between the callout's near corner and the target center, measured along the edge
            // that carries the pennant.
            DistanceFromTarget = 8;
            PennantDistanceFromCorner = 10;
        }

        /// <summary>
        /// The rect the pennant points at; its center fixes where the pennant sits along the
        /// callout edge.
        /// </summary>
        public Rect TargetRect { get; set; }

        /// <summary>
        /// The preferred callout size; it is never enlarged, only clipped to the chosen area.
        /// </summary>
        public Size CalloutSize { get; set; }

        /// <summary>
        /// Length of the pennant along the callout edge it sits on; this is its width for Top and
        /// Bottom and its height for Left and Right.
        /// </summary>
        public double PennantParallelEdgeWidth { get; set; }

        /// <summary>
        /// Depth of the pennant away from the callout edge; it is added to DistanceFromTarget so
        /// that candidate areas leave room for it.
        /// </summary>
        public double PennantOrthogonalEdgeWidth { get; set; }

        internal double DistanceFromTarget { get; set; }

        /// <summary>
        /// Upper bound on how far the callout's near edge may lie before the target center along
        /// the pennant edge; see ArrangeInSingleDimension.
        /// </summary>
        internal double PennantDistanceFromCorner { get; set; }

        /// <summary>
        /// Both distances equal the gap plus the pennant depth, so a callout flush with a candidate
        /// area's inner edge leaves PennantOrthogonalEdgeWidth for the pennant and
        /// DistanceFromTarget before the target.
        /// </summary>
        private double DistanceX
        {
            get
            {
                return DistanceFromTarget + PennantOrthogonalEdgeWidth;
            }
        }

        private double DistanceY
        {
            get
            {
                return DistanceFromTarget + PennantOrthogonalEdgeWidth;
            }
        }


        internal CalloutAndPennantArrangement CalculateArrangement(IEnumerable<Rect> allowableBoundingRects)
        {
            var center = TargetRect.Center();
            // Candidates arrive in the order of CalculateCandidateAreas; TakeUntil stops pulling
            // them once one holds the whole CalloutSize, so later bounding rects are not examined.
            // The largest area wins and ties go to the lower Priority, and since LINQ ordering is
            // stable, equal entries keep enumeration order. With no bounding rects there are no
            // candidates, and First throws.
            var bestArea = CalculateCandidateAreas(allowableBoundingRects)
                .Select(areaInfo => new CandidateAreaInfo
                {
                    AllowableCalloutArea = areaInfo,
                    CalloutSize = CalculateActualCalloutSize(areaInfo.Rect.Size),
                    Alignment = areaInfo.Alignment,
                })
                .TakeUntil(s => s.CalloutSize == CalloutSize)
                .OrderByDescending(s => s.CalloutSize.Width * s.CalloutSize.Height)
                .ThenBy(s => s.AllowableCalloutArea.Priority)
                .First();

            FullCalloutArrangement arrangement;
            // Top and Bottom pennants sit on a horizontal edge, so the callout slides along X;
            // Left and Right pennants make it slide along Y.
            switch (bestArea.Alignment)
            {
                case PennantEdgeAlignment.Bottom:
                case PennantEdgeAlignment.Top:
                    arrangement = CalculateHorizontalCalloutArrangement(bestArea, center);
                    break;

                case PennantEdgeAlignment.Left:
                case PennantEdgeAlignment.Right:
                    arrangement = CalculateVerticalCalloutArrangement(bestArea, center);
                    break;

                default:
                    throw new InvalidOperationException();
            }
            
            // The arrangers size the callout from the full CalloutSize, so it can overhang a small
            // area; Intersect clips this local copy to the area and leaves Rect.Empty if the two
            // do not overlap.
            var calloutRect = arrangement.Rect;
            calloutRect.Intersect(bestArea.AllowableCalloutArea.Rect);

            // The pennant is placed from the unclipped rect.
            var pennant = CalculatePennantArrangement(bestArea, arrangement);

            return new CalloutAndPennantArrangement
            {
                CalloutArrangement = calloutRect,
                PennantArrangement = pennant,
            };
        }

        /// <summary>
        /// One side of a bounding rect where the callout may go, with the pennant edge that side
        /// needs and a rank where lower wins ties.
        /// </summary>
        private struct AllowableCalloutArea
        {
            public Rect Rect { get; set; }

            public PennantEdgeAlignment Alignment { get; set; }

            public int Priority { get; set; }
        }

        /// <summary>
        /// Example: TargetRect (100,100,50,20), DistanceFromTarget 8, PennantOrthogonalEdgeWidth 6,
        /// bounding rect (0,0,400,300). The gap of 14 gives Top y 134..300, Bottom y 0..86, Left x
        /// 164..400 and Right x 0..86, each spanning the full other dimension. Math.Min and
        /// Math.Max pin the inner edge to the bounding rect, so a target near or past its edge
        /// gives a zero-thick area rather than one flipped to the wrong side.
        /// </summary>
        private IEnumerable<AllowableCalloutArea> CalculateCandidateAreas(IEnumerable<Rect> allowableBoundingRects)
        {
            // The above and below areas of a bounding rect share one priority and its side areas
            // take the next, so bounding rect n gets 2n and 2n+1. Vertical placement beats side
            // placement, and earlier rects beat later ones.
            var priority = 0;
            foreach (var boundingRect in allowableBoundingRects)
            {
                // Alignment names the callout edge that carries the pennant: Top means the callout
                // lies below the target.
                yield return new AllowableCalloutArea
                {
                    Rect = new Rect(new Point(boundingRect.X, Math.Min(TargetRect.Bottom + DistanceY, boundingRect.Bottom)), new Point(boundingRect.Right, boundingRect.Bottom)),
                    Alignment = PennantEdgeAlignment.Top,
                    Priority = priority,
                };

                yield return new AllowableCalloutArea
                {
                    Rect = new Rect(new Point(boundingRect.X, boundingRect.Y), new Point(boundingRect.Right, Math.Max(TargetRect.Top - DistanceY, boundingRect.Y))),
                    Alignment = PennantEdgeAlignment.Bottom,
                    Priority = priority,
                };

                priority++;
                
                yield return new AllowableCalloutArea
                {
                    Rect = new Rect(new Point(Math.Min(TargetRect.Right + DistanceX, boundingRect.Right), boundingRect.Y), new Point(boundingRect.Right, boundingRect.Bottom)),
                    Alignment = PennantEdgeAlignment.Left,
                    Priority = priority,
                };
                
                yield return new AllowableCalloutArea
                {
                    Rect = new Rect(new Point(boundingRect.X, boundingRect.Y), new Point(Math.Max(TargetRect.Left - DistanceX, boundingRect.X), boundingRect.Bottom)),
                    Alignment = PennantEdgeAlignment.Right,
                    Priority = priority,
                };

                priority++;
            }
        }


        /// <summary>
        /// Clamps each dimension separately; for example, CalloutSize 200x100 in a 400x86 area
        /// gives 200x86. The result is used only to score candidates.
        /// </summary>
        private Size CalculateActualCalloutSize(Size availableSize)
        {
            var callout = CalloutSize;
            return new Size(
                Math.Min(callout.Width, availableSize.Width),
                Math.Min(CalloutSize.Height, availableSize.Height));
        }

        private PennantArrangement CalculatePennantArrangement(
            CandidateAreaInfo bestArea,
            FullCalloutArrangement calloutArrangement)
        {
            // When LeftOrTopOfTarget is true the pennant starts at the target center; otherwise it
            // is shifted back by its own length so it ends there, and the mirror flag on that axis
            // is set. For example, with center X 125 and length 12, x is 125 or 113.
            var pennantOffset = calloutArrangement.LeftOrTopOfTarget ? 0 : PennantParallelEdgeWidth;
            switch (bestArea.Alignment)
            {
                case PennantEdgeAlignment.Top:
                    // The pennant sits directly above the callout's top edge, filling the gap
                    // toward the target.
                    return new PennantArrangement
                    {
                        Rect = new Rect(
                            new Point(
                                Math.Round(TargetRect.Center().X - pennantOffset),
                                calloutArrangement.Rect.Top - PennantOrthogonalEdgeWidth),
                            new Size(PennantParallelEdgeWidth, PennantOrthogonalEdgeWidth)),
                        HorizontallyMirrored = !calloutArrangement.LeftOrTopOfTarget,
                        VerticallyMirrored = false,
                        Orientation = Orientation.Horizontal,
                    };

                case PennantEdgeAlignment.Bottom:
                    // The pennant sits just below the callout's bottom edge and is flipped
                    // vertically.
                    return new PennantArrangement
                    {
                        Rect = new Rect(
                            new Point(
                                Math.Round(TargetRect.Center().X - pennantOffset),
                                calloutArrangement.Rect.Bottom),
                            new Size(PennantParallelEdgeWidth, PennantOrthogonalEdgeWidth)),
                        HorizontallyMirrored = !calloutArrangement.LeftOrTopOfTarget,
                        VerticallyMirrored = true,
                        Orientation = Orientation.Horizontal,
                    };

                case PennantEdgeAlignment.Left:
                    // Left and Right swap the size to depth by length and move the pennant along Y
                    // instead of X.
                    return new PennantArrangement
                    {
                        Rect = new Rect(
                            new Point(
                                calloutArrangement.Rect.Left - PennantOrthogonalEdgeWidth,
                                Math.Round(TargetRect.Center().Y - pennantOffset)),
                            new Size(PennantOrthogonalEdgeWidth, PennantParallelEdgeWidth)),
                        HorizontallyMirrored = false,
                        VerticallyMirrored = !calloutArrangement.LeftOrTopOfTarget,
                        Orientation = Orientation.Vertical,
                    };

                case PennantEdgeAlignment.Right:
                    // The pennant sits at the callout's right edge and is flipped horizontally.
                    return new PennantArrangement
                    {
                        Rect = new Rect(
                            new Point(
                                calloutArrangement.Rect.Right,
                                Math.Round(TargetRect.Center().Y - pennantOffset)),
                            new Size(PennantOrthogonalEdgeWidth, PennantParallelEdgeWidth)),
                        HorizontallyMirrored = true,
                        VerticallyMirrored = !calloutArrangement.LeftOrTopOfTarget,
                        Orientation = Orientation.Vertical,
                    };

                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Result of placement on one axis: the span along that axis, and which way the callout
        /// extends from the target center.
        /// </summary>
        private struct PartialCalloutArrangement
        {
            public Segment Segment { get; set; }

            public bool LeftOrTopOfTarget { get; set; }
        }

        /// <summary>
        /// A Left pennant pins the callout to the area's left edge, next to the target; otherwise
        /// the callout's right edge is pinned to the area's right edge.
        /// </summary>
        private FullCalloutArrangement CalculateVerticalCalloutArrangement(
            CandidateAreaInfo bestArea,
            Point centerPoint)
        {
            var areaSegment = new Segment
            {
                Start = bestArea.AllowableCalloutArea.Rect.Y,
                Size = bestArea.AllowableCalloutArea.Rect.Height,
            };

            var verticalArrangement = ArrangeInSingleDimension(centerPoint.Y, CalloutSize.Height, areaSegment);

            double x;
            switch (bestArea.Alignment)
            {
                case PennantEdgeAlignment.Left:
                    x = bestArea.AllowableCalloutArea.Rect.Left;
                    break;

                default:
                    // If CalloutSize.Width exceeds the area, x falls left of the area and the
                    // later Intersect clips it.
                    x = bestArea.AllowableCalloutArea.Rect.Right - CalloutSize.Width;
                    break;
            }

            return new FullCalloutArrangement
            {
                Rect = new Rect(
                    new Point(
                        x,
                        verticalArrangement.Segment.Start),
                    new Size(
                        CalloutSize.Width,
                        verticalArrangement.Segment.Size)),
                LeftOrTopOfTarget = verticalArrangement.LeftOrTopOfTarget,
            };
        }

        private struct FullCalloutArrangement
        {
            public Rect Rect { get; set; }

            public bool LeftOrTopOfTarget { get; set; }
        }

        private FullCalloutArrangement CalculateHorizontalCalloutArrangement(
            CandidateAreaInfo bestArea,
            Point centerPoint)
        {
            var areaSegment = new Segment
            {
                Start = bestArea.AllowableCalloutArea.Rect.X,
                Size = bestArea.AllowableCalloutArea.Rect.Width,
            };

            var horizontalArrangement = ArrangeInSingleDimension(centerPoint.X, CalloutSize.Width, areaSegment);

            double y;
            switch (bestArea.Alignment)
            {
                case PennantEdgeAlignment.Top:
                    y = bestArea.AllowableCalloutArea.Rect.Top;
                    break;

                default:
                    // For a Bottom pennant, the callout's bottom meets the area's bottom, just
                    // above the gap to the target.
                    y = bestArea.AllowableCalloutArea.Rect.Bottom - CalloutSize.Height;
                    break;
            }

            return new FullCalloutArrangement
            {
                Rect = new Rect(
                    new Point(
                        horizontalArrangement.Segment.Start,
                        y),
                    new Size(
                        horizontalArrangement.Segment.Size,
                        CalloutSize.Height)),
                LeftOrTopOfTarget = horizontalArrangement.LeftOrTopOfTarget
            };
        }

        /// <summary>
        /// A span along one axis, so that horizontal and vertical placement can share
        /// ArrangeInSingleDimension.
        /// </summary>
        private struct Segment
        {
            public double Start { get; set; }

            public double Size { get; set; }

            public double End
            {
                get
                {
                    return Start + Size;
                }
            }
        }

        /// <summary>
        /// Returns a span whose length always equals desiredCalloutSize and may run past
        /// areaSegment; the caller's Intersect clips it. The span extends toward the end when the
        /// space after the center holds the callout or is at least the space before it, and toward
        /// the start otherwise.
        /// </summary>
        private PartialCalloutArrangement ArrangeInSingleDimension(
            double centerOffset, 
            double desiredCalloutSize, 
            Segment areaSegment)
        {
            var topOrLeftSpace = centerOffset - areaSegment.Start;
            var bottomOrRightSpace = areaSegment.End - centerOffset;

            // Example with area 0..400 and size 200: center 125 has 275 after, so the callout
            // starts min(125,10)=10 before the center and spans 115..315. Center 140 in area
            // 0..300 also takes this branch (160 ≥ 140) but hits the end, giving 100..300.
            if (bottomOrRightSpace >= desiredCalloutSize || bottomOrRightSpace >= topOrLeftSpace)
            {
                double maxPennantSpace = Math.Min(centerOffset - areaSegment.Start, PennantDistanceFromCorner);
                var calloutBottomOrEdge = Math.Min(areaSegment.End, centerOffset - maxPennantSpace + desiredCalloutSize);
                var calloutTopOrEdge = calloutBottomOrEdge - desiredCalloutSize;

                return new PartialCalloutArrangement
                {
                    Segment = new Segment
                    {
                        Start = calloutTopOrEdge,
                        Size = calloutBottomOrEdge - calloutTopOrEdge,
                    },
                    LeftOrTopOfTarget = true
                };
            }
            else
            {
                // The mirror case: center 380 in 0..400 has 20 after and 380 before, so the
                // callout ends 10 past the center and spans 190..390. Its start is clamped at the
                // area start.
                double maxPennantSpace = Math.Min(areaSegment.End - centerOffset, PennantDistanceFromCorner);
                var calloutTopOrLeftEdge = Math.Max(areaSegment.Start, centerOffset + maxPennantSpace - desiredCalloutSize);
                var calloutBottomOrRightEdge = calloutTopOrLeftEdge + desiredCalloutSize;

                return new PartialCalloutArrangement
                {
                    Segment = new Segment
                    {
                        Start = calloutTopOrLeftEdge,
                        Size = calloutBottomOrRightEdge - calloutTopOrLeftEdge,
                    },
                    LeftOrTopOfTarget = false
                };
            }
        }

        /// <summary>
        /// A candidate area together with the callout size it can hold; Alignment repeats the
        /// area's own.
        /// </summary>
        private struct CandidateAreaInfo
        {
            public AllowableCalloutArea AllowableCalloutArea { get; set; }

            public Size CalloutSize { get; set; }

            public PennantEdgeAlignment Alignment { get; set; }
        }

        /// <summary>
        /// The edge of the callout that carries the pennant; the callout lies on the opposite side
        /// of the target.
        /// </summary>
        private enum PennantEdgeAlignment
        {
            Top,
            Left,
            Bottom,
            Right,
        }
    }
}
