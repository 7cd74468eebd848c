/*
 * Holds the user-scoped settings through ApplicationSettingsBase: whether the application starts
 * minimized, plus three client folder paths. One shared instance is exposed through Default, and
 * each property reads and writes its value through the base indexer by a string key, casting the
 * stored object on read.
 */
namespace nstmanager {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized returns a wrapper that locks access, so this single instance, created once
        /// when the class is first used, can be shared across threads.
        /// </summary>
        private static settings defaultInstance = ((settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new settings())));

        public static settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MinimizedOnStartup {
            get {
                // The default value of "False" lets this cast succeed on a first run, before any
                // value has been saved.
                return ((bool)(this["MinimizedOnStartup"]));
            }
            set {
                // Assigned values stay in memory until the base class's Save writes them to the
                // user configuration file.
                this["MinimizedOnStartup"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClassicClientFolder {
            get {
                // Each key string must match its property name exactly, or the indexer throws at
                // runtime.
                return ((string)(this["ClassicClientFolder"]));
            }
            set {
                this["ClassicClientFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NAV2009SP1_RTCClientFolder {
            get {
                return ((string)(this["NAV2009SP1_RTCClientFolder"]));
            }
            set {
                this["NAV2009SP1_RTCClientFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NAV2009R2_RTCClientFolder {
            get {
                return ((string)(this["NAV2009R2_RTCClientFolder"]));
            }
            set {
                this["NAV2009R2_RTCClientFolder"] = value;
            }
        }
    }
}
