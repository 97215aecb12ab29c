/*
 * Shows troubleshooter content as a series of steps that the user walks through by anchor. Markup
 * classes are mapped to troubleshooter controls, each mapper tagged with a permanent context
 * identifier, and after each content update those contexts are grouped into steps, with each check
 * item owning the anchor contexts that follow it. Actions from the controls move through the
 * steps: visited steps are pushed on a stack, popped on previous, and cleared on finish or a
 * confirmed cancel. Changing Anchor shows only the steps carrying that anchor and adds or removes
 * their controls in the choices WrappingPanel.
 */
namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using CalloutService;
    using Contexts;
    using MarkupExtensions;
    using Parameterization;
    using Parameterization.Mapping;
    using StyleMappers;
    using Tools;

    public class TelvimexTroubleshooterContentBox : TelvimexStructuredContentBox
    {
        /// <summary>
        /// The context identifier for actions triggered from within troubleshooters.
        /// </summary>
        public const string ToolStartActionContextIdentifier = "ToolStart";

        /// <summary>
        /// Together with ToolStart, these values are matched against ActionContext in
        /// RaiseContentAction; any other value is simply forwarded to the base class.
        /// </summary>
        public const string TroubleshooterCancelActionContextIdentifier = "TroubleshooterCancel";

        public const string TroubleshooterPreviousActionContextIdentifier = "TroubleshooterPrevious";

        public const string TroubleshooterNextActionContextIdentifier = "TroubleshooterNext";
        
        public const string TroubleshooterFinishActionContextIdentifier = "TroubleshooterFinish";

        /// <summary>
        /// The choice container identifier.
        /// </summary>
        private const string ChoicesPermanentContextIdentifier = "TroubleshooterChoices";
        
        /// <summary>
        /// This identifier is given to the check item mapper, and UpdateContent looks for contexts
        /// with it to set the previous button on finished-choices controls.
        /// </summary>
        private const string FinshedChoicesPermanentContextIdentifier = "TroubleshooterFinishedChoices";

        /// <summary>
        /// The choice identifier.
        /// </summary>
        private const string ChoicePermanentContextIdentifier = "TroubleshooterChoice";

        /// <summary>
        /// The check item start identifier.
        /// </summary>
        private const string CheckItemStartPermanentContextIdentifier = "TroubleshooterCheckItemStart";
        
        /// <summary>
        /// In UpdateContent, this identifier and the check item start identifier each open a new
        /// TroubleshooterStep.
        /// </summary>
        private const string CheckItemPermanentContextIdentifier = "TroubleshooterCheckItem";

        /// <summary>
        /// Stays null in design mode, since the constructor resolves it only outside the designer.
        /// </summary>
        private readonly ICalloutService calloutService;

        /// <summary>
        /// Rebuilt on every UpdateContent, in the order of PermanentContexts.
        /// </summary>
        private readonly IList<TroubleshooterStep> troubleshooterSteps = new List<TroubleshooterStep>();

        /// <summary>
        /// Holds the steps visited so far, with the current step on top. Tool start and next push,
        /// previous pops, and ResetAllChoiceValues clears it.
        /// </summary>
        private readonly Stack<TroubleshooterStep> troubleshooterChoices = new Stack<TroubleshooterStep>();

        /// <summary>
        /// The latest cancel confirmation callout, closed by its yes and no commands.
        /// </summary>
        private ICallout callout;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexTroubleshooterContentBox" /> class.
        /// </summary>
        public TelvimexTroubleshooterContentBox()
        {
            if (!Designer.IsDesignMode)
            {
                this.calloutService = ServiceLocator.Current.Resolve<ICalloutService>();
            }
        }

        /// <summary>
        /// Gets the troubleshooter steps of the current selection.
        /// </summary>
        public IEnumerable<TroubleshooterStep> GetTroubleshooterSteps()
        {
            // Returns a copy of the stack, which lists the most recently visited step first.
            return this.troubleshooterChoices.ToList();
        }

        /// <summary>
        /// Adds default <see cref="TelvimexStructuredContentBoxStyleMappers"/> to the specified style mapper collection.
        /// </summary>
        /// <param name="mappers">The source style mapper collection to add the mappers to.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if an argument is <c>null</c>.
        /// </exception>
        protected override void AddDefaultStyleMappers(TelvimexStructuredContentBoxStyleMappers mappers)
        {
            Guard.ArgumentIsNotNull(mappers, "mappers");

            FontWeight headerFontWeight = FontExtension.ProvideValue<FontWeight>(Vsg2015Font.Heading2);
            // Base mappers are registered before the troubleshooter-specific ones, which target
            // element name and class pairs such as div with class checkitem. The
            // PermanentContextIdentifier set on a mapper is the identifier that UpdateContent and
            // ResetAllChoiceValues later search PermanentContexts for.
            base.AddDefaultStyleMappers(mappers);
            mappers.Override(new RscbIgnoreElementStyleMapper(), "div", null, "header");
            mappers.Override(new RscbIgnoreElementStyleMapper(), "span", "STYLE");
            mappers.Override(new RscbToolStartStyleMapper("RSCBInlineStyle") { PermanentContextIdentifier = CheckItemStartPermanentContextIdentifier }, "p", "shortdesc");
            mappers.Override(new RscbToolStartStyleMapper("RSCBToolStartStyle") { PermanentContextIdentifier = CheckItemStartPermanentContextIdentifier }, "div", "longdesc");
            mappers.Override(new RscbTroubleshooterChoicesStyleMapper("RSCBTroubleshooterChoicesStyle") { PermanentContextIdentifier = ChoicesPermanentContextIdentifier }, "div", "ciquestion");
            mappers.Override(new RscbTroubleshooterChoiceStyleMapper("RSCBTroubleshooterChoiceStyle") { PermanentContextIdentifier = ChoicePermanentContextIdentifier }, "p", "choice");
            // The check item mapper also receives the finished-choices identifier, which
            // UpdateContent looks for to configure the previous button of finished-choices
            // controls.
            mappers.Override(new RscbTroubleshooterCheckItemStyleMapper("RSCBTroubleshooterPageContainerControl", "RSCBTroubleshooterFinishedChoicesStyle", FinshedChoicesPermanentContextIdentifier) { PermanentContextIdentifier = CheckItemPermanentContextIdentifier }, "div", "checkitem");
            mappers.Add(new RscbTextPropertiesStyleMapper(new RscbTextPropertiesContext { FontWeight = headerFontWeight, Margin = new Thickness(0, 0, 0, VsgParameterMapping.Instance.Svs) }), "p", "question");
            mappers.Add(new RscbTroubleshooterStepsStyleMapper("RSCBTroubleshooterSteps"), "div", "placeholder-container");
            mappers.Override(new RscbTroubleshooterTitleStyleMapper(new RscbTextPropertiesContext { FontSize = FontExtension.ProvideValue<double>(Vsg2015Font.Heading2), FontWeight = headerFontWeight, Margin = new Thickness(0, VsgParameterMapping.Instance.Svs, 0, 0) }, "RSCBTitleStyle"), "p", "title-checkitem");
        }

        /// <summary>
        /// Handles the specified <paramref name="args" />, navigating the troubleshooter steps where applicable.
        /// </summary>
        /// <param name="args">
        /// The source action.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="args"/> is <c>null</c>.
        /// </exception>
        protected override void RaiseContentAction(ContentActionEventArgs args)
        {
            Guard.ArgumentIsNotNull(args, "args");

            // Tool start goes to the first step that has any anchor. Given the grouping in
            // UpdateContent, that is never a check item start step. If no step has an anchor,
            // nothing is pushed, but the action is still forwarded.
            if (args.ActionContext == ToolStartActionContextIdentifier)
            {
                var firstSuitableStep = troubleshooterSteps.FirstOrDefault(s => s.AnchorContexts.Any());
                if (firstSuitableStep != null)
                {
                    this.Anchor = firstSuitableStep.AnchorContexts.First().Anchor;
                    this.troubleshooterChoices.Push(firstSuitableStep);
                }
                
                base.RaiseContentAction(args);
            }
            else if (args.ActionContext == TroubleshooterPreviousActionContextIdentifier)
            {
                // Stack.Pop throws InvalidOperationException on an empty stack, so previous needs
                // a prior tool start or next. When the pop empties the stack, Anchor keeps its
                // current value, and previous is not forwarded to the base class.
                this.troubleshooterChoices.Pop();
                if (this.troubleshooterChoices.Any())
                {
                    var step = this.troubleshooterChoices.Peek();
                    if (step != null)
                    {
                        this.Anchor = step.AnchorContexts.Any() ? step.AnchorContexts.First().Anchor : string.Empty;
                    }
                }
            }
            else if (args.ActionContext == TroubleshooterNextActionContextIdentifier)
            {
                // The anchor part of the action path selects the first step owning that anchor. A
                // step is pushed once per next, even if it is already on the stack.
                var anchor = PathTools.GetAnchor(args.ActionPath);
                var step = this.troubleshooterSteps.FirstOrDefault(s =>
                    s.AnchorContexts.Any(anchorContext =>
                    anchorContext.Anchor == anchor));
                if (step != null)
                {
                    this.Anchor = anchor;
                    this.troubleshooterChoices.Push(step);
                }
                else
                {
                    // An unknown anchor leaves Anchor and the stack unchanged and only shows a
                    // message callout with StaysOpen off.
                    this.calloutService.ShowCallout(string.Empty, UIResources.AnchorInvalidMessage, new CalloutConfiguration { StaysOpen = false });
                }
            }
            else if (args.ActionContext == TroubleshooterCancelActionContextIdentifier)
            {
                // Cancel is not forwarded right away: the reset and the base call run only when
                // the user picks yes in the modal callout, while no just closes it.
                var cancelCommand = new DelegateCommand(() =>
                 {
                     this.Anchor = string.Empty;
                     this.ResetAllChoiceValues();
                     base.RaiseContentAction(args);
                     // The field is set only once ShowCallout returns, so the command checks it
                     // before closing.
                     if (this.callout != null)
                     {
                         this.callout.Close();
                     }
                 });
                var closeCommand = new DelegateCommand(() => this.callout.Close());

                var callout = new TelvimexCalloutContentControl
                {
                    Content = CreateCalloutContent(cancelCommand, closeCommand, Telvimex.LabCore.UI.Controls.Resources.ConfirmmessageClosetroubleshooter),
                    Header = Telvimex.LabCore.UI.Controls.Resources.CloseTroubleshooterTitle
                };
                var configuration = new CalloutConfiguration
                {
                    IsModal = true
                };
                this.callout = this.calloutService.ShowCallout("RSCBTroubleshooterChoicesCancelButton", callout, configuration);
            }
            else if (args.ActionContext == TroubleshooterFinishActionContextIdentifier)
            {
                // Finish resets at once without confirmation, then forwards the action.
                this.Anchor = string.Empty;
                this.ResetAllChoiceValues();
                base.RaiseContentAction(args);
            }
            else
            {
                base.RaiseContentAction(args);
            }
        }

        /// <summary>
        /// Updates the content source within the <see cref="ContentPresenter" />.
        /// </summary>
        protected override void UpdateContent()
        {
            // Steps from earlier content are discarded and rebuilt from PermanentContexts after
            // the base update.
            base.UpdateContent();

            troubleshooterSteps.Clear();
            // Contexts are walked in order, and ones with an empty identifier are skipped. For a
            // check item start context S followed by anchor contexts A1, then check item C1,
            // anchors A2 and A3, then check item C2, the steps are S with no anchors, C1 with A2
            // and A3, and C2 with none.
            foreach (var context in this.PermanentContexts)
            {
                if (!string.IsNullOrEmpty(context.Identifier))
                {
                    if (context.Identifier == CheckItemPermanentContextIdentifier || context.Identifier == CheckItemStartPermanentContextIdentifier)
                    {
                        var step = new TroubleshooterStep { StepControlContext = context };
                        this.troubleshooterSteps.Add(step);
                    }
                    else
                    {
                        var anchorContext = context as RscbAnchorPermanentContext;
                        if (anchorContext != null && !string.IsNullOrEmpty(anchorContext.Anchor))
                        {
                            // Anchors that come before any step, or right after a check item start
                            // step, belong to no step and are dropped.
                            var step = this.troubleshooterSteps.LastOrDefault();
                            if (step != null && step.StepControlContext.Identifier != CheckItemStartPermanentContextIdentifier)
                            {
                                step.AnchorContexts.Add(anchorContext);
                            }
                        }
                    }
                }
            }

            // Only the first choices control found gets its previous button disabled; the flag
            // flips only when the cast succeeds. The finished-choices controls below then enable
            // previous only if some choices control was found, so content without choices leaves
            // it disabled.
            var isFirstChoice = true;
            foreach (var choicesContextDummy in this.PermanentContexts.Where(context => context.Identifier == ChoicesPermanentContextIdentifier))
            {
                var choicesDummy = choicesContextDummy.AssociatedControl as RscbTroubleshooterChoices;
                if (choicesDummy != null)
                {
                    choicesDummy.IsPreviousButtonEnabled = !isFirstChoice;
                    isFirstChoice = false;
                }
            }

            foreach (var choicesContextDummy in this.PermanentContexts.Where(context => context.Identifier == FinshedChoicesPermanentContextIdentifier && context.AssociatedControl != null))
            {
                var choicesDummy = choicesContextDummy.AssociatedControl as RscbTroubleshooterFinishedChoices;
                if (choicesDummy != null)
                {
                    choicesDummy.IsPreviousButtonEnabled = !isFirstChoice;
                }
            }

            // An empty anchor shows only steps without anchors and hides every anchored step whose
            // control exists.
            this.UpdateControlVisibilities(string.Empty);
        }

        /// <summary>
        /// Scrolls to the selected anchor.
        /// </summary>
        protected override void ScrollToAnchor()
        {
            // Instead of scrolling, the current Anchor decides which steps are visible.
            this.UpdateControlVisibilities(this.Anchor);
        }

        /// <summary>
        /// Finish and confirmed cancel call this right after clearing Anchor, so no checked choice,
        /// choice path or visited step survives.
        /// </summary>
        private void ResetAllChoiceValues()
        {
            var choices = this.PermanentContexts.Where(context => context.Identifier == ChoicePermanentContextIdentifier);
            foreach (TelvimexRadioButton choiceControl in from choiceContext in choices let radioButton = choiceContext.AssociatedControl as TelvimexRadioButton where radioButton != null select radioButton)
            {
                // Setting null, not false, puts each radio button in its indeterminate state.
                choiceControl.IsChecked = null;
            }

            var troubleshooterChoicesContext = this.PermanentContexts.Where(context => context.Identifier == ChoicesPermanentContextIdentifier).ToList();
            foreach (var choicesControl in troubleshooterChoicesContext.Select(context => context.AssociatedControl as RscbTroubleshooterChoices))
            {
                if (choicesControl != null)
                {
                    choicesControl.CurrentChoicePath = null;
                }
            }

            this.troubleshooterChoices.Clear();
        }

        /// <summary>
        /// hides or shows the checkitems depending on whether the specified anchor is found or not
        /// </summary>
        /// <param name="anchor">The anchor to navigate to</param>
        private void UpdateControlVisibilities(string anchor)
        {
            // A non-empty anchor that no step owns changes nothing, so visibility stays as it was.
            if (string.IsNullOrEmpty(anchor) || this.troubleshooterSteps.SelectMany(step => step.AnchorContexts).Any(anchorContext => anchorContext.Anchor == anchor))
            {
                // If no WrappingPanel is found, only Visibility changes.
                var choicesPanel = this.FindControlType<WrappingPanel>();
                foreach (var step in this.troubleshooterSteps)
                {
                    var stepControl = step.StepControlContext.AssociatedControl;
                    if (stepControl != null)
                    {
                        bool isVisible;
                        if (step.AnchorContexts.Any())
                        {
                            // A step with anchors shows only for one of its own anchors. A step
                            // without anchors shows only when the anchor is empty, such as the
                            // start step before tool start.
                            isVisible = step.AnchorContexts.Any(anchorContext => anchorContext.Anchor == anchor);
                        }
                        else
                        {
                            isVisible = string.IsNullOrEmpty(anchor);
                        }

                        stepControl.Visibility = isVisible.BoolToVisibility();
                        
                        // Add/Remove the choices manually into the WrappingPanel since hiding the RscbTroubleshooterChoicesControl itself breaks bubbling events
                        if (choicesPanel != null)
                        {
                            if (isVisible)
                            {
                                // Visible controls not yet in the panel are appended at its end,
                                // so panel order follows the order in which steps became visible,
                                // not document order.
                                if (!choicesPanel.Children.Contains(stepControl))
                                {
                                    choicesPanel.Children.Add(stepControl);
                                }
                            }
                            else
                            {
                                choicesPanel.Children.Remove(stepControl);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the confirmation body: the prompt above a right-aligned row holding a No button
        /// and then a Yes button, wired to the given commands.
        /// </summary>
        private static FrameworkElement CreateCalloutContent(ICommand yesCommand, ICommand noCommand, string prompt)
        {
            var container = new TelvimexControlBar
            {
                Orientation = System.Windows.Controls.Orientation.Vertical
            };
            container.Children.Add(new System.Windows.Controls.TextBlock
            {
                Text = prompt
            });

            var noButton = new TelvimexButton
            {
                Content = Telvimex.LabCore.UI.Controls.Resources.ButtonNo, 
                Command = noCommand,
                Name = "NoButton"
            };

            var yesButton = new TelvimexButton
            {
                Content = Telvimex.LabCore.UI.Controls.Resources.ButtonYes,
                Command = yesCommand,
                Name = "YesButton"
            };

            var buttonContainer = new TelvimexControlBar
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            buttonContainer.Children.Add(noButton);
            buttonContainer.Children.Add(yesButton);

            container.Children.Add(buttonContainer);
            return container;
        }
    }
}
