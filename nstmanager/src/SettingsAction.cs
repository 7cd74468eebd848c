namespace nstmanager
{
    /// <summary>
    /// Defines the action that the settings form performed.
    /// </summary>
    public enum SettingsAction
    {

        /// <summary>
        /// The settings were saved.
        /// </summary>
        Save,

        /// <summary>
        /// The settings were loaded from a file.
        /// </summary>
        Load
    }
}
