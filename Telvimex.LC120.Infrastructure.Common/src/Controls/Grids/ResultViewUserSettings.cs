/*
 * Bundles the settings of the result grid and the statistical grid.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids
{
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;

    public class ResultViewUserSettings : ViewUserSettingsBase
    {
        public GridUserSettings ResultGridUserSettings { get; set; }

        public GridUserSettings StatisticalGridUserSettings { get; set; }

        /// <summary>
        /// Returns false only when the original is a ResultViewUserSettings and each of the two
        /// pairs matches. A pair matches when both sides are null, or when this side is non-null
        /// and reports no changes against the other. For example, if this result grid is null while
        /// the original's is set, true is returned. A null or differently typed original also gives
        /// true.
        /// </summary>
        public override bool ContainsChanges(ViewUserSettingsBase original)
        {
            bool result = true;
            ResultViewUserSettings prev = original as ResultViewUserSettings;
            if (prev != null)
            {
                if ((this.ResultGridUserSettings != null && !this.ResultGridUserSettings.ContainsChanges(prev.ResultGridUserSettings)) ||
                     (this.ResultGridUserSettings == null && prev.ResultGridUserSettings == null))
                {
                    if ((this.StatisticalGridUserSettings != null && !this.StatisticalGridUserSettings.ContainsChanges(prev.StatisticalGridUserSettings)) ||
                         (this.StatisticalGridUserSettings == null && prev.StatisticalGridUserSettings == null))
                    {
                        result = false;
                    }
                }
            }

            return result;
        }
    }
}
