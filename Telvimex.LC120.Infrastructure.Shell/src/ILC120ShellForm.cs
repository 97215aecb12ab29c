using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using Microsoft.Practices.CompositeUI.Commands;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Shell
{
    /// <summary>
    /// The main window as its presenter sees it: the experiment tabs, the menus and toolbar the
    /// modules extend, the file dialogs and the questions to the user.
    /// </summary>
    public interface ILC120ShellForm
    {
        /// <summary>Raised with the id of the experiment whose tab became active (empty for none).</summary>
        event EventHandler ActiveExperimentChanged;

        Size ShellFormSize { get; }

        void AddExperimentContextMenuItem(string caption, Command command);

        void AddExperimentTab(string tabName, string experimentFilePath, string experimentId, XtraTabWorkspace newExperimentWorkspace);

        void AddShortcutToWorkspaceMenu(string caption, string tabName);

        void AddStartupWizardQuickStartLink(string text, Command command);

        void AddToolBarItem(string caption, Bitmap icon, Command command);

        void AddToolsMenuItem(string caption, Command command);

        DimCategory AskUserAboutDyeMapping(string storedDyeId, IEnumerable<DimCategory> availableDyes);

        DialogResult AskUserYesNoCancel(string message, string caption);

        void BuildRecentlyOpenedFilesMenu(string[] recentFiles);

        void ClearContextSensitiveToolBarItems();

        void CloseExperimentTab(string experimentId);

        string GetExperimentTabName(string experimentId);

        void SelectExperimentTab(string experimentId);

        void ShowDefaultCursor();

        DialogResult ShowOpenFileDialog(string filter, ref string fileName, string initialDirectory = null);

        DialogResult ShowPreferencesDialog();

        string ShowSaveFileDialog(string fileName, string filter);

        void ShowWaitCursor();

        void UpdateExperimentTabName(string experimentId, string tabName, string experimentFilePath);
    }
}
