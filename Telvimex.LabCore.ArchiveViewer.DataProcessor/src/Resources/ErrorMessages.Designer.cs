namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ErrorMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ErrorMessages() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvimex.LabCore.ArchiveViewer.DataProcessor.Resources.ErrorMessages", typeof(ErrorMessages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overview error.
        /// </summary>
        public static string GenericOverviewErrorTitle {
            get {
                return ResourceManager.GetString("GenericOverviewErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The entities of the loaded archives could not be read..
        /// </summary>
        public static string GenericOverviewInvalidRefreshData {
            get {
                return ResourceManager.GetString("GenericOverviewInvalidRefreshData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The entities matching the filter could not be read..
        /// </summary>
        public static string GenericOverviewInvalidLoadData {
            get {
                return ResourceManager.GetString("GenericOverviewInvalidLoadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The report could not be exported..
        /// </summary>
        public static string GenericOverviewInvalidSaveFileSubscription {
            get {
                return ResourceManager.GetString("GenericOverviewInvalidSaveFileSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings error.
        /// </summary>
        public static string ErrorSettingConfigurationTitle {
            get {
                return ResourceManager.GetString("ErrorSettingConfigurationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The archive viewer settings file is missing or not valid. Reports cannot be exported..
        /// </summary>
        public static string InvalidArchiveViewerConfigurationFile {
            get {
                return ResourceManager.GetString("InvalidArchiveViewerConfigurationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details error.
        /// </summary>
        public static string GenericDetailsErrorTitle {
            get {
                return ResourceManager.GetString("GenericDetailsErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The details of the selected entity could not be read..
        /// </summary>
        public static string GenericDetailsInvalidLoadData {
            get {
                return ResourceManager.GetString("GenericDetailsInvalidLoadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The detail report could not be exported..
        /// </summary>
        public static string GenericDetailsInvalidSaveFile {
            get {
                return ResourceManager.GetString("GenericDetailsInvalidSaveFile", resourceCulture);
            }
        }
    }
}
