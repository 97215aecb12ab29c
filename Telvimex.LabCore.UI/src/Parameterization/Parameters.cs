using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Telvimex.LabCore.UI
{
    /// <summary>Where a parameter is meant to be seen.</summary>
    public enum ParameterScope
    {
        /// <summary>Passed on to the target of a request.</summary>
        Request = 0,
        /// <summary>Kept with the content for as long as it lives.</summary>
        Content = 1,
        /// <summary>Passed on to the targets that follow the content.</summary>
        Successor = 2
    }

    /// <summary>How a parameter binds to a view model member.</summary>
    public enum ParameterBindingMode
    {
        OneWay = 0,
        TwoWay = 1
    }

    /// <summary>A named value passed with a navigation request.</summary>
    public interface IParameter
    {
        string Name { get; }

        object Value { get; set; }

        Type ValueType { get; }

        bool IsPersistent { get; set; }

        ParameterScope Scope { get; set; }
    }

    /// <summary>A plain parameter.</summary>
    [Serializable]
    public class SimpleParameter : IParameter
    {
        public SimpleParameter(string name, object value)
            : this(name, value, value == null ? typeof(object) : value.GetType())
        {
        }

        public SimpleParameter(string name, object value, Type valueType)
        {
            Guard.ArgumentIsNotNull(name, () => name);
            Name = name;
            Value = value;
            ValueType = valueType ?? typeof(object);
        }

        public string Name { get; private set; }

        public object Value { get; set; }

        public Type ValueType { get; private set; }

        public bool IsPersistent { get; set; }

        public ParameterScope Scope { get; set; }

        public override string ToString()
        {
            return Name + "=" + Value;
        }
    }

    /// <summary>The parameters of a request, looked up by name (ignoring case) and scope.</summary>
    [Serializable]
    public class ParameterCollection : Collection<IParameter>
    {
        public ParameterCollection()
        {
        }

        public ParameterCollection(IEnumerable<IParameter> parameters)
        {
            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    Add(parameter);
                }
            }
        }

        public IParameter this[string name]
        {
            get { return this.FirstOrDefault(p => NameEquals(p, name)); }
        }

        public bool Contains(string name)
        {
            return this.Any(p => NameEquals(p, name));
        }

        public bool Contains(string name, ParameterScope scope)
        {
            return this.Any(p => NameEquals(p, name) && p.Scope == scope);
        }

        /// <summary>Adds the parameter; with <paramref name="replaceExisting"/> the parameters of its name and scope are removed first.</summary>
        public void Add(IParameter parameter, bool replaceExisting)
        {
            Guard.ArgumentIsNotNull(parameter, () => parameter);
            if (replaceExisting)
            {
                foreach (var existing in this.Where(p => NameEquals(p, parameter.Name) && p.Scope == parameter.Scope).ToList())
                {
                    Remove(existing);
                }
            }
            Add(parameter);
        }

        /// <summary>Removes every parameter of that name; true if one was removed.</summary>
        public bool Remove(string name)
        {
            var found = this.Where(p => NameEquals(p, name)).ToList();
            foreach (var parameter in found)
            {
                Remove(parameter);
            }
            return found.Count > 0;
        }

        /// <summary>Sets the value of the parameter of that name, adding one if missing.</summary>
        public IParameter Set(string name, object value)
        {
            var parameter = this[name];
            if (parameter == null)
            {
                parameter = new SimpleParameter(name, value);
                Add(parameter);
            }
            else
            {
                parameter.Value = value;
            }
            return parameter;
        }

        public bool TryGetValue(string name, out object value)
        {
            var parameter = this[name];
            value = parameter == null ? null : parameter.Value;
            return parameter != null;
        }

        public T GetValueOrDefault<T>(string name)
        {
            object value;
            return TryGetValue(name, out value) && value is T ? (T)value : default(T);
        }

        private static bool NameEquals(IParameter parameter, string name)
        {
            return parameter != null && string.Equals(parameter.Name, name, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Marks a view model property (or a one-argument method) that receives the request parameter
    /// of its name (or of <see cref="Name"/>) when the view model is presented.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ParameterAttribute : Attribute
    {
        public ParameterAttribute()
        {
        }

        public ParameterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>The name of the parameter (the same as <see cref="Name"/>).</summary>
        public string Key
        {
            get { return Name; }
            set { Name = value; }
        }

        public ParameterBindingMode Mode { get; set; }

        public bool IncludeInFavorite { get; set; }
    }

    /// <summary>
    /// Maps request parameters onto the members of a view model marked with
    /// <see cref="ParameterAttribute"/>, and two-way members back into the parameters.
    /// </summary>
    public static class ParameterMapper
    {
        /// <summary>Name a member binds to: the attribute's name or the member's own.</summary>
        public static string GetParameterName(MemberInfo member, ParameterAttribute attribute)
        {
            return string.IsNullOrEmpty(attribute.Name) ? member.Name : attribute.Name;
        }

        /// <summary>Sets each marked member for which a parameter of its name is present.</summary>
        public static void MapToTarget(ParameterCollection parameters, object target)
        {
            if (parameters == null || target == null)
            {
                return;
            }
            foreach (var member in target.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = (ParameterAttribute)Attribute.GetCustomAttribute(member, typeof(ParameterAttribute), true);
                if (attribute == null)
                {
                    continue;
                }
                var parameter = parameters[GetParameterName(member, attribute)];
                if (parameter == null)
                {
                    continue;
                }
                var property = member as PropertyInfo;
                if (property != null && property.CanWrite)
                {
                    property.SetValue(target, Convert(parameter.Value, property.PropertyType), null);
                    continue;
                }
                var method = member as MethodInfo;
                if (method != null && method.GetParameters().Length == 1)
                {
                    method.Invoke(target, new[] { Convert(parameter.Value, method.GetParameters()[0].ParameterType) });
                }
            }
        }

        /// <summary>Writes the values of the two-way properties of the source into the parameters.</summary>
        public static void MapFromSource(object source, ParameterCollection parameters)
        {
            if (parameters == null || source == null)
            {
                return;
            }
            foreach (var property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = (ParameterAttribute)Attribute.GetCustomAttribute(property, typeof(ParameterAttribute), true);
                if (attribute != null && attribute.Mode == ParameterBindingMode.TwoWay && property.CanRead)
                {
                    parameters.Set(GetParameterName(property, attribute), property.GetValue(source, null));
                }
            }
        }

        /// <summary>Converts a parameter value to the type a member takes.</summary>
        public static object Convert(object value, Type targetType)
        {
            if (value == null)
            {
                return targetType.IsValueType ? Activator.CreateInstance(targetType) : null;
            }
            if (targetType.IsInstanceOfType(value))
            {
                return value;
            }
            var underlying = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (underlying.IsEnum)
            {
                return value is string ? Enum.Parse(underlying, (string)value, true) : Enum.ToObject(underlying, value);
            }
            return System.Convert.ChangeType(value, underlying, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
