namespace Telvimex.DP.CalcPack.Common.Keywords
{
    using System;

    /// <summary>
    /// Maps enum members to the text of their StringValueAttribute.
    /// </summary>
    public static class StringEnumMapping
    {
        /// <summary>
        /// Returns the StringValue text of the member, or null when the member carries none.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return null;
            }

            var attributes = (StringValueAttribute[])field.GetCustomAttributes(typeof(StringValueAttribute), false);
            return attributes.Length > 0 ? attributes[0].Value : null;
        }
    }
}
