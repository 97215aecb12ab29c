/*
 * Turns an XHTML string into a tree of WPF controls shown inside a templated ContentControl. When
 * StructuredText changes, the text is parsed and the body element is walked recursively. For each
 * node, the best matching style mapper builds a control, the flow-break mappers mark line breaks,
 * and a context stack carries state from a mapper's create step to its finish step across nested
 * elements. Mappers reach back into the box through ITelvimexStructuredContentBoxAccess to
 * register permanent contexts, resolve or fetch resources and raise content actions. Text and
 * media widths are recomputed from the ScrollViewer viewport on every ScrollChanged, and an
 * optional anchor scrolls to a named element once layout has run.
 */
namespace Telvimex.LabCore.UI.Controls.Controls {
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Xml.Linq;
    using Telvimex.LabCore.Tracing;
    using Telvimex.LabCore.UI.Controls.Controls.Contexts;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMappers;
    using Telvimex.LabCore.UI.Controls.Tools;
    using Telvimex.LabCore.UI.MarkupExtensions;
    using Telvimex.LabCore.UI.Parameterization;
    using Telvimex.LabCore.UI.Parameterization.Mapping;

    public class TelvimexStructuredContentBox : ContentControl, ITelvimexStructuredContentBoxAccess {

        #region Constants

        public const string HyperlinkActionContextIdentifier = "Hyperlink";
        public const string RelatedLinkActionContextIdentifier = "Relatedlink";
        public const string HistoryContextIdentifier = "History";
        public const string CloseHandlerActionContextIdentifier = "CloseHandler";

        #endregion

        #region Events ------------------------------------------------------------------------------------------------

        /// <summary>
        /// Raised after ContentActionCommand by TriggerContentActionOccurredCommand.
        /// InternalUpdateContent sets it to null on every rebuild, so handlers attached while
        /// earlier content was built are dropped when new content is rendered.
        /// </summary>
        public event EventHandler<ContentActionEventArgs> ContentActionOccurred;

        #endregion

        #region Dependency Properties ---------------------------------------------------------------------------------

        /// <summary>
        /// Changing the text rebuilds the content at once if the template has been applied;
        /// otherwise the rebuild is deferred to OnApplyTemplate through contentUpdateRequired.
        /// </summary>
        public static readonly DependencyProperty StructuredTextProperty = DependencyProperty.Register(
            "StructuredText", typeof(string), typeof(TelvimexStructuredContentBox), new PropertyMetadata(null, StructuredTextPropertyChanged));

        /// <summary>
        /// Changing the anchor only schedules a scroll to the matching anchor context; the content
        /// is not rebuilt.
        /// </summary>
        public static readonly DependencyProperty AnchorProperty = DependencyProperty.Register(
            "Anchor", typeof(string), typeof(TelvimexStructuredContentBox), new PropertyMetadata(null, AnchorPropertyChanged));

        /// <summary>
        /// When set, this collection replaces the default mappers entirely instead of adding to
        /// them. A change rebuilds the content immediately, without the isLoaded check used for
        /// StructuredText.
        /// </summary>
        public static readonly DependencyProperty StyleMappersProperty = DependencyProperty.Register(
            "StyleMappers", typeof(TelvimexStructuredContentBoxStyleMappers), typeof(TelvimexStructuredContentBox), new PropertyMetadata(StyleMappersPropertyChanged));

        public static readonly DependencyProperty FlowBreakMappersProperty = DependencyProperty.Register(
            "FlowBreakMappers", typeof(TelvimexStructuredContentBoxFlowBreakMappers), typeof(TelvimexStructuredContentBox), new PropertyMetadata(FlowBreakMappersPropertyChanged));

        /// <summary>
        /// Registered without a default value; the instance constructor assigns a new collection,
        /// so each box has its own contexts.
        /// </summary>
        public static readonly DependencyProperty PermanentContextsProperty = DependencyProperty.Register(
            "PermanentContexts", typeof(RscbPermanentContextCollection), typeof(TelvimexStructuredContentBox));

        /// <summary>
        /// Receives the ContentActionEventArgs passed to RaiseContentAction; when it is null, only
        /// the ContentActionOccurred event is raised.
        /// </summary>
        public static readonly DependencyProperty ContentActionCommandProperty = DependencyProperty.Register(
            "ContentActionCommand", typeof(System.Windows.Input.ICommand), typeof(TelvimexStructuredContentBox));

        /// <summary>
        /// Executed with a ResolveResourceEventArgs; ResolveResource returns whatever ResolvedUri
        /// the command leaves on those args.
        /// </summary>
        public static readonly DependencyProperty ResolveResourceCommandProperty = DependencyProperty.Register(
            "ResolveResourceCommand", typeof(System.Windows.Input.ICommand), typeof(TelvimexStructuredContentBox));

        /// <summary>
        /// Executed with a GetResourceAsyncEventArgs that carries the caller's callback. When no
        /// command is set, DoRaiseGetResourceAsync invokes the callback itself with a null stream.
        /// </summary>
        public static readonly DependencyProperty GetResourceAsyncCommandProperty = DependencyProperty.Register(
            "GetResourceAsyncCommand", typeof(System.Windows.Input.ICommand), typeof(TelvimexStructuredContentBox));

        /// <summary>
        /// The default of positive infinity means no limit: UpdateContentWidths then sets both
        /// current widths to infinity without looking at the viewport.
        /// </summary>
        public static readonly DependencyProperty MaxTextContentWidthProperty = DependencyProperty.Register(
            "MaxTextContentWidth", typeof(double), typeof(TelvimexStructuredContentBox), new PropertyMetadata(double.PositiveInfinity, MaxTextContentWidthPropertyChanged));

