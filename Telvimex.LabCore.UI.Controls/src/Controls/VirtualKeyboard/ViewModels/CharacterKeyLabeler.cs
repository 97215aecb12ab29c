/*
 * Works out the four corner labels of one character key and which corner matches the modifiers
 * currently held. Refresh asks the key model for the label under each Shift and AltGr combination
 * at the current CapsLock state, caching each answer, and then picks a layout. When the Shift
 * label equals the normal one ignoring case, a single label goes in one corner; otherwise all four
 * corners are filled. The corner text and active-quadrant properties change only when Refresh
 * runs, so it must be called again after the modifier state changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    public class CharacterKeyLabeler : IKeyLabeler
    {
        /// <summary>
        /// Read twice per refresh: CapsLock decides which labels are fetched, and the layout
        /// helpers read Shift and AltGr again to pick the active corner.
        /// </summary>
        private readonly IReadOnlyModifierStateModel modifierStateModel;
        #region Fields

        private readonly CultureInfo cultureInfo;
        private readonly IKeyModel keyModel;
        /// <summary>
        /// Keyed by (AltGr, Shift, CapsLock). Entries are never removed, so the key model is asked
        /// at most once per combination for the lifetime of this instance, however many times
        /// Refresh runs.
        /// </summary>
        private readonly Dictionary<Tuple<bool, bool, bool>, string> labelCache;

        #endregion

        #region Constructors and Destructors

        public CharacterKeyLabeler(
            IReadOnlyModifierStateModel modifierStateModel,
            CultureInfo cultureInfo,
            IKeyModel keyModel)
        {
            labelCache = new Dictionary<Tuple<bool, bool, bool>, string>();

            Guard.ArgumentIsNotNull(modifierStateModel, () => modifierStateModel);
            Guard.ArgumentIsNotNull(cultureInfo, () => cultureInfo);
            Guard.ArgumentIsNotNull(keyModel, () => keyModel);

            this.keyModel = keyModel;
            this.modifierStateModel = modifierStateModel;
            this.cultureInfo = cultureInfo;
            // Runs once here so the label properties are filled as soon as the object is built.
            Refresh();
        }

        #endregion

        #region Public Methods

        public void Refresh()
        {
            var isCapsLockToggled = modifierStateModel.IsCapsLockToggled;
            var normal = GetLabelCached(new ModifierState
            {
                IsAltGrPressed = false,
                IsShiftPressed = false,
                IsCapsLockToggled = isCapsLockToggled
            });

            var shift = GetLabelCached(new ModifierState
            {
                IsAltGrPressed = false,
                IsShiftPressed = true,
                IsCapsLockToggled = isCapsLockToggled
            });

            var altGr = GetLabelCached(new ModifierState
            {
                IsAltGrPressed = true,
                IsShiftPressed = false,
                IsCapsLockToggled = isCapsLockToggled
            });

            var shiftAltGr = GetLabelCached(new ModifierState
            {
                IsAltGrPressed = true,
                IsShiftPressed = true,
                IsCapsLockToggled = isCapsLockToggled
            });

            // Display a single label if Shift is not assigned to a different label, if any.
            var isShiftLabelEqualToNormalLabel = cultureInfo.CompareInfo.Compare(normal, shift, CompareOptions.IgnoreCase) == 0;
            // For example, normal "a" and shift "A" compare equal under IgnoreCase, so only one
            // label is shown. Normal "1" and shift "!" differ, which gives the four-corner layout.
            if (isShiftLabelEqualToNormalLabel)
            {
                RefreshSingleLabelMode(normal, shift, altGr, shiftAltGr);
                return;
            }

            RefreshQuadrupleLabelMode(normal, shift, altGr, shiftAltGr, isCapsLockToggled);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the cache key from the three flags of the state and calls keyModel.GetLabel only
        /// on a miss; whatever it returns, null included, is stored and reused.
        /// </summary>
        private string GetLabelCached(ModifierState state)
        {
            var key = Tuple.Create(state.IsAltGrPressed, state.IsShiftPressed, state.IsCapsLockToggled);
            string label;
            if (!labelCache.TryGetValue(key, out label))
            {
                label = keyModel.GetLabel(state);
                labelCache.Add(key, label);
            }
            return label;
        }

        /// <summary>
        /// Fills exactly one corner and blanks the other three. Shift+AltGr goes top right and
        /// AltGr alone goes bottom right. Otherwise the top left shows the shift or normal label,
        /// depending on whether Shift is held. The filled corner is also made active.
        /// </summary>
        private void RefreshSingleLabelMode(string normal, string shift, string altGr, string shiftAltGr)
        {
            if (modifierStateModel.IsAltGraphPressed)
            {
                if (modifierStateModel.IsShiftPressed)
                {
                    TopLeftText = String.Empty;
                    BottomLeftText = String.Empty;
                    // Shift+AltGr text goes in the top-right corner, which is also the active
                    // corner.
                    TopRightText = shiftAltGr;
                    BottomRightText = String.Empty;
                    ActiveLabelQuadrants = LabelQuadrants.TopRight;
                }
                else
                {
                    TopLeftText = String.Empty;
                    BottomLeftText = String.Empty;
                    TopRightText = String.Empty;
                    BottomRightText = altGr;
                    ActiveLabelQuadrants = LabelQuadrants.BottomRight;
                }
            }
            else
            {
                TopLeftText = modifierStateModel.IsShiftPressed ? shift : normal;
                BottomLeftText = String.Empty;
                TopRightText = String.Empty;
                BottomRightText = String.Empty;
                ActiveLabelQuadrants = LabelQuadrants.TopLeft;
            }
        }

        /// <summary>
        /// Without CapsLock the layout is fixed: shift over normal on the left, and Shift+AltGr
        /// over AltGr on the right.
        /// </summary>
        private void RefreshQuadrupleLabelMode(string normal, string shift, string altGr, string shiftAltGr, Boolean isCapsLockToggled)
        {
            // If CapsLock is toggled, it swaps the labels of the keys between the lower and upper rows on the left and right - not just for alphabetical characters.
            LabelQuadrants normalQuadrant;
            LabelQuadrants shiftQuadrant;
            LabelQuadrants altGrQuadrant;
            LabelQuadrants shiftAltGrQuadrant;
            if (isCapsLockToggled)
            {
                // With CapsLock on, the caps-off normal label is compared with the caps-on shift
                // label, case-sensitively, unlike the check in Refresh. If they match, CapsLock
                // has inverted the Shift layer for this key, so the caps-on normal label moves to
                // the top left and the shift label to the bottom left; otherwise the usual order
                // stays.
                var normalWithoutModifiers = GetLabelCached(new ModifierState
                {
                    IsAltGrPressed = false,
                    IsShiftPressed = false,
                    IsCapsLockToggled = false
                });

                if (normalWithoutModifiers == shift)
                {
                    normalQuadrant = LabelQuadrants.TopLeft;
                    shiftQuadrant = LabelQuadrants.BottomLeft;
                }
                else
                {
                    normalQuadrant = LabelQuadrants.BottomLeft;
                    shiftQuadrant = LabelQuadrants.TopLeft;
                }

                // Same test for the right side: if the caps-off AltGr label equals the caps-on
                // Shift+AltGr label, AltGr goes top right and Shift+AltGr goes bottom right.
                var altGrWithoutModifiers = GetLabelCached(new ModifierState
                {
                    IsAltGrPressed = true,
                    IsShiftPressed = false,
                    IsCapsLockToggled = false
                });

                if (altGrWithoutModifiers == shiftAltGr)
                {
                    shiftAltGrQuadrant = LabelQuadrants.BottomRight;
                    altGrQuadrant = LabelQuadrants.TopRight;
                }
                else
                {
                    shiftAltGrQuadrant = LabelQuadrants.TopRight;
                    altGrQuadrant = LabelQuadrants.BottomRight;
                }
            }
            else
            {
                shiftQuadrant = LabelQuadrants.TopLeft;
                normalQuadrant = LabelQuadrants.BottomLeft;
                shiftAltGrQuadrant = LabelQuadrants.TopRight;
                altGrQuadrant = LabelQuadrants.BottomRight;
            }

            // Every branch above gives the four quadrant variables distinct corners, so these
            // calls fill each corner exactly once.
            SetText(normalQuadrant, normal);
            SetText(shiftQuadrant, shift);
            SetText(altGrQuadrant, altGr);
            SetText(shiftAltGrQuadrant, shiftAltGr);
            SetActiveQuadrant(normalQuadrant, shiftQuadrant, altGrQuadrant, shiftAltGrQuadrant);
        }

        /// <summary>
        /// Priority is Shift+AltGr, then Shift, then AltGr, then no modifier. The chosen corner is
        /// wherever the matching label was placed, so it follows any CapsLock swap.
        /// </summary>
        private void SetActiveQuadrant(
            LabelQuadrants normalQuadrant,
            LabelQuadrants shiftQuadrant,
            LabelQuadrants altGrQuadrant,
            LabelQuadrants shiftAltGrQuadrant)
        {
            if (modifierStateModel.IsShiftPressed)
            {
                if (modifierStateModel.IsAltGraphPressed)
                {
                    ActiveLabelQuadrants = shiftAltGrQuadrant;
                    return;
                }
                ActiveLabelQuadrants = shiftQuadrant;
                return;
            }
            if (modifierStateModel.IsAltGraphPressed)
            {
                ActiveLabelQuadrants = altGrQuadrant;
                return;
            }
            ActiveLabelQuadrants = normalQuadrant;
        }

        /// <summary>
        /// A quadrant value other than these four matches no case and changes nothing.
        /// </summary>
        private void SetText(LabelQuadrants quadrant, string text)
        {
            switch (quadrant)
            {
                case LabelQuadrants.BottomLeft:
                    BottomLeftText = text;
                    break;

                case LabelQuadrants.BottomRight:
                    BottomRightText = text;
                    break;

                case LabelQuadrants.TopLeft:
                    TopLeftText = text;
                    break;

                case LabelQuadrants.TopRight:
                    TopRightText = text;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Corner texts have private setters and raise no change notification; only Refresh and its
        /// helpers assign them.
        /// </summary>
        public string BottomLeftText { get; private set; }

        #region Labels

        public string TopLeftText { get; private set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// The corner that holds the label for the currently held Shift and AltGr combination.
        /// </summary>
        public LabelQuadrants ActiveLabelQuadrants { get; private set; }

        public string BottomRightText { get; private set; }

        public string TopRightText { get; private set; }

        #endregion
    }
}
