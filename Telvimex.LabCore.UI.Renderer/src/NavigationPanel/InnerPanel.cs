using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Renderer.NavigationPanel
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// The inner panel is the single child of the outer panel and contains the header of a navigation item and
    /// also its content. Its width is computed from the width given by the outer panel.
    /// </summary>
    public class InnerPanel : Grid
    {
        #region Fields
        private double contentWidth;
        private double additionalWidth;
        private int panelCount;
        #endregion

        #region Properties
        /// <summary>
        /// Gets ot sets the external width caused by the outer panel.
        /// </summary>
        public double ContentWidth
        {
            get
            {
                return this.contentWidth;
            }
            set
            {
                if( this.contentWidth != value )
                {
                    this.contentWidth = value;
                    this.UpdateWidth();
                }
            }
        }

        /// <summary>
        /// Gets ot sets the width added additionally to the ContentWidth.
        /// </summary>
        public double AdditionalWidth
        {
            get
            {
                return this.additionalWidth;
            }
            set
            {
                if( value != this.additionalWidth )
                {
                    this.additionalWidth = value;
                    this.UpdateWidth();
                }
            }
        }

        /// <summary>
        /// Gets or set the number of containing panels (Radionbuttons and separators).
        /// </summary>
        internal int PanelCount
        {
            get
            {
                return this.panelCount;
            }
            set
            {
                if (value != this.panelCount)
                {
                    this.panelCount = value;
                    this.UpdateWidth();
                }
            }
        }
        #endregion

        /// <summary>
        /// Rounds the width down so that the width left after the gaps divides evenly by
        /// PanelCount. Example, if Y + 2*Shs were 10: width 205 with 3 panels gives gaps of 20, and
        /// (205 - 20) % 3 = 2, so Width becomes 203.
        /// </summary>
        private void UpdateWidth()
        {
            double newWidth = this.ContentWidth + this.AdditionalWidth;
            var numberOfContainers = this.PanelCount - 1;
            double spaceBetween = numberOfContainers*(VsgParameterMapping.Instance.Y + 2*VsgParameterMapping.Instance.Shs);

            // With zero panels there is nothing to divide, so the sum is used unrounded.
            if( this.PanelCount > 0 )
            {
                // The remainder takes the sign of the dividend, so when the gaps exceed the width
                // it is negative and subtracting it widens the panel.
                var residual = (newWidth - spaceBetween)%this.PanelCount;
                if (Math.Abs(residual) > 0.0)
                {
                    newWidth -= residual;
                }
            }

            // Clamped because WPF rejects a negative Width.
            this.Width = Math.Max(0.0, newWidth);
        }
    }
}
