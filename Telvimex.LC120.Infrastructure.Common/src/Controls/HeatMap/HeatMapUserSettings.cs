using System;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;

namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap
{
    /// <summary>
    /// Heat map specific user settings.
    /// </summary>
    public class HeatMapUserSettings : ViewUserSettingsBase, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeatMapUserSettings"/> class. The legend is
        /// shown by default, as on a new heat map.
        /// </summary>
        public HeatMapUserSettings()
        {
            ShowLegend = true;
        }

        /// <summary>
        /// Gets or sets the name of the selected dye.
        /// </summary>
        public string SelectedDye { get; set; }

        /// <summary>
        /// Gets or sets the selected heat map type.
        /// </summary>
        public HeatMapType SelectedHeatMapType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the legend is shown.
        /// </summary>
        public bool ShowLegend { get; set; }

        /// <summary>
        /// Contains changes.
        /// </summary>
        /// <param name="original">Indicates the original.</param>
        /// <returns>True if changes exist.</returns>
        public override bool ContainsChanges(ViewUserSettingsBase original)
        {
            // Any original that is not a HeatMapUserSettings, including null, counts as changed.
            var castedOriginal = original as HeatMapUserSettings;
            return castedOriginal == null
                || castedOriginal.SelectedHeatMapType != SelectedHeatMapType
                || castedOriginal.ShowLegend != ShowLegend
                || !string.Equals(castedOriginal.SelectedDye, SelectedDye, StringComparison.Ordinal);
        }

        /// <summary>
        /// Creates a copy of the settings.
        /// </summary>
        /// <returns>The copy.</returns>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
