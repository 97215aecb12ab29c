namespace Telvimex.LC120.InstrumentManager.Utilities
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Extension methods for enumeration values.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Gets the text of the value's <see cref="DescriptionAttribute"/>, or the member name when it has none.
        /// </summary>
        /// <param name="value">The enumeration value.</param>
        /// <returns>Description for the value.</returns>
        public static string GetDescription(this Enum value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            string name = value.ToString();
            var field = value.GetType().GetField(name);
            var description = field == null ? null : field.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().FirstOrDefault();
            return description != null ? description.Description : name;
        }
    }
}
