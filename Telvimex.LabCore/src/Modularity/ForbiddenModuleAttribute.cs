/*
 * Attribute that can be placed on a class one or more times, each naming a module type. The
 * constructor checks the type against IModule through Guard before storing it, and the attribute
 * is not inherited.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LabCore.Modularity {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false), SuppressMessage("Microsoft.Usage", "CA2243:AttributeStringLiteralsShouldParseCorrectly",
        Justification = "An expression to string is the most efficient way as type names may change")]
    public sealed class ForbiddenModuleAttribute : Attribute {
        public ForbiddenModuleAttribute(Type moduleType) {
            Guard.ArgumentTypeIsAssignable(typeof (IModule), moduleType, "moduleType");
            this.ModuleType = moduleType;
        }

        public Type ModuleType { get; private set; }
    }
}
