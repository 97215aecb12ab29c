using System;
using System.Drawing;
using System.Windows.Forms;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Provides an interface for slider in chart. 
    /// </summary>
    public interface IThresholdSlider : ICustomTooltipProvider
    {
        /// <summary>
        /// Gets or sets gets or sets caption of the threshold slider.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        bool Enabled { get; set; }
        
        /// <summary>
        /// Gets orientation of the threshold slider.
        /// </summary>
        Orientation Orientation { get; }
        
        /// <summary>
        /// Gets or sets an maximum value of the threshold.
        /// </summary>
        double MaxSliderValue { get; set; }
        
        /// <summary>
        ///  Gets or sets an minimum value of the threshold.
        /// </summary>
        double MinSliderValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current threshold slider value gets over the slider value. 
        /// </summary>
        double ThresholdValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether allow slider to overlay on slider ranges.
        /// </summary>
        bool AllowOverlay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the threshold slider allow outsite of chart area. 
        /// </summary>
        bool AllowOutsideChartArea { get; set; }

        /// <summary>
        /// Gets or sets the tooltip of the threshold slider.
        /// </summary>
        string Tooltip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the color of the threshold slider in focused state. 
        /// </summary>
        Color FocusedColor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the color of the threshold slider in enabled state. 
        /// </summary>
        Color EnabledColor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the color of the threshold slider in disabled state. 
        /// </summary>
        Color DisabledColor { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating the display format of slider value. 
        /// </summary>
        string ValueDisplayFormat { get; set; }

        /// <summary>
    /// Occurs when threshold value is changed.
    /// </summary>
    event EventHandler<EventArgs<double>> ThresholdValueChanged;

    /// <summary>
    /// Occurs when threshold slider is moved.
    /// </summary>
    event EventHandler<SliderMovingEventArgs> SliderMoving;

    /// <summary>
    /// Occurs when threshold slider is clicked right mouse button.
    /// </summary>
    event EventHandler<MouseEventArgs> ThresholdSliderRightClicked;

        /// <summary>
        /// Occurs when state of clicking on slider is changed.
        /// </summary>
        event EventHandler ClickedStateChanged;

        /// <summary>
        /// Gets a value indicating whether the threshold slider is being clicked in the current momument.
        /// </summary>
        bool IsSliderClicked { get; }
    }
}
