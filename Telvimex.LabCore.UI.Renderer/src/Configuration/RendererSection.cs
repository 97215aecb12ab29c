using System.CodeDom.Compiler;
using System.Configuration;
using Telvimex.LabCore.Configuration;
 
namespace Telvimex.LabCore.UI.Renderer.Configuration {
    [GeneratedCode("Telvimex.LabCore.ConfigurationSectionDesigner", "1.3.0.0")]
    [ConfigurationSection(RendererSection.SectionName)]
    public class RendererSection : SectionBase {
        private const string SectionName = "telvimex.labcore.ui.renderer";
        private const string MyWorkplaceProperty = "myWorkplace";
    
        [ConfigurationProperty(RendererSection.MyWorkplaceProperty, IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public MyWorkplaceElement MyWorkplace {
            get {
                return ((MyWorkplaceElement)(this[RendererSection.MyWorkplaceProperty]));
            }
            set {
                this[RendererSection.MyWorkplaceProperty] = value;
            }
        }
    }
}
