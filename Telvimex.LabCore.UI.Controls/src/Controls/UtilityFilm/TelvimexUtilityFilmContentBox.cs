/*
 * Restyles the headings and bold text of a structured content box by replacing entries in the
 * inherited style mapper set once the base defaults are in place. All of these entries use the
 * title font weight and the same style name. Headings also get an 8-unit top margin. Their sizes
 * come from three font entries: one for h1, one for h3, and one shared by h4 to h6. Bold text
 * reuses the smallest heading size but has no margin.
 */
using Telvimex.LabCore.UI.MarkupExtensions;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMappers;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
    public class TelvimexUtilityFilmContentBox : TelvimexStructuredContentBox
    {
        static TelvimexUtilityFilmContentBox()
        {
            // Points WPF's default style lookup at this type, so a theme style keyed by this class
            // is used instead of the base class's style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexUtilityFilmContentBox), new FrameworkPropertyMetadata(typeof(TelvimexUtilityFilmContentBox)));
        }

        /// <summary>
        /// Adds the default style mappers for the rendering of the structured text.
        /// </summary>
        /// <param name="mappers">The ContentBox style mappers.</param>
        protected override void AddDefaultStyleMappers(TelvimexStructuredContentBoxStyleMappers mappers)
        {
            // Rejects a null mapper set before the base method or the overrides below touch it.
            Guard.ArgumentIsNotNull(mappers, () => mappers);

            // The base defaults go in first, so each Override call below acts on a set that
            // already holds the base entries for these tags.
            base.AddDefaultStyleMappers(mappers);

            // Resolved once and shared by every context below, so all headings and bold text use
            // one weight.
            var titleFontWeight = FontExtension.ProvideValue<FontWeight>(Vsg2015Font.SmallTitle);
            // Left, top, right, bottom order: 8 units of space above each heading and none on the
            // other sides.
            var margins = new Thickness(0, 8, 0, 0);

            RscbTextPropertiesContext label = new RscbTextPropertiesContext
            {
                FontSize = FontExtension.ProvideValue<double>(Vsg2015Font.TypeAheadTitle),
                FontWeight = titleFontWeight,
                Margin = margins
            };

            mappers.Override(new RscbInlineStyleMapper("RSCBTitleStyle", label), "h1", string.Empty);

            label = new RscbTextPropertiesContext
            {
                FontSize = FontExtension.ProvideValue<double>(Vsg2015Font.SmallTitle),
                FontWeight = titleFontWeight,
                Margin = margins
            };

            mappers.Override(new RscbInlineStyleMapper("RSCBTitleStyle", label), "h3", string.Empty);

            label = new RscbTextPropertiesContext
            {
                FontSize = FontExtension.ProvideValue<double>(Vsg2015Font.SubTitle),
                FontWeight = titleFontWeight,
                Margin = margins
            };

            // Header (order: 4, 5, 6)
            mappers.Override(new RscbInlineStyleMapper("RSCBTitleStyle", label), "h4", string.Empty);
            // h5 and h6 reuse the very same context object as h4, so all three render alike.
            mappers.Override(new RscbInlineStyleMapper("RSCBTitleStyle", label), "h5", string.Empty);
            mappers.Override(new RscbInlineStyleMapper("RSCBTitleStyle", label), "h6", string.Empty);

            // Unlike the heading contexts, this one sets no Margin, so bold text gets none of the
            // 8-unit top spacing.
            label = new RscbTextPropertiesContext
            {
                FontSize = FontExtension.ProvideValue<double>(Vsg2015Font.SubTitle),
                FontWeight = titleFontWeight,
            };

            // Bold (strong)
            mappers.Override(new RscbInlineStyleMapper("RSCBTitleStyle", label), "strong", string.Empty);
        }
    }
}
