/*
 * Draws an inner glow as kernelRadius nested outlines inset from the element's edges, with the
 * bottom edge left open. Opacities come from binomial weights: coefficient2 steps through C(2r, i)
 * and count sums them. Each layer is drawn at shadowOpacity times count divided by 2^(2r), so the
 * innermost layer is faintest and layers nearer the edge grow stronger. Layers below 0.005 opacity
 * are skipped.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexInnerGlow : TelvimexShadowBase
    {
        private static int GetKernelRadius()
        {
            return (int)Math.Round(VsgParameterMapping.Instance.M / 2);
        }


        private readonly int kernelRadius = GetKernelRadius();
        private double shadowOpacity = 0.35;

        #region rendering

        protected override void OnRender(DrawingContext drawingContext)
        {
            Guard.ArgumentIsNotNull(drawingContext, "drawingContext");

            // x/(1 << y) == x/(2**y)
            var count2 = kernelRadius * 2;
            var coefficient2 = 1;
            var count = 0;
            var opacity = shadowOpacity / (1 << count2);
            var cornerRadius = CornerRadius;

            for (int i = 0; i < kernelRadius; i++)
            {
                count += coefficient2;
                // Example with r = 2: opacity is 0.35/16, about 0.022. Layer i=0 has count 1 at
                // inset 1.5, and layer i=1 has count 5 (about 0.109) at inset 0.5.
                if (count * opacity >= 0.005)
                {
                    // the opacity is visible
                    drawingContext.PushOpacity(count * opacity);

                    int offset2 = kernelRadius - i;
                    // The half-pixel shift centres the one-pixel pen on pixel boundaries.
                    double rectOffset = offset2 - 0.5;

                    double width = RenderSize.Width - 2 * rectOffset;
                    double height = RenderSize.Height - 2 * rectOffset;
                    // Layers larger than the element are not drawn, but the opacity pushed above
                    // is still popped.
                    if (width > 0 && height > 0)
                    {
                        const bool uniformRadii = false;
                        const bool omitBottom = true;

                        var shadowRect = new Rect(rectOffset, rectOffset, width, height);
                        DrawShadowLayer(drawingContext, uniformRadii, omitBottom, cornerRadius, offset2, shadowRect);
                    }
                    drawingContext.Pop();
                }

                coefficient2 = coefficient2 * (count2 - i) / (i + 1);
            }
        }

        #endregion rendering
    }
}
