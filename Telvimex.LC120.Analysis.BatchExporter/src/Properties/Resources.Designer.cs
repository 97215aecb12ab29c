namespace Telvimex.LC120.Analysis.BatchExporter.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvimex.LC120.Analysis.BatchExporter.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Batch Export....
        /// </summary>
        internal static string BatchExportMenuItemCaption {
            get {
                return ResourceManager.GetString("BatchExportMenuItemCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Batch export of analysis results.
        /// </summary>
        internal static string BatchExportQuickStartItemCaption {
            get {
                return ResourceManager.GetString("BatchExportQuickStartItemCaption", resourceCulture);
            }
        }
    }
}
