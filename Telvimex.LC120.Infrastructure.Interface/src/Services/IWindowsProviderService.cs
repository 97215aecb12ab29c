/*
 * Declares the message boxes and cursor control the UI uses: errors, warnings, information,
 * questions, a string editor and wait-cursor handling.
 */
using System;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IWindowsProviderService
	{
		void ShowDetailedErrorMessage(string text, string caption);

        void ShowDetailedErrorMessage(string text, string details, string caption);

        void ShowDetailedWarningMessage(string text, string details, string caption);

		void ShowErrorMessage(string text, string caption);

		/// <summary>
		/// The prompts that return bool report the user's choice as true or false.
		/// </summary>
		bool ShowInforOkCancel(string text, string caption);

		void ShowInformation(string text, string caption);

		bool ShowQuestion(string text, string caption);

        bool ShowDetailedQuestionMessage(string text, string details, string caption);

        bool ShowQuestion(string text);
      
		/// <summary>
		/// content is passed by ref, so it supplies the starting text and receives the edited text;
		/// maxLength limits how long it can be.
		/// </summary>
		bool ShowStringEditor(string caption, int maxLength, ref string content);

		void ShowWarning(string text, string caption);

		bool ShowWarningQuestion(string text, string caption);

        bool ShowRetryWarning(string text, string caption);

        /// <summary>
        /// initialOptionState sets the starting state of the option labelled by optionText.
        /// </summary>
        bool ShowOptionWarning(string text, string caption, string optionText, bool initialOptionState);

		bool ShowWaitCursor { get; set; }

        /// <summary>
        /// Runs the action with the wait cursor shown; PerformWithoutWaitCursor is its counterpart.
        /// </summary>
        void PerformWithWaitCursor(Action action);

        void PerformWithoutWaitCursor(Action action);
	}
}
