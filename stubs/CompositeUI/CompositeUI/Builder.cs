// Stand-in for the ObjectBuilder engine of the Composite UI Application Block, written for this
// project: builds objects inside a work item, injects what their attributes ask for, wires event
// broker topics and command handlers, and registers nested smart parts and workspaces of controls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    internal static class Builder
    {
        private sealed class BuildRecord
        {
            public WorkItem WorkItem;
            public readonly List<Action> TearDownActions = new List<Action>();
        }

        private static readonly ConditionalWeakTable<object, BuildRecord> records = new ConditionalWeakTable<object, BuildRecord>();

        internal static bool IsBuilt(object item)
        {
            BuildRecord record;
            return item != null && records.TryGetValue(item, out record);
        }

        /// <summary>Creates an instance through its injection constructor.</summary>
        internal static object Create(WorkItem workItem, Type type)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                throw new InvalidOperationException("Cannot build an instance of the abstract type " + type.FullName + ".");
            }
            ConstructorInfo constructor = ChooseConstructor(type);
            ParameterInfo[] parameters = constructor.GetParameters();
            object[] arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                arguments[i] = Resolve(workItem, parameters[i].ParameterType, parameters[i]);
            }
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private static ConstructorInfo ChooseConstructor(Type type)
        {
            ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance);
            ConstructorInfo chosen = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), false))
                ?? constructors.FirstOrDefault(c => c.GetParameters().Length == 0)
                ?? (constructors.Length == 1 ? constructors[0] : null);
            if (chosen == null)
            {
                throw new InvalidOperationException("The type " + type.FullName + " has no constructor the builder can use.");
            }
            return chosen;
        }

        private static object Resolve(WorkItem workItem, Type memberType, ICustomAttributeProvider member)
        {
            if (GetAttribute<CreateNewAttribute>(member) != null)
            {
                return workItem.Items.AddNew(memberType);
            }
            ServiceDependencyAttribute dependency = GetAttribute<ServiceDependencyAttribute>(member) ?? new ServiceDependencyAttribute();
            return workItem.Services.Get(dependency.Type ?? memberType, dependency.Required);
        }

        /// <summary>
        /// Injects, wires and registers an object built in (or added to) the work item. An object
        /// already built is left as it is.
        /// </summary>
        internal static void BuildUp(WorkItem workItem, object item, string id)
        {
            if (item == null || IsBuilt(item))
            {
                return;
            }
            BuildRecord record = new BuildRecord { WorkItem = workItem };
            records.Add(item, record);
            workItem.TrackBuilt(item);

            Type type = item.GetType();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanWrite && property.GetIndexParameters().Length == 0 &&
                    (GetAttribute<ServiceDependencyAttribute>(property) != null || GetAttribute<CreateNewAttribute>(property) != null))
                {
                    object value = Resolve(workItem, property.PropertyType, property);
                    SetProperty(property, item, value);
                }
            }

            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (EventSubscriptionAttribute subscription in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                {
                    EventTopic topic = workItem.EventTopics[subscription.Topic];
                    topic.AddSubscription(item, method, workItem, subscription.ThreadOption);
                    MethodInfo handler = method;
                    record.TearDownActions.Add(() => topic.RemoveSubscription(item, handler));
                }
                foreach (CommandHandlerAttribute commandHandler in method.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
                {
                    Command command = workItem.Commands[commandHandler.CommandName];
                    EventHandler handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), item, method);
                    command.ExecuteAction += handler;
                    record.TearDownActions.Add(() => command.ExecuteAction -= handler);
                }
            }

            foreach (EventInfo eventInfo in type.GetEvents(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (EventPublicationAttribute publication in Attribute.GetCustomAttributes(eventInfo, typeof(EventPublicationAttribute), true))
                {
                    EventTopic topic = workItem.EventTopics[publication.Topic];
                    topic.AddPublication(item, eventInfo.Name, workItem, publication.Scope);
                    string eventName = eventInfo.Name;
                    record.TearDownActions.Add(() => topic.RemovePublication(item, eventName));
                }
            }

            Control control = item as Control;
            if (control != null)
            {
                RegisterNestedParts(workItem, control);
            }

            IBuilderAware aware = item as IBuilderAware;
            if (aware != null)
            {
                aware.OnBuiltUp(id);
            }
        }

        /// <summary>The attribute on the member, also when it is declared on an overridden base member.</summary>
        private static TAttribute GetAttribute<TAttribute>(ICustomAttributeProvider member) where TAttribute : Attribute
        {
            PropertyInfo property = member as PropertyInfo;
            if (property != null)
            {
                return (TAttribute)Attribute.GetCustomAttribute(property, typeof(TAttribute), true);
            }
            ParameterInfo parameter = member as ParameterInfo;
            if (parameter != null)
            {
                return (TAttribute)Attribute.GetCustomAttribute(parameter, typeof(TAttribute), true);
            }
            return member.GetCustomAttributes(typeof(TAttribute), true).OfType<TAttribute>().FirstOrDefault();
        }

        private static void SetProperty(PropertyInfo property, object item, object value)
        {
            try
            {
                property.SetValue(item, value, null);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        /// <summary>
        /// Child controls that are workspaces join the work item's Workspaces, those marked
        /// [SmartPart] its SmartParts (and are built there); the rest are searched further down.
        /// </summary>
        private static void RegisterNestedParts(WorkItem workItem, Control parent)
        {
            foreach (Control child in parent.Controls.Cast<Control>().ToArray())
            {
                if (IsBuilt(child))
                {
                    continue;
                }
                if (child is IWorkspace)
                {
                    workItem.Workspaces.Add((IWorkspace)child, FreeId(workItem, child.Name));
                }
                else if (child.GetType().IsDefined(typeof(SmartPartAttribute), true))
                {
                    workItem.SmartParts.Add(child, FreeId(workItem, child.Name));
                }
                else
                {
                    RegisterNestedParts(workItem, child);
                }
            }
        }

        private static string FreeId(WorkItem workItem, string name)
        {
            return String.IsNullOrEmpty(name) || workItem.Items.Contains(name) ? Guid.NewGuid().ToString() : name;
        }

        /// <summary>Undoes the wiring of BuildUp (subscriptions, publications, command handlers).</summary>
        internal static void TearDown(object item)
        {
            BuildRecord record;
            if (item == null || !records.TryGetValue(item, out record))
            {
                return;
            }
            records.Remove(item);
            record.WorkItem.ForgetBuilt(item);
            foreach (Action action in record.TearDownActions)
            {
                action();
            }
            IBuilderAware aware = item as IBuilderAware;
            if (aware != null)
            {
                aware.OnTearingDown();
            }
        }
    }
}
