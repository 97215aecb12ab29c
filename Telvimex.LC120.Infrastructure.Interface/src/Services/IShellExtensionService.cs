using System.Linq;
using System.Drawing;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Commands;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	/// <summary>
	/// Extends the shell's menus, toolbar and dialogs. Menu additions are not deduplicated, so
	/// register each command once. Workspace shortcuts stay listed after their tab leaves its
	/// workspace. ShowOpenFileDialog passes the file name in and out through ref and returns a
	/// bool, while ShowSaveFileDialog returns the name as a string. ShowWaitCursor and
	/// ShowDefaultCursor are separate calls, so each wait cursor needs a matching
	/// ShowDefaultCursor, including on error paths.
	/// </summary>
	public interface IShellExtensionService
	{
		/// <summary>
		/// Adds a command to the context menu of the experiment (applys to all experiments...)
		/// Duplicate command registration leads to duplicate menu entries...
		/// </summary>
		/// <param name="caption">The caption.</param>
		/// <param name="command">The command.</param>
		void AddExperimentContextMenuItem(string caption, Command command);

		/// <summary>
		/// Adds the shortcut to a tab in the main form of the shell to the workspace menu. This is only a shortcut. I.e. if the source is removed from its
		/// workspace, the shortcut in the list still sticks around. Currently for shortcuts selecting all tabs or the delete workspace tab tab aren't allowed.
		/// </summary>
		/// <param name="caption">The caption.</param>
		/// <param name="tabName">Name of the tab.</param>
		void AddShortcutToWorkspaceMenu(string caption, string tabName);

		/// <summary>
		/// Adds the startup wizard quick start link.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="command">The command.</param>
		void AddStartupWizardQuickStartLink(string text, Command command);

		/// <summary>
		/// Adds the tool bar item. If nothing is done the tool bar should allways be the tool bar of the parent form.
		/// </summary>
		/// <param name="caption">The caption.</param>
		/// <param name="icon">The icon.</param>
		/// <param name="command">The command.</param>
		void AddToolBarItem(string caption, Bitmap icon, Command command);

		/// <summary>
		/// Adds the custom tools menu item
		/// </summary>
		/// <param name="caption">The caption.</param>
		/// <param name="command">The command.</param>
		void AddToolsMenuItem(string caption, Command command);

		/// <summary>
		/// Gets the main workspace for experiment that has the given experimentId
		/// </summary>
		/// <param name="experimentId">The experiment Id.</param>
		IWorkspace GetMainWorkspaceForExperiment(string experimentId);

		/// <summary>
		/// Resets the tool bar.
		/// </summary>
		void ResetToolBar();

		/// <summary>
		/// Shows the open file dialog.
		/// </summary>
		/// <param name="filter">The filter.</param>
		bool ShowOpenFileDialog(string filter, ref string fileName);

		/// <summary>
		/// Shows the save file dialog.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="filter">The filter.</param>
		string ShowSaveFileDialog(string fileName, string filter);

		/// <summary>
		/// Shows the wait cursor.
		/// </summary>
		void ShowWaitCursor();

		/// <summary>
		/// hides the wait cursor.
		/// </summary>
		void ShowDefaultCursor();

		/// <summary>
		/// Returns the Size of ShellForm
		/// </summary>
		Size ShellFormSize { get; }
	}
}
