using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Dialogs;
using Telvimex.LC120.Infrastructure.Common.Resources;
using Telvimex.LC120.Infrastructure.Interface.Services;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// Service perfomring dialogs for HRM Module. 
    /// </summary>
    public class HrmDialogsService : IHrmDialogsService
    {
        private IHrmValidationService validationService;
        private IHrmCalculator hrmCalculator;
        private IWindowsProviderService windowsProvider;
        private IShellExtensionService shellExtensionService;

        /// <summary>
        /// Initializes a new instance of the <see cref="HrmDialogsService"/> class.
        /// </summary>
        /// <param name="validationService">The validation service.</param>
        /// <param name="hrmCalculator">The hrm calculator.</param>
        /// <param name="windowsProvider">The windows provider.</param>
        /// <param name="shellExtensionService">The shell extension service.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="validationService"/>, <paramref name="hrmCalculator"/>, <paramref name="windowsProvider"/> or <paramref name="shellExtensionService"/> are <c>null</c>.</exception>
        public HrmDialogsService([ServiceDependency]IHrmValidationService validationService,
                                 [ServiceDependency]IHrmCalculator hrmCalculator,
                                 [ServiceDependency]IWindowsProviderService windowsProvider,
                                 [ServiceDependency]IShellExtensionService shellExtensionService)
        {
            if (validationService == null)
                throw new ArgumentNullException("validationService");
            if (hrmCalculator == null)
                throw new ArgumentNullException("hrmCalculator");
            if (windowsProvider == null)
                throw new ArgumentNullException("windowsProvider");
            if (shellExtensionService == null)
                throw new ArgumentNullException("shellExtensionService");
            this.validationService = validationService;
            this.windowsProvider = windowsProvider;
            this.hrmCalculator = hrmCalculator;
            this.shellExtensionService = shellExtensionService;
        }

        /// <summary>
        /// Shows the settings dialog for HRM Module.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <param name="focusPositions">if set to <c>true</c> focus positions.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="dataModel"/> is <c>null</c>.</exception>
        public void ShowSettings(HrmDataModel dataModel, bool focusPositions)
        {
            if (dataModel == null)
                throw new ArgumentNullException("dataModel");
            // Settings cannot be edited before the data model is initialized, so the user sees an
            // information message and no dialog opens.
            if (!dataModel.IsInitialized)
            {
                windowsProvider.ShowInformation(CommonResources.SettingsDisabledMessage, CommonResources.SettingsDisabledCaption);
                return;
            }
            // The form is disposed on every exit path, so it is always created and used inside
            // this block.
            using (SettingsForm settings = new SettingsForm(dataModel, hrmCalculator, validationService, windowsProvider, this))
            {
                // The positions page must be selected before ShowDialog, because ShowDialog blocks
                // until the dialog closes.
                if (focusPositions)
                    settings.SwitchToPositions();
                settings.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the group name selector.
        /// </summary>
        /// <param name="initialGroupName">Initial name of the group.</param>
        /// <param name="isNew">if set to <c>true</c> [is new].</param>
        /// <param name="invalidGroupNames">The invalid group names.</param>
        /// <returns>New name of group or null, when operation was canceled.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="initialGroupName"/> or <paramref name="invalidGroupNames"/> is <c>null</c>.</exception>
        public string ShowGroupNameSelector(string initialGroupName, bool isNew, IEnumerable<string> invalidGroupNames)
        {
            if(initialGroupName == null)
                throw new ArgumentNullException("initialGroupName");
            if(invalidGroupNames == null)
                throw new ArgumentNullException("invalidGroupNames");
            // Null is the cancel result. Callers treat a null return as "no change", so anything
            // other than OK leaves this null.
            string newName = null;
            using (GroupNameSelectorForm groupNameSelector = new GroupNameSelectorForm(initialGroupName, isNew, invalidGroupNames, windowsProvider))
            {
                // GroupName is read only after OK. Cancelling keeps null, even if the user typed a
                // name.
                if (groupNameSelector.ShowDialog() == DialogResult.OK)
                    newName = groupNameSelector.GroupName;
            }
            return newName;
        }

        /// <summary>
        /// Shows the reference samples selector.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <returns>
        /// Enumerable collection of names of new reference samples.
        /// </returns>
        public IEnumerable<string> ShowReferenceSamplesSelector(HrmDataModel dataModel)
        {
            // Null means cancelled, which is different from an empty collection returned after OK.
            IEnumerable<string> referenceSamples = null;
            using (ReferenceSamplesSelectorForm referenceSamplesSelector = new ReferenceSamplesSelectorForm(dataModel, shellExtensionService, hrmCalculator, windowsProvider))
            {
                if (referenceSamplesSelector.ShowDialog() == DialogResult.OK)
                    referenceSamples = referenceSamplesSelector.ReferenceSamples;
            }
            return referenceSamples;
        }

        /// <summary>
        /// Shows the group selector.
        /// </summary>
        /// <param name="groupsAvailable">The collection containing available groups.</param>
        /// <param name="currentGroup">The currently selected group.</param>
        /// <param name="selectedGroup">The result group.</param>
        /// <returns>
        /// <c>true</c> when When DialogResult of group assignment form is OK or Yes; <c>false</c> otherwise.
        /// </returns>
        public bool ShowGroupSelector(BindingList<HrmGroup> groupsAvailable, HrmGroup currentGroup, out HrmGroup selectedGroup)
        {
            bool retVal = false;
            selectedGroup = null;
            
            // The form gets the caller's BindingList itself, so any changes the form makes to that
            // list stay visible to the caller.
            using (GroupAssignmentForm form = new GroupAssignmentForm(groupsAvailable, currentGroup, this.windowsProvider))
            {
                DialogResult result = form.ShowDialog();
                // Any result other than Cancel, OK or Yes falls through and leaves false and null.
                switch (result)
                {
                    case DialogResult.Cancel:
                        retVal = false;
                        break;

                    case DialogResult.OK:
                        retVal = true;
                        selectedGroup = form.SelectedGroup;
                        break;

                    // Yes also counts as success but leaves selectedGroup null. Callers must
                    // therefore accept true with a null group.
                    case DialogResult.Yes:
                        retVal = true;
                        break;
                }
            }

            return retVal;
        }
    }
}
