using System.Linq;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Chart specific user settings.
    /// </summary>
    public class LcChartUserSettings : ViewUserSettingsBase
    {
        /// <summary>
        /// Gets or Sets the selected dye names.
        /// </summary>
        public string[] SelectedDyes { get; set; }

        /// <summary>
        /// Contains changes.
        /// </summary>
        /// <param name="original">Indicates the original.</param>
        /// <returns>True if changes exist.</returns>
        public override bool ContainsChanges(ViewUserSettingsBase original)
        {
            // Any original that is not an LcChartUserSettings, including null, counts as changed.
            bool changesExist = true;
            var castedOriginal = original as LcChartUserSettings;
            if (castedOriginal != null)
            {
                // Two null arrays count as equal. One null array and one non-null array count as a
                // change.
                if ((SelectedDyes == null) && (castedOriginal.SelectedDyes == null))
                {
                    changesExist = false;
                }
                else if ((SelectedDyes != null) && (castedOriginal.SelectedDyes != null) &&
                         (SelectedDyes.SequenceEqual(castedOriginal.SelectedDyes)))
                {
                    changesExist = false;
                }
            }

            return changesExist;
        }
    }
}
