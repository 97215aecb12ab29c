using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    /// <summary>
    /// Detecting and reporting text changes
    /// </summary>
    internal sealed class TextBoxTextChangeHelper
    {
        #region Private fields ............................................................

        /// <summary>
        /// Indicates that the TextBox currently has focus.
        /// </summary>
        private bool focused;

        /// <summary>
        /// Target TextBox.
        /// </summary>
        private TextBox textBox;
        #endregion .......................................................... Private fields


        #region Properties ................................................................

        /// <summary>
        /// Provides or sets the TextBox whose text changes to monitor.
        /// </summary>
        public TextBox TextBox
        {
            get
            {
                return textBox;
            }
            // Handlers are detached from the old TextBox before the new one is attached, so
            // replacing the target never reports changes from both.
            set
            {
                if (textBox != null)
                {
                    textBox.GotFocus -= TextBoxGotFocus;
                    textBox.LostFocus -= TextBoxLostFocus;
                    textBox.TextChanged -= TextBoxChanged;
                }
                textBox = value; 
                if (textBox != null)
                {
                    textBox.GotFocus += TextBoxGotFocus;
                    textBox.LostFocus += TextBoxLostFocus;
                    textBox.TextChanged += TextBoxChanged;
                }
            }
        }
        #endregion ............................................................. Properties


        #region Event Handlers ............................................................

        /// <summary>
        /// Called when the text changes for any reason.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextBoxChanged(object sender, TextChangedEventArgs e)
        {
            // Only changes made while the TextBox has focus count as user edits; changes made
            // while it lacks focus are ignored.
            if (focused)
            {
                OnTextChangedByUser();
            }
        }

        /// <summary>
        /// Called when the TextBox gets focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            focused = true;
        }

        /// <summary>
        /// Called when the TextBox loses focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            focused = false;
        }
        #endregion ......................................................... Event Handlers

        /// <summary>
        /// TextBox.Text property value has changed when TextBox has focus.
        /// </summary>
        /// <remarks>The TextChangedByUser event is NOT sent when the Text property
        /// is changed programmatically.</remarks>
        public event EventHandler TextChangedByUser;

        /// <summary>
        /// Gets and sets the Text value in the target TextBox, without 
        /// raising the TextChangedByUser event.
        /// </summary>
        public string Text
        {
            // return Text value in TextBox
            get
            {
                if (textBox != null)
                {
                    return textBox.Text;
                }
                // Without a target this returns an empty string rather than null.
                return string.Empty;
            }
            // set as if not from TextBox
            set
            {
                // The handler is detached for the duration of the assignment so a programmatic set
                // never raises TextChangedByUser, even while focused.
                if (textBox != null)
                {
                    textBox.TextChanged -= TextBoxChanged;
                    textBox.Text = value;
                    textBox.TextChanged += TextBoxChanged;
                }
            }

        }

        /// <summary>
        /// Invokes the TextChangedByUser event.
        /// </summary>
        void OnTextChangedByUser()
        {
            // Nothing happens when there are no subscribers.
            if (TextChangedByUser != null) TextChangedByUser(this, EventArgs.Empty);
        }
    }
}
