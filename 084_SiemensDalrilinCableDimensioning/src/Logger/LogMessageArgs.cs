/*
 * Carries one log entry's severity, text and source. The source is the runtime type name of a
 * passed object, the name of a passed Type, or a passed string as it is; a null input gives a null
 * source.
 */
namespace Siemens.Dalrilin.CableDimensioning.Logger;

public class LogMessageArgs
{
    public LogMessageType Type { get; set; }
    public string? Text { get; set; }
    public string? Src { get; set; }

    public LogMessageArgs(LogMessageType type, object? instance, string text)
    {
        Type = type;
        Src = instance?.GetType().ToString();
        Text = text;
    }

    public LogMessageArgs(LogMessageType type, Type? classType, string text)
    {
        Type = type;
        Src = classType?.ToString();
        Text = text;
    }

    public LogMessageArgs(LogMessageType type, string? obj, string text)
    {
        Type = type;
        Src = obj;
        Text = text;
    }
}
