using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.PanelConduction;
using Telvimex.LabCore.UI.Renderer.Shortcuts;
using Telvimex.LabCore.UI.Shortcuts;

namespace Telvimex.LabCore.UI.Renderer.ShortcutInvokers
{
    /// <summary>
    /// Invokes the shortcut actions related to the editing tasks of a <see cref="IPanel"/>.
    /// </summary>
    public class PanelEditShortcutInvoker : IShortcutInvoker
    {
        IMainViewInformationProvider informationProvider;

        /// <summary>
        /// Initializes a new <see cref="PanelEditShortcutInvoker"/>.
        /// </summary>
        /// <exception cref="Telvimex.LabCore.GuardException">Thrown if <paramref name="informationProvider"/> is <c>null</c>.</exception>
        public PanelEditShortcutInvoker(IMainViewInformationProvider informationProvider)
        {
            Guard.ArgumentIsNotNull(informationProvider, () => informationProvider);

            this.informationProvider = informationProvider;
        }

        /// <summary>
        /// Invokes the 'PanelEdit' action.
        /// </summary>
        /// <param name="sender">The sending object of type <see cref="IShortcutHandler"/>.</param>
        /// <param name="e">The shortcut key event args if an actual shortcut key was pressed;
        /// or empty arguments if the action was virtually triggered.</param>
        public virtual void InvokeShortcutAction(object sender, ShortcutKeyEventArgs e)
        {
            List<object> editablePanels = new List<object>();

            // Presentations are walked in reverse, and both the view model and the model of each
            // one are checked, so one presentation can add two entries.
            foreach (var presentationData in informationProvider.ActivePresentations.Reverse())
            {
                object viewModel = presentationData.Content.Value;

                // A candidate must implement both interfaces: IExternallyEditable supplies Edit()
                // and IEditable supplies IsEditing.
                if (viewModel is IExternallyEditable && viewModel is IEditable)
                {
                    editablePanels.Add(viewModel);
                }

                viewModel = presentationData.Model;

                if (viewModel is IExternallyEditable && viewModel is IEditable)
                {
                    editablePanels.Add(viewModel);
                }
            }

            // Editing starts only when exactly one candidate exists; with none or with several,
            // the shortcut does nothing rather than picking one.
            if (editablePanels.Count == 1)
            {
                var editablePanel = (IExternallyEditable)editablePanels.Single();
                // A panel that is already editing is left alone, so pressing the shortcut again
                // does not call Edit() a second time.
                if (!((IEditable)editablePanel).IsEditing)
                {
                    editablePanel.Edit();
                }
            }
        }
    }
}
