using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.DataModel
{
    /// <summary>
    /// User setting for Endpoint Genotyping Scatter Plot view
    /// </summary>
    public class ScatterPlotUserSettings : ViewUserSettingsBase
    {
        /// <summary>
        /// Gets or sets the name of the selected dye.
        /// Name of the selected Dye (or null if no dye was selected)
        /// </summary>
        /// <value>The name of the selected dye.</value>
        public string SelectedGene
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether the specified original contains changes in relation to this instance.
        /// Compares SelectedGene properties of original and this instance
        /// </summary>
        /// <param name="original">Settings to compare with.</param>
        /// <returns>
        /// 	<c>true</c> if the specified original  contains changes; otherwise, <c>false</c>.
        /// </returns>
        public override bool ContainsChanges(ViewUserSettingsBase original)
        {
            // A null original or one of another type always counts as changed; otherwise only
            // SelectedGene is compared, using ordinal string equality, so two null values count as
            // unchanged.
            bool changed = true;
            ScatterPlotUserSettings source = original as ScatterPlotUserSettings;
            if (source != null)
            {
                if (SelectedGene == source.SelectedGene)
                {
                    changed = false;
                }
            }

            return changed;
        }
    }
}
