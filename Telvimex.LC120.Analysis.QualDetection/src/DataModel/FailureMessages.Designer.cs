namespace Telvimex.LC120.Analysis.QualDetection.DataModel {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class FailureMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FailureMessages() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvimex.LC120.Analysis.QualDetection.DataModel.FailureMessages", typeof(FailureMessages).Assembly);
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
        
        internal static string InconsistentCallFailureAbr {
            get {
                return ResourceManager.GetString("InconsistentCallFailureAbr", resourceCulture);
            }
        }
        
        internal static string InconsistentCallFailureFull {
            get {
                return ResourceManager.GetString("InconsistentCallFailureFull", resourceCulture);
            }
        }
        
        internal static string InconsistentCombinedCallAbr {
            get {
                return ResourceManager.GetString("InconsistentCombinedCallAbr", resourceCulture);
            }
        }
        
        internal static string InconsistentCombinedCallFull {
            get {
                return ResourceManager.GetString("InconsistentCombinedCallFull", resourceCulture);
            }
        }
        
        internal static string MaxCqForPositiveViolatedAbr {
            get {
                return ResourceManager.GetString("MaxCqForPositiveViolatedAbr", resourceCulture);
            }
        }
        
        internal static string MaxCqForPositiveViolatedFull {
            get {
                return ResourceManager.GetString("MaxCqForPositiveViolatedFull", resourceCulture);
            }
        }
        
        internal static string MinCqForNegativeViolatedAbr {
            get {
                return ResourceManager.GetString("MinCqForNegativeViolatedAbr", resourceCulture);
            }
        }
        
        internal static string MinCqForNegativeViolatedFull {
            get {
                return ResourceManager.GetString("MinCqForNegativeViolatedFull", resourceCulture);
            }
        }
        
        internal static string MinCqForNRCViolationAbr {
            get {
                return ResourceManager.GetString("MinCqForNRCViolationAbr", resourceCulture);
            }
        }
        
        internal static string MinCqForNRCViolationFull {
            get {
                return ResourceManager.GetString("MinCqForNRCViolationFull", resourceCulture);
            }
        }
        
        internal static string NegIsPositiveAbr {
            get {
                return ResourceManager.GetString("NegIsPositiveAbr", resourceCulture);
            }
        }
        
        internal static string NegIsPositiveFull {
            get {
                return ResourceManager.GetString("NegIsPositiveFull", resourceCulture);
            }
        }
        
        internal static string NRCIsPositiveAbr {
            get {
                return ResourceManager.GetString("NRCIsPositiveAbr", resourceCulture);
            }
        }
        
        internal static string NRCIsPositiveFull {
            get {
                return ResourceManager.GetString("NRCIsPositiveFull", resourceCulture);
            }
        }
        
        internal static string PosIsNegativeAbr {
            get {
                return ResourceManager.GetString("PosIsNegativeAbr", resourceCulture);
            }
        }
        
        internal static string PosIsNegativeFull {
            get {
                return ResourceManager.GetString("PosIsNegativeFull", resourceCulture);
            }
        }
        
        internal static string StandardIsNegativeAbr {
            get {
                return ResourceManager.GetString("StandardIsNegativeAbr", resourceCulture);
            }
        }
        
        internal static string StandardIsNegativeFull {
            get {
                return ResourceManager.GetString("StandardIsNegativeFull", resourceCulture);
            }
        }
    }
}
