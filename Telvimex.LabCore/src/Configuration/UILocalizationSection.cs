/*
 * Configuration section named 'telvimex.labcore.ui.localization' holding one required 'resource'
 * element whose type attribute names a .NET type.
 */
namespace Telvimex.LabCore.Configuration
{
    using System;
    using System.Configuration;
    using Microsoft.Practices.Unity;
    using Telvimex.LabCore.Unity;

    [ConfigurationSection(SectionName)]
    public class UILocalizationSection : SectionBase
    {
        internal const String SectionName = "telvimex.labcore.ui.localization";

        private const string ResourceProperty = "resource";

        [ConfigurationProperty(ResourceProperty, IsRequired = true)]
        public ResourceTypeElement Resource
        {
            get { return (ResourceTypeElement)this[ResourceProperty]; }
            set { this[ResourceProperty] = value; }
        }
    }
}
