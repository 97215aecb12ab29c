namespace Telvimex.LC120.SampleEditor.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PlateTooltipResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PlateTooltipResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvimex.LC120.SampleEditor.Resources.PlateTooltipResource", typeof(PlateTooltipResource).Assembly);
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
        
        internal static string dyeGeneConcentrationTooltipRow {
            get {
                return ResourceManager.GetString("dyeGeneConcentrationTooltipRow", resourceCulture);
            }
        }
        
        internal static string noneValueText {
            get {
                return ResourceManager.GetString("noneValueText", resourceCulture);
            }
        }
        
        internal static string reactionHeaderWithConcentration {
            get {
                return ResourceManager.GetString("reactionHeaderWithConcentration", resourceCulture);
            }
        }
        
        internal static string reactionHeaderWithoutConcentration {
            get {
                return ResourceManager.GetString("reactionHeaderWithoutConcentration", resourceCulture);
            }
        }
        
        internal static string replicateGroupTooltipRow {
            get {
                return ResourceManager.GetString("replicateGroupTooltipRow", resourceCulture);
            }
        }
        
        internal static string sampleTooltipPart1 {
            get {
                return ResourceManager.GetString("sampleTooltipPart1", resourceCulture);
            }
        }
        
        internal static string sampleTooltipPart2 {
            get {
                return ResourceManager.GetString("sampleTooltipPart2", resourceCulture);
            }
        }
    }
}
