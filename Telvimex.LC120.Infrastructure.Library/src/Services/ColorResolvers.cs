using System;
using System.Collections.Generic;
using System.Drawing;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// The colours of the heat maps and legends: one colour per call, result, group and failure
    /// state, a blue-to-red scale for values between a minimum and a maximum, and the default
    /// colours of the plate positions. Every brush is new, so callers may dispose it.
    /// </summary>
    public class ColorResolvers : IColorResolvers
    {
        /// <summary>Stops of the value scale at 0, 25, 50, 75 and 100 %.</summary>
        private static readonly Color[] ScaleColors = { Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Red };

        public Color NullColor
        {
            get { return Color.LightGray; }
        }

        public Color RemovedColor
        {
            get { return Color.White; }
        }

        public Brush GetCallColor(CallValues? call)
        {
            if (call == null)
            {
                return new SolidBrush(this.NullColor);
            }
            switch (call.Value)
            {
                case CallValues.Positive:
                    return new SolidBrush(Color.Red);
                case CallValues.Negative:
                    return new SolidBrush(Color.LimeGreen);
                case CallValues.Invalid:
                    return new SolidBrush(Color.Orange);
                default:
                    return new SolidBrush(this.NullColor);
            }
        }

        /// <summary>No result (null) is shown as an error.</summary>
        public Brush GetCombinedResultColor(CombinedResult? combinedResult)
        {
            if (combinedResult == null)
            {
                return new SolidBrush(Color.DimGray);
            }
            switch (combinedResult.Value)
            {
                case CombinedResult.Positive:
                    return new SolidBrush(Color.Red);
                case CombinedResult.Negative:
                    return new SolidBrush(Color.LimeGreen);
                case CombinedResult.Invalid:
                    return new SolidBrush(Color.Orange);
                default:
                    return new SolidBrush(Color.Gold);
            }
        }

        /// <summary>
        /// The scale colour for a position from 0 (blue) to 100 (red) per cent; positions outside
        /// are clamped.
        /// </summary>
        public Color GetColorFromRelativePosition(double relativePosition)
        {
            double position = Math.Max(0, Math.Min(100, double.IsNaN(relativePosition) ? 0 : relativePosition));
            double segment = position / 25.0;
            int index = Math.Min((int)segment, ScaleColors.Length - 2);
            double fraction = segment - index;
            Color from = ScaleColors[index];
            Color to = ScaleColors[index + 1];
            return Color.FromArgb(
                (int)Math.Round(from.R + (to.R - from.R) * fraction),
                (int)Math.Round(from.G + (to.G - from.G) * fraction),
                (int)Math.Round(from.B + (to.B - from.B) * fraction));
        }

        public Brush GetConcentrationColor(double? concentration, double? minConcentration, double? maxConcentration)
        {
            return this.GetScaleBrush(concentration, minConcentration, maxConcentration);
        }

        /// <summary>The Cq scale runs reversed, as its legend does: the lowest Cq red, the highest blue.</summary>
        public Brush GetCqColor(double? cq, double? minCq, double? maxCq)
        {
            return this.GetScaleBrush(-cq, -maxCq, -minCq);
        }

        public Color GetDefaultColorForPosition(int positionNumber)
        {
            return DefaultColorProvider.GetDefaultColorForPosition(positionNumber);
        }

        public Color GetDefaultColorForPosition(string positionNumber)
        {
            return DefaultColorProvider.GetDefaultColorForPosition(positionNumber);
        }

        public IEnumerable<Color> GetDefaultColors()
        {
            return DefaultColorProvider.GetDefaultColors();
        }

        public Brush GetEpfColor(double? endPointFluorescence, double? minEpf, double? maxEpf)
        {
            return this.GetScaleBrush(endPointFluorescence, minEpf, maxEpf);
        }

        public Brush GetGroupColor(GroupType groupType)
        {
            switch (groupType)
            {
                case GroupType.HomozygoteA:
                    return new SolidBrush(Color.Blue);
                case GroupType.Heterozygote:
                    return new SolidBrush(Color.LimeGreen);
                case GroupType.HomozygoteB:
                    return new SolidBrush(Color.Red);
                case GroupType.Negative:
                    return new SolidBrush(Color.Gray);
                case GroupType.Unknown:
                    return new SolidBrush(Color.Black);
                case GroupType.Error:
                    return new SolidBrush(Color.Orange);
                default:
                    return new SolidBrush(this.NullColor);
            }
        }

        /// <summary>No peak is shown as no value; 1, 2, 3... peaks take the position colours.</summary>
        public Brush GetTmCountColor(int count)
        {
            return new SolidBrush(count > 0 ? DefaultColorProvider.GetDefaultColorForPosition(count) : this.NullColor);
        }

        public Brush GetFailureColor(FailureStates? failureState)
        {
            if (failureState == FailureStates.None)
            {
                return new SolidBrush(Color.LimeGreen);
            }
            if (failureState == FailureStates.Failure)
            {
                return new SolidBrush(Color.Red);
            }
            return new SolidBrush(this.NullColor);
        }

        /// <summary>
        /// The value's place between minimum (0 %) and maximum (100 %); no value is the null
        /// colour, a single value (no range) the start of the scale.
        /// </summary>
        private Brush GetScaleBrush(double? value, double? min, double? max)
        {
            if (value == null)
            {
                return new SolidBrush(this.NullColor);
            }
            double position = 0;
            if (min != null && max != null && max.Value > min.Value)
            {
                position = (value.Value - min.Value) / (max.Value - min.Value) * 100.0;
            }
            return new SolidBrush(this.GetColorFromRelativePosition(position));
        }
    }
}
