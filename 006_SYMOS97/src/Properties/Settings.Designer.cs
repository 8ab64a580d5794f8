namespace SYMOS97.Properties {
    
    
    /// <summary>
    ///   Uživatelská nastavení aplikace (kontrola nové verze a převzetí nastavení z předchozí verze).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        ///   Sdílená instance nastavení.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        ///   Příznak, že se má převzít nastavení předchozí verze programu.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpgradeRequired {
            get {
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                this["UpgradeRequired"] = value;
            }
        }
        
        /// <summary>
        ///   Datum poslední kontroly nové verze.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime LastCheckDate {
            get {
                return ((global::System.DateTime)(this["LastCheckDate"]));
            }
            set {
                this["LastCheckDate"] = value;
            }
        }
        
        /// <summary>
        ///   Zašifrovaný seznam verzí stažený při poslední kontrole.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VersionList {
            get {
                return ((string)(this["VersionList"]));
            }
            set {
                this["VersionList"] = value;
            }
        }
        
        /// <summary>
        ///   Verze, na kterou se uživatel již nechce dotazovat.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NoQuestionVersion {
            get {
                return ((string)(this["NoQuestionVersion"]));
            }
            set {
                this["NoQuestionVersion"] = value;
            }
        }
    }
}
