namespace Telvimex.LC120.Analysis.BatchExporter.LocalizedTexts {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class BasicExportColumnDefinitions {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal BasicExportColumnDefinitions() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvimex.LC120.Analysis.BatchExporter.LocalizedTexts.BasicExportColumnDefinitions", typeof(BasicExportColumnDefinitions).Assembly);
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
        ///   Looks up a localized string similar to Analysis Name.
        /// </summary>
        internal static string AnalysisNameColumnCaption {
            get {
                return ResourceManager.GetString("AnalysisNameColumnCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to AnalysisName.
        /// </summary>
        internal static string AnalysisNameColumnId {
            get {
                return ResourceManager.GetString("AnalysisNameColumnId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File Name.
        /// </summary>
        internal static string FileNameColumnCaption {
            get {
                return ResourceManager.GetString("FileNameColumnCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FileName.
        /// </summary>
        internal static string FileNameColumnId {
            get {
                return ResourceManager.GetString("FileNameColumnId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Plate ID.
        /// </summary>
        internal static string PlateIdColumnCaption {
            get {
                return ResourceManager.GetString("PlateIdColumnCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PlateId.
        /// </summary>
        internal static string PlateIdColumnId {
            get {
                return ResourceManager.GetString("PlateIdColumnId", resourceCulture);
            }
        }
    }
}
