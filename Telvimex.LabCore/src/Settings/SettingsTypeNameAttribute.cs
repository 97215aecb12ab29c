using System;

namespace Telvimex.LabCore.Settings
{
    /// <summary>
    /// Names a settings type independently of its CLR name, so that stored settings keep their
    /// name when the class moves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public sealed class SettingsTypeNameAttribute : Attribute
    {
        public SettingsTypeNameAttribute(string typeName)
        {
            Guard.ArgumentIsNotNullOrEmpty(typeName, "typeName");

            TypeName = typeName;
        }

        public string TypeName { get; private set; }
    }
}
