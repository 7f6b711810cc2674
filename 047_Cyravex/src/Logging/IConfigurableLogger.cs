using Cyravex.Logging.Configuration;
using Cyravex.Logging.Targets;

namespace Cyravex.Logging
{
    /// <summary>
    /// Severity of a log entry; rules filter by range, so the order runs from least to most severe.
    /// </summary>
    public enum LogTypes
    {
        Information,
        Security,
        Warning,
        Error,
        Fatal,
    }

    /// <summary>
    /// A logger whose targets and rules are set up by an <see cref="ILogConfigurationProvider" />.
    /// </summary>
    public interface IConfigurableLogger : ILogger
    {
        void AddRule(LogRule rule);

        void AddTarget(ILogTarget target, string name);

        void Close();
    }
}

namespace Cyravex.Logging.Configuration
{
    /// <summary>
    /// Finds the log configuration files and applies their targets and rules to a logger.
    /// </summary>
    public interface ILogConfigurationProvider
    {
        void AddSearchPath(string path);

        void ConfigureLogger(IConfigurableLogger logger);

        IEnumerable<LogTargetData> ReadAllTargets();
    }
}

namespace Cyravex.Logging.Targets
{
    /// <summary>
    /// Builds a log target from the type name and properties given in a configuration file.
    /// </summary>
    public interface ILogTargetFactory
    {
        ILogTarget Construct(string type, IReadOnlyDictionary<string, string> properties);
    }
}