        /// <summary>
        /// Multiplied by the current text width and rounded to get the media width; with the
        /// default 0.5, a text width of 600 gives 300.
        /// </summary>
        public static readonly DependencyProperty MediaContentWidthFactorProperty = DependencyProperty.Register(
            "MediaContentWidthFactor", typeof(double), typeof(TelvimexStructuredContentBox), new PropertyMetadata(0.5));

        /// <summary>
        /// Written by UpdateContentWidths; it stays at its default until the template parts exist
        /// or MaxTextContentWidth is finite.
        /// </summary>
        public static readonly DependencyProperty CurrentTextContentWidthProperty = DependencyProperty.Register(
            "CurrentTextContentWidth", typeof(double), typeof(TelvimexStructuredContentBox));

        public static readonly DependencyProperty CurrentMediaContentWidthProperty = DependencyProperty.Register(
            "CurrentMediaContentWidth", typeof(double), typeof(TelvimexStructuredContentBox));

        /// <summary>
        /// Set by UpdateHorizontalSpacerWidth to the right edge of the widest rendered element plus
        /// the presenter's left and right margins.
        /// </summary>
        internal static readonly DependencyProperty HorizontalSpacerWidthProperty = DependencyProperty.Register(
            "HorizontalSpacerWidth", typeof(double), typeof(TelvimexStructuredContentBox));

        #endregion

        #region Construction ------------------------------------------------------------------------------------------

        static TelvimexStructuredContentBox() {
            // Points the default style key at this type, so the theme style supplies the template
            // that OnApplyTemplate searches for PART_ScrollViewer and PART_ContentPresenter.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexStructuredContentBox), new FrameworkPropertyMetadata(typeof(TelvimexStructuredContentBox)));
        }

        public TelvimexStructuredContentBox() {
            PermanentContexts = new RscbPermanentContextCollection();
        }

        #endregion

        #region Properties ---------------------------------------------------------------------------------------------

        public string StructuredText {
            get { return (string) GetValue(StructuredTextProperty); }
            set { SetValue(StructuredTextProperty, value); }
        }

        public string Anchor {
            get { return (string) GetValue(AnchorProperty); }
            set { SetValue(AnchorProperty, value); }
        }

        public TelvimexStructuredContentBoxStyleMappers StyleMappers {
            get { return (TelvimexStructuredContentBoxStyleMappers) GetValue(StyleMappersProperty); }
            set { SetValue(StyleMappersProperty, value); }
        }

        public TelvimexStructuredContentBoxFlowBreakMappers FlowBreakMappers {
            get { return (TelvimexStructuredContentBoxFlowBreakMappers) GetValue(FlowBreakMappersProperty); }
            set { SetValue(FlowBreakMappersProperty, value); }
        }

        public RscbPermanentContextCollection PermanentContexts {
            get { return (RscbPermanentContextCollection) GetValue(PermanentContextsProperty); }
            private set { SetValue(PermanentContextsProperty, value); }
        }

        public System.Windows.Input.ICommand ContentActionCommand {
            get { return (System.Windows.Input.ICommand) GetValue(ContentActionCommandProperty); }
            set { SetValue(ContentActionCommandProperty, value); }
        }

        public System.Windows.Input.ICommand ResolveResourceCommand {
            get { return (System.Windows.Input.ICommand) GetValue(ResolveResourceCommandProperty); }
            set { SetValue(ResolveResourceCommandProperty, value); }
        }

        public System.Windows.Input.ICommand GetResourceAsyncCommand {
            get { return (System.Windows.Input.ICommand) GetValue(GetResourceAsyncCommandProperty); }
            set { SetValue(GetResourceAsyncCommandProperty, value); }
        }

        public double MaxTextContentWidth {
            get { return (double) GetValue(MaxTextContentWidthProperty); }
            set { SetValue(MaxTextContentWidthProperty, value); }
        }

        public double MediaContentWidthFactor {
            get { return (double) GetValue(MediaContentWidthFactorProperty); }
            set { SetValue(MediaContentWidthFactorProperty, value); }
        }

        public double CurrentTextContentWidth {
            get { return (double) GetValue(CurrentTextContentWidthProperty); }
            set { SetValue(CurrentTextContentWidthProperty, value); }
        }

        public double CurrentMediaContentWidth {
            get { return (double) GetValue(CurrentMediaContentWidthProperty); }
            set { SetValue(CurrentMediaContentWidthProperty, value); }
        }
        internal double HorizontalSpacerWidth {
            get { return (double) GetValue(HorizontalSpacerWidthProperty); }
            private set { SetValue(HorizontalSpacerWidthProperty, value); }
        }

        #endregion

        #region OnApplyTemplate ---------------------------------------------------------------------------------------

        /// <summary>
        /// Either template part may be missing; later code checks both for null. Widths are
        /// computed before the deferred content is built, so CurrentTextContentWidth already holds
        /// a value while mappers run. isLoaded is set last, so from then on a StructuredText change
        /// renders at once instead of being deferred.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            scrollViewer = GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            contentPresenter = GetTemplateChild("PART_ContentPresenter") as ContentPresenter;

            if (scrollViewer != null) {
                // ScrollChanged also fires when the viewport or extent size changes, so this keeps
                // the content widths in step with resizing as well as with scrolling.
                scrollViewer.ScrollChanged += (sender, args) => UpdateContentWidths();
            }

            UpdateContentWidths();

            if (contentUpdateRequired) {
                UpdateContent();
            }

            isLoaded = true;
        }

        #endregion

        #region Methods ------------------------------------------------------------------------------------------------

        /// <summary>
        /// Wraps the escaped message in a minimal XHTML document with a body in the XHTML namespace
        /// and renders it through the normal pipeline. It therefore replaces any current content
        /// and is styled by the same mappers, with body mapped by the body style mapper.
        /// </summary>
        protected void ShowErrorMessage(string errorMessage) {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(errorMessage, () => errorMessage);

            InternalUpdateContent(string.Format(CultureInfo.CurrentCulture, 
                @"<?xml version=""1.0""?><html xmlns=""http://www.w3.org/1999/xhtml""><body>{0}</body></html>",
                XmlTools.EscapeContent(errorMessage)));
        }

