using System;
using System.CodeDom.Compiler;

namespace Telvimex.LC120.Infrastructure.Interface
{
    [GeneratedCode("SCSF", "")]
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public class ActionAttribute : Attribute
    {
        private String _actionName;

        public ActionAttribute(String actionName)
        {
            _actionName = actionName;
        }

        public String ActionName
        {
            get
            {
                return _actionName;
            }
            set
            {
                _actionName = value;
            }
        }
    }
}
