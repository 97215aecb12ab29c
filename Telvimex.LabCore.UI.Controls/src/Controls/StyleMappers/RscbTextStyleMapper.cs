/*
 * Turns XHTML text nodes into wrapping TextBlocks. DoCreateContent trims whitespace at edges that
 * border a block or nothing and collapses inner whitespace. It drops whitespace-only text unless
 * it sits between two inline nodes, then applies the merged text properties. The highlight brush
 * is read from application resources once and cached in a static field shared by all instances.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using Telvimex.LabCore.UI.Controls.Tools;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTextStyleMapper : RscbStyleMapperBase
    {
        #region Constants

        /// <summary>
        /// Cached highlight brush taken from the application resources
        /// </summary>
        private static Brush highlightBrush;

        /// <summary>
        /// List of the names of the elements which are considered to be inline elements
        /// </summary>
        private static readonly List<string> InlineElementNames = new List<string>(new string[]
            {
                "hl", "b", "big", "i", "small", "tt", // text formatting
                "abbr", "acronym", "cite", "code", "dfn", "em", "kbd", "strong", "samp", "time", "var", "a", "bdo", "br", "img", "map", "object", "q", "script", "span", "sub", "sup", "button", "input", "label", "select", "textarea" // phrase, special, form, and interactive elements
            });

        #endregion Constants

        #region Processing

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            // Any node other than a text node, including elements, yields null from this mapper.
            XText xText = node as XText;
            if (xText != null)
            {
                string text = xText.Value;
                RscbInlineContext inlineContext = contextStack.DeepPeek<RscbInlineContext>();
                if (inlineContext == null)
                {
                    // Outside an inline element, whitespace is trimmed on each side whose sibling
                    // is null or a block element. Example: in <p>Hello <b>x</b></p>, 'Hello ' has
                    // no previous node and an inline next node, so only the start is trimmed and
                    // the space before <b> survives.
                    bool hasTextBefore = !IsInlineNode(xText.PreviousNode);
                    bool hasTextAfter = !IsInlineNode(xText.NextNode);
                    if (hasTextBefore && hasTextAfter)
                        text = text.Trim();
                    else if (hasTextBefore)
                        text = text.TrimStart();
                    else if (hasTextAfter)
                        text = text.TrimEnd();
                }
                else if (inlineContext.InlineNode == xText.Parent)
                {
                    // Directly inside the current inline element, trimming happens only where no
                    // sibling exists, at its first and last child; text whose parent is some other
                    // element is not trimmed at all.
                    bool hasTextBefore = xText.PreviousNode == null;
                    bool hasTextAfter = xText.NextNode == null;
                    if (hasTextBefore && hasTextAfter)
                        text = text.Trim();
                    else if (hasTextBefore)
                        text = text.TrimStart();
                    else if (hasTextAfter)
                        text = text.TrimEnd();
                }

                if (!string.IsNullOrEmpty(text))
                {
                    text = XhtmlTools.CollapseWhitespaces(text);

                    // Whitespace-only text is kept only between two inline nodes, so the space in
                    // <b>a</b> <i>b</i> still separates the words; IsInlineNode(null) is false, so
                    // a missing sibling drops it.
                    if (!string.IsNullOrWhiteSpace(text) || (IsInlineNode(xText.PreviousNode) && IsInlineNode(xText.NextNode)))
                    {
                        TextBlock textBlock = new TextBlock
                            {
                                TextWrapping = TextWrapping.Wrap,
                                Text = text,
                                VerticalAlignment = VerticalAlignment.Top
                            };

                        // Each property is copied only when set, so unset values keep the
                        // TextBlock defaults; a FontSize of zero or less is ignored.
                        RscbTextPropertiesContext textProperties = GetMergedTextProperties(contextStack);
                        if (textProperties != null)
                        {
                            if (textProperties.FontFamily != null)
                                textBlock.FontFamily = textProperties.FontFamily;
                            if (textProperties.FontStyle.HasValue)
                                textBlock.FontStyle = textProperties.FontStyle.Value;
                            if (textProperties.FontSize.HasValue && textProperties.FontSize.Value > 0)
                                textBlock.FontSize = textProperties.FontSize.Value;
                            if (textProperties.TextDecorations != null)
                                textBlock.TextDecorations = textProperties.TextDecorations;
                            if (textProperties.FontWeight.HasValue)
                                textBlock.FontWeight = textProperties.FontWeight.Value;
                            if (textProperties.Foreground != null)
                                textBlock.Foreground = textProperties.Foreground;
                            if (textProperties.Margin.HasValue)
                                textBlock.Margin = textProperties.Margin.Value;
                            MapSpecificProperties(textBlock, textProperties);
                        }

                        return new RscbLeafControlStyleMapperResult(textBlock);
                    }
                }
            }

            // Null also results for text that trims to empty, or for whitespace-only text that is
            // not between inline nodes.
            return null;
        }

        /// <summary>
        /// Uses the cached highlight brush as background only when Highlight is true; false or
        /// unset leaves the background alone.
        /// </summary>
        private static void MapSpecificProperties(TextBlock textBlock, RscbTextPropertiesContext textProperties)
        {
            if (textProperties.Highlight.HasValue && textProperties.Highlight.Value)
            {
                textBlock.Background = GetHighlightBrush();
            }
        }

        /// <summary>
        /// Text nodes count as inline, so neighbouring text never causes trimming. Elements are
        /// matched by local name only, ignoring namespace and case-sensitively against
        /// InlineElementNames. Null counts as not inline.
        /// </summary>
        private static bool IsInlineNode(XNode node)
        {
            // compare with list of inline elements
            if (node is XText)
                return true;

            XElement child = node as XElement;
            return child != null && InlineElementNames.Contains(child.Name.LocalName);
        }

        private static Brush GetHighlightBrush()
        {
            // The resource is looked up on first use; if it yields null, the ?? repeats the lookup
            // on the next call.
            return highlightBrush ?? (highlightBrush = ResourceTools.GetApplicationResource<Brush>("HighlightBrush"));
        }

        #endregion Processing
    }
}
