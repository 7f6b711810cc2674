/*
 * Reads one value by key from the application's appSettings configuration section, for the
 * ICustomAppSettings contract.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;

// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.MainUIModule
{
    internal class CustomAppSettings : ICustomAppSettings
    {
        public string Get(string configKey) =>
            System.Configuration.ConfigurationManager.AppSettings.Get(configKey);
    }
}
