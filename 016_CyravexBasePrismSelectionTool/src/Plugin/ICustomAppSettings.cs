namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Interface for reading AppSettings of the Main App
    /// This is mainly relevant for services which implement the interface Cyravex.Plugin.IApplicationSettings
    /// </summary>
    public interface ICustomAppSettings
    {
        /// <summary>
        /// Get the corresponding value to a key of the AppSettings
        /// </summary>
        /// <param name="configKey">Key of the app settings parameter</param>
        /// <returns>Value of the AppSettings parameter</returns>
        string Get(string configKey);
    }
}
