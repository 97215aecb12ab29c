namespace Telvimex.LC120.Analysis.RelQuant.Views.MeltingPeaksView {
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    internal class MeltingPeaksResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MeltingPeaksResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvimex.LC120.Analysis.RelQuant.Views.MeltingPeaksView.MeltingPeaksResource", typeof(MeltingPeaksResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string XAxisTitle {
            get {
                return ResourceManager.GetString("XAxisTitle", resourceCulture);
            }
        }
        
        internal static string YAxisTitle {
            get {
                return ResourceManager.GetString("YAxisTitle", resourceCulture);
            }
        }
    }
}
