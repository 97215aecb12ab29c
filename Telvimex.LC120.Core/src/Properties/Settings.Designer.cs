namespace Telvimex.LC120.Core.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <string>255:132:197:238</string>
  <string>255:103:103:103</string>
  <string>255:242:138:21</string>
  <string>255:250:215:15</string>
  <string>255:103:154:47</string>
  <string>255:180:73:149</string>
  <string>255:95:103:174</string>
  <string>255:205:18:55</string>
  <string>255:34:176:146</string>
  <string>255:47:73:113</string>
  <string>255:234:79:79</string>
  <string>255:66:41:24</string>
</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection LC96SmartDefaultColorCollection {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["LC96SmartDefaultColorCollection"]));
            }
        }
    }
}
