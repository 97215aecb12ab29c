using System;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Interface
{
    /// <summary>
    /// The main view of an analysis, as the analysis host's tab, context menu and toolbar drive it.
    /// </summary>
    public interface INotificationsReceiver
    {
        /// <summary>
        /// Gets how many views the analysis' layout shows.
        /// </summary>
        ViewsCount ViewsCount { get; }

        /// <summary>
        /// Opens the analysis settings.
        /// </summary>
        void ShowSettingsDialog();

        /// <summary>
        /// Shows the layout with one view.
        /// </summary>
        void OnShow1SectionClick();

        /// <summary>
        /// Shows the layout with two views.
        /// </summary>
        void OnShow2SectionsClick();

        /// <summary>
        /// Shows the layout with three views.
        /// </summary>
        void OnShow3SectionsClick();

        /// <summary>
        /// Shows the layout with four views.
        /// </summary>
        void OnShow4SectionsClick();

        /// <summary>
        /// Puts the analysis' own items on the shell toolbar.
        /// </summary>
        void ManageContextSensitiveToolBar(IShellExtensionService shellExtensionService);

        /// <summary>
        /// Shows an error that occurred off the UI thread.
        /// </summary>
        void HandleExceptionOnUi(Exception exception);
    }
}
