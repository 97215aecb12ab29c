// Stand-in for the command adapters of the Composite UI Application Block
// (Microsoft.Practices.CompositeUI.Commands and .WinForms), written for this project: they hook
// an invoker's event to a command and show the command's status on the invoker.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.Commands
{
    public abstract class CommandAdapter
    {
        /// <summary>Raised when an invoker asks the command to run.</summary>
        public event EventHandler ExecuteCommand;

        protected Command Command { get; private set; }

        public abstract void AddInvoker(object invoker, string eventName);

        /// <summary>Follows the command's status from now on, starting with the current one.</summary>
        public virtual void BindCommand(Command command)
        {
            Command = command;
            command.Changed += OnCommandChangedHandler;
            OnCommandChanged(command);
        }

        private void OnCommandChangedHandler(object sender, EventArgs e)
        {
            OnCommandChanged((Command)sender);
        }

        /// <summary>Shows the command's status on the invokers.</summary>
        protected virtual void OnCommandChanged(Command command)
        {
        }

        protected virtual void FireCommand()
        {
            if (ExecuteCommand != null)
            {
                ExecuteCommand(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Hooks any event of the invoker, whatever its delegate type, as long as its arguments are
    /// (object, EventArgs-derived).
    /// </summary>
    public class EventCommandAdapter<TInvoker> : CommandAdapter where TInvoker : class
    {
        private static readonly MethodInfo invokerHandler = typeof(EventCommandAdapter<TInvoker>)
            .GetMethod("InvokerEventHandler", BindingFlags.NonPublic | BindingFlags.Instance);

        private readonly Dictionary<TInvoker, Dictionary<string, Delegate>> invokers = new Dictionary<TInvoker, Dictionary<string, Delegate>>();

        public override void AddInvoker(object invoker, string eventName)
        {
            TInvoker typedInvoker = (TInvoker)invoker;
            EventInfo eventInfo = invoker.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance);
            if (eventInfo == null)
            {
                throw new ArgumentException("The invoker has no public event " + eventName + ".", "eventName");
            }
            Dictionary<string, Delegate> events;
            if (!invokers.TryGetValue(typedInvoker, out events))
            {
                events = new Dictionary<string, Delegate>();
                invokers.Add(typedInvoker, events);
            }
            if (events.ContainsKey(eventName))
            {
                return;
            }
            Delegate handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, invokerHandler);
            eventInfo.AddEventHandler(invoker, handler);
            events.Add(eventName, handler);
            if (Command != null)
            {
                OnCommandChanged(Command);
            }
        }

        protected IEnumerable<TInvoker> InvokerObjects
        {
            get { return invokers.Keys.ToArray(); }
        }

        protected virtual void InvokerEventHandler(object sender, EventArgs e)
        {
            FireCommand();
        }
    }

    /// <summary>Controls: Enabled follows Enabled status, Visible is false when Unavailable.</summary>
    public class ControlCommandAdapter : EventCommandAdapter<Control>
    {
        protected override void OnCommandChanged(Command command)
        {
            foreach (Control control in InvokerObjects)
            {
                control.Enabled = command.Status == CommandStatus.Enabled;
                control.Visible = command.Status != CommandStatus.Unavailable;
            }
        }
    }

    /// <summary>Tool strip and menu items: same as controls.</summary>
    public class ToolStripItemCommandAdapter : EventCommandAdapter<ToolStripItem>
    {
        protected override void OnCommandChanged(Command command)
        {
            foreach (ToolStripItem item in InvokerObjects)
            {
                item.Enabled = command.Status == CommandStatus.Enabled;
                item.Visible = command.Status != CommandStatus.Unavailable;
            }
        }
    }
}
