/*
 * Tracks a list of registered editing subservices and answers, across all of them, whether any is
 * editing and whether any has pending changes. Register and Unregister change that shared list,
 * which every property and activity builder reads. EnsureNotEditingActivity returns true at once
 * when nothing is editing. Otherwise it discards silently if no editing subservice has changes, or
 * asks Save/Discard/Cancel and then saves, discards or yields false. The Save and Discard
 * activities act only on subservices that are currently editing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Controls;
using Telvimex.LabCore.UI.Controls.Controls;

namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
    public class ApplicationEditingService : IEditingService
    {
        public IActivity<TelvimexMessageBoxReturnValue> DefaultSaveDiscardCancelCalloutActivity(ActionRequester requester)
        {
            Guard.ArgumentIsNotNull(requester, () => requester);

            // The message text is computed once, here, from the subservices that are editing and
            // have changes. The dialog is aimed at the requester's Target.
            return new TelvimexMessageBoxActivity(ChangeDescriptions, Messages.SaveDiscardCancelDialogTitle, TelvimexMessageBoxButton.SaveDiscardCancel)
            {
                Target = requester.Target
            };
        }

        public void RegisterEditingSubservice(IEditingSubservice subservice)
        {
            Guard.ArgumentIsNotNull(subservice, () => subservice);

            // List.Add accepts duplicates, so registering the same subservice twice makes it count
            // twice and save or discard twice.
            this.subServices.Add(subservice);
        }

        public void UnregisterEditingSubservice(IEditingSubservice subservice)
        {
            Guard.ArgumentIsNotNull(subservice, () => subservice);

            // Removes only the first matching entry and does nothing if the subservice is absent.
            this.subServices.Remove(subservice);
        }

        public bool IsAnyEditing
        {
            get { return this.subServices.Any(s => s.IsAnyEditing); }
        }

        public bool HasAnyChanges
        {
            // Changes count only while the subservice is also editing, so leftover changes outside
            // editing never trigger the prompt.
            get { return this.subServices.Any(s => s.HasAnyChanges && s.IsAnyEditing); }
        }

        private string ChangeDescriptions
        {
            get
            {
                List<string> descriptions = this.subServices
                    .Where(s => s.HasAnyChanges && s.IsAnyEditing)
                    .SelectMany(s => s.ChangeDescriptions)
                    .ToList();
                // For example, descriptions "A" and "B" give "• A", newline, "• B", newline, then
                // the dialog text. A single "A" gets no bullet, and none falls back to the default
                // context.
                String header;
                switch (descriptions.Count)
                {
                    case 0:
                        header = Messages.SaveDiscardCancelDialogDefaultContext;
                        break;
                    case 1:
                        header = String.Join(Environment.NewLine, descriptions);
                        break;
                    default:
                        header = String.Join(Environment.NewLine, descriptions.Select(d => String.Format(CultureInfo.InvariantCulture, "• {0}", d)));
                        break;
                }

                return String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", header, Environment.NewLine, Messages.SaveDiscardCancelDialogText);
            }
        }

        public IActivity<bool> EnsureNotEditingActivity(ActionRequester requester)
        {
            // Short-circuits so the caller proceeds without any dialog.
            if (!this.IsAnyEditing)
            {
                return new FuncActivity<bool>(() => true);
            }

            // The bool result comes from the Activity.Result step that the iterator yields last.
            return this.EnsureNotEditingActivityInternal(this.subServices, requester).AsCompositeActivity<bool>();
        }

        public IActivity SaveAllActivity()
        {
            return this.SaveAllActivities().AsCompositeActivity();
        }

        private IEnumerable<IActivity> SaveAllActivities()
        {
            if (!this.IsAnyEditing)
            {
                // DoNothing gives the composite one step even when there is nothing to save.
                yield return Activity.DoNothing();

                yield break;
            }

            yield return SaveAllActivity(this.subServices);
        }

        public IActivity DiscardAllActivity()
        {
            return this.DiscardAllActivities().AsCompositeActivity();
        }

        private IEnumerable<IActivity> DiscardAllActivities()
        {
            if (!this.IsAnyEditing)
            {
                yield return Activity.DoNothing();

                yield break;
            }

            yield return DiscardAllActivity(this.subServices);
        }

        private IEnumerable<IActivity> EnsureNotEditingActivityInternal(IEnumerable<IEditingSubservice> items, ActionRequester requester)
        {
            // If there are no changes we can proceed.
            if (!items.Any(s => s.HasAnyChanges && s.IsAnyEditing))
            {
                // Editing with no changes still discards, so every subservice leaves editing mode
                // before the result is true.
                yield return DiscardAllActivity(items);

                yield return Activity.Result(true);

                yield break;
            }

            IActivity<TelvimexMessageBoxReturnValue> calloutAction = this.DefaultSaveDiscardCancelCalloutActivity(requester);
            yield return calloutAction;

            // Reading Result here depends on the composite running the callout before it resumes
            // this iterator.
            TelvimexMessageBoxReturnValue result = calloutAction.Result;
            switch (result)
            {
                case TelvimexMessageBoxReturnValue.Save:
                    yield return SaveAllActivity(items);

                    yield return Activity.Result(true);

                    break;

                case TelvimexMessageBoxReturnValue.Discard:
                    yield return DiscardAllActivity(items);

                    yield return Activity.Result(true);

                    break;

                case TelvimexMessageBoxReturnValue.Cancel:
                    // Cancel leaves every subservice untouched and reports false, so the caller
                    // should not proceed.
                    yield return Activity.Result(false);

                    break;

                default:
                    // Any answer other than Save, Discard or Cancel is treated as an error.
                    throw new InvalidOperationException("Unknown user response.");
            }
        }

        private readonly List<IEditingSubservice> subServices = new List<IEditingSubservice>();

        /// <summary>
        /// Only editing subservices get a discard step, and each contributes its own
        /// DiscardAllActivity.
        /// </summary>
        private static IActivity DiscardAllActivity(IEnumerable<IEditingSubservice> items)
        {
            return items.Where(s => s.IsAnyEditing).Select(s => s.DiscardAllActivity()).AsCompositeActivity();
        }

        private static IActivity SaveAllActivity(IEnumerable<IEditingSubservice> items)
        {
            // Only editing subservices get a save step, in registration order.
            return items.Where(s => s.IsAnyEditing).Select(s => s.SaveAllActivity()).AsCompositeActivity();
        }
    }
}
