namespace DralaRex.I15.Properties {
    
    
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
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=E:\\work\\retail\\Standard\\Domestic" +
            "\\PCSoftware\\DralaRex\\DralaRex.DatabaseManager\\Database\\old\\TradeInf" +
            "o.mdb;Persist Security Info=True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TradeInfoConnectionString {
            get {
                return ((string)(this["TradeInfoConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=E:\\work\\retail\\Standard\\Domestic" +
            "\\PCSoftware\\DralaRex\\DralaRex.DatabaseManager\\Database\\new\\ScaleIn" +
            "fo.mdb;Persist Security Info=True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ScaleInfoConnectionString {
            get {
                return ((string)(this["ScaleInfoConnectionString"]));
            }
        }
    }
}
