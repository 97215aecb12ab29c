/*
 * Builds the scatter plot settings for the genotyping analysis by copying ten values (the angle
 * limits, the minimum threshold and the look of the threshold object) from the assembly's default
 * application settings into a private implementation of IScatterPlotSettings. Each call to
 * GetSettings creates a new object, so a caller that changes the returned values does not affect
 * other callers or the stored settings.
 */
namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;

    /// <summary>
    /// Provides the scatter plot settings of the genotyping analysis.
    /// </summary>
    public static class SettingsHelper
    {
        #region Public Methods

        /// <summary>
        /// Reads the scatter plot settings from the application settings.
        /// </summary>
        /// <returns>
        /// genotyping settings
        /// </returns>
        public static IScatterPlotSettings GetSettings()
        {
            // The values are read when GetSettings is called, so a settings change made earlier is
            // picked up by the next call.
            var properties = Properties.Settings.Default;

            // Each property is copied from the setting of the same name with the ScatterPlot
            // prefix.
            return new ScatterPlotSettings
                    {
                        MaxAngle = properties.ScatterPlotMaxAngle,
                        MinAngle = properties.ScatterPlotMinAngle,
                        MinThreshold = properties.ScatterPlotMinThreshold,
                        MinUnknownAreaAngle = properties.ScatterPlotMinUnknownAreaAngle,
                        MinHeterozygoteAreaAngle = properties.ScatterPlotMinHeterozygoteAreaAngle,
                        ThresholdObjectBackgroundColor = properties.ScatterPlotThresholdObjectBackgroundColor,
                        ThresholdObjectBaseColor = properties.ScatterPlotThresholdObjectBaseColor,
                        ThresholdObjectBorderWidth = properties.ScatterPlotThresholdobjectBorderWidth,
                        ThresholdObjectCursorOverColor = properties.ScatterPlotThresholdObjectCursorOverColor,
                        ThresholdObjectMovingColor = properties.ScatterPlotThresholdObjectMovingColor
                    };
        }

        #endregion

        /// <summary>
        /// Internal Class respresents Scatter Plot Settings
        /// </summary>
        private class ScatterPlotSettings : IScatterPlotSettings
        {
            /// <summary>
            /// Plain auto-properties; the class only carries values and applies no range checks
            /// between the minimum and maximum angles.
            /// </summary>
            public double MaxAngle { get; set; }

            public double MinAngle { get; set; }

            public double MinHeterozygoteAreaAngle { get; set; }

            public double MinThreshold { get; set; }

            public double MinUnknownAreaAngle { get; set; }

            /// <summary>
            /// Color is a struct, so each color here is a copy of the setting's value.
            /// </summary>
            public System.Drawing.Color ThresholdObjectBackgroundColor { get; set; }

            public System.Drawing.Color ThresholdObjectBaseColor { get; set; }

            public int ThresholdObjectBorderWidth { get; set; }

            public System.Drawing.Color ThresholdObjectCursorOverColor { get; set; }

            public System.Drawing.Color ThresholdObjectMovingColor { get; set; }
        }
    }
}
