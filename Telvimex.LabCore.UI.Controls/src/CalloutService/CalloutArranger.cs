/*
 * Result types of CalloutAndPennantArranger: the callout's clipped rect, plus the pennant's rect,
 * its mirroring on each axis and whether it lies along a horizontal or vertical edge.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    internal struct CalloutAndPennantArrangement
    {
        public Rect CalloutArrangement { get; set; }

        public PennantArrangement PennantArrangement { get; set; }
    }

    internal struct PennantArrangement
    {
        public Rect Rect { get; set; }

        public bool HorizontallyMirrored { get; set; }

        public bool VerticallyMirrored { get; set; }

        public Orientation Orientation { get; set; }
    }
}
