using System;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    using System.CodeDom.Compiler;

    [Serializable]
    [GeneratedCodeAttribute("SCSF", "")]
    public class EntityTranslatorException : Exception
    {
        public EntityTranslatorException() : base() { }
        public EntityTranslatorException(string message) : base(message) { }
        public EntityTranslatorException(string message, Exception innerException) : base(message, innerException) { }
    }
}
