using Microsoft.Practices.CompositeUI;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    /// <summary>
    /// Catalog of named actions: each action name has an implementation (<see cref="ActionDelegate"/>)
    /// and may be guarded by conditions (<see cref="IActionCondition"/>) that apply to that action
    /// only or to every action.
    /// </summary>
    public interface IActionCatalogService
    {
        /// <summary>
        /// Registers a condition that is asked before every action.
        /// </summary>
        void RegisterGeneralCondition(IActionCondition actionCondition);

        /// <summary>
        /// Registers a condition that is asked before the named action only.
        /// </summary>
        void RegisterSpecificCondition(string action, IActionCondition actionCondition);

        /// <summary>
        /// Registers the implementation of the named action.
        /// </summary>
        void RegisterActionImplementation(string action, ActionDelegate actionDelegate);

        /// <summary>
        /// Returns true when every general condition and every condition of the action allows it.
        /// </summary>
        bool CanExecute(string action, WorkItem context, object caller, object target);

        /// <summary>
        /// Runs the implementation of the action when <see cref="CanExecute"/> allows it.
        /// </summary>
        void Execute(string action, WorkItem context, object caller, object target);
    }
}
