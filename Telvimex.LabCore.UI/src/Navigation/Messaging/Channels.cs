using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telvimex.LabCore.UI.Navigation.Messaging;

namespace Telvimex.LabCore.UI.Navigation
{
    /// <summary>
    /// Marks a view model property or one-argument method as a channel: the way neighbouring
    /// panels hand data to each other. A property is read and written, a method is written.
    /// The channel is known by its <see cref="Name"/> (the empty name where none is given).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ChannelAttribute : Attribute
    {
        public ChannelAttribute()
            : this(string.Empty)
        {
        }

        public ChannelAttribute(string name)
        {
            Name = name ?? string.Empty;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Whether the channel is filled from the channel of the same name of the panel on its
        /// left whenever the two panels are placed next to each other.
        /// </summary>
        public bool AutoUpdate { get; set; }
    }

    /// <summary>
    /// Marks a view model class whose view and view model are kept when its content is left (the
    /// presentation is cached), or a view model property whose value is kept with the panel and
    /// given back when the panel is shown again from the history.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class CachedAttribute : Attribute
    {
    }
}

namespace Telvimex.LabCore.UI.Navigation.Messaging
{
    /// <summary>An open channel of one object.</summary>
    public class Channel<T>
    {
        public Channel(object target, string key)
        {
            Guard.ArgumentIsNotNull(target, () => target);
            Target = target;
            Key = key ?? string.Empty;
        }

        public object Target { get; private set; }

        public string Key { get; private set; }

        public bool TryWrite(T value)
        {
            return ChannelBuilder.TryWriteChannel(Target, value, Key);
        }

        public bool TryRead(out T value)
        {
            return ChannelBuilder.TryReadChannel(Target, out value, Key);
        }
    }

    /// <summary>Reads and writes the channels (<see cref="ChannelAttribute"/>) of an object.</summary>
    public static class ChannelBuilder
    {
        private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Writes the value into each channel of that key the value fits; true if one took it.</summary>
        public static bool TryWriteChannel<T>(object target, T value, string channelKey = "")
        {
            if (target == null)
            {
                return false;
            }
            var valueType = value == null ? typeof(T) : value.GetType();
            var written = false;
            foreach (var member in GetChannelMembers(target.GetType(), channelKey))
            {
                var property = member as PropertyInfo;
                if (property != null)
                {
                    if (property.CanWrite && Fits(property.PropertyType, valueType, value))
                    {
                        property.SetValue(target, value, null);
                        written = true;
                    }
                    continue;
                }
                var method = (MethodInfo)member;
                if (Fits(method.GetParameters()[0].ParameterType, valueType, value))
                {
                    method.Invoke(target, new object[] { value });
                    written = true;
                }
            }
            return written;
        }

        /// <summary>Reads the first readable channel property of that key whose value is a <typeparamref name="T"/>.</summary>
        public static bool TryReadChannel<T>(object target, out T value, string channelKey = "")
        {
            value = default(T);
            if (target == null)
            {
                return false;
            }
            foreach (var property in GetChannelMembers(target.GetType(), channelKey).OfType<PropertyInfo>())
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                if (typeof(T).IsAssignableFrom(property.PropertyType))
                {
                    value = (T)property.GetValue(target, null);
                    return true;
                }
                var current = property.GetValue(target, null);
                if (current is T)
                {
                    value = (T)current;
                    return true;
                }
            }
            return false;
        }

        /// <summary>A channel of the target of that key; null where the target has no such channel.</summary>
        public static Channel<T> OpenChannel<T>(object target, string channelKey = "")
        {
            if (target == null || !GetChannelMembers(target.GetType(), channelKey).Any())
            {
                return null;
            }
            return new Channel<T>(target, channelKey);
        }

