using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Telvimex.LabCore.UI.ToolBarArea
{
    /// <summary>A portlet (tool bar item) of the tool bar: its name, its type and whether it is the one expanded first.</summary>
    public class PortletListItem
    {
        public PortletListItem(string name, Type portletType, bool isDefault)
        {
            Guard.ArgumentIsNotNull(name, () => name);
            Guard.ArgumentIsNotNull(portletType, () => portletType);
            Name = name;
            PortletType = portletType;
            IsDefault = isDefault;
        }

        public string Name { get; private set; }

        public Type PortletType { get; private set; }

        public bool IsDefault { get; private set; }
    }

    /// <summary>
    /// The portlets of the tool bar, from the section "portletList" of the application configuration:
    /// <c>&lt;portletList&gt;&lt;portlets&gt;&lt;add name="Home" type="..." isDefault="true" enabled="true" /&gt;&lt;/portlets&gt;&lt;/portletList&gt;</c>.
    /// </summary>
    public static class PortletList
    {
        public const string SectionName = "portletList";

        /// <summary>The portlets configured, in their order.</summary>
        public static IEnumerable<PortletListItem> Items
        {
            get { return Elements().Select(ToItem).ToList(); }
        }

        /// <summary>The configured portlets that are disabled.</summary>
        public static IEnumerable<PortletListItem> DisabledItems
        {
            get { return Elements().Where(e => !e.Enabled).Select(ToItem).ToList(); }
        }

        private static IEnumerable<PortletElement> Elements()
        {
            var section = ConfigurationManager.GetSection(SectionName) as PortletListSection;
            return section == null ? Enumerable.Empty<PortletElement>() : section.Portlets.Cast<PortletElement>();
        }

        private static PortletListItem ToItem(PortletElement element)
        {
            return new PortletListItem(element.Name, Type.GetType(element.TypeName, true), element.IsDefault);
        }
    }

    /// <summary>The configuration section of the portlets.</summary>
    public class PortletListSection : ConfigurationSection
    {
        [ConfigurationProperty("portlets", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(PortletElementCollection))]
        public PortletElementCollection Portlets
        {
            get { return (PortletElementCollection)this["portlets"]; }
        }
    }

    public class PortletElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new PortletElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((PortletElement)element).Name;
        }
    }

    /// <summary>One configured portlet.</summary>
    public class PortletElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        /// <summary>The assembly-qualified name of the portlet type.</summary>
        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
        }

        [ConfigurationProperty("isDefault", DefaultValue = false)]
        public bool IsDefault
        {
            get { return (bool)this["isDefault"]; }
        }

        [ConfigurationProperty("enabled", DefaultValue = true)]
        public bool Enabled
        {
            get { return (bool)this["enabled"]; }
        }
    }
}
