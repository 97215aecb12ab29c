/*
 * Works out the four corner labels of one virtual keyboard key, and which corners are active, from
 * a keyboard definition and the current Shift, AltGr and Caps Lock state. The constructor finds
 * the key's definition by scan code and then calls Refresh. The properties change only inside
 * Refresh, so they reflect the modifier state as of its last call. Each label and the
 * active-corner set come from the first rule, in list order, whose stated modifier flags all match
 * the state; a flag left unset matches any state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LabCore;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    public class XmlKeyLabeler : IKeyLabeler
    {
        private readonly KeyDefinition keyDefinition;
        private readonly IReadOnlyModifierStateModel stateModel;
        /// <summary>
        /// Named rule sets for the whole keyboard; a key picks one by the name in its own
        /// ActiveState.
        /// </summary>
        private readonly List<ActiveStates> activeStateRules;

        #region Properties

        public LabelQuadrants ActiveLabelQuadrants { get; private set; }

        public String BottomLeftText { get; private set; }

        public String TopLeftText { get; private set; }

        public String BottomRightText { get; private set; }

        public String TopRightText { get; private set; }

        #endregion

        internal XmlKeyLabeler(KeyboardDefinition keyboardDefinition, IReadOnlyModifierStateModel stateModel, KeyId keyId)
        {
            Guard.ArgumentIsNotNull(keyboardDefinition, () => keyboardDefinition);
            Guard.ArgumentIsNotNull(keyboardDefinition.KeyDefinitions, "keyboardDefinition.KeyDefinitions");
            Guard.ArgumentIsNotNull(stateModel, () => stateModel);
            Guard.ArgumentIsNotNull(keyId, () => keyId);

            this.stateModel = stateModel;
            // If no key has this scan code, keyDefinition stays null and Refresh computes nothing.
            this.keyDefinition = keyboardDefinition.KeyDefinitions.FirstOrDefault(k => k.ScanCode == keyId.ScanCodeNumber);
            this.activeStateRules = keyboardDefinition.ActiveState;
            Refresh();
        }

        #region Public methods

        public void Refresh()
        {
            // Without a definition the texts stay null rather than empty, and ActiveLabelQuadrants
            // keeps its default.
            if (this.keyDefinition == null) return;

            TopLeftText = GetLabelFromRule(this.keyDefinition.TopLeft);
            TopRightText = GetLabelFromRule(this.keyDefinition.TopRight);
            BottomLeftText = GetLabelFromRule(this.keyDefinition.BottomLeft);
            BottomRightText = GetLabelFromRule(this.keyDefinition.BottomRight);

            var labelQuadrants = LabelQuadrants.None;

            // A null ActiveState name makes all four corners active. An empty name, or a name with
            // no matching rule set, leaves None.
            if (this.keyDefinition.ActiveState != null)
            {
                var activeStateName = this.keyDefinition.ActiveState;
                if (!String.IsNullOrEmpty(activeStateName))
                {
                    // If several rule sets share a name, only the first is used.
                    var activeState = this.activeStateRules.FirstOrDefault(r => r.Name == activeStateName);
                    if (activeState != null)
                    {
                        labelQuadrants = this.GetActiveQuadrantsFromRule(activeState);
                    }
                }
            }
            else
            {
                labelQuadrants = LabelQuadrants.BottomRight | LabelQuadrants.BottomLeft | LabelQuadrants.TopRight | LabelQuadrants.TopLeft;
            }

            ActiveLabelQuadrants = labelQuadrants;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the corners of the first rule whose stated flags match, or None if no rule
        /// matches. For example, with Shift pressed, the rules [{Shift=true, TopLeft}, {TopRight}]
        /// give TopLeft only. A rule with no flags matches any state, so it acts as a fallback for
        /// the rules after it.
        /// </summary>
        private LabelQuadrants GetActiveQuadrantsFromRule(ActiveStates activeStates)
        {
            var labelQuadrants = LabelQuadrants.None;
            // The state is read once so that every rule is compared against the same snapshot.
            var isShiftPressed = this.stateModel.IsShiftPressed;
            var isAltGraphPressed = this.stateModel.IsAltGraphPressed;
            var isCapsLockToggled = this.stateModel.IsCapsLockToggled;

            foreach (var active in activeStates.ActiveState)
            {
                if (
                    Imply(active.Shift.HasValue, () => { return isShiftPressed == active.Shift.Value; })
                    &&
                    Imply(active.AltGraph.HasValue, () => { return isAltGraphPressed == active.AltGraph.Value; })
                    &&
                    Imply(active.Caps.HasValue, () => { return isCapsLockToggled == active.Caps.Value; })
                 )
                {
                    if (active.TopLeft)
                    {
                        labelQuadrants |= LabelQuadrants.TopLeft;
                    }
                    if (active.TopRight)
                    {
                        labelQuadrants |= LabelQuadrants.TopRight;
                    }
                    if (active.BottomLeft)
                    {
                        labelQuadrants |= LabelQuadrants.BottomLeft;
                    }
                    if (active.BottomRight)
                    {
                        labelQuadrants |= LabelQuadrants.BottomRight;
                    }

                    // Only the first matching rule counts; later rules are ignored even if they
                    // also match.
                    break;
                }
            }

            return labelQuadrants;
        }

        /// <summary>
        /// Uses the same first-match scheme as the quadrant rules. For example, labelings
        /// [{Shift=true, "A"}, {"a"}] give "A" while Shift is pressed and "a" otherwise. A null
        /// element or no matching labeling gives an empty string.
        /// </summary>
        private String GetLabelFromRule(KeyElement keyElement)
        {
            var isShiftPressed = this.stateModel.IsShiftPressed;
            var isAltGraphPressed = this.stateModel.IsAltGraphPressed;
            var isCapsLockToggled = this.stateModel.IsCapsLockToggled;
            var label = String.Empty;

            if (keyElement != null)
            {
                foreach (var keyStates in keyElement.KeyLabelings)
                {
                    if (
                        Imply(keyStates.Shift.HasValue, () => { return isShiftPressed == keyStates.Shift.Value; })
                        &&
                        Imply(keyStates.AltGr.HasValue, () => { return isAltGraphPressed == keyStates.AltGr.Value; })
                        &&
                        Imply(keyStates.Caps.HasValue, () => { return isCapsLockToggled == keyStates.Caps.Value; })
                    )
                    {
                        label = keyStates.Text;
                        break;
                    }
                }
            }

            return label;
        }

        /// <summary>
        /// Returns true if the implication of two expressions is true. This means that only if the first
        /// expression is false, the second expression is not evaluated for true or false. If the first
        /// expression is true, the second expression will be evaluated. The function
        /// Imply(a, b) returns the same as a => b.
        /// </summary>
        private static Boolean Imply(bool a, Func<bool> b)
        {
            // Because of short-circuiting, b runs only when a is true, so the lambdas read a
            // nullable's Value only after HasValue was checked.
            return !a || b();
        }

        #endregion
    }
}
