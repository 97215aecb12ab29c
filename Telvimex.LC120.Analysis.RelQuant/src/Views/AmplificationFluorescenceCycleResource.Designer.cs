namespace Telvimex.LC120.Analysis.RelQuant.Views
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class AmplificationFluorescenceCycleResource
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AmplificationFluorescenceCycleResource()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    var temp = new ResourceManager(
                        "Telvimex.LC120.Analysis.RelQuant.Views.AmplificationFluorescenceCycleView.AmplificationFluorescenceCycleResource", 
                        typeof(AmplificationFluorescenceCycleResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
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

        internal static string XAxisTitle
        {
            get
            {
                return ResourceManager.GetString("XAxisTitle", resourceCulture);
            }
        }

        internal static string YAxisTitle
        {
            get
            {
                return ResourceManager.GetString("YAxisTitle", resourceCulture);
            }
        }
    }
}
