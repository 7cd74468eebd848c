namespace nstmanager.nstservices {
    using System.Diagnostics;
    using System.IO;
    using System.Xml.Serialization;
    using Microsoft.Win32;

    /// <summary>
    ///     Contains functions used throughout NSTManager.
    /// </summary>
    public static class NSTFunctions {
        /// <summary>
        ///     Gets the executable path of a service
        /// </summary>
        /// <param name="ServiceName">The name of the service to get the path from</param>
        /// <returns>The executable path for a service</returns>
        public static string GetExecutablePathService(string ServiceName) {
            object ExecutablePath = GetServiceOptionsRegistry(ServiceName, NSTTextConst.RegKeyImagePath);
            if (ExecutablePath != null) {
                // All quote characters are removed, so a quoted path with spaces becomes plain;
                // any arguments after the path stay in the string.
                return ExecutablePath.ToString().Replace("\"", "");
            }
            // Any lookup failure yields an empty string, never null.
            return string.Empty;
        }

        /// <summary>
        ///     Gets the boot flag or the start type of a given service
        /// </summary>
        /// <param name="ServiceName">The service to get the boot flags for</param>
        /// <returns>The boot flag for the service</returns>
        public static ServiceBootFlag GetBootFlag(string ServiceName) {
            object BootFlag = GetServiceOptionsRegistry(ServiceName, NSTTextConst.RegKeyStart);
            if (BootFlag != null) {
                // The cast unboxes the registry value, so it succeeds only when the stored value's
                // boxed type matches the enum's underlying type; otherwise it throws
                // InvalidCastException.
                return (ServiceBootFlag) BootFlag;
            }
            // ServiceBootFlag.Start is the fallback whenever the value cannot be read.
            return ServiceBootFlag.Start;
        }

        /// <summary>
        ///     Gets a specific option in the registry for a given service
        /// </summary>
        /// <param name="ServiceName">The name of the service to query the registry for</param>
        /// <param name="ServiceOption">The service option to query for</param>
        /// <returns>The value of the ServiceOption in the Registry for the given service<</returns>
        public static object GetServiceOptionsRegistry(string ServiceName, string ServiceOption) {
            try {
                using (RegistryKey rk_LM = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services")) {
                    if (rk_LM != null) {
                        // A missing service subkey makes OpenSubKey return null and the GetValue call
                        // throw, which the catch turns into null; a missing value also gives null.
                        using (RegistryKey rk_Service = rk_LM.OpenSubKey(ServiceName)) {
                            return rk_Service.GetValue(ServiceOption);
                        }
                    }
                }
            } catch {
                return null;
            }
            return null;
        }

        /// <summary>
        ///     Verifies that the specified service executable is a Dynamics NAV service
        /// </summary>
        /// <param name="ExecutablePath">The executable to check for validity</param>
        /// <returns>Value indicating whether the executable is a Dynamics NAV service executable</returns>
        public static bool IsNSTService(string ExecutablePath) {
            if (!ExecutablePath.Contains(NSTTextConst.NSTServiceExecutableName)) {
                ExecutablePath = string.Format("{0}\\{1}",
                                               ExecutablePath,
                                               NSTTextConst.NSTServiceExecutableName);
            }
            // The executable itself must exist; arguments after its name are not part of the file.
            return File.Exists(ExecutablePath.Substring(0,
                ExecutablePath.IndexOf(NSTTextConst.NSTServiceExecutableName) + NSTTextConst.NSTServiceExecutableName.Length));
        }

        /// <summary>
        ///     Gets the correct text for the given NSTAction
        /// </summary>
        /// <param name="Action">The NSTAction for which to get the text</param>
        /// <returns>The string representation of an NSTAction</returns>
        public static string GetNSTActionText(NSTAction Action) {
            switch (Action) {
                case NSTAction.Start:
                    return NSTTextConst.Start;
                case NSTAction.Stop:
                    return NSTTextConst.Stop;
                case NSTAction.Restart:
                    return NSTTextConst.Restart;
                case NSTAction.Pauze:
                    return NSTTextConst.Pauze;
                default:
                    // Unlisted actions get an empty caption.
                    return string.Empty;
            }
        }

        /// <summary>
        ///     Starts an executable without a window; does not wait for it to end
        /// </summary>
        /// <param name="Filename">Path to the executable</param>
        /// <param name="Arguments">Arguments used when starting the executable</param>
        public static void ExecuteCommandSync(string Filename, string Arguments) {
            try {
                ProcessStartInfo ProcessInfo = new ProcessStartInfo();
                ProcessInfo.FileName = Filename;
                ProcessInfo.Arguments = Arguments;
                // With shell execution off, FileName must name an executable rather than a
                // document, and CreateNoWindow only takes effect in this mode.
                ProcessInfo.UseShellExecute = false;
                ProcessInfo.CreateNoWindow = true;

                using (Process proc = new Process()) {
                    proc.StartInfo = ProcessInfo;
                    // Returns once the process starts; its exit and output are not observed.
                    proc.Start();
                }
            } catch {
                throw;
            }
        }
    }
}