        /// <summary>
        /// Registers a mapper per key: an element name, optionally followed by a class name, or
        /// "Type:Text" for text nodes. Which of several matching entries wins is decided by the
        /// collection's FindBestMapper. Derived classes can override this to change the defaults.
        /// </summary>
        protected virtual void AddDefaultStyleMappers(TelvimexStructuredContentBoxStyleMappers mappers) {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(mappers, () => mappers);

            // All these values are read once, when the defaults are first needed. Because
            // EffectiveStyleMappers fills the default collection only while it is empty, later
            // changes to FontFamily, FontSize or FontWeight do not reach the default mappers.
            var plainTextColor = ColorExtension.ProvideValue<Brush>(Vsg2015Color.None);
            var titleTextColor = ColorExtension.ProvideValue<Brush>(Vsg2015Color.BaseBlack);
            var fontFamily = FontFamily;
            var codeFontFamily = new FontFamily("Courier New");
            var bodyFontSize = FontExtension.ProvideValue<double>(Vsg2015Font.MarkupText);
            var fontSize = FontSize;
            var cautionLabelFontSize = FontExtension.ProvideValue<double>(Vsg2015Font.MarkupTextSmall);
            // Code text uses the control's own FontSize rather than the themed markup text size
            // used for captions.
            var codeFontSize = (fontSize);
            var normalFontWeight = FontExtension.ProvideValue<FontWeight>(Vsg2015Font.MarkupText);
            // One context instance is shared by the b, strong, typeofhazard, glossterm and
            // emphasisbold mappers, and it is copied as the base of the "num" context.
            var boldTextContext = new RscbTextPropertiesContext {
                FontWeight = normalFontWeight,
            };
            var titleContext = new RscbTextPropertiesContext {
                FontWeight = normalFontWeight,
                Foreground = ColorExtension.ProvideValue<Brush>(Vsg2015Color.AqnTypoHeadline),
            };
            var italicContext = new RscbTextPropertiesContext {
                FontStyle = FontStyles.Italic,
            };
            var captionContext = new RscbTextPropertiesContext {
                FontSize = bodyFontSize,
                FontWeight = normalFontWeight,
                Margin = new Thickness(0, 8, 0, 0),
            };
            // Superscript and subscript both shrink text to 0.75 of the surrounding size and
            // differ only in the sign of the relative vertical offset: negative here, positive for
            // sub.
            var superContext = new RscbTextPropertiesContext {
                RelativeFontSizeFactor = 0.75,
                FontSizeRelativeVerticalOffset = -0.4
            };
            var subContext = new RscbTextPropertiesContext {
                RelativeFontSizeFactor = 0.75,
                FontSizeRelativeVerticalOffset = 0.4
            };
            // Shared by the hyperlink and hardware-locator mappers: links are underlined in the
            // plain text colour and are never italic.
            var hyperlinkContext = new RscbTextPropertiesContext {
                TextDecorations = TextDecorations.Underline,
                FontStyle = FontStyles.Normal,
                Foreground = plainTextColor,
            };
            var cautionContext = new RscbTextPropertiesContext {
                FontSize = cautionLabelFontSize,
                FontStyle = FontStyles.Italic,
            };

            // Script elements and header divs get a mapper that ignores the element.
            mappers.Add(new RscbIgnoreElementStyleMapper(), "script");
            mappers.Add(new RscbIgnoreElementStyleMapper(), "div", null, "header");

            mappers.Add(
                new RscbInlineStyleMapper(
                    "RSCBBodyStyle",
                    new RscbTextPropertiesContext {
                        FontSize = fontSize,
                        FontFamily = fontFamily,
                        FontWeight = FontWeight,

                    }), "body");

            mappers.Add(new RscbInlineStyleMapper("RSCBInlineStyle"), "p");
            // Headings h1 to h5 with class "title" are ignored through the same ignore mapper.
            mappers.Add(new RscbIgnoreElementStyleMapper(), "h1", "title");
            mappers.Add(new RscbIgnoreElementStyleMapper(), "h2", "title");
            mappers.Add(new RscbIgnoreElementStyleMapper(), "h3", "title");
            mappers.Add(new RscbIgnoreElementStyleMapper(), "h4", "title");
            mappers.Add(new RscbIgnoreElementStyleMapper(), "h5", "title");
            // The checklist variant and the plain ul share both list styles and differ only in the
            // item prefix. The ordered list passes a format string ("{0}.") instead of a fixed
            // glyph.
            mappers.Add(new RscbListStyleMapper("RSCBListStyle", "RSCBUnorderedListItemStyle", "□"), "ul", "checklist");
            mappers.Add(new RscbListStyleMapper("RSCBListStyle", "RSCBUnorderedListItemStyle", "•"), "ul");
            mappers.Add(new RscbListStyleMapper("RSCBListStyle", "RSCBOrderedListItemStyle", "{0}."), "ol");
            mappers.Add(new RscbListItemStyleMapper(), "li");
            // Step-result divs take this mapper only when the extra XPath condition holds, that is
            // when they contain at least one child p with class "para". Otherwise
            // FindBestStyleMapper discards the mapper.
            mappers.Add(new RscbListItemStyleMapper("RSCBUnorderedListItemStyle", "StepResultListItemIcon") { AdditionalXPathConditionToMeet = "count(./p:p[@class='para'])>0" }, "div", "stepresult");
            mappers.Add(new RscbListItemStyleMapper("RSCBUnorderedListItemStyle", "InfoListItemIcon"), "div", "info");
            mappers.Add(new RscbListItemStyleMapper("RSCBUnorderedListItemStyle") { ItemPrefix = "•" }, "div", "howtoavoid");
            mappers.Add(new RscbTableStyleMapper("RSCBTableStyle"), "table");
            mappers.Add(new RscbTableRowStyleMapper(), "tr");
            mappers.Add(new RscbTableCellStyleMapper("RSCBTableHeaderCellStyle", new RscbTextPropertiesContext { FontWeight = normalFontWeight, Foreground = titleTextColor, }), "th");
            mappers.Add(new RscbTableCellStyleMapper("RSCBTableCellStyle"), "td");
            mappers.Add(new RscbTableCellStyleMapper("RSCBTableCellStyle", new RscbTextPropertiesContext { FontWeight = normalFontWeight }), "td", "th");
            mappers.Add(new RscbFigureStyleMapper("RSCBFigureStyle"), "div", "figure");
            mappers.Add(new RscbImageStyleMapper("RscbBlockImageStyle"), "img", "block");
            mappers.Add(new RscbInlineImageStyleMapper("RscbInlineImageStyle"), "img");
            mappers.Add(new RscbInlineVideoPlayerStyleMapper("RscbMediaPlayerStyle", "RscbMediaPlayerFullscreenStyle"), "p", "video");
            mappers.Add(new RscbInlineVideoPlayerStyleMapper("RscbMediaPlayerStyle", "RscbMediaPlayerFullscreenStyle"), "div", "videoclip");
            mappers.Add(new RscbHyperlinkVideoPlayerStyleMapper("abc", "RscbMediaPlayerFullscreenStyle"), "span", "videoclip");
            mappers.Add(new RscbInlineUtilityFilmStyleMapper("RscbUtilityPlayerStyle"), "div", "utility-film");
            mappers.Add(new RscbHyperlinkUtilityFilmStyleMapper("RscbUtilityPlayerStyle"), "span", "utility-film");
            mappers.Add(new RscbInlineHardwareLocatorStyleMapper("RSCBHyperlinkStyle", hyperlinkContext), "div", "hardware-locator");
            mappers.Add(new RscbHyperlinkHardwareLocatorStyleMapper("RscbHardwareLocatorStyle"), "span", "hardware-locator");
            mappers.Add(new RscbFullScreenImageStyleMapper(), "div", "fullscreen-image-wrapper");
            mappers.Add(new RscbTextStyleMapper(), "Type:Text");
            mappers.Add(new RscbTextPropertiesStyleMapper(new RscbTextPropertiesContext { FontFamily = codeFontFamily, FontSize = codeFontSize }), "span", "codeph");
            mappers.Add(new RscbInlineStyleMapper("RSCBCodeBlockStyle", new RscbTextPropertiesContext { FontFamily = codeFontFamily, FontSize = codeFontSize }), "p", "codeblock");
            mappers.Add(new RscbTextPropertiesStyleMapper(boldTextContext), "b");
            mappers.Add(new RscbTextPropertiesStyleMapper(boldTextContext), "strong");
            mappers.Add(new RscbTextPropertiesStyleMapper(new RscbTextPropertiesContext(boldTextContext) { Margin = new Thickness(0, 0, 10, 0) }), "span", "num");
            mappers.Add(new RscbTextPropertiesStyleMapper(boldTextContext), "p", "typeofhazard");
            mappers.Add(new RscbTextPropertiesStyleMapper(boldTextContext), "div", "glossterm");
            mappers.Add(new RscbTextPropertiesStyleMapper(italicContext), "span", "emphasis");
            mappers.Add(new RscbTextPropertiesStyleMapper(boldTextContext), "span", "emphasisbold");
            // The uicontrol title styling applies only when the span's parent is not a p of class
            // title-section, title-swarea or title-swelement.
            mappers.Add(new RscbTextPropertiesStyleMapper(titleContext), "span", "uicontrol").AdditionalXPathConditionToMeet = "count(./parent::p:p[@class='title-section' or @class='title-swarea' or @class='title-swelement'])=0";
            mappers.Add(new RscbTextPropertiesStyleMapper(italicContext), "i");
            mappers.Add(new RscbTextPropertiesStyleMapper(italicContext), "em");
            mappers.Add(new RscbTextPropertiesStyleMapper(superContext), "sup");
            mappers.Add(new RscbTextPropertiesStyleMapper(subContext), "sub");
            mappers.Add(new RscbTextPropertiesStyleMapper(italicContext), "span", "filepath");
            mappers.Add(new RscbTextPropertiesStyleMapper(new RscbTextPropertiesContext { TextDecorations = TextDecorations.Underline }), "u");
            // Registered with Override, unlike every other entry here, which uses Add.
            mappers.Override(new RscbTextOnlyStyleMapper("RSCBDocumentTitleStyle"), "p", "title-message");
            mappers.Add(new RscbInlineStyleMapper("RSCBTitleStyle", captionContext), "p", "title-checkitem");
            mappers.Add(new RscbInlineStyleMapper("RSCBTitleStyle", captionContext), "p", "title-procedure");
            mappers.Add(new RscbInlineStyleMapper("RSCBTitleStyle", captionContext), "div", "title-swelement");
            mappers.Add(new RscbTextPropertiesStyleMapper(cautionContext), "div", "tablefootnotes");
            mappers.Add(new RscbTextPropertiesStyleMapper(cautionContext), "div", string.Empty, "footnotes");
            mappers.Add(new RscbInlineStyleMapper("RSCBSectionStyle"), "div", "section");
            mappers.Add(new RscbInlineStyleMapper("RSCBNegativeIndentTitleStyle", captionContext), "p", "title-swelement");
            mappers.Add(new RscbContentControlStyleMapper("RSCBNegativeIndentTitleStyle", captionContext), "p", "title-section");
            mappers.Add(new RscbContentControlStyleMapper("RSCBNegativeIndentTitleStyle", captionContext), "p", "title-swarea");
            mappers.Add(new RscbInlineStyleMapper("RSCBSectionStyle"), "div", "steps");
            mappers.Add(new RscbCaptionStyleMapper("RSCBInlineStyle", "RSCBSpacingBeforeLegend", new RscbTextPropertiesContext { FontSize = cautionLabelFontSize, FontStyle = FontStyles.Italic }), "p", "caption");
            mappers.Add(new RscbHyperlinkStyleMapper("RSCBHyperlinkStyle", hyperlinkContext), "a");
            mappers.Add(new RscbRelatedLinksStyleMapper(), "div", "related-links");
            // Each call-out class passes an icon key, an item style, an icon size key and three
            // colours. The notice entry passes a null icon, and the tip entry sets IconText to an
            // empty string.
            mappers.Add(new RscbIconTextStyleMapper("WarningIcon", "RSCBIconTextItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseWhite, Vsg2015Color.BaseBlack, Vsg2015Color.BaseWhite), "div", "alert");
            mappers.Add(new RscbIconTextStyleMapper("WarningIcon", "RSCBIconTextItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseBlack, Vsg2015Color.AqnMsgDangerBackground, Vsg2015Color.AqnMsgDangerBackground), "div", "danger");
            mappers.Add(new RscbIconTextStyleMapper("WarningIcon", "RSCBIconTextItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseWhite, Vsg2015Color.AqnMsgWarningBackground, Vsg2015Color.AqnMsgWarningBackground), "div", "warning");
            mappers.Add(new RscbIconTextStyleMapper("WarningIcon", "RSCBIconTextItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseWhite, Vsg2015Color.AqnMsgCautionBackground, Vsg2015Color.AqnMsgCautionBackground), "div", "caution");
            mappers.Add(new RscbIconTextStyleMapper(null, "RSCBIconTextItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseBlack, Vsg2015Color.None, Vsg2015Color.None), "div", "notice");
            mappers.Add(new RscbIconTextStyleMapper("PrerequisitesIcon", "RSCBPrerequisitesItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseWhite, Vsg2015Color.BaseBlack, Vsg2015Color.BaseBlack), "div", "prereq");
            mappers.Add(new RscbIconTextStyleMapper("FrequencyIcon", "RSCBPrerequisitesItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseWhite, Vsg2015Color.BaseBlack, Vsg2015Color.BaseBlack), "div", "frequency");
            mappers.Add(new RscbIconTextStyleMapper("DurationIcon", "RSCBPrerequisitesItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseWhite, Vsg2015Color.BaseBlack, Vsg2015Color.BaseBlack), "div", "duration");
            mappers.Add(new RscbIconTextStyleMapper("MaterialIcon", "RSCBPrerequisitesItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseWhite, Vsg2015Color.BaseBlack, Vsg2015Color.BaseBlack), "div", "material");
            mappers.Add(new RscbIconTextStyleMapper("TipIcon", "RSCBIconTextItemStyle", "RSCBIconTextIconSize", Vsg2015Color.BaseWhite, Vsg2015Color.AqnTypoTextInvert, Vsg2015Color.AqnTypoTextInvert) { IconText = string.Empty }, "div", "tip");
            // A non-HTML "hl" element sets Highlight on its text.
            mappers.Add(new RscbTextPropertiesStyleMapper(new RscbTextPropertiesContext() { Highlight = true }), "hl");
        }

        /// <summary>
        /// Only these block elements get breaks before and after; any element not listed here flows
        /// inline with its neighbours.
        /// </summary>
        protected virtual void AddDefaultFlowBreakMappers(TelvimexStructuredContentBoxFlowBreakMappers mappers) {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(mappers, () => mappers);

            mappers.Add(FlowBreaks.BeforeAndAfter, "p");
            mappers.Add(FlowBreaks.BeforeAndAfter, "div");
            mappers.Add(FlowBreaks.BeforeAndAfter, "ul");
            mappers.Add(FlowBreaks.BeforeAndAfter, "ol");
            mappers.Add(FlowBreaks.BeforeAndAfter, "li");
            mappers.Add(FlowBreaks.BeforeAndAfter, "table");
            mappers.Add(FlowBreaks.BeforeAndAfter, "br");
        }

        /// <summary>
        /// An explicitly set StyleMappers always wins. Otherwise the private collection is filled
        /// with the defaults on first use and reused afterwards.
        /// </summary>
        protected virtual TelvimexStructuredContentBoxStyleMappers EffectiveStyleMappers {
            get {
                if (StyleMappers != null)
                    return StyleMappers;

                if (styleMappers.IsEmpty) {
                    AddDefaultStyleMappers(styleMappers);
                }

                return styleMappers;
            }
        }

        /// <summary>
        /// Follows the same rule as EffectiveStyleMappers: the set property wins; otherwise the
        /// private collection is filled once with the defaults.
        /// </summary>
        protected virtual TelvimexStructuredContentBoxFlowBreakMappers EffectiveFlowBreakMappers {
            get {
                if (FlowBreakMappers != null)
                    return FlowBreakMappers;

                if (flowBreakMappers == null || flowBreakMappers.IsEmpty) {
                    AddDefaultFlowBreakMappers(flowBreakMappers);
                }

                return flowBreakMappers;
            }
        }

        /// <summary>
        /// Reaches the command only; TriggerContentActionOccurredCommand raises the event after
        /// this.
        /// </summary>
        protected virtual void RaiseContentAction(ContentActionEventArgs args) {
            var cmd = ContentActionCommand;
            if (cmd != null) {
                cmd.Execute(args);
            }
        }

        protected virtual void DoRaiseResolveResource(ResolveResourceEventArgs args) {
            var cmd = ResolveResourceCommand;
            if (cmd != null) {
                cmd.Execute(args);
            }
        }

        /// <summary>
        /// Without a command, the callback runs at once with a result holding a null stream, so a
        /// mapper waiting for the resource still gets an answer. With a command, calling the
        /// callback is left to that command.
        /// </summary>
        protected virtual void DoRaiseGetResourceAsync(GetResourceAsyncEventArgs args) {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(args, () => args);

            var cmd = GetResourceAsyncCommand;
            if (cmd != null) {
                cmd.Execute(args);
            }
            else {
                args.Callback(new Telvimex.LabCore.AsyncQueryResult<Stream>(null));
            }
        }

        protected virtual void UpdateContent() {
            InternalUpdateContent(StructuredText);
        }

        /// <summary>
        /// Every rebuild starts by clearing the content, the permanent contexts and the
        /// ContentActionOccurred subscribers, and by scrolling back to the origin. Null or empty
        /// text leaves the box empty. Any exception during parsing or traversal is logged and
        /// replaced by the InvalidHtml message, and the widths are recomputed in every case.
        /// </summary>
        private void InternalUpdateContent(string text) {
            Content = null;
            PermanentContexts.Clear();
            ContentActionOccurred = null;

            if (scrollViewer != null) {
                scrollViewer.ScrollToVerticalOffset(0);
                scrollViewer.ScrollToHorizontalOffset(0);
            }

            if (string.IsNullOrEmpty(text)) {
                // PropertyChanged is raised with an empty name even for empty text, so bindings on
                // PermanentContexts see that the collection was cleared.
                PermanentContexts.RaisePropertyChanged(string.Empty);
                return;
            }

            try {
                // Whitespace is kept so spaces between inline elements survive into text nodes.
                // Malformed XML throws here and ends in the catch block below.
                var doc = XDocument.Parse(text, LoadOptions.PreserveWhitespace);
                // Only a body in the XHTML namespace is rendered. For example,
                // "<html><body>x</body></html>" without xmlns finds no body and shows nothing,
                // with no error.
                var bodyName = XName.Get("body", "http://www.w3.org/1999/xhtml");

                if (doc.Root != null) {
                    var bodyElement = doc.Root.Element(bodyName);

                    if (bodyElement != null) {
                        var contextStack = new TelvimexStructuredContentBoxContextStack();
                        // The box itself is wrapped as the root container, so top-level controls
                        // created by the mappers are added to this control's content.
                        TraverseDocument(bodyElement, new RscbContentControlStyleMapperResult(this), contextStack);

                        // Each push a mapper makes in CreateContent has to be popped in
                        // FinishContent. Leftover entries raise an exception, which the catch
                        // block turns into the error message.
                        if (contextStack.Count > 0)
                            throw new TelvimexStructuredContentBoxException("Context stack is not balanced after document traversal.");

                        // Runs after traversal so the anchor contexts registered by mappers are
                        // already in PermanentContexts.
                        ScrollToAnchor();
                    }
                }

                PermanentContexts.RaisePropertyChanged(string.Empty);
            }
            catch (Exception ex) {
                Tracer.Create<TelvimexStructuredContentBox>().Exception(ex, "TelvimexStructuredContentBox.UpdateContent failed.");
                // Re-enters InternalUpdateContent with a small valid document, which discards any
                // partly built content.
                ShowErrorMessage(Properties.Resources.InvalidHtml);
            }
            finally {
                UpdateContentWidths();
            }
        }

        /// <summary>
        /// The command runs before the event handlers, and both receive the same args instance.
        /// </summary>
        protected void TriggerContentActionOccurredCommand(ContentActionEventArgs args) {
            RaiseContentAction(args);
            var handler = ContentActionOccurred;
            if (handler != null) {
                handler(this, args);
            }
        }

        protected RscbPermanentContext AddPermanentContext(RscbPermanentContext context) {
            PermanentContexts.Add(context);
            return context;
        }

        /// <summary>
        /// The result comes only from ResolvedUri on the args, as set by ResolveResourceCommand
        /// through DoRaiseResolveResource.
        /// </summary>
        protected Uri ResolveResource(string baseResourcePath, string resourcePath) {
            var args = new ResolveResourceEventArgs(baseResourcePath, resourcePath);
            DoRaiseResolveResource(args);
            return args.ResolvedUri;
        }

        /// <summary>
        /// A null or empty resource name and a null callback are rejected before any command runs.
        /// </summary>
        protected void GetResourceAsync(string resourceName, Telvimex.LabCore.AsyncQueryCallback<Stream> callback) {
            Telvimex.LabCore.Guard.ArgumentIsNotNullOrEmpty(resourceName, () => resourceName);
            Telvimex.LabCore.Guard.ArgumentIsNotNull(callback, () => callback);

            var args = new GetResourceAsyncEventArgs(resourceName, callback);
            DoRaiseGetResourceAsync(args);
        }

        /// <summary>
        /// The lookup is posted at Background priority so layout has placed the controls first. The
        /// first anchor context whose Anchor equals the current Anchor is used, read when the
        /// callback runs. Its offset from this control is added to the current vertical offset: at
        /// offset 200 with the anchor 150 below the top, the result is 350. Transform failures are
        /// logged and ignored.
        /// </summary>
        protected virtual void ScrollToAnchor() {
            if (!string.IsNullOrEmpty(Anchor)) {
                this.Dispatcher.BeginInvoke(new Action(() => {
                    var contextForAnchor = PermanentContexts.OfType<RscbAnchorPermanentContext>().FirstOrDefault(context => context.Anchor == Anchor);

                    if (contextForAnchor != null && contextForAnchor.AssociatedControl != null) {
                        try {
                            var relativePosition = contextForAnchor.AssociatedControl.TransformToVisual(this).Transform(new Point());

                            if (scrollViewer != null) {
                                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + relativePosition.Y);
                            }
                        }
                        catch (Exception ex) {
                            Tracer.Create<TelvimexStructuredContentBox>().Exception(ex, "TelvimexStructuredContentBox.ScrollToAnchor failed because of invalid control states - this is not fatal.");
                        }
                    }
                }), DispatcherPriority.Background);
            }
        }

        #endregion

        /// <summary>
        /// The explicit interface members forward to the protected methods, so mappers can use
        /// these through ITelvimexStructuredContentBoxAccess while the methods stay protected on
        /// the class.
        /// </summary>
        void ITelvimexStructuredContentBoxAccess.TriggerContentActionOccurredCommand(ContentActionEventArgs args) {
            TriggerContentActionOccurredCommand(args);
        }

        Telvimex.LabCore.UI.Controls.Controls.Contexts.RscbPermanentContext ITelvimexStructuredContentBoxAccess.AddPermanentContext(
            Telvimex.LabCore.UI.Controls.Controls.Contexts.RscbPermanentContext context) {

            return AddPermanentContext(context);
        }

        /// <summary>
        /// The one-argument overload resolves with a null base path.
        /// </summary>
        Uri ITelvimexStructuredContentBoxAccess.ResolveResource(string resourcePath) {
            return ResolveResource(null, resourcePath);
        }

        Uri ITelvimexStructuredContentBoxAccess.ResolveResource(string baseResourceName, string resourceName) {
            return ResolveResource(baseResourceName, resourceName);
        }

        void ITelvimexStructuredContentBoxAccess.GetResourceAsync(string resourceName, Telvimex.LabCore.AsyncQueryCallback<Stream> callback) {
            GetResourceAsync(resourceName, callback);
        }

        #region Content creation --------------------------------------------------------------------------------------

        /// <summary>
        /// Processing order per node: the mapper creates content; a created control is added to the
        /// current container, and its result becomes the container for the children. Then the name
        /// is applied, p elements push an inline context, flow breaks are applied and the children
        /// are walked. Finally FinishContent is called and the inline context is popped.
        /// FinishContent receives the new result when a control was created, otherwise the parent
        /// container.
        /// </summary>
        private void TraverseDocument(XNode node, RscbStyleMapperResultBase container, TelvimexStructuredContentBoxContextStack contextStack) {
            var el = node as XElement;
            var traverseContent = true;
            FrameworkElement createdControl = null;
            var styleMapper = FindBestStyleMapper(node);

            if (styleMapper != null) {
                // A null result, or a result without a control, creates nothing, and the node's
                // children are then added to the parent container.
                var result = styleMapper.CreateContent(node, contextStack, this, container);

                if (result != null) {
                    if (result.Control != null) {
                        createdControl = result.Control;
                        container.AddContentToControl(result.Control);
                        container = result;

                        if (el != null) {
                            var controlName = el.AttributeValue("name");
                            // Only names made of letters and digits, starting with a letter, are
                            // accepted. For example "step1" is used and "step-1" or "1step" is
                            // ignored. This keeps an arbitrary document attribute from reaching
                            // FrameworkElement.Name.
                            if (IsValidControlName(controlName) && !char.IsDigit(controlName[0])) {
                                result.Control.Name = controlName;
                            }
                        }
                    }

                    // AreChildNodesProcessed means the mapper already handled the children itself,
                    // so the loop below is skipped.
                    traverseContent = !result.AreChildNodesProcessed;
                }
            }

            var pushedInlineContext = false;
            // Every p element pushes an inline context, whatever mapper it has, and it is popped
            // only after FinishContent, so mappers of nested nodes can see it on the stack.
            if (el != null && el.Name.LocalName == "p") {
                contextStack.Push(new RscbInlineContext(node));
                pushedInlineContext = true;
            }

            // When the node created a control, the break is attached to that control. Otherwise
            // the previous sibling control gets an After break. For example, a br with no mapper
            // creates nothing, so the control before it gets the break.
            var flowBreak = EffectiveFlowBreakMappers.FindBestMapper(node);
            if (flowBreak != FlowBreaks.None) {
                if (createdControl != null) {
                    WrappingPanel.AddFlowBreak(createdControl, flowBreak);
                }
                else {
                    AddBreakAfterLastControl(container);
                }
            }

            if (traverseContent && el != null) {
                // Walks all child nodes, including text nodes, which reach the "Type:Text" mapper.
                for (var child = el.FirstNode; child != null; child = child.NextNode) {
                    TraverseDocument(child, container, contextStack);
                }
            }

            // FinishContent runs even when the mapper processed the children itself.
            if (styleMapper != null) {
                styleMapper.FinishContent(node, contextStack, this, container);
            }

            if (pushedInlineContext) {
                contextStack.Pop();
            }
        }

        #endregion

        #region Private methods ---------------------------------------------------------------------------------------

        /// <summary>
        /// Visits every element under the content presenter, as the visitor returns true each time,
        /// and keeps the largest right edge. For example, an element at X=20 with width 300 gives
        /// 320, and margins of 10 and 10 make the spacer 340. It is only called once
        /// contentPresenter is known to be non-null.
        /// </summary>
        private void UpdateHorizontalSpacerWidth() {
            var calculatedContentWidth = 0.0;
            contentPresenter.RecursiveControlVisitor(element => {
                var frameworkElement = element as FrameworkElement;
                if (frameworkElement != null) {
                    calculatedContentWidth = Math.Max(calculatedContentWidth, GetElementRelativeWidth(frameworkElement));
                }
                return true;
            });
            HorizontalSpacerWidth = calculatedContentWidth + contentPresenter.Margin.Left + contentPresenter.Margin.Right;
        }

        /// <summary>
        /// The right edge is measured relative to the presenter. If the transform throws, for
        /// example because the element is not in the same visual tree, only its width is used.
        /// </summary>
        private double GetElementRelativeWidth(FrameworkElement element) {
            try {
                var position = element.TransformToVisual(contentPresenter).Transform(new Point());
                return element.ActualWidth + position.X;
            }
            catch {
                return element.ActualWidth;
            }
        }

        /// <summary>
        /// A mapper found by key but rejected by IsApplicableToNode, such as one whose XPath
        /// condition fails, yields null with no fallback to another entry. The node then creates no
        /// control, but its children are still traversed.
        /// </summary>
        private Telvimex.LabCore.UI.Controls.Controls.StyleMappers.RscbStyleMapperBase FindBestStyleMapper(XNode node) {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(node, () => node);

            var styleMapper = EffectiveStyleMappers.FindBestMapper(node);

            if (styleMapper != null && !styleMapper.IsApplicableToNode(node)) {
                styleMapper = null;
            }

            return styleMapper;
        }

        /// <summary>
        /// Null or empty names fail. Uppercasing with the invariant culture lets lowercase ASCII
        /// letters pass the A–Z range check.
        /// </summary>
        private static bool IsValidControlName(string controlName) {
            return !string.IsNullOrEmpty(controlName) && controlName.ToUpper(CultureInfo.InvariantCulture).All(ch => (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9'));
        }

        /// <summary>
        /// Nothing changes if a template part is missing and the limit is finite. The spacer width
        /// is only refreshed in the finite-limit branch.
        /// </summary>
        private void UpdateContentWidths() {
            if (double.IsPositiveInfinity(MaxTextContentWidth)) {
                CurrentTextContentWidth = double.PositiveInfinity;
                CurrentMediaContentWidth = double.PositiveInfinity;
            }
            else if (scrollViewer != null && contentPresenter != null) {
                // The presenter's margins are taken off the viewport width, and
                // VsgParameterMapping.Instance.Y is also subtracted when the vertical scrollbar is
                // collapsed.
                var viewportWidth = scrollViewer.ViewportWidth - contentPresenter.Margin.Left - contentPresenter.Margin.Right;
                if (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Collapsed) {
                    viewportWidth -= VsgParameterMapping.Instance.Y;
                }
                // One unit is taken off, and the result is clamped at zero. For example, with a
                // viewport of 801 and a limit of 700, the width is 699.
                var currentTextContentWidth = Math.Max(0.0, Math.Min(viewportWidth, MaxTextContentWidth) - 1);

                // Growth of up to 1 unit is ignored, but any shrink is applied. From 500, a new
                // value of 500.8 keeps 500, while 499.5 is applied and gives a media width of
                // round(499.5 × 0.5) = 250 with the default factor.
                if (Math.Abs(CurrentTextContentWidth - currentTextContentWidth) > 1 || currentTextContentWidth < CurrentTextContentWidth) {
                    CurrentTextContentWidth = currentTextContentWidth;
                    CurrentMediaContentWidth = Math.Round(CurrentTextContentWidth * MediaContentWidthFactor);
                }

                UpdateHorizontalSpacerWidth();
            }
        }

        /// <summary>
        /// Does nothing while the container has no child control yet, so a break at the very start
        /// of a container is dropped.
        /// </summary>
        private static void AddBreakAfterLastControl(RscbStyleMapperResultBase container) {
            var lastChild = container.LastChildOfControl;

            if (lastChild != null) {
                WrappingPanel.AddFlowBreak(lastChild, FlowBreaks.After);
            }
        }

        #endregion

        #region Property changed --------------------------------------------------------------------------------------

        /// <summary>
        /// Before the template is applied, the change is only flagged, and OnApplyTemplate performs
        /// the rebuild.
        /// </summary>
        private static void StructuredTextPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            var ctrl = obj as TelvimexStructuredContentBox;

            if (ctrl != null) {
                if (ctrl.isLoaded) {
                    ctrl.UpdateContent();
                }
                else {
                    ctrl.contentUpdateRequired = true;
                }
            }
        }

        private static void AnchorPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            var ctrl = obj as TelvimexStructuredContentBox;

            if (ctrl != null) {
                ctrl.ScrollToAnchor();
            }
        }

        /// <summary>
        /// Rebuilds even before the template is applied; in that case there is no ScrollViewer to
        /// reset, and the widths are left unchanged.
        /// </summary>
        private static void StyleMappersPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            var ctrl = obj as TelvimexStructuredContentBox;

            if (ctrl != null) {
                ctrl.UpdateContent();
            }
        }

        private static void FlowBreakMappersPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            var ctrl = obj as TelvimexStructuredContentBox;

            if (ctrl != null) {
                ctrl.UpdateContent();
            }
        }

        /// <summary>
        /// A new limit updates the widths at once, without rebuilding the content.
        /// </summary>
        private static void MaxTextContentWidthPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            var ctrl = obj as TelvimexStructuredContentBox;

            if (ctrl != null) {
                ctrl.UpdateContentWidths();
            }
        }

        #endregion

        #region Fields ------------------------------------------------------------------------------------------------

        /// <summary>
        /// Per-instance default collections, filled lazily by EffectiveStyleMappers and
        /// EffectiveFlowBreakMappers only when the matching property is null.
        /// </summary>
        private readonly TelvimexStructuredContentBoxStyleMappers styleMappers = new TelvimexStructuredContentBoxStyleMappers();
        private readonly TelvimexStructuredContentBoxFlowBreakMappers flowBreakMappers = new TelvimexStructuredContentBoxFlowBreakMappers();

        /// <summary>
        /// Both are set in OnApplyTemplate and stay null when the template lacks the named part, so
        /// every use checks them first.
        /// </summary>
        private ScrollViewer scrollViewer;
        private ContentPresenter contentPresenter;
        /// <summary>
        /// Set only at the end of OnApplyTemplate; until then, StructuredText changes only set
        /// contentUpdateRequired.
        /// </summary>
        private bool isLoaded;
        private bool contentUpdateRequired;

        #endregion
    }
}
