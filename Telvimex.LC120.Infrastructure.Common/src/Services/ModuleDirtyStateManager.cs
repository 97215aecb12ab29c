using System;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Common.Services
{
    /// <summary>
    /// Module State Manager - scope of the instanse is the particular module.
    /// </summary>
    public class ModuleDirtyStateManager : IDirtyStateManager
    {
        #region Members

        /// <summary>
        /// Holds no dirty flag of its own; every read and write goes through the shared controller,
        /// keyed by this module's id.
        /// </summary>
        private ExperimentWorkItemController experimentWorkItemController;
        private string moduleInstanceId;

        /// <summary>
        /// Gets or sets a value indicating whether the current module state is dirty.
        /// </summary>
        public bool IsDirty
        {
            // Reads the controller's current state on each access, so changes made through the
            // controller elsewhere show here at once.
            get
            {
                return this.experimentWorkItemController.IsModuleDirty(this.moduleInstanceId);
            }
            set
            {
                this.experimentWorkItemController.SetDirtyFlag(this.moduleInstanceId, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ModuleDirtyStateManager class.
        /// </summary>
        /// <param name="experimentWorkItemController">Instance of the experiment work item controller.</param>
        /// <param name="moduleInstanceId">Instance of the module id.</param>
        public ModuleDirtyStateManager(ExperimentWorkItemController experimentWorkItemController, string moduleInstanceId)
        {
            if (experimentWorkItemController == null)
            {
                throw new ArgumentNullException("experimentWorkItemController");
            }

            this.experimentWorkItemController = experimentWorkItemController;
            // The id is not checked for null; it is passed to the controller as given.
            this.moduleInstanceId = moduleInstanceId;
        }

        #endregion
    }
}
