using System.CodeDom.Compiler;
using System.Configuration;
using Telvimex.LabCore.Configuration;
using System.ComponentModel;
using System;
using System.Globalization;
using System.Linq;
using Telvimex.LabCore.UI.Renderer.MyWorkplace;
using Telvimex.LabCore;
 
namespace Telvimex.LabCore.UI.Renderer.Configuration {
    [GeneratedCode("Telvimex.LabCore.ConfigurationSectionDesigner", "1.3.0.0")]
    public class MyWorkplaceElement : ElementBase {
        private const string NavigationStrategyProperty = "navigationStrategy";
    
        [ConfigurationProperty(MyWorkplaceElement.NavigationStrategyProperty, IsRequired=false, IsKey=false, IsDefaultCollection=false, DefaultValue=MyWorkplaceNavigationStrategy.Link)]
        [TypeConverter(typeof(MyWorkplaceNavigationStrategyConverter))]
        public MyWorkplaceNavigationStrategy NavigationStrategy {
            get {
                return ((MyWorkplaceNavigationStrategy)(this[MyWorkplaceElement.NavigationStrategyProperty]));
            }
            set {
                this[MyWorkplaceElement.NavigationStrategyProperty] = value;
            }
        }
    }

    public class MyWorkplaceNavigationStrategyConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return (destinationType == typeof(string) && context != null);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            var stringSource = value as string;
            if(stringSource == null) {
                throw new ArgumentException("source must be of type string.");
            }
            var enumValue = EnumHelper.GetValues(typeof(MyWorkplaceNavigationStrategy))
                .SingleOrDefault(s => string.Equals(s.ToString(), stringSource, StringComparison.OrdinalIgnoreCase));
            if (enumValue == null) {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unknown value {0}", value));
            }
            return enumValue;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == null) {
                throw new ArgumentNullException("destinationType");
            }
            if (destinationType != typeof(string)) {
                throw new ArgumentException("destinationType must be of type string.");
            }
            return (value != null) ? value.ToString() : null;
        }
    }
}
