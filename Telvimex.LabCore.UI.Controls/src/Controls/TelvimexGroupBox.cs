/*
 * Declares a content control that only overrides its default style key, so its whole appearance
 * comes from a theme style keyed to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    ///     TelvimexGroupBox
    /// </summary>
    public class TelvimexGroupBox : ContentControl
    {
        static TelvimexGroupBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (TelvimexGroupBox),
                                                     new FrameworkPropertyMetadata(typeof (TelvimexGroupBox)));
        }
    }
}
