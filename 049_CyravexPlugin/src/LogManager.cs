using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    /// LogManager to get a PluginLogger
    /// </summary>
    [PublicAPI]
    public static class LogManager
    {
        /// <summary>
        /// Gets a logger with the given name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The logger.</returns>
        public static PluginLogger GetLogger(string name)
        {
            // Every plugin logger name gets the prefix, so a name of "Foo" becomes "Plugin::Foo".
            // Plugin log output can then be told apart from host log output.
            return new PluginLogger(LogNamePrefix + name);
        }

        private const string LogNamePrefix = "Plugin::";
    }
}
