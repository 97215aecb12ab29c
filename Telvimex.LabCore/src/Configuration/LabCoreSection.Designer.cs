namespace Telvimex.LabCore.Configuration {
    using System.CodeDom.Compiler;
    using System.Configuration;

    [ConfigurationSection("telvimex.labcore.configuration")]
    [GeneratedCode("Telvimex.LabCore.ConfigurationSectionDesigner", "1.3.0.0")]
    public class LabCoreSection : SectionBase {
        #region Constant and Field Declarations

        private const string SectionName = "telvimex.labcore.configuration";
        private const string VariablesProperty = "variables";

        #endregion
        #region Properties

        [ConfigurationProperty(VariablesProperty, IsRequired = false, IsKey = false, IsDefaultCollection = false)]
        public VariableCollection Variables {
            get {
                return ((VariableCollection)(base[VariablesProperty]));
            }
            set {
                base[VariablesProperty] = value;
            }
        }

        #endregion
    }
}
