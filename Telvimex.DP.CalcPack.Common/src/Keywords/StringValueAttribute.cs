namespace Telvimex.DP.CalcPack.Common.Keywords
{
    using System;

    /// <summary>
    /// Attaches a text value to an enum member; StringEnumMapping reads it back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            this.Value = value;
        }

        public string Value { get; private set; }
    }
}
