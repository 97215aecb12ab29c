using System;
using System.CodeDom.Compiler;

namespace Telvimex.LabCore.Configuration
{
    [GeneratedCode("Telvimex.LabCore.ConfigurationSectionDesigner", "1.3.0.0")]
    public class VariableCollection : ElementCollection<Variable>
    {
        private const String VariableElement = "variable";

        private static VariableCollection variables;

        internal static VariableCollection Variables
        {
            get
            {
                return variables;
            }
        }

        /// <summary>
        /// Gets the name used to identify this collection of elements in the configuration file
        /// when overriden in a derived class.
        /// </summary>
        protected override String ElementName
        {
            get
            {
                return VariableElement;
            }
        }

        public VariableCollection()
            : base()
        {
            variables = this;
        }
    }
}
