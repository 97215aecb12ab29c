// Stand-in for Microsoft.Practices.CompositeUI.Commands (Composite UI Application Block), written
// for this project: named commands whose handlers run when an invoker (menu item, button, link...)
// raises its event, and whose status enables, disables or hides the invokers.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Commands
{
    public enum CommandStatus
    {
        /// <summary>Invokers are enabled and visible; the command runs.</summary>
        Enabled,

        /// <summary>Invokers are disabled; the command does not run.</summary>
        Disabled,

        /// <summary>Invokers are hidden; the command does not run.</summary>
        Unavailable
    }

    /// <summary>Marks a method (object sender, EventArgs e) that runs when the named command executes.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string commandName)
        {
            CommandName = commandName;
        }

        public string CommandName { get; private set; }
    }

    /// <summary>Names the namespace of a set of command names.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandSetNamespaceAttribute : Attribute
    {
        public CommandSetNamespaceAttribute(string commandNamespace)
        {
        }
    }

    public class Command
    {
        private readonly List<CommandAdapter> adapters = new List<CommandAdapter>();
        private CommandStatus status = CommandStatus.Enabled;

        /// <summary>Raised when the command runs.</summary>
        public event EventHandler ExecuteAction;

        /// <summary>Raised when the status changes.</summary>
        public event EventHandler Changed;

        public string Name { get; set; }

        /// <summary>The work item the command belongs to (for its adapter map service).</summary>
        internal WorkItem WorkItem { get; set; }

        public CommandStatus Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    if (Changed != null)
                    {
                        Changed(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>Runs the handlers, if the command is enabled.</summary>
        public virtual void Execute()
        {
            if (status == CommandStatus.Enabled && ExecuteAction != null)
            {
                ExecuteAction(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs the command whenever the invoker raises the named event; the invoker follows the
        /// command's status through the adapter registered for its type.
        /// </summary>
        public void AddInvoker(object invoker, string eventName)
        {
            if (invoker == null)
            {
                throw new ArgumentNullException("invoker");
            }
            ICommandAdapterMapService mapService = WorkItem == null ? null : WorkItem.Services.Get<ICommandAdapterMapService>();
            CommandAdapter adapter = mapService != null ? mapService.CreateAdapter(invoker.GetType()) : CommandAdapterMapService.CreateDefaultAdapter(invoker.GetType());
            adapter.AddInvoker(invoker, eventName);
            AddCommandAdapter(adapter);
        }

        public void AddCommandAdapter(CommandAdapter adapter)
        {
            adapters.Add(adapter);
            adapter.ExecuteCommand += OnAdapterExecuteCommand;
            adapter.BindCommand(this);
        }

        private void OnAdapterExecuteCommand(object sender, EventArgs e)
        {
            Execute();
        }
    }
}