        /// <summary>The channel members of a type (properties and one-argument methods) of that key, or of every key when the key is null.</summary>
        public static IEnumerable<MemberInfo> GetChannelMembers(Type type, string channelKey)
        {
            foreach (var member in type.GetMembers(MemberFlags))
            {
                if (!(member is PropertyInfo) && !(member is MethodInfo && ((MethodInfo)member).GetParameters().Length == 1))
                {
                    continue;
                }
                var attribute = GetChannelAttribute(member);
                if (attribute != null && (channelKey == null || string.Equals(attribute.Name, channelKey, StringComparison.Ordinal)))
                {
                    yield return member;
                }
            }
        }

        public static ChannelAttribute GetChannelAttribute(MemberInfo member)
        {
            return (ChannelAttribute)Attribute.GetCustomAttribute(member, typeof(ChannelAttribute), true);
        }

        private static bool Fits(Type memberType, Type valueType, object value)
        {
            if (value == null)
            {
                return !memberType.IsValueType || Nullable.GetUnderlyingType(memberType) != null;
            }
            return memberType.IsAssignableFrom(valueType);
        }
    }

    /// <summary>A value of a <see cref="CachedAttribute"/> property kept with a panel.</summary>
    [Serializable]
    public class CachedState
    {
        public CachedState(string propertyName, object value)
        {
            Guard.ArgumentIsNotNull(propertyName, () => propertyName);
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; private set; }

        public object Value { get; private set; }
    }

    /// <summary>The jobs the panels do with the channels, parameters and cached states of their view models.</summary>
    public static class ChannelHelper
    {
        /// <summary>
        /// Fills each auto-update channel of the right (child) model from the readable channel of
        /// the same name of the left (parent) model.
        /// </summary>
        public static void UpdateAutoChannels(object left, object right)
        {
            Guard.ArgumentIsNotNull(left, () => left);
            Guard.ArgumentIsNotNull(right, () => right);
            var keys = ChannelBuilder.GetChannelMembers(right.GetType(), null)
                .Select(ChannelBuilder.GetChannelAttribute)
                .Where(a => a.AutoUpdate)
                .Select(a => a.Name)
                .Distinct()
                .ToList();
            foreach (var key in keys)
            {
                object value;
                if (ChannelBuilder.TryReadChannel(left, out value, key))
                {
                    ChannelBuilder.TryWriteChannel(right, value, key);
                }
            }
        }

        /// <summary>Writes the two-way parameter members of the model back into the parameters.</summary>
        public static void UpdateParameters(object model, ParameterCollection parameters)
        {
            ParameterMapper.MapFromSource(model, parameters);
        }

        /// <summary>
        /// Gives the model its parameters: when it is first made and again when it is made anew
        /// for a panel coming back (<paramref name="firstTime"/> false), from the values kept then.
        /// </summary>
        public static void InjectParameters(object model, ParameterCollection parameters, bool firstTime)
        {
            ParameterMapper.MapToTarget(parameters, model);
        }

        /// <summary>The values of the model's <see cref="CachedAttribute"/> properties.</summary>
        public static IEnumerable<CachedState> ExtractState(object model)
        {
            Guard.ArgumentIsNotNull(model, () => model);
            return CachedProperties(model.GetType())
                .Where(p => p.CanRead)
                .Select(p => new CachedState(p.Name, p.GetValue(model, null)))
                .ToList();
        }

        /// <summary>Gives the kept values back to the model's <see cref="CachedAttribute"/> properties.</summary>
        public static void InjectState(IEnumerable<CachedState> states, object model)
        {
            Guard.ArgumentIsNotNull(states, () => states);
            Guard.ArgumentIsNotNull(model, () => model);
            var properties = CachedProperties(model.GetType()).Where(p => p.CanWrite).ToDictionary(p => p.Name);
            foreach (var state in states)
            {
                PropertyInfo property;
                if (properties.TryGetValue(state.PropertyName, out property))
                {
                    property.SetValue(model, state.Value, null);
                }
            }
        }

        private static IEnumerable<PropertyInfo> CachedProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && Attribute.IsDefined(p, typeof(CachedAttribute), true));
        }
    }
}
