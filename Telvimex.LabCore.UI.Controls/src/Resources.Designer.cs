namespace Telvimex.LabCore.UI.Controls {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Resources()
        {
        }
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvimex.LabCore.UI.Controls.Resources", typeof(Resources).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string ButtonNo
        {
            get
            {
                return ResourceManager.GetString("ButtonNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string ButtonYes
        {
            get
            {
                return ResourceManager.GetString("ButtonYes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close troubleshooter.
        /// </summary>
        public static string CloseTroubleshooterTitle
        {
            get
            {
                return ResourceManager.GetString("CloseTroubleshooterTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you want to close the troubleshooter?.
        /// </summary>
        public static string ConfirmmessageClosetroubleshooter
        {
            get
            {
                return ResourceManager.GetString("ConfirmmessageClosetroubleshooter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Image.
        /// </summary>
        public static string ImageNoTitleText
        {
            get
            {
                return ResourceManager.GetString("ImageNoTitleText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The image could not be found..
        /// </summary>
        public static string ImageNotFoundText
        {
            get
            {
                return ResourceManager.GetString("ImageNotFoundText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video.
        /// </summary>
        public static string MediaNoTitleText
        {
            get
            {
                return ResourceManager.GetString("MediaNoTitleText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The page is not available..
        /// </summary>
        public static string PageNotAvailable
        {
            get
            {
                return ResourceManager.GetString("PageNotAvailable", resourceCulture);
            }
        }
    }
}
