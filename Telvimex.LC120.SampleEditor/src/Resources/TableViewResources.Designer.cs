namespace Telvimex.LC120.SampleEditor.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TableViewResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TableViewResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvimex.LC120.SampleEditor.Resources.TableViewResources", typeof(TableViewResources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Sample List.
        /// </summary>
        internal static string ExportSampleListCaption {
            get {
                return ResourceManager.GetString("ExportSampleListCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To CSV File....
        /// </summary>
        internal static string ExportToCsvCaption {
            get {
                return ResourceManager.GetString("ExportToCsvCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Text File....
        /// </summary>
        internal static string ExportToTxtCaption {
            get {
                return ResourceManager.GetString("ExportToTxtCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CSV Files (*.csv)|*.csv.
        /// </summary>
        internal static string ImportExportSampleListToCsvFileFilter {
            get {
                return ResourceManager.GetString("ImportExportSampleListToCsvFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text Files (*.txt)|*.txt.
        /// </summary>
        internal static string ImportExportSamplesFromTxtFileFilter {
            get {
                return ResourceManager.GetString("ImportExportSamplesFromTxtFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From CSV File....
        /// </summary>
        internal static string ImportFromCsvCaption {
            get {
                return ResourceManager.GetString("ImportFromCsvCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From Text File....
        /// </summary>
        internal static string ImportFromTxtCaption {
            get {
                return ResourceManager.GetString("ImportFromTxtCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Sample List.
        /// </summary>
        internal static string ImportSampleListCaption {
            get {
                return ResourceManager.GetString("ImportSampleListCaption", resourceCulture);
            }
        }
    }
}
