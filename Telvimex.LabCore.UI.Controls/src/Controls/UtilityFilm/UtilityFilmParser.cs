using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using JetBrains.Annotations;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.MarkupExtensions;

namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
    /// <summary>
    /// Main parser class which reads an <see cref="XDocument"/> and returns a result configured in the <see cref="UtilityFilmModel"/>.
    /// </summary>
    public static class UtilityFilmParser
    {
        #region Private constants

        private const double DefaultPositionXInPercent = 0;
        private const double DefaultPositionYInPercent = 0;
        private const double DefaultStartSeconds = 0;
        private const double DefaultEndSeconds = 10;
        private const double DefaultFontSizeInPercent = 5;
        private const double DefaultWidthInPercent = 100;

        #endregion

        #region Public static methods

        /// <summary>
        /// Parses the given XML document and uses the given action to fill in values in the return value.
        /// </summary>
        /// <param name="xmlDocument">The XML document to read from. Cannot be <c>null</c>.</param>
        /// <param name="resourceResolver">Function to resolve resources, such as video. Cannot be <c>null</c>.</param>
        /// <returns>A configured <see cref="UtilityFilmModel"/>.</returns>
        public static UtilityFilmModel Parse([NotNull] XDocument xmlDocument, [NotNull] Func<string, Uri> resourceResolver)
        {
            Guard.ArgumentIsNotNull(xmlDocument, () => xmlDocument);
            Guard.ArgumentIsNotNull(resourceResolver, () => resourceResolver);

            // Parse assumes the document has a root element; a rootless document fails at the
            // first lookup rather than producing an empty model.
            var root = xmlDocument.Root;
            // Each header value goes through GetValueFromElement on the lookup result, so the
            // lookup helper decides what a missing element yields.
            var model = new UtilityFilmModel
            {
                Name = root.GetSingleByLocalName("Name").GetValueFromElement(),
                Description = root.GetSingleByLocalName("Description").GetValueFromElement(),
                Version = root.GetSingleByLocalName("Version").GetValueFromElement(),
                Release = root.GetSingleByLocalName("Release").GetValueFromElement(),
                Author = root.GetSingleByLocalName("Author").GetValueFromElement()
            };

            var nodeElements = xmlDocument
                .Root
                .GetElementsByLocalName("InteractionNode");

            // Interaction nodes are appended in document order, and that order becomes the step
            // order in the view model.
            model.InteractionNodes.AddRange(nodeElements.Select(node => ParseInteractionNode(node, resourceResolver)));

            return model;
        }

        #endregion

        #region Private static methods

        /// <summary>
        /// Parses a single <c>InteractionNode</c>-element.
        /// </summary>
        /// <param name="element">The <see cref="XElement"/> to parse.</param>
        /// <param name="resourceResolver">Function to resolve resources from interaction nodes. Cannot be <c>null</c>.</param>
        /// <returns>A <see cref="UtilityFilmInteractionModel"/> with all parsed interaction data.</returns>
        private static UtilityFilmInteractionModel ParseInteractionNode([NotNull] XElement element, [NotNull] Func<string, Uri> resourceResolver)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            Guard.ArgumentIsNotNull(resourceResolver, () => resourceResolver);

            // Name and Description keep their raw content so any markup inside them survives,
            // while Poster is read as a plain value and passed to the resolver.
            var interactionNode = new UtilityFilmInteractionModel
            {
                Name = element.GetSingleByLocalName("Name").GetRawContent(),
                Description = element.GetSingleByLocalName("Description").GetRawContent(),
                Poster = resourceResolver(element.GetSingleByLocalName("Poster").GetValueFromElement())
            };

            var mediaNode = element.GetSingleByLocalName("Media");
            // Media is optional; without a Media element the node keeps the default Media of its
            // model.
            if (mediaNode != null)
            {
                interactionNode.Media = ParseMediaNode(mediaNode, resourceResolver);
            }

            return interactionNode;
        }

        /// <summary>
        /// Parses a <c>Media</c>-element.
        /// </summary>
        /// <param name="element">The <see cref="XElement"/> to parse.</param>
        /// <param name="resourceResolver">Function to resolve resources from interaction nodes. Cannot be <c>null</c>.</param>
        /// <returns>A <see cref="UtilityFilmMediaModel"/> with all parsed media data.</returns>
        private static UtilityFilmMediaModel ParseMediaNode([NotNull] XContainer element, [NotNull] Func<string, Uri> resourceResolver)
        {
            Guard.ArgumentIsNotNull(resourceResolver, () => resourceResolver);

            var media = new UtilityFilmMediaModel();

            MediaNodeType mediaNodeType;
            // The media type is matched case-insensitively, so "video" and "Video" parse alike; an
            // unknown or missing type keeps the model default and raises no error.
            if (Enum.TryParse(element.GetSingleByLocalName("Type").GetValueFromElement(), true, out mediaNodeType))
            {
                media.MediaNodeType = mediaNodeType;
            }

            double ratio;
            // Ratio is read with the invariant culture, so "1.5" always means one and a half
            // whatever the user's locale; unparsable text keeps the model default.
            if (Double.TryParse(element.GetSingleByLocalName("Ratio").GetValueFromElement(), NumberStyles.Any, CultureInfo.InvariantCulture, out ratio))
            {
                media.Ratio = ratio;
            }

            media.Source = resourceResolver(element.GetSingleByLocalName("Source").GetValueFromElement());

            var overlayNodes = element.GetElementsByLocalName("Overlay");
            // Overlays are appended in document order.
            media.Overlays.AddRange(overlayNodes.Select(ParseOverlayNode));

            return media;
        }

        /// <summary>
        /// Parses an <c>Overlay</c>-element.
        /// </summary>
        /// <param name="element">The <see cref="XElement"/> to parse.</param>
        /// <returns>An <see cref="UtilityFilmOverlayModel"/> with all parsed overlay data.</returns>
        private static UtilityFilmOverlayModel ParseOverlayNode([NotNull] XContainer element)
        {
            Guard.ArgumentIsNotNull(element, () => element);

            var overlay = new UtilityFilmOverlayModel
            {
                Text = element.GetSingleByLocalName("Text").GetRawContent()
            };

            // Every overlay field falls back to a default when its element is missing or empty, so
            // a bare Overlay element still gives a full overlay.
            var positionX = element.GetSingleByLocalName("PositionX").GetValueFromElement();
            overlay.PositionX = ParsePercentValue(positionX, DefaultPositionXInPercent);

            var positionY = element.GetSingleByLocalName("PositionY").GetValueFromElement();
            overlay.PositionY = ParsePercentValue(positionY, DefaultPositionYInPercent);

            var start = element.GetSingleByLocalName("Start").GetValueFromElement();
            // Unlike Ratio, Start and End use Double.Parse, so non-numeric text throws and aborts
            // the whole Parse call.
            var startSeconds = !string.IsNullOrEmpty(start)
                                   ? Double.Parse(start, CultureInfo.InvariantCulture)
                                   : DefaultStartSeconds;

            overlay.Start = TimeSpan.FromSeconds(startSeconds);

            var end = element.GetSingleByLocalName("End").GetValueFromElement();
            var endSeconds = !string.IsNullOrEmpty(end) ? Double.Parse(end, CultureInfo.InvariantCulture) : DefaultEndSeconds;
            // Without values an overlay runs from 0 to 10 seconds. Start and End are not compared,
            // so End can come before Start.
            overlay.End = TimeSpan.FromSeconds(endSeconds);

            var colorConverter = new ColorConverter();

            var color = element.GetSingleByLocalName("Color").GetValueFromElement();
            // Color text goes through the WPF ColorConverter, so named colors and "#AARRGGBB"
            // forms are accepted; an empty value falls back to the theme highlight color.
            overlay.Color = !string.IsNullOrEmpty(color)
                                ? (Color) colorConverter.ConvertFrom(null, null, color)
                                : ColorExtension.ProvideValue<Color>(Vsg2015Color.HighLight);

            var fontSize = element.GetSingleByLocalName("FontSize").GetValueFromElement();
            overlay.FontSize = ParsePercentValue(fontSize, DefaultFontSizeInPercent);

            var width = element.GetSingleByLocalName("Width").GetValueFromElement();
            overlay.Width = ParsePercentValue(width, DefaultWidthInPercent);

            return overlay;
        }
        /// <summary>
        /// Parses a percentual value from a string.
        /// </summary>
        /// <param name="value">The value to parse.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The converted or default value.</returns>
        private static double ParsePercentValue(string value, double defaultValue)
        {
            // Null or empty returns the default, so a missing element and an empty element behave
            // the same.
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            // Every "%" sign is removed and the number is kept on the same scale, so "25%" and
            // "25" both give 25, not 0.25. Non-numeric text throws.
            return Double.Parse(value.Replace("%", string.Empty), CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
