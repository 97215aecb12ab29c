using System.Configuration;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// An environment variable set from the configuration: &lt;variable name="..." value="..." /&gt;.
    /// </summary>
    public class Variable : NamedElement
    {
        [ConfigurationProperty("value", IsRequired = true)]
        public string Value
        {
            get
            {
                return (string)this["value"];
            }

            set
            {
                this["value"] = value;
            }
        }
    }
}
