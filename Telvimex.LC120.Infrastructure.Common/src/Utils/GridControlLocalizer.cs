/*
 * Replaces the DevExpress grid's captions for removing a column and for the column customization
 * window and its menu item with the program's own resource strings, and leaves every other grid
 * string to the base localizer.
 */
using DevExpress.XtraGrid.Localization;

namespace Telvimex.LC120.Infrastructure.Common.Utils
{
    /// <summary>
    /// Grid Control Localizator.
    /// </summary>
    public class GridControlLocalizer : GridLocalizer
    {
        #region Methods

        /// <summary>
        /// Gets localized string.
        /// </summary>
        /// <param name="id">String id.</param>
        /// <returns>Localized string.</returns>
        public override string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.MenuColumnRemoveColumn:
                    return Properties.Resources.ColumnRemoveCaption;
                // Both of these ids fall through to one shared resource string, so the window
                // caption and the menu item always read the same.
                case GridStringId.CustomizationCaption:
                case GridStringId.MenuColumnColumnCustomization:
                    return Properties.Resources.ColumnSelectorCaption;
                default:
                    return base.GetLocalizedString(id);
            }
        }

        #endregion
    }
}
