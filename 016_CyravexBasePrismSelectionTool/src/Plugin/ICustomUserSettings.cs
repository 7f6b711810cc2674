namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Interface for reading and writing UserSettings of the MainApp
    /// This is mainly relevant for services which implement the interface Cyravex.Plugin.IUserSettings
    /// </summary>
    public interface ICustomUserSettings
    {
        /// <summary>
        /// Get the corresponding value to a key of the UserSettings
        /// </summary>
        /// <param name="configKey">Key of the user settings parameter</param>
        /// <returns>Value of the user settings parameter</returns>
        string Get(string configKey);

        /// <summary>
        /// Set a new value of a given UserSetting parameter
        /// </summary>
        /// <param name="key">Key of the user settings parameter</param>
        /// <param name="value">value which should be written to the user settings parameter</param>
        void Set(string key, string value);
    }
}
