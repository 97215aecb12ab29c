// Stand-in for the command adapter map service of the Composite UI Application Block, written for
// this project: which adapter class serves which invoker type.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.Commands
{
    public interface ICommandAdapterMapService
    {
        void Register(Type invokerType, Type adapterType);

        CommandAdapter CreateAdapter(Type invokerType);
    }

    /// <summary>
    /// Finds the adapter registered for the invoker's type or its nearest base type; invokers of
    /// no registered type get a plain event adapter.
    /// </summary>
    public class CommandAdapterMapService : ICommandAdapterMapService
    {
        private readonly Dictionary<Type, Type> map = new Dictionary<Type, Type>();

        public void Register(Type invokerType, Type adapterType)
        {
            if (!typeof(CommandAdapter).IsAssignableFrom(adapterType))
            {
                throw new ArgumentException("The adapter type must derive from CommandAdapter.", "adapterType");
            }
            map[invokerType] = adapterType;
        }

        public CommandAdapter CreateAdapter(Type invokerType)
        {
            for (Type type = invokerType; type != null; type = type.BaseType)
            {
                Type adapterType;
                if (map.TryGetValue(type, out adapterType))
                {
                    return (CommandAdapter)Activator.CreateInstance(adapterType);
                }
            }
            return CreateDefaultAdapter(invokerType);
        }

        internal static CommandAdapter CreateDefaultAdapter(Type invokerType)
        {
            if (typeof(ToolStripItem).IsAssignableFrom(invokerType))
            {
                return new ToolStripItemCommandAdapter();
            }
            if (typeof(Control).IsAssignableFrom(invokerType))
            {
                return new ControlCommandAdapter();
            }
            return new EventCommandAdapter<object>();
        }
    }
}
