/*
 * Extends Button with three string dependency properties, TextObjectCount, TextObjectType and
 * TextViewName, each defaulting to an empty string so bindings see no null unless null is set. The
 * static constructor registers them and points the default style key at this type, so the button
 * takes its look from a theme style keyed to TelvimexFavoriteButton instead of the plain Button
 * style.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.ShellControls
{
    public class TelvimexFavoriteButton:Button
    {
        public static readonly DependencyProperty TextObjectCountProperty;

        public static readonly DependencyProperty TextObjectTypeProperty;

        public static readonly DependencyProperty TextViewNameProperty;


        static TelvimexFavoriteButton()
        {
            // register dependency properties
            TextObjectCountProperty = DependencyProperty.Register("TextObjectCount", typeof(string), typeof(TelvimexFavoriteButton), new PropertyMetadata(string.Empty));

            TextObjectTypeProperty = DependencyProperty.Register("TextObjectType", typeof(string), typeof(TelvimexFavoriteButton), new PropertyMetadata(string.Empty));

            TextViewNameProperty = DependencyProperty.Register("TextViewName", typeof(string), typeof(TelvimexFavoriteButton), new PropertyMetadata(string.Empty));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexFavoriteButton),
                new FrameworkPropertyMetadata(typeof(TelvimexFavoriteButton)));
        }

        /// <summary>
        /// These wrappers only forward to SetValue and GetValue; bindings, styles and XAML set the
        /// values through the dependency properties without calling these setters.
        /// </summary>
        public string TextObjectCount
        {
            set { this.SetValue(TextObjectCountProperty, value); }
            get { return (string)GetValue(TextObjectCountProperty); }
        }

        public string TextObjectType
        {
            set { this.SetValue(TextObjectTypeProperty, value); }
            get { return (string)GetValue(TextObjectTypeProperty); }
        }

        public string TextViewName
        {
            set { this.SetValue(TextViewNameProperty, value); }
            get { return (string)GetValue(TextViewNameProperty); }
        }
    }

}
