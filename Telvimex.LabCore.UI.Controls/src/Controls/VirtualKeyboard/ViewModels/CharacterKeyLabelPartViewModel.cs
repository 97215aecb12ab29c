/*
 * Holds one piece of a key label, a text string plus its LabelState, and raises a change
 * notification through OnPropertyChanged when either value actually changes.
 */
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    public class CharacterKeyLabelPartViewModel : ObservableObject
    {
        #region Fields

        /// <summary>
        /// Starts as LabelState(false, false), which the parameterless constructor keeps, while
        /// text starts as null.
        /// </summary>
        private LabelState state = new LabelState(false, false);
        private string text;

        #endregion

        #region Constructors and Destructors

        public CharacterKeyLabelPartViewModel(LabelState state, string text)
        {
            this.state = state;
            this.text = text;
        }

        public CharacterKeyLabelPartViewModel()
        {
        }

        #endregion

        #region Public Properties

        public LabelState State
        {
            get { return state; }
            set
            {
                // Assigning an equal value returns early, so no notification fires; Text has the
                // same guard, where strings compare by value.
                if (state == value) return;
                state = value;
                OnPropertyChanged(() => State);
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value) return;
                text = value;
                OnPropertyChanged(() => Text);
            }
        }

        #endregion
    }
}
