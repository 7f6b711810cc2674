// Written from its callers (LogManager, PluginCommand, 016 ArticleTranslator, 122 SizerLogger): a named logger of a
// plug-in that writes into the host's log (GLog) under its name.
using Cyravex.Logging;

namespace Cyravex.Plugin;

/// <summary>
/// Thin forwarder to GLog that passes the logger's name along with every message; it holds no state
/// apart from the name.
/// </summary>
[PublicAPI]
public class PluginLogger
{
    /// <summary>
    /// The constructor is internal, so instances are created only inside this assembly.
    /// </summary>
    internal PluginLogger(string name)
    {
        Name = name;
    }

    public string Name { get; }

    /// <summary>
    /// Trace has no GLog level of its own here and is written as Debug. The cast to object selects
    /// the GLog overload whose first parameter is an object.
    /// </summary>
    public void Trace(string message) => GLog.Debug((object)Name, message);

    public void Trace(Exception exception, string message) => GLog.Info(Name, exception, message);

    public void Debug(string message) => GLog.Debug((object)Name, message);

    public void Debug(Exception exception, string message) => GLog.Info(Name, exception, message);

    public void Info(string message) => GLog.Info((object)Name, message);

    public void Info(Exception exception, string message) => GLog.Info(Name, exception, message);

    public void Warn(string message) => GLog.Warning((object)Name, message);

    public void Warn(Exception exception, string message) => GLog.Warning(Name, exception, message);

    public void Error(string message) => GLog.Error((object)Name, message);

    public void Error(Exception exception, string message) => GLog.Error(Name, exception, message);

    /// <summary>
    /// Fatal is written at Error level and is set apart only by the FATAL prefix on the message.
    /// </summary>
    public void Fatal(string message) => GLog.Error((object)Name, "FATAL " + message);

    public void Fatal(Exception exception, string message) => GLog.Error(Name, exception, "FATAL " + message);
}
