namespace Desktop.Common.Infrastructure.Logging;

using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;

/// <summary>
/// Tst logging implementation
/// </summary>
public class SizerLogging : ISizerLogging
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SizerLogging"/> class
    /// </summary>
    public SizerLogging()
    {
    }

    /// <inheritdoc />
    public ISizerLogger GetLogger(string contextName)
    {
        // Each call wraps a logger obtained for the given context name, and the framework's
        // LogManager decides whether that logger is shared.
        return new SizerLogger(LogManager.GetLogger(contextName));
    }
}
