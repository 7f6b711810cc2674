namespace Siemens.Sizer.Logging.Interfaces;

/// <summary>
/// Logging service of the sizer: hands out a logger per context (class) name.
/// Implemented by Desktop.Common.Infrastructure.Logging.SizerLogging.
/// </summary>
public interface ISizerLogging
{
    /// <summary>
    /// Gets the logger for the given context name.
    /// </summary>
    ISizerLogger GetLogger(string contextName);
}
