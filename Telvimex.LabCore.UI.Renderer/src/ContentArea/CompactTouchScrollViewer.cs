/*
 * Lets content on a compact touch screen scroll out from under a virtual keyboard. Both scrollbars
 * are disabled by default, and during each measure pass it may switch vertical scrolling on. It
 * finds the keyboard provider once among its ancestors, reads whether the keyboard is visible, and
 * sets padding, vertical scrollbar visibility and the content presenter's maximum height. It then
 * lets the base class measure with those settings.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore;
using Telvimex.LabCore.UI.Controls;
using Telvimex.LabCore.UI.Controls.Controls.Internal;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Renderer.Controls;
using Telvimex.LabCore.UI.Renderer.VirtualKeyboard;

namespace Telvimex.LabCore.UI.Renderer.ContentArea
{
    /// <summary>
    ///    The <see cref="CompactTouchScrollViewer" /> is a ScrollViewer that sets scrollbars to scroll
    ///    off the screen for controls that in itself do not support manual scrolling.
    /// </summary>
    public class CompactTouchScrollViewer : InternalScrollViewer
    {
        /// <summary>
        /// Cached ancestor provider, filled on the first successful lookup in KeyboardProvider.
        /// </summary>
        private IVirtualKeyboardProvider keyboardProvider;

        /// <summary>
        /// Both scrollbars start disabled, so only MeasureOverride turns vertical scrolling on.
        /// </summary>
        static CompactTouchScrollViewer()
        {
            VerticalScrollBarVisibilityProperty
                .OverrideMetadata(typeof(CompactTouchScrollViewer),
                    new FrameworkPropertyMetadata(ScrollBarVisibility.Disabled));

            HorizontalScrollBarVisibilityProperty
                .OverrideMetadata(typeof(CompactTouchScrollViewer),
                    new FrameworkPropertyMetadata(ScrollBarVisibility.Disabled));
        }

        /// <summary>
        /// Walks up the visual tree to the first parent that implements IVirtualKeyboardProvider;
        /// while none is found the cache stays null and the search repeats on each access.
        /// </summary>
        protected IVirtualKeyboardProvider KeyboardProvider
        {
            get
            {
                return keyboardProvider ??
                       (keyboardProvider =
                           (IVirtualKeyboardProvider)TelvimexVisualTreeWalker.FindParent(this,
                               new Predicate<FrameworkElement>(element => element is IVirtualKeyboardProvider)));
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Any other case leaves the earlier settings untouched and measures as they are.
            if (InteractionModeMapping.Instance.IsCompactTouchScreen && KeyboardProvider != null &&
                IsUsableHeight(constraint.Height))
            {
                if (KeyboardProvider.IsKeyboardVisible)
                {
                    VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

                    // Views marked for auto-hide get unlimited content height rather than a bound
                    // tied to the keyboard.
                    if (HasAutoHideAttribute())
                    {
                        ContentPresenter.MaxHeight = double.PositiveInfinity;
                    }
                    else
                    {
                        // For example, a 600 high constraint and a 300 high keyboard allow content
                        // up to 900 high, so it can scroll by the keyboard's height.
                        ContentPresenter.MaxHeight = constraint.Height + KeyboardProvider.KeyboardDesiredHeight;
                    }

                    Padding = new Thickness(0, 0, 0, VsgParameterMapping.Instance.Svs);
                }
                else
                {
                    // Undoes every adjustment made while the keyboard was shown.
                    Padding = new Thickness(0);
                    VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    ContentPresenter.MaxHeight = double.PositiveInfinity;
                }
            }

            return base.MeasureOverride(constraint);
        }

        private bool HasAutoHideAttribute()
        {
            // True if the content type of any descendant view container, or a base type of it,
            // carries AutoHideScrollBarAttribute.
            return UITools.GetDescendants<TelvimexViewContainer>(this)
                .Any(viewContainer => viewContainer.Content.GetType().GetCustomAttribute<AutoHideScrollBarAttribute>(true) != null);
        }


        private static bool IsUsableHeight(double height)
        {
            // Unbounded (infinite), NaN, zero and negative heights are rejected, so unconstrained
            // measures skip the keyboard handling.
            return !double.IsInfinity(height) && !double.IsNaN(height) && height > 0;
        }
    }
}
